// Own code that the tree lacks: Dralalio.Common.Dlg.DlgSchnellBuch, the booking hotkey dialog of
// UDInstance.BookingHotKeysSettings/KeyMappingSettings. The UD input mask (UDErfassungBasicMain
// ProcessCmdKey) books with Ctrl plus the user's HOTKEY_SAVE letter (save locally, default S)
// and Ctrl plus HOTKEY_ACCEPT (accept, default U); the dialog lets the user pick both letters and
// stores them through the user context after OK.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.Common.Dlg
{
    public class DlgSchnellBuch : Form
    {
        private readonly CUserContext _UserContext;
        private readonly ComboBox cbSave = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbAccept = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public DlgSchnellBuch(CUserContext userContext)
        {
            _UserContext = userContext;
            SettingsDialogLayout.InitForm(this, "Tastenkürzel Buchen", 320, 130);

            SettingsDialogLayout.AddLabel(this, "Speichern:      Strg +", 12, 15);
            SettingsDialogLayout.AddLabel(this, "Übernehmen:  Strg +", 12, 47);
            cbSave.SetBounds(150, 15, 60, 21);
            cbAccept.SetBounds(150, 47, 60, 21);
            for (char c = 'A'; c <= 'Z'; c++)
            {
                cbSave.Items.Add(c.ToString());
                cbAccept.Items.Add(c.ToString());
            }
            Select(cbSave, userContext.Data.HOTKEY_SAVE, "S");
            Select(cbAccept, userContext.Data.HOTKEY_ACCEPT, "U");
            Controls.Add(cbSave);
            Controls.Add(cbAccept);

            SettingsDialogLayout.AddOkCancel(this).Click += (s, e) =>
            {
                if (cbSave.Text == cbAccept.Text)
                {
                    MessageBox.Show(this, "Speichern und Übernehmen brauchen verschiedene Tasten.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                    return;
                }
                _UserContext.Data.HOTKEY_SAVE = cbSave.Text;
                _UserContext.Data.HOTKEY_ACCEPT = cbAccept.Text;
            };
        }

        private static void Select(ComboBox cb, string sKey, string sDefault)
        {
            string s = (sKey ?? "").Trim().ToUpper();
            cb.SelectedItem = cb.Items.Contains(s) ? s : sDefault;
        }
    }
}
