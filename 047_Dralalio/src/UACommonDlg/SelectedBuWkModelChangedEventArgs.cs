/*
 * Event data holding a BuWkInfo array; the constructor stores the caller's array reference, so
 * later element changes show through.
 */
using System;
using UAManagement.Wawi;

namespace Dralalio.UACommonDlg
{
    public class SelectedBuWkModelChangedEventArgs : EventArgs
    {

        public UAManagement.Wawi.BuWkInfo[] BuWKInfos { get; set; }

        public SelectedBuWkModelChangedEventArgs(UAManagement.Wawi.BuWkInfo[] buWKInfos)
        {
            BuWKInfos = buWKInfos;
        }
    }
}
