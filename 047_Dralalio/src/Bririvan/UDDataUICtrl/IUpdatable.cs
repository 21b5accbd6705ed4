/*
 * Contract for types that take a document-selection notification through an event-handler-shaped
 * method.
 */
using Dralalio.UACommonUD;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public interface IUpdatable
    {
        void OnDocumentSelected(object sender, DocumentSelectedEventArgs args);
    }
}
