using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text.RegularExpressions;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UACommonUD;
using Dralalio.UABaseWF.Base;
using common_cs.Certificate;
using System.Security.Cryptography.X509Certificates;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using Dralalio.UACommonUD;
using common_cs.WFJobManagment;
using System.Security.Cryptography;
using Dralalio.UACommonUD.Database;
using UAManagement.Server;
using UAManagement;
using Dralalio.Context;
using Dralalio;
using UAManagement.Helpers;
using System.Data.Odbc;
using Dralalio.Interfaces.DB;

namespace UAServiceLib
{
    public class UAServiceHost : ServiceHost
    {
        private Type _ServiceType;
        /// <summary>
        /// Because ApplyConfiguration runs inside the base constructor, this is still null there,
        /// and InitServerInfo creates its own context; the constructor later overwrites it with the
        /// caller's context.
        /// </summary>
        private CSystemContext _sysContext = null;
        /// <summary>
        /// Server record that drives host, port, security and certificate choice; set by
        /// InitServerInfo and read by every binding and address method.
        /// </summary>
        private ServerInfo servInfo;

        public ServerInfo ServerInfos { get { return servInfo; } }

        /// <summary>
        /// Field initializers run before the base constructor, so the path is ready before
        /// ApplyConfiguration. Dots in the short date become underscores, so a dotted date pattern
        /// like dd.MM.yyyy yields Service dd_MM_yyyy.log, one file per day.
        /// </summary>
        String _sLogFileFullname = String.Format("{0}\\Service{1}.log", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO",
                            DateTime.Now.ToString("d").Replace(".", "_"));

        /// <summary>
        /// WCF's ServiceHost constructor calls ApplyConfiguration, so the server lookup and
        /// endpoint setup finish before the assignments below run.
        /// </summary>
        public UAServiceHost(Type serviceType, CSystemContext sysContext, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
            System.Console.WriteLine("UAServiceHost Initialized");
            _sysContext = sysContext;
            _ServiceType = serviceType;
            this.Faulted += new EventHandler(UAServiceHost_Faulted);
            this.UnknownMessageReceived += new EventHandler<UnknownMessageReceivedEventArgs>(UAServiceHost_UnknownMessageReceived);
        }

        /// <summary>
        /// Resolves servInfo in three stages: the ServerId stored in the job server config, else
        /// the single job-server record in the database, else a freshly added default entry.
        /// </summary>
        void InitServerInfo()
        {
            if (_sysContext == null) _sysContext = new CSystemContext(false);
            JobServerConfigManager config = new JobServerConfigManager();
            using (OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                _conn.Open();

                // A configured ServerId is looked up directly; an empty one falls through to
                // searching all server records.
                if (!String.IsNullOrEmpty(config.Data.EndPoint.ServerId))
                {
                    servInfo = UAWCF.GetServerInfo(config.Data.EndPoint.ServerId, _conn);
                    // An unknown or failing ServerId gets a default record created under that same
                    // id, named after this machine.
                    if(servInfo == null || servInfo.Error !=null)
                    {
                        String sName = "JobServer "+Environment.MachineName;
                        if (servInfo == null || servInfo.Error != null)
                        {
                            System.Console.WriteLine(string.Format("Create Default SYS_SERVER Entry : {0}", sName));
                            servInfo = UAManagement.Server.Server.Create(config.Data.EndPoint.ServerId, sName, "",
                                    this.GetHostDefault(), 8001, 1, "", false, _conn);
                            servInfo.USRNAME = "dralalio";
                            Blowfish blowfish = new Blowfish("<blowfish-key>");
                            servInfo.PASSWD = blowfish.Encrypt("<default-password>");
                            servInfo.ValidateClientWithChainTrust = 0;
                            servInfo = UAManagement.Server.Server.SetServerClientCredentials(servInfo.ID, "<default-password>", false, _conn);
                        }
                        // Records the database server's own clock as the last response, marking
                        // this server as alive at startup.
                        DateTime? datumLR = UAManagement.Helpers.CDbFunctions.GetDBTime(this._sysContext.Data.DBContext.DbType, _conn);
                        if (datumLR.HasValue)
                        {
                            Console.ForegroundColor = ConsoleColor.DarkYellow;
                            Console.WriteLine(string.Format("Initial Ping : {0}", datumLR.Value));
                            Console.ForegroundColor = ConsoleColor.Gray;
                            UAManagement.Server.Server.SetLastResponse(config.Data.EndPoint.ServerId, datumLR.Value, _conn);
                        }                       
                    }
                    
                }
                else
                {
                    // !! EndPoint not configured check System Manager for possible ServerInfos entries
                    ServerInfos infs = UAManagement.Server.Server.GetAll(_conn);
                    if(infs.Error == null)
                    {
                        var workers = from c in infs.Result
                                      where c.ART == (int) WCFServerType.WCFJobServer
                                      select c;
                        // Adopts a record only when exactly one job-server entry exists; with zero
                        // or several, servInfo stays null and the fallback below adds a default.
                        if(workers.Count() > 0 && workers.Count() == 1)
                        {
                            servInfo = workers.First();
                            // guess here with the first entry which is a worker type JOB
                            // update jobserverconfig
                            config.Data.EndPoint.ServerId = servInfo.ID;
                            // Persists the adopted id, so the next start takes the direct ServerId
                            // path instead of searching.
                            config.Save();
                            DateTime? datumLR = UAManagement.Helpers.CDbFunctions.GetDBTime(this._sysContext.Data.DBContext.DbType, _conn);
                            if (datumLR.HasValue)
                            {
                                UAManagement.Server.Server.SetLastResponse(config.Data.EndPoint.ServerId, datumLR.Value, _conn);
                            }
                        }
                    }
                }
            }

            // either there is no ServerInfos entry or the required ServerInfos 
            // wasn't found
            if (servInfo == null || servInfo.Error !=null )
            {
                // At this point no usable record exists, either from a failed lookup or from an
                // ambiguous search.
                Console.Write("Keine ServerInfos gefunden, Standardeinstellungen werden hinzugefügt.....");
                OdbcConnection _conn0 = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);                    
                _conn0.Open();
                // The new entry's id is written back to the config so later starts find it
                // directly.
                servInfo = UAWCF.AddServerDefaultEntry(WCFServerType.WCFJobServer, _conn0);                    
                config.Data.EndPoint.ServerId = servInfo.ID;
                config.Save();
                {
                    DateTime? datumLR = UAManagement.Helpers.CDbFunctions.GetDBTime(this._sysContext.Data.DBContext.DbType, _conn0);
                    if (datumLR.HasValue)
                    {
                        UAManagement.Server.Server.SetLastResponse(config.Data.EndPoint.ServerId, datumLR.Value, _conn0);
                    }
                }
                _conn0.Close();
                Console.WriteLine("OK");
            }
        }

        /// <summary>
        /// Returns the first host address whose text contains four dot-separated groups of one to
        /// three digits, which IPv4 addresses match and IPv6 addresses do not. If none matches, it
        /// returns "localhost".
        /// </summary>
        private string GetHostDefault()
        {
            String sDefaultConfiguredIp = "localhost";
            foreach (var ipAddress in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                Match ipMatch = Regex.Match(ipAddress.ToString(), @"[\d]{1,3}\.[\d]{1,3}\.[\d]{1,3}\.[\d]{1,3}");

                if (ipMatch.Success)
                {
                    sDefaultConfiguredIp = ipMatch.Value;
                    break;
                }
            }
            return sDefaultConfiguredIp;
        }

        /// <summary>
        /// Singleton variant: the given instance serves every call, and _ServiceType is taken from
        /// its runtime type.
        /// </summary>
        public UAServiceHost(object singletonInstance, CSystemContext sysContext, params  Uri[] baseAddresses)
            : base(singletonInstance, baseAddresses)
        {
            System.Console.WriteLine("UAServiceHost Initialized");

            _sysContext = sysContext;
            _ServiceType = singletonInstance.GetType();
            this.Faulted += new EventHandler(UAServiceHost_Faulted);
            this.UnknownMessageReceived += new EventHandler<UnknownMessageReceivedEventArgs>(UAServiceHost_UnknownMessageReceived);
            this.Closing += new EventHandler(UAServiceHost_Closing);
        }

        /// <summary>
        /// Variant without base addresses; the endpoint address comes only from servInfo in
        /// ApplyConfiguration.
        /// </summary>
        public UAServiceHost(System.Type serviceType, CSystemContext sysContext)
            : base(serviceType)
        {
            System.Console.WriteLine("UAServiceHost Initialized");

            _sysContext = sysContext;
            _ServiceType = serviceType;
            this.Faulted += new EventHandler(UAServiceHost_Faulted);
            this.UnknownMessageReceived += new EventHandler<UnknownMessageReceivedEventArgs>(UAServiceHost_UnknownMessageReceived);
            this.Closing += new EventHandler(UAServiceHost_Closing);
        }

        void UAServiceHost_Closing(object sender, EventArgs e)
        {
        }

        void UAServiceHost_UnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Appends one framed block to the daily log: timestamp, assembly version, the message, and
        /// the caller's file, line and method plus that caller's own caller.
        /// </summary>
        void Dump(string sMsg)
        {
            StreamWriter oSw = new StreamWriter(_sLogFileFullname, true);
            DateTime oDateTime = DateTime.Now;
            // Frame 1 is the method that called Dump and frame 2 is its caller. File name and line
            // are only filled when debug symbols are available.
            StackFrame rStack1 = new StackFrame(1, true);
            StackFrame rStack2 = new StackFrame(2, true);

            string rDate = oDateTime.ToString("f");
            oSw.WriteLine("---------------------------------------------------------------------------------------");

            oSw.WriteLine(rDate + "\tAssemblyVersion : <" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ">");
            oSw.WriteLine("\t## " + sMsg.ToString());
            oSw.WriteLine("\tFile: " + rStack1.GetFileName());
            oSw.WriteLine("\tLine: " + rStack1.GetFileLineNumber() + " - " + rStack1.GetMethod().ToString());
            oSw.WriteLine("\tAufgerufen von : " + rStack2.GetMethod().ToString());
            oSw.WriteLine("---------------------------------------------------------------------------------------");

            oSw.Flush();
            oSw.Close();
        }

        /// <summary>
        /// Probes servInfo's HOST and PORT by opening a TCP connection. A successful connect means
        /// something is listening and returns true; a refused connection, an address-in-use error
        /// or a null servInfo returns false; any other socket error is rethrown.
        /// </summary>
        public bool IsPortIpInUse()
        {
            try
            {
                if (servInfo != null)
                {
                    using (var client = new TcpClient(servInfo.HOST, servInfo.PORT))
                    {
                        return true;
                    }
                }
            }
            catch (SocketException ex)
            {
                if (ex.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    return false;
                }
                else if (ex.SocketErrorCode == SocketError.ConnectionRefused)
                {
                    return false;
                }
                else
                {
                    throw ex;
                }
            }
            return false;
        }

        public void UAServiceHost_Faulted(object sender, EventArgs e)
        {
            if (sender is UAServiceHost)
            {
                System.Console.WriteLine("Der Dienst konnte nicht gestartet werden!");
            }
        }

        /// <summary>
        /// Ordering matters: InitServerInfo fills servInfo first, base.ApplyConfiguration reads the
        /// config file, then GetBinding and the endpoint code read servInfo.
        /// </summary>
        protected override void ApplyConfiguration()
        {
            InitServerInfo();
            base.ApplyConfiguration();

            WSHttpBinding oWsBind = GetBinding();
            // A usable record selects secure or plain mode from SECURITY; a record carrying an
            // error falls to the unsecured endpoint below.
            if (servInfo.Error == null)
            {
                if (servInfo.SECURITY)
                {
                    Uri adress = new Uri(GetHttpAddress());
                    
                    // The lookup result is used as a subject distinguished name in the
                    // LocalMachine My store. A failed lookup stops startup with a
                    // CryptographicException.
                    UAManagement.StringResult result = CertificateHelper.GetByCName(servInfo.FINGERABDRUCK);
                    if (result.Error != null)
                    {
                        throw new CryptographicException(result.Error.ErrorMsg);
                    }
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine("Using Certificate : {0}", result.Result);
                    Console.ForegroundColor = ConsoleColor.Gray;
                    this.Credentials.ServiceCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectDistinguishedName, result.Result);
                    this.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = System.ServiceModel.Security.UserNamePasswordValidationMode.Custom;
                    this.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.None;
                    // Client user names and passwords are checked against this server's id instead
                    // of Windows accounts, and role-based principal checks are off.
                    this.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new common_cs.UserAuthenticator(servInfo.ID);
                    // The endpoint identity is a DNS identity equal to servInfo.HOST, which
                    // clients must expect when they validate the service certificate.
                    EndpointAddress adr = new EndpointAddress(adress, EndpointIdentity.CreateDnsIdentity(servInfo.HOST), new System.ServiceModel.Channels.AddressHeader[0]);

                    this.AddServiceEndpoint(typeof(IServiceUA), oWsBind, adress).Address = adr;
                }
                else
                {
                    Uri adress = new Uri(GetHttpAddress());
                    this.AddServiceEndpoint(typeof(IServiceUA), oWsBind, adress);
                }
            }
            else
            {
                // No usable record: the binding already has security mode None, and the endpoint
                // is added without a service certificate.
                Uri adress = new Uri(GetHttpAddress());
                this.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.None;
                this.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new common_cs.UserAuthenticator(servInfo.ID);
                this.AddServiceEndpoint(typeof(IServiceUA), oWsBind, adress);
            }
        }

        string GetHttpAddress()
        {
            Uri u = new Uri("http://" + servInfo.HOST + ":" + servInfo.PORT + "/UAServiceLib");

            return u.AbsoluteUri;
        }

        /// <summary>
        /// Builds the binding and, as a side effect, adds throttling and JobserverBehavior to the
        /// host description.
        /// </summary>
        WSHttpBinding GetBinding()
        {
            WSHttpBinding oWsBind = new WSHttpBinding();

            // 150,000,000 bytes is about 143 MB, and the same figure is used as every reader quota
            // so large payloads are not rejected.
            oWsBind.MaxReceivedMessageSize = 150000000;
            oWsBind.MaxBufferPoolSize = 150000000;

            oWsBind.ReaderQuotas.MaxArrayLength = 150000000;
            oWsBind.ReaderQuotas.MaxBytesPerRead = 150000000;
            oWsBind.ReaderQuotas.MaxNameTableCharCount = 150000000;
            oWsBind.ReaderQuotas.MaxStringContentLength = 150000000;
            if (servInfo.Error == null)
            {
                if (!this.servInfo.SECURITY)
                {
                    // When the Mono.Runtime type exists, the process runs on Mono and gets Text
                    // encoding; otherwise it gets MTOM.
                    oWsBind.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                    oWsBind.Security.Mode = SecurityMode.None;
                }
                else
                {
                    // Message security with user name credentials pairs with the service
                    // certificate and custom validator set in ApplyConfiguration.
                    oWsBind.Security.Mode = SecurityMode.Message;
                    oWsBind.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                }
            }
            else
            {
                oWsBind.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                oWsBind.Security.Mode = SecurityMode.None;
            }
            // Allows up to 100 concurrent calls and sessions; instances are unlimited.
            ServiceThrottlingBehavior behavior = new ServiceThrottlingBehavior();
            behavior.MaxConcurrentCalls = 100;
            behavior.MaxConcurrentInstances = int.MaxValue;
            behavior.MaxConcurrentSessions = 100;
            // Behaviors is keyed by type and rejects a second behavior of the same type, so only
            // one of GetBinding or GetBasicBinding can run per host.
            this.Description.Behaviors.Add(behavior);

            this.Description.Behaviors.Add(new JobserverBehavior());
            return oWsBind;

        }
        /// <summary>
        /// Basic HTTP counterpart with the same quotas, encoding choice and behaviors, but no
        /// security settings.
        /// </summary>
        BasicHttpBinding GetBasicBinding()
        {
            BasicHttpBinding oBasicBind = new BasicHttpBinding();

            oBasicBind.MaxReceivedMessageSize = 150000000;
            oBasicBind.MaxBufferPoolSize = 150000000;

            oBasicBind.ReaderQuotas.MaxArrayLength = 150000000;
            oBasicBind.ReaderQuotas.MaxBytesPerRead = 150000000;
            oBasicBind.ReaderQuotas.MaxNameTableCharCount = 150000000;
            oBasicBind.ReaderQuotas.MaxStringContentLength = 150000000;

            oBasicBind.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;

            ServiceThrottlingBehavior behavior = new ServiceThrottlingBehavior();
            behavior.MaxConcurrentCalls = 100;
            behavior.MaxConcurrentInstances = int.MaxValue;
            behavior.MaxConcurrentSessions = 100;
            this.Description.Behaviors.Add(behavior);

            this.Description.Behaviors.Add(new JobserverBehavior());
            return oBasicBind;
        }
    }

    public static class WorkflowFactory
    {
        private static WorkflowRuntime _workflowRuntime = null;
        private static object _syncRoot = new object();

        private static UAServiceLib.Services.TrueFalseServiceImpl _TrueFalseService = new UAServiceLib.Services.TrueFalseServiceImpl();
        private static UAServiceLib.Services.CancelService _cancelService = new UAServiceLib.Services.CancelService();

        /// <summary>
        /// The first call's arguments decide which services the runtime gets; later calls return
        /// the same runtime and ignore their arguments.
        /// </summary>
        public static WorkflowRuntime GetWorkFlowRuntime(String sTrackingString, String sPersistenceString, Boolean bTrackingEnabled,
            Boolean bPersistenceEnabled)
        {
            lock (_syncRoot)
            {
                // Checked under the lock, so concurrent first calls create and start only one
                // runtime.
                if (_workflowRuntime == null)
                {
                    _workflowRuntime = new WorkflowRuntime();

                    // Add the ExternalDataExchangeService  
                    ExternalDataExchangeService es = new ExternalDataExchangeService();
                    _workflowRuntime.AddService(es);

                    // Add the event service as a local service   
                    es.AddService(_TrueFalseService);
                    // Both local services are static instances, so every workflow in the process
                    // shares them.
                    es.AddService(_cancelService);

                    if (bTrackingEnabled)
                    {
                        // Add the tracking service  
                        SqlTrackingService ss = new SqlTrackingService(sTrackingString);
                        _workflowRuntime.AddService(ss);
                    }

                    // The arguments are unloadOnIdle true, a one-hour instance ownership duration,
                    // and a five-second interval for loading expired timers.
                    if (bPersistenceEnabled)
                    {
                        // Add the persistence service  
                        SqlWorkflowPersistenceService ps = new SqlWorkflowPersistenceService(
                            sPersistenceString, true, 
                            TimeSpan.FromHours(1), TimeSpan.FromSeconds(5));
                        _workflowRuntime.AddService(ps);
                    }


                    _workflowRuntime.StartRuntime();

                    // Registered inside the null check, so each handler is attached once; it may
                    // still fire for both process exit and domain unload.
                    AppDomain.CurrentDomain.ProcessExit += StopWorkFlowRuntime;
                    AppDomain.CurrentDomain.DomainUnload += StopWorkFlowRuntime;
                }
                return _workflowRuntime;
            }
        }

        private static void StopWorkFlowRuntime(object sender, EventArgs e)
        {
            // The IsStarted check makes a second invocation skip stopping a runtime that has
            // already stopped.
            if (_workflowRuntime != null && _workflowRuntime.IsStarted)
            {
                try
                {
                    _workflowRuntime.StopRuntime();
                }
                catch (ObjectDisposedException)
                {
                    // empty, as we have the wrong shutdown order from the CLR and the Workflow is tryng to do the shutdown twice
                }

            }
        }
    }
}
