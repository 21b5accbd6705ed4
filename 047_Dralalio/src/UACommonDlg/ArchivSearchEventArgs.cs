/*
 * Carries one id string for an ArchivSearch event; the constructor stores it as given, null
 * included.
 */
using System;
using UAManagement.Wawi;

namespace Dralalio.UACommonDlg
{
    public class ArchivSearchEventArgs : EventArgs
    {

        public string _ArchivId { get; set; }

        public ArchivSearchEventArgs(string sArchivId)
        {
            _ArchivId = sArchivId;
        }
    }
}
