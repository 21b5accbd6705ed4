/*
 * Holds the shared system context for the management code. The constructor sets up the directory
 * context, then the connection context, then an LO context built from the connection string and
 * the root directory. A failing directory or connection status is stored as a CManageError instead
 * of being thrown. Several settings are read lazily from the SYSPARA_ table over a fresh ODBC
 * connection per access and cached in fields whose start values mean "not loaded". Their setters
 * update the row if it exists and insert it otherwise. One flag is kept in an ini file instead.
 */
namespace UAManagement.Context
{
	using System;
	using System.Data.Odbc;
	using System.Data;
	using System.Globalization;
	using System.Windows.Forms;

	using UAManagement.Helpers;
	using Dralalio.Context;
		
	public class CBaseSystemContext	: IManageInfo
	{	
		#region private Attribute

		/// <summary>
		/// UNDEFINED marks the OCR mode as not set; the getter reads the database only while it
		/// holds this value.
		/// </summary>
		private OCR_Mode _OcrMode = OCR_Mode.UNDEFINED;
		/// <summary>
		/// null marks the value as not loaded yet; the getter caches false when the row is missing.
		/// </summary>
		private bool? _KostenstellenAufteilungMapUnboundToMain = null;
		/// <summary>
		/// -1 marks the value as not loaded; assigning -1 through the setter makes the next get
		/// read the database again.
		/// </summary>
		private int _KostAufteilungArt = -1;
		private CultureInfo _ci = null;
		private Dralalio.Context.Dirs _dirs = null;
		private CConnectionContext _conContext = null;		
		private Dralalio.Context.CLOContext _CLOContext = null;
		private CManageError _manageError = null;
		private Status _dbStatus;
		#endregion

		#region Properties

		/// <summary>
		/// Lazily creates a de-DE culture on first access and returns the same instance afterwards.
		/// </summary>
		public CultureInfo CurrentCultureInfo
		{
			get
			{
				if (_ci == null)
				{
					_ci = new CultureInfo("de-DE");
				}
				return _ci;
			}
		}

		public Dralalio.Context.Dirs Dirs
		{
			get { return this._dirs; }
		}

		public Dralalio.Context.CLOContext LOContext
		{
			get { return _CLOContext; }
		}
		
		public CConnectionContext ConContext
		{
			get { return this._conContext; }
		}

		public CManageError Error
		{
			get { return this._manageError; }
			set { this._manageError = value; }
		}

		public bool KVK_CLIP_SCAN
		{
			get 
			{
				// The ini default is "0", so a missing key reads as false, and any stored value
				// other than "0" reads as true.
				if (CHelpFunctions.GetValueFromBririvanIni("KVK", "KVK_CLIP_SCAN", "0", this._dirs.UnidesIniPath) == "0")
				{
					return false;
				}
				return true;
			}
			set 
			{
				if (value)
				{
					CHelpFunctions.SetValueBririvanIni("KVK", "KVK_CLIP_SCAN", "1");
				}
				else
				{
					CHelpFunctions.SetValueBririvanIni("KVK", "KVK_CLIP_SCAN", "0");
				}
			}
		}

		public OCR_Mode OcrMode
		{
			get
			{
                // The value read here is not stored in _OcrMode, so every get queries the database
                // until the setter assigns a mode other than UNDEFINED.
                if (_OcrMode == OCR_Mode.UNDEFINED)
				{			
					using (OdbcConnection con = new OdbcConnection(_conContext.ConnStrUD))
					{
						// Open sits outside the try, so a connection failure is thrown to the
						// caller instead of becoming INTERNAL_P2TA.
						con.Open();
						try
						{
							int intWert = 0;
							object sqlValue = new OdbcCommand("SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'OCR_MODE'", con).ExecuteScalar();
							// With no row, sqlValue is null and intWert stays 0, so the result is
							// (OCR_Mode)0; a non-numeric value gives INTERNAL_P2TA.
							if (sqlValue != null && !int.TryParse(sqlValue.ToString(), out intWert))
							{
								return OCR_Mode.INTERNAL_P2TA;
							}
							return (OCR_Mode)intWert;
						}
						catch
						{
							return OCR_Mode.INTERNAL_P2TA;
						}
					}  
				}
				return _OcrMode;
			}
			set
			{
				_OcrMode = value;
			}
		}

		public bool KostenstellenAufteilungMapUnboundToMain
		{
			get
			{
				if (!_KostenstellenAufteilungMapUnboundToMain.HasValue)
				{
					using (OdbcConnection con = new OdbcConnection(_conContext.ConnStrUD))
					{
						con.Open();
						try
						{
							object sqlValue = new OdbcCommand("SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'KostenstellenAufteilungMapUnboundToMain'", con).ExecuteScalar();
							if (sqlValue != null)
							{
								// Only the exact text "1" gives true, so a stored 2 caches false.
								_KostenstellenAufteilungMapUnboundToMain = (sqlValue.ToString() == "1");
								return sqlValue.ToString() == "1";
							}
							_KostenstellenAufteilungMapUnboundToMain = false;
							return false;
						}
						catch
						{
							// Nothing is cached on error, so the next get queries the database
							// again.
							return false;
						}
					}
				}
				return _KostenstellenAufteilungMapUnboundToMain.Value;
			}
			set
			{  
				using (OdbcConnection con = new OdbcConnection(_conContext.ConnStrUD))
				{
					con.Open();
					try
					{
						int intWert = (value) ? 1 : 0;

						// Checks whether the row exists to decide between update and insert,
						// because the table row may not exist yet.
						if (new OdbcCommand("SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'KostenstellenAufteilungMapUnboundToMain'", con).ExecuteScalar() != null)
						{
							OdbcCommand comm = new OdbcCommand("update SYSPARA_ set INT_WERT=? where NAME = 'KostenstellenAufteilungMapUnboundToMain'", con);
							comm.Parameters.AddWithValue("", intWert);
							comm.ExecuteNonQuery();
						}
						else
						{
							new OdbcCommand(string.Format("INSERT SYSPARA_(NAME, INT_WERT) VALUES ('KostenstellenAufteilungMapUnboundToMain', {0})", intWert), con).ExecuteNonQuery();
						}

						// The cache changes only after the write succeeded; on error the old
						// cached value stays and the failure is swallowed.
						_KostenstellenAufteilungMapUnboundToMain = value;					
						return;	
					}
					catch
					{
						return;
					}
				}
			}
		}

		public int KostAufteilungArt
		{
			get
			{
				if (_KostAufteilungArt == -1)
				{
					using (OdbcConnection con = new OdbcConnection(_conContext.ConnStrUD))
					{
						con.Open();
						try
						{
							object sqlValue = new OdbcCommand("SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'KostAufteilungArt'", con).ExecuteScalar();
							if (sqlValue != null)
							{
								int intWert;
								if (int.TryParse(sqlValue.ToString(), out intWert))
								{
									_KostAufteilungArt = intWert;
								}
								else
								{
									// A row with a non-numeric value is treated like a missing row
									// and cached as 0.
									_KostAufteilungArt = 0;
								}
								return _KostAufteilungArt;
							}
							_KostAufteilungArt = 0;
							return _KostAufteilungArt;
						}
						catch
						{
							// Returns 0 without caching, so a later get retries the query.
							return 0;
						}
					}
				}
				return _KostAufteilungArt;
			}
			set
			{
				using (OdbcConnection con = new OdbcConnection(_conContext.ConnStrUD))
				{
					con.Open();
					try
					{
						int intValue = value;

						if (new OdbcCommand("SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'KostAufteilungArt'", con).ExecuteScalar() != null)
						{
							OdbcCommand comm = new OdbcCommand("update SYSPARA_ set INT_WERT=? where NAME = 'KostAufteilungArt'", con);
							comm.Parameters.AddWithValue("", intValue);
							comm.ExecuteNonQuery();
						}
						else
						{
							new OdbcCommand(string.Format("INSERT SYSPARA_(NAME, INT_WERT) VALUES ('KostAufteilungArt', {0})", intValue), con).ExecuteNonQuery();
						}

						_KostAufteilungArt = value;					
						return;	
					}
					catch
					{
						return;
					}
				}
			}
		}

		#endregion

		#region Public Construction

		/// <summary>
		/// Both DSN arguments are optional and are handed unchanged to CConnectionContext.Init.
		/// </summary>
		public CBaseSystemContext(string sBririvanDSN = null, string sUADMSDSN = null)
		{
			this._dirs = new Dirs();
			DirectoryContextStatus status;
			try
			{
				status = this._dirs.Initialize();
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Initialisieren des DirectoryContextes. Details: " + ex.ToString(), ex);
			}
			if (status != DirectoryContextStatus.NoError)
			{
				this._manageError = new CManageError(status.ToString());
				// Leaving early leaves ConContext and LOContext null, so the database-backed
				// properties cannot be used on this instance.
				return;
			}

			this._conContext = new CConnectionContext();
			try
			{
				this._dbStatus = _conContext.Init(sBririvanDSN, sUADMSDSN);
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Initialisieren des ConnectionContextes. Details: " + ex.ToString(), ex);
			}
			// A bad connection status is recorded, but construction goes on and still creates the
			// LO context.
			if (DbStatus != Status.OK)
			{
				this._manageError = new CManageError(DbStatus.ToString());
			}

			try
			{							
				_CLOContext = new Dralalio.Context.CLOContext(_conContext.ConnStrUD, _dirs.DEF_ROOT);
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Initialisieren des CLOContext. Details: " + ex.ToString(), ex);				
			}							 
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the SQL function text that produces a GUID on the current database type, for use
		/// inside SQL statements; DB2 and INFORMIX share one function, and NONE or any unlisted
		/// type falls back to NEWGUID().
		/// </summary>
		public string GetSqlGuidGenerator()
		{
			string guidGenerator = "";
			switch (this.ConContext.DbType)
			{
			case DBType.MYSQL:
				guidGenerator = "UUID()";
				break;
			case DBType.ORACLE:
				guidGenerator = "SYS_GUID()";
				break;
			case DBType.MSSQL:
				guidGenerator = "NEWID()";
				break;
			case DBType.DB2:
			case DBType.INFORMIX:
				guidGenerator = "GENERATE_UNIQUE()";
				break;
			case DBType.NONE:
			default:
				guidGenerator = "NEWGUID()";
				break;
			}
			return guidGenerator;
		}

		#endregion

		/// <summary>
		/// Holds the status returned by the connection context's Init; it keeps its default value
		/// if the constructor left early at the directory check.
		/// </summary>
		public Status DbStatus
		{
			get { return _dbStatus; }			
		}
	}
}
