/*
 * Carries, for an IndexChanged event, the affected HeftID and whether the input mask should be
 * updated; both are set only through the constructor and exposed read-only.
 */
using System;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using Dralalio;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.Context;
using System.Windows.Forms;

namespace Dralalio
{
    public class BuWkIndexChangedEventArgs : EventArgs
    {
        public string HeftID
        {
            get { return _sHeftID; }
        }
        private string _sHeftID = "";
        private bool _bUpdateInputMask;

        public bool UpdateInputMask
        {
            get { return _bUpdateInputMask; }   
        }

        public BuWkIndexChangedEventArgs(string sHeftID, bool bUpdateInputMask)
        {
            _sHeftID = sHeftID;
            _bUpdateInputMask = bUpdateInputMask;
        }
    }
}
