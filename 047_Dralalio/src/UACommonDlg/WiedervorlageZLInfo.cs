/*
 * Holds a date plus a separate time-of-day text, with DisplayName labels for UI display.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace UACommonDlg
{
    internal class WiedervorlageZLInfo
    {
        [DisplayName("Wiedervorlage am")]
        public DateTime WV_AM { get; set; }

        /// <summary>
        /// Time is free text with no format check, kept apart from WV_AM's date.
        /// </summary>
        [DisplayName("um")]
        public string WV_UM { get; set; }

    }
}
