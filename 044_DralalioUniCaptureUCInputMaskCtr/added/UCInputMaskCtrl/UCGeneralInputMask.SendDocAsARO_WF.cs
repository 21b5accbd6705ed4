// Added for the build: ISendDocAsARO_WF, the event by which an entry mask asks its instance to send
// a document to the folder-dependent workflow (WF_NAME) of the active RO; UCInstance subscribes
// to it on UCGeneralInputMask and starts the workflow. Neither the interface nor this part of the
// mask is in the snapshot; nothing in the snapshot's mask code raises the event.
using System;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public interface ISendDocAsARO_WF
    {
        event EventHandler<SendDocAsARO_WF_EventArgs> SendDocAsARO_WF;
    }
}

namespace Dralalio.UniCapture.UCInputMaskCtrl
{
    public partial class UCGeneralInputMask : Dralalio.Bririvan.UDDataUICtrl.ISendDocAsARO_WF
    {
        public event EventHandler<Dralalio.Bririvan.UDDataUICtrl.SendDocAsARO_WF_EventArgs> SendDocAsARO_WF;
    }
}
