/*
 * Moves the archive's base segment number forward after a configured daily clock time has passed.
 * Initialize and Run both read ARC_SEG_OFFS_UPDATE_TIME and copy its minute count into
 * Container.Interval. Run then checks whether the configured clock time fell between the previous
 * run and now. When it did, SetSegmentOffSet reads the current SYS_ARC_BASE_SEG value and scans
 * the segment files in the SYSAKTLOPATH directory with FindNewMaxOffSet. It rewrites
 * SYS_ARC_BASE_SEG only when the result passes its bounds checks. _lastRunTime is the only state
 * kept between runs.
 */
using System;


using UAManagement.Helpers;
using System.Text.RegularExpressions;
using System.Data.Odbc;
using UAManagement.Context;
using Dralalio.Context;
using System.Data;
using System.IO;
using UAManagement.Logging;

namespace Dralalio.UACommon.ArchivServiceActions
{
	public class ArcSegOffsUpdater : IArchivServiceAction
	{
		CSystemContext _sysContext;
		#region Properties
		bool _Canceled = false;
		/// <summary>
		/// Holds the database time of the previous run that got as far as reading it. It stays null
		/// until the first run, which seeds it with the current database time.
		/// </summary>
		private DateTime? _lastRunTime = null;
		private string _sID = Guid.NewGuid().ToString("N");
		ArchivServiceContainer _Container;
		public string ID
		{
			get
			{
				return this._sID;
			}
		}
		public bool Canceled
		{
			get
			{
				return this._Canceled;
			}
			set
			{
				this._Canceled = value;
			}
		}

		public bool AllowMultipleInstances
		{
			get { return false; }
		}
		public ArchivServiceContainer Container
		{
			get
			{
				return _Container;
			}
			set
			{
				_Container = value;
			}
		}
		#endregion

		#region Constructors
		public ArcSegOffsUpdater(CSystemContext sysContext)
		{
			this._sysContext = sysContext;
		}
		#endregion

		#region Methods
		public void Initialize()
		{
			using (OdbcConnection con = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
			{
				con.Open();

				int? parameterValue = 0;
				string parameterCharValue = "";
				string executionLogCharValue = "";

				CBaseContext.LoadSysPara("ARC_SEG_OFFS_UPDATE_TIME", ref parameterValue, ref parameterCharValue, ref executionLogCharValue, con);

				// A value of 0 or an empty time text disables the action and leaves the interval
				// unchanged.
				if (parameterValue == 0 || parameterCharValue?.Length <= 0) return;

				// The parameter is in minutes and the interval is in milliseconds, so 15 becomes
				// 900000. The interval is only assigned when it differs.
				if ((parameterValue * (60 * 1000)) != this.Container.Interval) this.Container.Interval = parameterValue.Value * (60 * 1000);
			}
		}
		public void Run()
		{
			DateTime? dbTime = null;
			try
			{
				using (OdbcConnection con = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
				{
					con.Open();
					dbTime = CDbFunctions.GetDBTime(this._sysContext.Data.DBContext.DbType, con);

					// On the first run the window starts at the current database time. A scheduled
					// time before startup is therefore not caught up; only one exactly equal to
					// now would match.
					if (!this._lastRunTime.HasValue) this._lastRunTime = dbTime;

					int? parameterValue = 0;
					string parameterCharValue = "";
					string executionLogCharValue = "";

					CBaseContext.LoadSysPara("ARC_SEG_OFFS_UPDATE_TIME", ref parameterValue, ref parameterCharValue, ref executionLogCharValue, con);

					if (parameterValue == 0 || parameterCharValue?.Length <= 0) return;

					if ((parameterValue * (60 * 1000)) != this.Container.Interval) this.Container.Interval = parameterValue.Value * (60 * 1000);

					// The text must be a 24-hour HH:mm:ss time such as 03:00:00. Anything else
					// ends the run without action, but the finally block still advances
					// _lastRunTime.
					if (!Regex.IsMatch(parameterCharValue, @"^(0[0-9]|1[0-9]|2[0-3]):[0-5][0-9]:[0-5][0-9]$")) return;

					string[] timeParts = parameterCharValue.Split(':');
					DateTime dtParameter = new DateTime(dbTime.Value.Year, dbTime.Value.Month, dbTime.Value.Day, int.Parse(timeParts[0]), int.Parse(timeParts[1]), int.Parse(timeParts[2]));
					// Puts the scheduled time on the database date. When that lies ahead of now it
					// is moved back one day, so 23:30:00 checked at 10:00 becomes yesterday 23:30,
					// the latest occurrence not in the future.
					if (dtParameter > dbTime.Value) dtParameter = dtParameter.AddDays(-1);

					// Fires when that occurrence lies in the window from the previous run to now.
					// For example, a previous run at 02:55, now 03:05 and a parameter of 03:00:00
					// fire. The next run moves the window past 03:00, so each occurrence fires
					// once.
					if (dtParameter <= dbTime && dtParameter >= this._lastRunTime)
					{
						SetSegmentOffSet();
						CHelpFunctions.LogIfNotRunAsService("Run: Check Segment-Offset", ConsoleColor.Yellow);
					}

				}
			}
			finally
			{
				// Advances the window even when the run returned early or threw, as long as the
				// database time was read.
				if (dbTime.HasValue) this._lastRunTime = dbTime;
			}
		}

		private void SetSegmentOffSet()
		{
			var nMaxOffSet = 0; // Größter 
			var nActOffSet = 0;
			var nNewOffSet = 0;
			try
			{
				using (var myDBCon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
				{
				// The connection is created closed. Each helper opens it when needed, so the first
				// call opens it and the later ones reuse it.
				nMaxOffSet = GetMaxOffSetFromSysDokumente(myDBCon);
				nActOffSet = GetActSegOffSet(myDBCon);
				// FindNewMaxOffSet returns -1 when it finds nothing, which gives -2 here and fails
				// the check below.
				nNewOffSet = FindNewMaxOffSet(nActOffSet, myDBCon) - 1; // wir prüfen nur bis die Dateien NICHT ReadOnly sind also müssen wir den zu setzend gefundenen Wert - 1 machen.
				// Only a positive value that moves forward and does not exceed the distinct SEG
				// count is written. For example, current 5 and found 7 give 6, which is written
				// when at least 6 distinct SEG values exist.
				if (nNewOffSet > 0 && nNewOffSet > nActOffSet && nNewOffSet <= nMaxOffSet)
				{
					// Lösche aktuellen Wert aus der SYSPARA_
					// Mache neuen INSERT Wert in der SYSPARA_
					string strDeleteActOffSet = "DELETE FROM SYSPARA_ WHERE NAME='SYS_ARC_BASE_SEG'";
					string strInsertNewOffSet = "INSERT INTO SYSPARA_ (NAME, INT_WERT) VALUES ('SYS_ARC_BASE_SEG', ?)";
					if (myDBCon.State != ConnectionState.Open) { myDBCon.Open(); }
					// Deleting and then inserting also covers the case where no SYS_ARC_BASE_SEG
					// row exists yet.
					using (OdbcCommand cmdDelete = new OdbcCommand(strDeleteActOffSet, myDBCon))
					using (OdbcCommand cmdInsert = new OdbcCommand(strInsertNewOffSet, myDBCon))
					{
					cmdInsert.Parameters.AddWithValue("NR", nNewOffSet);
					cmdDelete.ExecuteNonQuery();
					cmdInsert.ExecuteNonQuery();
					}
				}
				}
			}
			catch (Exception ex)
			{
				// Any connection, SQL or file error is logged and swallowed, so Run still logs and
				// advances its window.
				LogPool.Get(ProductName.ARCHIV_SERVICE, "").WriteLogEntry(LogEntryType.ERROR, "Unerwarteter Fehler beim Festlegen des Start-Segments: " + ex.ToString(), null);
			}
		}

		/// <summary>
		/// Rufe den größten Startoffset aus der SYS_DOKUMENTE_ Tabelle ab.
		/// </summary>
		/// <param name="odbcCon">Gültige DB-Verbindung</param>
		/// <returns>Größter Startset aus der SYS_DOKUMENTE_ Tabelle</returns>
		private int GetMaxOffSetFromSysDokumente(OdbcConnection odbcCon)
		{
			if (odbcCon.State != ConnectionState.Open)
			{
				odbcCon.Open();
			}
			var myMaxOffSet = 0;
			// Returns the number of distinct SEG values in SYS_DOKUMENTE, or 0 when the result is
			// null or not an integer.
			string sAbfrageMaxSeg = "SELECT COUNT(DISTINCT SEG) FROM SYS_DOKUMENTE";
			OdbcCommand cmdMaxSeg = new OdbcCommand(sAbfrageMaxSeg, odbcCon);
			var myMaxDocOffSet = cmdMaxSeg.ExecuteScalar();
			if (myMaxDocOffSet != null)
			{
				int.TryParse(myMaxDocOffSet.ToString(), out myMaxOffSet);
			}
			return myMaxOffSet;
		}

		/// <summary>
		/// Ermitteln des nächsthöheren Offsets ausgehend vom aktuell eingetragenen Offset
		/// Dies kann der aktuelle Offsetwert selbst sein. Ist dieser Wert noch ReadWrite dann 
		/// setzen wir die Versionen als ReadOnly.
		/// </summary>
		/// <param name="nActOffSet">Der aktuelle Offset aus der SYSPARA_ Tabelle</param>
		/// <returns>nSegOffSet</returns>
		private int FindNewMaxOffSet(int nActOffSet, OdbcConnection odbcCon)
		{
			// Stays -1 when the SYSAKTLOPATH row or directory is missing, or when every qualifying
			// file is read-only with no gap.
			int nSegOffSet = -1;

			if (odbcCon.State != ConnectionState.Open)
			{
				odbcCon.Open();
			}

			string sSysAktLoPath = string.Empty;
			string sAbfrageSysAktLoPathDir = "SELECT CHAR_WERT FROM SYSPARA_ WHERE NAME='SYSAKTLOPATH'";
			OdbcCommand cmdAbfrageSysAktLoPath = new OdbcCommand(sAbfrageSysAktLoPathDir, odbcCon);
			var myPara = cmdAbfrageSysAktLoPath.ExecuteScalar();
			if (myPara != null)
			{
				sSysAktLoPath = myPara.ToString();
				if (Directory.Exists(sSysAktLoPath))
				{
					//Sichere Annnahme: 100 MB Default Grösse
					const Int64 ARCHIV_VERSION_MAX_SIZE = 104857600;   //100 * 1024 * 1024;
					// A writable file counts as full when it is within 10 KB of 100 MB, that is,
					// at least 104847360 bytes.
					const int ARCHIV_VERSION_TOLERANZ_SIZE = 10 * 1024;
					string[] mySegFiles = Directory.GetFiles(sSysAktLoPath, "*.SEG");
					// All paths come from one directory, so sorting the full paths orders them by
					// file name.
					Array.Sort(mySegFiles, (a, b) => a.CompareTo(b));
					var nLastOffSet = 0;
					foreach (string sFile in mySegFiles)
					{
						// A failure reading or changing one file skips only that file, and the
						// empty catch keeps the scan going.
						try
						{
							int nCurrentOffset = 0;
							var myFileInfo = new FileInfo(sFile);
							// Only 12-character names are parsed. The six characters after the
							// first two give the segment number, which must be at least the
							// current SYS_ARC_BASE_SEG value.
							if (myFileInfo.Name.Length == 12 && int.TryParse(myFileInfo.Name.Substring(2, 6), out nCurrentOffset) && nCurrentOffset >= nActOffSet)
							{
								// A jump of more than one marks a gap and returns the number
								// before it, so files 5, 6 and 8 with current 5 return 6. If no
								// lower-numbered file came first, nLastOffSet is still 0 and a
								// first qualifying number above 1 returns 0.
								if (nCurrentOffset - nLastOffSet > 1)
								{
									nSegOffSet = nLastOffSet;
									break;
								}
								nLastOffSet = nCurrentOffset;
								// Almost-full writable files are marked read-only and the scan
								// continues. The first writable file with room is returned as the
								// active segment.
								if (!myFileInfo.IsReadOnly)
								{
									// ist unsere Versionsdatei fast voll, setzen wir ReadOnly, ansonsten sichern wir den letzten 
									// aktivierten Startoffset = die Version in der aktuell ist
									if ((ARCHIV_VERSION_MAX_SIZE - myFileInfo.Length) <= ARCHIV_VERSION_TOLERANZ_SIZE)
									{
										File.SetAttributes(sFile, myFileInfo.Attributes | FileAttributes.ReadOnly);
									}
									else
									{
										nSegOffSet = nCurrentOffset;
										break;
									}
								}
							}
							else
							{
								// Files that do not qualify still update nLastOffSet, either to
								// their number or to 0 when the name did not parse. The next gap
								// check compares against that value.
								nLastOffSet = nCurrentOffset;
							}
						}
						catch
						{
						}
					}
				}
			}
			return nSegOffSet;
		}
		/// <summary>
		/// Frage aus der SYSPARA_ Tabelle den Eintrag SYS_ARC_BASE_SEG ab.
		/// </summary>
		/// <param name="odbcCon">Gültige Datenbankverbindung</param>
		/// <returns>Aktuelle gültige Versionsdatei.</returns>
		private int GetActSegOffSet(OdbcConnection odbcCon)
		{
			if (odbcCon.State != ConnectionState.Open)
			{
				odbcCon.Open();
			}

			string strActOffSet = "SELECT INT_WERT FROM SYSPARA_ WHERE NAME='SYS_ARC_BASE_SEG'";
			OdbcCommand cmdGetActOffSet = new OdbcCommand(strActOffSet, odbcCon);
			var oActOffSet = cmdGetActOffSet.ExecuteScalar();
			int nActOffSet = 0;
			if (oActOffSet != null)
			{
				// A row whose value does not parse as an integer, such as a NULL, yields 0.
				int.TryParse(oActOffSet.ToString(), out nActOffSet);
			}
			else
			{   //Wenn kein Zeile vorhanden ist, dann setzen wir den Startoffset als -1
				nActOffSet = -1;
			}
			return nActOffSet;
		}
		#endregion
	}
}
