/*
 * Lets the user pick a file location and writes the given UltraGrid there as an Excel workbook,
 * reporting the outcome through a StringResult. On success Result holds the chosen folder. A
 * cancelled dialog or any thrown exception leaves Result empty and sets Error instead.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using System;
using System.IO;
using System.Windows.Forms;
using UAManagement;

namespace Dralalio.UACommonUD
{
    internal class CExportUltraGridCSV
    {
        public StringResult ExportUltraGrid(UltraGrid exportedUltraGrid, int nMandNr, string sDefaultPath = "")
        {
            StringResult result = new StringResult(string.Empty, string.Empty);

            try
            {

                SaveFileDialog sfd = new SaveFileDialog();
                if (string.IsNullOrWhiteSpace(sDefaultPath))
                {
                    // A blank or whitespace-only path falls back to the user's desktop.
                    sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                else { sfd.InitialDirectory = sDefaultPath; }

                sfd.AddExtension = true;
                sfd.SupportMultiDottedExtensions = false;
                // The suggested name is the eight-digit date plus a fixed tag and the number, so
                // for number 7 it ends in "_JournalExport_7".
                sfd.FileName = DateTime.Now.ToString("yyyyMMdd") + "_JournalExport" + "_" + nMandNr.ToString();
                sfd.Filter = "XLS-Datei|*.xls|XLSX-Datei|*.xlsx";
                // FilterIndex is 1-based, so .xls is preselected, and AddExtension appends it when
                // the typed name has none.
                sfd.FilterIndex = 1;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    UltraGridExcelExporter ultraGridExcelExporter = new UltraGridExcelExporter();

                    ultraGridExcelExporter.Export(exportedUltraGrid, sfd.FileName);


                    // Only the directory is returned, not the full file name.
                    result.Result = Path.GetDirectoryName(sfd.FileName);
                }
                else
                {
                    // Cancelling is reported through Error with the NO_PATH code rather than an
                    // exception message.
                    result.Error = new CManageError("NO_PATH");
                    result.Result = string.Empty;
                }

            }
            catch (System.Exception ex)
            {
                // Exceptions from the dialog or the export are not rethrown; only their message
                // reaches the caller.
                result.Error = new CManageError(ex.Message.ToString());
                result.Result = string.Empty;
            }
            return result;
        }
    }
}
