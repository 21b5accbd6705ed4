/*
 * Edits the file-conversion settings held in the shared system context. For each direction,
 * PDF/multi-TIFF to TIF and TIF to PDF, the user picks a method version and a timeout. The
 * constructor copies the current values into the radio buttons and text boxes. The timeout
 * controls are enabled only when Version 2 is selected, and the CheckedChanged handlers keep that
 * in step. On OK, the method choices are written straight into the context data. A timeout is
 * written only if it meets its minimum; otherwise a message lists the rejected values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public partial class DlgFileConvertOptions : Form
    {
        /// <summary>
        /// Read in the constructor and written in btnOK_Click. It is dereferenced right away, so
        /// the constructor needs a non-null context.
        /// </summary>
        private CSystemContext _sysContext = null;
        ToolTip _tooltip = new ToolTip();

        private Dralalio.UACommonUD.IdxFieldValidation.CValidatorManager _FieldValidator = null;

        public DlgFileConvertOptions(CSystemContext sysContext)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _sysContext = sysContext;

            // Any value other than Version_1 selects Version 2 and enables that direction's
            // timeout controls.
            if (_sysContext.Data.FileConvertMethod == CSystemContextData.FileConvertMethodType.Version_1)
            {
                rbFromPDFMultitiff_Version_1.Checked = true;
                SetEnabledV2_PDF2TIF_TimeoutControls(false);
            }
            else
            {
                rbFromPDFMultitiff_Version_2.Checked = true;
                SetEnabledV2_PDF2TIF_TimeoutControls(true);
            }
            // The stored timeout is shown even when Version 1 disables the box, so switching to
            // Version 2 starts from the saved value.
            txt_PDF2TIF.Text = _sysContext.Data.PDF_MULTITIF2TIF_V2_Timeout.ToString();


            if (_sysContext.Data.PDFFileCreateMethod == CSystemContextData.FileConvertMethodType.Version_1)
            {
                rbToPDF_Version_1.Checked = true;                
                SetEnabledV2_TIF2PDF_TimeoutControls(false);
            }
            else
            {
                rbToPDF_Version_2.Checked = true;
                SetEnabledV2_TIF2PDF_TimeoutControls(true);
            }
            txt_TIF2PDF.Text = _sysContext.Data.TIF2PDF_V2_Timeout.ToString();

            _tooltip.SetToolTip(this.txt_PDF2TIF, "Errechneter Zeitinterval pro Seite plus Zeitinterval in Minuten bis die Konvertierung von PDF/Multitiff nach Tif abgebrochen wird.");
            _tooltip.SetToolTip(this.txt_TIF2PDF, "Maximaler Zeitinterval bis die Konvertierung von Tif nach PDF abgebrochen wird.");
            _FieldValidator = new Dralalio.UACommonUD.IdxFieldValidation.CValidatorManager();
            Dralalio.UACommonUD.IdxFieldValidation.CFieldValidatorStdCtrls objTimeOutPdf2Tif = _FieldValidator.RegisterStdControl(txt_PDF2TIF, (int)uaCommon.EFieldKind.e_UIFieldKindInt, true, true, false, true, true, true, true);
            Dralalio.UACommonUD.IdxFieldValidation.CFieldValidatorStdCtrls ojbTimeOutTif2Pdf = _FieldValidator.RegisterStdControl(txt_TIF2PDF, (int)uaCommon.EFieldKind.e_UIFieldKindInt, true, true, false, true, true, true, false);
        }

        private void SetEnabledV2_PDF2TIF_TimeoutControls(bool bState)
        {
            lblTimeoutPDF2TIF.Enabled = bState;
            txt_PDF2TIF.Enabled = bState;
            lblPDF2TIFMin.Enabled = bState;
        }

        private void SetEnabledV2_TIF2PDF_TimeoutControls(bool bState)
        {
            lblTimeoutTIF2PDF.Enabled = bState;
            txt_TIF2PDF.Enabled = bState;
            lblTIF2PDFMin.Enabled = bState;
        }

        /// <summary>
        /// The method choice for each direction is saved even when its timeout is rejected. btnOK
        /// has DialogResult.OK, so the form closes after this handler whether or not errors were
        /// reported.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            IList<string> errMessages = new List<string>();
            var pdf_multiTiff2Tif = 0;
            // The minimums match the unit labels: 5 minutes for PDF/multi-TIFF to TIF, and 10
            // seconds per page for TIF to PDF.
            var minPdf2TifTimeoutValue = 5;
            var minTif2PdfTimeoutValue = 10;

            if (rbFromPDFMultitiff_Version_1.Checked)
                _sysContext.Data.FileConvertMethod = CSystemContextData.FileConvertMethodType.Version_1;
            else
            {
                _sysContext.Data.FileConvertMethod = CSystemContextData.FileConvertMethodType.Version_2;
                // If the text is not an integer, TryParse leaves 0. That is below the minimum, so
                // the entry is reported and the old timeout stays.
                Int32.TryParse(txt_PDF2TIF.Text, out pdf_multiTiff2Tif);
                if (pdf_multiTiff2Tif < minPdf2TifTimeoutValue)
                {
                    errMessages.Add($"Konvertierung von PDF/Multitiff nach Tif (Minimalwert {minPdf2TifTimeoutValue} Min.)");
                }
                else
                    _sysContext.Data.PDF_MULTITIF2TIF_V2_Timeout = pdf_multiTiff2Tif;
            }

            if (rbToPDF_Version_1.Checked)
                _sysContext.Data.PDFFileCreateMethod = CSystemContextData.FileConvertMethodType.Version_1;
            else
            {
                _sysContext.Data.PDFFileCreateMethod = CSystemContextData.FileConvertMethodType.Version_2;
                // The same variable is reused for the TIF to PDF value; TryParse overwrites it
                // before the comparison. For example, "8" gives 8, which is less than 10 and is
                // rejected.
                Int32.TryParse(txt_TIF2PDF.Text, out pdf_multiTiff2Tif);
                if (pdf_multiTiff2Tif < minTif2PdfTimeoutValue)
                {
                    errMessages.Add($"Konvertierung von Tif nach PDF (Minimalwert {minTif2PdfTimeoutValue} Sek./Seite)");
                }
                else
                    _sysContext.Data.TIF2PDF_V2_Timeout = pdf_multiTiff2Tif;
            }
            if (errMessages.Count > 0)
            {
                // Each rejected entry goes on its own indented line, starting with a dash.
                var message = "Der Minimalwert wurde unterschritten \n\t- "
                            + string.Join("\n\t- ", errMessages.ToArray())
                            + "\n\nDie eingegebenen Werte werden nicht übernommen!";
                MessageBox.Show(message, "Standardwerte", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // This notice is shown on every OK, including after the rejection message.
            MessageBox.Show("Die Änderungen werden erst nach dem Neustart der Dralalio Programme und Dienste wirksam.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only the Version 2 buttons are wired. Their Checked value changes whenever the selection
        /// in the group changes, which is enough to toggle the timeout controls.
        /// </summary>
        private void rbFromPDFMultitiff_Version_2_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabledV2_PDF2TIF_TimeoutControls(rbFromPDFMultitiff_Version_2.Checked);
        }

        private void rbToPDF_Version_2_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabledV2_TIF2PDF_TimeoutControls(rbToPDF_Version_2.Checked);
        }

    }
}
