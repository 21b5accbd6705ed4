// Own code that the tree lacks: Dralalio.Common.Dlg.DlgTextFeld (UDInstance.TextFieldSettings) and
// DlgTextFeldUC (UCInstance.TextFieldSettings), the client settings of the booking text field.
// UD: UDTEXT_AUSWAHL (what the input masks copy into the text: "0" account name, "1" contra
// account name, "2" nothing), UDTEXT_ART (the text the analysis suggests, CCapUDDocument: "B"
// fixed entry UDTEXT_EINTRAG, "L" list, "G" global, else none) and UDTEXT_EINTRAG. UC: the same
// keys with UC (UCTEXT_AUSWAHL "0" account name, "1" no change). Stored after OK through the
// client context setters.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.Common.Dlg
{
    public class DlgTextFeld : Form
    {
        protected readonly CSystemContext _SystemContext;
        protected readonly CMandantContext _MandantContext;
        private readonly RadioButton[] _auswahl;
        private readonly RadioButton[] _art;
        private readonly string[] _artCodes = { "K", "G", "L", "B" };
        private readonly TextBox txtEintrag = new TextBox();

        public DlgTextFeld(CSystemContext systemContext, CMandantContext mandantContext)
            : this(systemContext, mandantContext, "Einstellungen Textfeld",
                   new[] { "Kontobezeichnung übernehmen", "Gegenkontobezeichnung übernehmen", "Text nicht verändern" })
        {
        }

        protected DlgTextFeld(CSystemContext systemContext, CMandantContext mandantContext, string sCaption, string[] auswahlTexte)
        {
            _SystemContext = systemContext;
            _MandantContext = mandantContext;
            SettingsDialogLayout.InitForm(this, sCaption, 380, 330);

            var grpAuswahl = new GroupBox { Text = "Buchungstext bei Kontoauswahl", Location = new Point(10, 8), Size = new Size(360, 30 + auswahlTexte.Length * 24) };
            _auswahl = new RadioButton[auswahlTexte.Length];
            for (int i = 0; i < auswahlTexte.Length; i++)
            {
                _auswahl[i] = new RadioButton { Text = auswahlTexte[i], Location = new Point(12, 20 + i * 24), AutoSize = true };
                grpAuswahl.Controls.Add(_auswahl[i]);
            }
            Controls.Add(grpAuswahl);

            string[] artTexte = { "Kein Vorschlag", "Globaler Text", "Text aus Liste", "Fester Eintrag:" };
            var grpArt = new GroupBox { Text = "Textvorschlag bei der Analyse", Location = new Point(10, grpAuswahl.Bottom + 8), Size = new Size(360, 30 + artTexte.Length * 24 + 4) };
            _art = new RadioButton[artTexte.Length];
            for (int i = 0; i < artTexte.Length; i++)
            {
                _art[i] = new RadioButton { Text = artTexte[i], Location = new Point(12, 20 + i * 24), AutoSize = true };
                grpArt.Controls.Add(_art[i]);
            }
            txtEintrag.SetBounds(130, 20 + 3 * 24 - 2, 215, 21);
            grpArt.Controls.Add(txtEintrag);
            Controls.Add(grpArt);
            _art[3].CheckedChanged += (s, e) => txtEintrag.Enabled = _art[3].Checked;

            int nAuswahl;
            if (!int.TryParse(Auswahl, out nAuswahl) || nAuswahl < 0 || nAuswahl >= _auswahl.Length)
                nAuswahl = 0;
            _auswahl[nAuswahl].Checked = true;
            int nArt = System.Array.IndexOf(_artCodes, (Art ?? "").ToUpper());
            _art[nArt < 0 ? 0 : nArt].Checked = true;
            txtEintrag.Text = Eintrag;
            txtEintrag.Enabled = _art[3].Checked;

            SettingsDialogLayout.AddOkCancel(this).Click += (s, e) =>
            {
                for (int i = 0; i < _auswahl.Length; i++)
                    if (_auswahl[i].Checked)
                        Auswahl = i.ToString();
                for (int i = 0; i < _art.Length; i++)
                    if (_art[i].Checked)
                        Art = _artCodes[i];
                Eintrag = txtEintrag.Text;
            };
        }

        protected virtual string Auswahl
        {
            get { return _MandantContext.Data.UDTEXT_AUSWAHL; }
            set { _MandantContext.Data.UDTEXT_AUSWAHL = value; }
        }

        protected virtual string Art
        {
            get { return _MandantContext.Data.UDTEXT_ART; }
            set { _MandantContext.Data.UDTEXT_ART = value; }
        }

        protected virtual string Eintrag
        {
            get { return _MandantContext.Data.UDTEXT_EINTRAG; }
            set { _MandantContext.Data.UDTEXT_EINTRAG = value; }
        }
    }

    public class DlgTextFeldUC : DlgTextFeld
    {
        public DlgTextFeldUC(CSystemContext systemContext, CMandantContext mandantContext)
            : base(systemContext, mandantContext, "Einstellungen Textfeld (Capture)",
                   new[] { "Kontobezeichnung übernehmen", "Text nicht verändern" })
        {
        }

        protected override string Auswahl
        {
            get { return _MandantContext.Data.UCTEXT_AUSWAHL; }
            set { _MandantContext.Data.UCTEXT_AUSWAHL = value; }
        }

        protected override string Art
        {
            get { return _MandantContext.Data.UCTEXT_ART; }
            set { _MandantContext.Data.UCTEXT_ART = value; }
        }

        protected override string Eintrag
        {
            get { return _MandantContext.Data.UCTEXT_EINTRAG; }
            set { _MandantContext.Data.UCTEXT_EINTRAG = value; }
        }
    }
}
