// Own code that the tree lacks: Dralalio.UACommonDlg.DlgZUGFeRDSettings, the overview of the
// ZUGFeRD booking suggestions of the current client (UDInstance.DlgZUGFeRDKontierungsVorschlag).
// It lists the suggestions (CZUGFerd.GetKontierungsInfos: tax type, tax category and VAT rate with
// contra account, cost centres and BU key) and adds, edits and deletes them; adding and editing
// open the existing entry dialog DlgAddZUGFeRDSetting, which writes the row itself.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Common.Dlg;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Helpers;

namespace Dralalio.UACommonDlg
{
    public class DlgZUGFeRDSettings : Form
    {
        private readonly IExternFibu _ExternFibu;
        private readonly CMandantContext _MandantContext;
        private readonly CSystemContext _SystemContext;
        private readonly ListView lvEntries = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };

        public DlgZUGFeRDSettings(IExternFibu externFibu, CMandantContext mandantContext, CSystemContext systemContext)
        {
            _ExternFibu = externFibu;
            _MandantContext = mandantContext;
            _SystemContext = systemContext;
            Text = "ZUGFeRD Kontierungsvorschläge";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(720, 380);

            foreach (string sCol in new[] { "Steuerart", "Steuerkategorie", "MwSt.", "Gegenkonto", "Kost1", "Kost2", "SL/BU" })
                lvEntries.Columns.Add(sCol, sCol.StartsWith("Steuer") ? 150 : 80);
            lvEntries.Dock = DockStyle.Fill;
            lvEntries.DoubleClick += (s, e) => EditSelected();

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            var btnNew = new Button { Text = "Neu", Size = new Size(90, 26), Location = new Point(8, 9) };
            var btnEdit = new Button { Text = "Bearbeiten", Size = new Size(90, 26), Location = new Point(104, 9) };
            var btnDelete = new Button { Text = "Löschen", Size = new Size(90, 26), Location = new Point(200, 9) };
            var btnClose = new Button { Text = "Schließen", Size = new Size(90, 26), Location = new Point(622, 9), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.OK };
            btnNew.Click += (s, e) => { using (var dlg = new DlgAddZUGFeRDSetting(_ExternFibu, _MandantContext, _SystemContext, null)) if (dlg.ShowDialog(this) == DialogResult.OK) LoadEntries(); };
            btnEdit.Click += (s, e) => EditSelected();
            btnDelete.Click += (s, e) => DeleteSelected();
            bottom.Controls.AddRange(new Control[] { btnNew, btnEdit, btnDelete, btnClose });
            CancelButton = btnClose;

            Controls.Add(lvEntries);
            Controls.Add(bottom);
            LoadEntries();
        }

        private void LoadEntries()
        {
            lvEntries.Items.Clear();
            ZUGFeRDKontierungsInfos infos = CZUGFerd.GetKontierungsInfos(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu, _SystemContext);
            if (infos.Error != null)
                MessageBox.Show(this, infos.Error.ErrorMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            foreach (ZUGFeRDKontierungsInfo zsi in infos.Result ?? new ZUGFeRDKontierungsInfo[0])
            {
                var item = new ListViewItem(new[]
                {
                    Display(CZUGFerd.GetSteuerartEntrys(), zsi.STEUERART),
                    Display(CZUGFerd.GetSteuerKategorieEntrys(), zsi.STEUERKATEGORIE),
                    zsi.MWST,
                    zsi.GKONTO > 0 ? zsi.GKONTO.ToString() : "",
                    zsi.KOST1, zsi.KOST2, zsi.SL_BU
                }) { Tag = zsi };
                lvEntries.Items.Add(item);
            }
        }

        /// <summary>The display text of a stored value (the entries carry it as DicValue).</summary>
        private static string Display(StringKeyValuePaarInfo[] entries, string sValue)
        {
            foreach (StringKeyValuePaarInfo entry in entries)
                if (entry.DicValue == sValue)
                    return entry.DicKey;
            return sValue;
        }

        private ZUGFeRDKontierungsInfo Selected
        {
            get { return lvEntries.SelectedItems.Count > 0 ? (ZUGFeRDKontierungsInfo)lvEntries.SelectedItems[0].Tag : null; }
        }

        private void EditSelected()
        {
            ZUGFeRDKontierungsInfo zsi = Selected;
            if (zsi == null)
                return;
            using (var dlg = new DlgAddZUGFeRDSetting(_ExternFibu, _MandantContext, _SystemContext, zsi))
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    LoadEntries();
        }

        private void DeleteSelected()
        {
            ZUGFeRDKontierungsInfo zsi = Selected;
            if (zsi == null)
                return;
            if (MessageBox.Show(this, "Soll der ausgewählte Kontierungsvorschlag gelöscht werden?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            BoolResult br = CZUGFerd.DeleteKontierungsInfo(zsi, _SystemContext);
            if (!BoolResult.ToBool(br))
                MessageBox.Show(this, br.Error != null ? br.Error.ErrorMsg : "Der Eintrag konnte nicht gelöscht werden.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            LoadEntries();
        }
    }
}
