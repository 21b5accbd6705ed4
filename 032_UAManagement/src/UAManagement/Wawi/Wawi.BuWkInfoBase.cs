/*
 * Extends SysExtWeInfo with a record ID, split UID, timestamp and link state, plus price, tax,
 * total and quantity values. Each correction group (price, quantity) is paired with a
 * BuWk.CORRECTION_REASON type, a reason string and a free text.
 */
using System;

namespace UAManagement.Wawi
{
    public class BuWkInfoBase : SysExtWeInfo
    {
        public string ID_BU_WK { get; set; }
        public string UID_SPLIT { get; set; }
        public DateTime TIME_STAMP { get; set; }
        public BuWk.LINK_TYPE LINK_STATE { get; set; }

        /// <summary>
        /// The amounts are nullable, so null stands for "no value given", which differs from a
        /// correction of 0.
        /// </summary>
        public double? KORREKTUR_BRUTTO_PREIS { get; set; }
        public double? KORREKTUR_NETTO_PREIS { get; set; }
        public double? KORREKTUR_MWST { get; set; }

        public double? KORREKTUR_NETTO_PREIS_GESAMT { get; set; }
        public double? KORREKTUR_BRUTTO_PREIS_GESAMT { get; set; }

        public double? BRUTTO_PREIS_GESAMT { get; set; }
        public double? NETTO_PREIS_GESAMT { get; set; }

        public BuWk.CORRECTION_REASON PREIS_KORREKTUR_TYPE { get; set; }


        public string PREIS_KORREKTUR_GRUND { get; set; }
        public string PREIS_KORREKTUR_TEXT { get; set; }

        public double? KORREKTUR_MENGE { get; set; }
        public string KORREKTUR_MENGE_ART { get; set; }

        public BuWk.CORRECTION_REASON MENGE_KORREKTUR_TYPE { get; set; }
        public string MENGE_KORREKTUR_GRUND { get; set; }
        public string MENGE_KORREKTUR_TEXT { get; set; }



    }
}
