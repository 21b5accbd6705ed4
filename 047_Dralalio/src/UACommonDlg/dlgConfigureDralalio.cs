/*
 * Checks whether a configured server answers over WCF, and defines event data for reporting
 * progress while servers are initialized. ServerConnTest checks the ServerInfo kind, host and
 * port, then picks a client by server kind (job server, approve service or document server), calls
 * that service's liveness method and releases the client. Outcomes, including caught exceptions,
 * come back as a BoolResult whose Result says whether the server answered and whose Error carries
 * any message text.
 */
using System;
using System.Windows.Forms;
using Dralalio.UAServiceLib;
using Dralalio.UACommonUD;
using UAManagement.Server;
using UAManagement;
using Dralalio.UACommon;
using System.ServiceModel.Description;
using System.ServiceModel;
using Infragistics.Win.UltraWinTree;
using Dralalio.ApproveService;

namespace Dralalio.UACommonDlg
{
    #region infrastructure

    /// <summary>
    /// Progress data for one server: its name, the total number of servers and the current step,
    /// all set once by the constructor.
    /// </summary>
    public class InitializingServerEventArgs : EventArgs
    {
        private string _sServer;
        private int _nServerCount;
        private int _nServerStep;

        public string Server { get { return _sServer; } }

        public int ServerCount { get { return _nServerCount; } }

        public int ServerStep { get { return _nServerStep; } }

        public InitializingServerEventArgs(
            string sServer,
            int nServerCount,
            int nStep)
        {
            _sServer = sServer;
            _nServerCount = nServerCount;
            _nServerStep = nStep;
        }
    }

    #endregion

    public class UAServerManagementBusiness
    {

        #region zuständig für Server

        /// <summary>
        /// testet ob die WCF Kommunikation zum Server besteht
        /// </summary>
        public static UAManagement.BoolResult ServerConnTest(ServerInfo si, string sClientId)
        {
            // Default outcome: false with no error, returned as is when the server kind matches
            // none of the switch cases.
            UAManagement.BoolResult retVal = new UAManagement.BoolResult(false, null);

            UAManagement.Server.WCFServerType wcfType;

            // The kind is mapped onto WCFServerType through its string form; a value that does not
            // parse ends with false and no error, as do an empty host and a port of 0.
            if (!Enum.TryParse(si.ART.ToString(), out wcfType))
                return new UAManagement.BoolResult(false, null);

            if (String.IsNullOrEmpty(si.HOST))
                return new UAManagement.BoolResult(false, null);

            if (si.PORT == 0)
                return new UAManagement.BoolResult(false, null);

            string sErr = string.Empty;

            try
            {
                switch (wcfType)
                {
                    case WCFServerType.WCFJobServer:
                        IServiceUA sv = Dralalio.UACommonUD.UAWCF.GetJobServerClient(si, out sErr);

                        if (sv != null && sv.UAConnectTest())
                            retVal.Result = true;
                        else
                            retVal.Result = false;
                        // Error text from creating the client is attached even when the connect
                        // test succeeded.
                        if (!string.IsNullOrWhiteSpace(sErr)) retVal.Error = new CManageError(sErr);

                        // The client is released once the test has run.
                        Dralalio.UACommonUD.UAWCF.Disconnect(sv);

                        break;

                    case WCFServerType.WCFApproveServer:
                        IApproveService aservice = null;

                        try
                        {
                            // Applikationserver anpingen.
                            aservice = WorkflowManager.GetApproveService(si, out sErr);

                            // Any error text from the lookup returns at once, without pinging the
                            // service.
                            if (!string.IsNullOrWhiteSpace(sErr))
                            {
                                retVal.Error = new CManageError(sErr);

                                retVal.Result = false;

                                return retVal;
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            aservice.IsAlive();
                            retVal.Result = true;
                        }
                        catch (Exception)
                        {
                            retVal.Result = false;

                        }
                        finally
                        {
                            // Runs whether or not IsAlive threw, so the connection is released on
                            // both paths.
                            WorkflowManager.Disconnect(aservice);
                        }

                        break;

                    case WCFServerType.UADocSrv:
                        // The using block disposes the client manager after the ping.
                        using (UAManagement.UADocSrvClientManager<UADocSrv.IUADocSrv> mgr = new UAManagement.UADocSrvClientManager<UADocSrv.IUADocSrv>(si, sClientId))
                        {
                            try
                            {
                                // If Alive returns false, Result stays false from its default and
                                // no error is set.
                                if (mgr.Service.Alive())
                                    retVal.Result = true;
                            }
                            catch (Exception ex)
                            {
                                retVal.Error = new CManageError(ex.ToString());
                                retVal.Result = false;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex1)
            {
                // Any exception not caught by a case becomes a false result carrying the full
                // exception text.
                retVal.Error = new CManageError(ex1.ToString());
                retVal.Result = false;
            }

            return retVal;
        }
        #endregion
    }
}
