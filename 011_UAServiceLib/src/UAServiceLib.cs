/*
 * Defines the message types that travel with the service: a job record, index data in two split
 * variants, and small load and chunk holders. JobData carries contexts, routing state,
 * identifiers, addressing, connection and login strings and an untyped payload, and it gets a
 * fresh JobID when built with new. Only members marked as data members travel through
 * DataContractSerializer, so Pages, DtErstelltAm, OJobData, ExtMetaData and the NPrioritaet
 * property stay local, while the private nPrioritaet field is sent. Apart from that constructor,
 * the types only store values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Workflow.Activities.Rules;
using Dralalio.Context;
using Dralalio.DB;
using common_cs;
using UAManagement.Fibu;

namespace UAServiceLib
{
    /// <summary>
    /// Two integer counters sent as data members; both default to 0, and nothing here checks their
    /// range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class LoadBalancing
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Jobs { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Pages { get; set; }
    }

    /// <summary>
    /// Has no members or state, and the constructor does nothing.
    /// </summary>
    public class InBox
    {
        /// <summary>
        /// Client sendet dies an Service 
        /// </summary>
        public InBox()
        {
        }
    }

    /// <summary>
    /// Not marked as a data contract, unlike its neighbours; ID and MD5 are plain strings with no
    /// format check and stay null until assigned.
    /// </summary>
    public class Chunk
    {
        public string ID { get; set; }
        public string MD5 { get; set; }
    }

    /// <summary>
    /// This is an index data variant that holds the shared SysBuSplitInfo booking split type,
    /// instead of SplitData_VALLERA, next to the same Main key/value map.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class UDIndexData_VALLERA_Ext
    {
        /// <summary>
        /// Keys and values are free strings; the dictionary is null until a caller assigns one, so
        /// readers must check before indexing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Main { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.Fibu.SysBuSplitInfo[] SplitEntrys { get; set; }
    }

    /// <summary>
    /// Same Main map as the Ext variant, but the split element is SplitData_VALLERA, so the two
    /// classes have different contract names and are not interchangeable on the wire.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class UDIndexData_VALLERA
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Main { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SplitData_VALLERA[] SplitEntrys { get; set; }
    }

    /// <summary>
    /// One split line of the index data; amounts are doubles set independently, nothing here
    /// derives one from another, and binary rounding applies, e.g. 0.1 + 0.2 gives
    /// 0.30000000000000004.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class SplitData_VALLERA
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HEFT_ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long GKONTO { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SL_BU { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double BRUTTO { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NETTO { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MWST { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BUTEXT { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOST1 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOST2 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOSTMENGE { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BELEGFELD2 { get; set; }
        /// <summary>
        /// SPLITNR and BUCHFLAG are plain ints defaulting to 0; no ordering or uniqueness of
        /// SPLITNR across the array is enforced.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SPLITNR { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BUCHFLAG { get; set; }
    }

    /// <summary>
    /// Both attributes apply: BinaryFormatter would write every field, including those without
    /// DataMember, while DataContractSerializer writes only the marked members.
    /// DataContractSerializer also skips constructors and field initializers when reading, so a
    /// received instance keeps the sender's JobID but holds null in m_Pages and _sExtMetaData.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JobData
    {
        #region members

        /// <summary>
        /// Both contexts start null and are filled only by callers; because they are data members,
        /// their types must themselves be serializable by the contract serializer or sending the
        /// job fails.
        /// </summary>
        private CSystemContext _SystemContext = null;
        private CUserContext _UserContext = null;

        /// <summary>
        /// Aufträge, die weiter abgearbeitet werden müssen,
        /// </summary>
        private string strStatus;

        private string strNextWorkFlow;
        private string strDirPoolName = "";
        private string strFolderGuid = "";

        /// <summary>
        /// Defaults to 8 on a job built with new; a received job carries the sender's value, since
        /// WFModul is a data member.
        /// </summary>
        private int nWFModul = 8;

        /// <summary>
        /// die eindeutige ID, die auf der Workflowmaschine erzeugt wurde!
        /// </summary>
        private string m_strInstanceID = "";

        /// <summary>
        /// The constructor overwrites this with a new GUID, so the empty initializer never shows on
        /// an instance built with new.
        /// </summary>
        private string m_strJobID = "";
        private int m_nKanzlei = 0;

        private int m_nBetriebNr = 0;

        /// <summary>
        /// die Anzahl der Seite für WF Modul 1 = Workflow Engine
        /// Die Seiten sind also ein Teil Jodata und sind nicht von public GARRINIX_UAContentServer.DataBuffer.artPage dervive
        /// </summary>
        private List<PAGE_UNION> m_Pages = new List<PAGE_UNION>();

        private string strPages = "";

        private string strID = "";

        private string strBeschreibung = "";

        /// <summary>
        /// The attribute sits on the private field, not on NPrioritaet, so the contract member is
        /// named nPrioritaet and the property is only a local accessor to it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private int nPrioritaet = 0;

        private string strMandant = "";

        /// <summary>
        /// Each job built with new gets its own UA_Adressat, so Adressat is non-null unless a
        /// caller assigns null.
        /// </summary>
        private UA_Adressat m_Adressat = new UA_Adressat();

        private string strAbsender = "";

        private string strEmfaenger = "";

        private string strUsername = "";

        /// <summary>
        /// Both DSN strings default to empty and are sent as data members, so a receiver sees empty
        /// rather than null when the sender never set them.
        /// </summary>
        private string _strDSN = "";

        private string _sDSNUADMS = "";

        private string strPasswd = "";

        /// <summary>
        /// MinValue until assigned; DtErstelltAm has no DataMember, so on a received job it stays
        /// at default(DateTime), which equals MinValue.
        /// </summary>
        private DateTime dtErstelltAm = DateTime.MinValue;

        /// <summary>
        /// Untyped payload with no DataMember, so the contract serializer does not send it;
        /// BinaryFormatter would need its runtime type to be serializable.
        /// </summary>
        private object oJobData = null;

        private string _sExtMetaData = string.Empty;

        #endregion members

        #region properties

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CSystemContext SystemContext
        {
            get { return _SystemContext; }
            set { _SystemContext = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CUserContext UserContext
        {
            get { return _UserContext; }
            set { _UserContext = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrStatus
        {
            get { return strStatus; }
            set { strStatus = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrNextWorkFlow
        {
            get { return strNextWorkFlow; }
            set { strNextWorkFlow = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrDirPoolName
        {
            get { return strDirPoolName; }
            set { strDirPoolName = value; }
        }

        /// <summary>
        /// wird von C# Workflow engine gefüllt, kann hier später bei Initial aus OutPut DataDase gelesen werden
        /// </summary>
        [RuleWrite("FolderGuid")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrFolderGuid
        {
            // The RuleWrite attribute tells Windows Workflow rule dependency analysis that this
            // member writes the path FolderGuid, letting forward chaining re-evaluate rules that
            // read that path.
            get { return strFolderGuid; }
            set { strFolderGuid = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WFModul
        {
            get { return nWFModul; }
            set { nWFModul = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceID
        {
            get { return m_strInstanceID; }
            set { m_strInstanceID = value; }
        }

        /// <summary>
        /// identifiziert den Auftrag nachdem er zurück übermittelt wurde
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobID
        {
            get { return m_strJobID; }
            set { m_strJobID = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Kanzlei
        {
            get
            {
                return m_nKanzlei;
            }
            set
            {
                m_nKanzlei = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BetriebNr
        {
            get
            {
                return m_nBetriebNr;
            }
            set
            {
                m_nBetriebNr = value;
            }
        }

        /// <summary>
        /// No DataMember, so the page list is not part of the contract; the setter accepts null,
        /// after which Pages returns null.
        /// </summary>
        public System.Collections.Generic.List<PAGE_UNION> Pages
        {
            get
            {
                return m_Pages;
            }
            set
            {
                m_Pages = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrPages
        {
            get { return strPages; }
            set { strPages = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrID
        {
            get { return strID; }
            set { strID = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrBeschreibung
        {
            get { return strBeschreibung; }
            set { strBeschreibung = value; }
        }

        public int NPrioritaet
        {
            get { return nPrioritaet; }
            set { nPrioritaet = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrMandant
        {
            get { return strMandant; }
            set { strMandant = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public UA_Adressat Adressat
        {
            get { return m_Adressat; }
            set { m_Adressat = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrAbsender
        {
            get { return strAbsender; }
            set { strAbsender = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrEmfaenger
        {
            get { return strEmfaenger; }
            set { strEmfaenger = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrUsername
        {
            get { return strUsername; }
            set { strUsername = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrDSN
        {
            get { return _strDSN; }
            set { _strDSN = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrDSNUADMS
        {
            get { return _sDSNUADMS; }
            set { _sDSNUADMS = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StrPasswd
        {
            get { return strPasswd; }
            set { strPasswd = value; }
        }

        public DateTime DtErstelltAm
        {
            get { return dtErstelltAm; }
            set { dtErstelltAm = value; }
        }

        public object OJobData
        {
            get { return oJobData; }
            set { oJobData = value; }
        }

        /// <summary>
        /// Starts as an empty string but, lacking DataMember, is not sent; on a job read by the
        /// contract serializer it is null.
        /// </summary>
        public string ExtMetaData
        {
            get { return _sExtMetaData; }
            set { _sExtMetaData = value; }
        }

        #endregion properties

        /// <summary>
        /// Client sendet dies an Service 
        /// </summary>
        public JobData()
        {
            // ToString("N") gives 32 hex digits with no hyphens or braces, so each new JobData
            // gets a distinct ID that callers may still overwrite through JobID.
            m_strJobID = Guid.NewGuid().ToString("N");
        }
    }
}
