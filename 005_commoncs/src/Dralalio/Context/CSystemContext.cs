/*
 * Holds one CSystemContextData and one CSystemContextResources and forwards events from the data
 * side to its own subscribers. Construction creates the data object first, then the resources, and
 * then hooks the data's three access-changed events and, if a session manager exists, its
 * session-state event. On a session-state change it blocks or unblocks the session-locked controls
 * when dialog resources are used, or updates the ping interval and session info when the
 * first-chance tracer switches on or off, and then re-raises the change. Other helpers copy the
 * DMS-Update files to a shared application-data folder and wait while a setup lock file exists.
 */
using System;
using UAManagement;
using System.IO;
using common_cs;
using UAManagement.Logging;
using common_cs.Context;

namespace Dralalio.Context
{
	public class CSystemContext
	{
		public event EventHandler<EventArgs> WFSrvAccessChanged;
		public event EventHandler<EventArgs> UADocSrvAccessChanged;
		public event EventHandler<EventArgs> JobSrvAccessChanged;
        public event EventHandler<SessionStateChangedArgs> SessionStateChanged;

        /// <summary>
        /// WaitWhileSetupLockIsPresent checks this once per loop pass, so setting it true ends the
        /// wait within about one two-second sleep.
        /// </summary>
        public bool CancelWaitForSetupLockIsPresent = false;
        private CSystemContextData _Data;
		private CSystemContextResources _Resources;

		/// <summary>
		/// Always builds dialog resources; the resources are created outside the try, unlike in the
		/// flag constructor.
		/// </summary>
		public CSystemContext()
		{
			try
			{
				_Data = new CSystemContextData();
			}
			catch (Exception exp)
			{
				throw exp;
			}

            _Resources = new CSystemContextResources(true);

            // Must run after _Data is set, because it subscribes to _Data's events.
            RegisterEvent();
        }

        private void RegisterEvent()
        {
            _Data.JobSrvAccessChangedData += new EventHandler<EventArgs>(_Data_JobSrvAccessChangedData);
            _Data.WFSrvAccessChangedData += new EventHandler<EventArgs>(_Data_WFSrvAccessChangedData);
            _Data.UADocSrvAccessChangedData += new EventHandler<EventArgs>(_Data_UADocSrvAccessChangedData);
            // Without a session manager this class never raises SessionStateChanged.
            if (_Data.SessionMng != null)
            {
                _Data.SessionMng.SessionStateChanged += new EventHandler<SessionStateChangedArgs>(SessionMng_SessionStateChanged);
            }
        }

        private void SessionMng_SessionStateChanged(object sender, SessionStateChangedArgs e)
        {
            // A requested deactivation blocks the session-locked controls, and a requested
            // activation unblocks them; with Idle resources nothing is done.
            if (e.SessionState == SESSION_STATE.OPEN_DEACTIVATION_REQUESTED)
            {
                if (Resources.UseDialogResources)
                {
                    Resources.SessionLockedDependantCtrls.SetBlockedState(true);
                }
            }
            else if (e.SessionState == SESSION_STATE.DEACTIVATED_ACTIVATION_REQUESTED)
            {
                if (Resources.UseDialogResources)
                {
                    Resources.SessionLockedDependantCtrls.SetBlockedState(false);
                }
            }
            else if (e.SessionState == SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED)
            {
                // The tracer state is read before UpdateFCTracer so that comparing it with the
                // state afterwards shows a switch: off then on selects PingIntevalFC and writes
                // "FC_ENABLED", on then off restores PingIntevalDefault and clears the info, and
                // no change does neither.
                bool isFCActive = UAManagement.Logging.FirstChanceExceptionLogger.IsFirstChanceActive;
                UAManagement.Logging.FirstChanceExceptionLogger.UpdateFCTracer(Data?.DBContext?.ConnStrUD);
                if (!isFCActive && UAManagement.Logging.FirstChanceExceptionLogger.IsFirstChanceActive)
                {   //switch ON FC
                    this.Data.SessionMng.UpdatePingInterval(Data.SessionMng.PingIntevalFC);
                    CSessionMng.UpdateSessionInfo(Data?.SessionUID, "FC_ENABLED", Data?.DBContext?.ConnStrUD);
                }
                else if (isFCActive && !UAManagement.Logging.FirstChanceExceptionLogger.IsFirstChanceActive)
                {   //switch OFF FC
                    this.Data.SessionMng.UpdatePingInterval(Data.SessionMng.PingIntevalDefault);
                    CSessionMng.UpdateSessionInfo(Data?.SessionUID, "", Data?.DBContext?.ConnStrUD);
                }
            }


            // Raised for every state, including states not handled above, and only after the local
            // handling.
            if (SessionStateChanged != null)
            {
                SessionStateChanged(this, e);
            }
        }

        /// <summary>
        /// Returns Result true unless a step inside the try throws; the exception text is then
        /// placed in a CManageError rather than rethrown.
        /// </summary>
        public BoolResult CopyDMSUpdateExe()
        {
            BoolResult result = new BoolResult(true, null);

            string srcPath = Path.Combine(Data.DirectoryContext.DEF_ROOT, "Installation", "DMS-Update");
            string exePath = Path.Combine(srcPath, "DMS-Update.exe");
            string initFile = Path.Combine(srcPath, "DMS-Update.ini");


            try
			{
				// Target is a fixed subfolder of CommonApplicationData, created if it does not
				// exist.
				string dest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDALIO", "DMS-Update");
				try
				{
					if (!Directory.Exists(dest))
					{
						Directory.CreateDirectory(dest);
					}

					string destExe = Path.Combine(dest, "DMS-Update.exe");
					string destIni = Path.Combine(dest, "DMS-Update.ini");

					// A missing source file is skipped without error.
					if (File.Exists(exePath))
					{
						FileInfo fi2 = new FileInfo(destExe);
						if (!fi2.Exists)
						{
							File.Copy(exePath, destExe, true);
						}
						else
						{
							FileInfo fi1 = new FileInfo(exePath);
							// Any difference in last-write time, newer or older, overwrites the
							// target; equal times leave it as it is.
							if (fi2.LastWriteTime != fi1.LastWriteTime)
							{
								File.Copy(exePath, destExe, true);
							}
						}
					}

					if (File.Exists(initFile))
					{
						FileInfo fi2 = new FileInfo(destIni);
						if (!fi2.Exists)
						{
							File.Copy(initFile, destIni, true);
						}
						else
						{
							FileInfo fi1 = new FileInfo(initFile);
							if (fi2.LastWriteTime != fi1.LastWriteTime)
							{
								File.Copy(initFile, destIni, true);
							}
						}
					}
				}
				catch (Exception exp)
				{
					result.Result = false;
					result.Error = new CManageError(string.Format("Fehler bei der {0} Methode. Details: {1}", "CopyDMSUpdateExe", exp));
				}
			}
			catch (Exception exp)
			{
				result.Result = false;
				result.Error = new CManageError(string.Format("Fehler bei der {0} Methode. Details: {1}", "CopyDMSUpdateExe", exp));
			}

            return result;
        }

        /// <summary>
        /// Polls every two seconds and returns false in every case, whether the lock file is gone
        /// or the wait was cancelled.
        /// </summary>
        public bool WaitWhileSetupLockIsPresent()
        {
            string setupLockPath = Path.Combine(Path.Combine(Data.DirectoryContext.DEF_ROOT, "Installation"), "SetupLock");

            while (File.Exists(setupLockPath))
            {
                // Writes to the console only in interactive sessions, so services do not log this
                // line.
                if (Environment.UserInteractive)
                {
                    Console.WriteLine("Wait while DEF_ROOT\\Installation\\SetupLock is present....");
                }
                if (CancelWaitForSetupLockIsPresent) break;
                System.Threading.Thread.Sleep(2000);
            }
            return false;
        }

        /// <summary>
        /// The data object's original sender is passed on, not this context.
        /// </summary>
        private void _Data_UADocSrvAccessChangedData(object sender, EventArgs e)
		{
			if (UADocSrvAccessChanged != null)
			{
				UADocSrvAccessChanged(sender, e);
			}
		}

		private void _Data_WFSrvAccessChangedData(object sender, EventArgs e)
		{
			if (WFSrvAccessChanged != null)
			{
				WFSrvAccessChanged(sender, e);
			}
		}

		private void _Data_JobSrvAccessChangedData(object sender, EventArgs e)
		{
			if (JobSrvAccessChanged != null)
			{
				JobSrvAccessChanged(sender, e);
			}
		}

		/// <summary>
		/// A false flag selects the Idle progress, message box and blockable-control
		/// implementations.
		/// </summary>
		public CSystemContext(bool bUseDialogResources)
		{
			try
			{
				_Data = new CSystemContextData();
				_Resources = new CSystemContextResources(bUseDialogResources);
			}
			catch (Exception exp)
			{
				throw exp;
			}

            RegisterEvent();
        }

		public CSystemContextData Data
		{
			get
			{
				return _Data;
			}
		}
		public CSystemContextResources Resources
		{
			get
			{
				return _Resources;
			}
		}
	}

	public class CSystemContextResources
	{
		private bool							_bUseDialogResources;
		private IDlgExportInfo					_ExportInfo;
		private IDlgExportDocCancelableInfo     _exportDocCancelableInfo;
		private IUAProgressInfo					_ProgressInfo;
		private IUAMessageBox					_IUAMessageBox;
		/// <summary>
		/// Public field, also reachable through SessionLockedDependantCtrls.
		/// </summary>
		public IGUIBlockableCtrls				_SessionLockedDependantCtrls;
        private UAPasswordInput                 _UAPasswdDialog;


        /// <summary>
        /// The setter rebuilds the progress, message box, export and blockable-control objects, so
        /// any value assigned to them before is lost. It leaves ExportDocCancelableInfo and
        /// UAPasswdDialog unchanged, and switching to false sets ExportInfo to null.
        /// </summary>
        public bool UseDialogResources
		{
			get 
			{ 
				return _bUseDialogResources;
			}

			set
			{
				_bUseDialogResources = value;
				if(_bUseDialogResources)
				{
					_ProgressInfo = new UAProgressInfo();
					_IUAMessageBox = new UAMessageBox();
					_ExportInfo = new DlgExportInfo();
                    _SessionLockedDependantCtrls = new GUIBlockableCtrls();
                }
				else
				{
					_ProgressInfo  = new IdleProgressBar();
					_IUAMessageBox = new IdleMessageBox();
                    _SessionLockedDependantCtrls = new IdleGUIBlockableCtrls();
                    _ExportInfo = null;
				}
			}
		}

		public IDlgExportInfo ExportInfo
		{
			get 
			{ 
				return _ExportInfo;
			}

			set 
			{ 
				_ExportInfo = value;
			}

        }

        public IDlgExportDocCancelableInfo ExportDocCancelableInfo
        {
            get
            {
                return _exportDocCancelableInfo;
            }

            set
            {
                _exportDocCancelableInfo = value;
            }

        }

        /// <summary>
        /// With false, ExportInfo, ExportDocCancelableInfo and UAPasswdDialog stay null, so callers
        /// must check them before use.
        /// </summary>
        public CSystemContextResources(bool bUseDialogResources)
		{
			_bUseDialogResources = bUseDialogResources;
			if (_bUseDialogResources)
			{
				_ProgressInfo = new UAProgressInfo();
				_IUAMessageBox = new UAMessageBox();
				_ExportInfo = new DlgExportInfo();
                _exportDocCancelableInfo = new DlgExportDocCancelableInfo();
                _SessionLockedDependantCtrls = new GUIBlockableCtrls();
                _UAPasswdDialog = new UAPasswordInput();
            }
			else
			{
                _SessionLockedDependantCtrls = new IdleGUIBlockableCtrls();
                _ProgressInfo = new IdleProgressBar();
				_IUAMessageBox = new IdleMessageBox();
			}
		}

		public IUAProgressInfo ProgressInfo
		{
			get 
			{ 
				return _ProgressInfo;
			}

			set 
			{ 
				_ProgressInfo = value;
			}
		}

		public IUAMessageBox MessageBox
		{
			get 
			{ 
				return _IUAMessageBox;
			}

			set 
			{ 
				_IUAMessageBox = value;
			}
		}

		public IGUIBlockableCtrls SessionLockedDependantCtrls
		{
			get
			{
				return _SessionLockedDependantCtrls;
			}
			set
			{
				_SessionLockedDependantCtrls = value;
			}
		}

        public UAPasswordInput UAPasswdDialog
        {
            get
            {
                return _UAPasswdDialog;
            }
            set
            {
                _UAPasswdDialog = value;
            }
        }

        /// <summary>
        /// Read from the environment on each access, not cached.
        /// </summary>
        public string WinUser
        {
            get
            {
                return System.Environment.UserName;
            }
        }
    }
    
}
