/*
 * A dialog that shows one checkbox per booking value (uceBU, uceGKonto, uceKost1, uceKost2,
 * uceMWST, uceBuText) and reports which of them the user ticked. The constructors store each value
 * and remember the checkbox texts set by the designer as label prefixes. InitCheckBoxes runs on
 * Load and again from SetCustomLabel. Each time, it builds every checkbox text as its prefix
 * followed by its value, and disables the box when the value is empty. After the dialog closes,
 * the caller reads the ticked boxes through GetResult as a KONTIERUNGSVORSCHLAG.
 */
using Infragistics.Win;
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    public partial class CDlgKontierungsvorschlag : Form
    {       
        /// <summary>
        /// Starts in the layout without MWST: the checkbox is hidden and the group box loses 30
        /// pixels of height. The form shrinks by 30 pixels of height with the custom style, or by
        /// 13 of width and 60 of height without it.
        /// </summary>
        public CDlgKontierungsvorschlag (string sBU, string sKonto, string sGKonto, string sKost1, string sKost2,
            string sKontoBeschr, string sGKontoBeschr, string sKos1Beschr, string sKos2Beschr, string sBuText, bool bDisableBU = false)
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uceMWST.Visible = false;
            groupBox1.Size = new Size(groupBox1.Size.Width, groupBox1.Size.Height - 30);

            // A null EnableUACustomStyle is treated like false.
            if (CSystemContextData.EnableUACustomStyle.HasValue && CSystemContextData.EnableUACustomStyle.Value)
                this.Size = new Size(this.Size.Width, this.Size.Height - 30);
            else
                this.Size = new Size(this.Size.Width - 13, this.Size.Height - 60);

            _sBU = sBU;
            _sBuText = sBuText;
            // Code and description are joined as "code - description", for example "A1" and "X"
            // give "A1 - X", while an empty description gives just "A1". A non-empty description
            // alone still yields a non-empty value, so its checkbox stays enabled.
            _sGKonto = string.Format("{0}{1}", sGKonto, string.IsNullOrEmpty(sGKontoBeschr) ? "" : string.Format(" - {0}", sGKontoBeschr));
            _sKost1 = string.Format("{0}{1}", sKost1, string.IsNullOrEmpty(sKos1Beschr) ? "" : string.Format(" - {0}", sKos1Beschr));
            _sKost2 = string.Format("{0}{1}", sKost2, string.IsNullOrEmpty(sKos2Beschr) ? "" : string.Format(" - {0}", sKos2Beschr));

            ultraLabel1.Text = string.Format("Welche Kontierungswerte für das Konto '{0} - {1}' sollen bei der nächsten Analyse vorgeschlagen werden?", sKonto, sKontoBeschr);

            // The designer texts are captured before InitCheckBoxes appends any value. Because
            // InitCheckBoxes restarts from these prefixes, repeated calls never stack values onto
            // the text.
            _sLabelBU = uceBU.Text;
            _sLabelGKonto = uceGKonto.Text;
            _sLabelKost1 = uceKost1.Text;
            _sLabelKost2 = uceKost2.Text;
            _sMWStLabelText = uceMWST.Text;
            _sBuTextLabel = uceBuText.Text;
            _bDisableBU = bDisableBU;
        }

        /// <summary>
        /// Chains with bDisableBU false, then shows the MWST checkbox and adds back the 30 pixels
        /// of height taken from the group box and the form. The width reduction made without the
        /// custom style is kept.
        /// </summary>
        public CDlgKontierungsvorschlag(string sBU, string sKonto, string sGKonto, string sKost1, string sKost2,
            string sKontoBeschr, string sGKontoBeschr, string sKos1Beschr, string sKos2Beschr, string sMWST, string sBuText)
            : this(sBU, sKonto, sGKonto, sKost1, sKost2, sKontoBeschr, sGKontoBeschr, sKos1Beschr, sKos2Beschr, sBuText, false)        
        {
            _sMWST = sMWST;
            uceMWST.Visible = true;
            groupBox1.Size = new Size(groupBox1.Size.Width, groupBox1.Size.Height + 30);
            this.Size = new Size(this.Size.Width, this.Size.Height + 30);
            tableLayoutPanel1.PerformLayout();
        }

        /// <summary>
        /// Each custom label gets ": " appended. The checkboxes are rebuilt at once, so this works
        /// whether it is called before or after Load.
        /// </summary>
        public void SetCustomLabel(string sBULabelText, string sGKontoLabelText, string sKost1LabelText, string sKost2LabelText, string sMWStLabelText, string sBuTextLabelText)
        {
            _sLabelBU = sBULabelText + ": ";
            _sLabelGKonto = sGKontoLabelText + ": ";
            _sLabelKost1 = sKost1LabelText + ": ";
            _sLabelKost2 = sKost2LabelText + ": ";
            _sMWStLabelText = sMWStLabelText + ": ";
            _sBuTextLabel = sBuTextLabelText + ": ";

            InitCheckBoxes();
        }

        private string _sBU = "";
        private string _sGKonto = "";
        private string _sKost1 = "";
        private string _sKost2 = "";
        private string _sBuText = "";
        /// <summary>
        /// Because this default is non-empty, InitCheckBoxes leaves uceMWST enabled with "0"
        /// appended even under the first constructor, where the box is hidden.
        /// </summary>
        private string _sMWST = "0";

        string _sLabelBU = "";
        string _sLabelGKonto = "";
        string _sLabelKost1 = "";
        string _sLabelKost2 = "";
        string _sMWStLabelText = "";
        string _sBuTextLabel = "";
        bool _bDisableBU = false;

        private void CDlgKontierungsvorschlag_Load(object sender, EventArgs e)
        {                       
            InitCheckBoxes();
        }

        /// <summary>
        /// Fills the checkbox texts in a fixed pattern: prefix plus value, or prefix alone with the
        /// box disabled when the value is null or empty.
        /// </summary>
        private void InitCheckBoxes()
        {
            uceBU.Text = _sLabelBU;
            uceGKonto.Text = _sLabelGKonto;
            uceKost1.Text = _sLabelKost1;
            uceKost2.Text = _sLabelKost2;
            uceMWST.Text = _sMWStLabelText;
            uceBuText.Text = _sBuTextLabel;          

            if (string.IsNullOrEmpty(_sBU))
                uceBU.Enabled = false;
            else
            {
                uceBU.Text += _sBU;
                // With _bDisableBU set, the BU value is still shown but cannot be toggled.
                if (_bDisableBU)
                    uceBU.Enabled = false;
            }

            if (string.IsNullOrEmpty(_sGKonto))
                uceGKonto.Enabled = false;
            else
                uceGKonto.Text += _sGKonto;

            if (string.IsNullOrEmpty(_sKost1))
                uceKost1.Enabled = false;
            else
                uceKost1.Text += _sKost1;

            if (string.IsNullOrEmpty(_sKost2))
                uceKost2.Enabled = false;
            else
                uceKost2.Text += _sKost2;

            if (string.IsNullOrEmpty(_sMWST))
                uceMWST.Enabled = false;
            else
                uceMWST.Text += _sMWST;

            if (string.IsNullOrEmpty(_sBuText))
                uceBuText.Enabled = false;
            else
                uceBuText.Text += _sBuText;
        }

        /// <summary>
        /// Each flag copies the Checked state of one checkbox at the moment of the call, so the
        /// caller should call this after the dialog has closed.
        /// </summary>
        public KONTIERUNGSVORSCHLAG GetResult()
        {
            KONTIERUNGSVORSCHLAG kontierungsvorschlag = new KONTIERUNGSVORSCHLAG();

            kontierungsvorschlag.bBU = uceBU.Checked;
            kontierungsvorschlag.bGKonto = uceGKonto.Checked;
            kontierungsvorschlag.bKost1 = uceKost1.Checked;
            kontierungsvorschlag.bKost2 = uceKost2.Checked;
            kontierungsvorschlag.bMWST = uceMWST.Checked;
            kontierungsvorschlag.bBuText = uceBuText.Checked;

            return kontierungsvorschlag;
        }

        private void ubtnOk_Click(object sender, EventArgs e)
        {

        }
    }

    /// <summary>
    /// Carries one flag per checkbox of the dialog, and every flag starts as false.
    /// </summary>
    public class KONTIERUNGSVORSCHLAG
    {
        public bool bBU = false;
        public bool bGKonto = false;
        public bool bKost1 = false;
        public bool bKost2 = false;
        public bool bMWST = false;
        public bool bBuText = false;
        public KONTIERUNGSVORSCHLAG()
        {
        }
    }
}
