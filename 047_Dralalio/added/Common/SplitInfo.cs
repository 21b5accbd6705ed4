// Missing own type: one split (Splittbuchung) of a booking document, the in-memory form
// of a SYS_BU_SPLIT row as read and written by UDDocSplit and UDDocSplitCollection. Member names
// are the table's column names; ID is HEFT_ID followed by SPLITNR (see UDDocSplit).
using System;

namespace Dralalio.Common
{
    public class SplitInfo
    {
        public string ID { get; set; }
        public string HEFT_ID { get; set; }
        public int SPLITNR { get; set; }
        public int POS { get; set; }
        public string BU_SLPIT_GUID { get; set; }

        public string SL_BU { get; set; }
        public long GKONTO { get; set; }
        public string GKONTO_BEZ_ { get; set; }
        public string BUTEXT { get; set; }
        public string KOST1 { get; set; }
        public string KOST_1_BEZ_ { get; set; }
        public string KOST2 { get; set; }
        public string KOST_2_BEZ_ { get; set; }
        public string KOSTMENGE { get; set; }
        public string BELEGFELD2 { get; set; }
        public double BRUTTO { get; set; }
        public double NETTO { get; set; }
        public double MWST { get; set; }
        public int BUCHFLAG { get; set; }
        public string KST { get; set; }
        public string KTR { get; set; }
        public int UKNR { get; set; }

        public string SYS_STRING_01 { get; set; }
        public string SYS_STRING_02 { get; set; }
        public string SYS_STRING_03 { get; set; }
        public string SYS_STRING_04 { get; set; }
        public string SYS_STRING_05 { get; set; }
        public string SYS_STRING_06 { get; set; }
        public string SYS_STRING_07 { get; set; }
        public string SYS_STRING_08 { get; set; }
        public string SYS_STRING_09 { get; set; }
        public string SYS_STRING_10 { get; set; }

        public DateTime? SYS_DATUM_01 { get; set; }
        public DateTime? SYS_DATUM_02 { get; set; }
        public DateTime? SYS_DATUM_03 { get; set; }
        public DateTime? SYS_DATUM_04 { get; set; }
        public DateTime? SYS_DATUM_05 { get; set; }

        public string WF_ID { get; set; }
        public string KUERZEL { get; set; }
        public DateTime? ERSTELLT { get; set; }
        public DateTime? LEISTUNGSDATUM { get; set; }
    }
}
