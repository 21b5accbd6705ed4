/*
 * Hosts the approve workflow service as a console program: it builds a system context, reads the
 * approve server's settings from the database, and exposes ApproveService over WSHttpBinding. The
 * context must exist first, because its connection string and database type feed the server-info
 * lookup, the alive reporting and the shutdown call. After the port check and endpoint setup, a
 * SQL workflow instance store is tested and attached before the host opens. Each early failure
 * waits for a key and returns. After that, the program runs until a key is pressed and then
 * unregisters and closes.
 */
using System;

using Dralalio;
using Dralalio.Context;
using System.ServiceModel;
using System.ServiceModel.Activities;
using System.ServiceModel.Activities.Description;

using UAManagement.Server;
using Dralalio.UACommonUD;
using Types;
using UAManagement;
using common_cs;

using System.Activities.DurableInstancing;
using UAManagement.Logging;
using System.Data.SqlClient;
using common_cs.Certificate;
using UAManagement.Security;
using System.Runtime.Serialization.Json;
using ApproveService;
using System.ServiceModel.Description;
using System.Security.Cryptography.X509Certificates;
using System.Data.Odbc;
using System.ServiceModel.Channels;
using System.Security.Cryptography;


namespace ApproveServCon
{
    class Program
    {
        static void Main(string[] args)
        {
            // Starts as null so the catch can return before any later line dereferences
            // context.Data.DBContext.
            CSystemContext context = null;

            try
            {
                context = new CSystemContext(false);
            }
            catch (Exception ex)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("Fehler bei der Initialisierung.\n{0}", ex.ToString());
                Console.ForegroundColor = ConsoleColor.Gray;
                Console.WriteLine("\n\nPress a key to terminate.");
                Console.ReadKey();
                return;
            }

            // Stays empty if GetPersistenceConnStr throws, and then the test connection below
            // fails and the program exits through the persistence error branch.
            var ConnectionString = "";

            // s1 supplies the persistence connection string and the persistence instance and
            // workflow directory shown on the console.
            var s1 = new DBWCFJobServerData(WCFServerType.WCFApproveServer);
            var serverInfo = UAWCF.GetServerInfo(context.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFApproveServer, context.Data.DBContext.DbType);

            // A non-null Error means no stored entry was found; a default entry is written over a
            // separate ODBC connection and its result replaces serverInfo for the rest of Main.
            if(serverInfo.Error!=null)
            {
                Console.Write("Keine ServerInfos gefunden, Standardeinstellungen werden hinzugefügt.....");

                OdbcConnection conn = new OdbcConnection(context.Data.DBContext.ConnStrUD);
                conn.Open();
                serverInfo=UAWCF.AddServerDefaultEntry(WCFServerType.WCFApproveServer, conn);
                conn.Close();

                Console.WriteLine("OK");
            }
           



            Console.WriteLine("Starte Workflow-Service....");

            Console.WriteLine(string.Format("IP : {0}\nPort : {1}", serverInfo.HOST, serverInfo.PORT));

            // Runs before the ServiceHost is built, so a conflict ends the program without
            // creating or opening anything.
            if (ApproveService.ApproveService.IsPortIpInUse(serverInfo))
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("\n\nWarning:\nIP/Port sind in Benutzung von einem anderen Prozess.");
                Console.WriteLine(string.Format("IP : {0}\nPort : {1}", serverInfo.HOST, serverInfo.PORT));
                Console.ForegroundColor = ConsoleColor.Gray;

                Console.WriteLine("\n\nPress <ENTER> to terminate service. (1)");
                Console.ReadKey(true);
                return;
            }


            // MaxReceivedMessageSize of int.MaxValue bytes and reader quotas of 150,000,000 let
            // single messages carry very large arrays and strings.
            WSHttpBinding binding = new WSHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = 150000000;
            binding.ReaderQuotas.MaxBytesPerRead = 150000000;
            binding.ReaderQuotas.MaxNameTableCharCount = 150000000;
            binding.ReaderQuotas.MaxStringContentLength = 150000000;

            Uri httpUrl = new Uri(string.Format("http://{0}:{1}/ApproveService/approve", serverInfo.HOST, serverInfo.PORT));

            ServiceHost host = null;
            try
            {
                 host = new ServiceHost(typeof(ApproveService.ApproveService));
            }
            catch (Exception ex)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("\n\nFehler: {0}", ex.ToString());
                Console.ForegroundColor = ConsoleColor.Gray;

                Console.WriteLine("\n\nPress <ENTER> to terminate service. (1)");
                Console.ReadKey(true);
                return;
            }
          


            // Only when the server info has no error and SECURITY is true is the secured endpoint
            // built; the other two cases set up the same unsecured endpoint.
            if (serverInfo.Error==null)
            {
                if (serverInfo.SECURITY)
                {
                    // Message security uses user name credentials, which are checked by
                    // UserAuthenticator, and PrincipalPermissionMode.None leaves no role principal
                    // attached to calls.
                    binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

                    // FINGERABDRUCK is used as a certificate common name, and again below as the
                    // endpoint's DNS identity, so both refer to the same name.
                    var certCertificateName = serverInfo.FINGERABDRUCK;

                    var cert = CertificateHelper.GetByCName(certCertificateName);

                    // The exception is not caught in Main, so a failed lookup ends the process
                    // instead of falling back to an unsecured endpoint.
                    if(cert.Error!=null)
                    {
                        throw new CryptographicException(cert.Error.ErrorMsg);
                    }

                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine("Using Certificate : {0}", cert.Result);
                    Console.ForegroundColor = ConsoleColor.Gray;

                    // cert.Result is used as the subject distinguished name searched for in the
                    // LocalMachine My store.
                    host.Credentials.ServiceCertificate.SetCertificate(
                                StoreLocation.LocalMachine,StoreName.My,
                                X509FindType.FindBySubjectDistinguishedName,
                                cert.Result);

                    host.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = System.ServiceModel.Security.UserNamePasswordValidationMode.Custom;
                    host.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.None;

                    host.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new UserAuthenticator();

                    EndpointAddress epa = new EndpointAddress(httpUrl, EndpointIdentity.CreateDnsIdentity(serverInfo.FINGERABDRUCK));
                    host.AddServiceEndpoint(typeof(IApproveService), binding, httpUrl).Address = epa;
                }
                else
                {
                    // Mono.Runtime resolves only under Mono, where Text encoding is chosen;
                    // otherwise MTOM is used.
                    binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                    binding.Security.Mode = SecurityMode.None;
                    host.AddServiceEndpoint(typeof(IApproveService), binding, httpUrl);
                }
            }else
            {
                binding.MessageEncoding = System.Type.GetType("Mono.Runtime") == null ? WSMessageEncoding.Mtom : WSMessageEncoding.Text;
                binding.Security.Mode = SecurityMode.None;
                host.AddServiceEndpoint(typeof(IApproveService), binding, httpUrl);
            }




            // Used only in the error message if building the persistence connection string fails.
            var conFile = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\UAService.config";

            try
            {
                ConnectionString = CWFDataHelper.GetPersistenceConnStr(s1);
            }
            catch (Exception)
            {
                System.Console.WriteLine("Fehler beim bilden des ConnectionStrings aus der Ini : {0}", conFile);
            }

            // Opening and closing once proves the persistence store is reachable before the
            // instance store behavior depends on it; a failure is written to the WFService log and
            // the console, and the program exits.
            try
            {
                //Testlauf
                var conn = new SqlConnection(ConnectionString);

                conn.Open();
                conn.Close();

                
            }
            catch (Exception ex)
            {
                LogPool.Get(ProductName.WFService).WriteLogEntry(LogEntryType.Error,
                    string.Format("Fehler beim Zugriff auf den persistenten Speicher. \n\nDetails : {0}\n\nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".",
                    ex.Message,
                    Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config"));

                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("Fehler beim Zugriff auf den persistenten Speicher. \n\nDetails : {0}\n\nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".",
                ex.Message,
                Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config");
                Console.ForegroundColor = ConsoleColor.Gray;

                Console.WriteLine("Press key to exit.");
                Console.ReadKey(true);
                return;
            }

            // The behavior must be added to the description before host.Open, because the host
            // reads its behaviors when it opens.
            SqlWorkflowInstanceStoreBehavior stoBeh =
                new System.ServiceModel.Activities.Description.SqlWorkflowInstanceStoreBehavior(ConnectionString);

            // The host lock is renewed every 5 seconds, runnable instances are polled every 2
            // seconds, completed instances are deleted, locked instances get a basic retry, and
            // stored state is GZip-compressed.
            stoBeh.HostLockRenewalPeriod = new TimeSpan(0, 0, 0, 5);
            stoBeh.RunnableInstancesDetectionPeriod = new System.TimeSpan(0, 0, 2);
            stoBeh.InstanceCompletionAction = InstanceCompletionAction.DeleteAll;
            stoBeh.InstanceLockedExceptionAction = InstanceLockedExceptionAction.BasicRetry;
            stoBeh.InstanceEncodingOption = InstanceEncodingOption.GZip;

            host.Description.Behaviors.Add(stoBeh);

            // Remains null if Open throws; the message is printed and the program still continues
            // to the info display and the key wait.
            System.Timers.Timer alive = null;
            try
            {
                host.Open();
                // Alive reporting starts only after Open succeeds and is keyed by serverInfo.ID.
                alive = ApproveService.ApproveService.StartReportingAlive(serverInfo.ID, context.Data.DBContext.ConnStrUD, context.Data.DBContext.DbType);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            Console.ForegroundColor = ConsoleColor.Yellow;

            // Non-null here only if the default entry written earlier still came back with an
            // error, which is also the case that forced the unsecured endpoint.
            if(serverInfo.Error!=null)
            {
                Console.WriteLine("ServerInfo : {0}", serverInfo.Error.ErrorMsg);
            }
            Console.WriteLine("Name : {0}", serverInfo.NAME);
            Console.WriteLine("Beschreibung : {0}", serverInfo.BESCHR);
            Console.WriteLine("Host : {0}", serverInfo.HOST);
            Console.WriteLine("Port : {0}", serverInfo.PORT);
            Console.WriteLine("Security : {0}", serverInfo.SECURITY);

            if (serverInfo.SECURITY)
            {
                Console.WriteLine("Zertifikat-CName : {0}", serverInfo.FINGERABDRUCK);
            }

            Console.WriteLine("PersistenceInstance : {0}", s1.PersistenceHost_Instance);
            Console.WriteLine("Using WorkflowDir : {0}", s1.WorkflowDir);
            Console.WriteLine("Internal ServerVersion:  {0}", InternalServerVersions.WorkflowServerVersion);

            Console.ForegroundColor = ConsoleColor.Gray;

           
            Console.WriteLine("\nHost initialized....");
            Console.WriteLine("Press key to exit.");
            // Blocks the main thread; the service runs until a key is pressed.
            Console.ReadKey(true);

            try
            {
                Console.Write("Dienst wird vom InstanceStore abgemeldet......");
                //Unregister From Instance Store.
                WorkflowManager.GetApproveService(UAWCF.GetServerInfo(context.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFApproveServer, context.Data.DBContext.DbType)).Shutdown();
                if (alive != null)
                    alive.Dispose();
                host.Close();
                Console.WriteLine("...OK");
                System.Threading.Thread.Sleep(1000);
            }
            catch (Exception)
            {

            }

        }

    }
}
