/*
 * Holds the runtime data of one workflow: sender details, the MandNr, Kanzlei, BetriebNr and Fibu
 * numbers, document and folder ids, a connection string, named data fields, external user details
 * and the execution context. CTemplateBuilder declares it as the type of the SystemVar and WFIn
 * input arguments, so one instance travels into a workflow run. The DataContract and DataMember
 * attributes mark the properties that go into data-contract serialization. The Description texts
 * give designers a label for each value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using common_cs;

/// <summary>
/// Datenobject zur Ausführung.
/// </summary>
namespace Types
{// Daten Instanz

    /// <summary>
    /// Enthält die Daten eines aktiven Workflows.
    /// </summary>
    [Serializable()]
    [KnownType(typeof(CWFData))]
    [DataContract()]
    [Description("SystemVariable des Workflows.")]
    public class CWFData
    {
        /// <summary>
        /// Defaults to -1, but the only constructor always overwrites it with nFibu.
        /// </summary>
        int _fibu = -1;
        string _sWebServerHostName = string.Empty;
        string _sLastApprover = string.Empty;
        string _sAbsender = string.Empty;
        string _sAbsenderFullname = string.Empty;
        string _sWorkflowname = string.Empty;
        string _sAbsenderEmail = string.Empty;
        string _sDocumentGuid = string.Empty;
        /// <summary>
        /// InstanceID and TemplateID are not set by the constructor and stay empty until assigned.
        /// </summary>
        string _sInstanceID = "";
        string _sTemplateID = "";
        int _nKanzlei;
        int _nBetriebNr;
        int _nMandNr;
        string _sUnidesConnStr = string.Empty;
        string _sFolderID = string.Empty;
        /// <summary>
        /// Holds the same dictionary the caller passed in, so later changes by the caller show up
        /// here; it is null if null was passed.
        /// </summary>
        Dictionary<string, CWFDataField> _dataFields;
        /// <summary>
        /// WfModul, Modul and ExecutionTyp are not constructor parameters, so they keep these
        /// defaults (UNKNOWN, ARCHIVE and the enum's zero value) unless set later.
        /// </summary>
        WF_MODUL _wfModul = WF_MODUL.UNKNOWN;
        /// <summary>
        /// Set again in the constructor, so Erstellt is the local time at which the object was
        /// built.
        /// </summary>
        DateTime _dtErstellt = DateTime.Now;
        ExecutionType _executionType;
        UniarchModul _Modul = UniarchModul.ARCHIVE;
        string _sExternUserID = string.Empty;
        string _sExternUser = string.Empty;
        string _sExternUserEMail = string.Empty;


        /// <summary>
        /// Copies each argument into its field, leaving WebServerHostName, LastApprover,
        /// InstanceID, TemplateID and LastComment at their defaults. Mind the order: sExternUserID
        /// comes before sExterName and sExterUserEMail, which fill ExternUser and ExternUserEMail.
        /// </summary>
        public CWFData(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sAbsender, string sAbsenderFullname, string sAbsenderEmail, string sFolderId, string sDocumentGuid, string sUnidesConnStr, Dictionary<string, CWFDataField> dataFields, string sWorkflowname,string sExternUserID,string sExterName,string sExterUserEMail)
        {
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _fibu = nFibu;
            _sAbsender = sAbsender;
            _sAbsenderFullname = sAbsenderFullname;
            _sAbsenderEmail = sAbsenderEmail;
            _sFolderID = sFolderId;
            _sDocumentGuid = sDocumentGuid;
            _sUnidesConnStr = sUnidesConnStr;
            _dataFields = dataFields;
            _sWorkflowname = sWorkflowname;
            _dtErstellt = DateTime.Now;
            _sExternUser = sExterName;
            _sExternUserEMail = sExterUserEMail;
            _sExternUserID = sExternUserID;

        }

            /// <summary>
            /// Like every property here, a plain wrapper around its field, so setting it has no
            /// side effect.
            /// </summary>
            [Description("Fibu.")]
        [DataMember()]
        public int Fibu { get { return _fibu; } set { _fibu = value; } }

        [Description("Eingestellter WebServer-Hostname im ArchivManager (Verwaltung->Vorgaben->WebServer-Hostname).")]
        [DataMember()]
        public string WebServerHostName { get { return _sWebServerHostName; } set { _sWebServerHostName = value; } }

        [Description("Letzer Genehmiger.")]
        [DataMember()]
        public string LastApprover { get { return _sLastApprover; } set { _sLastApprover = value; } }

        [Description("Absender des Workflows.")]
        [DataMember()]
        public string Absender { get { return _sAbsender; } set { _sAbsender = value; } }

        [Description("Absender des Workflows.")]
        [DataMember()]
        public string AbsenderFullname { get { return _sAbsenderFullname; } set { _sAbsenderFullname = value; } }

        [Description("Name des Workflows.")]
        [DataMember()]
        public string Workflowname { get { return _sWorkflowname; } set { _sWorkflowname = value; } }

        [Description("Email des Absenders.")]
        [DataMember()]
        public string AbsenderEmail { get { return _sAbsenderEmail; } set { _sAbsenderEmail = value; } }

        [Description("Workflow DokumentenId.")]
        [DataMember]
        public string DocumentGuid { get { return _sDocumentGuid; } set { _sDocumentGuid = value; } }

        [Description("InstanceId des Workflows.")]
        [DataMember()]
        public string InstanceID { get { return _sInstanceID; } set { _sInstanceID = value; } }

        [Description("TemplateId aus dem der Workflow entstanden ist.")]
        [DataMember()]
        public string TemplateID { get { return _sTemplateID; } set { _sTemplateID = value; } }

        [Description("Kanzleinummer des Workflows.")]
        [DataMember()]
        public int Kanzlei { get { return _nKanzlei; } set { _nKanzlei = value; } }

        [Description("Betriebnummer des Workflows..")]
        [DataMember()]
        public int BetriebNr { get { return _nBetriebNr; } set { _nBetriebNr = value; } }

        [Description("Mandantennummer des Workflows.")]
        [DataMember()]
        public int MandNr { get { return _nMandNr; } set { _nMandNr = value; } }

        [Description("Unides Verbindungszeichenfolge.")]
        [DataMember()]
        public string UnidesConnStr { get { return _sUnidesConnStr; } set { _sUnidesConnStr = value; } }

        [Description("MappenId dem das Dokument zugeordnet ist.")]
        [DataMember()]
        public string FolderID { get { return _sFolderID; } set { _sFolderID = value; } }

        /// <summary>
        /// Keyed by whatever the creator used; the class itself does not tie keys to
        /// CWFDataField.Name.
        /// </summary>
        [Description("Datenfelder des Workflows zur Laufzeit.")]
        [DataMember()]
        public Dictionary<string, CWFDataField> DataFields { get { return _dataFields; } set { _dataFields = value; } }

        [Description("Workflow-Modul indem der Workflow läuft.")]
        [DataMember()]
        public WF_MODUL WfModul { get { return _wfModul; } set { _wfModul = value; } }

        [Description("Erstellungsdatum des Workflows.")]
        [DataMember()]
        public DateTime Erstellt { get { return _dtErstellt; } set { _dtErstellt = value; } }

        /// <summary>
        /// The only data member here without a Description attribute.
        /// </summary>
        [DataMember()]
        public UniarchModul Modul { get { return _Modul; } set { _Modul = value; } }

        [Description("Ausführungscontext des Workflows.")]
        [DataMember()]
        public ExecutionType ExecutionTyp { get { return _executionType; } set { _executionType = value; } }

        [Description("ExternUserID.")]
        [DataMember()]
        public string ExternUserID { get { return _sExternUserID; } set { _sExternUserID = value; } }

        [Description("Name des Externen Benutzers.")]
        [DataMember()]
        public string ExternUser { get { return _sExternUser; } set { _sExternUser = value; } }

        [Description("E-Mail des Externen Benutzers.")]
        [DataMember()]
        public string ExternUserEMail { get { return _sExternUserEMail; } set { _sExternUserEMail = value; } }

        /// <summary>
        /// Auto-property with no backing field above; it is null until set, unlike the other
        /// strings, which start empty.
        /// </summary>
        [Description("Letztes Kommentar in diesem Workflow.")]
        [DataMember()]
        public string LastComment { get; set; }
    }
}
