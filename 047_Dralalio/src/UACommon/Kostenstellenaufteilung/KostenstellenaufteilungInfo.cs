/*
 * Plain data holder for one row of the split tables, each property matching the column of the same
 * name; only KOST_BEZ and MENGE are treated as nullable when reading and writing.
 */
using System;

namespace Dralalio.UACommon.Kostenstellenaufteilung
{
    public class KostenstellenaufteilungInfo
    {
        public string HEFT_ID { get; set; }
        public int BU_ID_ART { get; set; }
        public string BU_ID { get; set; }
        public int KOST_ART { get; set; }
        public string KOST_NR { get; set; }
        public string KOST_BEZ { get; set; }
        public double BETRAG { get; set; }
        public double PROZENT { get; set; }
        public string MENGE { get; set; }
        public string KUERZEL { get; set; }
        public DateTime ERSTELLT { get; set; }
    }
}
