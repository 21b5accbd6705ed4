// DlgGMIOverView: the list of the documents in the mandant's GetMyInvoices portal account, from which
// the user picks the ones to fetch into a new folder (CStack.AddFilesFromGMI). The source uses it but
// does not declare it; written from that caller: new DlgGMIOverView(portal client, connection string,
// DB type, mandant, office, business no., supplier no. = account no., Fibu, user), ShowDialog,
// GetSelectedGMI_DOC_IDs. Documents already fetched (SYS_DMS_HEFT.GMI_UID) are marked and not checked.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using UA.GMI2;
using UA.GMI2.Model;

namespace Dralalio.UACommonDlg
{
    public class DlgGMIOverView : Form
    {
        private readonly IGMI_API _api;
        private readonly string _sConnStr;
        private readonly ListView _lvDocs = new ListView();

        public DlgGMIOverView(IGMI_API api, string sConnStrUD, DBType dbType, int nMandNr, int nKanzlei, int nBetriebNr,
            bool bLfrNrEqKtoNr, FIBU fibu, string sKuerzel)
        {
            _api = api;
            _sConnStr = sConnStrUD;

            Text = "GetMyInvoices - Dokumente abholen";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(720, 420);

            _lvDocs.Location = new Point(12, 12);
            _lvDocs.Size = new Size(696, 360);
            _lvDocs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _lvDocs.View = View.Details;
            _lvDocs.CheckBoxes = true;
            _lvDocs.FullRowSelect = true;
            foreach (var col in new[] { ("Firma", 170), ("Typ", 90), ("Nummer", 100), ("Datum", 80), ("Brutto", 80), ("Datei", 110), ("Status", 60) })
                _lvDocs.Columns.Add(col.Item1, col.Item2);

            var butOk = new Button { Text = "Abholen", DialogResult = DialogResult.OK, Location = new Point(552, 385), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(633, 385), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { _lvDocs, butOk, butCancel });
            AcceptButton = butOk;
            CancelButton = butCancel;

            Load += (s, e) => LoadDocuments();
        }

        /// <summary>The portal IDs of the checked documents.</summary>
        public int[] GetSelectedGMI_DOC_IDs()
        {
            return _lvDocs.CheckedItems.Cast<ListViewItem>().Select(i => (int)i.Tag).ToArray();
        }

        private void LoadDocuments()
        {
            RespStatus status = _api.ConnectTest();
            if (!status.Success)
            {
                string sErr = string.Join(Environment.NewLine, (status.errors ?? new List<RespError>()).Select(er => er.code + ": " + er.detail));
                MessageBox.Show(this, "Keine Verbindung zum GetMyInvoices-Portal." + Environment.NewLine + sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            HashSet<int> fetched = GetFetchedIds();
            foreach (RespListDocuments d in _api.ListDocuments() ?? new RespListDocuments[0])
            {
                bool bFetched = fetched.Contains(d.document_prim_uid);
                var item = new ListViewItem(new[] { d.company_name, d.document_type, d.document_number, d.document_date, d.gross_amount, d.file_name, bFetched ? "abgeholt" : "" })
                {
                    Tag = d.document_prim_uid,
                    Checked = !bFetched
                };
                _lvDocs.Items.Add(item);
            }
        }

        private HashSet<int> GetFetchedIds()
        {
            var ids = new HashSet<int>();
            try
            {
                using (OdbcConnection con = new OdbcConnection(_sConnStr))
                using (OdbcCommand cmd = new OdbcCommand("select distinct GMI_UID from SYS_DMS_HEFT where GMI_UID > 0", con))
                {
                    con.Open();
                    using (OdbcDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            ids.Add(Convert.ToInt32(r[0]));
                }
            }
            catch (Exception)
            {
                // without the marks the list still works
            }
            return ids;
        }
    }
}
