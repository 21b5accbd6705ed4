/*
 * Hosts a WCF approval endpoint with SQL-backed workflow persistence inside a Windows service. The
 * installer registers the service to start automatically under LocalSystem, and Main hands the
 * service to the service control manager. OnStart runs UAApproveService.StartServer on its own
 * thread. StartServer reads server settings from the database, builds the endpoint, checks the
 * persistence store, opens the host and starts alive reporting. Any setup failure is logged to the
 * event log and raised through InitializeError, whose handler stops the service. On stop,
 * StopServer asks the running service to shut down, disposes the timer and closes the host.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using System.ServiceModel.Activities.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.ServiceProcess;
using System.Threading;
using Dralalio;
using Dralalio.Context;
using UAManagement;

namespace ApproveServer
{
    /// <summary>
    /// Defines the class for installing the service
    /// </summary>
    [RunInstaller(true)]
    public class UAWinInstaller : Installer
    {
        /// <summary>
        /// Both installers are created in the constructor and added to Installers. The
        /// ServiceInstaller's ServiceName is the name that the stop request in ApproveSrv looks up.
        /// </summary>
        ServiceInstaller m_ThisService = null;
        ServiceProcessInstaller m_ThisServiceProcess = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWinInstaller"/> class.
        /// </summary>
        public UAWinInstaller()
        {
            m_ThisService = new ServiceInstaller();

            // create an instance of the 'ServiceProcessInstaller' class for installing the service
            m_ThisServiceProcess = new ServiceProcessInstaller();


            // select 'Local System Account' to run the service
            m_ThisServiceProcess.Account = ServiceAccount.LocalSystem;


            // assign the name of the service which needs to be installed with the 'ServiceInstaller.ServiceName' property
            m_ThisService.ServiceName = "TORDALIOWorkflowServer";


            // assign the readable description to 'ServiceInstaller.DisplayName' property for the service
            m_ThisService.DisplayName = "TORDALIO WorkflowServer";


            // assign the description text for the service which is used to identify the service in the service 
            // control manager of windows 
            m_ThisService.Description = "Dienst für die Ausführung von Workflowprozessen.";


            // select 'Automatic' option for the service to launch it automatically
            m_ThisService.StartType = ServiceStartMode.Automatic;


            // add the installer for the service to installer collection
            this.Installers.Add(m_ThisService);


            // add the installer for the service process to installer collection
            this.Installers.Add(m_ThisServiceProcess);
        }
    }


    /// <summary>
    /// Defines the base class for the hosting the service
    /// </summary>
    public class ApproveSrv : ServiceBase
    {
        /// <summary>
        /// Created in OnStart and null until then, which is why OnStop checks it before calling
        /// StopServer.
        /// </summary>
        UAApproveService m_uaws = null;
        private System.ComponentModel.IContainer components = null;

        public ApproveSrv()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts an instance of the windows service
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            this.m_uaws = new UAApproveService();
            // The handler is attached before the worker thread starts, so errors raised early in
            // StartServer still reach it.
            this.m_uaws.InitializeError += new UAApproveService.InitializeErrorEventHandler(m_uaws_InitializeError);
            try
            {
                // StartServer runs on a separate thread so OnStart returns without waiting for the
                // host to open. Setup failures are caught inside StartServer and surface through
                // InitializeError, not as exceptions from OnStart.
                ThreadStart start = new ThreadStart(this.m_uaws.StartServer);

                //-- starts the workflow server in a new thread
                var t = new Thread(start);
                t.Start();
            }
            catch (Exception)
            {

                // Only failures in creating or starting the thread reach this catch, and they
                // propagate to the service base.
                throw;
            }
        }

        /// <summary>
        /// Fehler beim Initialisieren des Services
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_uaws_InitializeError(object sender, string e)
        {
            // Runs on the worker thread. It sets ExitCode before asking the local service control
            // manager to stop the service by its installed name, which in turn leads to OnStop.
            ServiceController srvCont = new ServiceController("TORDALIOWorkflowServer", "localhost");
            this.ExitCode = 13816;
            srvCont.Stop();
        }


        /// <summary>
        /// Stops the instance of the windows service
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // OnStop can run without OnStart having created the server object.
                if (this.m_uaws != null)
                {
                    this.m_uaws.StopServer();
                }
            }
            catch (Exception)
            {
                // A failure during shutdown is not rethrown. It shows up only as the exit code
                // reported for the stopped service.
                this.ExitCode = 13816;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "TORDALIO Workflow Server";
        }
        #endregion

    }

    public class UAApproveService
    {
        /// <summary>
        /// The second parameter carries the error message text passed to OnInitializeError.
        /// </summary>
        public delegate void InitializeErrorEventHandler(object sender, string newOwner);
        public event InitializeErrorEventHandler InitializeError;

        /// <summary>
        /// Assigned in StartServer. It stays null if StartServer returns before creating it, and
        /// StopServer then does nothing.
        /// </summary>
        ServiceHost serviceHost { get; set; }
        UAManagement.Server.ServerInfo servInfo;
        /// <summary>
        /// Set only after the host has opened successfully, so StopServer checks it for null before
        /// disposing.
        /// </summary>
        System.Timers.Timer aliveTimer;

        public UAApproveService()
        {
        }

        /// <summary>
        /// The event is raised with this object as sender whatever sender is passed in. Nothing
        /// happens when no handler is attached.
        /// </summary>
        protected void OnInitializeError(object sender, string sErrorMsg)
        {
            if (InitializeError != null)
            {
                InitializeError(this, sErrorMsg);
            }
        }

        /// <summary>
        /// Starts the wcf server
        /// </summary>
        public void StartServer()
        {
            try
            {
                // Dirs and the database context are initialized first because ConnStrUD and DbType
                // come from the context.
                Dirs DirsUA = new Dirs();
                DirsUA.Initialize();
                CDBContext dbContext = new CDBContext();
                dbContext.Initialize(new UAManagement.CConnectionContext());
                string ErrMsg = "";
                common_cs.DBWCFJobServerData dbWf = new common_cs.DBWCFJobServerData(UAManagement.Server.WCFServerType.WCFApproveServer);

                this.servInfo = Dralalio.UACommonUD.UAWCF.GetServerInfo(dbContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFApproveServer, dbContext.DbType);

                // When the lookup reports an error, a default server entry is written over an ODBC
                // connection and servInfo is replaced with the result of that call.
                if (this.servInfo.Error != null)
                {
                    System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(dbContext.ConnStrUD);
                    conn.Open();
                    this.servInfo = Dralalio.UACommonUD.UAWCF.AddServerDefaultEntry(UAManagement.Server.WCFServerType.WCFApproveServer, conn);
                    conn.Close();
                }

                WSHttpBinding approveWeb = new WSHttpBinding();
                // 2147483647 is Int32.MaxValue. Reader quotas are raised to 150,000,000 so large
                // arrays and strings in messages are accepted.
                approveWeb.MaxReceivedMessageSize = 2147483647;
                approveWeb.ReaderQuotas.MaxArrayLength = 150000000;
                approveWeb.ReaderQuotas.MaxBytesPerRead = 150000000;
                approveWeb.ReaderQuotas.MaxNameTableCharCount = 150000000;
                approveWeb.ReaderQuotas.MaxStringContentLength = 150000000;
                Uri httpurl = new Uri("http://" + this.servInfo.HOST + ":" + this.servInfo.PORT + "/ApproveService/approve");

                // The check runs before any host is created. On a conflict, serviceHost stays null
                // and the error event stops the service.
                if (ApproveService.ApproveService.IsPortIpInUse(this.servInfo))
                {
                    // Die IP/Port ist in Benutzung von einem anderen Prozess.
                    Exception Ex = new Exception(string.Format("IP/Port ist in Benutzung von einem anderen Prozess : {0}", this.servInfo.PORT));
                    ToEventLog(Ex, EventLogEntryType.Error);
                    this.OnInitializeError(this, string.Format("IP/Port ist in Benutzung von einem anderen Prozess : {0}", this.servInfo.PORT));
                    return;
                }

                this.serviceHost = new ServiceHost(typeof(ApproveService.ApproveService));
                // If servInfo still carries an error, the unsecured endpoint is configured anyway.
                // The host is opened and the error is thrown right after Open.
                if (this.servInfo.Error == null)
                {
                    // The secured path uses message security with username credentials, a service
                    // certificate and a custom password validator.
                    if (this.servInfo.SECURITY == true)
                    {
                        approveWeb.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

                        // GetByCName resolves FINGERABDRUCK to a subject distinguished name. That
                        // name is then used to find the certificate in the LocalMachine personal
                        // store.
                        UAManagement.StringResult res = common_cs.Certificate.CertificateHelper.GetByCName(this.servInfo.FINGERABDRUCK);
                        if (res.Error != null)
                        {
                            // This exception ends setup through the outer catch, which logs it and
                            // raises InitializeError.
                            throw new System.Security.Cryptography.CryptographicException(res.Error.ErrorMsg);
                        }
                        // Console output is only visible when the process runs interactively.
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine("Using Certificate : {0}", res.Result);
                        Console.ForegroundColor = ConsoleColor.Gray;

                        this.serviceHost.Credentials.ServiceCertificate.SetCertificate(System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine, System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName, res.Result);

                        this.serviceHost.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = System.ServiceModel.Security.UserNamePasswordValidationMode.Custom;
                        // With PrincipalPermissionMode None, no principal is attached to calls.
                        // Credential checks rest with the custom validator on the next line.
                        this.serviceHost.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.None;
                        this.serviceHost.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new common_cs.UserAuthenticator();

                        // The endpoint identity is a DNS identity built from FINGERABDRUCK, so
                        // clients must expect that identity. The address replaces the one
                        // AddServiceEndpoint assigned.
                        EndpointAddress ea = new EndpointAddress(httpurl, EndpointIdentity.CreateDnsIdentity(this.servInfo.FINGERABDRUCK));
                        ServiceEndpoint sep = this.serviceHost.AddServiceEndpoint(typeof(ApproveService.IApproveService), approveWeb, httpurl);
                        sep.Address = ea;
                    }
                    else
                    {
                        // Type.GetType returns null unless the Mono runtime type is present, so
                        // MTOM is used on .NET and Text encoding on Mono.
                        approveWeb.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                        approveWeb.Security.Mode = SecurityMode.None;
                        this.serviceHost.AddServiceEndpoint(typeof(ApproveService.IApproveService), approveWeb, httpurl);
                    }
                }
                else
                {
                    approveWeb.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                    approveWeb.Security.Mode = SecurityMode.None;
                    this.serviceHost.AddServiceEndpoint(typeof(ApproveService.IApproveService), approveWeb, httpurl);
                }

                // This path appears only in the error message below.
                string PersSettingFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\UAService.config";
                try
                {
                    // Despite its name, ErrMsg receives the persistence connection string used by
                    // the test connection and the instance store.
                    ErrMsg = Types.CWFDataHelper.GetPersistenceConnStr(dbWf);
                }
                catch (Exception)
                {
                    ToEventLog(new Exception(string.Format("Fehler beim bilden des ConnectionStrings aus der Ini : {0}", PersSettingFilePath), new Exception("StartServer()")), EventLogEntryType.Error);
                    this.OnInitializeError(this, string.Format("Fehler beim bilden des ConnectionStrings aus der Ini : {0}", PersSettingFilePath));
                    return;
                }

                try
                {
                    // Opening and closing a connection first makes a bad persistence connection
                    // string fail here with its own message, instead of later when the host opens.
                    SqlConnection conn = new SqlConnection(ErrMsg);
                    conn.Open();
                    conn.Close();
                }
                catch(Exception ex)
                {
                    ToEventLog(new Exception(string.Format("Fehler beim Zugriff auf den persistenten Speicher.\n\nDetails : {0}\n\nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", ex.Message, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config"), new Exception("StartServer()")), EventLogEntryType.Error);
                    this.OnInitializeError(this, string.Format("Fehler beim Zugriff auf den persistenten Speicher.\n\nDetails :{0}", ex.Message));
                    return;
                }

                // Configure the Persistence
                SqlWorkflowInstanceStoreBehavior sqlPersistenceBehavior = new SqlWorkflowInstanceStoreBehavior(ErrMsg);
                // Host locks renew every 30 seconds, runnable instances are polled every 2
                // seconds, completed instances are deleted, locked instances are retried
                // aggressively, and instance data is GZip-compressed.
                sqlPersistenceBehavior.HostLockRenewalPeriod = new TimeSpan(0, 0, 30);
                sqlPersistenceBehavior.RunnableInstancesDetectionPeriod = new TimeSpan(0, 0, 2);
                sqlPersistenceBehavior.InstanceCompletionAction = System.Activities.DurableInstancing.InstanceCompletionAction.DeleteAll;
                sqlPersistenceBehavior.InstanceLockedExceptionAction = System.Activities.DurableInstancing.InstanceLockedExceptionAction.AggressiveRetry;
                sqlPersistenceBehavior.InstanceEncodingOption = System.Activities.DurableInstancing.InstanceEncodingOption.GZip;
                // The behavior must be added before Open, since a host's description cannot change
                // once it is opened.
                this.serviceHost.Description.Behaviors.Add(sqlPersistenceBehavior);
            }
            catch (Exception ex)
            {
                // This catches any failure in the setup above. ex.ToString() puts the type,
                // message and stack into both the log entry and the event text.
                ToEventLog(new Exception(string.Format("Fehler :  {0}", ex.ToString())), EventLogEntryType.Error);
                this.OnInitializeError(this, string.Format("Fehler : {0}", ex.ToString()));
                return;
            }

            try
            {
                // Open comes before the servInfo.Error check, so an error from the settings lookup
                // is raised only after the host is already open.
                this.serviceHost.Open();
                if (this.servInfo.Error != null)
                {
                    throw new Exception(this.servInfo.Error.ErrorMsg);
                }
                // A fresh context supplies the connection string for the alive timer, which
                // reports under servInfo.ID.
                CDBContext dbContext = new CDBContext();
                dbContext.Initialize(new UAManagement.CConnectionContext());
                this.aliveTimer = ApproveService.ApproveService.StartReportingAlive(this.servInfo.ID, dbContext.ConnStrUD, dbContext.DbType);
            }
            catch (Exception ex)
            {
                ToEventLog(ex, EventLogEntryType.Error);
                this.OnInitializeError(this, string.Format("Fehler beim Öffnen des WorkflowServices. {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// If the event source is missing, it is created in the Application log. Creating a source
        /// needs administrative rights, which the LocalSystem account set by the installer has.
        /// </summary>
        private void ToEventLog(Exception e, EventLogEntryType type)
        {

            string sSource = "TORDALIO WorkflowServer";

            if (EventLog.SourceExists(sSource) == false)
            {
                EventLog.CreateEventSource(sSource, "Application");
            }

            EventLog eventLog1 = new EventLog();
            eventLog1.Source = sSource;

            // Writes the inner exception, message and stack trace as one entry. A null inner
            // exception formats as an empty string.
            string sInfo = String.Format("Inner : {0}\nException: {1} \n\nStack: {2}", new object[] { e.InnerException, e.Message, e.StackTrace });
            eventLog1.WriteEntry(sInfo, type);

        }

        /// <summary>
        /// Stops the wcf server
        /// </summary>
        public void StopServer()
        {
            try
            {
                if (this.serviceHost != null)
                {
                    // Server info is read again from the database to build a client that calls
                    // Shutdown on the running service through its endpoint.
                    Dirs DirsUA = new Dirs();
                    DirsUA.Initialize();
                    CDBContext dbContext = new CDBContext();
                    dbContext.Initialize(new UAManagement.CConnectionContext());
                    Dralalio.ApproveService.IApproveService approveService = Dralalio.WorkflowManager.GetApproveService(Dralalio.UACommonUD.UAWCF.GetServerInfo(dbContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFApproveServer, dbContext.DbType));

                    bool bOK = false;
                    int iTries = 0;
                    // Shutdown is tried up to three times. The loop ends on the first success or
                    // after the third failed attempt, and failures are not reported.
                    do
                    {
                        bOK = false;
                        try
                        {
                            approveService.Shutdown();
                            bOK = true;
                        }
                        catch (Exception)
                        {
                            ++iTries;
                        }
                    } while (!bOK && iTries < 3);

                    // The alive timer is disposed before the host is closed, so reporting stops
                    // first.
                    if (this.aliveTimer != null)
                        this.aliveTimer.Dispose();
                    this.serviceHost.Close();
                }
            }
            catch (Exception)
            {
                // Rethrown exceptions reach OnStop, which catches them and sets the exit code.
                throw;
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
            { 
                new ApproveSrv() 
            };
            // ServiceBase.Run blocks and hands the single ApproveSrv instance to the service
            // control manager, which then calls OnStart and OnStop.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
