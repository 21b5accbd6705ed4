/*
 * Connects the archive client to its ODBC database and archive API for document indexing, UID
 * lookups, field definitions, history and user rights. Many lookup methods first check
 * SuccessfullRegistered and return null, -1 or an empty list when it is false. Several methods
 * share the conn field: they create it from ConnStrUD when it is null, reopen it when it is
 * closed, and close it before returning. Other methods open a short-lived connection of their own.
 * Archiving goes through a handle from arcCreateHeftung2, which is filled with fields, archived
 * and then released in that order, while the Can... properties are filled by GetUserRights.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing;

using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommon;
using UAManagement.FENSAREX;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Wiedervorlage;
using System.Text.RegularExpressions;
using Dralalio.UACommonUD.ArcExportUDD2;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Dralalio.Common
{
	public partial class Archive : CapContext, SDKArchiveClient
	{
		/// <summary>
		/// Update docIndex in Index Table 
		/// </summary>
		/// <param name="docIndex"></param>
		/// <returns></returns>
		public string UpdateDocIndex(UADocIndex docIndex)
		{
			// Unregistered clients get null, the same value returned for a missing write right or
			// a failed archive call.
			if (!SuccessfullRegistered)
				return null;
			// Reuses the shared conn field: it is reopened when closed or created from ConnStrUD
			// when null. It is closed again right after the rights check, so the archive calls
			// below run without it.
			if (conn != null)
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();
			}
			else
			{
				// Create the UD Connection
				conn = new System.Data.Odbc.OdbcConnection(
					_SystemContext.Data.DBContext.ConnStrUD);
				// COnnect
				conn.Open();
			}
			// Finds a row only when the current user (KUERZEL) may write (SCHREIBEN='J') to the
			// folder named by FolderNameIntern; no row means the update is refused with null.
			string strSql = @"SELECT ARO FROM V_BENUTZERRECHTE WHERE KUERZEL=? AND ARO=? AND SCHREIBEN='J'";
			OdbcCommand odbcCmd = new OdbcCommand(strSql, conn);
			// ODBC binds ? placeholders by position, so the empty parameter names are ignored and
			// the order of the AddWithValue calls must match the order of the placeholders. Null
			// values are replaced by empty strings.
			odbcCmd.Parameters.AddWithValue(string.Empty, _UserContext.Data.StrKuerzel ?? string.Empty);
			odbcCmd.Parameters.AddWithValue(string.Empty, docIndex.FolderNameIntern ?? string.Empty);

			OdbcDataReader odbcRdr = odbcCmd.ExecuteReader();
			if (!odbcRdr.Read())
			{
				odbcRdr.Close();
				conn.Close();
				return null;
			}
			odbcRdr.Close();
			conn.Close();

			// The handle ties together the target folder, the document name from the A_NAME index
			// field and the field values added next; it is released on both return paths below.
			var handleHeftung =  arcCreateHeftung2(docIndex.FolderNameIntern, docIndex.GetIndexField("A_NAME"));

			// Every index field of the document is copied onto the handle, including A_NAME
			// itself.
			foreach (KeyValuePair<string, string> entry in docIndex.IndexFields)
			{
				int iRet = arcAddFieldInfo(
					handleHeftung,
					entry.Key.ToString(),
					entry.Value.ToString());
			}

			// Receives the UID the archive assigns; 255 is the buffer capacity offered to the
			// call.
			StringBuilder szNewDocUID = new StringBuilder(255);
			int iArcRet = arcArchiviere(
				handleHeftung,
				docIndex.DocUID,
				docIndex.ParentDocUID,
				szNewDocUID,
				_UserContext.Data.StrKuerzel);
			// Any return value other than 1 counts as failure: the handle is released and null is
			// returned.
			if (iArcRet != 1)
			{
				arcReleaseHeftung(handleHeftung);
				return null;
			}
			// The archive may assign a new UID; docIndex is updated in place so the caller's
			// object and the returned string agree.
			if (szNewDocUID.ToString() != docIndex.DocUID)
				docIndex.DocUID = szNewDocUID.ToString();
			arcReleaseHeftung(handleHeftung);
			return docIndex.DocUID;
		}
		/// <summary>
		/// Fügt die doc_uid in Index tabelle ein
		/// Format der doc_uid:Konto:GegenKonto:Umsatz:Belegnr:BelegDatum
		/// </summary>
		/// <param name="addDocUID"></param>
		public List<string> AddToUADocUID(string addDocUID)
		{
			if (!SuccessfullRegistered)
				return null;
			string konto;
			string gegenkto;
			string umsatz;
			string belegfeld;
			string belegDatum;
			// Expects Konto:GegenKonto:Umsatz:Belegfeld:Datum, for example 4711:8400:-119,50:RE17
			// followed by a day.month.year date. Konto and GegenKonto are digits, Umsatz is an
			// optional minus, digits and up to two decimals after a comma, Belegfeld is any run of
			// non-space characters. Trailing spaces (\40 is the octal escape for a space) belong
			// to the captured values. The date dots are unescaped, so any single character
			// separates day, month and four-digit year, and the unanchored pattern uses the first
			// matching part of the string.
			Regex reg = new Regex(@"(?<Konto>\d+[\40]*):(?<GKonto>\d+[\40]*):(?<Umsatz>\-?\d+(\,\d{1,2})?[\40]*):(?<Belegfeld>\S+[\40]*):((?<day>\d{1,2}).(?<month>\d{1,2}).(?<year>\d{4}))");
			Match m = reg.Match(addDocUID);

			// A string that does not fit the pattern returns null, which is distinct from an empty
			// list for a search without hits.
			if (!m.Success)
				return null;

			konto = m.Groups["Konto"].Value;
			gegenkto = m.Groups["GKonto"].Value;
			umsatz = m.Groups["Umsatz"].Value;
			belegfeld = m.Groups["Belegfeld"].Value;
			StringBuilder sbBelegnr = new StringBuilder(belegfeld);
			for (int i = 0; i < sbBelegnr.Length; i++)
			{
				char c = sbBelegnr[i];
				if (!(c >= '0' && c <= '9' ||
					c >= 'a' && c <= 'z' ||
					c >= 'A' && c <= 'Z'))
				{
					switch (c)
					{
						case '\'':
						case '\"':	//	"
						case '\\':	//	\
						case '%':
							sbBelegnr[i] = '%';
							break;
						default:
							sbBelegnr[i] = '_';
							break;
					}
				}
			}
			// Builds year-month-day from the captured parts without padding, so day 5 and month 3
			// give yyyy-3-5; this string is bound to the DATUM comparison.
			belegDatum = string.Format("{0}-{1}-{2}", m.Groups["year"].Value, m.Groups["month"].Value, m.Groups["day"].Value);
			if (conn != null)
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();
			}
			else
			{
				// Create the UD Connection
				conn = new System.Data.Odbc.OdbcConnection(
					_SystemContext.Data.DBContext.ConnStrUD);
				// COnnect
				conn.Open();
			}

			// Erst mit Gegenkonto suchen und wenn nichts gefunden wird ohne Gegenkto suchen
			List<string> lDocUIDs = new List<string>();
			// Runs at most twice. Pass 0 also matches GEGENKONTO; pass 1 drops that condition and
			// runs only when pass 0 found nothing. Example: no row with the given counter account
			// but one with the same Konto, Umsatz, Belegfeld and date yields that row in pass 1.
			for (int i = 0; i < 2 && lDocUIDs.Count == 0; i++)
			{
				string strSql;
				// The join with the table named after the user's Kuerzel plus _ORDNER keeps only
				// hits whose ARO folder appears there. Belegfeld is compared with LIKE, so % and _
				// inside it act as wildcards.
				if (i == 0)
					strSql = string.Format(@"SELECT UID_THIS FROM SYS_SUCHTAB INNER JOIN {0}_ORDNER ON (SYS_SUCHTAB.KONTO=? AND SYS_SUCHTAB.GEGENKONTO=? AND SYS_SUCHTAB.UMSATZ=? AND SYS_SUCHTAB.BELEGFELD_1 like ? AND SYS_SUCHTAB.DATUM=? AND SYS_SUCHTAB.ARO={0}_ORDNER.ARO)", _UserContext.Data.StrKuerzel);
				else
					strSql = string.Format(@"SELECT UID_THIS FROM SYS_SUCHTAB INNER JOIN {0}_ORDNER ON (SYS_SUCHTAB.KONTO=? AND SYS_SUCHTAB.UMSATZ=? AND SYS_SUCHTAB.BELEGFELD_1 like ? AND SYS_SUCHTAB.DATUM=? AND SYS_SUCHTAB.ARO={0}_ORDNER.ARO)", _UserContext.Data.StrKuerzel);

				OdbcCommand odbcCmd;
				OdbcDataReader odbcRdr;
				try
				{
					odbcCmd = new OdbcCommand(strSql, conn);
					odbcCmd.Parameters.AddWithValue(string.Empty, konto);
					// The extra parameter exists only in pass 0, which keeps the positional order
					// aligned with each pass's SQL.
					if (i == 0)
						odbcCmd.Parameters.AddWithValue(string.Empty, gegenkto);
					odbcCmd.Parameters.AddWithValue(string.Empty, umsatz);
					odbcCmd.Parameters.AddWithValue(string.Empty, belegfeld);
					odbcCmd.Parameters.AddWithValue(string.Empty, belegDatum);
					odbcRdr = odbcCmd.ExecuteReader();

				}
				catch (OdbcException omo)
				{
					// A query error is shown to the user, and the whole search returns null
					// instead of partial results.
					MessageBox.Show(omo.Message.ToString());
					return null;
				}
				while (odbcRdr.Read())
				{
					// Each hit's UID_THIS is added as text; a UID found in pass 0 ends the loop
					// before pass 1.
					lDocUIDs.Add(odbcRdr[0].ToString());
				}
				odbcRdr.Close();
			}
			conn.Close();

			return lDocUIDs;
		}
		/// <summary>
		/// Kann den internen Kürzel zu ein externen Kürzel abfragen 
		/// </summary>
		/// <param name="extUserName">externen Kürzel</param>
		/// <returns></returns>
		public string GetInternKuerzel(string extUserName)
		{
			if (!SuccessfullRegistered)
				return null;

			if (conn != null)
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();
			}
			else
			{
				// Create the UD Connection
				conn = new System.Data.Odbc.OdbcConnection(
					_SystemContext.Data.DBContext.ConnStrUD);
				// COnnect
				conn.Open();
			}
			// Stays null unless the user lookup returns an object without an Error.
			string kuerzel = null;

			// Looks up the user by external name over the open shared connection.
			UAManagement.FENSAREX.UserInfo bu = User.GetByExternUser(extUserName, conn);
			if (bu != null && bu.Error == null)
				kuerzel = bu.KUERZEL;
			conn.Close();
			return kuerzel;
		}

		/// <summary>
		/// Bestimmt den internen Ordnernamen für einen gegebenen externen Ordnernamen.
		/// </summary>
		/// <param name="folderNameExtern"></param>
		/// <returns>Der interne Ordnername</returns>
		public string GetInternFolderName(string folderNameExtern)
		{
			// Null or empty external names return null without touching the database.
			if (!SuccessfullRegistered || string.IsNullOrEmpty(folderNameExtern))
				return null;

			if (conn != null)
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();
			}
			else
			{
				// Create the UD Connection
				conn = new System.Data.Odbc.OdbcConnection(
					_SystemContext.Data.DBContext.ConnStrUD);
				// COnnect
				conn.Open();
			}

			// ret.Result is handed back unchanged; the connection is closed first.
			UAManagement.StringResult ret = UAManagement.Archiv.Ordner.GetInternFolderName(folderNameExtern, conn);
			conn.Close();
			return ret.Result;
		}


		/// <summary>
		/// Reads the values of one SYS_SUCHTAB column, optionally distinct and sorted descending.
		/// The column name is upper-cased and every character outside A-Z and 0-9 becomes an
		/// underscore. Example: "Beleg-Nr", maxCount 10, no duplicates, descending on SQL Server
		/// gives SELECT DISTINCT TOP 10 BELEG_NR from SYS_SUCHTAB ORDER BY BELEG_NR DESC; on MySQL
		/// the cap becomes a trailing LIMIT 10.
		/// </summary>
		public List<string> GetAllFieldValues(string fieldName, int maxCount, bool allowDuplicateEntries, bool orderDESC)
		{
			if (!SuccessfullRegistered)
				return null;

			List<string> fieldEntries = new List<string>();
			// Fieldname muss großgeschrieben sein
			fieldName = Regex.Replace(fieldName.ToUpper(), "[^A-Z0-9]", "_");
			// SQL query zusammen bauen
			string strSql = "SELECT ";
			if (!allowDuplicateEntries)
				strSql += "DISTINCT ";

			// TOP must follow SELECT/DISTINCT on SQL Server, while MySQL takes LIMIT at the very
			// end; other database types get no row cap.
			if (_SystemContext.Data.DBContext.DbType == DBType.SQL_SERVER)
				strSql += "TOP " + maxCount.ToString() + " ";

			strSql += fieldName + " from SYS_SUCHTAB";

			if (orderDESC)
				strSql += " ORDER BY " + fieldName + " DESC";

			if (_SystemContext.Data.DBContext.DbType == DBType.MYSQL)
				strSql += " LIMIT " + maxCount.ToString();

			// Uses its own connection rather than the shared conn field.
			OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
			// Verbindung öffnen
			con.Open();

			OdbcCommand command = new OdbcCommand(strSql, con);
			OdbcDataReader odbcRdr = null;

			// A failing query yields the empty list; null only signals an unregistered client.
			try
			{
				odbcRdr = command.ExecuteReader();
			}
			catch (Exception)
			{
				con.Close();
				return fieldEntries;
			}

			while (odbcRdr.Read())
			{
				fieldEntries.Add(odbcRdr[0].ToString());
			}
			odbcRdr.Close();

			con.Close();
			return fieldEntries;
		}
		/// <summary>
		/// Forwards to the overload that takes a connection string, passing ConnStrUD.
		/// </summary>
		public List<string> GetListFieldEntries(string fieldName)
		{
			if (!SuccessfullRegistered)
				return null;

			return GetListFieldEntries(_SystemContext.Data.DBContext.ConnStrUD, fieldName);
		}
		/// <summary>
		/// Forwards to the connection-string overload with ConnStrUD.
		/// </summary>
		public List<TreeItem> GetTreeFieldEntries(string fieldName)
		{
			if (!SuccessfullRegistered)
				return null;

			return GetTreeFieldEntries(_SystemContext.Data.DBContext.ConnStrUD, fieldName);
		}
		/// <summary>
		/// Forwards to the connection-string overload with ConnStrUD for one internal folder.
		/// </summary>
		public List<IndexFieldInfo> GetIndexFields(string folderNameIntern)
		{
			if (!SuccessfullRegistered)
				return null;

			return GetIndexFields(_SystemContext.Data.DBContext.ConnStrUD, folderNameIntern);
		}
		/// <summary>
		/// Find all index fields for the n internal folder
		/// </summary>
		/// <param name="internFolderNames"></param>
		/// <returns></returns>
		public List<IndexFieldInfo> GetIndexFields(List<string> internFolderNames)
		{
			// Unlike the single-folder overload, an unregistered client gets an empty list here
			// rather than null.
			if (!SuccessfullRegistered)
				return new List<IndexFieldInfo>();
			return GetIndexFields(_SystemContext.Data.DBContext.ConnStrUD, internFolderNames);
		}
		/// <summary>
		/// Transferiert sDocIds zu Unicapture
		/// sDocIds ist die UID für UnidesDocument
		/// </summary>
		/// <param name="sDocIds"></param>
		public void Transfer2UC(string[] sDocIds)
		{
			// Shows the wait cursor until the transfer reaches its completion message.
			Cursor.Current = Cursors.WaitCursor;

			// Temporären Ordner für das Dokument anlegen
			string tmpPath = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString());
			// Documents are extracted into a fresh folder named by a new GUID under DEF_TMP; it is
			// deleted with its contents at the end of the transfer.
			Directory.CreateDirectory(tmpPath);
			// Initialize client capture context
			CUserContext ccContext = new CUserContext();
			// Logs into the capture side with the current user's own credentials under a client
			// license; any result other than SUCCESSFUL stops before data is moved.
			CUserContext.Result ucRes = ccContext.Build(
				this.SystemContext,
				this.UserContext.HerstellerID,
				this.UserContext.Data.StrKuerzel,
				this.UserContext.Data.StrPasswd,
				LicenseModel.Client);
			if (ucRes != Dralalio.Context.CUserContext.Result.SUCCESSFUL)
			{
				MessageBox.Show(
					"Kein Einloggen in Unicapture möglich." + "\n" + "Es wurden keine Daten transferiert.",
					"Unicapture-Transfer",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}
			CStackManager stackMng = new CStackManager(
				this.SystemContext,
				ccContext,
				this.MandantContext,
				UniarchModul.Unicapture);
			// Stacks must be loaded before the mandant's standard stack can be picked, and the
			// stack is reloaded so the new folder is added to its current state.
			stackMng.LoadStacksInitial();
			CStack stack = stackMng.GetStandardStackFromCurrentMandant();
			stack.Reload();
			// One folder is created per run, named Archiv plus the current short date in the local
			// format.
			CFolder ccFolder = stack.CreateFolder("Archiv " + DateTime.Now.ToShortDateString(), FolderTypes.NORMAL);
			int unicaptureDocIndex = 0;
			OdbcConnection con = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD);
			try
			{
				con.Open();
			}
			catch (Exception)
			{
				// If the connection cannot be opened, the method returns without a message.
				return;
			}
			foreach (string sDocId in sDocIds)
			{
				// Each archive UID is extracted into the temp folder and converted into a capture
				// document named after its A_NAME field. Required fields are checked before its
				// pages are renamed.
				UDDocument udDoc = GetAsUDDocument(sDocId, tmpPath);
				CCapUDDocument ccDoc = ccFolder.GetAsCCapUDDocument(udDoc, udDoc.GetDocIndex().GetIndexField("A_NAME"));
				ccDoc.PruefePflichtfelderUC();
				foreach (CPage page in ccDoc.ItemCollection)
				{
					// The counter runs across all documents, not per document: two pages of the
					// first and one page of the second become UA00001, UA00002 and UA00003. Each
					// page keeps its own file extension.
					unicaptureDocIndex++;
					page.DocFile.Rename("UA" + unicaptureDocIndex.ToString("00000") + "." + page.DocFile.Data.EXTENSION, con);
				}
			}
			// Errors while closing are swallowed so cleanup and the completion message still run.
			try
			{
				con.Close();
			}
			catch
			{
			}

			Directory.Delete(tmpPath, true);
			Cursor.Current = Cursors.Default;
			MessageBox.Show("Vorgang abgeschlossen.",
				"Unicapture-Transfer",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
		}
		public ArcUDDocExporter GetUDDocExporter()
		{
			// Each call returns a new exporter bound to the current user context and temp
			// directory.
			ArcUDDocExporter docExport = new ArcUDDocExporter(_UserContext, _UserContext.Data.DEF_TMP);
			return docExport;
		}

		/// <summary>
		/// Liefert die Historie eines Archivdokumentes als CWFHistoryEntry
		/// </summary>
		/// <param name="sUidArcDoc">eindutige UID des A-Rech-Dokumentes</param>
		/// <param name="sysContext">der Systemkontext</param>
		/// <returns>Liste aller Anmerkungen eines Dokumentes</returns>
		public static CWFHistoryEntry[] GetDmsHistoryExt(string sUidArcDoc, Dralalio.Context.CSystemContext sysContext)
		{
			// Delegates with the system context's ConnStrUD.
			return GetDmsHistoryExt(sUidArcDoc, sysContext.Data.DBContext.ConnStrUD);
		}
		public static CWFHistoryEntry[] GetDmsHistoryExt(string sUidArcDoc, string sConnString)
		{
			// Starts as an empty array and is replaced by whatever the history query returns.
			CWFHistoryEntry[] result = new CWFHistoryEntry[] { };
			// get the archiveDate
			string sqlGetArchiveDate = "select A_DATUM, A_ZEIT,UID_BASE from SYS_SUCHTAB where UID_THIS = ?";
			// Default cutoff when the archive time cannot be read.
			DateTime archiveDate = DateTime.Now;
			using (OdbcConnection con = new OdbcConnection(sConnString))
			{
				con.Open();
				OdbcCommand odbcComm = null;
				OdbcDataReader odbcRead = null;
				try
				{
					odbcComm = new OdbcCommand(sqlGetArchiveDate, con);
					odbcComm.Parameters.AddWithValue(string.Empty, sUidArcDoc);
					if (con.State != System.Data.ConnectionState.Open)
						con.Open();

					string sArcDate = string.Empty;
					string sArcTime = string.Empty;
					using (odbcRead = odbcComm.ExecuteReader())
					{
						// Only the first row for the UID is used; with no row both strings stay
						// empty, parsing fails and the current time applies.
						if (odbcRead.Read())
						{
							sArcDate = odbcRead["A_DATUM"].ToString();
							sArcTime = odbcRead["A_ZEIT"].ToString();
						}
					}
					DateTimeStyles dateTimeStyle = DateTimeStyles.None;
					CultureInfo userCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
					// Date and time are joined as yyyy-MM-dd HH:mm; any other shape falls back to
					// the current time.
					if (!DateTime.TryParseExact(string.Format("{0} {1}", sArcDate, sArcTime),
						"yyyy-MM-dd HH:mm",
						userCultureInfo,
						dateTimeStyle,
						out archiveDate))
						archiveDate = DateTime.Now;
					// The parsed time carries only minutes, so 59 seconds are added to cover the
					// whole archiving minute: 14:07 becomes 14:07:59. Here the offset is also
					// added to the fallback time.
					archiveDate = archiveDate.AddSeconds(59);
				}
				catch (Exception)
				{
				}
				// Runs outside the try, so its exceptions reach the caller. Errors while reading
				// the date are ignored, and the call gets the UID, the cutoff reached so far and
				// the still-open connection.
				result = CDocument.GetDocumentHistoryDataByArchivIdErstellt(sUidArcDoc, archiveDate, con);
			}
			return result;
		}

		/// <summary>
		/// Liefert die Anmerkungen eines Archivdokumentes
		/// </summary>
		/// <param name="sUidArcDoc"></param>
		/// <param name="con"></param>
		/// <returns></returns>
		[Obsolete("Bitte benutzen Sie die Funktion GetDmsHistoryExt")]
		public static List<DMS_ANMERKUNG> GetDmsHistory(string sUidArcDoc, OdbcConnection con)
		{
			// Null is returned for a missing connection, an empty UID or any exception; an empty
			// list means the document has no matching history.
			List<DMS_ANMERKUNG> dokHistory = null;

			// wenn kein SQLConnection übergeben worden ist, hat hat das keinen Sinn
			if (con == null)
			{
				return dokHistory;
			}

			// wenn eine DocumentenUID übergeben wurde
			if ((!string.IsNullOrEmpty(sUidArcDoc)))
			{
				// hole zuerst das "ArchiveDatum und die ArchiveZeit"
				string sqlGetArchiveDate = "select A_DATUM, A_ZEIT,UID_BASE from SYS_SUCHTAB where UID_THIS = ?";
				OdbcCommand odbcComm = null;
				OdbcDataReader odbcRead = null;
				try
				{
					odbcComm = new System.Data.Odbc.OdbcCommand(sqlGetArchiveDate, con);
					odbcComm.Parameters.AddWithValue(string.Empty, sUidArcDoc);

					if (con.State != System.Data.ConnectionState.Open)
						con.Open();
					odbcRead = odbcComm.ExecuteReader();
					string sArcDate = string.Empty;
					string sArcTime = string.Empty;
					// UID_BASE links the archive document to its workflow entries; it stays empty
					// when no SYS_SUCHTAB row exists.
					string sDocBaseId = string.Empty;
					if (odbcRead.Read())
					{
						sArcDate = odbcRead["A_DATUM"].ToString();
						sArcTime = odbcRead["A_ZEIT"].ToString();
						sDocBaseId = odbcRead["UID_BASE"].ToString();
					}
					DateTimeStyles dateTimeStyle = DateTimeStyles.None;
					CultureInfo userCultureInfo = System.Globalization.CultureInfo.CurrentCulture;

					DateTime archiveDate = DateTime.Now;
					// Unlike GetDmsHistoryExt, the 59-second offset is added only when parsing
					// succeeds; the fallback is the plain current time.
					if (!DateTime.TryParseExact(string.Format("{0} {1}", sArcDate, sArcTime),
					"yyyy-MM-dd HH:mm",
					userCultureInfo,
					dateTimeStyle,
					out archiveDate))
						archiveDate = System.DateTime.Now;
					else
						archiveDate = archiveDate.AddSeconds(59);
					// The reader must be closed before the command runs again. The parameters are
					// cleared so the old positional value does not precede the new ones.
					odbcRead.Close();
					odbcComm.Parameters.Clear();

					// Reads the history entries of the workflow record whose DOC_ID equals
					// UID_BASE, created up to the cutoff, oldest first. The inner join with
					// BEN_FULLNAME leaves out entries whose KUERZEL has no full-name row.
					odbcComm.CommandText = string.Format(@"
select  SYS_WF_ARC_HISTORY.KUERZEL, SYS_WF_ARC_HISTORY.ERSTELLT, SYS_WF_ARC.DOC_ID, SYS_WF_ARC_HISTORY.ANMERKUNG, BEN_FULLNAME.FULLNAME
from SYS_WF_ARC inner join  SYS_WF_ARC_HISTORY on (SYS_WF_ARC_HISTORY.SYS_WF_ARC_ID = SYS_WF_ARC.ID) inner join BEN_FULLNAME on (SYS_WF_ARC_HISTORY.KUERZEL = BEN_FULLNAME.KUERZEL)
where SYS_WF_ARC.DOC_ID = ? 
and  SYS_WF_ARC_HISTORY.ERSTELLT  <= ?
order by SYS_WF_ARC_HISTORY.ERSTELLT
");

					odbcComm.Parameters.AddWithValue(string.Empty, sDocBaseId);
					odbcComm.Parameters.AddWithValue(string.Empty, archiveDate);
					dokHistory = new List<DMS_ANMERKUNG>();
					odbcRead = odbcComm.ExecuteReader();
					while (odbcRead.Read())
					{
						DMS_ANMERKUNG einHistoryEintrag = new DMS_ANMERKUNG();
						einHistoryEintrag.Anmerkung = odbcRead["ANMERKUNG"].ToString();
						einHistoryEintrag.Kuerzel = odbcRead["KUERZEL"].ToString();
						einHistoryEintrag.DocUID = odbcRead["DOC_ID"].ToString();
						einHistoryEintrag.UserFullName = odbcRead["FULLNAME"].ToString();
						string sErstellungsdatum = odbcRead["ERSTELLT"].ToString();
						DateTime dtErstellungsdatum;
						// An empty or unparsable ERSTELLT leaves ErstellungsDatum at its default,
						// but the entry is still kept.
						if (!string.IsNullOrEmpty(sErstellungsdatum) && DateTime.TryParse(sErstellungsdatum, out dtErstellungsdatum))
						{
							einHistoryEintrag.ErstellungsDatum = dtErstellungsdatum;
						}
						dokHistory.Add(einHistoryEintrag);
					}
					if (odbcRead != null)
						odbcRead.Close();
				}
				catch (Exception)
				{
					return null;
				}
				finally
				{
					if (odbcRead != null)
						odbcRead.Close();
				}
			}
			return dokHistory;
		}

		/// <summary>
		/// Ergänzt das Datenbankschema um das neue Feld.
		/// Das Feld wird dabei, wenn nicht vorhanden, 
		/// im Ordner für Eingangsrechnungen eingefügt.
		/// </summary>
		/// <param name="feld">Das hinzufügende Feld.</param>
		public UAManagement.BoolResult AddNewZusatzfeld(Dralalio.UACommon.ZusatzFeld feld, bool bIgnoreIfInFolderExist)
		{
			// Das angeforderte FeldInfo-Objekt erzeugen.
			FeldInfo fieldInfo = ConvertToFieldInfo(feld);
			// Prüfen, ob der Datentyp unterstützt wird
			if (fieldInfo == null)
				return new BoolResult(false, "Datentyp wird nicht unterstützt!");

			BoolResult result;
			using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				con.Open();
				// The field is first added to the schema. Only on success is it propagated to all
				// mandants, and the propagation result replaces the first one.
				result = Feld.AddNewIndexField(fieldInfo, _SystemContext.Data.DBContext.DbType, con, bIgnoreIfInFolderExist);
				if (result.Result == true)
					result = Feld.UpdateIndexFieldForAllMandanten(
					fieldInfo, _SystemContext.Data.DBContext.DbType, _SystemContext.Data.Fibu, con);
			}
			return result;
		}
		/// <summary>
		/// Füget mehrere neue Zusatzfelder auf einmal hinzu.
		/// </summary>
		/// <param name="felder">Zusatzfelder die hinzugefügt werden sollen.</param>
		/// <param name="autoStackLayout">Wenn true, dann wird das Layout der im Zusatzfeld definierten Rectangle aussertacht und statdessen in einer Stackanordnung die Positionen neu gesetzt.
		/// Bereits vorhandene Zusatzfelder werden dabei ebenfalls neu positioniert.
		/// Dies funktioniert auch, wenn die Positionssangaben undefiniert sind.</param>
		/// <returns></returns>
		public UAManagement.BoolResult AddNewZusatzfeld(Dralalio.UACommon.ZusatzFeld[] felder, bool autoStackLayout, bool bIgnoreIfInFolderExist)
		{
			// An empty rectangle at the origin; with autoStackLayout it becomes the bound of the
			// existing field lying lowest.
			Rectangle lastUsedPos = new Rectangle();

			if (autoStackLayout)
			{
			Dralalio.UACommon.ZusatzFeld[] allFelder;
			BoolResult res = GetZusatzfelder(out allFelder);
				if (res.Result == false)
					return res;

				// Picks the field with the greatest Top. A field replaces the start value only if
				// its Top is greater, so fields at Top 0 or above the origin never do.
				foreach (Dralalio.UACommon.ZusatzFeld f in allFelder)
				{
					if (lastUsedPos.Top < f.Bound.Top)
						lastUsedPos = f.Bound;
				}
			}

			foreach (Dralalio.UACommon.ZusatzFeld f in felder)
			{
				if (autoStackLayout)
				{
					// New fields stack at x 10, 20 units under the previous bound, with y capped
					// at 505; the size is kept and written back into the caller's field object.
					// Example: lowest existing field Top 100, height 25 gives Bottom 125, so the
					// first new field lands at y 145; if it is 25 high, the next one lands at 190.
					int posY = 20;
					posY += lastUsedPos.Bottom;
					Point newP = new Point(10, Math.Min(posY, 505));
					f.Bound = new Rectangle(newP, f.Bound.Size);
					lastUsedPos = f.Bound;
				}

				// Fields are added one by one; the first failure is returned and the fields added
				// before it stay in the schema.
				BoolResult res = AddNewZusatzfeld(f, bIgnoreIfInFolderExist);
				if (res.Result == false)
					return res;

			}

			return new BoolResult(true, "");
		}
		/// <summary>
		/// Setzt den Namen eines bestehenden Feldes in der Felddefinition
		/// (SHEMA_FELD) neu. Das neue bzw. alte Feldname darf noch nicht
		/// existieren.
		/// </summary>
		/// <param name="sNewName">The s new name.</param>
		/// <param name="sOldName">The s old name.</param>
		public UAManagement.BoolResult RenameField(string sOldName, string sNewName)
		{
			// Zugriff auf die FENSAREX-Datenbankverbindung
			using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				conn.Open();
				// RenameFeld returns null on success; otherwise its ErrorMsg becomes the failure
				// text.
				CManageError res = Feld.RenameFeld(sOldName, sNewName, _SystemContext.Data.DBContext.DbType, _SystemContext.Data.Fibu, conn, true);
				if (res != null)
					return new BoolResult(false, res.ErrorMsg);
			}
			return new BoolResult(true, "");
		}
		/// <summary>
		/// In diese Funktion kann die gesamte SHEMA_FELD in eine Liste von ZUSATZFELDERN überführt werden
		/// </summary>
		/// <param name="felder">output: die Liste mit essentiellen schema_felder Daten</param>
		/// <returns>Gitl ein BoolResult true, wenn es keine Probleme gegeben hat; sonst false mit Erklärung</returns>
		public BoolResult GetZusatzfelder(out Dralalio.UACommon.ZusatzFeld[] felder)
		{
			felder = null;
			using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				conn.Open();
				// Hole alle Feldinfos vom Eingnangsrechnungsordner
				FeldInfo[] allFields = Feld.GetByOrdner(Feld.GetBasisRechnungsordnerID(_SystemContext.Data.Fibu), conn, false);
				if (allFields != null)
				{
					List<Dralalio.UACommon.ZusatzFeld> alleZusatzfelder = new List<Dralalio.UACommon.ZusatzFeld>();
					foreach (FeldInfo fieldIter in allFields)
					{
						Dralalio.UACommon.ZusatzFeld newZusatzfeld = ConvertToZusatzFeldInfo(fieldIter);
						// Fields that do not convert are skipped, so the array may be shorter than
						// the schema or empty.
						if (newZusatzfeld != null)
							alleZusatzfelder.Add(newZusatzfeld);
					}
					felder = alleZusatzfelder.ToArray();
				}
				else
				{
					// felder stays null on this path.
					return new BoolResult(false, "Es ist ein Datenbankproblem aufgetreten!");
				}
			}

			return new BoolResult(true, "");
		}
		public UAManagement.BoolResult UpdateZusatzfeld(Dralalio.UACommon.ZusatzFeld editZusatzFeld)
		{
			using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
				conn.Open();

				// Prüfe zuerst, ob das zu speicherne Zusatzfeld überhaupt im Schema existiert.
				// Vergleiche dabei nur anhand des Namens.
				FeldInfo[] allFields = Feld.GetByOrdner(Feld.GetBasisRechnungsordnerID(_SystemContext.Data.Fibu), conn, false);
				if (allFields != null)
				{
					// Matching uses only the exact, case-sensitive Name; other properties are not
					// compared.
					FeldInfo existField = Array.Find(allFields, (FeldInfo f) => f.Name == editZusatzFeld.Name);
					if (existField != null)
					{
						// Nachdem die Prüfung abgeschlossen ist wird das Feld innen Schema angepasst
						FeldInfo updateField = ConvertToFieldInfo(editZusatzFeld);
						// The base schema is updated first; other mandants are updated only if
						// that succeeds.
						BoolResult res = Feld.UpdateIndexField(updateField, conn);
						if (res.Result == false)
							return res;

						// Aktualisieren des Schemas von allen weiteren Mandanten.
						return Feld.UpdateIndexFieldForAllMandanten(updateField, _SystemContext.Data.DBContext.DbType, _SystemContext.Data.Fibu, conn);
					}
				}
			}
			// Reached both when the field list cannot be read and when no field has the given
			// name.
			return new BoolResult(false, "Felddefinition nicht gefunden!");
		}

		/// <summary>
		/// Übergibt Rechnungsdokumente aus dem Archiv an ein externes DMS.
		/// </summary>
		/// <param name="DocIds"></param>
		public UAManagement.CManageError SendInvoiceToExternDmsFromArc(string[] DocIds)
		{
			// Null is returned when no exception occurs and a system stack exists, even if single
			// documents were skipped. The mandant check below also returns null.
			UAManagement.CManageError result = null;
			StringBuilder sbLog = new StringBuilder();

			// wenn MandantNr == 0 ist das doch irgendwie doof ...
			if (this.MandantContext.Data.MandantNr < 1)
				return result;

			SysWiedervorlageInfos wiedervorlagemail = null;
			Dralalio.Context.CUserContext userContext = this._UserContext;
			string tmpdir = "";
			bool bCancel = false;
			try
			{
				using (OdbcConnection connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					if (wiedervorlagemail != null)
					{
						foreach (SysWiedervorlageInfo item in wiedervorlagemail.Result)
						{
							item.STATE = SysWiedervorlage.Status.StatusBearbeitung;
							SysWiedervorlage.Update(item, connection);
						}
					}
					if (bCancel)
						return null;

					// Documents are extracted into the user's UID temp directory, which is created
					// if missing.
					tmpdir = CHelpers.GetUIDTempDir(_UserContext);
					if (!Directory.Exists(tmpdir))
						Directory.CreateDirectory(tmpdir);

					// A separate Archive instance with the same contexts performs the extraction.
					Archive arc = new Archive(_SystemContext, userContext);
					CSystemStackManager stackmanager = new CSystemStackManager(_SystemContext, "5973916284575656", UniarchModul.Unides);
					// Without a system stack nothing can be exported, so the log text is returned
					// as the error.
					CStack pStack = stackmanager.GetSystemStack();

					if (pStack == null)
					{
						sbLog.AppendLine("SYSTEM Stapel konnte nicht initialisiert werden.");
						return new UAManagement.CManageError(sbLog.ToString());
					}

					// add the 'system' stack to the stackmanager and set it active 
					stackmanager.Add(pStack);
					// The stack is registered and made active before the folder is created in it.
					stackmanager.ActiveStackUid = pStack.Guid;

					// create the 'system' folder
					CFolder pFolder = null;
					// Ticks in the name make each run's folder distinct.
					pFolder = new CFolder(null, "Arc2ExtDms" + DateTime.Now.Ticks.ToString(), pStack.Guid, 1, pStack) { FolderType = FolderTypes.NORMAL };
					pStack.AddFolder(pFolder);

					foreach (string sDocUID in DocIds)
					{
						if (bCancel)
							break;
						// Documents that cannot be extracted are logged and skipped; the loop
						// continues with the next UID.
						UDDocument doc = arc.GetAsUDDocument(sDocUID, tmpdir);
						if (doc == null)
						{
							string sLogText = string.Format("Externes DMS: Dokument konnte nicht ausgelagert werden: {0} ",
									sDocUID);
							sbLog.AppendLine(sLogText);
							continue;
						}
						// Documents whose internal folder is not an invoice folder according to
						// CHelpers.IsRechnung are skipped.
						UDDocIndex UDDocIndex = doc.GetDocIndex();
						// Nur Eingangsrechnungen zum Export zu einem externen DMS anbieten
						if (!CHelpers.IsRechnung(UDDocIndex.FolderNameIntern))
						{
							sbLog.AppendLine("Das Dokument mit der ID {Docid} ist keine Rechnung");
							continue;
						}
						// With no A_NAME key the name is empty; an empty value gives Beleg_;
						// otherwise the value itself is used.
						string sName =
													!UDDocIndex.IndexFields.ContainsKey("A_NAME")
													? ""
													: String.IsNullOrEmpty(UDDocIndex.IndexFields["A_NAME"])
														? "Beleg_"
														: UDDocIndex.IndexFields["A_NAME"];
						CCapUDDocument cd = pFolder.GetAsCCapUDDocument(doc, sName, true);
						if (cd != null)
						{
							// The document is saved before it is marked archived, locked and green
							// and added to the folder.
							cd.SaveToDB();
							cd.ArchivStatus = ArchivingState.ARCHIVED;
							cd.GesperrtStatus = EditingState.LOCKED;
							cd.SignalLightState = ThumbSLightState.GREEN;
							pFolder.Add(cd);
						}
						else
						{
							sbLog.AppendLine("Das Dokument mit der ID {Docid} konnte nicht konvertiert werden.");
							continue;
						}
					}
				}
			}
			catch (Exception ex)
			{
				result = new UAManagement.CManageError(ex.Message);
			}

			return result;
		}

		/// <summary>
		/// These flags return what GetUserRights last stored; only CanStartBenutzerManager can also
		/// be set from outside.
		/// </summary>
		public bool CanStartUnides
		{
			get { return _CanStartUnides; }
		}
		public bool CanStartUnicaptute
		{
			get { return _CanStartUnicapture; }
		}
		public bool CanStartUniView
		{
			get { return _CanStartUniView; }
		}
		public bool CanStartArchivManager
		{
			get { return _CanStartArchivManager; }
		}
		public bool CanStartBenutzerManager
		{
			get { return _CanStartBenutzerManager; }
			set { _CanStartBenutzerManager = value; }
		}
		public bool CanExport
		{
			get { return _CanExport; }
		}
		public bool CanPrint
		{
			get { return _CanPrint; }
		}
		public bool CanEdit
		{
			get { return _CanEdit; }
		}
		public bool CanDmsExport
		{
			get { return _bCanDmsExport; }
		}
		public bool CanSendAsEMail
		{
			get { return _bCanSendAsEMail; }
		}
		public bool CanStartWebUnides
		{
			get { return _bCanStartWebUnides; }
		}
		public bool CanStartWebUniView
		{
			get { return _bCanStartWebUniView; }
		}
		public bool CanStartWebVerwaltung
		{
			get { return _bCanStartWebVerwaltung; }
		}
		public bool CanStartWebWorkflow
		{
			get { return _bCanStartWebWorkflow; }
		}
		public int GetUserRights()
		{
			// Uses the logged-in user's Kuerzel.
			return GetUserRights(_UserContext.Data.StrKuerzel);
		}
		public int GetUserRights(string strKuerzel)
		{
			// Returns -1 for an unregistered client, -2 when BENUTZER has no row for the Kuerzel,
			// and 0 after the flags were loaded. On -1 and -2 the flags keep their previous
			// values.
			if (!SuccessfullRegistered)
				return -1;

			if (conn != null)
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();
			}
			else
			{
				// Create the UD Connection
				conn = new System.Data.Odbc.OdbcConnection(
					_SystemContext.Data.DBContext.ConnStrUD);
				// COnnect
				conn.Open();
			}
			string strSql = "SELECT RECHTE FROM BENUTZER WHERE KUERZEL=?";
			OdbcCommand odbcCmd = new OdbcCommand(strSql, conn);
			odbcCmd.Parameters.AddWithValue(string.Empty, strKuerzel ?? string.Empty);

			OdbcDataReader odbcRdr = odbcCmd.ExecuteReader();
			if (!odbcRdr.Read())
			{
				odbcRdr.Close();
				conn.Close();
				return -2;
			}
			String szRights = odbcRdr["RECHTE"].ToString();
			// RECHTE holds the rights as one string. CGlobaleRechte turns it into a rights object
			// whose flags are copied field by field.
			GlobaleRechteInfo data = CGlobaleRechte.GetObjectFromString(szRights);
			_CanStartUnides = data.CanStartUnides;
			_CanStartUnicapture = data.CanStartUnicapture;
			_CanStartUniView = data.CanStartUniView;
			_CanStartArchivManager = data.CanStartArchivManager;
			_CanStartBenutzerManager = data.CanStartBenutzerManager;
			_CanExport = data.CanExport;
			_CanPrint = data.CanPrint;
			_CanEdit = data.CanEdit;
			_bCanDmsExport = data.CanDmsExport;
			_bCanSendAsEMail = data.CanSendAsEMail;
			_bCanStartWebUnides = data.CanStartWebUnides;
			_bCanStartWebUniView = data.CanStartWebUniView;
			_bCanStartWebVerwaltung = data.CanStartWebVerwaltung;
			_bCanStartWebWorkflow = data.CanStartWebWorkflow;
			odbcRdr.Close();
			conn.Close();
			return 0;
		}
		/// <summary>
		/// Deprecated Getindex
		/// </summary>
		/// <param name="docUID">doc id</param>
		/// <param name="sKuerzel">kuerzel</param>
		/// <param name="conn">ODBC COnnection</param>
		/// <returns></returns>
		[Obsolete("Der externe Aufruf kann unerwartete Ergebnisse liefern!")]
		public static UADocIndex GetIdx(string docUID, string sKuerzel, OdbcConnection conn)
		{
			UADocIndex docIndex;
			// Forwards to the out-parameter overload and returns the index it produced.
			GetIdx(docUID, sKuerzel, conn, out docIndex);
			return docIndex;
		}
	}

}
