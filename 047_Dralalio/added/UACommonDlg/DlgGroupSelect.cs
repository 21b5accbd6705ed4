// DlgGroupSelect: the choice of the group a group-based workflow is started for (Dralalio.CStack).
// The source uses it but does not declare it; written from its callers: new DlgGroupSelect(base
// context, show auto groups[, caption suffix]), the event DisplayAutoGroupsCheckedChanged (the caller
// keeps the checkbox state for the next time), ShowDialog, SelectedGroup (.NAME).
// The groups are the active groups of the user administration (GRUPPE), without system groups; the
// users' automatic groups ("Auto_...") only when the checkbox is set.
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UAManagement.Context;
using UAManagement.FENSAREX;

namespace Dralalio.UACommonDlg
{
    public class DlgGroupSelect : Form
    {
        private readonly CBaseSystemContext _baseContext;
        private readonly ListBox _lstGroups = new ListBox();
        private readonly CheckBox _chkAutoGroups = new CheckBox();
        private GruppenInfo[] _groups = new GruppenInfo[0];

        /// <summary>Raised when the user switches the display of the automatic groups.</summary>
        public event Action<object, bool> DisplayAutoGroupsCheckedChanged;

        public DlgGroupSelect(CBaseSystemContext baseContext, bool bDisplayAutoGroups)
            : this(baseContext, bDisplayAutoGroups, "")
        {
        }

        public DlgGroupSelect(CBaseSystemContext baseContext, bool bDisplayAutoGroups, string sCaptionSuffix)
        {
            _baseContext = baseContext;
            Text = "Gruppe auswählen" + (sCaptionSuffix ?? "");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 350);

            _lstGroups.Location = new Point(12, 12);
            _lstGroups.Size = new Size(336, 264);
            _lstGroups.DisplayMember = "NAME";
            _chkAutoGroups.Text = "Automatische Gruppen anzeigen";
            _chkAutoGroups.Location = new Point(12, 284);
            _chkAutoGroups.AutoSize = true;
            _chkAutoGroups.Checked = bDisplayAutoGroups;
            _chkAutoGroups.CheckedChanged += (s, e) =>
            {
                FillList();
                DisplayAutoGroupsCheckedChanged?.Invoke(this, _chkAutoGroups.Checked);
            };

            var butOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 314) };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(273, 314) };
            _lstGroups.DoubleClick += (s, e) => { if (_lstGroups.SelectedItem != null) DialogResult = DialogResult.OK; };
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK && SelectedGroup == null)
                {
                    MessageBox.Show(this, "Bitte wählen Sie eine Gruppe aus.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
            };

            Controls.AddRange(new Control[] { _lstGroups, _chkAutoGroups, butOk, butCancel });
            AcceptButton = butOk;
            CancelButton = butCancel;
            Load += (s, e) => LoadGroups();
        }

        /// <summary>The chosen group, null when none is chosen.</summary>
        public GruppenInfo SelectedGroup
        {
            get { return _lstGroups.SelectedItem as GruppenInfo; }
        }

        private void LoadGroups()
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    GruppenInfos infos = Gruppe.GetAll(con);
                    if (infos.Error != null)
                        MessageBox.Show(this, infos.Error.ErrorMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    _groups = (infos.Result ?? new GruppenInfo[0])
                        .Where(g => g.INAKTIV == 0 && (g.GROUPTYPE & UAManagement.GroupTypes.SystemGroup) == 0)
                        .OrderBy(g => g.NAME, StringComparer.CurrentCultureIgnoreCase).ToArray();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Die Gruppen konnten nicht gelesen werden: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            FillList();
        }

        private void FillList()
        {
            _lstGroups.Items.Clear();
            foreach (GruppenInfo g in _groups)
            {
                if (!_chkAutoGroups.Checked && g.NAME != null && g.NAME.StartsWith("Auto_", StringComparison.Ordinal))
                    continue;
                _lstGroups.Items.Add(g);
            }
            if (_lstGroups.Items.Count > 0)
                _lstGroups.SelectedIndex = 0;
        }
    }
}
