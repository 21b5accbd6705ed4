/*
 * Wraps calls to a remote job service reached over WCF. Most instance methods follow one pattern.
 * GetJobServerClient builds and probes a channel into _uas for the server held in _jobServerInfo,
 * and many methods then check IsAlive and IsShutDown, each of which opens and closes its own extra
 * channel. One service operation then runs, and Disconnect closes _uas. Static members find the
 * server to use from key data, from the server table with a load comparison, or from the server id
 * stored on a job row. They build channels as plain or message-secured HTTP for ordinary hosts,
 * and as transport-secured HTTPS with a signed password token when the host text begins with
 * HTTPS. Every channel builder replaces the one static ChannelFactory.
 */
using Dralalio;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Configuration;
using System.IO;
using System.ServiceModel.Description;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using System.Data.Odbc;
using UAManagement;
using Dralalio.DB;
using UAManagement.Helpers;
using Dralalio.Context;
using common_cs;

using UAManagement.Logging;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Net;
using Dralalio.UAServiceLib;
using UAManagement.Server;
using UAManagement.FENSAREX;
using Dralalio.ApproveService;
using common_cs.WFItemManager;
using UAManagment.UserStatistics;
using System.Linq;
using UAManagement.Jobs;
using System.ServiceModel.Channels;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Client-side front for one job server. Each call overwrites _uas, so two calls on one
    /// instance at the same time would share the same field, and either call's Disconnect can clear
    /// the other's channel.
    /// </summary>
    public class UAWCF : IDisposable
    {
        /// <summary>
        /// Channel for the call in progress. GetJobServerClient sets it at the start of an instance
        /// method, and the instance Disconnect closes it and sets it back to null. IsAlive and
        /// IsShutDown do not use this field; they open their own channels.
        /// </summary>
        private UAServiceLib.IServiceUA _uas = null;
        /// <summary>
        /// Shared by all instances and threads. CreateClientE2E and CreateClientP2P assign a new
        /// factory here on every call, so the factory seen afterwards is the one from the most
        /// recent build, whichever server that was for.
        /// </summary>
        private static ChannelFactory<IServiceUA> channelFactory = null;
        /// <summary>
        /// Endpoint description passed to the constructor and used by every instance call. When it
        /// is null or carries an Error, GetJobServerClient returns null with empty info, so the
        /// sInfo check passes and the IsAlive check is what reports the problem.
        /// </summary>
        private ServerInfo _jobServerInfo = null;

        #region Const

        /// <summary>
        /// Public and not readonly, so other code can change the text. AbortJobInstance(string,
        /// string) puts it in front of the job id when the job has no server row.
        /// </summary>
        public static string NO_JOB_WITH_ID = "Kein Job mit ID";

        #endregion 

        #region Public

        /// <summary>
        /// Only stores the server description; no channel is opened until a method is called.
        /// </summary>
        public UAWCF(ServerInfo srvInfo)
        {
            _jobServerInfo = srvInfo;
        }

        /// <summary>
        /// Reference shape for the wrappers below: create the client, then return a failed result
        /// with an error for a client-creation problem, an unreachable server or a server that is
        /// shutting down, otherwise forward to the service. Exceptions thrown by the service call
        /// itself reach the caller.
        /// </summary>
        public BoolResult SetDocMetaDataUC(string sHeftID, string sZielARO, Dictionary<string, string> indexData)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            // GetJobServerClient has already run a connection test and a version check on this
            // channel before it returns it.
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            // Non-empty info means creation, the connection test or the version check failed; the
            // text is appended to the message so the cause is visible to the caller.
            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            // Opens a second, independent channel and tests it. A null _jobServerInfo gives a null
            // client with empty info, and this is the check that turns that case into an error.
            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            // Opens a third channel. An unreachable server or a failing shutdown query both count
            // as shutting down here.
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // The service result replaces the prepared failure object entirely, including its
            // Error.
            ret = _uas.SetDocMetaDataUC(sHeftID, sZielARO, indexData);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// The attribute points callers to the overload that takes UDIndexData_VALLERA_Ext; this
        /// one keeps the older index type and forwards to SetDocMetaDataUDExt3_VALLERA.
        /// </summary>
        [Obsolete("Bitte benutzen Sie stattdessen : BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA_Ext index)")]
        public BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA index)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            // Same creation, alive and shutdown checks as SetDocMetaDataUC, with the same error
            // texts.
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Sends the index with both the Mand and Kanzlei numbers.
            ret = _uas.SetDocMetaDataUDExt3_VALLERA(sHeftID, nMandNr, nKanzlei, index);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Overload for the extended index type; it differs from the obsolete one only in the
        /// service operation it calls, SetDocMetaDataUDExt4_VALLERA.
        /// </summary>
        public BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA_Ext index)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // The extended index goes to the fourth variant of the service operation.
            ret = _uas.SetDocMetaDataUDExt4_VALLERA(sHeftID, nMandNr, nKanzlei, index);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Variant without a Kanzlei number; it forwards to SetDocMetaDataUDExt_VALLERA.
        /// </summary>
        public BoolResult SetDocMetaDataUDExt_VALLERA(string sHeftID, int nMandNr, UDIndexData_VALLERA index)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Only the Mand number and index are sent.
            ret = _uas.SetDocMetaDataUDExt_VALLERA(sHeftID, nMandNr, index);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Unlike the BoolResult wrappers there is no Result flag to clear; failures are signalled
        /// only through Error on an otherwise empty statistic object.
        /// </summary>
        public CBenStatistic GetJobStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel)
        {
            CBenStatistic ret = new CBenStatistic();

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // The server's object replaces the local one; on success its Error is whatever the
            // server sets.
            ret = _uas.GetJobStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel);

            Disconnect();

            return ret;
        }

        /// <summary>
        /// Checks group membership in the local database before any network call, so users outside
        /// the administrators group never reach the job server.
        /// </summary>
        public JobOverviewInfos GetJobOverview(CUserContext usrContext)
        {
            JobOverviewInfos ret = new JobOverviewInfos();

            // The connection string comes from the caller's user context, and the using block
            // closes the connection before the job server is contacted.
            using (OdbcConnection conn = new OdbcConnection(usrContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                // The false argument is passed through unchanged to Gruppe.GetByUser.
                var userGroups = Gruppe.GetByUser(usrContext.Data.StrKuerzel, false, conn);
                // Membership is decided by an exact, case-sensitive match on the group name.
                var info = Array.Find(userGroups.Result, g => g.NAME == "Administratoren");
                if (null == info)
                {
                    ret.ErrorMsg = "Der Benutzer verfügt nicht über ausreichende Rechte. \r\nUm diese Funktionalität zu verwenden muss sich der aufrufende Benutzer\r\nin der Gruppe der Administratoren befinden.";
                    return ret;
                }
            }

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                // This result type carries a plain ErrorMsg string instead of a CManageError.
                ret.ErrorMsg = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo;
                return ret;
            }

            if (!IsAlive)
            {
                ret.ErrorMsg = "Fehler beim Zugriff auf den JobServer";
                return ret;
            }

            if (IsShutDown)
            {
                ret.ErrorMsg = "Der JobServer wird zur Zeit heruntergefahren";
                return ret;
            }

            // Takes no arguments; any filtering happens on the server.
            ret = _uas.GetJobOverview();

            Disconnect();

            return ret;
        }

        /// <summary>
        /// Older index type without a Kanzlei number; it forwards to SetDocMetaDataUDExt on the
        /// service.
        /// </summary>
        public BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, UDIndexData index)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // The service operation has the same name as this wrapper.
            ret = _uas.SetDocMetaDataUDExt(sHeftID, nMandNr, index);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Older index type with a Kanzlei number; it forwards to the third variant,
        /// SetDocMetaDataUDExt3.
        /// </summary>
        public BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, int nKanzlei, UDIndexData index)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Uses the non-VALLERA third variant.
            ret = _uas.SetDocMetaDataUDExt3(sHeftID, nMandNr, nKanzlei, index);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Sends free key/value index data for a Mand number only.
        /// </summary>
        public BoolResult SetDocMetaDataUD(string sHeftID, int nMandNr, Dictionary<string, string> indexData)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Same service name as this wrapper; the overload with a Kanzlei number below uses
            // SetDocMetaDataUDExt2 instead.
            ret = _uas.SetDocMetaDataUD(sHeftID, nMandNr, indexData);

            Disconnect();

            return ret;
        }

        /// <summary>
        /// Same as the overload above, with a Kanzlei number added, mapped to a differently named
        /// service operation.
        /// </summary>
        public BoolResult SetDocMetaDataUD(string sHeftID, int nMandNr, int nKanzlei, Dictionary<string, string> indexData)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            
            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Dictionary contents are passed through as given.
            ret = _uas.SetDocMetaDataUDExt2(sHeftID, nMandNr, nKanzlei, indexData);

            Disconnect();

            return ret;
        }
        #endregion
        #region Static

        /// <summary>
        /// Liefert den JobServer oder 0
        /// </summary>
        /// <returns></returns>
        public static ServerInfo GetServerInfo(CryptIni.KEY_DATA_SS500 keydata)
        {
            // Discards the probe's info text; callers only get the ServerInfo, which keeps
            // SECURITY false if the secured connection test failed.
            string info;
            return GetServerInfo(keydata, out info);
        }

        /// <summary>
        /// Builds a job-server description from key data and probes it. It returns the secured
        /// description if the connection test passes. Otherwise it clears the fingerprint and
        /// security and probes again without security. The info is returned even when both probes
        /// fail, so a returned value does not prove the server is reachable.
        /// </summary>
        public static ServerInfo GetServerInfo(CryptIni.KEY_DATA_SS500 keydata, out string sInfo)
        {
            ServerInfo info = new ServerInfo();
            sInfo = "";
            // Only host, port and fingerprint come from the key data; the type is fixed to the job
            // server.
            info.ART = (int)WCFServerType.WCFJobServer;
            info.BESCHR = "";
            info.FINGERABDRUCK = keydata.sCNAME;
            info.HOST = keydata.sOcrServer;
            info.NAME = "";
            info.PORT = keydata.nOcrServerPort;
            info.SECURITY = true;

            string sUsername = keydata.sUAK_USR;
            // A blank user name in the key data falls back to a fixed default name.
            if (string.IsNullOrWhiteSpace(keydata.sUAK_USR))
            {
                sUsername = "dralalio";
            }
            // PASSWD must hold the Blowfish-encrypted form, because CreateClientE2E decrypts it
            // before sending, so the plain password from the key data is encrypted here.
            Blowfish myblow = new Blowfish("<BLOWFISH_KEY>");
            string sPassword = keydata.sUAK_PWD;
            if (string.IsNullOrWhiteSpace(keydata.sUAK_PWD))
            {
                // A blank key-data password falls back to a built-in default, encrypted the same
                // way.
                string pwd = myblow.Encrypt("<DEFAULT_PASSWORD>");
                sPassword = pwd;
            }
            else
            {
                sPassword = myblow.Encrypt(sPassword);
            }
            info.USRNAME = sUsername;
            info.PASSWD = sPassword;
            // Copied as given; CreateClientE2E treats only the value 1 as chain-trust validation.
            info.ValidateClientWithChainTrust = keydata.ValidateCert;

            // Can return null. In that case the test call below throws a NullReferenceException,
            // which the catch handles like any other failed secured probe.
            IServiceUA uas = GetJobServerClient(info, out sInfo);
            try
            {
                // Repeats the connection test that GetJobServerClient already ran; a failure here
                // moves on to the unsecured attempt.
                uas.UAConnectTest();
                return info;
            }
            catch (Exception)
            {
                // Clearing security makes CreateClientE2E build a plain HTTP endpoint without
                // identity or credentials.
                info.FINGERABDRUCK = "";
                info.SECURITY = false;
                // Reassigning uas means the finally block disconnects this second client, not the
                // first one.
                uas = GetJobServerClient(info, out sInfo);
                if (uas != null)
                {
                    try
                    {
                        uas.UAConnectTest();
                        return info;
                    }
                    catch (Exception) { }
                }
            }
            finally
            {
                // Runs on every exit path, including after the returns inside try and catch. The
                // static Disconnect accepts null.
                UAWCF.Disconnect(uas);
            }

            // Reached when both probes fail or the second client is null; the unsecured
            // description is returned anyway.
            return info;
        }

        /// <summary>
        /// Liefert den JobServer oder 0
        /// </summary>
        /// <returns></returns>
        public static ServerInfo AddServerDefaultEntry(WCFServerType srvType, OdbcConnection con)
        {
            // A lookup without error means an entry of this type already exists, and the method
            // then returns null; a default is only created when the lookup reports an error.
            ServerInfo info = UAManagement.Server.Server.GetByType(srvType, con);

            if (info.Error != null)
            {
                // Falls back to localhost when no host address looks like an IPv4 address.
                string sDefaultHost = "localhost";
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ip in host.AddressList)
                {
                    Match m = Regex.Match(ip.ToString(), "[\\d]{1,3}\\.[\\d]{1,3}\\.[\\d]{1,3}\\.[\\d]{1,3}");
                    if (m.Success)
                    {
                        sDefaultHost = m.Value;
                        break;
                    }
                }

                // These defaults stay in place for any server type not listed in the switch: empty
                // id, port 10000 and the generic name and description.
                string sGuid = string.Empty;
                string sDesc = "Standardwert";
                string sName = "Standardwert";
                bool secure = false;
                int nPort = 10000;

                switch (srvType)
                {
                    // Each known type gets its own fixed id and port, and a name that includes the
                    // local machine name.
                    case WCFServerType.WCFJobServer:
                        sGuid = "46e7d186684b48478f44dee1a74de46d";
                        nPort = 8001;
                        sDesc = "L1 Standard JobServer";
                        sName = "JobServer " + Environment.MachineName;
                        break;
                    case WCFServerType.WCFApproveServer:
                        sGuid = "47c8d7eda2ea4c979af4e30d9defb02a";
                        nPort = 8000;
                        sDesc = "L1 Standard WFServer";
                        sName = "WFSERVER " + Environment.MachineName;
                        break;
                    case WCFServerType.UADocSrv:
                        sGuid = "48c8d7eda2ea4c979af4e30d9defb02a";
                        nPort = 8002;
                        sDesc = "Standard UADocSrv";
                        sName = "UADocSrv " + Environment.MachineName;
                        break;
                    default:
                        break;
                }

                // Stores the new row with security off and an empty fingerprint; the result
                // replaces info, including its Error.
                info = UAManagement.Server.Server.Create(
                    sGuid,
                    sName,
                    sDesc,
                    sDefaultHost,
                    nPort,
                    (int)srvType,
                    "",
                    secure,
                    con);


                // If storing failed, the returned object is filled locally with the defaults, so
                // callers still get usable host, port and name values.
                if (info.Error != null)
                {
                    info.HOST = sDefaultHost;
                    info.BESCHR = sDesc;
                    info.NAME = sName;
                    info.SECURITY = secure;
                    info.PORT = nPort;
                    // Only the job server gets client credentials: a default user name and the
                    // default password, encrypted as CreateClientE2E expects.
                    if(srvType == UAManagement.Server.WCFServerType.WCFJobServer)
                    {
                        info.USRNAME = "dralalio";
                        Blowfish bf = new Blowfish("<BLOWFISH_KEY>");
                        info.PASSWD = bf.Encrypt("<DEFAULT_PASSWORD>");
                        info.ValidateClientWithChainTrust = 0;

                        // The result of storing the credentials replaces the locally filled
                        // object. It is keyed by the ID from the failed Create result and is
                        // passed the plain default password.
                        info = UAManagement.Server.Server.SetServerClientCredentials(info.ID, "<DEFAULT_PASSWORD>", false, con);
                    }
                }
            }
            else return null;

            return info;
        }

        /// <summary>
        /// Picks a server of the given type from the database. For the approve server it probes the
        /// workflow service and marks a version conflict. For everything else it returns the job
        /// server that is responsive, not shutting down and reports the fewest pages, or null when
        /// none qualifies.
        /// </summary>
        public static ServerInfo GetServerInfo(string sConnstr, WCFServerType type, DBType dbTyp)
        {
            OdbcConnection con = new OdbcConnection(sConnstr);
            con.Open();

            ServerInfo info = null;
            string sInfo = string.Empty;
            // Database time, not local time, is compared with LAST_RESPONSE, so clock differences
            // between this machine and the database do not affect the staleness filter.
            DateTime? db_now = CDbFunctions.GetDBTime(dbTyp, con);
            if (type == WCFServerType.WCFApproveServer)
            {
                info = UAManagement.Server.Server.GetByType(type, con);
                var srv = WorkflowManager.GetApproveService(info, out sInfo);
                // Any info text from the workflow probe is recorded as a client/server version
                // conflict on the returned info.
                if (!string.IsNullOrWhiteSpace(sInfo))
                {
                    info.Error = new CManageError("Client/Server Versionskonflikt");
                }
                WorkflowManager.Disconnect(srv);
            }
            else
            {
                // Reads all servers and filters by type in the loop.
                ServerInfos srvs = UAManagement.Server.Server.GetAll(con);
                Tuple<ServerInfo, LoadBalancing> balInfo = null;
                // Sentinel value for a response time that was never written.
                DateTime LAST_RESPONSE_EMPTY = new DateTime(1900, 1, 1);
                foreach (ServerInfo srvInfo in srvs)
                {
                    if (srvInfo.ART != (int)WCFServerType.WCFJobServer) continue;


                    // Skips servers without a recent heartbeat, but only when the database time is
                    // known. Example: with database time 12:00, a last response at 11:49 gives
                    // 11:59, which is earlier, so the server is skipped; 11:55 gives 12:05 and the
                    // server is kept. A null database time disables this filter.
                    if (db_now != null && (srvInfo.LAST_RESPONSE == null || srvInfo.LAST_RESPONSE == LAST_RESPONSE_EMPTY || srvInfo.LAST_RESPONSE.Value.AddMilliseconds(600000) < db_now))
                        continue;

                    string sInfo2;
                    // A null client means creation or probing failed, and that server is silently
                    // passed over.
                    IServiceUA srvIf = GetJobServerClient(srvInfo, out sInfo2);
                    if (srvIf != null)
                    {
                        try
                        {
                            // Servers that are shutting down are never selected.
                            if (srvIf.IsShuttingDown())
                            {
                                continue;
                            }
                            var st = srvIf.GetBalancing();
                            if (balInfo == null)
                                balInfo = new Tuple<ServerInfo, LoadBalancing>(srvInfo, st);
                            else
                            {
                                // Lower page count wins; on a tie the server seen first is kept.
                                if (st.Pages < balInfo.Item2.Pages)
                                {
                                    balInfo = new Tuple<ServerInfo, LoadBalancing>(srvInfo, st);
                                }
                            }


                        }
                        catch (Exception)
                        {

                        }
                    }
                    // Closes and disposes each probe channel after it has been compared; errors
                    // while closing are ignored.
                    if (srvIf != null)
                    {
                        try
                        {
                            ((ICommunicationObject)srvIf).Close();
                            ((IDisposable)srvIf).Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Stays null when no job server passed the filters.
                if (balInfo != null) info = balInfo.Item1;
            }

            // The connection was opened locally, so it is closed here before returning.
            if (con.State == System.Data.ConnectionState.Open) con.Close();
            return info;
        }

        /// <summary>
        /// Liefert den JobServer oder 0
        /// </summary>
        /// <returns></returns>
        public static ServerInfo GetServerInfo(string sServerId, OdbcConnection con)
        {
            // Direct lookup by id with the caller's open connection; no connection test is made.
            ServerInfo info = UAManagement.Server.Server.GetById(sServerId, con);

            return info;
        }

        /// <summary>
        /// Creates a channel and checks it in two steps: a connection test, then a version check
        /// against the client's expected job-server version. On any failure it returns null with
        /// the reason in sInfo. It returns null with empty sInfo when servInfo is null or already
        /// has an Error, so callers that only look at sInfo still see a null client.
        /// </summary>
        public static IServiceUA GetJobServerClient(ServerInfo servInfo, out string sInfo)
        {
            sInfo = "";
            if (servInfo == null || servInfo.Error != null) return null;

            IServiceUA jobserver = null;

            try
            {
                jobserver = CreateClient(servInfo);

                try
                {
                    try
                    {
                        // The first remote call, so an unreachable host or rejected credentials
                        // show up here.
                        jobserver.UAConnectTest();
                    }
                    catch (Exception ex)
                    {
                        // Uses the innermost of up to two nested exceptions, because WCF often
                        // wraps the real cause, such as a socket or security failure.
                        if (ex.InnerException != null)
                        {
                            if (ex.InnerException.InnerException != null)
                            {
                                sInfo = ex.InnerException.InnerException.Message;
                            }
                            else
                            {
                                sInfo = ex.InnerException.Message;
                            }
                        }
                        else
                        {
                            sInfo = ex.Message;
                        }

                        return null;
                    }

                    try
                    {
                        Version srvVersion = jobserver.GetInternalVersion();
                        // Rejects a server older than the client. For example, client 3.2 against
                        // server 3.1 fails, while server 3.2 or 3.3 passes.
                        if (InternalServerVersions.JobServerVersion > srvVersion)
                        {
                            LogPool.Get(ProductName.UATool, "").WriteLogEntry(
                                LogEntryType.Error,
                                string.Format("Client-Version ist größer als die JobServer Version.\n\tClient-Version: {0} - Server-Version: {1}\nBitte überprüfen Sie den JobServer.", InternalServerVersions.JobServerVersion, srvVersion));
                            sInfo = "Client/Server Versionskonflikt";
                            return null;
                        }
                    }
                    catch (Exception oo)
                    {
                        // A failing version query, for example on a server without that operation,
                        // is also treated as a version problem.
                        LogPool.Get(ProductName.UATool, "").WriteLogEntry(
                                LogEntryType.Error,
                                string.Format("Bitte überprüfen Sie die Version des installierten JobServers.\nInternalVersion: {0}", InternalServerVersions.JobServerVersion));
                        sInfo = oo.InnerException != null ? oo.InnerException.Message : oo.Message;
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // Catches what escapes the two inner handlers, such as a failure while
                    // logging. sInfo is only overwritten when there is an inner exception,
                    // otherwise it keeps its earlier value.
                    LogPool.Get(ProductName.UATool, "").WriteLogEntry(
                            LogEntryType.Error,
                            string.Format("Client-Version ist größer als die JobServer Version.\n\tClient-Version: {0} - Server-Version: {1}\nBitte überprüfen Sie den JobServer.", InternalServerVersions.JobServerVersion, "Konnte nicht ermittelt werden"));
                    if (ex.InnerException != null) sInfo = ex.InnerException.Message;
                    return null;
                }
            }
            catch (ConfigurationErrorsException cex)
            {
                // Configuration errors can come from building the binding or factory; other
                // exceptions thrown by CreateClient reach the caller.
                if (cex.InnerException != null) sInfo = cex.InnerException.Message;
                return null;
            }

            return jobserver;
        }

        public static IServiceUA CreateClient(ServerInfo servInfo)
        {
            if (servInfo.HOST.ToUpper().StartsWith("HTTPS"))
            {
                string proxySignKey = "";
                // A fresh system context gives the connection string used to read the signing key
                // for the HTTPS token.
                UAManagement.Context.CBaseSystemContext sysCon = new UAManagement.Context.CBaseSystemContext(null, null);
                using (OdbcConnection _Connection = new OdbcConnection(sysCon.ConContext.BririvanConnectionString))
                {
                    _Connection.Open();
                    // The signing key is the secure module UID stored for JOB_SYSTEM; it feeds the
                    // digest in CreateClientP2P.
                    proxySignKey = CHelpers.GetSecureSystemModulUID("JOB_SYSTEM", _Connection);
                }

                // True means PASSWD is Blowfish-decrypted before it goes into the token.
                return CreateClientP2P(servInfo, true, proxySignKey);
            }
            else
            {
                return CreateClientE2E(servInfo);
            }
        }

        public static IServiceUA CreateClientE2E(ServerInfo servInfo)
        {
            EndpointAddress address = null;
            WSHttpBinding binding = new WSHttpBinding();
            // Large message and reader quotas let document payloads pass without hitting WCF's
            // default size limits.
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferPoolSize = 150000000;
            binding.ReaderQuotas.MaxArrayLength = 150000000;
            binding.ReaderQuotas.MaxBytesPerRead = 150000000;
            binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
            binding.ReaderQuotas.MaxStringContentLength = 150000000;

            IServiceUA jobserver = null;

            if (servInfo.Error == null)
            {
                if (!servInfo.SECURITY)
                {
                    address = new EndpointAddress("http://" +
                       servInfo.HOST + ":" + servInfo.PORT.ToString() +
                           "/UAServiceLib");
                    //Datenmengen werden nun mittels MTOM verspeichert
                    binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                    binding.Security.Mode = SecurityMode.None;
                    channelFactory = new ChannelFactory<IServiceUA>(binding, address);
                }
                else
                {
                    // The DNS identity taken from FINGERABDRUCK must match the name in the
                    // server's certificate for message security to succeed.
                    EndpointIdentity spn = EndpointIdentity.CreateDnsIdentity(
                        servInfo.FINGERABDRUCK);

                    address = new EndpointAddress(new Uri("http://" +
                        servInfo.HOST + ":" + servInfo.PORT.ToString() +
                            "/UAServiceLib"), spn);

                    // The secured branch leaves MessageEncoding at the binding default rather than
                    // switching to MTOM.
                    binding.Security.Mode = SecurityMode.Message;
                    binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

                    channelFactory = new ChannelFactory<IServiceUA>(binding, address);

                    //This is to bypass certificate not trusted error.
                    if (servInfo.ValidateClientWithChainTrust == 1)
                    {
                        // Only the value 1 turns on chain-trust validation, and revocation is not
                        // checked even then; any other value disables certificate validation.
                        channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
                        channelFactory.Credentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
                    }
                    else
                    {
                        channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
                    }
                    // The Username and passwort is provided for the WCF Client to
                    // Authenticate with the WCF Service using the UserName Validator
                    channelFactory.Credentials.UserName.UserName = servInfo.USRNAME;
                    Blowfish bf = new Blowfish("<BLOWFISH_KEY>");
                    // PASSWD is stored Blowfish-encrypted, and the plain password is only produced
                    // here for the credential.
                    string dec = bf.Decrypt(servInfo.PASSWD);
                    channelFactory.Credentials.UserName.Password = dec;
                }
            }
            else
            {
                // With an Error set, the endpoint address stays null.
                binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                binding.Security.Mode = SecurityMode.None;
                channelFactory = new ChannelFactory<IServiceUA>(binding, address);
            }
            // Creating the channel makes no network call; the first operation call opens it.
            jobserver = channelFactory.CreateChannel();

            return jobserver;
        }

        public static IServiceUA CreateClientP2P(ServerInfo servInfo, bool decryptPwdBeforeSend, string proxySignKey)
        {
            EndpointAddress address = null;
            WSHttpBinding binding = new WSHttpBinding();
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferPoolSize = 150000000;
            binding.ReaderQuotas.MaxArrayLength = 150000000;
            binding.ReaderQuotas.MaxBytesPerRead = 150000000;
            binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
            binding.ReaderQuotas.MaxStringContentLength = 150000000;

            IServiceUA jobserver = null;

            if (servInfo.Error == null)
            {
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                // HOST already carries the https scheme here, so only port and path are appended.
                address = new EndpointAddress(new Uri(servInfo.HOST + ":" +
                        servInfo.PORT.ToString() + "/JobService/Service1.svc"));
                channelFactory = new ChannelFactory<IServiceUA>(binding, address);
                //This is to bypass certificate not trusted error.
                if (servInfo.ValidateClientWithChainTrust == 1)
                {
                    channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
                    channelFactory.Credentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
                }
                else
                {
                    channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
                }
                // The Username and passwort is provided for the WCF Client to
                // Authenticate with the WCF Service using the UserName Validator
                if(string.IsNullOrEmpty(servInfo.USRNAME))
                {
                    servInfo.USRNAME = "dralalio";
                }
                channelFactory.Credentials.UserName.UserName  = servInfo.USRNAME;

                var passwd = servInfo.PASSWD;
                // Callers holding an encrypted PASSWD pass true. TryGetJobServerClientP2P passes
                // false because it receives the plain password.
                if (decryptPwdBeforeSend)
                {
                    Blowfish bf = new Blowfish("<BLOWFISH_KEY>");
                    passwd = bf.Decrypt(servInfo.PASSWD);
                }
                // A new GUID per channel makes every token different. For example, password p and
                // GUID g give authKey p:g, and the token is p:g followed by the digest of user,
                // key and p:g.
                var authKey = passwd + ":" + Guid.NewGuid().ToString();
                var authToken = authKey + MD5Std.ComputeDigestAccessAuthenticationCode(servInfo.USRNAME, proxySignKey, authKey);
                channelFactory.Credentials.UserName.Password = authToken;
            }
            // With an Error set, no new factory is assigned and the channel comes from the factory
            // currently held in the static field.
            jobserver = channelFactory.CreateChannel();

            return jobserver;
        }

        /// <summary>
        /// Skips the alive and shutdown checks and relies on the client-creation probe alone.
        /// </summary>
        public BoolResult DeleteJobsByMandant(int nMandNr, int nKanzlei)
        {
            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                BoolResult res = new BoolResult(false, "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return res;
            }

            // A null client with empty info ends in a NullReferenceException here, since only
            // sInfo is checked.
            BoolResult ret = _uas.DeleteJobsByMandant(nMandNr, nKanzlei);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Returns -1 with an error when client creation fails, and falls back to 150 when the
        /// remote call fails.
        /// </summary>
        public IntResult GetTempPathLength()
        {
            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);
            int defaultLength = 150;

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                IntResult res = new IntResult(-1, "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return res;
            }
            IntResult ret = new IntResult(defaultLength, null);
            try
            {
                // If the client is null despite empty info, the NullReferenceException is caught
                // and 150 is returned; Disconnect then finds nothing to close.
                ret.Result = _uas.GetTempPathLength();
            }
            catch (Exception)
            {
                ret = new IntResult(defaultLength, null);
            }
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Picks the least-loaded responsive job server from the database and connects to it; the
        /// creation info is discarded, so a null return gives no reason.
        /// </summary>
        public static IServiceUA GetJobServerClient(CDBContext dbContext)
        {
            ServerInfo info = GetServerInfo(dbContext.ConnStrUD, WCFServerType.WCFJobServer, dbContext.DbType);
            string sInfo;
            return GetJobServerClient(info, out sInfo);
        }

        /// <summary>
        /// Same as the overload above, but also hands back the chosen ServerInfo, which is null
        /// when no server qualified.
        /// </summary>
        public static IServiceUA GetJobServerClient(CDBContext dbContext, out ServerInfo info)
        {
            info = GetServerInfo(dbContext.ConnStrUD, WCFServerType.WCFJobServer, dbContext.DbType);
            string sInfo;
            return GetJobServerClient(info, out sInfo);
        }

        /// <summary>
        /// Versucht einen JobServer zu erreichen
        /// </summary>
        /// <param name="sHost">Der Host-Name</param>
        /// <param name="nPort">Der Port-Name</param>
        /// <param name="sCNAME">Der Fingerabdruck</param>
        /// <returns>Der Kanal</returns>
        public static IServiceUA TryGetJobServerClient(string sHost, int nPort, string sCNAME, string proxySignKey)
        {
            // Uses the default user name, the built-in default password in plain form and no
            // certificate validation.
            bool tmpbool = false;
            return UAWCF.TryGetJobServerClient(sHost, nPort, sCNAME, out tmpbool, "dralalio", "<DEFAULT_PASSWORD>", false, proxySignKey);
        }

        public static IServiceUA TryGetJobServerClient(string sHost, int nPort, string sCNAME, string sUsername, string sPasswd, bool bValidateCertificate, string proxySignKey)
        {
            bool tmpbool = false;
            // The certificate flag is not passed back to callers of this overload.
            return TryGetJobServerClient(sHost, nPort, sCNAME, out tmpbool, sUsername, sPasswd, bValidateCertificate, proxySignKey);
        }

        /// <summary>
        /// Versucht einen JobServer zu erreichen
        /// </summary>
        /// <param name="sHost">Der Host-Name</param>
        /// <param name="nPort">Der Port-Name</param>
        /// <param name="sCNAME">Der Fingerabdruck</param>
        /// <param name="bUseZertificate">Flag für das Zertifikat</param>
        /// <param name="sUsername">User</param>
        /// <param name="sPasswd">Passwort</param>
        /// <returns>Der Kanal</returns>
        public static IServiceUA TryGetJobServerClient(string sHost, int nPort, string sCNAME, out bool bUseZertificate, string sUsername, string sPasswd, bool bValidateCertificate, string proxySignKey)
        {
            IServiceUA uaService = null;

            if (sHost.ToUpper().StartsWith("HTTPS"))
            {
                bUseZertificate = true;
                // Passes the password as given, without decryption.
                uaService = TryGetJobServerClientP2P(sHost, nPort, sUsername, sPasswd, bValidateCertificate, proxySignKey);
            }
            else
            {
                // For plain hosts the flag reports which of the two attempts succeeded.
                uaService = TryGetJobServerClientE2E(sHost, nPort, sCNAME, out bUseZertificate, sUsername, sPasswd, bValidateCertificate);
            }

            return uaService;
        }

        /// <summary>
        /// Tries a message-secured endpoint with DNS identity sCNAME first, then falls back to an
        /// unsecured one. It returns the first channel whose connection test passes, or null.
        /// bUseZertificate is true only when the secured attempt succeeds. It uses local factories
        /// and leaves the static one untouched.
        /// </summary>
        public static IServiceUA TryGetJobServerClientE2E(string sHost, int nPort, string sCNAME, out bool bUseZertificate, string sUsername, string sPasswd, bool bValidateCertificate)
        {
            EndpointIdentity spn = EndpointIdentity.CreateDnsIdentity(sCNAME);
            bUseZertificate = false;
            EndpointAddress address = new EndpointAddress(new Uri("http://" +
                sHost + ":" + nPort.ToString() + "/UAServiceLib"), spn);

            WSHttpBinding binding = new WSHttpBinding();
            // The maximum received size here is 150000000, whereas CreateClientE2E allows
            // Int32.MaxValue.
            binding.MaxReceivedMessageSize = 150000000;
            binding.MaxBufferPoolSize = 150000000;
            binding.ReaderQuotas.MaxArrayLength = 150000000;
            binding.ReaderQuotas.MaxBytesPerRead = 150000000;
            binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
            binding.ReaderQuotas.MaxStringContentLength = 150000000;

            ChannelFactory<IServiceUA> channel = null;
            IServiceUA uaService = null;

            // erst mal mittels Zertifikat versuchen
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

            channel = new ChannelFactory<IServiceUA>(binding, address);
            if (bValidateCertificate)
            {
                channel.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
                channel.Credentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
            }
            else
            {
                channel.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
            }

            // The Username and passwort is provided for the WCF Client to
            // Authenticate with the WCF Service using the UserName Validator
            channel.Credentials.UserName.UserName = sUsername;
            // Sent as given; unlike CreateClientE2E no Blowfish decryption happens here, so
            // callers pass the plain password.
            channel.Credentials.UserName.Password = sPasswd;

            try
            {
                uaService = channel.CreateChannel();
                // Any failure, including certificate or credential problems, leads to the
                // unsecured attempt.
                uaService.UAConnectTest();
                bUseZertificate = true;
            }
            catch (Exception)
            {
                uaService = null;
            }

            if (uaService == null)
            {
                // No endpoint identity here, since without security no server certificate is
                // checked.
                address = new EndpointAddress(new Uri("http://" +
                    sHost + ":" + nPort.ToString() + "/UAServiceLib"));

                binding = new WSHttpBinding();
                binding.MaxReceivedMessageSize = 150000000;
                binding.MaxBufferPoolSize = 150000000;
                binding.ReaderQuotas.MaxArrayLength = 150000000;
                binding.ReaderQuotas.MaxBytesPerRead = 150000000;
                binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
                binding.ReaderQuotas.MaxStringContentLength = 150000000;
                // Same Mono-dependent choice between MTOM and text encoding as in CreateClientE2E.
                binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                binding.Security.Mode = SecurityMode.None;

                channel = new ChannelFactory<IServiceUA>(binding, address);

                try
                {
                    uaService = channel.CreateChannel();
                    uaService.UAConnectTest();
                    bUseZertificate = false;
                }
                catch (Exception)
                {
                    bUseZertificate = false;
                    // Both attempts failed, so the caller gets null and a false flag.
                    return null;
                }
            }

            return uaService;
        }

        /// <summary>
        /// Wraps the arguments in a temporary ServerInfo and builds the HTTPS channel without
        /// decrypting the password. It then takes a new channel from the static factory and keeps
        /// it only if its connection test passes.
        /// </summary>
        public static IServiceUA TryGetJobServerClientP2P(string sHost, int nPort, string sUsername, string sPasswd, bool bValidateCertificate, string proxySignKey)
        {
            ServerInfo info = new ServerInfo();
            info.HOST = sHost;
            info.PORT = nPort;
            info.USRNAME = sUsername;
            info.PASSWD = sPasswd;
            // Maps the flag to the 1/0 convention used by CreateClientP2P.
            info.ValidateClientWithChainTrust = bValidateCertificate ? 1 : 0;


            // This call is made for the factory it stores in the static field; its returned
            // channel is replaced right below.
            IServiceUA uaService = CreateClientP2P(info, false, proxySignKey);

            try
            {
                // Reads the static factory, so a build by another thread between these two lines
                // would change which factory is used.
                uaService = channelFactory.CreateChannel();
                uaService.UAConnectTest();
            }
            catch (Exception)
            {
                uaService = null;
            }

            return uaService;
        }

        #endregion

        #region Public Instance


        /// <summary>
        /// true or false
        /// </summary>
        public bool IsAlive
        {
            // Builds its own client, which already ran a connection test, and tests it once more.
            // It returns false on creation failure or a failing test, and always disconnects its
            // own channel.
            get
            {
                bool bRet = false;

                string sError;
                IServiceUA uas = GetJobServerClient(_jobServerInfo, out sError);
                if (uas == null) return bRet;
                try
                {
                    try
                    {
                        bRet = uas.UAConnectTest();
                    }
                    catch (Exception)
                    {
                        // The finally block still disconnects the channel before this value is
                        // returned.
                        return false;
                    }
                }
                finally
                {
                    Disconnect(uas);
                }

                return bRet;
            }
        }

        /// <summary>
        /// true or false
        /// </summary>
        public bool IsShutDown
        {
            // Defaults to true, so a server that cannot be reached or queried counts as shutting
            // down.
            get
            {
                bool bRet = true;

                string sError;
                IServiceUA uas = GetJobServerClient(_jobServerInfo, out sError);
                if (uas == null) return bRet;
                try
                {
                    try
                    {
                        // The server's own answer replaces the default only when the query
                        // succeeds.
                        bRet = uas.IsShuttingDown();
                    }
                    catch (Exception)
                    {
                        return true;
                    }
                }
                finally
                {
                    Disconnect(uas);
                }

                return bRet;
            }
        }

        /// <summary>
        /// Closes and disposes the field's channel. If closing fails, it aborts so the channel does
        /// not stay open. It then clears the field; calling it with a null field does nothing.
        /// </summary>
        public void Disconnect()
        {
            if (_uas != null)
            {
                try
                {
                    ((ICommunicationObject)_uas).Close();
                    ((IDisposable)_uas).Dispose();
                }
                catch (Exception)
                {
                    ((ICommunicationObject)_uas).Abort();
                }

                _uas = null;
            }
        }

        /// <summary>
        /// Closes the given channel, aborts if closing fails and disposes it in every case; all
        /// exceptions from Close and Abort are swallowed.
        /// </summary>
        public static void Disconnect(IServiceUA uas)
        {
            if (uas != null)
            {
                try
                {
                    ((ICommunicationObject)uas).Close();
                }
                catch (Exception)
                {
                    try
                    {
                        ((ICommunicationObject)uas).Abort();
                    }
                    catch (Exception)
                    {

                    }
                }
                finally
                {
                    if (uas != null) ((IDisposable)uas).Dispose();
                }

                // Clears only the parameter; the caller's variable still refers to the disposed
                // channel.
                uas = null;
            }
        }

        /// <summary>
        /// False covers both a server answer of false and a client-creation failure; only sError
        /// tells them apart.
        /// </summary>
        public bool JobDelete(string strJobID, out string sError)
        {
            sError = "";

            string sWcfError;
            _uas = GetJobServerClient(_jobServerInfo, out sWcfError);

            if (!string.IsNullOrWhiteSpace(sWcfError))
            {
                sError = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sWcfError;
                return false;
            }

            // No alive or shutdown check; a null client with empty info throws here.
            bool bRet = _uas.JobDelete(strJobID);
            Disconnect();

            return bRet;
        }

        /// <summary>
        /// Discards the error text.
        /// </summary>
        public bool JobDelete(string strJobID)
        {
            string dummy;
            return JobDelete(strJobID, out dummy);
        }

        /// <summary>
        /// Discards the error text, so false can also mean the server was not reached.
        /// </summary>
        public bool HasJobs(int nMandNr, int nKanzlei)
        {
            string dummy;
            return HasJobs(nMandNr, nKanzlei, out dummy);
        }

        /// <summary>
        /// Same pattern as JobDelete, with false returned on creation failure and the reason in
        /// sError.
        /// </summary>
        public bool HasJobs(int nMandNr, int nKanzlei, out string sError)
        {
            sError = "";

            string sWcfError;
            _uas = GetJobServerClient(_jobServerInfo, out sWcfError);

            if (!string.IsNullOrWhiteSpace(sWcfError))
            {
                sError = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sWcfError;
                return false;
            }

            bool bRet = _uas.HasJobs(nMandNr, nKanzlei);
            Disconnect();

            return bRet;
        }

        /// <summary>
        /// Returns an empty string when no client could be created, without giving a reason.
        /// </summary>
        public string DoJob(JobData jobby)
        {
            string sError;
            _uas = GetJobServerClient(_jobServerInfo, out sError);
            if (_uas == null) return string.Empty;

            // Both contexts are cleared on the caller's JobData before sending and stay null
            // afterwards.
            jobby.UserContext = null;
            jobby.SystemContext = null;
            string sRet = _uas.DoJob(jobby);

            Disconnect();

            return sRet;
        }

        /// <summary>
        /// Returns an empty StringResult with sError set on creation failure. Otherwise the finally
        /// block disconnects even when the service call throws.
        /// </summary>
        public StringResult AddZUGFeRDFile(JobData jobby, string sZUGFeRDFile, out string sError)
        {
            sError = "";
            StringResult ret = new StringResult("", "");

            string sWcfError;
            _uas = GetJobServerClient(_jobServerInfo, out sWcfError);

            if (!string.IsNullOrWhiteSpace(sWcfError))
            {
                sError = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sWcfError;
            }
            else
            {
                try
                {
                    ret = _uas.AddZUGFeRDFile(jobby, sZUGFeRDFile);
                }
                finally
                {
                    Disconnect();
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns an empty string with sError set when creation fails; no alive or shutdown check.
        /// </summary>
        public string BuildDocumentContainer(JobData jobby, out string sError)
        {
            sError = "";
            string ret = "";

            string sWcfError;
            _uas = GetJobServerClient(_jobServerInfo, out sWcfError);

            if (!string.IsNullOrWhiteSpace(sWcfError))
            {
                sError = "Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sWcfError;
            }
            else
            {
                ret = _uas.BuildDocumentContainer(jobby);
                Disconnect();
            }

            return ret;
        }

        /// <summary>
        /// Discards the error text.
        /// </summary>
        public string BuildDocumentContainer(JobData jobby)
        {
            string sError;
            return BuildDocumentContainer(jobby, out sError);
        }

        /// <summary>
        /// The creation info goes straight into sError. Any exception, including one caused by a
        /// null client, yields an empty string.
        /// </summary>
        public string BuildDocumentContainerByDocId(JobData jobby, string sDocId, out string sError)
        {
            _uas = GetJobServerClient(_jobServerInfo, out sError);
            string ret = string.Empty;
            try
            {
                ret = _uas.BuildDocumentContainerByDocId(jobby, sDocId);
                // Not reached when the call throws, so that path skips this Disconnect.
                Disconnect();
            }
            catch (Exception)
            {
                return String.Empty;
            }

            return ret;
        }

        /// <summary>
        /// Discards the error text.
        /// </summary>
        public string BuildDocumentContainerByDocId(JobData jobby, string sDocId)
        {
            string sError;
            return BuildDocumentContainerByDocId(jobby, sDocId, out sError);
        }

        /// <summary>
        /// Starts from a successful result and runs the connection and shutdown checks on _uas
        /// itself instead of the IsAlive and IsShutDown properties, so no extra channels are
        /// opened.
        /// </summary>
        public BoolResult SetArchivId(string sDocId, string sArchivId)
        {
            BoolResult ret = new BoolResult(true);

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            try
            {
                try
                {
                    // A null client throws here and is reported as the access error.
                    _uas.UAConnectTest();
                }
                catch (Exception)
                {
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                    return ret;
                }

                if (_uas.IsShuttingDown())
                {
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                    return ret;
                }
            }
            catch (Exception)
            {
                // Reached when the shutdown query throws; reported with the shutdown text.
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.SetArchivId(sDocId, sArchivId);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Returns an empty string when no client could be created; the parameter name is passed
        /// through as given.
        /// </summary>
        public string AddPage(string sHefttID, int nPos)
        {
            string sWcfError;
            _uas = GetJobServerClient(_jobServerInfo, out sWcfError);
            if (_uas == null) return string.Empty;
            string sRet = _uas.AddPage(sHefttID, nPos);

            Disconnect();

            return sRet;
        }

        /// <summary>
        /// Gets a value indicating whether the job instance canceld.
        /// </summary>
        /// <param name="sJobInstanceId">The s job instance id.</param>
        /// <returns>
        /// 	<c>true</c> if [is job instance canceld] [the specified s job instance id]; otherwise, <c>false</c>.
        /// </returns>
        public static BoolResult IsJobInstanceCanceld(string sJobInstanceId, OdbcConnection con)
        {
            BoolResult ret = new BoolResult();
            ret.Result = true;

            ServerInfo info = GetServerInfoFromJobInstanceId(sJobInstanceId, con);
            if (info != null && info.Error == null)
            {
                string sInfo;
                // A null client with empty info falls through to the test below, where the
                // NullReferenceException is reported as the access error.
                IServiceUA uas = GetJobServerClient(info, out sInfo);

                if (!string.IsNullOrWhiteSpace(sInfo))
                {
                    ret.Result = false;
                    ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                    return ret;
                }

                try
                {
                    uas.UAConnectTest();
                }
                catch (Exception)
                {
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                    return ret;
                }
                try
                {
                    if (uas.IsShuttingDown())
                    {
                        ret.Result = false;
                        ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                        return ret;
                    }
                }
                catch (Exception)
                {
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                    return ret;
                }

                try
                {
                    bool bRet = uas.IsJobInstanceCanceld(sJobInstanceId);
                    ret.Result = bRet;
                }
                catch (Exception)
                {
                    // A failing remote call gives false without setting Error.
                    ret.Result = false;
                }
                finally
                {
                    Disconnect(uas);
                }
            }
            else ret.Result = false;

            return ret;
        }

        /// <summary>
        /// Gibt die JobInstanz zum Abbruch frei.
        /// </summary>
        /// <param name="sJobInstanceId"></param>
        /// <returns></returns>
        public static IntResult AbortJobInstance(string sJobInstanceId, ServerInfo srvInfo, string sKuerzel, OdbcConnection con)
        {
            IntResult ret = new IntResult();
            ret.Result = 0;

            if (srvInfo != null && srvInfo.Error == null)
            {

                string sInfo;
                IServiceUA uas = GetJobServerClient(srvInfo, out sInfo);

                if (!string.IsNullOrWhiteSpace(sInfo))
                {
                    // Leaves 0 here, so this failure can only be told from success by Error.
                    ret.Result = 0;
                    ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                    return ret;
                }

                try
                {
                    uas.UAConnectTest();
                }
                catch (Exception)
                {
                    ret.Result = -1;
                    ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                    return ret;
                }
                try
                {
                    if (uas.IsShuttingDown())
                    {
                        ret.Result = -2;
                        ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                        return ret;
                    }
                }
                catch (Exception)
                {
                    ret.Result = -2;
                    ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                    return ret;
                }

                try
                {
                    bool bRet = uas.AbortJobInstance(sJobInstanceId, sKuerzel);
                    // Maps the server's boolean answer to 0 or -3.
                    ret.Result = bRet ? 0 : -3;
                }
                catch (Exception)
                {
                    ret.Result = -3;
                }
                finally
                {
                    Disconnect(uas);
                }
            }
            else ret.Result = -4;

            return ret;
        }

        /// <summary>
        /// Opens the connection if needed and leaves it open. It reads SERVER_ID for the job id
        /// through a positional parameter. It returns null when there is no row or the value is
        /// empty, so a DBNull column, whose ToString is empty, also gives null.
        /// </summary>
        public static ServerInfo GetServerInfoFromJobInstanceId(string sJobInstanceId, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open) con.Open();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select SERVER_ID from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sJobInstanceId);

            string sID = string.Empty;
            using (OdbcDataReader read = cmd.ExecuteReader())
            {
                // Only the first row is read.
                if (read.Read()) sID = read["SERVER_ID"].ToString();
            }
            if (string.IsNullOrEmpty(sID)) return null;

            ServerInfo info = UAManagement.Server.Server.GetById(sID, con);

            return info;
        }

        /// <summary>
        /// Same lookup as GetServerInfoFromJobInstanceId, but on the archive job table SYS_JOBS;
        /// GetJobArchivInfo uses it.
        /// </summary>
        public static ServerInfo GetServerInfoFromJobInstanceIdArc(string sJobInstanceId, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open) con.Open();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select SERVER_ID from SYS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sJobInstanceId);

            string sID = string.Empty;
            using (OdbcDataReader read = cmd.ExecuteReader())
            {
                if (read.Read()) sID = read["SERVER_ID"].ToString();
            }
            if (string.IsNullOrEmpty(sID)) return null;

            ServerInfo info = UAManagement.Server.Server.GetById(sID, con);

            return info;
        }

        /// <summary>
        /// Codes before the service call: 0 for a creation failure, -1 unreachable, -2 shutting
        /// down; the initial -100 is replaced on every path. On success the server's IntResult is
        /// returned as is.
        /// </summary>
        public IntResult GetJobSrvLicMandLimit()
        {
            IntResult res = new IntResult();
            res.Result = -100;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                res.Result = 0;
                res.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return res;
            }

            if (!IsAlive)
            {
                res.Result = -1;
                res.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return res;
            }

            if (IsShutDown)
            {
                res.Result = -2;
                res.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return res;
            }

            IntResult ret = _uas.GetJobSrvLicMandLimit();
            // Uses the static Disconnect, which leaves the _uas field pointing at the disposed
            // channel until the next call replaces it.
            Disconnect(_uas);
            return ret;
        }

        /// <summary>
        /// Überprüft ob ein Mandant noch jobs senden darf (Wenn er im LimitMode ist);
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <returns></returns>
        public BoolResult CanMandantSendJobs(int nMandNr, int nKanzlei)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            BoolResult res = _uas.CanMandantSendJobs(nMandNr, nKanzlei);
            // Static Disconnect again, so _uas is not cleared here.
            Disconnect(_uas);
            return res;
        }

        /// <summary>
        /// Fügt einen Datei-Worker hinzu. XPS-Dateien werden danach übergeben ansonsten erfolgt eine Konvertierung
        /// </summary>
        /// <param name="sPageId">die PageId</param>
        /// <param name="fi">Die Datei</param>
        /// <param name="sFullFilename">FullFilename auf dem Client, wird für sortieren der Page innerhalb der Akte benötigt </param>
        /// <returns></returns>
        public BoolResult AddFileItem(string sPageId, DOK_ART dokArt, FileInfo fi, string sFullFilename, string sErsteller)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            //Erst ab einer bestimmten Grösse wird chunked übertragen.
            long maxByteArray = 20971520;
            // The comparison is strict, so a file of exactly 20971520 bytes is sent in chunks, as
            // 10 pieces.
            if (fi.Length < maxByteArray)
            {
                // Reads the whole file into memory for the single call.
                ret = _uas.AddFileItemEx(sPageId, dokArt, File.ReadAllBytes(fi.FullName), sFullFilename, sErsteller);
            }
            else
            {
                //Pakete a 2 MB
                int sizeChunk = 2097152;
                byte[] buffer = new byte[sizeChunk];
                // The hash computed from the file identifies the upload on the server; the
                // returned handle ties the pieces together.
                var chunk = _uas.BeginChunk(CHelpers.ComputeHash(fi.FullName));
                try
                {
                    using (FileStream fs = new FileStream(fi.FullName, FileMode.Open))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            int size = 0;
                            // Each read fills at most 2097152 bytes. For example, a 45 MiB file
                            // gives 22 full pieces and one of 1 MiB, so TransferChunk is called 23
                            // times.
                            while ((size = fs.Read(buffer, 0, sizeChunk)) > 0)
                            {
                                // Copying to an array of exactly the read size keeps the last
                                // piece from carrying stale bytes from the reused buffer.
                                byte[] block = new byte[size];
                                Buffer.BlockCopy(buffer, 0, block, 0, size);
                                _uas.TransferChunk(chunk, block);
                                block = null;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed read or transfer returns before AddChunkFileItem, so the server
                    // never assembles a partial file.
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Fehler bei der Übertragung : {0}", e.Message));
                    return ret;
                }

                //Die Datei wird nun komplett erstellt. Das übertragen im chunck-mode. auf der Serverseite wird die datei erzeugt.
                ret = _uas.AddChunkFileItem(sPageId, dokArt, chunk, sFullFilename, sErsteller);
            }
            // Not reached on the transfer-error return above.
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Standard wrapper: creation, alive and shutdown checks, then the fix flag is forwarded.
        /// </summary>
        public BoolResult SetDocFixFlag(string sDocId, bool bFixState)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.SetDocFixFlag(sDocId, bFixState);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Standard wrapper forwarding instance id, folder id and message to the server.
        /// </summary>
        public BoolResult SetErrorAndAddInfo(string sInstanzId, string sFolderId, string sMessage)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.SetErrorAndAddInfo(sInstanzId, sFolderId, sMessage);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Standard wrapper; the folder id and module are passed through unchanged.
        /// </summary>
        public BoolResult Delete(string sFolderID, UniarchModul modul)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.Delete(sFolderID, modul);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Returns null when no client could be created, without a reason, and forwards the
        /// visibility flag, which defaults to true.
        /// </summary>
        public CWFItemManager GetWFItemManagerByModul(WF_MODUL modul, bool IgnoreGuiVisibility = true)
        {
            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (_uas == null) return null;

            // Calls the Ext variant of the service operation.
            CWFItemManager ret = _uas.GetWFItemManagerByModulExt(modul, IgnoreGuiVisibility);

            Disconnect();

            return ret;
        }
        #endregion

        /// <summary>
        /// Errors are reported on an empty JobInstanceInfos object; on success the server's
        /// collection replaces it.
        /// </summary>
        public UAServiceLib.JobInstanceInfos GetJobInstanceInfos()
        {
            UAServiceLib.JobInstanceInfos ret = new UAServiceLib.JobInstanceInfos();

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.GetJobInstanceInfos();
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Same pattern for a single job id; failures come back as an empty JobInstanceInfo with
        /// Error set.
        /// </summary>
        public UAServiceLib.JobInstanceInfo GetJobInstanceInfo(string sJobId)
        {
            UAServiceLib.JobInstanceInfo ret = new UAServiceLib.JobInstanceInfo();

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.GetJobInstanceInfo(sJobId);
            Disconnect();

            return ret;
        }

        /// <summary>
        /// Returns all job instances the server associates with the folder id.
        /// </summary>
        public UAServiceLib.JobInstanceInfos GetJobInstanceInfoByFolderID(string sFolderId)
        {
            UAServiceLib.JobInstanceInfos ret = new UAServiceLib.JobInstanceInfos();

            string sInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            if (!IsAlive)
            {
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }

            if (IsShutDown)
            {
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            ret = _uas.GetJobInstanceInfoByFolderId(sFolderId);

            Disconnect();

            return ret;
        }

        /// <summary>
        /// Finds the server through the archive job table using a freshly initialised connection
        /// context, then asks that server for the archive info. If no server row exists, an empty
        /// result without an error comes back.
        /// </summary>
        public static JSJobArcInfo GetJobArchivInfo(string sJobInstance)
        {
            JSJobArcInfo ret = new JSJobArcInfo();
            CConnectionContext ctx = new CConnectionContext();
            // Init with two nulls prepares BririvanConnectionString for the lookup below.
            ctx.Init(null, null);
            ServerInfo info = null;
            using (OdbcConnection con = new OdbcConnection(ctx.BririvanConnectionString))
            {
                con.Open();
                info = GetServerInfoFromJobInstanceIdArc(sJobInstance, con);
            }
            if (info == null)
            {
                return ret;
            }

            string sInfo;
            IServiceUA uas = GetJobServerClient(info, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ((JSJobInfo)ret).Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            try
            {
                uas.UAConnectTest();
            }
            catch (Exception)
            {
                ((JSJobInfo)ret).Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            try
            {
                if (uas.IsShuttingDown())
                {
                    ((JSJobInfo)ret).Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                    return ret;
                }
            }
            catch (Exception)
            {
                ((JSJobInfo)ret).Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Runs only after the connection and shutdown checks passed; the channel is
            // disconnected right after.
            ret = uas.GetJobArchivInfo(sJobInstance);
            Disconnect(uas);
            return ret;
        }

        /// <summary>
        /// Looks up the job's server in the active jobs table. It fails with a NO_JOB_WITH_ID
        /// message when none is found, and otherwise forwards to AbortJobInstanceExt with the user
        /// abbreviation.
        /// </summary>
        public static BoolResult AbortJobInstance(string sJobInstance, string sKuerzel)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            CConnectionContext ctx = new CConnectionContext();
            ctx.Init(null, null);
            ServerInfo info = null;
            using (OdbcConnection con = new OdbcConnection(ctx.BririvanConnectionString))
            {
                con.Open();
                info = GetServerInfoFromJobInstanceId(sJobInstance, con);
            }
            if (info == null)
            {
                ret.Result = false;
                // The message combines the public prefix, the job id and a fixed suffix.
                ret.Error = new CManageError(UAWCF.NO_JOB_WITH_ID + " " + sJobInstance + " ist am laufen.");
                return ret;
            }

            string sInfo;
            IServiceUA uas = GetJobServerClient(info, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            try
            {
                uas.UAConnectTest();
            }
            catch (Exception)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            try
            {
                if (uas.IsShuttingDown())
                {
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                    return ret;
                }
            }
            catch (Exception)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Uses the Ext operation, which returns a BoolResult instead of a plain bool.
            ret = uas.AbortJobInstanceExt(sJobInstance, sKuerzel);
            Disconnect(uas);

            return ret;
        }

        /// <summary>
        /// Gets a value indicating whether the job instance canceld.
        /// </summary>
        /// <param name="sJobInstanceId">The s job instance id.</param>
        /// <returns>
        /// 	<c>true</c> if [is job instance canceld] [the specified s job instance id]; otherwise, <c>false</c>.
        /// </returns>
        public static BoolResult IsJobInstanceCanceld(string sJobInstance)
        {
            BoolResult ret = new BoolResult();
            ret.Result = false;

            CConnectionContext ctx = new CConnectionContext();
            ctx.Init(null, null);
            ServerInfo info = null;
            using (OdbcConnection con = new OdbcConnection(ctx.BririvanConnectionString))
            {
                con.Open();
                info = GetServerInfoFromJobInstanceId(sJobInstance, con);
            }

            string sInfo;
            IServiceUA uas = GetJobServerClient(info, out sInfo);

            if (!string.IsNullOrWhiteSpace(sInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sInfo);
                return ret;
            }

            try
            {
                uas.UAConnectTest();
            }
            catch (Exception)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Fehler beim Zugriff auf den JobServer"));
                return ret;
            }
            try
            {
                if (uas.IsShuttingDown())
                {
                    ret.Result = false;
                    ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                    return ret;
                }
            }
            catch (Exception)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Der JobServer wird zur Zeit heruntergefahren"));
                return ret;
            }

            // Exceptions from this call are not caught, and Disconnect is skipped when it throws.
            ret.Result = uas.IsJobInstanceCanceld(sJobInstance);
            Disconnect(uas);

            return ret;
        }
        /// <summary>
        /// Releases nothing; channels are closed by each call, and the static factory is left as
        /// is.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Starts from success. The shutting-down case is reported with the same access-error text
        /// as an unreachable server. The sInfo parameter is forwarded to the service, and the
        /// connection problem text lives in sConnectioInfo instead.
        /// </summary>
        public BoolResult BuildFolderContainer(JobData jobby, string sFolderName, string sInfo)
        {

            BoolResult ret = new BoolResult(true, "");

            string sConnectioInfo;
            _uas = GetJobServerClient(_jobServerInfo, out sConnectioInfo);

            if (!string.IsNullOrWhiteSpace(sConnectioInfo))
            {
                ret.Result = false;
                ret.Error = new CManageError("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + sConnectioInfo);
            }
            else if (!IsAlive)
            {
                ret.Result = false;
                ret.Error = new CManageError("Fehler beim Zugriff auf den JobServer");
            }
            else
            {
                // Only this branch returns early; the other failures fall through to the final
                // return with the error already set.
                if (IsShutDown)
                {

                    ret.Result = false;
                    ret.Error = new CManageError("Fehler beim Zugriff auf den JobServer");
                    return ret;
                }
                // The server's result replaces the prepared success object.
                ret = _uas.BuildFolderContainer(jobby, sFolderName, sInfo);
                Disconnect();
            }
            return ret;
        }
    }
}
