/*
 * Reads and writes rows of the SYS_DMS_HEFT table, where each row is one document (Heftung) inside
 * a folder named by MAPPEN_ID. It also touches the related page, file-extension, in-use and index
 * tables, all over a caller-supplied OdbcConnection with positional ? parameters. Create appends a
 * row after the folder's highest POS, while Delete and Move shift neighbouring POS values to keep
 * a folder's positions free of gaps. Edit locks live in the LOCKED and LOCK_TIME columns, with
 * SU_WF_UPLOAD reserved for an upload workflow. Many methods open a closed connection and leave it
 * open, and most report failures through CManageError, BoolResult or a -1 code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using UAManagement.Helpers;
using UAManagement.Capture;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Capture
{
	/// <summary>
	/// Holds no state apart from the Error property that IManageInfo requires; every operation is a
	/// static method that reports its outcome on the object it hands back.
	/// </summary>
	public class Document : IManageInfo
	{
		#region interface IManageInfo
		/// <summary>
		/// Backing field for Error; none of the static methods below read or write it, since they
		/// set Error on the CDocumentData or BoolResult they return instead.
		/// </summary>
		private CManageError _Error = null;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}
		#endregion

		#region Create(), Modify(), Delete(), HasXML(), Move(), SetLOCKED_xxxxx(),...

		/// <summary>
		/// Convenience overload that generates the new document ID itself, as a 32-character
		/// lowercase hex GUID (format "N", no hyphens). It forwards with WF_HAS_USERNOTE false, and
		/// the next overload then adds DocContainerArt.STANDARD.
		/// </summary>
		public static CDocumentData Create(string sMAPPEN_ID
																						, string sNAME
																						, int nSTAT_ARC
																						, int nSTAT_EXP_FIBU
																						, int nSTAT_EXP_DMS
																						, int nSTAT_GESP
																						, int nFROM_MULTITIFF
																						, int nHAS_ALL_DATA
																						, DateTime dtERSTELLT
																						, string sERSTELLER
																						, int nERROR_FLAG
																						, int nSIGNAL_STATE
																						, string sARCHIVID
																						, string sZIELARO
																						, string sPROJEKTNR
																						, bool bREAD_ONLY
																						, string sLOCKED
																						, DateTime? dtLOCK_TIME
																						, bool bDOCFIX
																						, int nSEPA_STATE
																						, int nGMI_UID
																						, OdbcConnection con
																						)
		{
			return Create(Guid.NewGuid().ToString("N")
									, sMAPPEN_ID
									, sNAME
									, nSTAT_ARC
									, nSTAT_EXP_FIBU
									, nSTAT_EXP_DMS
									, nSTAT_GESP
									, nFROM_MULTITIFF
									, nHAS_ALL_DATA
									, dtERSTELLT
									, sERSTELLER
									, nERROR_FLAG
									, nSIGNAL_STATE
									, sARCHIVID
									, sZIELARO
									, sPROJEKTNR
									, bREAD_ONLY
									, sLOCKED
									, dtLOCK_TIME
									, bDOCFIX
									, nSEPA_STATE
									, nGMI_UID
                  , false
									, con);
		}

		/// <summary>
		/// Dupliziert die Heftung und gibt das neue CDokumentData-Objekt zurueck.
		/// </summary>
		public static CDocumentData CreateDuplicateDB(string sDocToDuplicateID, OdbcConnection odbcCon)
		{
			// Passing String.Empty as the destination means the copy's MAPPEN_ID is stored as an
			// empty string.
			return CreateDuplicateDB(sDocToDuplicateID, String.Empty, odbcCon);
		}

		/// <summary>
		/// Dupliziert die Heftung und gibt das neue CDokumentData-Objekt zurueck.
		/// </summary>
		public static CDocumentData CreateDuplicateDB(string sDocToDuplicateID, string sDestFolderID, OdbcConnection odbcCon)
		{
			// Returned unchanged when an exception occurs before GetById runs; on success it is
			// replaced by whatever GetById loads for the new ID.
			CDocumentData newDocData = new CDocumentData();
			try
			{
				// Any state other than Open triggers Open(), and an exception from Open lands in
				// the catch below and becomes the Error of the returned object.
				if (odbcCon.State != System.Data.ConnectionState.Open)
				{
					odbcCon.Open();
				}
				// Uppercase hex GUID without hyphens, formatted directly into the SQL text as {0};
				// it consists only of hex digits, whereas the folder and source IDs are bound as ?
				// parameters.
				string sNewDocID = Guid.NewGuid().ToString("N").ToUpper();
				// INSERT ... SELECT copies the source row in one statement: the new ID replaces
				// ID, the first ? replaces MAPPEN_ID, STAT_GESP is forced to 1, and the source ID
				// lands in the copy's DUPL_ID. GMI_UID, WF_HAS_USERNOTE and RG_ART are absent from
				// the column list, so they are not copied. If the source ID matches no row,
				// nothing is inserted.
				OdbcCommand cmd = new OdbcCommand(String.Format(@"insert into SYS_DMS_HEFT 
                                                       (
                                                              ID
                                                             ,STAPEL_ID
                                                             ,MAPPEN_ID
                                                             ,NAME
                                                             ,POS
                                                             ,STAT_ARC
                                                             ,STAT_EXP_FIBU
                                                             ,STAT_EXP_DMS
                                                             ,STAT_GESP
                                                             ,FROM_MULTITIFF
                                                             ,HAS_ALL_DATA
                                                             ,ERSTELLT
                                                             ,ERSTELLER
                                                             ,ERROR_FLAG
                                                             ,SIGNAL_STATE
                                                             ,ARCHIVID
                                                             ,ZIELARO
                                                             ,PROJEKTNR
                                                             ,READ_ONLY
                                                             ,LOCKED
                                                             ,LOCK_TIME
                                                             ,DOCFIX
                                                             ,SEPA_STATE
                                                             ,WF_BEGIN_ARCHIVID
                                                             ,WF_END_ARCHIVID
                                                             ,WORKING_JOB_ID
                                                             ,DUPL_ID)
                                                       SELECT '{0}' 
                                                             ,STAPEL_ID
                                                             ,?
                                                             ,NAME
                                                             ,POS
                                                             ,STAT_ARC
                                                             ,STAT_EXP_FIBU
                                                             ,STAT_EXP_DMS
                                                             ,1
                                                             ,FROM_MULTITIFF
                                                             ,HAS_ALL_DATA
                                                             ,ERSTELLT
                                                             ,ERSTELLER
                                                             ,ERROR_FLAG
                                                             ,SIGNAL_STATE
                                                             ,ARCHIVID
                                                             ,ZIELARO
                                                             ,PROJEKTNR
                                                             ,READ_ONLY
                                                             ,LOCKED
                                                             ,LOCK_TIME
                                                             ,DOCFIX
                                                             ,SEPA_STATE
                                                             ,WF_BEGIN_ARCHIVID
                                                             ,WF_END_ARCHIVID
                                                             ,WORKING_JOB_ID
                                                             ,ID
                                                       from SYS_DMS_HEFT
                                                       where ID = ?
                                                       ", sNewDocID), odbcCon);

				// ODBC binds ? markers by position, so these two calls must stay in this order:
				// first the MAPPEN_ID placeholder in the SELECT list, then the ID in the WHERE
				// clause. The parameter names play no part in the matching, and a null destination
				// is bound as an empty string.
				cmd.Parameters.AddWithValue("MAPPEN_ID", sDestFolderID ?? String.Empty);
				cmd.Parameters.AddWithValue("ID", sDocToDuplicateID);
				cmd.ExecuteNonQuery();

				// Re-reads the copy so the caller gets database values; GetById returns null when
				// the insert copied nothing, and that null is what this method then returns.
				newDocData = GetById(sNewDocID, odbcCon);

			}
			catch (Exception ex)
			{
				// The message appends ex.ToString(), so the full exception with its stack trace
				// becomes the error text.
				newDocData.Error = new CManageError("Unerwarteter fehler beim Erzeugen eines Heftungs-Abbildes:\n\n" + ex.ToString());
			}
			return newDocData;
		}

		/// <summary>
		/// Deletes the row whose ID is stored in the DUPL_ID column of the given row; the given row
		/// itself stays. CreateDuplicateDB writes the source ID into the copy's DUPL_ID, so passing
		/// a copy's ID here deletes that copy's source.
		/// </summary>
		public static BoolResult RemoveDuplicateDB(string sDocIDWithDuplicate, OdbcConnection odbcCon)
		{
			BoolResult result = new BoolResult();
			result.Error = null;
			result.Result = true;
			try
			{
				if (odbcCon.State != System.Data.ConnectionState.Open)
				{
					odbcCon.Open();
				}

				string l_sDuplID = String.Empty;

				OdbcCommand cmd = new OdbcCommand(@"SELECT DUPL_ID FROM SYS_DMS_HEFT WHERE ID=?", odbcCon);
				cmd.Parameters.AddWithValue("", sDocIDWithDuplicate);
				// ExecuteScalar yields null only when no row has that ID. A row with NULL DUPL_ID
				// yields DBNull, which passes this check and becomes an empty string, so the
				// DELETE then targets ID '' and Result stays true.
				object o = cmd.ExecuteScalar();
				if (o != null)
				{
					l_sDuplID = o.ToString();

					OdbcCommand remDuplCmd = new OdbcCommand(@"DELETE FROM SYS_DMS_HEFT WHERE ID=?", odbcCon);
					remDuplCmd.Parameters.AddWithValue("", l_sDuplID);
					remDuplCmd.ExecuteNonQuery();
				}
				else
				{
					// A missing source row ends the call with Result false and a message naming
					// the ID; no DELETE is attempted.
					result.Error = new CManageError(String.Format("Zur der Heftung (ID: {0}) konnte kein Duplikat ermittelt werden!", sDocIDWithDuplicate));
					result.Result = false;
					return result;
				}
			}
			catch (Exception ex)
			{
				result.Error = new CManageError("Unerwarteter Fehler beim Löschen eines Heftungs-Abbildes:\n\n" + ex.ToString());
				result.Result = false;
				return result;
			}
			return result;
		}

		/// <summary>
		/// Writes WF_BEGIN_ARCHIVID on one row. When CheckCon fails, only Error is set and Result
		/// keeps BoolResult's default value.
		/// </summary>
		public static BoolResult SetWF_Begin_ArchivId(string sHeftungsID, string sWF_Begin_ArchivId, OdbcConnection con)
		{
			BoolResult result = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (WF_BEGIN_ARCHIVID)";

			#region Pruefen...
			// CheckCon opens a connection in the Closed state and returns a CManageError only if
			// that Open throws; null means Open succeeded or the state was not Closed.
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				result.Error = chkResult;
				return result;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed)
				{
					con.Open();
				}

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					// The new value comes first and the ID second, matching the order of the two ?
					// markers in the statement.
					command.CommandText = "update SYS_DMS_HEFT set WF_BEGIN_ARCHIVID=? where ID=?";
					command.Parameters.AddWithValue("", sWF_Begin_ArchivId);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();

					if (iNbr == 0)
					{
						result.Result = true; // alt: false
					}
          else
          {
            result.Result = true; // alt: false
          }
				}
			}
			catch (Exception)
			{
				result.Result = false; // alt: false
				// This generic message carries no exception details, unlike the duplicate methods
				// above, which append ex.ToString().
				result.Error = new CManageError(sErrMsg);
			}

			return result;
		}

		/// <summary>
		/// Gibt alle Heftungen zurueck, welche durch den angegebenen Arbeitsprozess
		/// referenziert werden.
		/// </summary>
		public static CDocumentData[] GetByWorkingJobId(string sWorkingJobID, OdbcConnection odbcCon)
		{
			// Loads every row whose WORKING_JOB_ID equals the argument. Returns an empty array
			// when none match and null when anything fails, including an InvalidCastException from
			// a column that is not returned as Int32.
			List<CDocumentData> dokumenteList = new List<CDocumentData>();

			try
			{
				if (odbcCon.State != System.Data.ConnectionState.Open)
				{
					odbcCon.Open();
				}

				OdbcCommand cmd = new OdbcCommand(@"SELECT * FROM SYS_DMS_HEFT WHERE WORKING_JOB_ID = ?", odbcCon);
				cmd.Parameters.AddWithValue("WORKING_JOB_ID", sWorkingJobID);

				using (OdbcDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						CDocumentData heftungData = new CDocumentData();

						// Each column falls back to 0, "", false or DateTime.MinValue on DBNull.
						// ARCHIVID, HAS_CHAIN, HAS_ERANNO, ART and the Kosit counts are not read
						// by this mapping, so they keep CDocumentData's defaults.
						heftungData.ERROR_FLAG = reader["ERROR_FLAG"] == DBNull.Value ? 0 : (int)reader["ERROR_FLAG"];
						heftungData.ERSTELLER = reader["ERSTELLER"] == DBNull.Value ? "" : reader["ERSTELLER"].ToString();
						heftungData.ERSTELLT = reader["ERSTELLT"] == DBNull.Value ? DateTime.MinValue : (DateTime)reader["ERSTELLT"];
						heftungData.FROM_MULTITIFF = reader["FROM_MULTITIFF"] == DBNull.Value ? 0 : (int)reader["FROM_MULTITIFF"];
						heftungData.HAS_ALL_DATA = reader["HAS_ALL_DATA"] == DBNull.Value ? 0 : (int)reader["HAS_ALL_DATA"];
						heftungData.ID = reader["ID"] == DBNull.Value ? "" : reader["ID"].ToString();
						heftungData.MAPPEN_ID = reader["MAPPEN_ID"] == DBNull.Value ? "" : reader["MAPPEN_ID"].ToString();
						heftungData.NAME = reader["NAME"] == DBNull.Value ? "" : reader["NAME"].ToString();
						heftungData.POS = reader["POS"] == DBNull.Value ? 0 : (int)reader["POS"];
						// Any non-zero integer counts as true; e.g. 2 maps to true and 0 to false.
						heftungData.READ_ONLY = reader["READ_ONLY"] == DBNull.Value ? false : (int)reader["READ_ONLY"] == 0 ? false : true;
						heftungData.DOCFIX = reader["DOCFIX"] == DBNull.Value ? false : (int)reader["DOCFIX"] == 0 ? false : true;
						heftungData.SIGNAL_STATE = reader["SIGNAL_STATE"] == DBNull.Value ? 0 : (int)reader["SIGNAL_STATE"];
						heftungData.STAPEL_ID = reader["STAPEL_ID"] == DBNull.Value ? "" : reader["STAPEL_ID"].ToString();
						heftungData.STAT_ARC = reader["STAT_ARC"] == DBNull.Value ? 0 : (int)reader["STAT_ARC"];
						heftungData.STAT_EXP_DMS = reader["STAT_EXP_DMS"] == DBNull.Value ? 0 : (int)reader["STAT_EXP_DMS"];
						heftungData.STAT_EXP_FIBU = reader["STAT_EXP_FIBU"] == DBNull.Value ? 0 : (int)reader["STAT_EXP_FIBU"];
						heftungData.STAT_GESP = reader["STAT_GESP"] == DBNull.Value ? 0 : (int)reader["STAT_GESP"];
						heftungData.ZIELARO = reader["ZIELARO"] == DBNull.Value ? "" : reader["ZIELARO"].ToString();
						heftungData.LOCKED = reader["LOCKED"] == DBNull.Value ? "" : reader["LOCKED"].ToString();
						heftungData.PROJEKTNR = reader["PROJEKTNR"] == DBNull.Value ? "" : reader["PROJEKTNR"].ToString();
						// Unlike GetById, a NULL LOCK_TIME becomes a DateTime? holding
						// DateTime.MinValue, so HasValue is true. Passing such an object to Modify
						// writes MinValue back instead of NULL.
						heftungData.LOCK_TIME = new DateTime?(reader["LOCK_TIME"] == DBNull.Value ? DateTime.MinValue : (DateTime)reader["LOCK_TIME"]);
						heftungData.SEPA_STATE = reader["SEPA_STATE"] == DBNull.Value ? 0 : (int)reader["SEPA_STATE"];
						heftungData.WF_BEGIN_ARCHIVID = reader["WF_BEGIN_ARCHIVID"] == DBNull.Value ? "" : reader["WF_BEGIN_ARCHIVID"].ToString();
						heftungData.WF_END_ARCHIVID = reader["WF_END_ARCHIVID"] == DBNull.Value ? "" : reader["WF_END_ARCHIVID"].ToString();
						heftungData.WORKING_JOB_ID = reader["WORKING_JOB_ID"] == DBNull.Value ? "" : reader["WORKING_JOB_ID"].ToString();
						heftungData.DUPL_ID = reader["DUPL_ID"] == DBNull.Value ? "" : reader["DUPL_ID"].ToString();
						heftungData.GMI_UID = reader["GMI_UID"] == DBNull.Value ? 0 : (int)reader["GMI_UID"];
            // Only the exact value 1 counts as true here, whereas READ_ONLY and DOCFIX accept any
            // non-zero value.
            heftungData.WF_HAS_USERNOTE = reader["WF_HAS_USERNOTE"] != DBNull.Value && (int)reader["WF_HAS_USERNOTE"] == 1;

						dokumenteList.Add(heftungData);
					}
				}
			}
			catch
			{
				// Rows read before the failure are discarded; the caller sees null, which is how a
				// failure differs from the empty array returned for no matches.
				dokumenteList = null;
				return null;
			}

			return dokumenteList.ToArray();
		}

		/// <summary>
		/// Liefert alle Heftungen deren WORKING_JOB_ID != '' && WORKING_JOB_ID != null sind.
		/// </summary>
		public static CDocumentData[] GetWorkingEntries(string sStackID, OdbcConnection odbcCon)
		{
			List<CDocumentData> resultList = new List<CDocumentData>();

			// GetByStack returns null on failure and that null is passed on unchanged, while a
			// successful lookup with no rows yields an empty array.
			CDocumentData[] l_docs = GetByStack(sStackID, odbcCon);
			if (l_docs != null)
			{
				foreach (CDocumentData currentDoc in l_docs)
				{
					// IsNullOrWhiteSpace drops null, empty and blank IDs; e.g. a WORKING_JOB_ID of
					// "  " does not count as a working entry.
					if (!String.IsNullOrWhiteSpace(currentDoc.WORKING_JOB_ID))
					{
						resultList.Add(currentDoc);
					}
				}
				return resultList.ToArray();
			}

			return null;
		}

		/// <summary>
		/// Liefert alle Heftungen eines Stapels. Wenn das Array leer ist, so gibt es zu dem Stapel
		/// keine Heftungen. Bei einem Fehler beim Ermitteln der Daten wird null zurückgegeben.
		/// </summary>
		public static CDocumentData[] GetByStack(string sStackID, OdbcConnection odbcCon)
		{
			// Uses the same column mapping as GetByWorkingJobId, with the same DBNull fallbacks
			// and the same columns left unfilled.
			List<CDocumentData> resultList = new List<CDocumentData>();

			try
			{
				if (odbcCon.State != System.Data.ConnectionState.Open)
				{
					odbcCon.Open();
				}

				// The stack filter is applied to SYS_MAPPEN.STAPEL_ID of the folder the row sits
				// in, not to the row's own STAPEL_ID column. Because of the inner join, a row
				// whose folder is missing from SYS_MAPPEN is not returned.
				OdbcCommand cmd = new OdbcCommand(@"SELECT DMH.* FROM SYS_DMS_HEFT AS DMH 
                                          INNER JOIN SYS_MAPPEN AS SM ON SM.ID = DMH.MAPPEN_ID
                                          WHERE SM.STAPEL_ID = ?", odbcCon);
				cmd.Parameters.AddWithValue("STAPEL_ID", sStackID);

				using (OdbcDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						CDocumentData heftungData = new CDocumentData();

						heftungData.ERROR_FLAG = reader["ERROR_FLAG"] == DBNull.Value ? 0 : (int)reader["ERROR_FLAG"];
						heftungData.ERSTELLER = reader["ERSTELLER"] == DBNull.Value ? "" : reader["ERSTELLER"].ToString();
						heftungData.ERSTELLT = reader["ERSTELLT"] == DBNull.Value ? DateTime.MinValue : (DateTime)reader["ERSTELLT"];
						heftungData.FROM_MULTITIFF = reader["FROM_MULTITIFF"] == DBNull.Value ? 0 : (int)reader["FROM_MULTITIFF"];
						heftungData.HAS_ALL_DATA = reader["HAS_ALL_DATA"] == DBNull.Value ? 0 : (int)reader["HAS_ALL_DATA"];
						heftungData.ID = reader["ID"] == DBNull.Value ? "" : reader["ID"].ToString();
						heftungData.MAPPEN_ID = reader["MAPPEN_ID"] == DBNull.Value ? "" : reader["MAPPEN_ID"].ToString();
						heftungData.NAME = reader["NAME"] == DBNull.Value ? "" : reader["NAME"].ToString();
						heftungData.POS = reader["POS"] == DBNull.Value ? 0 : (int)reader["POS"];
						heftungData.READ_ONLY = reader["READ_ONLY"] == DBNull.Value ? false : (int)reader["READ_ONLY"] == 0 ? false : true;
						heftungData.DOCFIX = reader["DOCFIX"] == DBNull.Value ? false : (int)reader["DOCFIX"] == 0 ? false : true;
						heftungData.SIGNAL_STATE = reader["SIGNAL_STATE"] == DBNull.Value ? 0 : (int)reader["SIGNAL_STATE"];
						heftungData.STAPEL_ID = reader["STAPEL_ID"] == DBNull.Value ? "" : reader["STAPEL_ID"].ToString();
						heftungData.STAT_ARC = reader["STAT_ARC"] == DBNull.Value ? 0 : (int)reader["STAT_ARC"];
						heftungData.STAT_EXP_DMS = reader["STAT_EXP_DMS"] == DBNull.Value ? 0 : (int)reader["STAT_EXP_DMS"];
						heftungData.STAT_EXP_FIBU = reader["STAT_EXP_FIBU"] == DBNull.Value ? 0 : (int)reader["STAT_EXP_FIBU"];
						heftungData.STAT_GESP = reader["STAT_GESP"] == DBNull.Value ? 0 : (int)reader["STAT_GESP"];
						heftungData.ZIELARO = reader["ZIELARO"] == DBNull.Value ? "" : reader["ZIELARO"].ToString();
						heftungData.LOCKED = reader["LOCKED"] == DBNull.Value ? "" : reader["LOCKED"].ToString();
						heftungData.PROJEKTNR = reader["PROJEKTNR"] == DBNull.Value ? "" : reader["PROJEKTNR"].ToString();
						heftungData.LOCK_TIME = new DateTime?(reader["LOCK_TIME"] == DBNull.Value ? DateTime.MinValue : (DateTime)reader["LOCK_TIME"]);
						heftungData.SEPA_STATE = reader["SEPA_STATE"] == DBNull.Value ? 0 : (int)reader["SEPA_STATE"];
						heftungData.WF_BEGIN_ARCHIVID = reader["WF_BEGIN_ARCHIVID"] == DBNull.Value ? "" : reader["WF_BEGIN_ARCHIVID"].ToString();
						heftungData.WF_END_ARCHIVID = reader["WF_END_ARCHIVID"] == DBNull.Value ? "" : reader["WF_END_ARCHIVID"].ToString();
						heftungData.WORKING_JOB_ID = reader["WORKING_JOB_ID"] == DBNull.Value ? "" : reader["WORKING_JOB_ID"].ToString();
						heftungData.DUPL_ID = reader["DUPL_ID"] == DBNull.Value ? "" : reader["DUPL_ID"].ToString();
						heftungData.GMI_UID = reader["GMI_UID"] == DBNull.Value ? 0 : (int)reader["GMI_UID"];
            heftungData.WF_HAS_USERNOTE = reader["WF_HAS_USERNOTE"] != DBNull.Value && (int)reader["WF_HAS_USERNOTE"] == 1;

						resultList.Add(heftungData);
					}
				}

				return resultList.ToArray();
			}
			catch
			{
				// Any exception, including a cast failure on a single row, makes the whole result
				// null.
				return null;
			}
		}

		/// <summary>
		/// Follows the same pattern as SetWF_Begin_ArchivId, writing WF_END_ARCHIVID instead.
		/// </summary>
		public static BoolResult SetWF_End_ArchivId(string sHeftungsID, string sWF_END_ArchivId, OdbcConnection con)
		{
			BoolResult result = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (WF_END_ARCHIVID)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				result.Error = chkResult;
				return result;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed)
				{
					con.Open();
				}

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					// Positional markers: the new value first, then the ID.
					command.CommandText = "update SYS_DMS_HEFT set WF_END_ARCHIVID=? where ID=?";
					command.Parameters.AddWithValue("", sWF_END_ArchivId);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();

					if (iNbr == 0)
					{
						result.Result = true; // alt: false
					}
          else
          {
            result.Result = true; // alt: false
          }
				}
			}
			catch (Exception)
			{
				result.Result = false; // alt: false
				result.Error = new CManageError(sErrMsg);
			}

			return result;
		}

		/// <summary>
		/// Writes the DUPL_ID link that RemoveDuplicateDB later follows, with the same connection
		/// check and error handling as SetWF_Begin_ArchivId.
		/// </summary>
		public static BoolResult SetDUPL_ID(string sHeftID, string sDUPL_ID, OdbcConnection odbcCon)
		{
			BoolResult result = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (DUPL_ID)";

			#region Pruefen...
			CManageError chkResult = CheckCon(odbcCon);
			if (chkResult != null)
			{
				result.Error = chkResult;
				return result;
			}
			#endregion

			try
			{
				if (odbcCon.State == ConnectionState.Closed)
				{
					odbcCon.Open();
				}

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = odbcCon;
					command.CommandText = "update SYS_DMS_HEFT set DUPL_ID=? where ID=?";
					command.Parameters.AddWithValue("", sDUPL_ID);
					command.Parameters.AddWithValue("", sHeftID);
					int iNbr = command.ExecuteNonQuery();

					if (iNbr == 0)
					{
						result.Result = true; // alt: false
					}
          else
          {
            result.Result = true; // alt: false
          }
				}
			}
			catch (Exception)
			{
				result.Result = false; // alt: false
				result.Error = new CManageError(sErrMsg);
			}

			return result;
		}

		/// <summary>
		/// Setzt den Wert der WORKING_JOB_ID in den "weiteren Daten" der Heftungsentität auf den
		/// über den Parameter sWORKING_JOB_ID angegebenen Wert.
		/// </summary>
		public static BoolResult SetWORKING_JOB_ID(string sHeftungsID, string sWORKING_JOB_ID, OdbcConnection con)
		{
			// Stores the job reference that GetByWorkingJobId and GetWorkingEntries filter on; an
			// empty or blank value makes GetWorkingEntries skip the row.
			BoolResult result = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (WORKING_JOB_ID)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				result.Error = chkResult;
				return result;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed)
				{
					con.Open();
				}

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set WORKING_JOB_ID=? where ID=?";
					command.Parameters.AddWithValue("", sWORKING_JOB_ID);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();

					if (iNbr == 0)
					{
						result.Result = true; // alt: false
					}
          else
          {
            result.Result = true; // alt: false
          }
				}
			}
			catch (Exception)
			{
				result.Result = false; // alt: false
				result.Error = new CManageError(sErrMsg);
			}

			return result;
		}

		/// <summary>
		/// Erstellt eine neue Heftung und gibt die Daten für die Heftung zurück. 
		/// </summary>
		/// <param name="sDocID">Neue Heftungs-ID für die neue Heftung.</param>
		/// <returns>Daten der neuen Heftung.</returns>
		public static CDocumentData Create(string sDocID
																						, string sMAPPEN_ID
																						, string sNAME
																						, int nSTAT_ARC
																						, int nSTAT_EXP_FIBU
																						, int nSTAT_EXP_DMS
																						, int nSTAT_GESP
																						, int nFROM_MULTITIFF
																						, int nHAS_ALL_DATA
																						, DateTime dtERSTELLT
																						, string sERSTELLER
																						, int nERROR_FLAG
																						, int nSIGNAL_STATE
																						, string sARCHIVID
																						, string sZIELARO
																						, string sPROJEKTNR
																						, bool bREAD_ONLY
																						, string sLOCKED
																						, DateTime? dtLOCK_TIME
																						, bool bDOCFIX
																						, int nSEPA_STATE
																						, int nGMI_UID
                                            , bool WF_HAS_USERNOTE
																						, OdbcConnection con)
		{
			// Supplies DocContainerArt.STANDARD as the container kind and forwards every other
			// argument unchanged to the full overload.
			return Create(sDocID
									, sMAPPEN_ID
									, sNAME
									, nSTAT_ARC
									, nSTAT_EXP_FIBU
									, nSTAT_EXP_DMS
									, nSTAT_GESP
									, nFROM_MULTITIFF
									, nHAS_ALL_DATA
									, dtERSTELLT
									, sERSTELLER
									, nERROR_FLAG
									, nSIGNAL_STATE
									, sARCHIVID
									, sZIELARO
									, sPROJEKTNR
									, bREAD_ONLY
									, sLOCKED
									, dtLOCK_TIME
									, bDOCFIX
									, nSEPA_STATE
									, nGMI_UID
                  , WF_HAS_USERNOTE
                  , DocContainerArt.STANDARD
									, con);
		}

		/// <summary>
		/// Validates the connection, computes the next position in the folder, normalises the
		/// inputs into a CDocumentData, inserts it and resolves the creator's display name. The
		/// returned object is never null; failure is signalled only through its Error.
		/// </summary>
		public static CDocumentData Create(string sDocID
																						, string sMAPPEN_ID
																						, string sNAME
																						, int nSTAT_ARC
																						, int nSTAT_EXP_FIBU
																						, int nSTAT_EXP_DMS
																						, int nSTAT_GESP
																						, int nFROM_MULTITIFF
																						, int nHAS_ALL_DATA
																						, DateTime dtERSTELLT
																						, string sERSTELLER
																						, int nERROR_FLAG
																						, int nSIGNAL_STATE
																						, string sARCHIVID
																						, string sZIELARO
																						, string sPROJEKTNR
																						, bool bREAD_ONLY
																						, string sLOCKED
																						, DateTime? dtLOCK_TIME
																						, bool bDOCFIX
																						, int nSEPA_STATE
																						, int nGMI_UID
                                            , bool WF_HAS_USERNOTE
                                            , DocContainerArt docContArt
                                            , OdbcConnection con)
		{
			CManageError chkResult = null;

			#region Pruefen...
			// A connection that cannot be opened ends the call before any query, with Error set
			// and every other field left unset.
			chkResult = CheckCon(con);
			CDocumentData result = new CDocumentData();
			if (chkResult != null)
			{
				result.Error = chkResult; return result;
			}
			#endregion


			// Position der letzten Heftung im Ordner ermitteln
			int iNewPos = 1;
			try
			{
				// GetHeftungPos returns the current maximum POS, or 0 for an empty folder, so the
				// new row goes last; e.g. a folder holding positions 1 to 3 gives 4, and an empty
				// folder gives 1.
				iNewPos = GetHeftungPos(sMAPPEN_ID, con) + 1;
			}
			catch (Exception)
			{
				// GetHeftungPos rethrows query failures; they end up here and stop the create
				// before anything is inserted.
				result.Error = new CManageError("Fehler beim ermitteln der Heftungposition.");
				return result;
			}


			// NAME is passed through CHelpFunctions.TruncateString with a limit of 63; null or
			// empty names become "" without that call.
			sNAME = (String.IsNullOrEmpty(sNAME)) ? "" : CHelpFunctions.TruncateString(sNAME, 63);
			result.ID = sDocID;
			// Null string arguments are stored as "" so the INSERT binds a value for these
			// columns. LOCK_TIME differs and is bound as DBNull when it has no value.
			result.MAPPEN_ID = sMAPPEN_ID == null ? "" : sMAPPEN_ID;
			result.NAME = sNAME;
			result.POS = iNewPos;
			result.STAT_ARC = nSTAT_ARC;
			result.STAT_EXP_FIBU = nSTAT_EXP_FIBU;
			result.STAT_EXP_DMS = nSTAT_EXP_DMS;
			result.STAT_GESP = nSTAT_GESP;
			result.FROM_MULTITIFF = nFROM_MULTITIFF;
			result.HAS_ALL_DATA = nHAS_ALL_DATA;
			result.ERSTELLT = dtERSTELLT;
			result.ERSTELLER = sERSTELLER == null ? "" : sERSTELLER;
			result.ERROR_FLAG = nERROR_FLAG;
			result.SIGNAL_STATE = nSIGNAL_STATE;
			result.ARCHIVID = sARCHIVID == null ? "" : sARCHIVID;
			result.ZIELARO = sZIELARO == null ? "" : sZIELARO;
			result.PROJEKTNR = sPROJEKTNR == null ? "" : sPROJEKTNR;
			result.READ_ONLY = bREAD_ONLY;
			result.LOCKED = sLOCKED == null ? "" : sLOCKED;
			result.LOCK_TIME = dtLOCK_TIME;
			result.DOCFIX = bDOCFIX;
			result.SEPA_STATE = nSEPA_STATE;
			result.GMI_UID = nGMI_UID;
      // ART is set on the result object here, and the INSERT below writes its integer value into
      // the RG_ART column.
      result.ART = docContArt;

			try
			{
				// The INSERT names 26 columns and has 26 ? markers. The AddWithValue calls below
				// must follow the column order exactly, because ODBC binds by position.
				OdbcCommand command = new OdbcCommand("", con);
				// Heftung zum Dokumentenordner hinzufuegen
				command.CommandText = @"INSERT INTO SYS_DMS_HEFT(
ID            
,STAPEL_ID     
,MAPPEN_ID     
,NAME          
,POS           
,STAT_ARC      
,STAT_EXP_FIBU 
,STAT_EXP_DMS  
,STAT_GESP     
,FROM_MULTITIFF
,HAS_ALL_DATA  
,ERSTELLT      
,ERSTELLER     
,ERROR_FLAG    
,SIGNAL_STATE  
,ARCHIVID      
,ZIELARO       
,PROJEKTNR     
,READ_ONLY     
,LOCKED        
,LOCK_TIME    
,DOCFIX
,SEPA_STATE
,GMI_UID,
WF_HAS_USERNOTE,
RG_ART
)
values (
?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
,?
)      
";
				// ID is bound first, matching the first column of the INSERT list.
				command.Parameters.AddWithValue("", result.ID);
				// Create never assigns STAPEL_ID, so whatever CDocumentData holds by default is
				// written, and DBNull is bound when that is null.
				if (result.STAPEL_ID == null)
				{
					command.Parameters.AddWithValue("", DBNull.Value);
				}
				else
				{
					command.Parameters.AddWithValue("", result.STAPEL_ID);
				}
				command.Parameters.AddWithValue("", result.MAPPEN_ID);
				command.Parameters.AddWithValue("", result.NAME);
				command.Parameters.AddWithValue("", result.POS);
				command.Parameters.AddWithValue("", result.STAT_ARC);
				command.Parameters.AddWithValue("", result.STAT_EXP_FIBU);
				command.Parameters.AddWithValue("", result.STAT_EXP_DMS);
				command.Parameters.AddWithValue("", result.STAT_GESP);
				command.Parameters.AddWithValue("", result.FROM_MULTITIFF);
				command.Parameters.AddWithValue("", result.HAS_ALL_DATA);
				command.Parameters.AddWithValue("", result.ERSTELLT);
				command.Parameters.AddWithValue("", result.ERSTELLER);
				command.Parameters.AddWithValue("", result.ERROR_FLAG);
				command.Parameters.AddWithValue("", result.SIGNAL_STATE);
				command.Parameters.AddWithValue("", result.ARCHIVID);
				command.Parameters.AddWithValue("", result.ZIELARO);
				command.Parameters.AddWithValue("", result.PROJEKTNR);
				// Booleans are stored as the integers 1 or 0, the same convention the readers
				// decode.
				command.Parameters.AddWithValue("", result.READ_ONLY ? 1 : 0);
				command.Parameters.AddWithValue("", result.LOCKED);
				// A DateTime? without a value is bound as DBNull so the column becomes NULL;
				// otherwise the nullable itself is passed to AddWithValue.
				if (!result.LOCK_TIME.HasValue)
				{
					command.Parameters.AddWithValue("", DBNull.Value);
				}
				else
				{
					command.Parameters.AddWithValue("", result.LOCK_TIME);
				}
				command.Parameters.AddWithValue("", result.DOCFIX ? 1 : 0);
				command.Parameters.AddWithValue("", result.SEPA_STATE);
				command.Parameters.AddWithValue("", result.GMI_UID);
        // WF_HAS_USERNOTE comes straight from the parameter. It is not copied onto the result
        // object, so the returned CDocumentData keeps its default for that property.
        command.Parameters.AddWithValue("", WF_HAS_USERNOTE ? 1 : 0);
        // The enum is stored as its integer value; GetById casts it back and treats NULL as 0.
        command.Parameters.AddWithValue("", (int)result.ART);

				command.ExecuteNonQuery();


			}
			catch (Exception)
			{
				// The object still carries the computed POS and the inputs even though no row was
				// written, so callers must check Error before using it.
				result.Error = new CManageError("Fehler beim hinzufügen der Heftung in die Datenbank.");
			}

			#region Erstellernamen ermitteln
			// The display-name lookup runs only after a successful insert and only when a creator
			// was given.
			if ((result.Error == null) && (!String.IsNullOrEmpty(result.ERSTELLER)))
			{
				// User.GetById receives the creator value as a user ID; on a null result or an
				// Error, the raw ERSTELLER value is used as the display name.
				UAManagement.FENSAREX.UserInfo l_UserInfo = UAManagement.FENSAREX.User.GetById(result.ERSTELLER, con);
				if ((l_UserInfo != null) && (l_UserInfo.Error == null))
				{
					result.Erstellername = l_UserInfo.CombinedUserString;
				}
				else
				{
					result.Erstellername = result.ERSTELLER;
				}
			}
			#endregion
			return result;
		}

		/// <summary>
		/// Loads one row by ID together with three derived values: whether any SYS_CHAIN_DOCUMENTS
		/// entry names it as PREDECESSOR, its Kosit error and warning counts, and whether any XRECH
		/// annotation position refers to it. Returns null when no row matches and an object with
		/// Error when the query or mapping fails.
		/// </summary>
		public static CDocumentData GetById(string ID, OdbcConnection con)
		{
			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				// A connection failure comes back as a new object that carries only the Error.
				return new CDocumentData() { Error = chkResult };
			}
			#endregion

			CDocumentData objToReturn = null;

			CDocumentData result = null;
			// The chain and annotation subqueries use DISTINCT, so several matching entries do not
			// multiply the row. The Kosit index is joined directly, so several index rows for one
			// ID would give several result rows, of which only the first is read.
			OdbcCommand command = new OdbcCommand("", con);
			// Abfrage aller Dokumente mit der angegebenen ID
			command.CommandText = @" SELECT sdh.*
,scd.PREDECESSOR as HEFT_HAS_CHAIN
, kosit.COUNT_ERRORS as KERR
, kosit.COUNT_WARNINGS as KWARN 
, xranno.DOC_UID as HEFT_HAS_ERANNO
FROM SYS_DMS_HEFT as sdh
left join (select distinct  PREDECESSOR from SYS_CHAIN_DOCUMENTS ) as scd on (sdh.ID = scd.PREDECESSOR)
left join  SYS_KOSIT_VALIDATION_INDEX as kosit on (sdh.ID = kosit.HEFT_ID)
left join (SELECT DISTINCT SYS_XRECH_POSITIONS.UID AS DOC_UID FROM SYS_XRECH_ANNO INNER JOIN SYS_XRECH_POSITIONS ON (SYS_XRECH_ANNO.X_RECH_POSITION_ID = SYS_XRECH_POSITIONS.ID)) as xranno on (xranno.DOC_UID = sdh.ID )
 WHERE ID= ?";
			// A single positional parameter fills the WHERE ID = ? marker.
			command.Parameters.AddWithValue("", ID);

			OdbcDataReader r = null;
			try
			{
				r = command.ExecuteReader();
				// Only the first row is mapped; if there is none, result stays null and null is
				// returned.
				if (r.Read())
				{
					result = new CDocumentData();
					result.ARCHIVID = r["ARCHIVID"].ToString();
					// These direct casts, unlike the DBNull-guarded reads in GetByStack, throw
					// InvalidCastException on a NULL in ERROR_FLAG, FROM_MULTITIFF, HAS_ALL_DATA,
					// DOCFIX, SIGNAL_STATE, the STAT_ columns, SEPA_STATE or GMI_UID. The catch
					// below turns that into an object with Error.
					result.ERROR_FLAG = (int)r["ERROR_FLAG"];
					result.ERSTELLER = r["ERSTELLER"].ToString();
					if (r["ERSTELLT"] is DBNull)
					{
						result.ERSTELLT = DateTime.MinValue;
					}
					else
					{
						result.ERSTELLT = (DateTime)r["ERSTELLT"];
					}
					result.FROM_MULTITIFF = (int)r["FROM_MULTITIFF"];
					result.HAS_ALL_DATA = (int)r["HAS_ALL_DATA"];
					result.ID = r["ID"].ToString();
					result.MAPPEN_ID = r["MAPPEN_ID"].ToString();
					result.NAME = r["NAME"].ToString();
					if (r["POS"] is DBNull)
					{
						// -1 marks a row without a position, which keeps it apart from the 1-based
						// positions that Create assigns.
						result.POS = -1;
					}
					else
					{
						result.POS = (int)r["POS"];
					}
					if (r["READ_ONLY"] is DBNull)
					{
						result.READ_ONLY = false;
					}
					else
					{
						result.READ_ONLY = (((int)r["READ_ONLY"] == 0) ? false : true);
					}
					result.DOCFIX = (((int)r["DOCFIX"] == 0) ? false : true);
					result.SIGNAL_STATE = (int)r["SIGNAL_STATE"];
					result.STAPEL_ID = r["STAPEL_ID"].ToString();
					result.STAT_ARC = (int)r["STAT_ARC"];
					result.STAT_EXP_DMS = (int)r["STAT_EXP_DMS"];
					result.STAT_EXP_FIBU = (int)r["STAT_EXP_FIBU"];
					result.STAT_GESP = (int)r["STAT_GESP"];
					result.ZIELARO = r["ZIELARO"].ToString();
					result.LOCKED = r["LOCKED"].ToString();
					result.PROJEKTNR = r["PROJEKTNR"].ToString();
					if (r["LOCK_TIME"] is DBNull)
					{
						// Here a NULL LOCK_TIME becomes a real null, unlike the MinValue fallback
						// in GetByStack and GetByWorkingJobId.
						result.LOCK_TIME = null;
					}
					else
					{
						result.LOCK_TIME = (DateTime)r["LOCK_TIME"];
					}
					result.SEPA_STATE = (int)r["SEPA_STATE"];
					result.WF_BEGIN_ARCHIVID = r["WF_BEGIN_ARCHIVID"].ToString();
					result.WF_END_ARCHIVID = r["WF_END_ARCHIVID"].ToString();
					result.WORKING_JOB_ID = r["WORKING_JOB_ID"].ToString();
					result.DUPL_ID = r["DUPL_ID"] == DBNull.Value ? "" : r["DUPL_ID"].ToString();
					result.GMI_UID = (int)r["GMI_UID"];
					// The joined alias is non-NULL only when the LEFT JOIN found a match, so its
					// presence alone sets the flag.
					result.HAS_CHAIN = !r.IsDBNull(r.GetOrdinal("HEFT_HAS_CHAIN"));
					result.HAS_ERANNO = !r.IsDBNull(r.GetOrdinal("HEFT_HAS_ERANNO"));
          result.WF_HAS_USERNOTE = r["WF_HAS_USERNOTE"] == DBNull.Value ? false : (int)r["WF_HAS_USERNOTE"] == 1;
					// A NULL RG_ART maps to the enum value 0.
					result.ART = (DocContainerArt)(r["RG_ART"] == DBNull.Value ? 0 : (int)r["RG_ART"]);
					// The Kosit counts stay unset when no validation index row exists, so callers
					// can tell a missing index row from a count of 0.
					if (r["KERR"] != DBNull.Value)
					{
						result.KositCountErr = new int?((int)r["KERR"]);
					}
					if (r["KWARN"] != DBNull.Value)
					{
						result.KositCountWarn = new int?((int)r["KWARN"]);
					}
				}
				objToReturn = result;
			}
			catch (Exception)
			{
				objToReturn = new CDocumentData();
				objToReturn.Error = new CManageError("Fehler beim ermitteln der Heftungsdaten.");
			}
			finally
			{
				// The finally closes the reader on every path; the command object itself is not
				// disposed.
				if ((r != null) && (!r.IsClosed))
				{
					r.Close();
				}
			}

			return objToReturn;
		}

		/// <summary>
		/// Works like GetById but looks up by ARCHIVID and skips the chain, annotation and Kosit
		/// joins, so HAS_CHAIN, HAS_ERANNO and the Kosit counts are not filled. If several rows
		/// share the ARCHIVID, only the first one returned is mapped; no match gives null.
		/// </summary>
		public static CDocumentData GetByArchivId(string ARCHIVID, OdbcConnection con)
		{
			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				return new CDocumentData() { Error = chkResult };
			}
			#endregion

			CDocumentData objToReturn = null;

			CDocumentData result = null;
			OdbcCommand command = new OdbcCommand("", con);
			// Abfrage aller Dokumente mit der angegebenen ID
			command.CommandText = "SELECT * FROM SYS_DMS_HEFT WHERE ARCHIVID=? ";
			command.Parameters.AddWithValue("", ARCHIVID);

			OdbcDataReader r = null;
			try
			{
				r = command.ExecuteReader();
				if (r.Read())
				{
					result = new CDocumentData();
					result.ARCHIVID = r["ARCHIVID"].ToString();
					result.ERROR_FLAG = (int)r["ERROR_FLAG"];
					result.ERSTELLER = r["ERSTELLER"].ToString();
					if (r["ERSTELLT"] is DBNull)
					{
						result.ERSTELLT = DateTime.MinValue;
					}
					else
					{
						result.ERSTELLT = (DateTime)r["ERSTELLT"];
					}
					result.FROM_MULTITIFF = (int)r["FROM_MULTITIFF"];
					result.HAS_ALL_DATA = (int)r["HAS_ALL_DATA"];
					result.ID = r["ID"].ToString();
					result.MAPPEN_ID = r["MAPPEN_ID"].ToString();
					result.NAME = r["NAME"].ToString();
					if (r["POS"] is DBNull)
					{
						result.POS = -1;
					}
					else
					{
						result.POS = (int)r["POS"];
					}
					if (r["READ_ONLY"] is DBNull)
					{
						result.READ_ONLY = false;
					}
					else
					{
						result.READ_ONLY = (((int)r["READ_ONLY"] == 0) ? false : true);
					}
					result.DOCFIX = (((int)r["DOCFIX"] == 0) ? false : true);
					result.SIGNAL_STATE = (int)r["SIGNAL_STATE"];
					result.STAPEL_ID = r["STAPEL_ID"].ToString();
					result.STAT_ARC = (int)r["STAT_ARC"];
					result.STAT_EXP_DMS = (int)r["STAT_EXP_DMS"];
					result.STAT_EXP_FIBU = (int)r["STAT_EXP_FIBU"];
					result.STAT_GESP = (int)r["STAT_GESP"];
					result.ZIELARO = r["ZIELARO"].ToString();
					result.LOCKED = r["LOCKED"].ToString();
					result.PROJEKTNR = r["PROJEKTNR"].ToString();
					if (r["LOCK_TIME"] is DBNull)
					{
						result.LOCK_TIME = null;
					}
					else
					{
						result.LOCK_TIME = (DateTime)r["LOCK_TIME"];
					}
					result.SEPA_STATE = (int)r["SEPA_STATE"];
					result.WF_BEGIN_ARCHIVID = r["WF_BEGIN_ARCHIVID"].ToString();
					result.WF_END_ARCHIVID = r["WF_END_ARCHIVID"].ToString();
					result.WORKING_JOB_ID = r["WORKING_JOB_ID"].ToString();
					result.DUPL_ID = r["DUPL_ID"] == DBNull.Value ? "" : r["DUPL_ID"].ToString();
					result.GMI_UID = (int)r["GMI_UID"];
          result.WF_HAS_USERNOTE = r["WF_HAS_USERNOTE"] != DBNull.Value && (int)r["WF_HAS_USERNOTE"] == 1;
					result.ART = (DocContainerArt)(r["RG_ART"] == DBNull.Value ? 0 : (int)r["RG_ART"]);
				}
				objToReturn = result;
			}
			catch (Exception)
			{
				objToReturn = new CDocumentData();
				objToReturn.Error = new CManageError("Fehler beim Ermitteln der Heftungsdaten.");
			}
			finally
			{
				if ((r != null) && (!r.IsClosed))
				{
					r.Close();
				}
			}

			return objToReturn;
		}


		/// <summary>
		/// Liefert die CDocumentData-Objekt der Heftung zurück.
		/// Wenn die Abfrage fehlschlägt, so wird "null" zurückgegeben.
		/// </summary>
		/// <param name="sDocId">ID des gesuchten Dokumentes.</param>
		/// <returns>Dokument-Info-Objekt oder null.</returns>
		public static CDocumentData GetDocumentData(string sDocId, OdbcConnection con)
		{
			#region Pruefen...
			// Runs the same query and mapping as GetById and adds the creator display name.
			// Failure handling differs: an ExecuteReader exception returns null, and no match
			// returns the empty CDocumentData created below rather than null.
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				return new CDocumentData() { Error = chkResult };
			}
			#endregion

			// Rueckgabe-Variable erstellen
			CDocumentData tmp_HeftInfo = new CDocumentData();

			// Parameter zum Command-Objekt hinzufuegen
			OdbcCommand objSQLCommand = new OdbcCommand("", con);
			objSQLCommand.CommandText = @" SELECT sdh.*
, scd.PREDECESSOR as HEFT_HAS_CHAIN
, kosit.COUNT_ERRORS as KERR
, kosit.COUNT_WARNINGS as KWARN 
, xranno.DOC_UID as HEFT_HAS_ERANNO
FROM SYS_DMS_HEFT as sdh
left join (select distinct  PREDECESSOR from SYS_CHAIN_DOCUMENTS ) as scd on (sdh.ID = scd.PREDECESSOR)
left join SYS_KOSIT_VALIDATION_INDEX as kosit on (sdh.ID = kosit.HEFT_ID) 
left join (SELECT DISTINCT SYS_XRECH_POSITIONS.UID AS DOC_UID FROM SYS_XRECH_ANNO INNER JOIN SYS_XRECH_POSITIONS ON (SYS_XRECH_ANNO.X_RECH_POSITION_ID   = SYS_XRECH_POSITIONS.ID)) as xranno on (xranno.DOC_UID = sdh.ID )
 WHERE ID= ?";
			objSQLCommand.Parameters.AddWithValue("", sDocId);


			OdbcDataReader sqlReader = null;
			try
			{
				sqlReader = objSQLCommand.ExecuteReader();
			}
			catch (Exception)
			{
				// Only query execution is guarded; exceptions from the mapping below are not
				// caught here and reach the caller.
				return null;
			}

			// Datenreader auswerten
			if (sqlReader.Read())
			{
				tmp_HeftInfo = new CDocumentData();
				tmp_HeftInfo.ARCHIVID = sqlReader["ARCHIVID"].ToString();
				tmp_HeftInfo.ERROR_FLAG = (int)sqlReader["ERROR_FLAG"];
				tmp_HeftInfo.ERSTELLER = sqlReader["ERSTELLER"].ToString();
				if (sqlReader["ERSTELLT"] is DBNull)
				{
					tmp_HeftInfo.ERSTELLT = DateTime.MinValue;
				}
				else
				{
					tmp_HeftInfo.ERSTELLT = (DateTime)sqlReader["ERSTELLT"];
				}
				tmp_HeftInfo.FROM_MULTITIFF = (int)sqlReader["FROM_MULTITIFF"];
				tmp_HeftInfo.HAS_ALL_DATA = (int)sqlReader["HAS_ALL_DATA"];
				tmp_HeftInfo.ID = sqlReader["ID"].ToString();
				tmp_HeftInfo.MAPPEN_ID = sqlReader["MAPPEN_ID"].ToString();
				tmp_HeftInfo.NAME = sqlReader["NAME"].ToString();
				if (sqlReader["POS"] is DBNull)
				{
					tmp_HeftInfo.POS = -1;
				}
				else
				{
					tmp_HeftInfo.POS = (int)sqlReader["POS"];
				}
				if (sqlReader["READ_ONLY"] is DBNull)
				{
					tmp_HeftInfo.READ_ONLY = false;
				}
				else
				{
					tmp_HeftInfo.READ_ONLY = (((int)sqlReader["READ_ONLY"] == 0) ? false : true);
				}
				tmp_HeftInfo.DOCFIX = (((int)sqlReader["DOCFIX"] == 0) ? false : true);
				tmp_HeftInfo.SIGNAL_STATE = (int)sqlReader["SIGNAL_STATE"];
				tmp_HeftInfo.STAPEL_ID = sqlReader["STAPEL_ID"].ToString();
				tmp_HeftInfo.STAT_ARC = (int)sqlReader["STAT_ARC"];
				tmp_HeftInfo.STAT_EXP_DMS = (int)sqlReader["STAT_EXP_DMS"];
				tmp_HeftInfo.STAT_EXP_FIBU = (int)sqlReader["STAT_EXP_FIBU"];
				tmp_HeftInfo.STAT_GESP = (int)sqlReader["STAT_GESP"];
				tmp_HeftInfo.ZIELARO = sqlReader["ZIELARO"].ToString();
				tmp_HeftInfo.PROJEKTNR = sqlReader["PROJEKTNR"].ToString();
				tmp_HeftInfo.LOCKED = sqlReader["LOCKED"].ToString();
				if (sqlReader["LOCK_TIME"] is DBNull)
				{
					tmp_HeftInfo.LOCK_TIME = null;
				}
				else
				{
					tmp_HeftInfo.LOCK_TIME = (DateTime)sqlReader["LOCK_TIME"];
				}
				tmp_HeftInfo.SEPA_STATE = (int)sqlReader["SEPA_STATE"];
				tmp_HeftInfo.WF_BEGIN_ARCHIVID = sqlReader["WF_BEGIN_ARCHIVID"].ToString();
				tmp_HeftInfo.WF_END_ARCHIVID = sqlReader["WF_END_ARCHIVID"].ToString();
				tmp_HeftInfo.WORKING_JOB_ID = sqlReader["WORKING_JOB_ID"].ToString();
				tmp_HeftInfo.DUPL_ID = sqlReader["DUPL_ID"] == DBNull.Value ? "" : sqlReader["DUPL_ID"].ToString();
				tmp_HeftInfo.GMI_UID = (int)sqlReader["GMI_UID"];
				tmp_HeftInfo.HAS_CHAIN = !sqlReader.IsDBNull(sqlReader.GetOrdinal("HEFT_HAS_CHAIN"));
				tmp_HeftInfo.HAS_ERANNO = !sqlReader.IsDBNull(sqlReader.GetOrdinal("HEFT_HAS_ERANNO"));
				if (sqlReader["WF_HAS_USERNOTE"] == DBNull.Value)
				{
					tmp_HeftInfo.WF_HAS_USERNOTE = false;
				}
				else
				{
					tmp_HeftInfo.WF_HAS_USERNOTE = (int)sqlReader["WF_HAS_USERNOTE"] == 1;
				}
				tmp_HeftInfo.ART = (DocContainerArt)(sqlReader["RG_ART"] == DBNull.Value ? 0 : (int)sqlReader["RG_ART"]);
				if (sqlReader["KERR"] != DBNull.Value)
				{
					tmp_HeftInfo.KositCountErr = new int?((int)sqlReader["KERR"]);
				}
				if (sqlReader["KWARN"] != DBNull.Value)
				{
					tmp_HeftInfo.KositCountWarn = new int?((int)sqlReader["KWARN"]);
				}
			}

			// The reader is closed before the user lookup, which issues its own query on the same
			// connection.
			if (!sqlReader.IsClosed)
			{
				sqlReader.Close();
			}

			#region Erstellernamen ermitteln
			// tmp_HeftInfo is never null at this point, so the lookup also runs for the empty
			// object returned when no row matched.
			if (tmp_HeftInfo != null)
			{
				UAManagement.FENSAREX.UserInfo l_UserInfo = UAManagement.FENSAREX.User.GetById(tmp_HeftInfo.ERSTELLER, con);
				if ((l_UserInfo != null) && (l_UserInfo.Error == null))
				{
					tmp_HeftInfo.Erstellername = l_UserInfo.CombinedUserString;
				}
				else
				{
					tmp_HeftInfo.Erstellername = tmp_HeftInfo.ERSTELLER;
				}
			}
			#endregion

			// Ergebnis zurückgeben
			return tmp_HeftInfo;
		}

		/// <summary>
		/// Überprüft die Con mit deren Status.
		/// </summary>
		/// <param name="con">Connection welche zu überprüfen ist.</param>
		private static CManageError CheckCon(OdbcConnection con)
		{
			// Opens the connection only when its state is Closed; other states such as Open or
			// Broken pass through and null is returned. Returns a CManageError only if Open
			// throws, and a null connection throws NullReferenceException at the State read.
			if (con.State == ConnectionState.Closed)
			{
				try
				{
					con.Open();
				}
				catch (Exception)
				{
					return new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
				}
			}
			return null;
		}

		/// <summary>
		/// Liefert die aktuell letzte Position im übergebenen Ablauf.
		/// </summary>
		/// <returns>Letzte vergebene Heftungsposition.</returns>
		private static int GetHeftungPos(string sFolderId, OdbcConnection con)
		{
			// Returns the highest POS in the folder, or 0 when the folder has no rows.
			int iResPos = 0;

			#region Letzte Position abfragen
			OdbcCommand command = new OdbcCommand("", con);
			command.CommandText = "select MAX(POS) as POS from SYS_DMS_HEFT where MAPPEN_ID=? ";
			command.Parameters.AddWithValue("", sFolderId);

			OdbcDataReader r = null;

			try
			{
				r = command.ExecuteReader();
				if (r.Read())
				{
					// MAX over no rows yields DBNull, whose ToString is empty, so TryParse fails
					// and leaves iResPos at 0; positions 1, 2 and 5 would give 5.
					int.TryParse(r["POS"].ToString(), out iResPos);
				}
			}
			catch (Exception)
			{
				// Failures are rethrown so callers such as Create and Move decide what to do, and
				// the finally still closes the reader.
				throw;
			}
			finally
			{
				if ((r != null) && (!r.IsClosed))
				{
					r.Close();
				}
			}
			#endregion

			return iResPos;
		}

		/// <summary>
		/// Aktualisiert die Heftungsdaten und gibt das neue CDocumentData-Objekt zurück.
		/// </summary>
		/// <param name="documentData">Zu aktualisierendes Objekt.</param>
		public static CDocumentData Modify(CDocumentData documentData, OdbcConnection con)
		{
			#region Pruefen...
			// Writes every persisted column of documentData back to its row, keyed by ID. The same
			// object is returned with Error set on failure; its fields are not refreshed from the
			// database.
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				documentData.Error = chkResult; return documentData;
			}
			#endregion

			OdbcCommand command = new OdbcCommand("", con);
			// A SELECT first confirms that the row exists, so a missing ID is reported separately
			// from an update that changed nothing.
			command.CommandText = "select * from SYS_DMS_HEFT where ID=?";
			command.Parameters.AddWithValue("", documentData.ID);

			OdbcDataReader r = null;

			try
			{
				#region Aktualisierung veranlassen...
				r = command.ExecuteReader();
				if (r.Read())
				{
					// Datenreader schließen
					if ((r != null) && (!r.IsClosed))
					{
						// The reader must be closed before the same command object is reused for
						// the UPDATE.
						r.Close();
					}

					// Clears the SELECT's ID parameter, because the UPDATE needs its own 30
					// positional values with the ID last.
					command.Parameters.Clear();
					// There are 29 SET columns followed by the WHERE ID. The AddWithValue sequence
					// below mirrors this order, so a new column needs its value added at the
					// matching place.
					command.CommandText = @"update SYS_DMS_HEFT set 
STAPEL_ID      =?
,MAPPEN_ID     =?
,NAME          =?
,POS           =?
,STAT_ARC      =?
,STAT_EXP_FIBU =?
,STAT_EXP_DMS  =?
,STAT_GESP     =?
,FROM_MULTITIFF=?
,HAS_ALL_DATA  =?
,ERSTELLT      =?
,ERSTELLER     =?
,ERROR_FLAG    =?
,SIGNAL_STATE  =?
,ARCHIVID      =?
,ZIELARO       =?
,PROJEKTNR     =?
,READ_ONLY     =?
,LOCKED        =?
,LOCK_TIME     =?
,DOCFIX        =?
,SEPA_STATE    =?
,WF_BEGIN_ARCHIVID = ?
,WF_END_ARCHIVID = ?
,WORKING_JOB_ID =?
,DUPL_ID = ?
,GMI_UID = ?
,WF_HAS_USERNOTE=?
,RG_ART=?
where ID = ?
";
					// A null STAPEL_ID, like the four link columns further down, is bound as
					// DBNull, whereas NAME, ERSTELLER, ARCHIVID, ZIELARO and PROJEKTNR fall back
					// to "".
					if (documentData.STAPEL_ID == null)
					{
						command.Parameters.AddWithValue("", DBNull.Value);
					}
					else
					{
						command.Parameters.AddWithValue("", documentData.STAPEL_ID);
					}
					command.Parameters.AddWithValue("", documentData.MAPPEN_ID);
					command.Parameters.AddWithValue("", documentData.NAME == null ? "" : documentData.NAME);
					command.Parameters.AddWithValue("", documentData.POS);
					command.Parameters.AddWithValue("", documentData.STAT_ARC);
					command.Parameters.AddWithValue("", documentData.STAT_EXP_FIBU);
					command.Parameters.AddWithValue("", documentData.STAT_EXP_DMS);
					command.Parameters.AddWithValue("", documentData.STAT_GESP);
					command.Parameters.AddWithValue("", documentData.FROM_MULTITIFF);
					command.Parameters.AddWithValue("", documentData.HAS_ALL_DATA);
					command.Parameters.AddWithValue("", documentData.ERSTELLT);
					command.Parameters.AddWithValue("", documentData.ERSTELLER == null ? "" : documentData.ERSTELLER);
					command.Parameters.AddWithValue("", documentData.ERROR_FLAG);
					command.Parameters.AddWithValue("", documentData.SIGNAL_STATE);
					command.Parameters.AddWithValue("", documentData.ARCHIVID == null ? "" : documentData.ARCHIVID);
					command.Parameters.AddWithValue("", documentData.ZIELARO == null ? "" : documentData.ZIELARO);
					command.Parameters.AddWithValue("", documentData.PROJEKTNR == null ? "" : documentData.PROJEKTNR);
					command.Parameters.AddWithValue("", documentData.READ_ONLY ? 1 : 0);
					command.Parameters.AddWithValue("", documentData.LOCKED);
					if (!documentData.LOCK_TIME.HasValue)
					{
						command.Parameters.AddWithValue("", DBNull.Value);
					}
					else
					{
						command.Parameters.AddWithValue("", documentData.LOCK_TIME);
					}
					command.Parameters.AddWithValue("", documentData.DOCFIX ? 1 : 0);
					command.Parameters.AddWithValue("", documentData.SEPA_STATE);
					if (documentData.WF_BEGIN_ARCHIVID != null)
					{
						command.Parameters.AddWithValue("", documentData.WF_BEGIN_ARCHIVID);
					}
					else
					{
						command.Parameters.AddWithValue("", DBNull.Value);
					}
					if (documentData.WF_END_ARCHIVID != null)
					{
						command.Parameters.AddWithValue("", documentData.WF_END_ARCHIVID);
					}
					else
					{
						command.Parameters.AddWithValue("", DBNull.Value);
					}
					if (documentData.WORKING_JOB_ID != null)
					{
						command.Parameters.AddWithValue("", documentData.WORKING_JOB_ID);
					}
					else
					{
						command.Parameters.AddWithValue("", DBNull.Value);
					}
					if (documentData.DUPL_ID != null)
					{
						command.Parameters.AddWithValue("", documentData.DUPL_ID);
					}
					else
					{
						command.Parameters.AddWithValue("", DBNull.Value);
					}

					command.Parameters.AddWithValue("", documentData.GMI_UID);
          command.Parameters.AddWithValue("", documentData.WF_HAS_USERNOTE ? 1 : 0);
          command.Parameters.AddWithValue("", (int)documentData.ART);
					command.Parameters.AddWithValue("", documentData.ID);

					// Zero affected rows after the existence check is reported as a failure that
					// names the ID.
					if (command.ExecuteNonQuery() == 0)
					{
						documentData.Error = new CManageError(String.Format("Der Datensatz mit der HeftungsId : {0} konnte nicht aktualisiert werden.", documentData.ID));
						return documentData;
					}
				}
				else
				{
					documentData.Error = new CManageError(String.Format("Der Datensatz mit der HeftungsId ist nicht vorhanden.", documentData.ID)); return documentData;
				}
				#endregion
			}
			catch (Exception)
			{
				// Any exception, from the SELECT or from the UPDATE, gives the same generic
				// message without details.
				documentData.Error = new CManageError("Fehler beim Abfragen der Heftungsdaten aus der Datenbank.");
				return documentData;
			}
			finally
			{
				if ((r != null) && (!r.IsClosed))
				{
					r.Close();
				}
			}


			return documentData;
		}

		/// <summary>
		/// Löscht die Heftung und liefert zurück:
		///  - null wenn das Löschen erfolgreich durchgeführt wurde
		///  - ein Fehlerobjekt wenn das Löschen nicht durchgeführt werden konnte. 
		/// </summary>
		public static CManageError Delete(CDocumentData documentData, OdbcConnection con)
		{
			#region Pruefen...
			// Uses the object's ID, POS and MAPPEN_ID, so those must match the database for the
			// renumbering in the other overload to close the right gap.
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				return chkResult;
			}
			#endregion

			// Dokumentenordner löschen
			chkResult = Delete(documentData.ID, documentData.POS, documentData.MAPPEN_ID, con);

			return chkResult;
		}

		/// <summary>
		/// Löscht die Heftung und liefert zurück:
		///  - null wenn das Löschen erfolgreich durchgeführt wurde
		///  - ein Fehlerobjekt wenn das Löschen nicht durchgeführt werden konnte. 
		/// </summary>
		public static CManageError Delete(string sHeftungsId, int nHeftungsPos, string sMappenId, OdbcConnection con)
		{
			#region Pruefen...
			// Deletes the row, then shifts every later position in the same folder down by one.
			// Exceptions from ExecuteNonQuery are not caught and reach the caller.
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				return chkResult;
			}
			#endregion

			// Dokumentenordner löschen
			OdbcCommand command = new OdbcCommand("", con);
			command.CommandText = "delete from SYS_DMS_HEFT where ID=?";
			command.Parameters.AddWithValue("", sHeftungsId);
			// Zero deleted rows means the ID did not exist, and the folder's positions are then
			// left untouched.
			if (command.ExecuteNonQuery() == 0)
			{
				return new CManageError("Der Mappe konnte nicht gelöscht werden.");
			}
			else
			{
				// Heftung wurde gelöscht - Ablauf aktualisieren
				command.CommandText = "UPDATE SYS_DMS_HEFT SET POS = POS-1 WHERE MAPPEN_ID=? and POS > ?";
				// Example: deleting position 2 from a folder with positions 1 to 4 turns 3 and 4
				// into 2 and 3.
				command.Parameters.Clear();
				command.Parameters.AddWithValue("", sMappenId);
				command.Parameters.AddWithValue("", nHeftungsPos);
				command.ExecuteNonQuery();
			}

			// chkResult is null here, which signals success to the caller.
			return chkResult;
		}



		/// <summary>
		/// Löscht die Heftung und liefert zurück:
		///  - null wenn das Löschen erfolgreich durchgeführt wurde
		///  - ein Fehlerobjekt wenn das Löschen nicht durchgeführt werden konnte. 
		/// </summary>
		public static CManageError DeleteWithoutRenumber(string sHeftungsId, OdbcConnection con)
		{
			#region Pruefen...
			// Removes the row but leaves the POS values of the folder's other rows as they are, so
			// the deleted position stays vacant.
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				return chkResult;
			}
			#endregion

			// Dokumentenordner löschen
			OdbcCommand command = new OdbcCommand("", con);
			command.CommandText = "delete from SYS_DMS_HEFT where ID=?";
			command.Parameters.AddWithValue("", sHeftungsId);
			if (command.ExecuteNonQuery() == 0)
			{
				return new CManageError("Der Mappe konnte nicht gelöscht werden.");
			}
			else
			{
				command.ExecuteNonQuery();
			}
			return chkResult;
		}

		/// <summary>
		/// Answers whether any main file of the document has the extension XML, comparing against
		/// the uppercased list from GetExtensions.
		/// </summary>
		public static BoolResult HasXML(string sDocId, OdbcConnection con)
		{
			BoolResult result = new BoolResult();
			try
			{
				// For a document with no pages, GetPageIDs returns null and GetExtensions then
				// throws on pageIds.Length. The catch below then reports Result false with an
				// Error, not a plain false.
				string xmlCheckResult = Array.Find<string>(GetExtensions(sDocId, con), delegate(string ext) { return ext == "XML"; });
				if (String.IsNullOrWhiteSpace(xmlCheckResult))
				{
					result.Result = false;
				}
				else
				{
					result.Result = true;
				}
			}
			catch (Exception ex)
			{
				result.Result = false;
				result.Error = new CManageError(String.Format("Fehler beim Abfragen der Dateiendungen. Details: {0}", ex));
			}
			return result;
		}

		/// <summary>
		/// Returns the uppercased EXTENSION of every SYS_DMS_DOC entry with ART 0 that belongs to
		/// the document's pages, ordered by page position. Exceptions are not caught here.
		/// </summary>
		public static string[] GetExtensions(string sDocId, OdbcConnection con)
		{
			List<string> listBack = new List<string>();
			string[] pageIds = GetPageIDs(sDocId, con);

			OdbcCommand cmd = new OdbcCommand("", con);
			StringBuilder builder = new StringBuilder();
			// Builds one ? per page ID and binds the IDs in the same order; e.g. three pages give
			// "?,?,?".
			for (int i = 0; i < pageIds.Length; i++)
			{
				if (i != pageIds.Length - 1)
				{
					builder.Append("?,");
				}
				else
				{
					builder.Append("?");
				}
				cmd.Parameters.AddWithValue("", pageIds[i]);
			}

			// Only the ? marker list is formatted into the IN clause; the page IDs themselves are
			// bound as parameters.
			cmd.CommandText = String.Format(@"select EXTENSION from SYS_DMS_DOC 
left join SYS_DMS_PAGES on SYS_DMS_PAGES.SYS_ID = SYS_DMS_DOC.PAGE_ID
where SYS_DMS_DOC.ART = 0 and SYS_DMS_DOC.PAGE_ID in  ({0})
order by SYS_DMS_PAGES.POS asc", builder);

			using (OdbcDataReader r = cmd.ExecuteReader())
			{
				while (r.Read())
				{
					// Uppercasing lets callers compare against fixed values such as "XML"
					// regardless of the stored case.
					listBack.Add(r["EXTENSION"].ToString().ToUpper());
				}
			}

			return listBack.ToArray();
		}


		/// <summary>
		/// Returns the SYS_ID of each page of the document in POS order. Null stands for a null
		/// connection, an empty ID, a failed query and also a document without pages, so an empty
		/// array is never returned.
		/// </summary>
		public static String[] GetPageIDs(string sHeftungsID, OdbcConnection con)
		{
			if (con == null) return null;

			#region Con prüfen und ggfs. öffnen
			// The CheckCon result is not examined; a connection that could not be opened shows up
			// as a query exception below, which returns null.
			CheckCon(con);
			#endregion

			#region Parameter prüfen
			// HeftungsID
			if (String.IsNullOrEmpty(sHeftungsID)) return null;
			#endregion

			String[] IDs_toret = null;
			List<String> lstIDs = new List<string>();

			string c_SQL = "select SYS_ID from SYS_DMS_PAGES where HEFT_ID = ? order by POS";

			// SQl-Command erstellen
			OdbcCommand cmd = new OdbcCommand(c_SQL, con);
			cmd.Parameters.AddWithValue("", sHeftungsID);

			// Datenreader
			OdbcDataReader dr = null;

			#region Ausführung der Datenabfrage
			try
			{
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					string actID = dr["SYS_ID"].ToString();
					// Empty SYS_ID values are skipped, so a document whose pages all have empty
					// IDs also returns null.
					if (!String.IsNullOrEmpty(actID))
					{
						lstIDs.Add(actID);
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
			#endregion

			if (lstIDs.Count > 0)
				IDs_toret = lstIDs.ToArray();

			return IDs_toret;
		}

		/// <summary>
		/// Writes ZIELARO. When no row has the ID, bSetErrorIfHeftNotExist decides the outcome:
		/// true reports Result false with an Error, false reports success.
		/// </summary>
		public static BoolResult SetZIELARO_ByHeftID(string sHeftungsID, string sZielARO, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{

			string sErrMsg = "Fehler beim Aktualisieren der Heftung (ZIELARO)";
			BoolResult sqlResult = new BoolResult();

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }
				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set ZIELARO=? where ID=?";
					command.Parameters.AddWithValue("", sZielARO);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Setzt den Wert des "READ_ONLY"-Flags am Heftungsdatensatz.
		/// </summary>
		/// <param name="sHeftungsID">ID der betroffenen Heftung.</param>
		/// <param name="bReadOnly">true wenn die Heftung nur gelesen werden darf, false andernfalls.</param>
		/// <returns>Ergebnis des Aufrufes.</returns>
		public static BoolResult SetREAD_ONLY_ByHeftID(string sHeftungsID, bool bReadOnly, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{

			// Follows the same pattern as SetZIELARO_ByHeftID. The flag is written as 1 or 0, and
			// the readers decode any non-zero value as true.
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (READ_ONLY)";
			BoolResult sqlResult = new BoolResult();

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			int iReadOnly = bReadOnly ? 1 : 0;

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set READ_ONLY=? where ID=?";
					command.Parameters.AddWithValue("", iReadOnly);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Setzt den Wert des "DOCFIX"-Flags am Heftungsdatensatz.
		/// </summary>
		/// <param name="sHeftungsID">ID der betroffenen Heftung.</param>
		/// <param name="bDocFix">true wenn das Flag gesetzt sein soll, false andernfalls.</param>
		/// <returns>Ergebnis des Aufrufes.</returns>
		public static BoolResult SetDOCFIX_ByHeftID(string sHeftungsID, bool bDocFix, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{
			// Follows the same pattern as SetREAD_ONLY_ByHeftID for the DOCFIX column.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (DOCFIX)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			int iDocFix = bDocFix ? 1 : 0;

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set DOCFIX=? where ID=?";
					command.Parameters.AddWithValue("", iDocFix);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Setzt die neue Projektnummer am Datensatz der Heftung.
		/// </summary>
		public static BoolResult SetPROJEKTNR_ByHeftID(string sHeftungsID, string sProjektNr, OdbcConnection con)
		{
			// Unlike the other ByHeftID setters this one has no bSetErrorIfHeftNotExist switch, so
			// an unknown ID is reported as Result false with an Error.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (PROJEKTNR)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set PROJEKTNR=? where ID=?";
					command.Parameters.AddWithValue("", sProjektNr);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						sqlResult.Result = false;
						sqlResult.Error = new CManageError(sErrMsg);
					}
					else
					{
						sqlResult.Result = true;
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Auf die übergebene Position im Ordungsbaum stellen.
		/// </summary>
		public static BoolResult SetPOS_ByHeftID(string sHeftungsID, int nPOS, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{
			// Sets only this row's POS; other rows in the folder are not shifted, so keeping
			// positions distinct is up to the caller, as Move does with its extra updates.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (POS)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{

					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set POS=? where ID=?";
					command.Parameters.AddWithValue("", nPOS);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Die zu stellende Heftung als in Verwendung markieren.
		/// </summary>
		public static BoolResult SetLOCKED_ByHeftID(string sHeftungsID, string sLocked, DateTime dtLockTime, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{
			// Overwrites LOCKED and LOCK_TIME without any condition. SetDocEditLockedState with
			// SET_USER, by contrast, only claims an unlocked row and then checks who holds it.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (LOCKED, LOCK_TIME)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set LOCKED=?, LOCK_TIME=? where ID=?";
					command.Parameters.AddWithValue("", sLocked);
					command.Parameters.AddWithValue("", dtLockTime);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		public static BoolResult SetERSTELLER_ByHeftID(string sHeftungsID, string sErsteller, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{
			// Writes the creator ID; the display name that Create and GetDocumentData derive from
			// it lives only on loaded objects and is not refreshed here.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (ERSTELLER)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set ERSTELLER=? where ID=?";
					command.Parameters.AddWithValue("", sErsteller);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Setzt die ArchivId der Heftung neu. (WICHTIG: NUR Verwenden wenn er sicher ist, dass eine Heftung archiviert werden soll)
		/// </summary>
		/// <param name="sHeftungsID">ID der betroffenen Heftung.</param>
		/// <returns>Ergebnis des Aufrufes.</returns>
		public static BoolResult SetNewARCHIVID_ByHeftID(string sHeftungsID, string sARCHIVID, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
		{

			// Overwrites ARCHIVID, the value GetByArchivId searches by, with the same not-found
			// handling as SetZIELARO_ByHeftID.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (ARCHIVID)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set ARCHIVID=? where ID=?";
					command.Parameters.AddWithValue("", sARCHIVID);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}

		/// <summary>
		/// Returns the number of rows updated, or -1 when the connection is null or cannot be
		/// opened, the update throws, no row matched, or state is -1.
		/// </summary>
		public static int SetStateArchiv(string strDocumentUID, int state, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int iNbr = 0;
			// A state of -1 skips the update entirely; iNbr stays 0 and is turned into -1 below,
			// the same code as a missing row.
			if (state != -1)
			{
				using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET STAT_ARC = ?  WHERE ID = ?", con))
				{
					command.Parameters.AddWithValue("", state);
					command.Parameters.AddWithValue("", strDocumentUID);
					try
					{
						iNbr = command.ExecuteNonQuery();
					}
					catch (Exception) { return -1; }
				}
			}
			// Folds "no row updated" into the error code, so callers see a positive count only on
			// success.
			if (iNbr == 0) { iNbr = -1; }
			return iNbr;
		}

		/// <summary>
		/// Same contract as SetStateArchiv, writing the STAT_GESP column; CreateDuplicateDB sets
		/// this column to 1 on every copy it makes.
		/// </summary>
		public static int SetStateLocked(string strDocumentUID, int state, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int iNbr = 0;
			if (state != -1)
			{
				using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET STAT_GESP = ?  WHERE ID = ?", con))
				{
					command.Parameters.AddWithValue("", state);
					command.Parameters.AddWithValue("", strDocumentUID);
					try
					{
						iNbr = command.ExecuteNonQuery();
					}
					catch (Exception) { return -1; }
				}
			}
			if (iNbr == 0) { iNbr = -1; }
			return iNbr;
		}

		/// <summary>
		/// Splits one state code into the two export columns and returns the updated row count, -1
		/// or -3.
		/// </summary>
		public static int SetStateExport(string strDocumentUID, int state, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			bool export_fibu = false;
			bool export_dms = false;
			// 0 clears both flags, 1 sets only STAT_EXP_FIBU, 2 sets only STAT_EXP_DMS and 3 sets
			// both. -1 returns -1 and any other value returns -3 without writing; e.g. state 2
			// binds 0 for FIBU and 1 for DMS.
			switch (state)
			{
				case -1:
					return -1;
				case 0:
					break;
				case 1:
					export_fibu = true;
					break;
				case 2:
					export_dms = true;
					break;
				case 3:
					export_dms = true;
					export_fibu = true;
					break;
				default:
					return -3;
			}
			int iNbr = 0;
			using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET STAT_EXP_FIBU = ? , STAT_EXP_DMS = ?   WHERE ID = ?", con))
			{
				// Convert.ToInt32 maps true to 1 and false to 0.
				int i = Convert.ToInt32(export_fibu);
				int j = Convert.ToInt32(export_dms);
				command.Parameters.AddWithValue("", i);
				command.Parameters.AddWithValue("", j);
				command.Parameters.AddWithValue("", strDocumentUID);
				try
				{
					iNbr = command.ExecuteNonQuery();
				}
				catch (Exception) { iNbr = 0; }
			}
			// An exception during the update was swallowed into 0 above and is reported as -1
			// here, the same as a missing row.
			if (iNbr == 0) { iNbr = -1; }
			// Unlike the sibling setters, this method closes the caller's connection before
			// returning a count; the early returns before the update leave it as it is.
			con.Close();
			return iNbr;
		}

		/// <summary>
		/// Writes any int to SIGNAL_STATE, including -1, and returns the row count or -1 as in
		/// SetStateArchiv.
		/// </summary>
		public static int SetSignalState(string strDocumentUID, int state, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int iNbr = 0;
			using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET SIGNAL_STATE = ?  WHERE ID = ?", con))
			{
				command.Parameters.AddWithValue("", state);
				command.Parameters.AddWithValue("", strDocumentUID);
				try
				{
					iNbr = command.ExecuteNonQuery();
				}
				catch (Exception) { return -1; }
			}
			if (iNbr == 0) { iNbr = -1; }
			return iNbr;
		}

		/// <summary>
		/// Same contract as SetSignalState for the SEPA_STATE column.
		/// </summary>
		public static int SetSepaState(string strDocumentUID, int state, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int iNbr = 0;
			using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET SEPA_STATE = ?  WHERE ID = ?", con))
			{
				command.Parameters.AddWithValue("", state);
				command.Parameters.AddWithValue("", strDocumentUID);
				try
				{
					iNbr = command.ExecuteNonQuery();
				}
				catch (Exception) { return -1; }
			}
			if (iNbr == 0) { iNbr = -1; }
			return iNbr;
		}

		/// <summary>
		/// Renames the row and mirrors the new name into two index entries through CDbFunctions.
		/// Returns 0 when all steps finish, and -1 when the connection is missing or cannot be
		/// opened or any step throws.
		/// </summary>
		public static int Rename(string HEFT_ID, string strNewName, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int result = 0;

			try
			{
				// Neuen Namen auf 63 Zeichen reduzieren
				strNewName = strNewName.Substring(0, Math.Min(strNewName.Length, 63));

				// strNewName was cut to at most 63 characters just above; e.g. a 70-character name
				// keeps its first 63, and a null name throws and yields -1.
				using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET NAME = ? WHERE ID = ?", con))
				{
					command.Parameters.AddWithValue("", strNewName);
					command.Parameters.AddWithValue("", HEFT_ID);
					// The affected row count is ignored, so an unknown HEFT_ID still returns 0 and
					// still writes the index values.
					command.ExecuteNonQuery();
				}
				// A_NAME and HEFTNAME both receive the truncated name; if the first call throws,
				// the second is skipped and -1 is returned.
				CDbFunctions.UpdateOrInsertIndexValue(HEFT_ID, "A_NAME", strNewName, con);
				CDbFunctions.UpdateOrInsertIndexValue(HEFT_ID, "HEFTNAME", strNewName, con);
			}
			catch (Exception) { result = -1; }


			return result;
		}

		/// <summary>
		/// Same contract as SetStateArchiv for ERROR_FLAG, except that -1 has no special meaning
		/// here and every value is written.
		/// </summary>
		public static int SetErrorFlag(string strDocumentUID, int nErrorFlag, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int iNbr = 0;
			using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET ERROR_FLAG = ?  WHERE ID = ?", con))
			{
				command.Parameters.AddWithValue("", nErrorFlag);
				command.Parameters.AddWithValue("", strDocumentUID);
				try
				{
					iNbr = command.ExecuteNonQuery();
				}
				catch (Exception) { return -1; }
			}
			if (iNbr == 0) { iNbr = -1; }
			return iNbr;
		}

		/// <summary>
		/// Same contract as SetErrorFlag for the FROM_MULTITIFF column.
		/// </summary>
		public static int SetMultiTiffFlag(string strDocumentUID, int nMultiTiffFlag, OdbcConnection con)
		{
			if (con != null)
			{
				try
				{
					if (con.State != ConnectionState.Open)
						con.Open();
				}
				catch (Exception)
				{
					return -1;
				}
			}
			else
				return -1;

			int iNbr = 0;
			using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET FROM_MULTITIFF = ?  WHERE ID = ?", con))
			{
				command.Parameters.AddWithValue("", nMultiTiffFlag);
				command.Parameters.AddWithValue("", strDocumentUID);
				try
				{
					iNbr = command.ExecuteNonQuery();
				}
				catch (Exception) { return -1; }
			}
			if (iNbr == 0) { iNbr = -1; }
			return iNbr;
		}

		/// <summary>
		/// Setzt das Erstelldatum der Heftung neu.
		/// </summary>
		/// <param name="sHeftungsID">ID der betroffenen Heftung.</param>
		/// <returns>Ergebnis des Aufrufes.</returns>
		public static BoolResult SetERSTELLT_ByHeftID(string sHeftungsID, DateTime dtErtsellt, OdbcConnection con, bool bSetErrorIfHeftNotExist)
		{
			// Same pattern as SetZIELARO_ByHeftID, except that bSetErrorIfHeftNotExist has no
			// default and must always be passed.
			BoolResult sqlResult = new BoolResult();
			string sErrMsg = "Fehler beim Aktualisieren der Heftung (ERSTELLT)";

			#region Pruefen...
			CManageError chkResult = CheckCon(con);
			if (chkResult != null)
			{
				sqlResult.Error = chkResult; return sqlResult;
			}
			#endregion

			try
			{
				if (con.State == ConnectionState.Closed) { con.Open(); }

				using (OdbcCommand command = new OdbcCommand())
				{
					command.Connection = con;
					command.CommandText = "update SYS_DMS_HEFT set ERSTELLT=? where ID=?";
					command.Parameters.AddWithValue("", dtErtsellt);
					command.Parameters.AddWithValue("", sHeftungsID);
					int iNbr = command.ExecuteNonQuery();
					if (iNbr == 0)
					{
						if (bSetErrorIfHeftNotExist)
						{
							sqlResult.Result = false;
							sqlResult.Error = new CManageError(sErrMsg);
						}
						else
						{
							sqlResult.Result = true;
						}
					}
					else
					{
						sqlResult.Result = true; // alt: false
					}
				}
			}
			catch (Exception)
			{
				sqlResult.Result = false;
				sqlResult.Error = new CManageError(sErrMsg);
			}
			return sqlResult;
		}


		/// <summary>
		/// Verschiebt die Herftung in einen anderen Ordner.
		/// </summary>
		/// <param name="documentData">zu verschiebende Heftung</param>
		/// <param name="sDestFolderID">Ziel-Ablauf.</param>
		public static CDocumentData Move(CDocumentData documentData, string sDestFolderID, OdbcConnection odbcCon)
		{
			// Neue Position ermitteln
			int iNewPos = GetHeftungPos(sDestFolderID, odbcCon) + 1;
			// The destination's highest position plus one appends the row at the end; e.g. a
			// target folder with positions 1 to 4 gives 5. GetHeftungPos needs an open connection,
			// and its exceptions reach the caller.
			return Move(documentData, sDestFolderID, iNewPos, odbcCon);
		}

		/// <summary>
		/// Verschiebt die Herftung in einen anderen Ordner.
		/// </summary>
		/// <param name="documentData">zu verschiebende Heftung</param>
		/// <param name="sDestFolderID">Ziel-Ablauf.</param>
		/// <param name="nDestPos">gewünschte Position der Heftung im Ziel-Ablauf</param>
		public static CDocumentData Move(CDocumentData documentData, string sDestFolderID, int nDestPos, OdbcConnection odbcCon)
		{
			// Runs three updates in this order: make room in the destination, place the row, close
			// the gap in the source. The source step relies on documentData still holding the old
			// MAPPEN_ID and POS, which are overwritten only at the end. Neither Move overload
			// opens the connection, so it must already be open.
			OdbcCommand cmd = new OdbcCommand(@"UPDATE SYS_DMS_HEFT SET POS = POS+1 WHERE MAPPEN_ID = ? AND POS >= ?", odbcCon);
			cmd.Parameters.AddWithValue("", sDestFolderID);
			cmd.Parameters.AddWithValue("", nDestPos);
			cmd.ExecuteNonQuery();

			cmd.CommandText = @"UPDATE SYS_DMS_HEFT SET MAPPEN_ID = ?, POS = ? WHERE ID = ?";
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("", sDestFolderID);
			cmd.Parameters.AddWithValue("", nDestPos);
			cmd.Parameters.AddWithValue("", documentData.ID);
			cmd.ExecuteNonQuery();

			// Example: moving the row at position 5 of 7 to position 2 of a folder holding 1 to 3
			// works like this. The target's 2 and 3 become 3 and 4 and the row takes 2; then the
			// source's 6 and 7 become 5 and 6.
			cmd.CommandText = @"UPDATE SYS_DMS_HEFT SET POS = POS-1 WHERE MAPPEN_ID = ? AND POS > ?";
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("", documentData.MAPPEN_ID);
			cmd.Parameters.AddWithValue("", documentData.POS);
			cmd.ExecuteNonQuery();

			// The caller's object is updated so that it matches the row's new folder and position.
			documentData.POS = nDestPos;
			documentData.MAPPEN_ID = sDestFolderID;
			return documentData;

		}

		#endregion



		#region DOC_IN_USE
		/// <summary>
		/// Result is true when SYS_DMS_DOC_IN_USE has at least one entry for this document and
		/// user. The connection is opened outside the try, so an Open failure throws instead of
		/// returning an Error.
		/// </summary>
		public static BoolResult GetDocInUseFlag(string sDocID, string sKuerzel, OdbcConnection odbcCon)
		{
			BoolResult result = new BoolResult();
			result.Error = null;
			result.Result = true;

			if (odbcCon.State != System.Data.ConnectionState.Open)
			{
				odbcCon.Open();
			}

			try
			{
				OdbcCommand command = new OdbcCommand(@"select count(*) from SYS_DMS_DOC_IN_USE where DOC_ID=? and USER_ID=?", odbcCon);
				command.Parameters.AddWithValue("", sDocID);
				command.Parameters.AddWithValue("", sKuerzel);
				// COUNT(*) is compared as text, so any non-zero count such as "2" counts as in
				// use.
				string inUseResult = command.ExecuteScalar().ToString();
				if (inUseResult == "0")
				{
					result.Result = false;
				}
				else
				{
					result.Result = true;
				}

				return result;
			}
			catch (Exception ex)
			{
				result.Result = false;
				result.Error = new CManageError(ex.ToString());
				return result;
			}
		}

		/// <summary>
		/// true adds the document/user entry and false removes it; in both cases repeating the call
		/// changes nothing further.
		/// </summary>
		public static BoolResult SetDocInUseFlag(string sDocID, string sKuerzel, bool inUse, OdbcConnection odbcCon)
		{
			BoolResult result = new BoolResult();
			result.Error = null;
			result.Result = true;

			if (odbcCon.State != System.Data.ConnectionState.Open)
			{
				odbcCon.Open();
			}

			try
			{
				if (inUse)
				{
					// INSERT ... SELECT with NOT EXISTS skips the insert when the pair is already
					// present, so repeated calls leave one row. The statement has no column list,
					// so the two values fill the table's columns in their defined order. The pair
					// is bound twice because every ? is a separate positional parameter.
					OdbcCommand command = new OdbcCommand(@"insert into SYS_DMS_DOC_IN_USE select ?, ? where not exists(select * from SYS_DMS_DOC_IN_USE where DOC_ID=? and USER_ID=?)", odbcCon);
					command.Parameters.AddWithValue("", sDocID);
					command.Parameters.AddWithValue("", sKuerzel);
					command.Parameters.AddWithValue("", sDocID);
					command.Parameters.AddWithValue("", sKuerzel);
					command.ExecuteNonQuery();
				}
        else
        {
          OdbcCommand command = new OdbcCommand(@"delete from SYS_DMS_DOC_IN_USE where DOC_ID=? and USER_ID=?", odbcCon);
          command.Parameters.AddWithValue("", sDocID);
          command.Parameters.AddWithValue("", sKuerzel);
          command.ExecuteNonQuery();
        }
				return result;
			}
			catch (Exception ex)
			{
				result.Result = false;
				result.Error = new CManageError(ex.ToString());
				return result;
			}
		}

		/// <summary>
		/// Removes every in-use entry of the user across all documents; deleting nothing still
		/// counts as success.
		/// </summary>
		public static BoolResult ResetDocInUseFlagForAllByUser(string sKuerzel, OdbcConnection odbcCon)
		{
			BoolResult result = new BoolResult();
			result.Result = true;
			result.Error = null;

			if (odbcCon.State != System.Data.ConnectionState.Open)
			{
				odbcCon.Open();
			}

			try
			{
				OdbcCommand command = new OdbcCommand(@"delete from SYS_DMS_DOC_IN_USE where USER_ID=?", odbcCon);
				command.Parameters.AddWithValue("", sKuerzel);
				command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{

				result.Error = new CManageError(ex.ToString());
				result.Result = false;
			}

			return result;
		}


    /// <summary>
    /// Setzt bzw. entfernt den Sperrzustand "Hinzuladevorgang" für eine Heftung.
    /// </summary>
    public static bool SetDocEditLockedStateForSystem(bool bLocked, string sDocID, UAManagement.Context.CBaseSystemContext baseContext)
    {
      // Opens a private connection from the context's ConnStrUD, disposed by the using block, and
      // sets or clears the SU_WF_UPLOAD lock through SetDocEditLockedState. The user code is
      // passed as "" because the upload modes do not use it. Any exception becomes false;
      // otherwise the BoolResult's Result is returned and its Error is dropped.
      BoolResult result = new BoolResult();

      try
      {
        using (OdbcConnection odbcCon = new OdbcConnection(baseContext.ConContext.ConnStrUD))
        {
          if (bLocked)
          {
            result = SetDocEditLockedState(sDocID, "", DocEditLockedType.SET_UPLOAD_WF, odbcCon);
          }
          else
          {
            result = SetDocEditLockedState(sDocID, "", DocEditLockedType.RESET_UPLOAD_WF, odbcCon);
          }

        }
      }
      catch
      {
        return false;
      }

      return result.Result;
    }

    /// <summary>
    /// Setzt bei allen Heftungen, deren Sperrzustand den Wert des übergebenen Benutzerkuerzels hat,
    /// den Sperrzustand zurück.
    /// </summary>
    public static BoolResult ResetDocEditLockedStateWorkflowForAllByUser(string sKuerzel, OdbcConnection odbcCon)
    {
      // Clears the edit lock on every row whose LOCKED equals the given code, in one UPDATE; rows
      // held by other codes, including SU_WF_UPLOAD, are untouched unless that code is the one
      // passed.
      BoolResult result = new BoolResult();
      result.Result = true;
      result.Error = null;

      if (odbcCon.State != System.Data.ConnectionState.Open)
      {
        odbcCon.Open();
      }

      try
      {
        // Parameter order: new LOCKED, new LOCK_TIME, then the user code for the WHERE clause.
        OdbcCommand command = new OdbcCommand(@"UPDATE SYS_DMS_HEFT SET LOCKED=?, LOCK_TIME=? WHERE LOCKED=?", odbcCon);
        command.Parameters.AddWithValue("", "");
        command.Parameters.AddWithValue("", "");
        command.Parameters.AddWithValue("", sKuerzel);
        command.ExecuteNonQuery();
      }
      catch (Exception ex)
      {

        result.Error = new CManageError(ex.ToString());
        result.Result = false;
      }

      return result;
    }
    /// <summary>
    /// Setzt den Sperrzustand an einer Heftung.
    /// 
    /// Dabei können über den Parameter "newLockedState" folgende Änderungen vorgenommen werden:
    ///- <code>DocEditLockedType.SET_USER</code>: Sperrt die Heftung für das übergebene Benutzerkuerzel, sofern sie nicht schon gesperrt ist.
    ///- <code>DocEditLockedType.RESET_USER</code>: Setzt den Sperrzustand zurück, sofern er vom übergebenen Benutzerkuerzel gesetzt wurde.
    ///- <code>DocEditLockedType.SET_UPLOAD_WF</code>: Setzt den Sonderwert "SU_WF_UPLOAD" (Hinzuladevorgang).
    ///- <code>DocEditLockedType.RESET_UPLOAD_WF</code>: Entfernt den Sperrzustand des Hinzuladevorgangs.
    ///- <code>DocEditLockedType.NONE</code>: Es wird nur geprüft ob für eine Heftung ein Sperrzustand gesetzt ist.
    /// </summary>
    public static BoolResult SetDocEditLockedState(string sDocID, string sKuerzel, DocEditLockedType newLockedState, OdbcConnection odbcCon)
    {
      // Result starts as true and is lowered only by the branches below that detect a foreign
      // lock, an upload lock or an exception.
      BoolResult result = new BoolResult();
      result.Error = null;
      result.Result = true;


      // An Open failure here happens outside the try and propagates to the caller.
      if (odbcCon.State != System.Data.ConnectionState.Open)
      {
        odbcCon.Open();
      }

      string sKuerzelToSet = String.Empty;
      bool setAsLocked = false;

      //Der notwendige Wert, der gesetzt wird, abhängig vom Sperrzustand
      switch (newLockedState)
      {
        // SET_USER and RESET_USER act on the caller's code, while the upload modes use the fixed
        // SU_WF_UPLOAD value. NONE and unknown values leave the code empty and setAsLocked false,
        // so they take the reset path further down.
        case DocEditLockedType.SET_USER:
          sKuerzelToSet = sKuerzel;
          setAsLocked = true;
          break;
        case DocEditLockedType.RESET_USER:
          sKuerzelToSet = sKuerzel;
          setAsLocked = false;
          break;
        case DocEditLockedType.SET_UPLOAD_WF:
          sKuerzelToSet = "SU_WF_UPLOAD";
          setAsLocked = true;
          break;
        case DocEditLockedType.RESET_UPLOAD_WF:
          sKuerzelToSet = "SU_WF_UPLOAD";
          setAsLocked = false;
          break;
        case DocEditLockedType.NONE:
        default:
          break;
      }

      try
      {
        //Sonderbehandlung der Mode  SET_UPLOAD_WF und RESET_UPLOAD_WF
        if (newLockedState == DocEditLockedType.RESET_UPLOAD_WF || newLockedState == DocEditLockedType.SET_UPLOAD_WF)
        {
          // Upload locks are written without checking the current holder, so setting one replaces
          // a user's lock and clearing one removes whatever lock is present; both cases return
          // true.
          if (setAsLocked)
          {
            OdbcCommand command = new OdbcCommand(@"UPDATE SYS_DMS_HEFT SET LOCKED=?, LOCK_TIME=? WHERE ID=?", odbcCon);
            command.Parameters.AddWithValue("", sKuerzelToSet);
            command.Parameters.AddWithValue("", DateTime.Now);
            command.Parameters.AddWithValue("", sDocID);
            command.ExecuteNonQuery();
          }
          else
          {
            // LOCKED is cleared with a literal '' in the SQL, so only LOCK_TIME and the ID are
            // bound.
            OdbcCommand command = new OdbcCommand(@"UPDATE SYS_DMS_HEFT SET LOCKED='', LOCK_TIME=? WHERE ID=?", odbcCon);
            command.Parameters.AddWithValue("", "");
            command.Parameters.AddWithValue("", sDocID);
            command.ExecuteNonQuery();
          }
          return result;
        }

        //Der Sperrzustand soll gesetzt wird
        if (setAsLocked)
        {
          // Prüfen, ob die Heftung noch nicht gesperrt ist. In diesem Fall LOCKED und LOCK_TIME setzen.
          // Beachte: Auch andere Benutzer können eine Heftung sperren - daher muss ggf. nach dem setzen
          //          der Sperrung kontrolliert werden, ob der locked-Wert auch auf den eigenen Kuerzel zeigt.
          OdbcCommand command = new OdbcCommand(@"UPDATE SYS_DMS_HEFT SET LOCKED=?, LOCK_TIME=? WHERE ID=? AND (LOCKED = '' or LOCKED IS NULL)", odbcCon);
          // The WHERE clause only matches an unlocked row (empty or NULL LOCKED), so the update
          // changes nothing when anyone, the caller included, already holds the lock. The
          // follow-up read decides the outcome.
          command.Parameters.AddWithValue("", sKuerzelToSet);
          command.Parameters.AddWithValue("", DateTime.Now);
          command.Parameters.AddWithValue("", sDocID);
          command.ExecuteNonQuery();

          // der aktuelle Sperrzustand der Heftung wird auch danach kontrolliert, ob der locked-wert auf den eigenen
          // kuerzel (sKuerzelToSet) zeigt oder auf einen anderen (oder gar nicht).
          command = new OdbcCommand(@"select LOCKED, LOCK_TIME, BENUTZER.NAME from SYS_DMS_HEFT left join BENUTZER on SYS_DMS_HEFT.LOCKED=BENUTZER.KUERZEL where ID=?", odbcCon);
          // Reads the current holder together with that user's NAME from BENUTZER, matched on
          // KUERZEL; NAME is null when no user has that code.
          command.Parameters.AddWithValue("", sDocID);
          using (OdbcDataReader r = command.ExecuteReader())
          {
            // The return value of Read is not checked; for an unknown ID the column access below
            // throws, and the catch returns false with the exception text.
            r.Read();
            String lockedResult = r["LOCKED"].ToString();
            // The holder equals the caller's code either because this call set the lock or because
            // the caller already held it, and both count as success.
            if (lockedResult == sKuerzelToSet)
            {
              //Sperrung war erfolgreich, die Heftung wird vom eigenen Kuerzel gesperrt.
              return result;
            }
            else if (lockedResult == "SU_WF_UPLOAD")
            {
              // Der Sonderkuerzel "SU_WF_UPLOAD" kennzeichnet einen laufenden Hinzuladevorgang.
              result.Result = false;
              result.Error = new CManageError(String.Format("Die Heftung ist Ziel eines Hinzuladevorgangs!\nBitte warten Sie, bis der Vorgang abgeschlossen ist!"));
            }
            else
            {
              String l_benutzerName = r["NAME"].ToString();

              if (String.IsNullOrWhiteSpace(l_benutzerName))
              {
                result.Result = false;
                result.Error = new CManageError(String.Format("Die Heftung ist seit \"{0:dd.MM.yyyy H:mm:ss}\" in Bearbeitung.", (DateTime)r["LOCK_TIME"]));
              }
              else
              {
                result.Result = false;
                // The format places the user name {2} first, with the code {1} in parentheses
                // after it.
                result.Error = new CManageError(String.Format("Die Heftung ist seit \"{0:dd.MM.yyyy H:mm:ss}\" von \"{2} ({1})\" in Bearbeitung.", (DateTime)r["LOCK_TIME"], lockedResult, l_benutzerName));
              }
            }
            return result;
          }
        } // End of if setAsLocked
        else
        { //Es soll der Sperrzustand zurückgesetzt werden
          // Reset path: reads the current holder first, so that only the caller's own lock is
          // removed.
          OdbcCommand command = new OdbcCommand(@"select LOCKED, LOCK_TIME, BENUTZER.NAME from SYS_DMS_HEFT left join BENUTZER on SYS_DMS_HEFT.LOCKED=BENUTZER.KUERZEL where ID=?", odbcCon);
          command.Parameters.AddWithValue("", sDocID);
          String lockedResult;
          using (OdbcDataReader r = command.ExecuteReader())
          {
            r.Read();

            // NULL, empty and whitespace LOCKED values all mean unlocked; resetting an unlocked
            // row succeeds without writing anything.
            string lockValueFromDb = (r["LOCKED"] is DBNull) ? string.Empty : r["LOCKED"].ToString();
            if (String.IsNullOrWhiteSpace(lockValueFromDb))
            {
              //es ist "LOCKED" schon leer - es muss nichts gesetzt werden
              result.Result = true;
              result.Error = null;

              return result;
            }

            lockedResult = r["LOCKED"].ToString();
            String benutzerName = r["NAME"].ToString();
            DateTime lockedTime = (DateTime)r["LOCK_TIME"];
          }
          // The using block has already closed the reader; the command is disposed before the
          // variable is reused for the UPDATE.
          command.Dispose();

          // Only a lock held by exactly this code is cleared. A lock held by another user matches
          // neither branch, so the row stays unchanged and Result stays true; this also covers
          // NONE, whose empty code never equals a non-empty lock.
          if (lockedResult == sKuerzelToSet)
          {
            //Rücksetzen beim eigenen Kuerzel, wurde verlangt
            command = new OdbcCommand(@"UPDATE SYS_DMS_HEFT SET LOCKED=?, LOCK_TIME=? WHERE ID=?", odbcCon);
            command.Parameters.AddWithValue("", "");
            command.Parameters.AddWithValue("", "");
            command.Parameters.AddWithValue("", sDocID);
            command.ExecuteNonQuery();
            result.Result = true;
            result.Error = null;
          }
          else if (lockedResult == "SU_WF_UPLOAD")
          {
            // Der Sonderkuerzel "SU_WF_UPLOAD" kennzeichnet einen laufenden Hinzuladevorgang.
            result.Result = false;
            result.Error = new CManageError(String.Format("Die Heftung ist Ziel eines Hinzuladevorgangs!\nBitte warten Sie, bis der Vorgang abgeschlossen ist!"));
          }
        }
      }
      catch (Exception ex)
      {
        // The exception text, stack trace included, becomes the error message.
        result.Result = false;
        result.Error = new CManageError(ex.ToString());
      }


      return result;
    }

    /// <summary>
    /// Überprüft, ob an einer Heftung der Sperrzustand gesetzt ist.
    /// </summary>
    /// <param name="sDocID">Zu überprüfende Heftung als Guid.</param>
    /// <param name="sKuerzel">Zu überprüfender Nutzerkuerzel.</param>
    /// <param name="baseContext">Basis Context wird gebraucht um die Verbindung zu der Datenbank aufzubauen.</param>
    public static DocEditLockedState CheckDocEditLockedState(string sDocID, string sKuerzel, UAManagement.Context.CBaseSystemContext baseContext)
    {
      // Classifies the lock on a row without changing it, using a private connection built from
      // the context's ConnStrUD. The checks run in this order: empty, equal to the caller's code,
      // SU_WF_UPLOAD, anything else. A caller passing "SU_WF_UPLOAD" as its own code therefore
      // gets LOCKED_BY_USER.
      try
      {
        using (OdbcConnection odbcCon = new OdbcConnection(baseContext.ConContext.ConnStrUD))
        {
          if (odbcCon.State != System.Data.ConnectionState.Open)
          {
            odbcCon.Open();
          }

          OdbcCommand command = new OdbcCommand(@"select LOCKED, LOCK_TIME, BENUTZER.NAME from SYS_DMS_HEFT left join BENUTZER on SYS_DMS_HEFT.LOCKED=BENUTZER.KUERZEL where ID=?", odbcCon);
          command.Parameters.AddWithValue("", sDocID);
          using (OdbcDataReader r = command.ExecuteReader())
          {
            // An unknown ID leaves the reader without a row, so the column access throws, and the
            // catch below rethrows it unchanged to the caller.
            r.Read();
            string lockValueFromDb = (r["LOCKED"] is DBNull) ? string.Empty : r["LOCKED"].ToString();
            if (String.IsNullOrWhiteSpace(lockValueFromDb))
            {
              return DocEditLockedState.NONE;
            }
            else if (lockValueFromDb == sKuerzel)
            {
              return DocEditLockedState.LOCKED_BY_USER;
            }
            else if (lockValueFromDb == "SU_WF_UPLOAD")
            {
              return DocEditLockedState.LOCKED_ADD_FILE_WF;
            }
            else
            {
              return DocEditLockedState.LOCKED_ANOTHER_USER;
            }
          }
        }
      }
      catch
      {
        throw;
      }
    }

    #endregion

    /// <summary>
    /// Lädt die Heftungs-Informationen der Heftung an der angegebenen Position im Ordner.
    /// </summary>
    public static CDocumentData GetByFolder_Pos(string sFolderID, int nPos, OdbcConnection odbcCon)
		{
			// Returns the row at the given folder position, null when none exists, or the initial
			// empty object with Error set when the query or mapping fails. If several rows share
			// the position, only the first one returned is mapped.
			CDocumentData result = new CDocumentData();
			try
			{
				if (odbcCon.State != System.Data.ConnectionState.Open)
				{
					odbcCon.Open();
				}
				OdbcCommand cmd = new OdbcCommand(@"SELECT * FROM SYS_DMS_HEFT WHERE MAPPEN_ID=? AND POS=?", odbcCon);
				cmd.Parameters.AddWithValue("", sFolderID);
				cmd.Parameters.AddWithValue("", nPos);

				using (OdbcDataReader r = cmd.ExecuteReader())
				{
					if (r.Read())
					{
						CDocumentData doc = new CDocumentData();
						doc.ARCHIVID = r["ARCHIVID"].ToString();
						doc.ERROR_FLAG = (int)r["ERROR_FLAG"];
						doc.ERSTELLER = r["ERSTELLER"].ToString();
						if (r["ERSTELLT"] is DBNull)
						{
							doc.ERSTELLT = DateTime.MinValue;
						}
						else
						{
							doc.ERSTELLT = (DateTime)r["ERSTELLT"];
						}
						doc.FROM_MULTITIFF = (int)r["FROM_MULTITIFF"];
						doc.HAS_ALL_DATA = (int)r["HAS_ALL_DATA"];
						doc.ID = r["ID"].ToString();
						doc.MAPPEN_ID = r["MAPPEN_ID"].ToString();
						doc.NAME = r["NAME"].ToString();
						if (r["POS"] is DBNull)
						{
							doc.POS = -1;
						}
						else
						{
							doc.POS = (int)r["POS"];
						}
						if (r["READ_ONLY"] is DBNull)
						{
							doc.READ_ONLY = false;
						}
						else
						{
							doc.READ_ONLY = (((int)r["READ_ONLY"] == 0) ? false : true);
						}
						doc.DOCFIX = (((int)r["DOCFIX"] == 0) ? false : true);
						doc.SIGNAL_STATE = (int)r["SIGNAL_STATE"];
						doc.STAPEL_ID = r["STAPEL_ID"].ToString();
						doc.STAT_ARC = (int)r["STAT_ARC"];
						doc.STAT_EXP_DMS = (int)r["STAT_EXP_DMS"];
						doc.STAT_EXP_FIBU = (int)r["STAT_EXP_FIBU"];
						doc.STAT_GESP = (int)r["STAT_GESP"];
						doc.ZIELARO = r["ZIELARO"].ToString();
						doc.LOCKED = r["LOCKED"].ToString();
						if (r["LOCK_TIME"] is DBNull)
						{
							doc.LOCK_TIME = null;
						}
						else
						{
							doc.LOCK_TIME = (DateTime)r["LOCK_TIME"];
						}
						doc.SEPA_STATE = (int)r["SEPA_STATE"];
						doc.WF_BEGIN_ARCHIVID = r["WF_BEGIN_ARCHIVID"].ToString();
						doc.WF_END_ARCHIVID = r["WF_END_ARCHIVID"].ToString();
						doc.WORKING_JOB_ID = r["WORKING_JOB_ID"].ToString();
						doc.DUPL_ID = r["DUPL_ID"] == DBNull.Value ? "" : r["DUPL_ID"].ToString();
						doc.GMI_UID = (int)r["GMI_UID"];
            doc.WF_HAS_USERNOTE = r["WF_HAS_USERNOTE"] != DBNull.Value && (int)r["WF_HAS_USERNOTE"] == 1;
						doc.PROJEKTNR = r["PROJEKTNR"].ToString();
						// Error is cleared explicitly, so a successful load never carries an error
						// object.
						doc.Error = null;
						result = doc;
					}
					else
					{
						result = null;
					}
				}
			}
			catch (Exception ex)
			{
				result.Error = new CManageError("Unerwarteter fehler beim Laden der Mappen-Informationen:\n\n" + ex.ToString());
			}
			return result;
		}

		public static CDocumentData GetLastDocInFolder(string sFolderID, OdbcConnection odbcCon)
		{
			// Finds the folder's highest position and loads the row there. Returns null for an
			// empty folder or a highest position of 0 or below, and an object with Error if the
			// row query fails.
			CDocumentData result = new CDocumentData();
			// Open and the MAX query run outside the try, so their exceptions reach the caller.
			if (odbcCon.State != System.Data.ConnectionState.Open)
			{
				odbcCon.Open();
			}

			OdbcCommand cmd = new OdbcCommand(@"SELECT MAX(POS) FROM SYS_DMS_HEFT WHERE MAPPEN_ID=?", odbcCon);
			cmd.Parameters.AddWithValue("", sFolderID);

			int i = 0;

			object o = cmd.ExecuteScalar();
			if (o != null)
			{
				// DBNull from MAX over no rows becomes an empty string, TryParse fails and i stays
				// 0, which the next check turns into null.
				int.TryParse(o.ToString(), out i);
			}
			if (i <= 0)
			{
				return null;
			}
			try
			{
				cmd = new OdbcCommand(@"SELECT * FROM SYS_DMS_HEFT WHERE MAPPEN_ID=? AND POS=?", odbcCon);
				cmd.Parameters.AddWithValue("", sFolderID);
				cmd.Parameters.AddWithValue("", i);

				using (OdbcDataReader r = cmd.ExecuteReader())
				{
					if (r.Read())
					{
						// WF_HAS_USERNOTE, HAS_CHAIN, HAS_ERANNO, ART and the Kosit counts are not
						// read by this mapping and keep CDocumentData's defaults.
						CDocumentData doc = new CDocumentData();
						doc.ARCHIVID = r["ARCHIVID"].ToString();
						doc.ERROR_FLAG = (int)r["ERROR_FLAG"];
						doc.ERSTELLER = r["ERSTELLER"].ToString();
						if (r["ERSTELLT"] is DBNull)
						{
							doc.ERSTELLT = DateTime.MinValue;
						}
						else
						{
							doc.ERSTELLT = (DateTime)r["ERSTELLT"];
						}
						doc.FROM_MULTITIFF = (int)r["FROM_MULTITIFF"];
						doc.HAS_ALL_DATA = (int)r["HAS_ALL_DATA"];
						doc.ID = r["ID"].ToString();
						doc.MAPPEN_ID = r["MAPPEN_ID"].ToString();
						doc.NAME = r["NAME"].ToString();
						if (r["POS"] is DBNull)
						{
							doc.POS = -1;
						}
						else
						{
							doc.POS = (int)r["POS"];
						}
						if (r["READ_ONLY"] is DBNull)
						{
							doc.READ_ONLY = false;
						}
						else
						{
							doc.READ_ONLY = (((int)r["READ_ONLY"] == 0) ? false : true);
						}
						doc.DOCFIX = (((int)r["DOCFIX"] == 0) ? false : true);
						doc.SIGNAL_STATE = (int)r["SIGNAL_STATE"];
						doc.STAPEL_ID = r["STAPEL_ID"].ToString();
						doc.STAT_ARC = (int)r["STAT_ARC"];
						doc.STAT_EXP_DMS = (int)r["STAT_EXP_DMS"];
						doc.STAT_EXP_FIBU = (int)r["STAT_EXP_FIBU"];
						doc.STAT_GESP = (int)r["STAT_GESP"];
						doc.ZIELARO = r["ZIELARO"].ToString();
						doc.LOCKED = r["LOCKED"].ToString();
						if (r["LOCK_TIME"] is DBNull)
						{
							doc.LOCK_TIME = null;
						}
						else
						{
							doc.LOCK_TIME = (DateTime)r["LOCK_TIME"];
						}
						doc.SEPA_STATE = (int)r["SEPA_STATE"];
						doc.WF_BEGIN_ARCHIVID = r["WF_BEGIN_ARCHIVID"].ToString();
						doc.WF_END_ARCHIVID = r["WF_END_ARCHIVID"].ToString();
						doc.WORKING_JOB_ID = r["WORKING_JOB_ID"].ToString();
						doc.DUPL_ID = r["DUPL_ID"] == DBNull.Value ? "" : r["DUPL_ID"].ToString();
						doc.GMI_UID = (int)r["GMI_UID"];
						doc.PROJEKTNR = r["PROJEKTNR"].ToString();
						result = doc;
					}
					else
					{
						return null;
					}
				}
			}
			catch (Exception ex)
			{
				result.Error = new CManageError("Unerwarteter Fehler beim Ermitteln der letzten Heftung:\n\n" + ex.ToString());
			}

			return result;
		}

		/// <summary>
		/// Leaves a single SysPageAdded index entry per document: any existing entry is deleted,
		/// then a new one is inserted with the page count as WERT. Returns false on any exception
		/// after the connection is open, while an Open failure throws.
		/// </summary>
		public static bool AddSysPageAddedToDocIdx(string sHeftID, int nAmountPages, OdbcConnection odbcCon)
		{
			#region Verbindung checken
			if (odbcCon.State != System.Data.ConnectionState.Open)
			{
				odbcCon.Open();
			}
			#endregion

			try
			{
				// Entferne Eintrag aus dem Heftungs-Indexfenster, falls schon einer existiert
				string c_IndexWert = "SysPageAdded";
				using (OdbcCommand cmd = new OdbcCommand("delete from SYS_INDEX where HEFT_ID = ? and NAME = ?", odbcCon))
				{
					cmd.Parameters.AddWithValue("", sHeftID);
					cmd.Parameters.AddWithValue("", c_IndexWert);
					cmd.ExecuteNonQuery();

					// Heftung als neu beschriftet markieren
					cmd.Parameters.Clear();
					// The same command object is reused; its Parameters were cleared above because
					// the INSERT needs three positional values instead of two.
					cmd.CommandText = "insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?,?,?)";
					cmd.Parameters.AddWithValue("", sHeftID);
					cmd.Parameters.AddWithValue("", c_IndexWert);
					cmd.Parameters.AddWithValue("", nAmountPages);
					cmd.ExecuteNonQuery();
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

    /// <summary>
    /// Setzt das Flag WF_HAS_USERNOTE am Datensatz der Heftung.
    /// </summary>
    public static BoolResult SetWF_HAS_USERNOTE(string strDocumentUID, bool state, OdbcConnection con)
    {
      // Starts as success and is turned into failure by an open error, an update exception or zero
      // updated rows. A later failure overwrites the Error of an earlier one, so zero updated rows
      // always end with the no-record message.
      BoolResult result = new BoolResult(true, (string)null);

      if (con != null)
      {
        try
        {
          if (con.State != ConnectionState.Open)
            con.Open();
        }
        catch (Exception ex)
        {
          result.Result = false;
          result.Error = new CManageError(ex.ToString());
          return result;
        }
      }
      else
      {
        result.Result = false;
        result.Error = new CManageError("Datenbankverbindung nicht initialisiert. (SetWF_HAS_USERNOTE) ");
      }

      int iNbr = 0;
      using (OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET WF_HAS_USERNOTE = ?  WHERE ID = ?", con))
      {
        // The boolean is stored as 1 or 0, matching the == 1 test in the readers.
        command.Parameters.AddWithValue("", state ? 1 : 0);
        command.Parameters.AddWithValue("", strDocumentUID);
        try
        {
          iNbr = command.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
          result.Result = false;
          result.Error = new CManageError(ex.ToString());
        }
      }
      if (iNbr == 0)
      {
        result.Result = false;
        result.Error = new CManageError("Es konnte kein Datensatz aktualisiert werden. (SetWF_HAS_USERNOTE)");
      }
      return result;
    }

    /// <summary>
    /// Lädt alle Heftungen deren MAPPEN_ID auf den angegebenen Ordner zeigt.
    /// </summary>
    public static CDocumentData[] GetAllByFolderID(string FOLDER_ID, OdbcConnection con)
    {
      // Loads the rows of one folder in POS order, with only a subset of columns filled. Any
      // exception is swallowed and the rows read so far are returned, so the caller cannot tell a
      // failure from a shorter folder. The connection must already be open.
      List<CDocumentData> dokumenteList = new List<CDocumentData>();

      CDocumentData docToAdd = null;


      OdbcCommand command = new OdbcCommand("", con);

      // Abfrage aller Dokumente mit der angegebenen Ordner-ID
      command.CommandText = "SELECT * FROM SYS_DMS_HEFT WHERE MAPPEN_ID=? ORDER BY POS";
      command.Parameters.AddWithValue("", FOLDER_ID);

      OdbcDataReader r = null;
      try
      {
        r = command.ExecuteReader();
        // POS is cast without a DBNull check, so a row without a position throws and ends the loop
        // at that row.
        while (r.Read())
        {
          //heftung erstellen und data füllen
          docToAdd = new CDocumentData()
          {
            ARCHIVID = r["ARCHIVID"].ToString(),
            ID = r["ID"].ToString(),
            MAPPEN_ID = r["MAPPEN_ID"].ToString(),
            NAME = r["NAME"].ToString(),
            POS = (int)r["POS"],
            SIGNAL_STATE = (int)r["SIGNAL_STATE"],
            STAPEL_ID = r["STAPEL_ID"].ToString(),
            STAT_ARC = (int)r["STAT_ARC"],
            STAT_EXP_DMS = (int)r["STAT_EXP_DMS"],
            STAT_EXP_FIBU = (int)r["STAT_EXP_FIBU"],
            STAT_GESP = (int)r["STAT_GESP"],
            ZIELARO = r["ZIELARO"].ToString(),
            LOCKED = r["LOCKED"].ToString(),
            WORKING_JOB_ID = r["WORKING_JOB_ID"] == DBNull.Value ? "" : r["WORKING_JOB_ID"].ToString(),
            PROJEKTNR = r["PROJEKTNR"].ToString(),
            DUPL_ID = r["DUPL_ID"] == DBNull.Value ? "" : r["DUPL_ID"].ToString()
          };

          //heftung in liste schreiben
          dokumenteList.Add(docToAdd);
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        if ((r != null) && (!r.IsClosed))
        {
          r.Close();
        }
      }

      return dokumenteList.ToArray();
    }

    /// <summary>
    /// Aktualisiert Ordner und Namen der Heftung und gibt das CDocumentData-Objekt zurück.
    /// </summary>
    /// <param name="documentData">Zu aktualisierendes Objekt.</param>
    public static CDocumentData ModifyForCapDiag(CDocumentData documentData, OdbcConnection con)
    {
      // Writes only MAPPEN_ID and NAME; POS is not recalculated, so neither folder is renumbered
      // the way Move does it. Exceptions propagate, the affected row count is ignored and the same
      // object is returned. The connection must already be open.
      OdbcCommand command = new OdbcCommand("", con);

      // Daten aktualisieren
      command.CommandText = @"UPDATE SYS_DMS_HEFT SET 
MAPPEN_ID =?
, NAME =?
where ID = ? ";
      command.Parameters.AddWithValue("", documentData.MAPPEN_ID);
      command.Parameters.AddWithValue("", documentData.NAME);
      command.Parameters.AddWithValue("", documentData.ID);
      command.ExecuteNonQuery();

      return documentData;
    }

    /// <summary>
    /// Liefert alle Heftungen die nur Fehlerhaft sind
    /// </summary>
    public static CDocumentData[] GetAll_ErrorOnly(OdbcConnection con)
    {
      // Loads every row whose NAME matches the FEHLERHAFT pattern below, with a subset of columns
      // filled; exceptions are swallowed as in GetAllByFolderID.
      List<CDocumentData> dokumenteList = new List<CDocumentData>();
      CDocumentData docToAdd = null;
      OdbcCommand command = new OdbcCommand("", con);

      // Abfrage aller fehlerhaften Heftungen
      command.CommandText = "SELECT * FROM SYS_DMS_HEFT WHERE NAME LIKE 'FEHLERHAFT_%' ";

      // In LIKE, _ matches any single character, so 'FEHLERHAFT_%' also matches names such as
      // FEHLERHAFTX1, not only names with a literal underscore.
      OdbcDataReader r = null;
      try
      {
        r = command.ExecuteReader();
        while (r.Read())
        {
          //heftung erstellen und data füllen
          docToAdd = new CDocumentData()
          {
            ARCHIVID = r["ARCHIVID"].ToString(),
            ID = r["ID"].ToString(),
            MAPPEN_ID = r["MAPPEN_ID"].ToString(),
            NAME = r["NAME"].ToString(),
            POS = (int)r["POS"],
            READ_ONLY = (((int)r["READ_ONLY"] == 0) ? false : true),
            DOCFIX = (((int)r["DOCFIX"] == 0) ? false : true),
            SIGNAL_STATE = (int)r["SIGNAL_STATE"],
            STAPEL_ID = r["STAPEL_ID"].ToString(),
            STAT_ARC = (int)r["STAT_ARC"],
            STAT_EXP_DMS = (int)r["STAT_EXP_DMS"],
            STAT_EXP_FIBU = (int)r["STAT_EXP_FIBU"],
            STAT_GESP = (int)r["STAT_GESP"],
            ZIELARO = r["ZIELARO"].ToString(),
            LOCKED = r["LOCKED"].ToString(),
            PROJEKTNR = r["PROJEKTNR"].ToString(),
            WF_HAS_USERNOTE = r["WF_HAS_USERNOTE"] != DBNull.Value && (int)r["WF_HAS_USERNOTE"] == 1
          };

          //heftung in liste schreiben
          dokumenteList.Add(docToAdd);
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        if ((r != null) && (!r.IsClosed))
        {
          r.Close();
        }
      }

      return dokumenteList.ToArray();
    }


    /// <summary>
    /// Ermittelt den DokContainerArt für einen gegebenen Archiv-Guid
    /// </summary>
    public static DocContainerArt GetArtByGuid(OdbcConnection con, string sDokGuid)
    {
      // Returns STANDARD when the row is missing, RG_ART is NULL or any exception occurs;
      // otherwise it returns the stored integer cast to the enum.
      DocContainerArt iResult = DocContainerArt.STANDARD;

      string l_sql = "select RG_ART from SYS_DMS_HEFT where ID=?";
      try
      {
        using (OdbcCommand oCmd = new OdbcCommand(l_sql, con))
        {
          if (con.State != System.Data.ConnectionState.Open)
            con.Open();

          oCmd.Parameters.AddWithValue("", sDokGuid);
          using (OdbcDataReader oRdr = oCmd.ExecuteReader())
          {
            if (oRdr.Read())
            {
              if (oRdr["RG_ART"] != DBNull.Value)
              {
                iResult = (DocContainerArt)((int)oRdr["RG_ART"]);
              }
            }
          }
        }
      }
      catch (Exception)
      {

      }
      return iResult;
    }

    /// <summary>
    /// Setzt die LOCK_TIME und das LOCKED Feld einer Heftung zurück.
    /// </summary>
    public static BoolResult ResetLockedState(string sWFInstanceId, OdbcConnection con)
    {
      // Maps a job ID to a document row: it reads FOLDERID from the SYS_DMS_JOBS entry, takes the
      // first SYS_DMS_HEFT row in that folder and sets its LOCKED and LOCK_TIME to NULL. Only the
      // final update sits inside a try, so failures of the two reads propagate. The connection
      // must already be open.
      OdbcDataReader r = null;
      OdbcCommand command = new OdbcCommand("", con);

      command.CommandText = "select USERID, FOLDERID, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
      command.Parameters.AddWithValue("", sWFInstanceId);
      r = command.ExecuteReader();

      string l_FolderId = string.Empty;
      // An unknown job leaves the folder ID empty, and the lookup below then searches for
      // MAPPEN_ID ''.
      if (r.Read())
      {
        l_FolderId = r["FOLDERID"].ToString();
      }

      if ((r != null) && (!r.IsClosed))
      {
        r.Close();
      }

      // Die Heftungs-ID ermitteln...
      string l_DocumentId = String.Empty;

      command.Parameters.Clear();
      // Without ORDER BY, a folder with several rows yields whichever row the database returns
      // first.
      command.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
      command.Parameters.AddWithValue("", l_FolderId);

      r = command.ExecuteReader();
      if (r.Read())
      {
        l_DocumentId = r["ID"].ToString();
      }

      if ((r != null) && (!r.IsClosed))
      {
        r.Close();
      }

      BoolResult sqlResult = new BoolResult();

      #region Aktualisierung ...
      command = new OdbcCommand("", con);
      command.CommandText = "update SYS_DMS_HEFT set "
                           + " LOCKED=?,"
                           + " LOCK_TIME=?"
                           + " WHERE ID=?";
      // Both columns are set to NULL here, whereas SetDocEditLockedState clears them with empty
      // values.
      command.Parameters.AddWithValue("", DBNull.Value);
      command.Parameters.AddWithValue("", DBNull.Value);
      command.Parameters.AddWithValue("", l_DocumentId);

      try
      {
        // Zero affected rows, for example when no document was found and the ID is empty, gives
        // Result false with the ID in the message.
        if (command.ExecuteNonQuery() == 0)
        {
          sqlResult.Result = false;
          sqlResult.Error = new CManageError(String.Format("In dem Datensatz {0} konnte die LOCK_TIME und LOCKED nicht aktualisiert werden.", l_DocumentId));
        }
        else
        {
          sqlResult.Result = true;
        }
      }
      catch (Exception ex)
      {
        sqlResult.Result = false;
        sqlResult.Error = new CManageError(String.Format("In dem Datensatz {0} konnte die LOCK_TIME und LOCKED nicht aktualisiert werden. Details: {1}", l_DocumentId, ex.ToString()));
      }

      return sqlResult;
      #endregion
    }

    /// <summary>
    /// Setzt den DocContainerArt am Datensatz der Heftung.
    /// </summary>
    public static BoolResult SetDocContainerArt(string sHeftungsID, int value, OdbcConnection con)
    {
      // Writes RG_ART as the given integer, which GetById and GetArtByGuid cast back to
      // DocContainerArt. When CheckCon fails, only Error is set.
      BoolResult sqlResult = new BoolResult();
      string sErrMsg = "Fehler beim Aktualisieren der Heftung (LOCKED, LOCK_TIME)";

      #region Pruefen...
      CManageError chkResult = CheckCon(con);
      if (chkResult != null)
      {
        sqlResult.Error = chkResult; return sqlResult;
      }
      #endregion

      try
      {
        if (con.State == ConnectionState.Closed) { con.Open(); }

        using (OdbcCommand command = new OdbcCommand())
        {
          command.Connection = con;
          command.CommandText = "update SYS_DMS_HEFT set RG_ART=? where ID=?";
          command.Parameters.AddWithValue("", value);
          command.Parameters.AddWithValue("", sHeftungsID);
          int iNbr = command.ExecuteNonQuery();
          if (iNbr == 0)
          {
            sqlResult.Result = true; // alt: false
          }
          else
          {
            sqlResult.Result = true; // alt: false
          }
        }
      }
      catch (Exception)
      {
        sqlResult.Result = false; // alt: false
        sqlResult.Error = new CManageError(sErrMsg);
      }
      return sqlResult;
    }
  }
}
