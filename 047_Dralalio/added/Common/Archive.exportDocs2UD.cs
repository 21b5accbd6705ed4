// Missing own member: Archive.exportDocs2UD with the choices of DlgExportUD (Archive.LoadPagesAndExport.cs): the
// selected documents of one client are written as exchange files into the chosen folder, mapped to
// that client (CreateExchangeFilesFromUA with map2MandNr), and the user is told the outcome.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dralalio.Common
{
    public partial class Archive
    {
        /// <param name="strlSelDocs">UID_THIS of the documents to export.</param>
        /// <param name="sDestinationDir">Target folder chosen in the dialog.</param>
        /// <param name="nMandNr">Client all documents belong to (see getMandNr2SelDocs).</param>
        /// <param name="sMandDescription">Client description, shown in the report.</param>
        /// <param name="sExportDate">Export date (dd.MM.yyyy), shown in the report.</param>
        /// <param name="sUserName">Exporting user, shown in the report.</param>
        public void exportDocs2UD(List<string> strlSelDocs, string sDestinationDir, int nMandNr, string sMandDescription, string sExportDate, string sUserName)
        {
            if (strlSelDocs == null || strlSelDocs.Count == 0)
            {
                MessageBox.Show("Kein Dokument ausgewählt.\nKein Dokument exportiert.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string sMessage;
            int nRet = CreateExchangeFilesFromUA(strlSelDocs.ToArray(), sDestinationDir, out sMessage, true, nMandNr);

            string sHead = string.Format("Export nach '{0}'\nMandant: {1} {2}\nExportdatum: {3}\nBenutzer: {4}\n\n",
                sDestinationDir, nMandNr, sMandDescription, sExportDate, sUserName);
            if (nRet > 0)
                MessageBox.Show(sHead + string.Format("{0} Dokument(e) exportiert.\n{1}", nRet, sMessage), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(sHead + sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
