/*
 * Holds a document identifier and a name, both set only by the constructor; unlike the other
 * argument classes, it does not derive from EventArgs.
 */
namespace Dralalio.Bririvan.UDDataUICtrl
{
    public class SendDocAsARO_WF_EventArgs
    {
        public SendDocAsARO_WF_EventArgs(string sDokID, string sWF_NAME)
        {
            this.DokID = sDokID;
            this.WF_NAME = sWF_NAME;
        }

        public string DokID { get; private set; }
        public string WF_NAME { get; private set; }
    }
}
