/*
 * Three EventArgs types each carry one mutable value: an int, a bool or a string. Because each
 * value has a public setter, a handler can change it, and the code that raised the event can read
 * the new value after the handlers return.
 */
using System;

namespace Dralalio.Context
{
    public class CContextIntEventArgs : EventArgs
    {
        private int _nIntValue;
        public int IntValue 
        {
            get 
            { 
                return _nIntValue;
            }
            set
            {
                _nIntValue = value;
            }
        }

        public CContextIntEventArgs()
        {
            _nIntValue = 0;
        }
        public CContextIntEventArgs(int nIntValue)
        {
            _nIntValue = nIntValue;
        }
    }

    public class CContextBoolEventArgs : EventArgs
    {
        private bool _bBoolValue;
        public bool BoolValue
        {
            get
            {
                return _bBoolValue;
            }
            set
            {
                _bBoolValue = value;
            }
        }

        public CContextBoolEventArgs()
        {
            _bBoolValue = false;
        }
        public CContextBoolEventArgs(bool bBoolValue)
        {
            _bBoolValue = bBoolValue;
        }
    }

    public class CContextStringEventArgs : EventArgs
    {
        private string _sStringValue;
        public string StringValue
        {
            get
            {
                return _sStringValue;
            }
            set
            {
                _sStringValue = value;
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so StringValue is non-null unless null is
        /// passed in or set.
        /// </summary>
        public CContextStringEventArgs()
        {
            _sStringValue = "";
        }
        public CContextStringEventArgs(string sStringValue)
        {
            _sStringValue = sStringValue;
        }
    }
}
