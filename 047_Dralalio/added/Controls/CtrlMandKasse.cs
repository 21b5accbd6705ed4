// Own code that the tree lacks: the "Kasse" tab of DlgMandEdit, listing the cash accounts assigned
// to the client (SYS_MAND_KASSE joined with KONTEN, read through UAManagement.Fibu.SysMandKasse).
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement.Fibu;

namespace Dralalio.Controls
{
    public class CtrlMandKasse : UserControl
    {
        private readonly ListView lvKassen = new ListView();

        public CtrlMandKasse()
        {
            lvKassen.Dock = DockStyle.Fill;
            lvKassen.View = View.Details;
            lvKassen.FullRowSelect = true;
            lvKassen.HideSelection = false;
            lvKassen.Columns.Add("Kassen-Nr.", 90);
            lvKassen.Columns.Add("Beschreibung", 180);
            Controls.Add(lvKassen);
        }

        /// <summary>Shows the cash accounts of the client (nKanzlei, nMandNr, nBetriebNr) in the
        /// bookkeeping of the system context.</summary>
        public void LoadCtrl(CSystemContext systemContext, int nKanzlei, int nMandNr, int nBetriebNr)
        {
            lvKassen.Items.Clear();
            try
            {
                using (OdbcConnection con = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    SysMandKasseInfo[] kassen = SysMandKasse.GetAllByMandant(nMandNr, nKanzlei, (int)systemContext.Data.Fibu, nBetriebNr, con);
                    if (kassen == null)
                        return;
                    foreach (SysMandKasseInfo kasse in kassen)
                    {
                        ListViewItem item = new ListViewItem(kasse.KASSENNR.ToString());
                        item.SubItems.Add(kasse.BESCHREIBUNG);
                        item.Tag = kasse;
                        lvKassen.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Kassen des Mandanten konnten nicht geladen werden:\r\n" + ex.Message, "Kasse", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
