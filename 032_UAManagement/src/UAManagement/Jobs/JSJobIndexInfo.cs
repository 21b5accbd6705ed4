/*
 * Holds one row's values as settable properties: a string ID, an int KONTO, a DATUM date, several
 * text fields and a double UMSATZ, with no logic.
 */
using System;

namespace UAManagement.Jobs
{
    public class JSJobIndexInfo
    {
        public string JSJOBINFO_ID { get; set; }
        public int KONTO { get; set; }
        public string DESCRIPTION { get; set; }
        public DateTime DATUM { get; set; }
        public string TEXT { get; set; }
        public string BELEGFELD1 { get; set; }
        public double UMSATZ { get; set; }
    }
}
