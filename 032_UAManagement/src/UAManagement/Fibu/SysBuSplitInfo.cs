using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Beschreibt die Informationen über das Buchungssatz-Splitting.
    /// </summary>
    [DataContract]
    public class SysBuSplitInfo : IManageInfo
    {
        

        /// <summary>
        /// The split-line fields below mirror database columns by name; the SYS_STRING and
        /// SYS_DATUM slots are generic extra columns with no meaning fixed here.
        /// </summary>
        [DataMember]
        public string HEFT_ID { get; set; }

        [DataMember]
        public string BUTEXT { get; set; }

        [DataMember]
        public string SL_BU { get; set; }

        /// <summary>
        /// Der Kostenort an dem diese Buchung eine andere ist wie der Buchung in SYSBUCHUNGEN.
        /// </summary>
        [DataMember]
        public string KOST1 { get; set; }

        /// <summary>
        /// Der Kostenort 1 an dem diese Buchung eine andere ist wie der Buchung in SYSBUCHUNGEN.
        /// </summary>
        [DataMember]
        public string KOST2 { get; set; }

        /// <summary>
        /// Die Kostenmenge.
        /// </summary>
        [DataMember]
        public string KOSTMENGE { get; set; }


        /// <summary>
        /// Die Belegzeile 
        /// </summary>
        [DataMember]
        public string BELEGFELD2 { get; set; }

        /// <summary>
        /// Beschreibung für Kostenstelle. 
        /// </summary>
        [DataMember]
        public string KST { get; set; }


        /// <summary>
        /// Beschreibung für Kostenträger.
        /// </summary>
        [DataMember]
        public string KTR { get; set; }


        /// <summary>
        /// Bezeichnung für Kostenstelle. 
        /// </summary>
        [DataMember]
        public string KOST_1_BEZ_ { get; set; }

        /// <summary>
        /// Bezeichnung für Kostenträger.
        /// </summary>
        [DataMember]
        public string KOST_2_BEZ_ { get; set; }

        /// <summary>
        /// Buchungskonto
        /// </summary>
        [DataMember]
        public long GKONTO { get; set; }

        /// <summary>
        /// Bezeichnung für Buchungskonto.
        /// </summary>
        [DataMember]
        public string GKONTO_BEZ_ { get; set; }

        [DataMember]
        public int BUCHFLAG { get; set; }

        /// <summary>
        /// UKNR starts at -1, so a split line never given a BU code reads -1 rather than 0.
        /// </summary>
        private int _nUKNR = -1;

        /// <summary>
        /// BU-Code (WRD_BU.Schnellcode)
        /// </summary>
        [DataMember]
        public int UKNR 
        { 
            get { return _nUKNR; }
            set { _nUKNR = value; }
        }

        /// <summary>
        /// Buchungsbetrag BRUTTO.
        /// </summary>
        [DataMember]
        public double BRUTTO { get; set; }

        /// <summary>
        /// Buchungsbetrag NETTO.
        /// </summary>
        [DataMember]
        public double NETTO { get; set; }

        /// <summary>
        /// Buchungsbetrag MWST.
        /// </summary>
        [DataMember]
        public double MWST { get; set; }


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

        /// <summary>
        /// Die Id des Eintrages in SysBuSplit
        /// </summary>
        [DataMember]
        public int BU_SPLIT_ID { get; internal set; }

        /// <summary>
        /// Die UID des Eintrages in SysBuSplit
        /// </summary>
        [DataMember]
        public string BU_SPLIT_GUID { get; set; }

        /// <summary>
        /// Die Soortierung des Buchungssatzsplit.
        /// </summary>
        [DataMember]
        public int SPLITNR { get; set; }

        /// <summary>
        /// Set when loading or saving this split line failed; callers check it instead of catching
        /// exceptions.
        /// </summary>
        [DataMember]
        public CManageError Error { get; set; }

        /// <summary>
        /// POS starts at -1 so an unassigned position is distinguishable from position 0; it
        /// carries no DataMember attribute, so it is not part of the data contract.
        /// </summary>
        private int _nPos = -1;

        /// <summary>
        /// Die Buchungspos. 
        /// </summary>
        public int POS 
        { 
            get { return _nPos; }
            set { _nPos = value; }
        }

        /// <summary>
        /// Not a DataMember, so it is not sent across the data contract and stays null on the
        /// receiving side.
        /// </summary>
        public DateTime? ErstellungsDatum { get; set; }
    }
}
