/*
 * Defines part of the ApproveService partial class together with the data and message types it
 * exchanges. GetVersion reads the service version from an ini file. MatchIndexToFilter tests
 * whether a document's index values or its supplier name or account contain a search text. The
 * static fields are locks, caches and an unload event held once for all service instances. The
 * remaining types carry WCF results and streamed files, write workflow tracking records to
 * database tables or a text file, and rewrite RECHTE attributes in a workflow file.
 */
using System;
using System.Activities;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using ApproveAssist;
using ApproveAssist.Classes;
using ApproveAssist.Mailer;
using ApproveService.Visual_Workflows;
using ApproveService.Workflow;
using ApproveService.Workflow.BaseActivities;
using ApproveService.Workflow.WFBaseData;
using WELTADOR.ServiceBase;
using Ionic.Zip;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Replication;
using UAManagement.SystemClasses;
using UAServiceHost;
using Dralalio;
using Dralalio.ApproveService;
using Dralalio.ApproveService.WF_Visual_componentes;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using LogPool = UAManagement.Logging.LogPool;
using CJobInfo = Dralalio.CJobInfo;
using UAMember = Dralalio.UAMember;
using WFPoolItemInfoExt = Dralalio.WFPoolItemInfoExt;

namespace ApproveService
{
    #region Service-Klasse

    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        #region Versionsnummer des Services

        public string GetVersion()
        {
            // Passes the current stack trace to PrintInfo so that the log entry names the caller
            // of this operation.
            PrintInfo(new StackTrace(), "GetVersion");
            // Der Return-Wert des Service wird lokal erzeugt
            string sIniPath;

            sIniPath = CHelpFunctions.GetBririvanIniPath();
            return CHelpFunctions.GetValueFromBririvanIni("VER", "WF_SRV", "0.0.0.0", sIniPath);
        }

        #endregion

        #region API für Dokumentenlieferanten

        /// <summary>
        /// Returns true with a null message as soon as one comparison matches. It returns false
        /// with the exception text if anything throws, and false with null otherwise, including
        /// every modul value other than 0. All comparisons are case-insensitive substring tests, so
        /// a filter of "250" matches an UMSATZ value of "1.250,00".
        /// </summary>
        private BoolResult MatchIndexToFilter(string sWFInstanceId, int modul, int nMandNr, int nKanzlei,
            int nBetriebNr, string sDocID,
            string sFilter)
        {
            // Default result, returned only when no comparison matched and no exception occurred.
            BoolResult r = new BoolResult(false, null);

            // The connection is opened before the modul check, so it is opened and disposed even
            // when modul is not 0.
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // The command text starts empty. It is filled in and reused only for the supplier
                // lookup further down.
                var cmdInternal = new OdbcCommand("", con);
                try
                {
                    // Only modul 0 has matching logic. Any other value falls through to the
                    // default false result.
                    if (modul == 0)
                    {
                        OdbcDataReader reader = null;
                        // Loads the document's index by its id. IndexFields supplies the key/value
                        // pairs tested below, and Sys_bu_MainRow supplies the account number.
                        UDDocIndex docIndex = new UDDocIndex(_sysContext);
                        docIndex.LoadFromDB(_sysContext, sDocID);
                        // The loop ends at the first matching field, so later fields and the
                        // supplier lookup run only when no earlier field matched.
                        foreach (KeyValuePair<string, string> field in docIndex.IndexFields)
                        {
                            // Keys are upper-cased before the comparison, so "Betrag" and "BETRAG"
                            // both qualify. Fields whose keys are not in this list are never
                            // compared against the filter.
                            if (field.Key.ToUpper().Equals("KOST 1") || field.Key.ToUpper().Equals("KOST 2") ||
                                field.Key.ToUpper().Equals("BELEG/2") || field.Key.ToUpper().Equals("BELEGFELD 1") ||
                                field.Key.ToUpper().Equals("UMSATZ") ||
                                field.Key.ToUpper().Equals("BETRAG") || field.Key.ToUpper().Equals("BRUTTO") ||
                                field.Key.ToUpper().Equals("WKZ") ||
                                field.Key.ToUpper().Equals("DATUM") || field.Key.ToUpper().Equals("WÄHRUNG"))
                            {
                                // The filter is tested against the raw stored text of the field.
                                if (field.Value.ToUpper().Contains(sFilter.ToUpper()))
                                {
                                    return new BoolResult(true, null);
                                }
                            }

                            // DATUM has already been compared as raw text. Here it is compared
                            // again after reformatting, so a filter typed in short or long year
                            // form can still match a differently stored date.
                            if (field.Key.ToUpper() == "DATUM")
                            {
                                var dt = new DateTime(1900, 1, 1);
                                DateTime.TryParse(field.Value, out dt);
                                // Both forms use the current context's culture: one with a
                                // four-digit year and one with a two-digit year.
                                var sDtOne = dt.ToString("dd.MM.yyyy", _sysContext.Data.CurrentCultureInfo);
                                var sDtTwo = dt.ToString("dd.MM.yy", _sysContext.Data.CurrentCultureInfo);
                                // Upper-casing the filter leaves digits and dots unchanged, so
                                // this amounts to a plain substring test on the formatted date.
                                if (sDtOne.Contains(sFilter.ToUpper()) || sDtTwo.Contains(sFilter.ToUpper()))
                                {
                                    return new BoolResult(true, null);
                                }
                            }
                        }

                        // The supplier name is looked up only for a positive account number. A
                        // zero or negative KONTO skips both the name test and the account test.
                        if (docIndex.Sys_bu_MainRow.KONTO > 0)
                        {
                            string sCompany = string.Empty;
                            cmdInternal.Parameters.Clear();
                            // Looks up the supplier name by client, office, company, accounting
                            // system and account number. Only the first returned row is used.
                            cmdInternal.CommandText =
                                "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                            // ODBC parameters are positional. Their names are ignored, so the
                            // order of these five AddWithValue calls must match the order of the ?
                            // placeholders in the statement.
                            cmdInternal.Parameters.AddWithValue("", nMandNr);
                            cmdInternal.Parameters.AddWithValue("", nKanzlei);
                            cmdInternal.Parameters.AddWithValue("", nBetriebNr);
                            cmdInternal.Parameters.AddWithValue("", (int)_sysContext.Data.Fibu);
                            cmdInternal.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KONTO);
                            // When no row is found, sCompany stays an empty string, and only the
                            // account-number test below can still match.
                            reader = cmdInternal.ExecuteReader();
                            if (reader.Read())
                            {
                                sCompany = reader["BEZEICHNUNG"].ToString();
                            }

                            // The reader is closed before anything is returned, so the shared
                            // connection is not left holding an open reader.
                            if (reader != null)
                            {
                                if (!reader.IsClosed)
                                {
                                    reader.Close();
                                }
                            }

                            // The supplier name is checked first. The account number is checked
                            // only when the name does not match.
                            if (sCompany.ToUpper().Contains(sFilter.ToUpper()))
                            {
                                return new BoolResult(true, null);
                            }
                            else
                            {
                                if (docIndex.Sys_bu_MainRow.KONTO > 0)
                                {
                                    // The account is compared as its decimal string and without
                                    // upper-casing. Example: KONTO 70012 with filter "001" gives
                                    // "70012".Contains("001"), which is true.
                                    if (docIndex.Sys_bu_MainRow.KONTO.ToString().Contains(sFilter))
                                    {
                                        return new BoolResult(true, null);
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the connection, the index load or the queries is
                    // converted into a false result that carries the exception text, instead of
                    // being thrown to the caller.
                    return new BoolResult(false, ex.ToString());
                }
            }

            return r;
        }

        #endregion API für Dokumentenlieferanten

        #region private Member

        /// <summary>
        /// Holds the XML name of the WorkflowHostType property in the System.Activities 4.0
        /// properties namespace.
        /// </summary>
        private static readonly XName WorkflowHostTypePropertyName =
            XNamespace.Get("urn:schemas-microsoft-com:System.Activities/4.0/properties")
                .GetName("WorkflowHostType");

        /// <summary>
        /// These lock objects are static, so they serialize work across all ApproveService
        /// instances in the process, not per instance.
        /// </summary>
        private static object Lock = new object();
        private static object LockInstances = new object();
        private static object _shutDownProcessCountLock = new object();


        // Einlesen des Bezugs auf Dokument aus der Tabelle T_JOBTRACKING
        private static XName wfHostTypeName =
            XName.Get("Dralalio_Worklow_", typeof(DynamicActivity).FullName);

        /// <summary>
        /// A thread-safe dictionary keyed by string. It is shared by all service instances.
        /// </summary>
        private static ConcurrentDictionary<string, InstanceData> _dicInstanceStores =
            new ConcurrentDictionary<string, InstanceData>();

        private static object Lock_PruefeStoreKonsistenz = new object();
        private static object _loadLocker = new object();

        /// <summary>
        /// Created unsignaled. Each Set releases exactly one waiting thread, and the event then
        /// resets itself.
        /// </summary>
        private static AutoResetEvent instanceUnloaded
            = new AutoResetEvent(false);

        /// <summary>
        /// Both buffers are plain nested Dictionaries keyed by string and then by string to
        /// CJobInfo. Because they are static and not thread-safe, any concurrent access needs
        /// outside synchronization.
        /// </summary>
        private static Dictionary<string, Dictionary<string, CJobInfo>> _PufferInvited =
            new Dictionary<string, Dictionary<string, CJobInfo>>();

        private static Dictionary<string, Dictionary<string, CJobInfo>> _PufferInvitedPostBacks =
            new Dictionary<string, Dictionary<string, CJobInfo>>();

        /// <summary>
        /// A single static CriticalSectionManager, shared by all instances for the shutdown
        /// sections.
        /// </summary>
        private static CriticalSectionManager _shutDownCriticalSections = new CriticalSectionManager();

        private static readonly object _unloadLock = new object();

        #endregion

        #region Implementing ApproveService HttpWeb

        /// <summary>
        /// The values start at 1, so the default value 0 of this enum is not a named member.
        /// </summary>
        public enum InvitedUserAliasResult
        {
            OK = 1,
            DBConnectionError = 2,
            DataMismatch = 3,
            UpdateError = 4,
            InsertError = 5
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Pairs a creditor number with a workflow instance id.
    /// </summary>
    public class HasKreditorResult
    {
        public long nKreditor;
        public string WFInstanceId;
    }

    /// <summary>
    /// Holds a decision on a workflow instance: the instance id, the vendor, a boolean value,
    /// whether the target is a group, the Kuerzel and the decision type.
    /// </summary>
    public class WFSubmit
    {
        public Guid InstanceId { get; set; }

        public string VendorId { get; set; }

        public bool Value { get; set; }

        public bool IsGroup { get; set; }

        public string Kuerzel { get; set; }

        public WFDecisionType WfDecisionTyp { get; set; }
    }

    /// <summary>
    /// Serves only as a container for the SearchTypes enum. Runnings is 0 and Archiv is 1.
    /// </summary>
    public class FullTextSearch
    {
        #region SearchMask Typs

        public enum SearchTypes
        {
            Runnings = 0,
            Archiv = 1
        }

        #endregion SearchMask Typs
    }

    /// <summary>
    /// A UAMember whose name, full name, checked state and icon type are kept in private fields.
    /// The icon type starts as BENUTZER.
    /// </summary>
    public class ArchivUser : UAMember
    {
        public string Kuerzel { get; set; }

        public string EMail
        {
            get { return _Email; }
            set { _Email = value; }
        }

        private string _Email;

        private string _Name;

        public override string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Fullname;

        public override string Fullname
        {
            get { return _Fullname; }
            set { _Fullname = value; }
        }

        private bool _Checked;

        public override bool Checked
        {
            get { return _Checked; }
            set { _Checked = value; }
        }

        private ICON_TYPE _iconType = ICON_TYPE.BENUTZER;

        public override ICON_TYPE IconType
        {
            get { return _iconType; }
            set { _iconType = value; }
        }

        /// <summary>
        /// For a user, Identity is just another view of Kuerzel, so setting either one changes
        /// both.
        /// </summary>
        public override string Identity
        {
            get { return Kuerzel; }
            set { Kuerzel = value; }
        }

        public override int TypeToGenerate { get; set; }

        public override bool IsInfo { get; set; }
    }

    /// <summary>
    /// A UAMember for groups, with an extra description. The icon type starts as GRUPPE.
    /// </summary>
    public class ArchivGroup : UAMember
    {
        private string _Name;

        public override string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Fullname;

        public override string Fullname
        {
            get { return _Fullname; }
            set { _Fullname = value; }
        }

        private string _Beschreibung;

        public string Beschreibung
        {
            get { return _Beschreibung; }
            set { _Beschreibung = value; }
        }

        private bool _Checked;

        public override bool Checked
        {
            get { return _Checked; }
            set { _Checked = value; }
        }

        private ICON_TYPE _iconType = ICON_TYPE.GRUPPE;

        public override ICON_TYPE IconType
        {
            get { return _iconType; }
            set { _iconType = value; }
        }

        /// <summary>
        /// For a group, Identity reads and writes the same field as Name, so setting Identity
        /// renames the group.
        /// </summary>
        public override string Identity
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public override int TypeToGenerate { get; set; }

        public override bool IsInfo { get; set; }
    }

    /// <summary>
    /// Holds a count together with an array of workflow ids. Both fields stay unset until a caller
    /// assigns them.
    /// </summary>
    public class WorkflowSearchResult
    {
        public int UnFilteredCount;

        public string[] FilteredWorkflowIds;
    }


    /// <summary>
    /// Rewrites a workflow file in place so that every RECHTE attribute value becomes {x:Null}.
    /// </summary>
    internal class WFConverter
    {
        public static bool Convert(string sFullWorkflowName)
        {
            bool bResult = false;
            // A missing file returns false without touching the disk.
            if (File.Exists(sFullWorkflowName))
            {
                string docText = File.ReadAllText(sFullWorkflowName);
                // The lazy .*? stops at the first closing quote. So in RECHTE="a" X="b" only "a"
                // is replaced, and two RECHTE attributes on one line are each replaced separately.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("RECHTE=\".*?\"");
                string docModified = r.Replace(docText, "RECHTE=\"{x:Null}\"");
                // Only the write is inside the try block. A failing write returns false, but an
                // exception from ReadAllText propagates to the caller.
                try
                {
                    File.WriteAllText(sFullWorkflowName, docModified);
                    bResult = true;
                }
                catch (Exception)
                {
                    bResult = false;
                }
            }

            return bResult;
        }
    }

    /// <summary>
    /// Pairs an instance id with an integer status.
    /// </summary>
    public class FulltextSearchResult

    {
        public string InstanceId { get; set; }

        public int Status { get; set; }

    }

    /// <summary>
    /// A WF tracking participant that stores activity state records and custom tracking records in
    /// the SYS_TRACKING_RECORDS and SYS_TRACKING_RECORD_VALUES tables.
    /// </summary>
    public class VisualTrackingPartipant : System.Activities.Tracking.TrackingParticipant
    {
        // Class to expose the ActivityIdToWorkflowElementMap Dictionary
        public Dictionary<string, System.Activities.Activity> ActivityIdToWorkflowElementMap { get; set; }

        /// <summary>
        /// Provides the two connection strings used by Track. One is for the tracking tables and
        /// one is for the SYS_DMS_JOBS lookup.
        /// </summary>
        private CConnectionContext conContext = new CConnectionContext();

        #region CTOR

        /// <summary>
        /// Initialises the connection context once per participant, before the first Track call
        /// uses its connection strings.
        /// </summary>
        public VisualTrackingPartipant()
        {
            // Context zur Datenbank aufbauen

            conContext.Init(null, null);
        }

        #endregion

        #region overrided DWF8

        /// <summary>
        /// Each call opens its own connection. An ActivityStateRecord can produce start-parameter
        /// rows, an activity row, or nothing. A CustomTrackingRecord produces one value row per
        /// data entry.
        /// </summary>
        protected override void Track(System.Activities.Tracking.TrackingRecord record, TimeSpan timeout)
        {
            try
            {
                System.Activities.Tracking.ActivityStateRecord atr =
                    record as System.Activities.Tracking.ActivityStateRecord;

                // The tracking tables are written on the UADMS connection. The workflow id is read
                // on a separate connection further down.
                using (var con = new OdbcConnection(conContext.UADMSConnectionString))
                {
                    con.Open();
                    if (atr != null)
                    {
                        // Arguments are stored only when the root DynamicActivity starts
                        // executing, and each row is labelled "Start-Parameter" in place of the
                        // activity name.
                        if (atr.Arguments != null && atr.Arguments.Count > 0)
                        {
                            CHelpFunctions.LogIfNotRunAsService($"Arguments : \n", ConsoleColor.Yellow);

                            if (atr.Activity.Name == "DynamicActivity" && atr.State == "Executing")
                            {
                                foreach (var arg in atr.Arguments)
                                {
                                    Console.WriteLine(string.Format("State : {0} - Key  : {1} - Value : {2}",
                                        atr.State, arg.Key, arg.Value));
                                    // The SystemVar argument is never written.
                                    if (arg.Key != "SystemVar")
                                    {
                                        var cmdInsertValue =
                                            new OdbcCommand(
                                                "insert into SYS_TRACKING_RECORD_VALUES(WF_INSTANCE_ID,ACTIVITY_ID,RECORD_NUMBER,ACTIVITY_NAME, ERSTELLT, VAR_NAME, VAR_VALUE) values(?,?,?,?,?,?,?)",
                                                con);
                                        cmdInsertValue.Parameters.AddWithValue("", atr.InstanceId.ToString());
                                        cmdInsertValue.Parameters.AddWithValue("", atr.Activity.Id);
                                        cmdInsertValue.Parameters.AddWithValue("", atr.RecordNumber);
                                        cmdInsertValue.Parameters.AddWithValue("", "Start-Parameter");
                                        cmdInsertValue.Parameters.AddWithValue("", atr.EventTime);
                                        cmdInsertValue.Parameters.AddWithValue("", arg.Key);
                                        cmdInsertValue.Parameters.AddWithValue("",
                                            arg.Value != null ? arg.Value.ToString() : "");
                                        // The command is built for every argument, but it is
                                        // executed only for a non-null value with non-empty text.
                                        // Empty values produce no row.
                                        if (arg.Value != null && arg.Value.ToString() != string.Empty)
                                        {
                                            cmdInsertValue.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        // Only inner activities that start executing produce a
                        // SYS_TRACKING_RECORDS row. Closed or faulted states and the root
                        // DynamicActivity are skipped here.
                        if (atr.State == "Executing" && atr.Activity.Name != "DynamicActivity")
                        {
                            string sWFId = string.Empty;
                            // Looks up the workflow id of the instance in SYS_DMS_JOBS. If no row
                            // is found, the id stays empty and no activity row is written.
                            using (var conWFId = new OdbcConnection(conContext.BririvanConnectionString))
                            {
                                conWFId.Open();
                                var cmdGetWFId = new OdbcCommand("select WF_ID from SYS_DMS_JOBS where ID=?", conWFId);
                                cmdGetWFId.Parameters.AddWithValue("", atr.InstanceId.ToString());
                                object oValue = cmdGetWFId.ExecuteScalar();
                                if (oValue != null)
                                {
                                    sWFId = oValue.ToString();
                                }
                            }

                            if (!string.IsNullOrEmpty(sWFId))
                            {
                                CHelpFunctions.LogIfNotRunAsService(string.Format(
                                    "Ausgabe : Activity.Id : {0}\nasr.Activity.InstanceId : {1}\n{2}\nRecordNumber : {3}\nState : {4}",
                                    atr.Activity.Id, atr.Activity.InstanceId, atr.RecordNumber, atr.Activity.Name,
                                    atr.State), ConsoleColor.Yellow);


                                // The row also stores the WF_ID that was looked up, so the
                                // activity can be tied to its workflow definition.
                                var cmd = new OdbcCommand(
                                    "insert into SYS_TRACKING_RECORDS(WF_INSTANCE_ID, ACTIVITY_ID,RECORD_NUMBER,ACTIVITY_NAME, ERSTELLT, WF_ID) values(?,?,?,?,?,?)",
                                    con);
                                cmd.Parameters.AddWithValue("", atr.InstanceId.ToString());
                                cmd.Parameters.AddWithValue("", atr.Activity.Id);
                                cmd.Parameters.AddWithValue("", atr.RecordNumber);
                                cmd.Parameters.AddWithValue("", atr.Activity.Name);
                                cmd.Parameters.AddWithValue("", atr.EventTime);
                                cmd.Parameters.AddWithValue("", sWFId);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    // Custom records are checked independently of the state branch. A record that
                    // is neither type writes nothing.
                    System.Activities.Tracking.CustomTrackingRecord ctr =
                        record as System.Activities.Tracking.CustomTrackingRecord;
                    if (ctr != null && ctr.Data.Count > 0)
                    {
                        foreach (var dd in ctr.Data)
                        {
                            OdbcCommand cmdInsertValue = new OdbcCommand(
                                "insert into SYS_TRACKING_RECORD_VALUES(WF_INSTANCE_ID,ACTIVITY_ID,RECORD_NUMBER,ACTIVITY_NAME, ERSTELLT, VAR_NAME, VAR_VALUE) values(?,?,?,?,?,?,?)",
                                con);
                            cmdInsertValue.Parameters.AddWithValue("", ctr.InstanceId.ToString());
                            cmdInsertValue.Parameters.AddWithValue("", ctr.Activity.Id);
                            cmdInsertValue.Parameters.AddWithValue("", ctr.RecordNumber);
                            cmdInsertValue.Parameters.AddWithValue("", ctr.Activity.Name);
                            cmdInsertValue.Parameters.AddWithValue("", ctr.EventTime);
                            cmdInsertValue.Parameters.AddWithValue("", dd.Key);
                            // Each data value is stored as its ToString text, one row per key.
                            cmdInsertValue.Parameters.AddWithValue("", dd.Value.ToString());
                            cmdInsertValue.ExecuteNonQuery();
                            Console.WriteLine(string.Format("Key  : {0} - Value : {1}", dd.Key, dd.Value));
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                // Every exception from the database work is logged as FatalError and not rethrown,
                // so a tracking failure does not leave this method.
                LogPool.Get(ProductName.ApproveServiceHost).WriteLogEntry(LogEntryType.FatalError,
                    string.Format("Fehler beim hinzufügen des TrackingRecords in die Datenbank : {0}",
                        ex2.ToString()));
            }
        }

        #endregion
    }

    /// <summary>
    /// A diagnostic participant that appends the ToString text of every tracking record to a file
    /// named after the instance id on drive C.
    /// </summary>
    public class SaveAllEventsToTestFileTrackingParticipant : System.Activities.Tracking.TrackingParticipant

    {
        #region overrided DWF8

        protected override void Track(System.Activities.Tracking.TrackingRecord record, TimeSpan timeout)
        {
            // AppendText creates the file on first use and appends on later calls, so one file
            // collects every record of an instance.
            using (StreamWriter writer = File.AppendText(string.Format(@"c:\test{0}.tracking", record.InstanceId)))
            {
                writer.WriteLine(record.ToString());
            }
        }

        #endregion
    }

    /// <summary>
    /// These fields are sent as SOAP headers marked MustUnderstand, so the receiving side has to
    /// process them.
    /// </summary>
    [MessageContract]
    public class UploadResult
    {
        [MessageHeader(MustUnderstand = true)] public bool Result;

        [MessageHeader(MustUnderstand = true)] public string PageId;
    }

    /// <summary>
    /// Records one action with its error message and result.
    /// </summary>
    public class ProcessedAction
    {
        public string Action;

        public string ErrorMessage;

        public ActionResult Result;

        /// <summary>
        /// Copies the three fields from another instance. Passing null throws a
        /// NullReferenceException.
        /// </summary>
        public ProcessedAction(ProcessedAction action)
        {
            Action = action.Action;
            ErrorMessage = action.ErrorMessage;
            Result = action.Result;
        }

        public ProcessedAction()
        {
        }
    }

    /// <summary>
    /// The ErrorFlag is nullable, so a null value means no error flag was set.
    /// </summary>
    [MessageContract]
    public class ImportWorkflowResult
    {
        #region Member

        [MessageHeader(MustUnderstand = true)] public string ErrorMessage;

        [MessageHeader(MustUnderstand = true)] public ProcessedAction[] ProcessedActions;

        [MessageHeader(MustUnderstand = true)] public CWorkflowInfo[] Infos;

        [MessageHeader(MustUnderstand = true)] public bool Result;

        [MessageHeader(MustUnderstand = true)] public ImportWorkflowPackageError? ErrorFlag;

        #endregion


        #region CTOR

        /// <summary>
        /// Infos starts as an empty array so callers can iterate it without a null check.
        /// ProcessedActions and ErrorFlag stay null until they are assigned.
        /// </summary>
        public ImportWorkflowResult()
        {
            ErrorMessage = "";
            Result = false;
            Infos = new CWorkflowInfo[0];
        }

        #endregion
    }


    /// <summary>
    /// The result of starting a workflow: an error code, the new instance id and the document id.
    /// Their defaults are NONE, Guid.Empty and an empty string.
    /// </summary>
    public class StartWorkflowResult
    {
        public WorkflowError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }


        public Guid WFID
        {
            get { return _wfId; }
            set { _wfId = value; }
        }

        public string DocId
        {
            get { return _docId; }
            set { _docId = value; }
        }

        /// <summary>
        /// NONE is set explicitly because the enum's default value 0 is TEMPLATE_ERROR.
        /// </summary>
        private WorkflowError _Error = WorkflowError.NONE;
        private Guid _wfId = Guid.Empty;
        private string _docId = string.Empty;

        #region CTOR

        /// <summary>
        /// Sets NONE again, which matches the field initializer.
        /// </summary>
        public StartWorkflowResult()
        {
            _Error = WorkflowError.NONE;
        }

        #endregion

        /// <summary>
        /// Members after NONE are numbered implicitly from 2 (LOAD_INDEX 2, LOAD_XAML 3, up to
        /// EXTERN_USER_ARGUMENT 21), so inserting a member in the middle shifts every later value.
        /// </summary>
        public enum WorkflowError
        {
            DB_OPEN = -1,
            TEMPLATE_ERROR = 0,
            /// <summary>
            /// NONE is 1, not 0, so an uninitialized WorkflowError reads as TEMPLATE_ERROR.
            /// </summary>
            NONE = 1,
            LOAD_INDEX,
            LOAD_XAML,
            INSERT_SPLITS,
            PERSIST,
            CANCELD,
            JOBSTORE,
            KONTO_NOT_ASSIGNED,
            WORKFLOW_NOT_ASSIGNED,
            DOCUMENT_DATA_,
            UNKNOWN_ERROR,
            LOAD_WORKFLOW,
            BUILD_WORKFLOW_CONTAINER,
            UPDATE_DOC_CONTAINER,
            SHUTDOWN_PROGRESS,
            SERVER_NOT_AVAILABLE,
            EXTERN_USER_NOT_DEFINED,
            SERVICE_TIMEOUT_EXCEPTION,
            EXTERN_USER_NOT_ENABLED,
            TEMPLATE_DEFINITION_ERROR,
            EXTERN_USER_ARGUMENT,
        }
    }

    /// <summary>
    /// Describes the lock status of a workflow instance, with its id, header text, lock state and
    /// an optional error.
    /// </summary>
    public class LockedResult
    {
        #region private Member

        private string _sWFInstanceId = string.Empty;

        #endregion

        #region public Properties

        /// <summary>
        ///    ID der vermeintlich gesperrten WF-Instanz
        /// </summary>
        public string WFInstanceId
        {
            get { return _sWFInstanceId; }
            set { _sWFInstanceId = value; }
        }

        private string _sHeader = string.Empty;
        private CManageError _Error;

        /// <summary>
        ///    Vorgangsbezeichnung, die in der Vorgangsliste angezeigt wird.
        /// </summary>
        public string Header
        {
            get { return _sHeader; }
            set { _sHeader = value; }
        }

        /// <summary>
        /// Each value is a separate bit, so states can be combined. For example, DATA_MISMATCH |
        /// ALLREADYLOCKED equals 6, and a test for a single state needs a bit check rather than
        /// equality.
        /// </summary>
        [Flags]
        public enum LockStates
        {
            OK = 1,
            DATA_MISMATCH = 2,
            ALLREADYLOCKED = 4,
            SERVER_NOT_AVAILABLE = 8
        }

        private LockStates _lockState = LockStates.OK;

        /// <summary>
        ///     Anzgae, ob die Sperre korrekt oder fehlerhaft ist.
        /// </summary>
        public LockStates LockState
        {
            get { return this._lockState; }
            set { this._lockState = value; }
        }

        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        #endregion public Properties

        #region CTOR

        /// <summary>
        ///     Standard-CTOR
        /// </summary>
        public LockedResult()
        {
        }

        /// <summary>
        ///     Zusatz-CTOR, in dem Werte gleich gesetzt werden können.
        /// </summary>
        /// <param name="sWfInstanceId">Instanz-Id des Workflows</param>
        /// <param name="sHeader">Bezeichnung des Vorgangs</param>
        /// <param name="sErrorMsg">Fehlermeldung (wenn zuteffend)</param>
        public LockedResult(string sWfInstanceId, string sHeader, string sErrorMsg)
        {
            // A null or empty message leaves Error null, so callers can treat a null Error as
            // meaning no message was given.
            _sWFInstanceId = sWfInstanceId;
            _sHeader = sHeader;
            if (!string.IsNullOrEmpty(sErrorMsg))
            {
                _Error = new CManageError(sErrorMsg);
            }
        }

        #endregion CTOR
    }

    /// <summary>
    /// ResultValue defaults to 0 when the sender does not set it.
    /// </summary>
    [MessageContract]
    public class WorkflowUploadResultExt
    {
        [MessageHeader(MustUnderstand = true)] public int ResultValue = 0;
    }

    [MessageContract]
    public class WorkflowUploadResult
    {
        [MessageHeader(MustUnderstand = true)] public bool Result;
    }

    [MessageContract]
    public class DownloadRequest
    {
        [MessageBodyMember] public string FileName;
    }

    /// <summary>
    /// Streamed upload contract. WCF allows the Stream as the only body member, so the file name
    /// and ids travel as headers.
    /// </summary>
    [MessageContract]
    public class UploadFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;

        /// <summary>
        /// The stream is owned by this object and is closed by Dispose.
        /// </summary>
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        [MessageHeader(MustUnderstand = true)] public string WorkflowId;

        [MessageHeader(MustUnderstand = true)] public string DocId;

        [MessageHeader(MustUnderstand = true)] public string Kuerzel;

        #region Implement IDisposable

        /// <summary>
        /// Closes the stream and clears the field, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }

        #endregion Implement IDisposable
    }

    /// <summary>
    ///    Datencontainer zum Bereitstellen von Workflow-DocIds
    /// </summary>
    [MessageContract]
    public class WorkflowFileInfoExt : IDisposable
    {
        /// <summary>
        /// The stream is the single body member. The pool and base items travel as headers.
        /// </summary>
        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        /// <summary>
        ///    ALLE BILDDATEIEN FÜR eInvoice
        /// </summary>
        [MessageHeader(MustUnderstand = true)] public WFPoolItemInfoExt PoolItem;

        /// <summary>
        ///    ALLE BILDDATEIEN FÜR eInvoice
        /// </summary>
        [MessageHeader(MustUnderstand = true)] public WFPoolItemInfoExt BaseItem;

        #region Implement IDisposable

        /// <summary>
        /// Closes the stream and clears the field, so repeated calls are harmless.
        /// </summary>
        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }

        #endregion Implement IDisposable
    }

    /// <summary>
    ///    Datencontainer zum Bereitstellen von Workflow-Dateien
    /// </summary>
    [MessageContract]
    public class WorkflowFileInfo : IDisposable
    {
        /// <summary>
        /// The file name, template id and workflow id are headers, and the file content is the
        /// streamed body.
        /// </summary>
        [MessageHeader(MustUnderstand = true)] public string FileName;

        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        /// <summary>
        ///    Bezeichnung der Vorlage
        /// </summary>
        [MessageHeader(MustUnderstand = true)] public string TemplateId;

        [MessageHeader(MustUnderstand = true)] public string WorkflowId;

        #region Implement IDisposable

        /// <summary>
        /// Closes the stream and clears the field, so repeated calls are harmless.
        /// </summary>
        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }

        #endregion Implement IDisposable
    }


    /// <summary>
    /// A streamed template file: its name as a header and its content as the body.
    /// </summary>
    [MessageContract]
    public class TemplateFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;

        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        #region Implement IDisposable

        /// <summary>
        /// Closes the stream and clears the field, so repeated calls are harmless.
        /// </summary>
        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }

        #endregion Implement IDisposable
    }


    /// <summary>
    /// The field names mirror the columns that VisualTrackingPartipant writes to
    /// SYS_TRACKING_RECORDS, and Values holds the matching variable rows.
    /// </summary>
    public class DralalioTrackingRecord
    {
        public string SYS_ID;
        public string InstanceId;
        public string ActivityId;
        public int RecordNumber;
        public string ActivityName;
        public DateTime Erstellt;
        public List<TrackingRecordValue> Values;

        /// <summary>
        /// Values starts as an empty list, so variable rows can be added without a null check.
        /// </summary>
        public DralalioTrackingRecord()
        {
            Values = new List<TrackingRecordValue>();
        }
    }


    /// <summary>
    /// One variable name and value pair, matching the VAR_NAME and VAR_VALUE columns of
    /// SYS_TRACKING_RECORD_VALUES.
    /// </summary>
    public class TrackingRecordValue
    {
        public string VAR_NAME;
        public string VAR_VALUE;
    }
}
