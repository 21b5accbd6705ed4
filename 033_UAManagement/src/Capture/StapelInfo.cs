/*
 * A data carrier for one SYS_STAPEL row, with the columns Stapel reads and writes. It also holds
 * an Error that Stapel sets when an operation fails, and a null Error means success.
 */
using System;

namespace UAManagement.Capture
{
    public class StapelInfo: IManageInfo
    {
        public string ID { get; set; }

        public string NAME { get; set; }

        public string USER_ID { get; set; }

        public string BESCHREIBUNG { get; set; }

        public int MODUL { get; set; }

        public int LO_ID { get; set; }

        public int MANDNR { get; set; }

        public int ART { get; set; }

        public int BUPERIODE { get; set; }

        public string ZUS_INFO1 { get; set; }

        public string ZUS_INFO2 { get; set; }

        public string ZUS_INFO3 { get; set; }

        public DateTime ERSTELLT { get; set; }

        public string ERSTELLER { get; set; }

        public int KANZLEI { get; set; }

        public int BETRIEBNR { get; set; }

        public int POS { get; set; }

        public CManageError Error { get; set; }
    }
}
