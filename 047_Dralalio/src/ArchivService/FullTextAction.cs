/*
 * Wraps a single full-text build as an archive-service action. The constructor creates one
 * ArcFullTextBuilder bound to the system context. Run calls its CreateFullText between two
 * timestamped console messages, and Canceled passes each cancel flag straight on to that builder.
 * Because the builder is created only in the constructor, every Run of one instance reuses the
 * same builder and its cancel state.
 */
using System;
using Dralalio.Context;
using Dralalio.UACommon;
using UAManagement.Logging;
using UAManagement.Helpers;

namespace ArchivService
{
    public class FullTextAction : IArchivServiceAction
    {
        /// <summary>
        /// Each instance gets its own 32-digit hex GUID without hyphens.
        /// </summary>
        string _sID = Guid.NewGuid().ToString("N");
        private ArchivServiceContainer _Container;
        CSystemContext _sysContext = null;
        ArcFullTextBuilder _ftBuilder;
        private bool _Canceled;

        public FullTextAction(CSystemContext sysContext)
        {
            _sysContext = sysContext;
            _ftBuilder = new ArcFullTextBuilder(_sysContext, LogPool.Get(ProductName.JobScheduler, ""));
        }



        public string ID
        {
            get
            {
                return _sID;
            }
        }

        public bool AllowMultipleInstances
        {
            get
            {
                return false;
            }
        }

        public Dralalio.UACommon.ArchivServiceContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        public void Initialize()
        {
        }

        public void Run()
        {

            CLoggerInst logger = UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.JobScheduler, "");

            CHelpFunctions.LogIfNotRunAsService(
                  string.Format("FullTextAction.Run started : {0}", DateTime.Now),
                  ConsoleColor.Gray);

            _ftBuilder.CreateFullText();

            CHelpFunctions.LogIfNotRunAsService(
                   string.Format("FullTextAction.Run is finished : {0}", DateTime.Now),
                   ConsoleColor.Gray);

        }

        public bool Canceled
        {
            get { return _Canceled; }
            set
            {
                CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", ConsoleColor.Gray);
                _Canceled = value;
                // Run never reads _Canceled itself, so stopping a running build depends on the
                // builder seeing this forwarded flag.
                _ftBuilder.Canceled = value;
            }
        }
    }
}
