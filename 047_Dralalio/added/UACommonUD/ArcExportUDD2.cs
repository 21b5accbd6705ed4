// Types of the namespace Dralalio.UACommonUD.ArcExportUDD2 (export of archive documents to UDD files)
// that the exporters (CUDD2, CExportDS) and their callers use; written from those callers.
using System;

namespace Dralalio.UACommonUD.ArcExportUDD2
{
    /// <summary>
    /// The client an export is written for instead of the document's own client. KanzleiNr and
    /// BetriebNr are written only when set.
    /// </summary>
    public class Mapped2MandantKeys
    {
        public int MandantNr { get; set; }
        public int? KanzleiNr { get; set; }
        public int? BetriebNr { get; set; }
    }

    /// <summary>
    /// Outcome of exporting one document or a whole export run.
    /// </summary>
    public class ExportState
    {
        public enum RESULT
        {
            SUCCESSFUL = 0,
            ERROR = 1
        }

        public RESULT Result { get; set; }
        public string Message { get; set; }

        public ExportState()
        {
            Result = RESULT.SUCCESSFUL;
            Message = string.Empty;
        }

        public static string GetRESULT_Descr(RESULT result)
        {
            switch (result)
            {
                case RESULT.SUCCESSFUL:
                    return "Erfolgreich";
                case RESULT.ERROR:
                    return "Fehler";
                default:
                    return result.ToString();
            }
        }
    }

    /// <summary>
    /// Raised while exporting; a handler sets Cancel to stop the export.
    /// </summary>
    public class ExportProgressArgs : EventArgs
    {
        public string CurrentAction { get; private set; }
        public bool Cancel { get; set; }

        public ExportProgressArgs(string sCurrentAction)
        {
            CurrentAction = sCurrentAction;
            Cancel = false;
        }
    }

    /// <summary>
    /// Raised when a document could not be exported. Cancel is true, so the export stops unless a
    /// handler clears it to go on with the next document.
    /// </summary>
    public class DocExportExceptionOccursArgs : EventArgs
    {
        public string DocUID { get; private set; }
        public ExportState State { get; private set; }
        public bool Cancel { get; set; }

        public DocExportExceptionOccursArgs(string sDocUID, ExportState state)
        {
            DocUID = sDocUID;
            State = state;
            Cancel = true;
        }
    }
}

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// An exporter whose output can be mapped to another client.
    /// </summary>
    public interface IMapping2Mandant
    {
        void SetMapping2Mandant(ArcExportUDD2.Mapped2MandantKeys map2Mandant);
    }
}
