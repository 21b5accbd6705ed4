/*
 * Data-contract types describing accounts for serialization. KontoInfoBase holds identifying
 * numbers, a name and an error. PersonenKontoInfo adds address, bank, tax, workflow and suggestion
 * fields. PersonenKontoKI adds one flag, and two wrapper types pair an array of records with a
 * single error. Only members marked [DataMember] are serialized, so a new property needs that
 * attribute. Each type implements IManageInfo, directly or through KontoInfoBase, and has its own
 * Error property.
 */
using System.Runtime.Serialization;


namespace UAManagement.Fibu
{
    [DataContract]
    public class KontoInfoBase : IManageInfo, IMandantIdentification
    {
        [DataMember]
        public int MANDNR { get; set; }

        [DataMember]
        public int KANZLEI { get; set; }

        [DataMember]
        public int FIBU { get; set; }

        [DataMember]
        public int BETRIEBNR { get; set; }

        [DataMember]
        public long NR { get; set; }

        [DataMember]
        public string BEZEICHNUNG { get; set; }

        /// <summary>
        /// Keeps an error on the record itself, so one serialized object can carry both the data
        /// fields and an error.
        /// </summary>
        [DataMember]
        public CManageError Error { get; set; }
    }

    [DataContract]
    public class PersonenKontoInfo : KontoInfoBase, IPersonenKontoBase
    {
        /// <summary>
        /// These defaults apply only to instances created with new. DataContractSerializer does not
        /// run constructors when deserializing, so a received object whose payload omits these
        /// members holds 0 and null instead of 1, "0" and "".
        /// </summary>
        public PersonenKontoInfo()
        {
            ASK_USER_IF_EMPTY_VORSCHLAG = 1;

            // PLZ and MND_PLZ start as the string "0" rather than empty, while LKZ and MND_LKZ
            // below start as empty strings.
            PLZ = "0";

            LKZ = "";

            MND_PLZ = "0";

            MND_LKZ = "";
        }

        [DataMember]
        public int SA { get; set; }

        [DataMember]
        public long KONTO { get; set; }

        [DataMember]
        public long ALT_BU_KONTO { get; set; }

        [DataMember]
        public string FORMULAR { get; set; }

        [DataMember]
        public string U_ST_ID { get; set; }

        [DataMember]
        public string STEUERNR { get; set; }

        [DataMember]
        public string KOST_WERT { get; set; }

        [DataMember]
        public int NZT { get; set; }

        [DataMember]
        public int ZKZ { get; set; }

        [DataMember]
        public string SP { get; set; }

        [DataMember]
        public int ST { get; set; }

        [DataMember]
        public int MKZ { get; set; }

        [DataMember]
        public string BANKKONTO { get; set; }

        [DataMember]
        public string BLZ { get; set; }

        [DataMember]
        public string BANKKONTO2 { get; set; }

        [DataMember]
        public string BLZ2 { get; set; }

        [DataMember]
        public string IBAN { get; set; }

        [DataMember]
        public string IBAN2 { get; set; }

        [DataMember]
        public string STRASSE { get; set; }

        [DataMember]
        public string PLZ { get; set; }

        [DataMember]
        public string ORT { get; set; }

        [DataMember]
        public string POSTFACH { get; set; }

        [DataMember]
        public string LAND { get; set; }

        [DataMember]
        public string TEL1 { get; set; }

        [DataMember]
        public string TEL2 { get; set; }

        [DataMember]
        public string FAX { get; set; }

        [DataMember]
        public string EMAIL { get; set; }

        [DataMember]
        public string KUNDENNR { get; set; }

        [DataMember]
        public string FIRMENBEZ { get; set; }

        [DataMember]
        public string MND_NAME { get; set; }

        [DataMember]
        public string MND_STRASSE { get; set; }

        [DataMember]
        public string MND_PLZ { get; set; }

        [DataMember]
        public string MND_ORT { get; set; }

        [DataMember]
        public string MND_POSTFACH { get; set; }

        [DataMember]
        public int MND_13B { get; set; }

        [DataMember]
        public string MND_RNR_MUSTER { get; set; }

        [DataMember]
        public int MND_EU { get; set; }

        [DataMember]
        public int PROBLEMFLAG { get; set; }

        [DataMember]
        public int UKNR { get; set; }

        [DataMember]
        public int ASK_USER_IF_EMPTY_VORSCHLAG { get; set; }

        [DataMember]
        public string BIC1 { get; set; }

        [DataMember]
        public string BIC2 { get; set; }

        [DataMember]
        public string WORKFLOWId { get; set; }

        [DataMember]
        public string WORKFLOWNAME { get; set; }

        [DataMember]
        public int ENABLE_WFNOTES { get; set; }

        [DataMember]
        public int SEPA { get; set; }

        [DataMember]
        public string LKZ { get; set; }

        [DataMember]
        public string MND_LKZ { get; set; }

        [DataMember]
        public bool KI_ENABLED { get; set; }

        [DataMember]
        public int MINUS_GUTSCHRIFT { get; set; }

        [DataMember]
        public string W_IDNR { get; set; }

        /// <summary>
        /// The constructor leaves KontenVorschlaege and KontenVorschlag unset, so both stay null
        /// until assigned. The first is typed SysBuVorschlagInfos and the second
        /// Sys_Konten_VorschlagInfo.
        /// </summary>
        [DataMember]
        public SysBuVorschlagInfos KontenVorschlaege { get; set; }

        [DataMember]
        public Sys_Konten_VorschlagInfo KontenVorschlag { get; set; }

    }

    [DataContract]
    public class PersonenKontoKI : PersonenKontoInfo
    {

        /// <summary>
        /// The setter is internal, so code outside this assembly can read this flag but cannot
        /// assign it.
        /// </summary>
        [DataMember]
        public bool HAS_LEARNINGDATA { get; internal set; }

        /// <summary>
        /// The empty constructor implicitly calls the PersonenKontoInfo constructor first, so
        /// instances created with new get the same PLZ, LKZ and ASK_USER_IF_EMPTY_VORSCHLAG
        /// defaults.
        /// </summary>
        public PersonenKontoKI()
        { }
    }

    /// <summary>
    /// Wraps several PersonenKontoKI records and one shared Error. The Error covers the whole
    /// batch, separate from the Error each record inherits from KontoInfoBase.
    /// </summary>
    [DataContract]
    public class PersonenKontoKI_Bulk : IManageInfo
    {
        [DataMember]
        public CManageError Error { get; set; }

        [DataMember]
        public PersonenKontoKI[] Result { get; set; }
    }

    /// <summary>
    /// Same shape as PersonenKontoKI_Bulk, but the array holds PersonenKontoInfo records, so the
    /// HAS_LEARNINGDATA flag is not part of this contract.
    /// </summary>
    [DataContract]
    public class PersonenKontoInfos : IManageInfo
    {
        [DataMember]
        public CManageError Error { get; set; }

        [DataMember]
        public PersonenKontoInfo[] Result { get; set; }
    }
}
