// Own dialog (its designer form is not in the tree), written from its caller
// UAServerManagementCtrl.btnEditJobServerConfigVars_Click: edits how many OCR jobs the job server
// runs in parallel (1 .. OCRConfigSettings.MaxValueParallel); the caller sends Parallel to the
// server with IServiceUA.EditConfig.
using System;
using System.Windows.Forms;
using Dralalio.UAServiceLib;

namespace Dralalio.UACommonDlg
{
    public class DlgJobServerConfigConfiguration : Form
    {
        private readonly NumericUpDown _numParallel = new NumericUpDown { Minimum = 1 };

        public DlgJobServerConfigConfiguration(OCRConfigSettings ocr)
        {
            int y = SimpleDlgLayout.Init(this, "JobServer Konfiguration", 320);
            int nMax = ocr == null ? 1 : Math.Max(1, ocr.MaxValueParallel);
            _numParallel.Maximum = nMax;
            _numParallel.Value = ocr == null ? 1 : Math.Min(nMax, Math.Max(1, ocr.Parallel));
            y = SimpleDlgLayout.Row(this, y, "Parallele OCR-Jobs (max. " + nMax + "):", _numParallel);
            SimpleDlgLayout.Buttons(this, y).DialogResult = DialogResult.OK;
        }

        public int Parallel => (int)_numParallel.Value;
    }
}
