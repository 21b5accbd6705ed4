// Own class that the first commit lacks: what the viewer needs to show an e-invoice (XRechnung /
// ZUGFeRD XML) beside the document. The document viewers build it from the invoice XML file and
// the user's, client's and system's context and hand it to LoadFile.
using Dralalio.Context;

namespace ImageViewerControl
{
    public class XRechnungViewSetting
    {
        public string XmlFile { get; private set; }
        /// <summary>Where the user placed the secondary (invoice) view (CUserContext.GetSecondaryViewPosFromSettings).</summary>
        public int SecondaryViewPos { get; private set; }
        public string DocUID { get; private set; }
        public string UserKuerzel { get; private set; }
        public int MandantNr { get; private set; }
        public int Kanzlei { get; private set; }
        public int BetriebNr { get; private set; }
        public FIBU Fibu { get; private set; }
        public bool UknrInUse { get; private set; }
        public bool KoSITWarningsAsError { get; private set; }
        public bool EnableInvoicePositionSplitActions { get; private set; }

        public XRechnungViewSetting(string xmlFile, int secondaryViewPos, string docUID, string userKuerzel,
            int mandantNr, int kanzlei, int betriebNr, FIBU fibu, bool uknrInUse, bool koSITWarningsAsError,
            bool enableInvoicePositionSplitActions)
        {
            XmlFile = xmlFile;
            SecondaryViewPos = secondaryViewPos;
            DocUID = docUID;
            UserKuerzel = userKuerzel;
            MandantNr = mandantNr;
            Kanzlei = kanzlei;
            BetriebNr = betriebNr;
            Fibu = fibu;
            UknrInUse = uknrInUse;
            KoSITWarningsAsError = koSITWarningsAsError;
            EnableInvoicePositionSplitActions = enableInvoicePositionSplitActions;
        }
    }
}
