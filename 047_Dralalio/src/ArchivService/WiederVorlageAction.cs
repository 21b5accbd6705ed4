/*
 * Runs the resubmission pass of the archive service. Run builds a fresh CWiedervorlage from the
 * system context and calls SendArcDocsAsVorgang, SendArcDocsAsMail and SendArcDocsAsDeepLink in
 * that order. Each call returns a CManageError, or null when it succeeds. A non-null result is
 * written to the ArchivService error log and echoed to the console, and the next step still runs,
 * so one failing channel does not stop the others. The cancel flag is kept locally and forwarded
 * to the current CWiedervorlage when one exists.
 */
using System;
using Dralalio.UACommon;
using Dralalio.Context;
using UAManagement.Logging;
using UAManagement.Helpers;

namespace ArchivService
{
    public class WiederVorlageAction : Dralalio.UACommon.IArchivServiceAction
    {
        CSystemContext _sysContext = null;
        /// <summary>
        /// Each instance gets its own 32-digit hex GUID without hyphens.
        /// </summary>
        string _sID = Guid.NewGuid().ToString("N");

        private ArchivServiceContainer _Container;
        private Dralalio.UACommon.Wiedervorlage.CWiedervorlage _wivor;
        private bool _Canceled;

        public WiederVorlageAction(CSystemContext sysContext)
        {
            _sysContext = sysContext;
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
            UAManagement.CManageError err = null;

            CHelpFunctions.LogIfNotRunAsService(
                   string.Format("WiederVorlageAction started : {0}", DateTime.Now),
                   ConsoleColor.Gray);
            // A new CWiedervorlage is made on every Run, so no state from an earlier run is
            // reused, and only from here on can Canceled reach it.
            _wivor = new Dralalio.UACommon.Wiedervorlage.CWiedervorlage(_sysContext);
            err = _wivor.SendArcDocsAsVorgang();
            // The is-check is true only for a non-null error; null means the step succeeded and
            // nothing is logged.
            if (err is UAManagement.CManageError)
            {
                LogPool.Get(ProductName.ArchivService, "").WriteLogEntry(
                   LogEntryType.Error,
                   string.Format("Beim Abholen der Wiedervorlagen ist ein Fehler aufgetreten. {0}{1}",
                   Environment.NewLine, err.ErrorMsg));
                CHelpFunctions.LogIfNotRunAsService(
                    string.Format("Beim Abholen der Wiedervorlagen ist ein Fehler aufgetreten. {0}{1}",
                   Environment.NewLine, err.ErrorMsg), ConsoleColor.Gray);
            }
            
            // This runs even when the previous step failed; err is overwritten, so each block
            // reports only its own step's error.
            err = _wivor.SendArcDocsAsMail();
            if (err is UAManagement.CManageError)
            {
               LogPool.Get(ProductName.ArchivService, "").WriteLogEntry(
                  LogEntryType.Error,
                  string.Format("Beim Abholen der Wiedervorlagen als Mail-Erinnerung ist ein Fehler aufgetreten. {0}{1}",
                  Environment.NewLine, err.ErrorMsg));
               CHelpFunctions.LogIfNotRunAsService(
                   string.Format("Beim Abholen der Wiedervorlagen als Mail-Erinnerung ist ein Fehler aufgetreten. {0}{1}",
                  Environment.NewLine, err.ErrorMsg), ConsoleColor.Gray);
            }
            
            err = _wivor.SendArcDocsAsDeepLink();
            if (err is UAManagement.CManageError)
            {
                LogPool.Get(ProductName.ArchivService, "").WriteLogEntry(
                   LogEntryType.Error,
                   string.Format("Beim Abholen der Wiedervorlagen als DeepLink-Erinnerung ist ein Fehler aufgetreten. {0}{1}",
                   Environment.NewLine, err.ErrorMsg));
                CHelpFunctions.LogIfNotRunAsService(
                    string.Format("Beim Abholen der Wiedervorlagen als DeepLink-Erinnerung ist ein Fehler aufgetreten. {0}{1}",
                   Environment.NewLine, err.ErrorMsg), ConsoleColor.Gray);
            }

            CHelpFunctions.LogIfNotRunAsService(
                   string.Format("WiederVorlageAction is finished : {0}", DateTime.Now),
                   ConsoleColor.Gray);
        }

        public bool Canceled
        {
            get { return _Canceled; }
            set
            {
                CHelpFunctions.LogIfNotRunAsService(this.GetType().Name + " Cancel is set", ConsoleColor.Gray);
                _Canceled = value;
                // Before the first Run _wivor is null, so setting Canceled then only stores the
                // flag locally, and the object that a later Run creates is not given that stored
                // flag by this code.
                if (_wivor != null)
                    _wivor.Canceled = value;
            }
        }

    }
}
