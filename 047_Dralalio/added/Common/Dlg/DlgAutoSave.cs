// Own code that the tree lacks: Dralalio.Common.Dlg.DlgAutoSave, the dialog of the capture
// instances (031 UCInstance.AutoSaveSettings, UDInstance.LoadDocAutosaveSetting) for the user's
// automatic saving of the input mask: 0 = off, 1 = per folder, 2 = always. The option is the
// user setting the input masks read (DocAutoSave_UC for UniCapture, DocAutoSave_UD otherwise).
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;

namespace Dralalio.Common.Dlg
{
    public class DlgAutoSave : Form
    {
        private readonly UniarchModul _modul;
        private readonly CUserContext _userContext;
        private readonly RadioButton[] _options;

        public DlgAutoSave(UniarchModul modul, CUserContext userContext)
        {
            _modul = modul;
            _userContext = userContext;

            Text = "Automatisches Speichern";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 150);

            string[] texts = { "Nicht aktiv", "Je Aktenordner", "Alles" };
            _options = new RadioButton[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                _options[i] = new RadioButton { Text = texts[i], Location = new Point(20, 15 + i * 28), AutoSize = true };
                Controls.Add(_options[i]);
            }
            int nOption = LoadAutosaveOption();
            _options[nOption >= 0 && nOption < _options.Length ? nOption : 0].Checked = true;

            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(120, 112), Size = new Size(80, 25) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(208, 112), Size = new Size(80, 25) };
            btnOk.Click += (s, e) => SaveAutosaveOption();
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>The stored option of the module (0 = off, 1 = per folder, 2 = always).</summary>
        public int LoadAutosaveOption()
        {
            return _modul == UniarchModul.UC ? _userContext.Data.DocAutoSave_UC : _userContext.Data.DocAutoSave_UD;
        }

        private void SaveAutosaveOption()
        {
            int nOption = 0;
            for (int i = 0; i < _options.Length; i++)
                if (_options[i].Checked)
                    nOption = i;
            if (_modul == UniarchModul.UC)
                _userContext.Data.DocAutoSave_UC = nOption;
            else
                _userContext.Data.DocAutoSave_UD = nOption;
        }
    }
}
