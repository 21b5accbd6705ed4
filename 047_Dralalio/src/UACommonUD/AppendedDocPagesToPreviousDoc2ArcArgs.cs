/*
 * Event arguments that carry an array of document UID key-value pairs and a stack UID. Both can be
 * replaced after construction through their setters.
 */
using System;
using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
    public class AppendedDocPagesToPreviousDoc2ArcArgs : EventArgs
    {
        private KeyValuePair<string, string>[] _DocUIDs;
        private string _StrStackUID;

        public AppendedDocPagesToPreviousDoc2ArcArgs(KeyValuePair<string, string>[] docUID_KVP_Arr, string strStackUID) : base()
        {
            // The caller's array reference is stored as given, so later changes the caller makes
            // to that array show up through DocUIDs.
            this._DocUIDs = docUID_KVP_Arr;
            this._StrStackUID = strStackUID;
        }

        public KeyValuePair<string, string>[] DocUIDs
        {
            get { return _DocUIDs; }
            set { _DocUIDs = value; }
        }

        public string StackUID
        {
            get { return _StrStackUID;}
            set { _StrStackUID = value;}
        }
    }
}
