/*
 * Shows the sessions stored in the database in an Infragistics grid, keeps that list current, and
 * lets the user change the state of the selected sessions. After LoadData supplies the context, a
 * 5 s timer reloads the sessions on a pool thread and diffs them against the bound array by
 * SessionUID. Only when something changed is a rebind posted to the UI thread, which also restores
 * the selection. A separate 2 s timer re-fires InitializeRow, which recomputes each row's
 * countdown, colours and status text. The action methods write a requested state to the database
 * and mirror it on the local SessionInfo, keeping the prior state in LAST_SESSION_STATE so the
 * next reload can tell a pending request from a real change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using UAManagement.Helpers;
using common_cs.SessionMng;
using Dralalio.Context;
using Infragistics.Win;
using System.Timers;
using Infragistics.Win.UltraWinEditors;

namespace common_cs
{
    public partial class SessionMngViewerCtrl : UserControl
    {
        /// <summary>
        /// Set by ultraGrid1_DoubleClickRow or ultraGrid1_AfterRowActivate, depending on
        /// SelectSessionOnSingleKlick, just before SessionSelected is raised.
        /// </summary>
        public SessionInfo SelectedSession { get { return _SelectedSession; } set { _SelectedSession = value; } }

        /// <summary>
        /// Read when the layout is initialized, to attach the progress editor, and on every
        /// countdown tick and InitializeRow; changing it after layout does not attach or remove the
        /// editor.
        /// </summary>
        public bool EnableProgressColumn { get { return _EnableProgressColumn; } set { _EnableProgressColumn = value; } }

        public bool SelectSessionOnSingleKlick { get { return _SelectSessionOnSingleKlick; } set { _SelectSessionOnSingleKlick = value; } }
		/// <summary>
		/// The setter reapplies sorting and grouping at once through UpdateGroupView.
		/// </summary>
		public bool GroupView { get { return _GroupView; } set { _GroupView = value; UpdateGroupView(); } }

		public event EventHandler<EventArgs> SessionSelected;

		private CSystemContext _sysContex;

		/// <summary>
		/// Local clock minus database clock, set in LoadData. InitializeRow subtracts it from
		/// DateTime.Now so LastPing, a database time, is compared on one clock: local 10:00:05
		/// against DB 10:00:00 gives 5 s.
		/// </summary>
		private TimeSpan _DbTimeDiff;

		/// <summary>
		/// Cache from UserID to display name, filled by InitializeRow only for two-character IDs; a
		/// failed lookup stores the ID itself, so each ID is queried once.
		/// </summary>
		private Dictionary<string, string> _userNames = new Dictionary<string, string>();

		private System.Timers.Timer _RefreshContdownColumn;
		private System.Timers.Timer _SesionsRefresh;
		/// <summary>
		/// The array bound as the grid's DataSource. It is replaced only inside the posted UI
		/// callback of UpdateSessions, and rows, group rows and action methods look sessions up in
		/// it by SessionUID.
		/// </summary>
		private SessionInfo[] _Sessions;

		/// <summary>
		/// Used to post rebinds from the background reload to the thread that created the control;
		/// UpdateSessions captures the current context if none existed at construction.
		/// </summary>
		private SynchronizationContext _syncContext;
		/// <summary>
		/// Created with the progress editor; its Minimum and Maximum scale the countdown value in
		/// InitializeRow.
		/// </summary>
		private StatusProgressCtrl _ProgressBarGUI;
        private bool _EnableProgressColumn = true;
		
		private SessionInfo _SelectedSession;
        private bool _SelectSessionOnSingleKlick;
		private bool _GroupView;

		/// <summary>
		/// Static, so shared by every instance of the control; serializes background reloads so
		/// overlapping 5 s ticks never diff the list at the same time.
		/// </summary>
		static object _LockDataDBRead = new object();
		/// <summary>
		/// Also static; keeps the rebind of the DataSource and the countdown row refresh from
		/// running inside each other.
		/// </summary>
		static object _LockDataSource = new object();

		/// <summary>
		/// Both timers are System.Timers.Timer: the countdown every 2 s, raised on the control's
		/// thread, and the reload every 5 s on a pool thread. They start before LoadData supplies _sysContex.
		/// </summary>
		public SessionMngViewerCtrl()
        {
            InitializeComponent();

            // Assigned after InitializeComponent so it overrides any designer font.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _RefreshContdownColumn = new System.Timers.Timer();
            _RefreshContdownColumn.Interval = 2000;
            _RefreshContdownColumn.Elapsed += _Refresh_Elapsed;
            _RefreshContdownColumn.SynchronizingObject = this;
            _RefreshContdownColumn.Start();

			_SesionsRefresh = new System.Timers.Timer();
			_SesionsRefresh.Interval = 5000;
			_SesionsRefresh.Elapsed += _SesionsRefresh_Elapsed;
			// This timer has no SynchronizingObject, so its handler runs on a pool thread; that
			// handler only starts a task and touches no controls.
			_SesionsRefresh.Start();

			_syncContext = SynchronizationContext.Current;
			CHelpers.SetInfragisticsCtrlGermanLanguage();

			// Group-by rows appear when GroupView groups by ParentSessionUID; this handler colours
			// and labels them.
			this.ultraGrid1.InitializeGroupByRow += UltraGrid1_InitializeGroupByRow;

		}

		private void UltraGrid1_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
		{
			var session = _Sessions.FirstOrDefault(s => s.SessionUID == e.Row.Rows[0].Cells["SESSIONUID"].Value.ToString());
			if (IsMaintainceMode(session.SessionState))
				e.Row.Appearance.BackColor = Color.Orange;
			else
				e.Row.Appearance.BackColor = Color.FromArgb(0, 0, 0, 0);

			string description = $"{e.Row.Rows[0].Cells["AppName"].Value}.exe - {e.Row.Rows[0].Cells["MachineName"].Value}\\{e.Row.Rows[0].Cells["WinUserName"].Value} - Sitzungen: {e.Row.Rows.Count} - Status: {GetStatTooltipText((SESSION_STATE)e.Row.Rows[0].Cells["SessionState"].Value)}";
			e.Row.Description = description;
		}

		private void _SesionsRefresh_Elapsed(object sender, ElapsedEventArgs e)
		{
			UpdateSessions();
		}

		/// <summary>
		/// Closing disposes both timers, so after this call no further reload or countdown tick is
		/// raised.
		/// </summary>
		public void StopPolling()
		{
			_RefreshContdownColumn.Stop();
			_RefreshContdownColumn.Close();
			_SesionsRefresh.Stop();
			_SesionsRefresh.Close();
		}

		/// <summary>
		/// Diff by SessionUID, e.g. bound {A,B} and database {B,C}: del {A}, add {C}, intersect
		/// {B}. newSource starts as a copy of the bound list, A is removed, C is appended and B is
		/// replaced only if a compared field differs, so existing rows keep their order.
		/// </summary>
		void UpdateSessions()
		{

			if (_syncContext == null)
				_syncContext = SynchronizationContext.Current;

			Task.Run(() =>
			{
				lock (SessionMngViewerCtrl._LockDataDBRead)
				{
					_sysContex.Data.SessionMng.DisposeExpiredSessions();
					SessionInfo[] sessions;
					CSessionMng.GetAllSessions(out sessions, _sysContex.Data.DBContext.ConnStrUD);
					List<SessionInfo> newSource = new List<SessionInfo>();


					// On the first load _Sessions is still null; an empty array gives Except and
					// Intersect a source, and then every database session lands in add.
					if (_Sessions != null && _Sessions.Length > 0)
					{
						newSource.AddRange(_Sessions);
					}
					else
					{
						_Sessions = new SessionInfo[0];
					}


					// Computed against the bound list before any change, as are add and intersect,
					// so the three sets never overlap.
					var del = _Sessions.Select(s => s.SessionUID).Except(sessions.Select(s => s.SessionUID)).ToArray();

					// Löschen
					foreach (var delSession in del)
						newSource.RemoveAll(s => s.SessionUID == delSession);

					string[] add = null;
					add = sessions.Select(s => s.SessionUID).Except(_Sessions.Select(s => s.SessionUID)).ToArray();
					foreach (var addSession in add)
						newSource.Add(sessions.FirstOrDefault(s => s.SessionUID == addSession));


					bool anyDifferences = false;
					var intersect = sessions.Select(s => s.SessionUID).Intersect(_Sessions.Select(s => s.SessionUID)).ToArray();
					// Update
					foreach (var intSession in intersect)
					{
						var idx = newSource.FindIndex(s => s.SessionUID == intSession);
						var newSession = sessions.First(s => s.SessionUID == intSession);
						// The database SessionState is compared with the local LAST_SESSION_STATE,
						// not with SessionState, because a local action puts the requested state
						// in SessionState. If the database still reports the pre-action state and
						// nothing else changed, the entry is left alone and the pending request
						// stays on screen.
						if (newSession.MandLockTyp == newSource[idx].MandLockTyp &&
							 newSession.ModulLockTyp == newSource[idx].ModulLockTyp &&
							 newSession.UserID == newSource[idx].UserID &&
							 newSession.SN == newSource[idx].SN &&
							 newSession.LicModel == newSource[idx].LicModel &&
							 newSession.Modul == newSource[idx].Modul &&
							 newSession.MandNr == newSource[idx].MandNr &&
							 newSession.Kanzlei == newSource[idx].Kanzlei &&
							 newSession.Betrieb == newSource[idx].Betrieb &&
							 newSession.LicType == newSource[idx].LicType &&
							 newSession.Info == newSource[idx].Info &&
							 newSession.LastPing == newSource[idx].LastPing &&
							 newSession.PingInterval == newSource[idx].PingInterval &&
							 newSession.SessionState == newSource[idx].LAST_SESSION_STATE)
						{
							continue;
						}

						// Another field changed but the database state is still the pre-action
						// one. For example, ResetMandLock writes only the lock type NONE, so its
						// local OPEN_REFRESH_SETTINGS_REQUESTED and LAST value are copied onto the
						// fresh object and survive the replace.
						if (newSession.SessionState == newSource[idx].LAST_SESSION_STATE)
						{
							newSession.SessionState = newSource[idx].SessionState;
							newSession.LAST_SESSION_STATE = newSource[idx].LAST_SESSION_STATE;
						}

						// Removed and reinserted at the same index so the replaced session keeps
						// its position.
						newSource.RemoveAt(idx);
						newSource.Insert(idx, newSession);
						anyDifferences = true;
					}

					// Without any added, removed or changed session nothing is posted, so the grid
					// is not rebound and the selection is not disturbed.
					if (del.Length > 0 || add?.Length > 0 || anyDifferences)
						_syncContext.Post(o =>
						{
							lock (_LockDataSource)
							{
								// The selection is captured as UIDs before rebinding, because the
								// rebind rebuilds the rows; each UID is then found again,
								// including inside group rows.
								var selSessions = GetSelectedSessions();
								// Assigned before the DataSource so the InitializeRow events
								// raised by the rebind find the new objects in _Sessions.
								_Sessions = newSource.ToArray();
								ultraGrid1.DataSource = _Sessions;
								if (selSessions != null && selSessions.Length > 0)
									foreach (var s in selSessions)
									{
										var row = FindRowByColValue("SESSIONUID", s, ultraGrid1.Rows);
										if (row != null)
											row.Selected = true;
									}
							}


						}, null);
				}
			});
		}

		/// <summary>
		/// Depth-first search that descends into group-by rows and compares the cell's value as a
		/// string; it returns the first matching data row, or null.
		/// </summary>
		UltraGridRow FindRowByColValue(string columnName, string sValue, RowsCollection rows)
		{
			foreach (var row in rows)
			{
				if (row is UltraGridGroupByRow)
				{
					var child = FindRowByColValue(columnName, sValue, (row as UltraGridGroupByRow).Rows);
					if (child != null)
						return child;
					continue;
				}

				if (sValue == row.Cells[columnName].Value.ToString())
					return row;
			}
			return null;
		}

		/// <summary>
		/// Re-raises InitializeRow for every row, and the true argument includes child rows under
		/// groups. That is what advances the countdowns and colours every 2 s without reloading any
		/// data.
		/// </summary>
		private void _Refresh_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            lock (_LockDataSource)
            {
                if (EnableProgressColumn)
                {
                    ultraGrid1.Rows.Refresh(RefreshRow.FireInitializeRow, true);
                }

            }


        }

		/// <summary>
		/// Must be called before the reload timer's first tick can work, since UpdateSessions reads
		/// _sysContex. The offset is measured once here, and the first load then starts at once
		/// instead of after 5 s.
		/// </summary>
		public void LoadData(CSystemContext sysContext)
        {
			_sysContex = sysContext;
			var currTime = CDbFunctions.GetDBTime(sysContext.Data.DBContext.DbType, sysContext.Data.DBContext.ConnStrUD);
			this._DbTimeDiff = DateTime.Now - currTime.Value;

			UpdateSessions();
      
        }

        /// <summary>
        /// For each selected UID the requested state goes to the database first and is then
        /// mirrored locally, with the previous state kept in LAST_SESSION_STATE for the comparison
        /// in UpdateSessions. The grid shows it at the next InitializeRow.
        /// </summary>
        internal void SessionActivate()
        {
            var selSessions = GetSelectedSessions();
            if (selSessions?.Length > 0)
            {
                foreach (var selSession in selSessions)
                {

                    CSessionMng.UpdateSessionState(selSession, SESSION_STATE.DEACTIVATED_ACTIVATION_REQUESTED, _sysContex.Data.DBContext.ConnStrUD);
                    var sessionInfo = _Sessions.FirstOrDefault(s => s.SessionUID == selSession);
						sessionInfo.LAST_SESSION_STATE = sessionInfo.SessionState;
						sessionInfo.SessionState = SESSION_STATE.DEACTIVATED_ACTIVATION_REQUESTED;
				}
			}
        }

        /// <summary>
        /// Only parent sessions, whose SessionUID equals their ParentSessionUID, are sent into
        /// maintenance; selected child sessions are skipped.
        /// </summary>
        internal void SessionMaintenanceActivate()
        {
            var selSessions = GetSelectedSessions();
            if (selSessions?.Length > 0)
            {
                foreach (var selSession in selSessions)
                {
						var sessionInfo = _Sessions.FirstOrDefault(s => s.SessionUID == selSession);
						if (sessionInfo.SessionUID == sessionInfo.ParentSessionUID)
						{
							CSessionMng.UpdateSessionState(selSession, SESSION_STATE.MAINTAINCE_REQUESTED, _sysContex.Data.DBContext.ConnStrUD);
							sessionInfo.LAST_SESSION_STATE = sessionInfo.SessionState;
							sessionInfo.SessionState = SESSION_STATE.MAINTAINCE_REQUESTED;
						}
				}
			}
        }

		/// <summary>
		/// Acts only on parent sessions that are currently MAINTAINCE_ACTIVATED or MAINTAINCE_MODE,
		/// and requests a settings refresh for them.
		/// </summary>
		internal void SessionMaintenanceReset()
		{
			var selSessions = GetSelectedSessions();
			if (selSessions?.Length > 0)
			{
				foreach (var selSession in selSessions)
				{
					var sessionInfo = _Sessions.FirstOrDefault(s => s.SessionUID == selSession);
					if (sessionInfo.SessionUID == sessionInfo.ParentSessionUID)
					{
						if ((sessionInfo.SessionState == SESSION_STATE.MAINTAINCE_ACTIVATED) ||
							 (sessionInfo.SessionState == SESSION_STATE.MAINTAINCE_MODE))
						{
							CSessionMng.UpdateSessionState(selSession, SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED, _sysContex.Data.DBContext.ConnStrUD);
							sessionInfo.LAST_SESSION_STATE = sessionInfo.SessionState;
							sessionInfo.SessionState = SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED;
						}
					}
				}
			}
		}

		/// <summary>
		/// Requests deactivation for every selected session regardless of its current state.
		/// </summary>
		internal void SessionDeactivate()
        {
            var selSessions = GetSelectedSessions();
            if (selSessions?.Length > 0)
            {
                foreach (var selSession in selSessions)
                {
					var sessionInfo = _Sessions.FirstOrDefault(s => s.SessionUID == selSession);
					CSessionMng.UpdateSessionState(selSession, SESSION_STATE.OPEN_DEACTIVATION_REQUESTED, _sysContex.Data.DBContext.ConnStrUD);
					sessionInfo.LAST_SESSION_STATE = sessionInfo.SessionState;
					sessionInfo.SessionState = SESSION_STATE.OPEN_DEACTIVATION_REQUESTED;
				}
			}
        }

        /// <summary>
        /// Only sessions holding an EXCLUSIVE client lock change. The database receives lock type
        /// NONE while only the local state shows the refresh request, and UpdateSessions keeps that
        /// local state through the next reload.
        /// </summary>
        internal void ResetMandLock()
        {
            var selSessions = GetSelectedSessions();
            if (selSessions?.Length > 0)
            {
                foreach (var selSession in selSessions)
                {
                    var session = _Sessions.FirstOrDefault(s => s.SessionUID == selSession);
                    if (session.MandLockTyp == LOCK_TYPE.EXCLUSIVE)
                    {
						session.LAST_SESSION_STATE = session.SessionState;
						session.SessionState = SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED;
						CSessionMng.UpdateSessionMandLockType(selSession, LOCK_TYPE.NONE, _sysContex.Data.DBContext.ConnStrUD);
                    }
                }
            }
        }


        /// <summary>
        /// Requests a settings refresh for every selected session regardless of its current state.
        /// </summary>
        internal void RefreshSettings()
        {
            var selSessions = GetSelectedSessions();
            if (selSessions?.Length > 0)
            {
                foreach (var selSession in selSessions)
                {

                    CSessionMng.UpdateSessionState(selSession, SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED, _sysContex.Data.DBContext.ConnStrUD);
					var session = _Sessions.FirstOrDefault(s => s.SessionUID == selSession);
					session.LAST_SESSION_STATE = session.SessionState;
					session.SessionState = SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED;
				}
			}

        }



        /// <summary>
        /// Returns null, not an empty array, when nothing is selected, which is why callers test
        /// with ?.Length. A selected group row stands for its first child session only. The UID is
        /// read from the cell's display text.
        /// </summary>
        public string[] GetSelectedSessions()
        {
            if(this.ultraGrid1.Selected.Rows.Count < 1)
                return null;

            List <string> sessions = new List<string>();
            for (int i = 0; i < this.ultraGrid1.Selected.Rows.Count; ++i)
            {
                var curRow = this.ultraGrid1.Selected.Rows[i];
                if (curRow is UltraGridGroupByRow)
                {
                    curRow = (curRow as UltraGridGroupByRow).Rows[0];
                }

                if(curRow.Cells != null)
                    sessions.Add(curRow.Cells["SESSIONUID"].Text);

            }
            return sessions.ToArray();
        }



		/// <summary>
		/// Same selection rules as GetSelectedSessions, but it returns the bound SessionInfo
		/// objects through ListObject instead of their UIDs.
		/// </summary>
		public SessionInfo[] GetSelectedSessionInfos()
		{
			if (this.ultraGrid1.Selected.Rows.Count < 1)
				return null;

			List<SessionInfo> sessions = new List<SessionInfo>();
			for (int i = 0; i < this.ultraGrid1.Selected.Rows.Count; ++i)
			{
				var curRow = this.ultraGrid1.Selected.Rows[i];
				if (curRow is UltraGridGroupByRow)
				{
					curRow = (curRow as UltraGridGroupByRow).Rows[0];
				}

				if (curRow.Cells != null)
					sessions.Add((SessionInfo)curRow.ListObject);

			}
			return sessions.ToArray();
		}

		/// <summary>
		/// Runs when the grid builds its layout. Captions are matched by their default text, the
		/// property name, and then renamed or the column hidden. BeginUpdate and EndUpdate suppress
		/// repainting while columns change, and sorting is applied last, once the columns exist.
		/// </summary>
		private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {

            if (EnableProgressColumn)
            {
                UltraControlContainerEditor ceProgress = CreateLastPingEditorCtrl();
                ultraGrid1.DisplayLayout.Bands[0].Columns["REFRESH_COUNTDOWN"].EditorComponent = ceProgress;
            }

            ultraGrid1.BeginUpdate();

            for (int i = 0; i <ultraGrid1.DisplayLayout.Bands[0].Columns.Count; ++i)
            {
                var lblCaption = ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption;
                var col = ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition;

                // Matches only the original captions; a caption already renamed falls through to
                // default and is written back unchanged.
                switch (ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption)
                {
                    case "UserID":
                        lblCaption = "Kürzel";
                        break;
                    case "ClientType":
                        lblCaption = "Client-Typ";
                        break;
                    case "ModulLockTyp":
                        lblCaption = "Modul-Sperre";
                        break;
                    case "MandLockTyp":
                        lblCaption = "Mandant-Sperre";
                        break;
                    case "SessionUID":
                        lblCaption = "Sitzung";
                        break;
                    case "ParentSessionUID":
                        lblCaption = "Hauptsitzung";
                        break;
                    case "Fibu":
                        ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                        break;
                    case "SessionState":
                        ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                        break;
                    case "PingInterval":
                        ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                        break;
                    case "LicModel":
                        lblCaption = "Lizenz-Model";
                        break;
                    case "LicType":
                        lblCaption = "Lizenz-Typ";
                        break;
                    case "MandNr":
                        lblCaption = "Mandant";
                        break;
                    case "Info":
                        ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                        break;
                    case "LoginTime":
                        lblCaption = "Erstellt am";
                        break;
                    case "LastPing":
                        lblCaption = "Verlängert am";
                        break;
                    case "AppName":
                        lblCaption = "App-Name";
                        break;
                    case "MachineName":
                        lblCaption = "Computername";
                        break;
                    case "WinUserName":
                        lblCaption = "Win.-Konto";
                        break;
                    case "ProcessID":
                        lblCaption = "PID";
                        break;

                    case "AssemblyVersion":
                        lblCaption = "PID";
                        break;

					// The status column is hidden when the progress column is disabled, but it
					// still gets its width.
					case "Aktualisierung":
                        lblCaption = "Status";
                        if(!EnableProgressColumn)
                            ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                        ultraGrid1.DisplayLayout.Bands[0].Columns[i].Width = 100;
                       break;

                    default:
                        break;
                }
                ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = lblCaption;
            }

			UpdateGroupView();

			ultraGrid1.EndUpdate();
        }

		/// <summary>
		/// SortedColumns.Add takes key, descending and groupBy: both branches sort ParentSessionUID
		/// then LoginTime ascending, and only GroupView groups by ParentSessionUID and expands
		/// every group. The group-by box stays hidden either way.
		/// </summary>
		private void UpdateGroupView()
		{
			if (GroupView)
			{
				ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
				ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Clear();
				ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Add("ParentSessionUID", true, true);
				ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Add("LoginTime", false, false);
				ultraGrid1.Rows.ExpandAll(true);
			}
			else
			{
				ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
				ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Clear();
				ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Add("ParentSessionUID", true, false);
				ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Add("LoginTime", false, false);
			}
		}

		/// <summary>
		/// The container editor draws each REFRESH_COUNTDOWN cell by assigning the cell value, a
		/// StatusValue, to the rendering control's Value property.
		/// </summary>
		UltraControlContainerEditor CreateLastPingEditorCtrl()
        {
            UltraControlContainerEditor ceProgress = new UltraControlContainerEditor();
            _ProgressBarGUI = new StatusProgressCtrl();
            ceProgress.RenderingControl = _ProgressBarGUI;
            ceProgress.RenderingControlPropertyName = "Value";
            System.Windows.Forms.Application.DoEvents();
            return ceProgress;
        }

        /// <summary>
        /// Runs for every row on binding and on each 2 s refresh. A session whose Info is
        /// "FC_ENABLED" gets cyan and any other white, but only while its state is not in progress.
        /// An in-progress state gets a countdown towards its next expected ping, shown as progress.
        /// </summary>
        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            var sessionInfo = _Sessions.FirstOrDefault(s => s.SessionUID == e.Row.Cells["SESSIONUID"].Value.ToString());

            int progress = 0;
            bool has_financial_closing = sessionInfo.Info == "FC_ENABLED";
            bool StateInProgess = IsStateInProgess(sessionInfo?.SessionState);
            var rowColor = has_financial_closing ? Color.Cyan : Color.White;
			if (!StateInProgess && e.Row.Appearance.BackColor != rowColor)
				e.Row.Appearance.BackColor = rowColor;

				if (EnableProgressColumn & StateInProgess)
            {
                DateTime LastPing = sessionInfo.LastPing.Value;
                // Time since the last ping on the database clock, using the offset from LoadData.
                TimeSpan timeout = DateTime.Now - _DbTimeDiff - LastPing;

                TimeSpan span = TimeSpan.FromMinutes(sessionInfo.PingInterval);

                TimeSpan RefreshCuntDown;
                // Past one interval the countdown wraps: PingInterval 1 gives span 60 s, and a
                // timeout of 150 s leaves 150 mod 60 = 30 s.
                if (timeout > span)
                    RefreshCuntDown = span - TimeSpan.FromSeconds(timeout.TotalSeconds % span.TotalSeconds);
                else
                    RefreshCuntDown = span - timeout;

                // Elapsed share of the interval scaled to the bar: with a Maximum of 100, 30 s
                // left of 60 s gives 100 - 50 = 50, then clamped to the bar's range.
                progress = (_ProgressBarGUI.Maximum -  (int)((RefreshCuntDown.TotalSeconds * (_ProgressBarGUI.Maximum) / span.TotalSeconds)));
                progress = Math.Min(Math.Max(progress, _ProgressBarGUI.Minimum), _ProgressBarGUI.Maximum);

                // A full bar means the countdown ran out: the bar restarts at Minimum and the row
                // turns light green. While still counting, the row is yellow.
                if (progress == _ProgressBarGUI.Maximum)
                {
                    progress = _ProgressBarGUI.Minimum;

                    if(StateInProgess)
						e.Row.Appearance.BackColor = Color.LightGreen;
                }
                else if (StateInProgess && (e.Row.Appearance.BackColor != Color.Yellow))
					e.Row.Appearance.BackColor = Color.Yellow;
				  
            }

            // CLOSED is not an in-progress state, so this only sets the cell's progress value; the
            // colour stays cyan or white.
            if (sessionInfo != null && sessionInfo.SessionState == SESSION_STATE.CLOSED)
            {
                progress = 100;
            }


            string tooltip = GetStatTooltipText(sessionInfo?.SessionState);
            string statusText = GetStatText(sessionInfo?.SessionState);
            e.Row.Cells["REFRESH_COUNTDOWN"].Value = new StatusValue { process = progress, statusText = statusText };

            // Assigned only when it differs, to avoid rewriting an unchanged tooltip on every
            // refresh.
            if(e.Row.Cells["REFRESH_COUNTDOWN"].ToolTipText != tooltip)
                e.Row.Cells["REFRESH_COUNTDOWN"].ToolTipText = tooltip;


            // Only two-character IDs are looked up, once each, over a new ODBC connection. Any
            // exception caches the ID itself so the query is not retried.
            if (!string.IsNullOrEmpty(sessionInfo.UserID))
            {
                if (sessionInfo.UserID?.Length == 2 && !_userNames.ContainsKey(sessionInfo.UserID))
                {
										try
                    {
                        using (var con = new System.Data.Odbc.OdbcConnection(_sysContex.Data.DBContext.ConnStrUD))
                        {
                            con.Open();
                            _userNames.Add(sessionInfo.UserID, UAManagement.FENSAREX.User.GetById(sessionInfo.UserID, con).NAME);                                                    
                        }
                    }
										catch
                    {
                        _userNames.Add(sessionInfo.UserID, sessionInfo.UserID);
                    }
                }
				        
                e.Row.Cells["UserName"].Value = _userNames[sessionInfo.UserID];
            }

			// Cells whose text is "NONE", such as an enum member of that name, are hidden in this
			// row only.
			for (int i = 0; i < e.Row.Cells.Count; ++i)
			{
				if (e.Row.Cells[i].Value?.ToString() == "NONE")
				{
					e.Row.Cells[i].Hidden = true;
				}
					
			}

			// Without a serial number the licence type and licence model cells are hidden as well.
			if (string.IsNullOrEmpty(e.Row.Cells["SN"].Value?.ToString()))
			{
				e.Row.Cells["SN"].Hidden = true;
				e.Row.Cells["LicType"].Hidden = true;
				e.Row.Cells["LicModel"].Hidden = true;
			}
			
		}


		/// <summary>
		/// Null and the five settled states listed give false. Any other state, such as the
		/// *_REQUESTED states, SHUTDOWN or MAINTAINCE_WAIT_FOR_USER, counts as in progress and gets
		/// a countdown.
		/// </summary>
		public bool IsStateInProgess(SESSION_STATE? sessionState)
		{
			if (!sessionState.HasValue)
				return false;

			if (sessionState == SESSION_STATE.OPEN_RUNNING
					|| sessionState == SESSION_STATE.DEACTIVATED
					|| sessionState == SESSION_STATE.CLOSED
					|| sessionState == SESSION_STATE.MAINTAINCE_MODE
					|| sessionState == SESSION_STATE.MAINTAINCE_ACTIVATED)
				return false;

			return true;
		}

		/// <summary>
		/// True for MAINTAINCE_MODE, MAINTAINCE_REQUESTED, MAINTAINCE_ACTIVATED and
		/// MAINTAINCE_WAIT_FOR_USER; false for null and every other state.
		/// </summary>
		public bool IsMaintainceMode(SESSION_STATE? sessionState)
		{
			if (!sessionState.HasValue)
				return false;

			if (sessionState == SESSION_STATE.MAINTAINCE_MODE)
				return true;

			if (sessionState == SESSION_STATE.MAINTAINCE_REQUESTED
					|| sessionState == SESSION_STATE.MAINTAINCE_ACTIVATED
					|| sessionState == SESSION_STATE.MAINTAINCE_WAIT_FOR_USER)
				return true;

			return false;

		}

		/// <summary>
		/// Short label for the status cell. Null gives an empty string, and a state without a case
		/// keeps its enum name.
		/// </summary>
		private string GetStatText(SESSION_STATE? sessionState)
		{
			if (!sessionState.HasValue)
				return "";

			string statusText = sessionState.ToString();
			switch(sessionState)
			{
				case SESSION_STATE.OPEN_RUNNING:
					statusText = "Aktiv";
					break;

				case SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED:
					statusText = "Konfigurieren";
					break;

				case SESSION_STATE.OPEN_DEACTIVATION_REQUESTED:
					statusText = "Deaktivieren";
					break;

				case SESSION_STATE.DEACTIVATED_ACTIVATION_REQUESTED:
					statusText = "Aktivieren";
					break;

				case SESSION_STATE.DEACTIVATED:
					statusText = "Deaktiviert";
					break;

				case SESSION_STATE.SHUTDOWN:
					statusText = "beenden";
					break;

				case SESSION_STATE.CLOSED:
					statusText = "beendet";
					break;

				case SESSION_STATE.MAINTAINCE_MODE:
					statusText = "Wartung";
					break;

				case SESSION_STATE.MAINTAINCE_REQUESTED:
					statusText = "Wartung anfragen";
					break;

				case SESSION_STATE.MAINTAINCE_ACTIVATED:
					statusText = "Wartung";
					break;

				case SESSION_STATE.MAINTAINCE_WAIT_FOR_USER:
					statusText = "Benutzerabmeldung";
					break;


			}

			return statusText;
		}

		/// <summary>
		/// Longer text for tooltips and group descriptions. CLOSED has no case here, so it shows as
		/// its enum name.
		/// </summary>
		private string GetStatTooltipText(SESSION_STATE? sessionState)
		{

			if (!sessionState.HasValue)
				return "";

			string tooltip = sessionState.ToString(); ;

			switch (sessionState)
			{
				case SESSION_STATE.OPEN_RUNNING:
					tooltip = "aktiv";
					break;

				case SESSION_STATE.OPEN_REFRESH_SETTINGS_REQUESTED:
					tooltip = "Aktualisiere Konfiguration, bitte warten ...";
					break;

				case SESSION_STATE.OPEN_DEACTIVATION_REQUESTED:
					tooltip = "Deaktiviere Prozess, bitte warten ...";
					break;

				case SESSION_STATE.DEACTIVATED_ACTIVATION_REQUESTED:
					tooltip = "Aktiviere Prozess, bitte warten ...";
					break;

				case SESSION_STATE.DEACTIVATED:
					tooltip = "Prozess deaktiviert";
					break;

				case SESSION_STATE.SHUTDOWN:
					tooltip = "Beende Prozess, bitte warten ...";
					break;

				case SESSION_STATE.MAINTAINCE_MODE:
					tooltip = "Aktiviere Wartungsmodus, bitte warten ...";
					break;

				case SESSION_STATE.MAINTAINCE_REQUESTED:
					tooltip = "Wartungsmodus wird angefordert, bitte warten ...";
					break;

				case SESSION_STATE.MAINTAINCE_ACTIVATED:
					tooltip = "Wartungsmodus aktiviert";
					break;

				case SESSION_STATE.MAINTAINCE_WAIT_FOR_USER:
					tooltip = "Wartungsmodus aktiviert, warte auf Benutzerabmeldungen ...";
					break;


			}

			return tooltip;
		}

		/// <summary>
		/// Ignored in single-click mode, where row activation already selects. A group row resolves
		/// to its first child session.
		/// </summary>
		private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {

            if (SelectSessionOnSingleKlick)
                return;

            var row = e.Row;
            if (row is UltraGridGroupByRow)
            {
                row = (row as UltraGridGroupByRow).Rows[0];
            }
            _SelectedSession = (SessionInfo)row.ListObject;
            SessionSelected?.Invoke(this, new EventArgs());
        }

        private void ultraGrid1_ClickCell(object sender, ClickCellEventArgs e)
        {

        }

        private void SessionMngViewerCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {

        }


        /// <summary>
        /// Selects only in single-click mode. ActiveRow can be null, for example after a rebind,
        /// and such an activation is ignored.
        /// </summary>
        private void ultraGrid1_AfterRowActivate(object sender, EventArgs e)
        {
            if (!SelectSessionOnSingleKlick)
                return;

            if (this.ultraGrid1.ActiveRow == null)
                return;

            var row = this.ultraGrid1.ActiveRow;
            if (row is UltraGridGroupByRow)
            {
                row = (row as UltraGridGroupByRow).Rows[0];
            }

            _SelectedSession = (SessionInfo)row.ListObject;
            SessionSelected?.Invoke(this, new EventArgs());

        }
    }
}
