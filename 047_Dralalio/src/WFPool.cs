/*
 * Reads and writes workflow pool rows in the WFPOOL table over an ODBC connection supplied by the
 * caller, and defines the data objects used for workflows, jobs and file transfer. Each static
 * method of CWFPool opens the connection if it is not already open and leaves it open. Values are
 * bound to positional '?' placeholders, so the order in which parameters are added must match the
 * column order in the SQL. Outcomes such as zero affected rows are reported through the returned
 * object's Error rather than by throwing. Delete also removes the workflow's file once its row is
 * gone.
 */
using System;
using System.IO;
using System.Data.Odbc;
using System.Data;
using System.ServiceModel;
using UAManagement;
using System.Runtime.Remoting.Messaging;
using WELTADOR;
using System.Runtime.Serialization;
using common_cs;


namespace Dralalio
{
    public class CWFPool
    {

        /// <summary>
        /// Deletes the pool row by SYS_ID and, only if a row was removed, the file at
        /// fiWFInfo.FullName. fiWFInfo must not be null, since FullName is read first.
        /// </summary>
        public static BoolResult Delete(string sWfPoolId, FileInfo fiWFInfo, OdbcConnection con)
        {
            BoolResult oResult = new BoolResult();

            // A missing file only records an error; the method still goes on to delete the row.
            if (!File.Exists(fiWFInfo.FullName))
            {
                oResult.Result = false;
                oResult.Error = new CManageError("Workflow auf Dateiebene nicht vorhanden");
            }

            if (con.State != ConnectionState.Open)
            {
                // Nothing here closes the connection, so the caller keeps ownership of it.
                con.Open();
            }

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "delete from WFPOOL  where SYS_ID=?";
            // ODBC binds parameters by position and ignores their names, so an empty name is
            // enough for the single '?'.
            cmd.Parameters.AddWithValue("", sWfPoolId);

            // Zero affected rows means no row had this SYS_ID.
            if (cmd.ExecuteNonQuery() == 0)
            {
                oResult.Result = false;
                oResult.Error = new CManageError("Fehler beim Löschen des Datensatzes");
            }
            else
            {
                oResult.Result = true;

                try
                {
                    // The file is removed only after the row delete succeeded. An exception here
                    // is caught and ignored, so Result stays true.
                    File.Delete(fiWFInfo.FullName);
                }
                catch (Exception Ex)
                {

                }
            }

            return oResult;
        }

        /// <summary>
        /// Overwrites template, name, XAML and the two flags of the row matching source.SYS_ID,
        /// then returns the same instance. WFTYPE is not written here.
        /// </summary>
        public static WFPoolItemInfo Update(WFPoolItemInfo source, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "update WFPOOL set TEMPLATE_ID=?, NAME=?,XAML=?,INACTIV=?, SYSTEM_WORKFLOW=? where SYS_ID=?";

            // Values follow the order of the placeholders: the five SET columns first, then SYS_ID
            // for the WHERE clause.
            cmd.Parameters.AddWithValue("", source.TEMPLATE_ID);
            cmd.Parameters.AddWithValue("", source.WFNAME);
            cmd.Parameters.AddWithValue("", source.XAML);
            // Booleans are stored as 1 or 0.
            cmd.Parameters.AddWithValue("", source.INACTIV ? 1 : 0);
            cmd.Parameters.AddWithValue("", source.SYSTEM_WORKFLOW ? 1 : 0);
                     
            cmd.Parameters.AddWithValue("", source.SYS_ID);

            // When no row has this SYS_ID, zero rows are affected and Error is set. Otherwise
            // Error keeps whatever value it already had.
            if (cmd.ExecuteNonQuery() == 0)
            {
                source.Error = new CManageError("Fehler beim aktualisieren des Datensatzes");
            }
            else
            {
            }

            return source;
        }

        /// <summary>
        /// Inserts source as a new row and returns it. A SYS_ID supplied by the caller is first
        /// checked for duplicates; an empty one is replaced by a new id.
        /// </summary>
        public static WFPoolItemInfo Create(WFPoolItemInfo source, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            if (string.IsNullOrEmpty(source.SYS_ID))
            {
                // Format "N" gives 32 hexadecimal digits with no hyphens. The id is written into
                // source, so the caller sees it.
                source.SYS_ID = Guid.NewGuid().ToString("N");
            }
            else
            {

                cmd.CommandText = "select SYS_ID from WFPOOL where SYS_ID=?";

                cmd.Parameters.AddWithValue("", source.SYS_ID);

                OdbcDataReader odbcDataReader = null;
                try
                {
                    odbcDataReader = cmd.ExecuteReader();

                    // Any returned row means the id is taken, so the method returns with Error set
                    // and inserts nothing.
                    if (odbcDataReader.Read())
                    {
                        source.Error = new CManageError("Es existiert bereits ein Eintrag mit der ID");
                        return source;
                    }
                }
                catch (Exception Ex)
                {

                }
                finally { if (odbcDataReader != null && !odbcDataReader.IsClosed) odbcDataReader.Close(); }

            }
            
            // The command object is reused. Without this Clear, the SELECT's parameter would stay
            // in front and shift every insert binding by one. When the id was generated, no
            // parameter was added and the Clear has no effect.
            cmd.Parameters.Clear();

            // Unlike Update, the insert also writes WFTYPE. RUNNING_INSTANCES and WEPruefung are
            // not stored.
            cmd.CommandText = "insert into WFPOOL(SYS_ID,TEMPLATE_ID,NAME,XAML,INACTIV,SYSTEM_WORKFLOW, WFTYPE) values (?,?,?,?,?,?, ?)";
            cmd.Parameters.AddWithValue("", source.SYS_ID);
            cmd.Parameters.AddWithValue("", source.TEMPLATE_ID);
            cmd.Parameters.AddWithValue("", source.WFNAME);
            cmd.Parameters.AddWithValue("", source.XAML);
            cmd.Parameters.AddWithValue("", source.INACTIV ? 1 : 0);
            cmd.Parameters.AddWithValue("", source.SYSTEM_WORKFLOW ? 1 : 0);
            cmd.Parameters.AddWithValue("", source.WFTYPE);

            if (cmd.ExecuteNonQuery() == 0)
            {
                source.Error = new CManageError("Fehler beim anlegen des Datensatzes");
            }
            else
            {
            }

            return source;
        }

        /// <summary>
        /// Loads one pool item together with its template's name, or returns null when no row has
        /// this SYS_ID.
        /// </summary>
        public static WFPoolItemInfo GetById(string sWFPoolId, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand cmd = new OdbcCommand("", con);

            WFPoolItemInfo workflow = null;


            // The left join keeps pool rows that have no matching template. TEMPLATE_NAME is then
            // DBNull, and its ToString gives an empty string.
            cmd.CommandText = "select *, WFTEMPLATE.NAME as TEMPLATE_NAME from WFPOOL left join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID where WFPOOL.SYS_ID=?";
            cmd.Parameters.AddWithValue("", sWFPoolId);

            using (OdbcDataReader odbcDataReader = cmd.ExecuteReader())
            {

                if (odbcDataReader.Read())
                {
                    workflow = new WFPoolItemInfo();
                    int temp = 0;

                    // A flag maps to true only for exactly 1: "1" gives true and "2" gives false.
                    // For DBNull or text that does not parse, TryParse sets temp to 0, which gives
                    // false. temp is reused, but TryParse overwrites it on every call.
                    int.TryParse(odbcDataReader["INACTIV"].ToString(), out temp);
                    workflow.INACTIV = (temp == 1 ? 1 : 0) == 1;

                    workflow.SYS_ID = odbcDataReader["SYS_ID"].ToString();
                    workflow.TEMPLATE_ID = odbcDataReader["TEMPLATE_ID"].ToString();

                    int.TryParse(odbcDataReader["WE_PRUEFUNG"].ToString(), out temp);
                    workflow.WEPruefung = (temp == 1 ? 1 : 0) == 1;
                    
                    workflow.WFNAME = odbcDataReader["NAME"].ToString();
                    workflow.XAML = odbcDataReader["XAML"].ToString();


                    int.TryParse(odbcDataReader["SYSTEM_WORKFLOW"].ToString(), out temp);

                    workflow.SYSTEM_WORKFLOW = (temp == 1 ? 1 : 0) == 1;


                    workflow.TEMPLATE_NAME = odbcDataReader["TEMPLATE_NAME"].ToString();
                    // DBNull becomes 0. Any other value is unboxed with (int), which throws unless
                    // the driver returns an Int32.
                    workflow.WFTYPE = odbcDataReader["WFTYPE"] == DBNull.Value ? 0 : (int)odbcDataReader["WFTYPE"];
                }
            }
            return workflow;
        }



    }

    public class WFPoolItemInfoExt : WFPoolItemInfo
    {
        public string BASE_ID { get; set; }
        public int REVISION { get; set; }

        public bool IS_GROUPBASED { get; set; }
    }

    public class WFPoolItemInfoExtV2 : WFPoolItemInfoExt
    {
        public bool IS_LAST_VERSION { get; set; }
    }

    /// <summary>
    /// Data object for one WFPOOL row. CWFPool methods set Error when something fails and never
    /// clear it.
    /// </summary>
    public class WFPoolItemInfo : IManageInfo
    {
        public string SYS_ID { get; set; }
        public string TEMPLATE_ID { get; set; }
        public string TEMPLATE_NAME { get; set; }
        public string WFNAME { get; set; }
        public string XAML { get; set; }
        public bool INACTIV { get; set; }
        public int RUNNING_INSTANCES { get; set; }
        public bool SYSTEM_WORKFLOW { get; set; }
        public bool WEPruefung { get; set; }

        private CManageError _Error = null;
        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }


        /// <summary>
        /// Defaults to 0, the same value GetById uses when the column is DBNull.
        /// </summary>
        public int WFTYPE { get; set; } = 0; 
    }

    public class JobInstanceInfos : IManageInfo
    {
        public JobInstanceInfo[] Instances { get; set; }
        public CManageError Error { get; set; }
    }

    public class JobInstanceInfo : IManageInfo
    {
        public string InstanceID { get; set; }
        public int MandNr { get; set; }
        public int Kanzlei { get; set; }
        public int BetriebNr { get; set; }
        public string FolderID { get; set; }
        public string CompanyId { get; set; }

        public WF_MODUL WfModul { get; set; }
        public JobStatus Status { get; set; }
        public string Info { get; set; }
        public string Absender { get; set; }
        public string AN { get; set; }

        public int EmpfaengerArt { get; set; }

        public DateTime Erstellt { get; set; }
        public string Betreff { get; set; }
        public string SECURITYTOKEN { get; set; }
        public string EXTMETADATA { get; set; }

        public string Job { get; set; }

        public string ServerId { get; set; }
        /// <summary>
        /// Always returns the approve server type, whatever ServerId holds.
        /// </summary>
        public UAManagement.Server.WCFServerType ServerTyp
        {
            get
            {
                return UAManagement.Server.WCFServerType.WCFApproveServer;
            }
        }
        public CManageError Error { get; set; }

        
    }

    public class JobInstanceInfoExt : JobInstanceInfo
    {
        public string AN_BEN_FULLNAME { get; set; }
        public string FROM_FULLNAME { get; set; }
        public string SERVER_NAME { get; set; }
        public string MAND_NAME { get; set; }

        public int Modul { get; set; }
    }


    [System.Serializable]
    [DataContract]
    public class JobStatistikInfos : UAManagement.CManageError
    {
        /// <summary>
        /// Completed - fertig
        /// </summary>
        [DataMember]
        public JobInstanceInfo[] Completed { get; set; }


        /// <summary>
        /// Running - laufend
        /// </summary>
        [DataMember]
        public JobInstanceInfo[] Runnings { get; set; }


        /// <summary>
        /// Error - Fehler
        /// </summary>
        [DataMember]
        public JobInstanceInfo[] Error { get; set; }


        /// <summary>
        /// Interupted - unterbrochen
        /// </summary>
        [DataMember]
        public JobInstanceInfo[] Interupted { get; set; }

        /// <summary>
        /// The arrays start empty rather than null, so a new instance reports zero jobs in every
        /// state.
        /// </summary>
        public JobStatistikInfos()
        {
            Completed = new JobInstanceInfo[] { };
            Runnings = new JobInstanceInfo[] { };
            Error = new JobInstanceInfo[] { };
            Interupted = new JobInstanceInfo[] { };
        }
    }

    [System.Serializable]
    [DataContract]
    public class JobStatistikInfosSimple : UAManagement.CManageError
    {
        /// <summary>
        /// Completed - fertig
        /// </summary>
        [DataMember]
        public int Completed { get; set; }


        /// <summary>
        /// Running - laufend
        /// </summary>
        [DataMember]
        public int Runnings { get; set; }


        /// <summary>
        /// Error - Fehler
        /// </summary>
        [DataMember]
        public int Error { get; set; }


        /// <summary>
        /// Interupted - unterbrochen
        /// </summary>
        [DataMember]
        public int Interupted { get; set; }

        public JobStatistikInfosSimple()
        {
            Completed = 0;
            Runnings = 0;
            Error = 0;
            Interupted = 0;
        }
    }

    [System.Serializable]
    [DataContract]
    public class JobOverviewInfos : UAManagement.CManageError
    {
        [DataMember]
        public JobInstanceInfoExt[] Result { get; set; }

        /// <summary>
        /// Result stays null until it is assigned.
        /// </summary>
        public JobOverviewInfos()
        {
            
        }

    }
    public class StartJobResult
    {
        /// <summary>
        /// Error is created only for text that is not blank; a null, empty or whitespace-only
        /// sError leaves Error null. The setters are private, so all three values are set only
        /// here.
        /// </summary>
        public StartJobResult(FileValidationResult FileValidationError, string sError, string sJobInstanceId)
        {
            FileValidation = FileValidationError;

            if (!String.IsNullOrWhiteSpace(sError))
            {
                Error = new CManageError(sError);
            }

            JobInstanceId = sJobInstanceId;
        }

        public FileValidationResult FileValidation { private set; get; }
        public CManageError Error { private set; get; }

        public string JobInstanceId { private set; get; }
    }

    public class DownloadFileInfo : IDisposable
    {
        public string FileName;
        public System.IO.Stream FileByteStream;
        public CManageError Error;

        /// <summary>
        /// Closes the stream and clears the reference, so a second call to Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    /// <summary>
    /// Only the two fields marked DataMember are part of the data contract.
    /// </summary>
    [DataContract]
    public class DownloadableContentFileRequestInfo
    {
        [DataMember]
        public string FileName;

        [DataMember]
        public string FolderReferenceID;
    }
}
