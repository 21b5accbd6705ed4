/*
 * Defines a flat record of booking values marked as a data contract. DataContractSerializer and
 * DataContractJsonSerializer include every property because each one carries [DataMember]. The
 * class only stores values and does no validation, conversion or database access. The date
 * properties and RG_ART are nullable, so they can be null, while the non-nullable numeric
 * properties default to 0 when they are not set. SYS_STRING_01 to SYS_STRING_10 and SYS_DATUM_01
 * to SYS_DATUM_05 are numbered fields with no further rules in this class.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;


namespace UAManagement.Fibu
{
    /// <summary>
    /// Without [DataContract], the data contract serializers would use the class's public members
    /// by default, and the [DataMember] attributes would have no effect.
    /// </summary>
    [DataContract()]
    public class SysBuMainInfoBase
    {
        [DataMember]
        public string WKZ { get; set; }
        /// <summary>
        /// BRUTTO, NETTO and the other amounts are double, so they are binary floating-point values
        /// and not decimal.
        /// </summary>
        [DataMember]
        public double BRUTTO { get; set; }
        [DataMember]
        public double NETTO { get; set; }
        [DataMember]
        public string SH { get; set; }
        [DataMember]
        public string BELEGFELD1 { get; set; }
        /// <summary>
        /// Nullable, so a missing date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? BELEGDATUM { get; set; }
        /// <summary>
        /// KONTO and GKONTO are long, not int, so account numbers above int.MaxValue fit.
        /// </summary>
        [DataMember]
        public long KONTO { get; set; }
        [DataMember]
        public string UST_ID { get; set; }
        [DataMember]
        public DateTime? FAELLIGKEIT { get; set; }
        [DataMember]
        public string SL_BU { get; set; }
        [DataMember]
        public long GKONTO { get; set; }
        [DataMember]
        public string BUTEXT { get; set; }
        [DataMember]
        public string KOST1 { get; set; }
        [DataMember]
        public string KOST2 { get; set; }
        [DataMember]
        public string KOSTMENGE { get; set; }
        [DataMember]
        public string BELEGFELD2 { get; set; }
        [DataMember]
        public double MWST { get; set; }
        [DataMember]
        public int BELEGART { get; set; }
        [DataMember]
        public int SA { get; set; }
        [DataMember]
        public int BKZ { get; set; }
        [DataMember]
        public DateTime? EING_DATUM { get; set; }
        [DataMember]
        public int MW1 { get; set; }
        [DataMember]
        public double MWST_BETRAG_1 { get; set; }
        [DataMember]
        public int MW2 { get; set; }
        [DataMember]
        public double MWST_BETRAG_2 { get; set; }
        [DataMember]
        public string KST { get; set; }
        [DataMember]
        public string KTR { get; set; }
        [DataMember]
        public int ZKZ { get; set; }
        [DataMember]
        public int N_T { get; set; }
        [DataMember]
        public double SK_PERCENT { get; set; }
        [DataMember]
        public double SK_SKONTOABZUG { get; set; }
        [DataMember]
        public int SK_T { get; set; }
        [DataMember]
        public int RA { get; set; }
        [DataMember]
        public string BLZ { get; set; }
        [DataMember]
        public string BANKKONTO { get; set; }
        [DataMember]
        public string VERWENDUNGSZWECK { get; set; }
        [DataMember]
        public DateTime? SK_FRIST { get; set; }
        /// <summary>
        /// The property names with a trailing underscore are used exactly as written, both in C#
        /// and as data member names.
        /// </summary>
        [DataMember]
        public string AUFTR_NR_ { get; set; }
        [DataMember]
        public string KONTO_BEZ_ { get; set; }
        [DataMember]
        public string GKONTO_BEZ_ { get; set; }
        [DataMember]
        public string KOST_1_BEZ_ { get; set; }
        [DataMember]
        public string KOST_2_BEZ_ { get; set; }
        [DataMember]
        public int UKNR { get; set; }
        [DataMember]
        public string SYS_STRING_01 { get; set; }
        [DataMember]
        public string SYS_STRING_02 { get; set; }
        [DataMember]
        public string SYS_STRING_03 { get; set; }
        [DataMember]
        public string SYS_STRING_04 { get; set; }
        [DataMember]
        public string SYS_STRING_05 { get; set; }
        [DataMember]
        public string SYS_STRING_06 { get; set; }
        [DataMember]
        public string SYS_STRING_07 { get; set; }
        [DataMember]
        public string SYS_STRING_08 { get; set; }
        [DataMember]
        public string SYS_STRING_09 { get; set; }
        [DataMember]
        public string SYS_STRING_10 { get; set; }
        [DataMember]
        public DateTime? SYS_DATUM_01 { get; set; }
        [DataMember]
        public DateTime? SYS_DATUM_02 { get; set; }
        [DataMember]
        public DateTime? SYS_DATUM_03 { get; set; }
        [DataMember]
        public DateTime? SYS_DATUM_04 { get; set; }
        [DataMember]
        public DateTime? SYS_DATUM_05 { get; set; }
        [DataMember]
        public DateTime? LEISTUNGSDATUM { get; set; }
        /// <summary>
        /// RG_ART is the only nullable integer here, so null is distinct from 0 for this field.
        /// </summary>
        [DataMember]
        public int? RG_ART { get; set; }
    }
}
