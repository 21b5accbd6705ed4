// Start of the job server (011 UAServiceLib), which the tree has no program for: a Windows service
// (run here under mono-service) that opens the job server's host UAServiceHost over one ServiceUA
// with the system context. The host takes its address from JobServer.config and the server's
// SYS_SERVER row (UAServiceHost.InitServerInfo creates the row when there is none); the service
// object keeps LAST_RESPONSE of that row fresh, by which the clients find the server. On stop the
// service is prepared for shut-down (the row is marked as gone) and the host closed.
using System;
using System.ServiceProcess;
using Dralalio.Context;
using UAServiceLib;

namespace JobServer
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new JobServerService());
        }
    }

    public class JobServerService : ServiceBase
    {
        private ServiceUA _service;
        private UAServiceHost _host;

        public JobServerService()
        {
            ServiceName = "TORDALIOJobServer";
            AutoLog = true;
        }

        protected override void OnStart(string[] args)
        {
            CSystemContext sysContext = new CSystemContext(false);
            // On a first start the host enters the server's row and names it in JobServer.config
            // (UAServiceHost.InitServerInfo); the service reads that configuration when it is
            // made, so a host is set up once before it.
            new UAServiceHost(typeof(ServiceUA), sysContext).Abort();
            _service = new ServiceUA();
            _host = new UAServiceHost(_service, sysContext);
            _host.Open();
            foreach (var ep in _host.Description.Endpoints)
                Console.WriteLine("JobServer : {0}", ep.Address);
        }

        protected override void OnStop()
        {
            if (_service != null)
                _service.PrepareShutDown();
            if (_host != null)
                _host.Close();
        }
    }
}
