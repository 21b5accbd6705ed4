// Added for the build: two interfaces of the invoice input mask (UDGeneralInputMask) through which
// the document instance (031 UDInstance) reaches it. Their declaring file is not in the snapshot;
// the members are the ones UDGeneralInputMask implements and UDInstance calls.
// IEInvoicePositionsExtractionSupport stands in namespace Dralalio.UACommonUD next to its event
// data (EInvoicePositionsExtractedArgs), where UDInstance finds it.
using System.Windows.Forms;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    /// <summary>Input mask whose fields take recognised text and are zoomed to in the viewer.</summary>
    public interface IBDVErfassung
    {
        /// <summary>The parts of the mask that take recognised (OCR) text.</summary>
        Dralalio.Common.IOcrTransmitter[] GetTransmitters();

        /// <summary>The control collections whose fields the viewer zooms to.</summary>
        Control.ControlCollection[] GetControllCollections4Zoom();
    }
}

namespace Dralalio.UACommonUD
{
    /// <summary>Input mask that takes the positions read from an e-invoice as split lines.</summary>
    public interface IEInvoicePositionsExtractionSupport
    {
        void OnEInvoicePositionsExtracted(object sender, EInvoicePositionsExtractedArgs args);
    }
}
