/*
 * Runs an external update program, whose path comes from the system context, once for each Mandant
 * record read from the database. Run returns early if that path is blank or the file is missing.
 * Otherwise it opens an ODBC connection, loads the Mandant list and passes each entry to
 * StartProcessByMandant. StartProcessByMandant launches the program and waits for it before the
 * next Mandant is handled. Each instance has its own ID and reports that parallel instances are
 * not allowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Data.Odbc;
using UAManagement.Context;
using Dralalio.Context;
using UAManagement.Helpers;
using Dralalio.UACommon.ArchivServiceActions;
using UAManagement.Fibu;

namespace Dralalio.UACommon.ArchivServiceActions
{
    public class ADATAUpdateAction : IArchivServiceAction
    {
        /// <summary>
        /// Run reads this flag only once, before any work, so a cancel set during the per-Mandant
        /// loop does not stop that loop.
        /// </summary>
        bool _Canceled = false;
        public bool Canceled
        {
            get { return _Canceled; }
            set
            {
                CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", ConsoleColor.Gray);
                _Canceled = value;
            }
        }

        ArchivServiceContainer _Container;
        public ArchivServiceContainer Container
        {
            get => _Container;
            set => _Container = value;
        }

        /// <summary>
        /// Each instance gets a new 32-hex-digit ID; format "N" leaves out the hyphens.
        /// </summary>
        private string _sID = Guid.NewGuid().ToString("N");
        public string ID
        {
            get { return _sID; }
        }

        public bool AllowMultipleInstances
        {
            get
            {
                return false;
            }
        }

        private Dralalio.Context.CSystemContext _sysContext = null;
        double _nMinutes = 0;
        public ADATAUpdateAction(CSystemContext sysContext, double interval)
        {
            _sysContext = sysContext;
            // The interval arrives in milliseconds and is turned into whole minutes, rounded up:
            // 90000 ms gives 1.5 and then 2.
            _nMinutes = Math.Ceiling(((((interval / 1000) / 60))));
        }      

        public void Initialize()
        {

        }

        public void Run()
        {
            CHelpFunctions.LogIfNotRunAsService(String.Format("ADATAUpdateAction started : {0}", DateTime.Now), ConsoleColor.Gray);
            if (_Canceled)
            {
                CHelpFunctions.LogIfNotRunAsService(String.Format("ADATAUpdateAction canceld : {0}", DateTime.Now), ConsoleColor.Gray);
                return;
            }
            DateTime now = DateTime.Now;
            DateTime nowWithoutSeconds = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);




            TimeSpan interval = new TimeSpan(0, (int)_nMinutes, 0);

            Console.WriteLine("---------------------------------");
            Console.WriteLine("Aktuelle Uhrzeit  : {0} ", nowWithoutSeconds);
            Console.WriteLine("---------------------------------");
            // Both checks end the run quietly, without a finish log entry, when the program path
            // is blank or the file does not exist.
            if (string.IsNullOrWhiteSpace(_sysContext.Data.DirectoryContext.Exe.ADATAUPD))
                return;
            if (!File.Exists(_sysContext.Data.DirectoryContext.Exe.ADATAUPD))
            {
                return;
            }

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                UAManagement.Fibu.MandantInfos mandants = UAManagement.Fibu.Mandant.GetAll(2, con);
                // Mandants are processed one after another, and each call can wait up to three
                // minutes, so a run can take about three minutes per Mandant.
                foreach (MandantInfo mandant in mandants.Mandanten)
                {
                    StartProcessByMandant(mandant);
                }
            }            
            CHelpFunctions.LogIfNotRunAsService(String.Format("ADATAUpdateAction.Run is finished : {0}", DateTime.Now), ConsoleColor.Gray);
        }

        private void StartProcessByMandant(MandantInfo info)
        {           
            Console.WriteLine(String.Format("=> StartUpdate for Mandant: {0}", info.MANDANTENNR));
            Process p = new Process();
            p.StartInfo.FileName = _sysContext.Data.DirectoryContext.Exe.ADATAUPD;
            p.StartInfo.Arguments = String.Format("--mode=BETRIEBE --mandNr={0} ", info.MANDANTENNR);
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The condition guards only p.Start(); Arguments was set just above, so the process is
            // started.
            if (p.StartInfo.Arguments != null)
            p.Start();
            // Waits at most 180000 ms. A program still running after that is killed, so the next
            // Mandant can start.
            p.WaitForExit(1000 * 60 * 3); //1000 ms * 60 sek * 3 min= 180000
            if (!p.HasExited)
            {
                p.Kill();
                Console.WriteLine(String.Format("=> Update for Mandant: {0} killed...", info.MANDANTENNR));
            }
            else
            {
                Console.WriteLine(String.Format("=> Update for Mandant: {0} exited normally...", info.MANDANTENNR));
            }            
        }
    }
}
