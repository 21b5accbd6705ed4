/*
 * Wraps a job-server service proxy obtained from UAWCF, from either server info or a database
 * context, and exposes it as Service. Dispose aborts the channel if it is faulted or if closing
 * throws a communication or timeout error, otherwise closes it, then disposes it.
 */
using System;
using Dralalio.UAServiceLib;

namespace Dralalio.UACommonUD
{
    public class JobServerClient : IDisposable
    {
        public IServiceUA Service { get { return _Service; } }

        private IServiceUA _Service = null;

        public JobServerClient(UAManagement.Server.ServerInfo serverInfo)
        {
            string strError;

            _Service = UAWCF.GetJobServerClient(serverInfo, out strError);
        }

        public JobServerClient(Context.CDBContext dbContext)
        {
            _Service = UAWCF.GetJobServerClient(dbContext);
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (_Service != null)
            {
                System.ServiceModel.ICommunicationObject comm = (System.ServiceModel.ICommunicationObject)_Service;
                try
                {
                    // Closing a faulted WCF channel throws, so a faulted channel is aborted
                    // instead.
                    if (comm.State == System.ServiceModel.CommunicationState.Faulted)
                        comm.Abort();
                    else
                        comm.Close();
                }
                catch (System.ServiceModel.CommunicationException)
                {
                    comm.Abort();
                }
                catch (TimeoutException)
                {
                    comm.Abort();
                }

                try
                {
                    ((IDisposable)_Service).Dispose();
                }
                finally
                {
                    // Cleared in finally, so a repeated Dispose skips this block even if the inner
                    // Dispose threw.
                    _Service = null;
                }
            }
        }

        #endregion
    }
}
