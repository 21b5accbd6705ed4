// Own dialog (its designer form is not in the tree), written from its caller
// UAServerManagementCtrl.btnPDFPwds_Click: keeps the list of passwords tried on protected PDF
// files (table SYS_FILEPWDS through UAManagement.Fibu.FilePasswd). Adding and deleting are
// stored at once; the caller only opens the dialog.
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement.Fibu;

namespace Dralalio.UACommonDlg
{
    public class DlgEditPDFPasswordlist : Form
    {
        private readonly string _sConnStrUD;
        private readonly ListBox _lbPasswords = new ListBox { Location = new Point(12, 12), Size = new Size(300, 200) };
        private readonly TextBox _tbNew = new TextBox { Location = new Point(12, 222), Width = 300 };
        private readonly Button _btnAdd = new Button { Text = "Hinzufügen", Location = new Point(324, 220), Size = new Size(90, 23) };
        private readonly Button _btnDelete = new Button { Text = "Löschen", Location = new Point(324, 12), Size = new Size(90, 23) };

        public DlgEditPDFPasswordlist(CUserContext userContext)
        {
            _sConnStrUD = userContext.Data.SystemContext.Data.DBContext.ConnStrUD;
            SimpleDlgLayout.Init(this, "PDF-Passwörter", 426);
            Controls.AddRange(new Control[] { _lbPasswords, _tbNew, _btnAdd, _btnDelete });
            Button btnClose = new Button { Text = "Schließen", DialogResult = DialogResult.OK, Location = new Point(324, 256), Size = new Size(90, 23) };
            Controls.Add(btnClose);
            CancelButton = btnClose;
            ClientSize = new Size(426, 291);
            _lbPasswords.DisplayMember = nameof(PasswordItem.Text);

            _btnAdd.Click += BtnAdd_Click;
            _btnDelete.Click += BtnDelete_Click;
            Load += (s, e) => Reload();
        }

        private sealed class PasswordItem
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        private void Reload()
        {
            _lbPasswords.Items.Clear();
            try
            {
                using (OdbcConnection con = new OdbcConnection(_sConnStrUD))
                {
                    con.Open();
                    // FilePasswd.GetAll puts the plain password into Encrypted (see there).
                    foreach (FilePasswdInfo fi in FilePasswd.GetAll(con))
                        _lbPasswords.Items.Add(new PasswordItem { ID = fi.ID, Text = fi.Encrypted });
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Fehler beim Lesen der PDF-Passwörter.\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            string sPwd = _tbNew.Text;
            if (string.IsNullOrEmpty(sPwd))
                return;
            foreach (PasswordItem item in _lbPasswords.Items)
                if (item.Text == sPwd)
                    return;
            try
            {
                using (OdbcConnection con = new OdbcConnection(_sConnStrUD))
                {
                    if (FilePasswd.Create(sPwd, con) == null)
                        MessageBox.Show(this, "Das Passwort wurde nicht gespeichert.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                _tbNew.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Fehler beim Speichern des Passwortes.\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Reload();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            PasswordItem item = _lbPasswords.SelectedItem as PasswordItem;
            if (item == null)
                return;
            using (OdbcConnection con = new OdbcConnection(_sConnStrUD))
            {
                UAManagement.BoolResult res = FilePasswd.Delete(item.ID, con);
                if (res.Error != null)
                    MessageBox.Show(this, res.Error.ErrorMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Reload();
        }
    }
}
