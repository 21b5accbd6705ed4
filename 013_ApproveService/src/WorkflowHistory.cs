/*
 * Adds, deletes and edits user history entries for workflows, which live in one of two tables:
 * SYS_DMS_HISTORY, tied to a document of the job's folder, or SYS_WF_ARC_HISTORY, tied to an
 * archived workflow row. Each operation has two overloads. One takes a CSystemContext, opens its
 * own ODBC connection from ConnStrUD and hands off to the overload that takes a connection. That
 * overload opens the connection itself if it is not already open. Create picks the table by
 * whether the job row has a folder id, while Delete and Update search the DMS table first and try
 * the archive table only when no DMS row has the id.
 */
using System;
using System.Data.Odbc;

using Dralalio.Context;

using UAManagement;

namespace ApproveService
{
	/// <summary>
	/// Summary description for WorkflowHistory.
	/// </summary>
	public class WorkflowHistory
	{
	
		#region create / delete / update

		


		/// <summary>
		/// Any exception, whether from opening the connection or from the inner Create, becomes a
		/// result with a null value and a fixed connection error text, and the exception's details
		/// are dropped.
		/// </summary>
		public static StringResult Create(string sWFInstanceId,
			string sKuerzel,
			string sText,
			CSystemContext sysContext) 
		{
			try 
			{
				using (OdbcConnection connection = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD)) 
				{
					connection.Open();
					return Create(sWFInstanceId,
						sKuerzel,
						sText,
						connection);
				}
			}
			catch(Exception ex) 
			{
				return new StringResult(null, "Fehler bei der Datenbankverbindung.");
			}
		}

		/// <summary>
		/// Erzeugen eines neues Einträge in die Historien Tabelle
		/// </summary>
		/// <param name="sWFInstanceId">Enthält die Id des Workflows</param>
		/// <param name="sKuerzel">Enthält Benutzer Kürzel</param>
		/// <param name="sText">Anmerkung eintragen</param>
		public static StringResult Create(string sWFInstanceId,
																		string sKuerzel,
																		string sText,
																		OdbcConnection con) 
		{
			StringResult result = new StringResult();

			// If no SYS_DMS_JOBS row matches, the server type keeps this default and sMappenId
			// stays empty, so the entry goes to the archive table.
			UAManagement.Server.WCFServerType server = UAManagement.Server.WCFServerType.WCFJobServer;
			string sMappenId = string.Empty;

			if(con.State != System.Data.ConnectionState.Open)
				con.Open();

			
			using(OdbcCommand cmd = new OdbcCommand("", con)) 
			{				
				// Only the first matching job row is read, and its FolderID decides which history
				// table is written later.
				cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
				
				cmd.Parameters.AddWithValue("", sWFInstanceId);

				using(OdbcDataReader Reader = cmd.ExecuteReader()) 
				{
					if(Reader.Read()) 
					{
						sMappenId = Reader["FolderID"].ToString();
						server = (UAManagement.Server.WCFServerType)Reader["SERVERTYP"];
					}
				}
			}

			string sUserInfo = string.Empty;	
			// The user lookup runs before the branch so both tables store the same USERINFO. When
			// the lookup returns null or an error, the raw Kuerzel is stored instead.
			UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(sKuerzel, con);
			if(user != null && user.Error == null) {
				sUserInfo = user.CombinedUserString;
			}
			else {
				sUserInfo = sKuerzel;
			}

			// A non-empty folder id selects the DMS history table, and an empty or whitespace id
			// selects the archive history table.
			if(!string.IsNullOrWhiteSpace(sMappenId)) {
				
				// On the DMS path only the job server type is accepted, and any other type returns
				// an error before anything is inserted.
				if(server != UAManagement.Server.WCFServerType.WCFJobServer) {
					result.Result = null;
					result.Error = new CManageError("Servertyp wird nicht unterstützt : JobServer");
					return result;
				}
				
				string sHeftungsId = string.Empty;				

				using(OdbcCommand cmd = new OdbcCommand("", con)) 
				{				
					// The document id is taken from the first SYS_DMS_HEFT row of the folder. If
					// that row is missing, the method stops with an error.
					cmd.CommandText = "select * from SYS_DMS_HEFT where MAPPEN_ID=?";

					cmd.Parameters.AddWithValue("", sMappenId);
					
					using(OdbcDataReader Reader = cmd.ExecuteReader()) 
					{
						if(Reader.Read())
							sHeftungsId = Reader["ID"].ToString();
					}
				}
				if(string.IsNullOrWhiteSpace(sHeftungsId))
				{
					result.Result = null;
					result.Error = new CManageError("HeftungsId konnte nicht ermittelt werden.");
					return result;
				}

				// The entry key is a GUID in "N" format, 32 hex digits without hyphens. It is
				// returned in Result and is the key that Delete and Update later search for.
				string sEntryId = Guid.NewGuid().ToString("N");
				DateTime Time = DateTime.Now;				
				using (OdbcCommand cmd = new OdbcCommand("", con))
				{			
					// ODBC binds "?" placeholders by position and ignores the empty parameter
					// names, so the eight AddWithValue calls below must keep this column order.
					cmd.CommandText = "insert into SYS_DMS_HISTORY(GUID,WF_ID, DOC_ID, KUERZEL, TIME_STEMP, ANMERKUNG,ENTRYTYPE,USERINFO) values (?,?,?,?,?,?,?,?)";
				
					cmd.Parameters.AddWithValue("", sEntryId);
					cmd.Parameters.AddWithValue("", sWFInstanceId);
					cmd.Parameters.AddWithValue("", sHeftungsId);
					cmd.Parameters.AddWithValue("", sKuerzel);
					cmd.Parameters.AddWithValue("", Time);
					cmd.Parameters.AddWithValue("", sText);
					cmd.Parameters.AddWithValue("", (int)WFHistoryEntryType.User);
					cmd.Parameters.AddWithValue("", sUserInfo);

					// Zero affected rows is reported as an error, and Result stays null.
					if(cmd.ExecuteNonQuery() == 0) {
						result.Result = null;
						result.Error = new CManageError("Fehler beim Einfügen des Datensatzes");
						return result;
					}
				}
				result.Result = sEntryId;
			}else{

				string sNewJobId = string.Empty;

				using(OdbcCommand cmd = new OdbcCommand("", con)) 
				{				
					// This is the archive path: the archive row found by the workflow instance id
					// becomes the parent of the new history entry.
					cmd.CommandText = "select ID from SYS_WF_ARC where WF_INSTANCEID=?";

					cmd.Parameters.AddWithValue("", sWFInstanceId);
					

					using(OdbcDataReader Reader = cmd.ExecuteReader()) 
					{if(Reader.Read())
							sNewJobId = Reader["ID"].ToString();
					}

					string sEntryId = Guid.NewGuid().ToString("N");
					DateTime Time = DateTime.Now;

					// When no archive row exists, the method returns an error and nothing is
					// inserted into either table.
					if(!string.IsNullOrWhiteSpace(sNewJobId)) {
						using (OdbcCommand wfcmd = new OdbcCommand("", con))
						{			
							wfcmd.CommandText = "insert into SYS_WF_ARC_HISTORY(ID,SYS_WF_ARC_ID, KUERZEL, ERSTELLT, ANMERKUNG,ENTRYTYPE,USERINFO) values (?,?,?,?,?,?,?)";
							wfcmd.Parameters.AddWithValue("", sEntryId);
							wfcmd.Parameters.AddWithValue("", sNewJobId);
							wfcmd.Parameters.AddWithValue("", sKuerzel);
							wfcmd.Parameters.AddWithValue("", Time);
							wfcmd.Parameters.AddWithValue("", sText);
							wfcmd.Parameters.AddWithValue("", (int)WFHistoryEntryType.User);
							wfcmd.Parameters.AddWithValue("", sUserInfo);

							if(wfcmd.ExecuteNonQuery() == 0) {
								result.Result = null;
								result.Error = new CManageError("Fehler beim Einfügen des Datensatzes");
								return result;
							}
						}
						result.Result = sEntryId;
					}else{
						result.Result = null;
						result.Error = new CManageError("Es konnte kein Eintrag mit dieser Id gefunden werden.");
					}
				}
			}					
			return result;
		}
		#endregion

		#region Delete
		/// <summary>
		/// Exceptions are mapped the same way as in Create, giving false plus a connection error
		/// text.
		/// </summary>
		public static BoolResult Delete(string sEntryId, CSystemContext sysContext) 
		{
			try 
			{
				using (OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD)) 
				{
					con.Open();
					return Delete(sEntryId,															
						con);
				}
			}
			catch(Exception ex) 
			{
				return new BoolResult(false, "Fehler bei der Datenbankverbindung.");
			}
		}

		public static BoolResult Delete(string sEntryId, OdbcConnection con) 
		{
			// Result starts as true, so an id found in neither table still returns true with no
			// error.
			BoolResult result = new BoolResult();
			result.Result = true;
			bool bExist = false;

			if(con.State != System.Data.ConnectionState.Open)
				con.Open();
			
			//dms

			using(OdbcCommand cmd = new OdbcCommand("", con)) {				
				cmd.CommandText = "select GUID from SYS_DMS_HISTORY where GUID=?";

				cmd.Parameters.AddWithValue("", sEntryId);

				using(OdbcDataReader Reader = cmd.ExecuteReader()) {
					
					if(Reader.Read()) 
					{
						bExist = true;
					}
				}

				if(bExist) {					
					// The command is reused for the delete, so the old parameter is cleared first.
					// Otherwise the single placeholder would be sent with two bound values.
					cmd.Parameters.Clear();
					cmd.CommandText = "delete from SYS_DMS_HISTORY where GUID=?";
					cmd.Parameters.AddWithValue("", sEntryId);

					if(cmd.ExecuteNonQuery() == 0) {
						result.Result = false;
						result.Error = new CManageError("Fehler beim Löschen des Datensatzes.");						
						return result;
					}
					result.Result = true;
				
					return result;
				}



				// This point is reached only when no DMS row had the id, because a DMS match
				// returns above.
				using(OdbcCommand wfcmd = new OdbcCommand("", con)) {				
					wfcmd.CommandText = "select ID from SYS_WF_ARC_HISTORY where ID=?";

					wfcmd.Parameters.AddWithValue("", sEntryId);

					using(OdbcDataReader Reader = wfcmd.ExecuteReader()) {
					
						if(Reader.Read()) 
						{
							bExist = true;
						}
					}

					if(bExist) {		
						wfcmd.Parameters.Clear();
						wfcmd.CommandText = "delete from SYS_WF_ARC_HISTORY where ID=?";
						wfcmd.Parameters.AddWithValue("", sEntryId);

						if(wfcmd.ExecuteNonQuery() == 0) {
							result.Result = false;
							result.Error = new CManageError("Fehler beim Löschen des Datensatzes.");							
							return result;
						}
						result.Result = true;
					}
				}
			}

			return result;
		}
		#endregion

		#region Update
		/// <summary>
		/// Exceptions are mapped the same way as in Delete.
		/// </summary>
		public static BoolResult Update(string sEntryId, string sKuerzel, string sAnmerkung, CSystemContext sysContext) 
		{
			try 
			{
				using (OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD)) 
				{
					con.Open();
					return Update(sEntryId,
						sKuerzel,
						sAnmerkung,
						con);
				}
			}
			catch(Exception ex) 
			{
				return new BoolResult(false, "Fehler bei der Datenbankverbindung.");
			}
		}


		/// <summary>
		/// Update uses the same lookup order as Delete, DMS table first and archive table second,
		/// and it also returns true when neither table has the id.
		/// </summary>
		public static BoolResult Update(string sEntryId, string sKuerzel, string sAnmerkung, OdbcConnection con) 
		{
			BoolResult result = new BoolResult();
			result.Result = true;
			bool bExist = false;

			if(con.State != System.Data.ConnectionState.Open)
				con.Open();
			
			//dms

			using(OdbcCommand cmd = new OdbcCommand("", con)) {				
				cmd.CommandText = "select GUID from SYS_DMS_HISTORY where GUID=?";

				cmd.Parameters.AddWithValue("", sEntryId);

				using(OdbcDataReader Reader = cmd.ExecuteReader()) {
					
					if(Reader.Read()) 
					{
						bExist = true;
					}
				}

				if(bExist) {
				
					cmd.Parameters.Clear();
					// Only the Kuerzel and ANMERKUNG columns change, so USERINFO and the timestamp
					// keep the values Create wrote.
					cmd.CommandText = "update SYS_DMS_HISTORY set Kuerzel=?, ANMERKUNG=? where GUID=?";

					cmd.Parameters.AddWithValue("", sKuerzel);
					cmd.Parameters.AddWithValue("", sAnmerkung);
					cmd.Parameters.AddWithValue("", sEntryId);

					if(cmd.ExecuteNonQuery() == 0) {
						result.Result = false;
						result.Error = new CManageError("Fehler beim aktualisieren des Datensatzes.");						
						return result;
					}
					result.Result = true;					
					return result;
				}

				// This second lookup runs only when the DMS table had no row with the id.
				using(OdbcCommand wfcmd = new OdbcCommand("", con)) {				
					wfcmd.CommandText = "select ID from SYS_WF_ARC_HISTORY where ID=?";

					wfcmd.Parameters.AddWithValue("", sEntryId);

					using(OdbcDataReader Reader = wfcmd.ExecuteReader()) {
					
						if(Reader.Read()) 
						{
							bExist = true;
						}
					}

					if(bExist) {
						wfcmd.Parameters.Clear();
						wfcmd.CommandText = "update SYS_WF_ARC_HISTORY set KUERZEL=?, ANMERKUNG=?  where ID=?";

						wfcmd.Parameters.AddWithValue("", sKuerzel);
						wfcmd.Parameters.AddWithValue("", sAnmerkung);
						wfcmd.Parameters.AddWithValue("", sEntryId);

						if(wfcmd.ExecuteNonQuery() == 0) {
							result.Result = false;
							result.Error = new CManageError("Fehler beim aktualisieren des Datensatzes.");							
							return result;
						}
						result.Result = true;					
					}
				}
			}

			return result;

		}
		#endregion

	}
}
