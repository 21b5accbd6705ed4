// Added for the build: the rename dialog the thumbnail control's radial menu opens for a document
// (037 UAThmbCtrl.PdfPortfolio "Umbenennen"). It is the project's DlgRename, set up for a document in the
// constructor; the caller reads the new name with GetNewName (and truncates it itself).
namespace Dralalio.UACommonDlg
{
    public class DlgRenameV2 : global::UACommonDlg.DlgRename
    {
        public DlgRenameV2(string sOldName)
        {
            Init("Heftung umbenennen", "Heftungname", sOldName, null);
        }

        /// <summary>The name entered (set when the dialog was closed with OK).</summary>
        public string GetNewName()
        {
            return NewName;
        }
    }
}
