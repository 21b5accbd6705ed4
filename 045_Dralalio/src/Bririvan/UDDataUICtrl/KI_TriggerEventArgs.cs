/*
 * Event data carrying one string identifier, set at construction and exposed read-only.
 */
using System;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public class KI_TriggerEventArgs : EventArgs
    {
        private string _sHeftID = "";

        public KI_TriggerEventArgs(string sHeftId)
        {
            this._sHeftID = sHeftId;
        }

        public string HeftID => this._sHeftID;
    }
}
