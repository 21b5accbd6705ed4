/*
 * Creates and uses WCF client proxies for a remote approval service. The static GetApproveService
 * checks the server's database heartbeat, builds a WSHttpBinding channel (plain or
 * message-secured), and probes it with IsAlive and a version comparison before handing it out.
 * Each instance method gets a proxy, probes it with IsAlive or uses its first call as the probe,
 * and forwards one request. The requests cover index data, field definitions, invited jobs,
 * document access, history entries, aliases, workflow lists, and group or Mandant workflow rights.
 * Each method then calls Disconnect in a finally block. Service and transport failures are not
 * passed on as exceptions; they become empty arrays, null, negative counts, or
 * BoolResult/StringResult values carrying an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;

using UAManagement;
using Dralalio.Context;
using system = System;
using UAManagement.Helpers;
using UAManagement.FENSAREX;
using System.ServiceModel;
using System.ServiceModel.Security.Tokens;
using System.Xml.Serialization;
using Dralalio.ApproveService;
using System.ServiceModel.Channels;
using UAManagement.Logging;
using UAManagement.Server;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        #region static
        /// <summary>
        /// Builds a proxy only when the server record carries no error and CheckLastResponse
        /// accepts its heartbeat; otherwise it returns null. A non-null result has already answered
        /// IsAlive and GetInternalVersion. sError is set only for version problems. A stale
        /// heartbeat or a failed liveness probe returns null with sError still empty, so a caller
        /// that tests only the message can receive a null proxy.
        /// </summary>
        public static Dralalio.ApproveService.IApproveService GetApproveService(ServerInfo servInfo,out string sError)
        {
            // Cleared first because every exit leaves it either empty or holding a version
            // message.
            sError = "";
            if (servInfo == null || servInfo.Error != null)
                return null;

            WSHttpBinding binding = new WSHttpBinding();
            // Consults the database heartbeat before any network traffic; a server silent for more
            // than ten minutes yields null without a channel being built. Database exceptions from
            // this check are not caught in this method and reach the caller.
            if (!CheckLastResponse(servInfo))
                return null;

            ChannelFactory<IApproveService> channelFactory = null;
            
            EndpointAddress endPointAddress = null;

            if(servInfo.Error == null)
            {
                // Without SECURITY the endpoint uses plain HTTP with no message security. With it,
                // message-level security is used, with a user-name credential and the service
                // identified by a DNS identity.
                if (!servInfo.SECURITY)
                {
                    endPointAddress = new EndpointAddress(new Uri("http://" + servInfo.HOST + ":" + servInfo.PORT.ToString() + "/ApproveService/approve"));

                    // The type Mono.Runtime resolves only when running on Mono, so MTOM encoding
                    // is used on .NET and text encoding on Mono. Client and service must agree on
                    // the encoding for messages to be read.
                    binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                    binding.Security.Mode = SecurityMode.None;

                    // 2147483647 is Int32.MaxValue, so the received message size is effectively
                    // unlimited. The reader quotas of 150,000,000 cap array length, bytes per
                    // read, name-table characters and string length, letting large payloads pass
                    // in one message.
                    binding.MaxReceivedMessageSize = 2147483647;
                    binding.ReaderQuotas.MaxArrayLength = 150000000;
                    binding.ReaderQuotas.MaxBytesPerRead = 150000000;
                    binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
                    binding.ReaderQuotas.MaxStringContentLength = 150000000;
                    binding.MaxBufferPoolSize = 150000000;

                    channelFactory = new ChannelFactory<IApproveService>(binding, endPointAddress);

                }
                else
                {
                    // In message security WCF compares this DNS identity, taken from
                    // FINGERABDRUCK, with the identity in the service certificate and refuses the
                    // service if they differ.
                    endPointAddress = new EndpointAddress(new Uri("http://" + servInfo.HOST + ":" + servInfo.PORT + "/ApproveService/approve"),
                    EndpointIdentity.CreateDnsIdentity(servInfo.FINGERABDRUCK));

                    // Message mode signs and encrypts each SOAP message. A UserName client
                    // credential in this mode requires the service to present a certificate, which
                    // the validation settings below govern.
                    binding.Security.Mode = SecurityMode.Message;
                    binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                    binding.MaxReceivedMessageSize = 2147483647;
                    binding.ReaderQuotas.MaxArrayLength = 150000000;
                    binding.ReaderQuotas.MaxBytesPerRead = 150000000;
                    binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
                    binding.ReaderQuotas.MaxStringContentLength = 150000000;

                    channelFactory = new ChannelFactory<IApproveService>(binding, endPointAddress);
                    // A ValidateClientWithChainTrust value of exactly 1 validates the service
                    // certificate by chain trust, with revocation checking turned off. Any other
                    // value sets the validation mode to None.
                    if (servInfo.ValidateClientWithChainTrust == 1)
                    {
                        channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
                        channelFactory.Credentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
                    }
                    else
                    {
                        channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
                    }

                    // These credentials are attached to every secured message and must match an
                    // account the service accepts.
                    channelFactory.Credentials.UserName.UserName = "<SERVICE_USER>";
                    channelFactory.Credentials.UserName.Password = "<SERVICE_PASSWORD>";
                }
            }
            else
            {
                binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                binding.Security.Mode = SecurityMode.None;

                channelFactory = new ChannelFactory<IApproveService>(binding, endPointAddress);
            }
      
 
            // CreateChannel does not contact the server; the first network round trip happens at
            // the IsAlive call below.
            IApproveService approveService = channelFactory.CreateChannel();


            try
            {

                // Prints the client's expected workflow-server version to the console each time a
                // proxy is created.
                system.Console.WriteLine(
                          "WorkflowServer Version: {0}",UAManagement.InternalServerVersions.WorkflowServerVersion);

                try
                {
                    // Liveness probe: any exception disconnects the new proxy and returns null,
                    // leaving sError empty.
                    var test = approveService.IsAlive();
                }
                catch(Exception ex)
                {
                    Disconnect(approveService);
                    return null;
                }

                try
                {
                    // The proxy is rejected when the client's compiled-in version is greater than
                    // the server's, and accepted when they are equal or the server's is newer. For
                    // example, client 7 with server 6 fails, and client 7 with server 8 passes.
                    var serverVersion = approveService.GetInternalVersion();

                    if (UAManagement.InternalServerVersions.WorkflowServerVersion > serverVersion)
                    {
                        sError = "Client/Server Versionskonflikt";
                        // The log entry names both versions, so the mismatch can be diagnosed from
                        // the log alone.
                        LogPool.Get(ProductName.Dralalio, "").WriteLogEntry(LogEntryType.Error,
                       string.Format("Client-Version ist größer als die WorkflowServer Version.\n\tClient-Version: {0} - Server-Version: {1}\nBitte überprüfen Sie die Version des installierten WorkflowServers."
                       , UAManagement.InternalServerVersions.WorkflowServerVersion, serverVersion));
                        return null;
                    }
                }
                catch(Exception ex)
                {
                    // A server that cannot answer GetInternalVersion is treated as a version
                    // conflict too, with the same user-facing message as an explicit mismatch.
                    sError = "Client/Server Versionskonflikt";
                    LogPool.Get(ProductName.Dralalio, "").WriteLogEntry(LogEntryType.Error,
                       string.Format("Bitte überprüfen Sie die Version des installierten WorkflowServers.\nInternalVersion: {0}",
                       UAManagement.InternalServerVersions.WorkflowServerVersion));

                    return null;
                }
                

            }
            catch (Exception ex)
            {
                // Catches what the inner handlers do not, such as a failing console write or a
                // failure of the logging inside the inner catch, and reports a generic
                // check-the-server-version message.
                sError = "Bitte überprüfen Sie die Version des installierten WorkflowServers";
                LogPool.Get(ProductName.Dralalio, "").WriteLogEntry(LogEntryType.Error,
                       string.Format("Bitte überprüfen Sie die Version des installierten WorkflowServers."));
                return null;
            }

            // Reached only after both probes succeeded; the open proxy passes to the caller, and
            // in this class every caller releases it through Disconnect.
            return approveService;

        }

        /// <summary>
        /// Reloads the server record by ID and measures its heartbeat against database time rather
        /// than the local clock. It returns false when LAST_RESPONSE is null, equals the fixed
        /// placeholder below, or lies more than ten minutes before database time. When database
        /// time is unavailable it returns true. Example: LAST_RESPONSE 12:00, database time 12:11;
        /// 12:00 plus 600000 ms is 12:10, earlier than 12:11, so false. At 12:09 it is true. The
        /// reloaded record is assigned only to the local parameter, so the caller's ServerInfo
        /// keeps its values.
        /// </summary>
        private static bool CheckLastResponse(ServerInfo servInfo)
        {
            // A fresh connection context is initialised here to supply the ConnStrUD connection
            // string and the DbType used for the time query.
            CConnectionContext connContext = new CConnectionContext();
            connContext.Init(null, null);

            // The using block closes the ODBC connection even when the lookup throws; the
            // exception itself still propagates.
            using (System.Data.Odbc.OdbcConnection conn =
             new System.Data.Odbc.OdbcConnection(connContext.ConnStrUD))
            {
                conn.Open();
                servInfo = UAManagement.Server.Server.GetById(servInfo.ID,
                    conn);

                var date = CDbFunctions.GetDBTime(connContext.DbType, conn);
                // A stored LAST_RESPONSE equal to this fixed value is handled like a missing one,
                // so the server counts as not responding.
                var dbDate = new DateTime(1900, 1, 1);
                if (date.HasValue)
                {
                    // 60000 * 10 ms is ten minutes. The conditions short-circuit left to right, so
                    // .Value is read only after LAST_RESPONSE has been found non-null.
                    if (servInfo.LAST_RESPONSE == null ||
                        ((servInfo.LAST_RESPONSE == dbDate) ||
                        (servInfo.LAST_RESPONSE.Value.AddMilliseconds(60000 * 10) < date.Value))
                        ) return false;
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Returns the system context passed to the constructor.
        /// </summary>
        public Dralalio.Context.CSystemContext SysContext
        {
            get { return _sysContext; }
        }

        public WorkflowManager(CSystemContext sysContext)
        {
            this._sysContext = sysContext;
        }

#region public methods
        /// <summary>
        /// Fetches index-field data for one document. Every failure gives an empty array rather
        /// than null: a version message in sError, a failed probe, or a thrown call. A null proxy
        /// with empty sError makes the IsAlive call throw NullReferenceException, which the inner
        /// catch also turns into an empty array.
        /// </summary>
        public Dralalio.ApproveService.WFIndexInfo[] GetIndexFieldDataByHeftId(int nMandNr, int nKanzlei, int nBetriebNr, 
            string sDocUID, string sKennung)
        {

            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    return new WFIndexInfo[0];
                }

                try
                {
                    var test = approveService.IsAlive();
                }
                catch(Exception ex)
                {
                    return new WFIndexInfo[0];
                }

                var ret = approveService.GetIndexFieldDataByHeftId(nMandNr, nKanzlei, nBetriebNr,
                    sDocUID, sKennung);

                Disconnect(approveService);

                return ret;

            }
            catch (Exception ex)
            {
                return new WFIndexInfo[0];

            }
            finally
            {
                // A finally block runs on every exit from the try, including the early returns, so
                // Disconnect is reached on each path.
                Disconnect(approveService);
            }
        }

        /// <summary>
        /// Returns the main-mask field definitions from WFD_GetRechnungsErfassungMainMaskFields.
        /// reFields starts as an empty array, so every early return, whether from a failed probe, a
        /// thrown call or a null proxy, still yields an empty array.
        /// </summary>
        public Dralalio.ApproveService.WFD_FieldInfo[] GetRechnungsErfassungMainFields()
        {
           Dralalio.ApproveService.WFD_FieldInfo[] reFields = new Dralalio.ApproveService.WFD_FieldInfo[0];

            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                // No error text is checked here; if the proxy is null, the IsAlive call throws and
                // the inner catch returns the empty array.
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch(Exception ex)
                {
                    return reFields;
                }

                reFields = approveService.WFD_GetRechnungsErfassungMainMaskFields();

                Disconnect(approveService);

            }
            catch (Exception ex)
            {

                return reFields;

            }
            finally
            {
                Disconnect(approveService);
            }

            return reFields;

        }

        /// <summary>
        /// Same flow as the main-mask method but fetches the split-mask definitions. An empty
        /// result can mean either no fields or a failure, and the two cannot be told apart.
        /// </summary>
        public Dralalio.ApproveService.WFD_FieldInfo[] GetRechnungsErfassungSplitFields()
        {
            Dralalio.ApproveService.WFD_FieldInfo[] reFields = new Dralalio.ApproveService.WFD_FieldInfo[0];

            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    return reFields;
                }

                reFields = approveService.WFD_GetRechnungsErfassungSplitMaskFields();

                Disconnect(approveService);

            }
            catch (Exception ex)
            {

                return reFields;

            }
            finally
            {
                Disconnect(approveService);
            }

            return reFields;

        }

        /// <summary>
        /// Copies the server's answer for top, sKuerzel and nModul into a list and returns it as an
        /// array. AddRange throws on a null server answer, and the outer catch then returns the
        /// still-empty list as an array.
        /// </summary>
        public Dralalio.ApproveService.CJobInfo[] GetInvitedJobRange(int top,string sKuerzel,int nModul)
        {
            List<Dralalio.ApproveService.CJobInfo> res = new List<Dralalio.ApproveService.CJobInfo>();

            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    return res.ToArray();
                }

                res.AddRange(approveService.GetInvitedJobRange(top,sKuerzel,nModul));

                Disconnect(approveService);

            }
            catch(Exception ex)
            {
                return res.ToArray();
            }
            finally
            {
                Disconnect(approveService);
            }

            return res.ToArray();

        }

        /// <summary>
        /// The return value encodes the outcome. It is -1 when the IsAlive probe fails, including
        /// when the proxy is null, and -2 when obtaining the proxy or the count call throws.
        /// Otherwise it is the server's count, so negative values are error codes, not counts.
        /// </summary>
        public int GetInvitedJobCount(string sKuerzel, int nModul)
        {
            int ret = 0;

            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    return -1;
                }

                ret = approveService.GetInvitedJobCount(sKuerzel, nModul);

                Disconnect(approveService);

            }
            catch (Exception ex)
            {
                ret = -2;
            }
            finally
            {
                Disconnect(approveService);
            }

            return ret;
        }

        /// <summary>
        /// Asks the server whether sKuerzel may access sDocId, forwarding both check flags. A
        /// version message becomes a false result with that message, and an unreachable service
        /// gives false with a fixed message. Any other exception gives false with the full
        /// exception text.
        /// </summary>
        public BoolResult GetDocAccessFromDocId(string sKuerzel,string sDocId,bool bCheck4SendedOrAdmin = false, bool bCheck4SendedAnfragen = false)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {

                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }

                try
                {
                    var test = approveService.IsAlive();
                }
                catch(Exception ex)
                {
                    return new BoolResult(false, "WorkflowService nicht erreichbar.");
                }

                bool bRet = false;

                bRet = approveService.GetDocAccessFromDocId(sKuerzel, sDocId, bCheck4SendedOrAdmin, bCheck4SendedAnfragen);

                Disconnect(approveService);

                // The initial true is replaced by the server's answer, so a denied access returns
                // Result false with no error set.
                result.Result = bRet;

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler : " + ex.ToString());

            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }


        /// <summary>
        /// The argument checks run before the try, so a null user context or blank instance id
        /// throws ArgumentNullException to the caller instead of returning an error result. The
        /// entry is recorded under the user's StrKuerzel, and the server's StringResult replaces
        /// the local one.
        /// </summary>
        public StringResult AddHistoryEntry(string sWFInstanceId, CUserContext usrContext, string sText)
        {
            if (usrContext == null)
                throw new ArgumentNullException("UserContext darf nicht null sein.");
            if (string.IsNullOrWhiteSpace(sWFInstanceId))
                throw new ArgumentNullException("WorkflowInstanzId darf nicht null oder leer sein.");

            Dralalio.ApproveService.IApproveService approveService = null;
            StringResult result = new StringResult(null,"");
            try
            {

                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    // Only Error is filled; the rest of the StringResult stays as constructed.
                    result.Error = new CManageError(sError);
                    return result;
                }

                try
                {
                    var test = approveService.IsAlive();
                }
                catch(Exception ex)
                {
                    result.Error = new CManageError("WorkflowServer steht nicht zur Verfügung");
                }

                result = approveService.AddHistoryEntry(sWFInstanceId, usrContext.Data.StrKuerzel,sText);

                Disconnect(approveService);

            }
            catch(Exception ex)
            {
                // Any exception replaces the error with a fixed message naming the action; the
                // exception details are not kept.
                result.Error = new CManageError("Fehler beim Verarbeiten der Aktion: AddHistoryEntry");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Returns the server's UAMember for the submitter and workflow instance, or null on any
        /// failure. The probe failure is wrapped and rethrown only so that the outer catch handles
        /// it, and that catch discards it and returns null.
        /// </summary>
        public Dralalio.ApproveService.UAMember GetAlias(string sSubmitter, string sWFInstanceID)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            Dralalio.ApproveService.UAMember uaUser = null;

            try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zu Verfügung.",ex);
                }

                uaUser = approveService.GetAlias(sSubmitter, sWFInstanceID);
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }

            return uaUser;
        }

        /// <summary>
        /// Converts the service's CWFInfo to the local CWFInfo, copying Name, the three Contains
        /// flags, WF_ID, XAMLName and WFTYPE. It returns null both when the server finds no
        /// workflow for the id and on any failure, so null does not separate not-found from
        /// unreachable.
        /// </summary>
        public CWFInfo GetWorkflowFromInstanceId(string sInstanceID)
        {

            Dralalio.ApproveService.IApproveService approveService = null;
            Dralalio.ApproveService.CWFInfo wf;
            try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                wf = approveService.GetWorkflowFromInstanceId(sInstanceID);

                if (wf != null)
                {
                    // Returning from inside the try still runs the finally block, so the proxy is
                    // disconnected after the copy is built.
                    return new CWFInfo() {
                    
                        Name=wf.Name,
ContainsUnides =wf.ContainsUnides ,
ContainsUnicapture =wf.ContainsUnicapture ,
ContainsREB =wf.ContainsREB ,
WF_ID =wf.WF_ID,
XAMLName = wf.XAMLName,
WFTYPE = wf.WFTYPE
                    
                    };

                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                Disconnect(approveService);
            }

            return null;
        }

        /// <summary>
        /// Grants sGroupName rights on one workflow. sError is not inspected here: a null proxy
        /// makes the IsAlive call throw, and every failure becomes a false result with an empty
        /// message. On success the server's BoolResult is returned unchanged.
        /// </summary>
        public BoolResult CreateGroupRightsForWorkflow(string sWorkflowName, string sGroupName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.CreateGroupRightsForWorkflow(sWorkflowName,sGroupName);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }

            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Grants rights on one workflow to the Mandant given by the four numbers. A version
        /// message from proxy creation comes back as a false result carrying that text, and other
        /// failures give false with an empty message.
        /// </summary>
        public BoolResult CreateMandantRightsForWorkflow(string sWorkflowName, int nMandNr,int nKanzlei,int nFiBu,int nBetriebNr)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.CreateMandantRightsForWorkflow(sWorkflowName, nMandNr,nKanzlei,nFiBu,nBetriebNr);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Batch form: the whole name array goes to the server in one call, so any partial success
        /// is visible only through the server's BoolResult.
        /// </summary>
        public BoolResult CreateGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.CreateGroupRightsForWorkflows(sWorkflowName, sGroupName);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Batch grant of Mandant rights for several workflows in one request, with the same error
        /// mapping as the single-workflow form.
        /// </summary>
        public BoolResult CreateMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.CreateMandantRightsForWorkflows(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Removes group rights for several workflows in one request. A version message is returned
        /// as the error, and any other failure gives false with empty text.
        /// </summary>
        public BoolResult DeleteGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.DeleteGroupRightsForWorkflows(sWorkflowName, sGroupName);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Removes Mandant rights, keyed by the four numbers, for several workflows in one request.
        /// </summary>
        public BoolResult DeleteMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.DeleteMandantRightsForWorkflows(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Removes one workflow's group rights. Unlike CreateGroupRightsForWorkflow, this method
        /// returns the sError message as a false result when proxy creation reports one.
        /// </summary>
        public BoolResult DeleteGroupRightsForWorkflow(string sWorkflowName, string sGroupName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = approveService.DeleteGroupRightsForWorkflow(sWorkflowName, sGroupName);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// Removes one workflow's Mandant rights, with the same error mapping as the other removal
        /// methods.
        /// </summary>
        public BoolResult DeleteMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            BoolResult result = new BoolResult(true, null);
            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                {
                    result.Result = false;
                    result.Error = new CManageError(sError);
                    return result;
                }
                try
                {
                    var test = approveService.IsAlive();
                }
                catch(Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.",ex);
                }
                

                result = approveService.DeleteMandantRightsForWorkflow(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, "");
            }
            finally
            {
                Disconnect(approveService);
            }

            return result;
        }

        /// <summary>
        /// The server's array is returned directly from inside the try, and Disconnect in finally
        /// runs after it has arrived. Any failure gives an empty array, while a null answer from
        /// the server passes through as null.
        /// </summary>
        public GRP_WFInfo[] GetWorkflowRightsByGroup(string sGroupName)
        {
        	  Dralalio.ApproveService.IApproveService approveService = null;
             try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                return approveService.GetWorkflowRightsByGroup(sGroupName);
            }
            catch (Exception ex)
            {
                return new GRP_WFInfo[0];
            }
            finally
            {
                Disconnect(approveService);
            }


        }

        /// <summary>
        /// Same as the group lookup but for the Mandant given by the four numbers. It returns an
        /// empty array on failure and passes a null server answer through.
        /// </summary>
        public Mand_WFInfo[] GetWorkflowRightsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
        	  Dralalio.ApproveService.IApproveService approveService = null;
             try
            {
                approveService = GetApproveService();

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                return approveService.GetWorkflowRightsByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr);
            }
            catch (Exception ex)
            {
                return new Mand_WFInfo[0];
            }
            finally
            {
                Disconnect(approveService);
            }


        }

        /// <summary>
        /// Lists the workflows reachable through sKuerzel's groups and converts each one to the
        /// local CWFInfo. The fetch itself serves as the availability check, with no separate
        /// IsAlive call. Unless bIgnoreFlags is true, inactive and system workflows are dropped.
        /// For example, with three workflows of which one is Inactiv and one is SystemWorkflow, one
        /// is returned; with bIgnoreFlags, all three are returned.
        /// </summary>
        public CWFInfo[] GetAllWorkflowsByUserGroups(string sKuerzel,bool bIgnoreFlags = false)
        {
            List<CWFInfo> rWfs = new List<CWFInfo>();
            ApproveService.IApproveService approveService = null;

            List<ArchivUser> rUsers = new List<ArchivUser>();

            try
            {
                approveService = GetApproveService();

                var wfInfo = new List<ApproveService.CWFInfo>();
                try
                {
                    // A null proxy or a null server answer (AddRange throws on null) is wrapped
                    // and rethrown, and the outer catch then returns an empty array.
                    wfInfo.AddRange(approveService.GetAllWorkflowsByUserGroups(sKuerzel));
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                foreach (var wf in wfInfo)
                {
                    if (!bIgnoreFlags)
                    {
                        // A workflow is kept only when both Inactiv and SystemWorkflow are false.
                        if(!wf.Inactiv && !wf.SystemWorkflow)
                            rWfs.Add(new CWFInfo()
                            {
                                Name = wf.Name,
                                ContainsUnides = wf.ContainsUnides,
                                ContainsUnicapture = wf.ContainsUnicapture,
                                ContainsREB = wf.ContainsREB,
                                WF_ID = wf.WF_ID,
                                XAMLName = wf.XAMLName,
                                ContainsExternUser = wf.ContainsExternUser,
                                WFTYPE = wf.WFTYPE
                            });
                    }
                    else
                        rWfs.Add(new CWFInfo()
                        {
                            Name = wf.Name,
                            ContainsUnides = wf.ContainsUnides,
                            ContainsUnicapture = wf.ContainsUnicapture,
                            ContainsREB = wf.ContainsREB,
                            WF_ID = wf.WF_ID,
                            XAMLName = wf.XAMLName,
                            ContainsExternUser = wf.ContainsExternUser,
                            WFTYPE = wf.WFTYPE
                        });
                }

            }
            catch (Exception ex)
            {
                // Returns whatever was converted before the failure; because the fetch precedes
                // the loop, a failed fetch gives an empty array.
                return rWfs.ToArray();
            }
            finally
            {
                 Disconnect(approveService);
            }

            return rWfs.ToArray();
        }

       /// <summary>
       /// Same conversion and filtering as the group-based listing, but the workflows come from the
       /// Mandant given by the four numbers.
       /// </summary>
       public CWFInfo[] GetAllWorkflowsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, bool bIgnoreFlags = false)
       {
            List<CWFInfo> rWfs = new List<CWFInfo>();
            ApproveService.IApproveService approveService = null;

            List<ArchivUser> rUsers = new List<ArchivUser>();

            try
            {
                approveService = GetApproveService();

                var wfInfo = new List<ApproveService.CWFInfo>();
                try
                {
                    wfInfo.AddRange(approveService.GetAllWorkflowsByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr));
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                foreach (var wf in wfInfo)
                {
                    if (!bIgnoreFlags)
                    {
                        if (!wf.Inactiv && !wf.SystemWorkflow)
                            rWfs.Add(new CWFInfo()
                            {
                                Name = wf.Name,
                                ContainsUnides = wf.ContainsUnides,
                                ContainsUnicapture = wf.ContainsUnicapture,
                                ContainsREB = wf.ContainsREB,
                                WF_ID = wf.WF_ID,
                                XAMLName = wf.XAMLName,
                                ContainsExternUser = wf.ContainsExternUser,
                                WFTYPE=wf.WFTYPE
                            });
                    }
                    else
                        rWfs.Add(new CWFInfo()
                        {
                            Name = wf.Name,
                            ContainsUnides = wf.ContainsUnides,
                            ContainsUnicapture = wf.ContainsUnicapture,
                            ContainsREB = wf.ContainsREB,
                            WF_ID = wf.WF_ID,
                            XAMLName = wf.XAMLName,
                            ContainsExternUser = wf.ContainsExternUser,
                            WFTYPE = wf.WFTYPE
                        });
                }

            }
            catch (Exception ex)
            {
                return rWfs.ToArray();
            }
            finally
            {
                Disconnect(approveService);
            }

            return rWfs.ToArray();
       }

        /// <summary>
        /// Looks up standard workflows by group and name. Unlike the two listings above, a version
        /// message returns an empty array early, and a separate IsAlive probe runs before the
        /// fetch. Each entry copies Name, the three Contains flags, WF_ID, XAMLName and
        /// ContainsExternUser.
        /// </summary>
        public CWFInfo[] GetStdWorkflowByGroupAndName(string sKuerzel,string sWF_Name, bool bIgnoreFlags = false)
        {
            List<CWFInfo> rWfs = new List<CWFInfo>();
            Dralalio.ApproveService.IApproveService approveService = null;

            List<ArchivUser> rUsers = new List<ArchivUser>();

            try
            {
                string sError;
                approveService = GetApproveService(out sError);
                if (!string.IsNullOrWhiteSpace(sError))
                    return rWfs.ToArray(); ;

                try
                {
                    var test = approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new system.Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                var wfInfo = new List<ApproveService.CWFInfo>();
                // AddRange throws on a null server answer, and the outer catch then returns the
                // empty array.
                wfInfo.AddRange(approveService.GetStdWorkflowByGroupAndName(sKuerzel, sWF_Name));

                foreach (var wf in wfInfo)
                {
                    if (!bIgnoreFlags)
                    {
                        // Without bIgnoreFlags, an entry is kept only if it is neither Inactiv nor
                        // SystemWorkflow; with it, every entry is converted.
                        if (!wf.Inactiv && !wf.SystemWorkflow)
                            rWfs.Add(new CWFInfo()
                            {
                                Name = wf.Name,
                                ContainsUnides = wf.ContainsUnides,
                                ContainsUnicapture = wf.ContainsUnicapture,
                                ContainsREB = wf.ContainsREB,
                                WF_ID = wf.WF_ID,
                                XAMLName = wf.XAMLName,
                                ContainsExternUser = wf.ContainsExternUser
                            });
                    }
                    else
                        rWfs.Add(new CWFInfo()
                        {
                            Name = wf.Name,
                            ContainsUnides = wf.ContainsUnides,
                            ContainsUnicapture = wf.ContainsUnicapture,
                            ContainsREB = wf.ContainsREB,
                            WF_ID = wf.WF_ID,
                            XAMLName = wf.XAMLName,
                            ContainsExternUser = wf.ContainsExternUser
                        });
                }

            }
            catch (Exception ex)
            {
                return rWfs.ToArray();
            }
            finally
            {
                // Runs on every exit from the try, including the early return on a version
                // message, so the proxy is released in each case.
                Disconnect(approveService);
            }

            return rWfs.ToArray();
        }
#endregion

    }


}
