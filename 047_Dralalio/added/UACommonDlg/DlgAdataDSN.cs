// Own dialog (its designer form is not in the tree), written from its caller
// DlgMandEdit.btnDSN_Click: edits the ODBC DSN, user and password of a client's ADATA warehouse
// database. It reads and writes them through its owner DlgMandEdit (StrDNSAdata,
// StrDNSAdataUId, StrDNSAdataPwd), which stores them with the client.
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgAdataDSN : Form
    {
        private readonly TextBox _tbDSN = new TextBox();
        private readonly TextBox _tbUid = new TextBox();
        private readonly TextBox _tbPwd = new TextBox { UseSystemPasswordChar = true };

        public DlgAdataDSN()
        {
            int y = SimpleDlgLayout.Init(this, "ADATA-Warehouse-DB (ODBC-DSN)", 420);
            y = SimpleDlgLayout.Row(this, y, "DSN:", _tbDSN);
            y = SimpleDlgLayout.Row(this, y, "Benutzer:", _tbUid);
            y = SimpleDlgLayout.Row(this, y, "Passwort:", _tbPwd);
            Button btnTest = new Button { Text = "Testen", Location = new Point(12, y + 6), Size = new Size(75, 23) };
            btnTest.Click += BtnTest_Click;
            Controls.Add(btnTest);
            SimpleDlgLayout.Buttons(this, y).Click += BtnOk_Click;
            Load += DlgAdataDSN_Load;
        }

        private void DlgAdataDSN_Load(object sender, EventArgs e)
        {
            DlgMandEdit owner = Owner as DlgMandEdit;
            if (owner == null)
                return;
            _tbDSN.Text = owner.StrDNSAdata ?? string.Empty;
            _tbUid.Text = owner.StrDNSAdataUId ?? string.Empty;
            _tbPwd.Text = owner.StrDNSAdataPwd ?? string.Empty;
        }

        private string BuildConnStr()
        {
            OdbcConnectionStringBuilder b = new OdbcConnectionStringBuilder { Dsn = _tbDSN.Text.Trim() };
            if (_tbUid.Text.Length > 0)
                b["UID"] = _tbUid.Text;
            if (_tbPwd.Text.Length > 0)
                b["PWD"] = _tbPwd.Text;
            return b.ConnectionString;
        }

        private void BtnTest_Click(object sender, EventArgs e)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(BuildConnStr()))
                    con.Open();
                MessageBox.Show(this, "Die Verbindung wurde erfolgreich hergestellt.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Die Verbindung konnte nicht hergestellt werden.\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            DlgMandEdit owner = Owner as DlgMandEdit;
            if (owner != null)
            {
                owner.StrDNSAdata = _tbDSN.Text.Trim();
                owner.StrDNSAdataUId = _tbUid.Text;
                owner.StrDNSAdataPwd = _tbPwd.Text;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
