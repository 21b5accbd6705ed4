/*
 * Event data passing one document identifier string to handlers; its public setter lets a handler
 * replace the value the raiser passed in.
 */
using System;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public class SearchNextVisibleEventArgs : EventArgs
    {
        private string _sSerchNextVisible2DocId; 

        public string SerchNextVisible2DocId
        {
            get { return _sSerchNextVisible2DocId; }
            set { _sSerchNextVisible2DocId = value; }
        }

        public SearchNextVisibleEventArgs(string sSerchNextVisible2DocId)
        {
            _sSerchNextVisible2DocId = sSerchNextVisible2DocId;
        }
    }
}
