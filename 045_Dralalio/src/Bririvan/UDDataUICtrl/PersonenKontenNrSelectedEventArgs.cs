/*
 * Event data carrying one long number to handlers, who can overwrite it through the public setter.
 */
using System;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public class PersonenKontenNrSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// The -1 default never survives, because the only constructor assigns the argument.
        /// </summary>
        private long _nPersKontoNr = -1;

        public PersonenKontenNrSelectedEventArgs(long nPersKontoNr)
        {
            this._nPersKontoNr = nPersKontoNr;
        }

        public long PersKontoNr
        {
            get { return _nPersKontoNr; }
            set { _nPersKontoNr = value; }
        }
    }

}
