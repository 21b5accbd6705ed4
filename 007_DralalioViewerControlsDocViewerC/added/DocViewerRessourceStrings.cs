// Stand-in for the string resources DocViewerRessourceStrings of DocViewerCtrl (the .resx is not in
// the tree): the message texts DocViewerBase shows, written in the German of the other messages.
namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    internal static class DocViewerRessourceStrings
    {
        /// <summary>{0}: the file that is already in the stapling.</summary>
        internal static string FileAlreadyLoaded { get { return "Die Datei {0} ist bereits geladen."; } }

        internal static string NoScannerAvailable { get { return "Es ist kein Scanner verfügbar."; } }
    }
}
