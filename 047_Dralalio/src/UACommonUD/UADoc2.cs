/*
 * Reads and writes document records in SYS_DMS_HEFT, page-file records in SYS_DMS_DOC and index
 * rows, all through ODBC. Instance members take the connection string from the SystemContext
 * supplied to the constructor. Static helpers take it as an argument and open a new connection for
 * each call. Most methods catch exceptions and report a plain int instead: 0 or an affected-row
 * count on success, a negative code on failure. Edit goes through a typed dataset and its table
 * adapter, while the rest run SQL with positional '?' markers, so parameters must be added in the
 * same order as the markers.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.IO;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    public class UADoc2 : IDisposable
    {
        // the actual dataset
        private Dralalio.DB.DsVerwaltung2 ds = null;

        // table keeping the metadata
        private Dralalio.DB.DsVerwaltung2TableAdapters.SYS_MAPPENTableAdapter taSYS_MAPPEN = null;

        //table keeping link to file system
        private Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter taSYS_DMS_DOC = null;

        // the table with holds metadata for entire documents
        private Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_HEFTTableAdapter taSYS_DMS_HEFT = null;

        private string _LastGeneratedID = string.Empty;
        public string LastGeneratedID
        {
            get
            {
                return _LastGeneratedID;
            }
        }

        private string _kuerzel = null;
        public string Kuerzel
        {
            get
            {
                return _kuerzel;
            }
        }

        private string _stapel_id = string.Empty;
        public string Stapel_id
        {
            get
            {
                return _stapel_id;
            }
        }

        private string _mappen_id = string.Empty;
        public string Mappen_id
        {
            get
            {
                return _mappen_id;
            }
        }

        private common_cs.UniarchModul _modul = common_cs.UniarchModul.UNBEKANNT;
        public common_cs.UniarchModul Modul
        {
            get
            {
                return _modul;
            }
        }

        private CUserContext _UserContext = null;
        public CUserContext UserContext
        {
            get
            {
                return _UserContext;
            }
            set
            {
                _UserContext = value;
            }
        }

        private CSystemContext _SystemContext = null;
        public CSystemContext SystemContext
        {
            get
            {
                return _SystemContext;
            }
            set
            {
                _SystemContext = value;
            }
        }

        /// <summary>
        /// Each of the three table adapters gets its own OdbcConnection built from ConnStrUD.
        /// systemContext is dereferenced here, so a null value throws NullReferenceException during
        /// construction.
        /// </summary>
        public UADoc2(CSystemContext systemContext,
                      CUserContext userContext,
                      string stapel_id,
                      string mappen_id,
                      common_cs.UniarchModul modul)
        {
            _UserContext = userContext;
            _SystemContext = systemContext;

            ds = new Dralalio.DB.DsVerwaltung2();

            _stapel_id = stapel_id;
            _mappen_id = mappen_id;
            _modul = modul;

            taSYS_MAPPEN = new Dralalio.DB.DsVerwaltung2TableAdapters.SYS_MAPPENTableAdapter();
            taSYS_MAPPEN.Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            taSYS_DMS_HEFT = new Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_HEFTTableAdapter();
            taSYS_DMS_HEFT.Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            taSYS_DMS_DOC = new Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter();
            taSYS_DMS_DOC.Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
        }

        /// <summary>
        /// Loads the record with the given ID into the dataset, changes its fields and saves it
        /// through the adapter. Returns 0 when the update succeeds or when no record matches, and
        /// -1 when any step throws.
        /// </summary>
        public int Edit(string strID,
                        string strMappenId,
                        string strName,
                        int nPos,
                        int nMultitiff,
                        int nHasAllData,
                        int nSignalState)
        {
            // Filter expression for DataTable.Select with strID in single quotes. A quote inside
            // strID makes the expression invalid, and the exception that follows is caught and
            // returns -1.
            String sSearch = String.Format("ID = '{0}'", strID);

            try
            {
                taSYS_DMS_HEFT.FillByHeftID(ds.SYS_DMS_HEFT, strID);
                Dralalio.DB.DsVerwaltung2.SYS_DMS_HEFTRow[] FindHefte = (Dralalio.DB.DsVerwaltung2.SYS_DMS_HEFTRow[])ds.SYS_DMS_HEFT.Select(sSearch);

                // Names are cut to their first 63 characters, so a 70-character name loses its
                // last 7. AddDocumentItem and RenameDocument apply the same limit.
                if (strName.Length > 63)
                    strName = strName.Substring(0, 63);
                if (FindHefte.Length > 0)
                {
                    FindHefte[0].MAPPEN_ID = strMappenId;
                    FindHefte[0].NAME = strName;
                    FindHefte[0].POS = nPos;
                    FindHefte[0].FROM_MULTITIFF = nMultitiff;
                    FindHefte[0].HAS_ALL_DATA = nHasAllData;
                    FindHefte[0].SIGNAL_STATE = nSignalState;

                    // Writes the modified row back to the database through the adapter's own
                    // connection.
                    taSYS_DMS_HEFT.Update(ds.SYS_DMS_HEFT);
                }
            }
            catch(System.Exception) 
            {
                return -1;
            }
            return 0;
        }

        public int AddDocumentItem(CDocument heftung)
        {
            int parentId = -1;
            if (heftung.Parent is CFolder)
                parentId = (heftung.Parent.Parent as CStack).Lo_id;
            else
                parentId = (heftung.Parent as CStack).Lo_id;

            // DMS_EXPORTED or FIBU_EXPORTED sets exactly one flag to 1. Every other export state,
            // including DMS_FIBU_EXPORTED, leaves both flags at 0 here.
            int nSTAT_EXP_DMS = 0;
            int nSTAT_EXP_FIBU = 0;
            if (heftung.ExportStatus == ExportingState.DMS_EXPORTED)
                nSTAT_EXP_DMS = 1;
            if (heftung.ExportStatus == ExportingState.FIBU_EXPORTED)
                nSTAT_EXP_FIBU = 1;

            // Passes the document's fields to the insert-or-update overload with FROM_MULTITIFF
            // set to 0 and the creator abbreviation taken from the document's user context.
            return AddDocumentItem(heftung.Guid,
                                heftung.Name,
                                heftung.Stack_id,
                                heftung.Folder_id,
                                heftung.Pos,
                                (int)heftung.ArchivStatus,
                                nSTAT_EXP_FIBU,
                                nSTAT_EXP_DMS,
                                (int)heftung.GesperrtStatus,
                                0,
                                heftung.AllData,
                                heftung.ModifyDate,
                                heftung.UserContext.Data.StrKuerzel,
                                (int)heftung.SignalLightState,
                                heftung.ZielARO
                                );
        }

        /// <summary>
        /// Inserts a single SYS_DMS_DOC row for a page file. The values are added in the order of
        /// the INSERT column list, so SYS_ID receives file_UID and ERSTELLT receives modifyDate.
        /// Returns the affected-row count, or -1 when nothing was inserted or an error was
        /// swallowed.
        /// </summary>
        private static int AddPageFile(string heft_guid, int seitenzaehler, int art, int lo_id, string filename, string md5, string file_UID, long nFileSize, DateTime modifyDate, string strErsteller, string sConnStrUD)
        {
            const string kcssInsertPageFile = "INSERT INTO SYS_DMS_DOC(SYS_ID, HEFT_ID, SEITE, ART, LO_ID, DATEINAME, MD5, EXTENSION, ERSTELLT, FILESIZE, ERSTELLER) VALUES (?,?,?,?,?,?,?,?,?,?, ?)";
            OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
            OdbcCommand dbCmdInsertPageFile = new OdbcCommand(kcssInsertPageFile,
                                                      odbcConn);

            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, file_UID);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, heft_guid);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, seitenzaehler);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, art);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, lo_id);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, filename);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, md5);
            // The stored extension has its dots removed, so "scan.tif" is stored as "tif". A file
            // name with no extension gives an empty string.
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, Path.GetExtension(filename).Replace(".", ""));
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, modifyDate);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, nFileSize);
            dbCmdInsertPageFile.Parameters.AddWithValue(String.Empty, strErsteller);

            int iResult = 0;
            try
            {
                odbcConn.Open();
                iResult = dbCmdInsertPageFile.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
            finally
            {
                // The command and the connection are disposed in the finally block, so they are
                // released even when opening or executing fails.
                dbCmdInsertPageFile.Dispose();
                odbcConn.Dispose();
            }

            if (iResult == 0)
                iResult = -1;
            return iResult;
        }

        /// <summary>
        /// Sets STAT_GESP to the numeric editing state for one document. When the state is NONE, no
        /// query runs and the result is -1. Opening the connection happens outside the try block,
        /// so a failure there reaches the caller.
        /// </summary>
        public static int SetStateLocked(string strDocumentUID, EditingState state, string sConnStrUD)
        {
            int nResult = 0;
            if (state != EditingState.NONE)
            {
                const string kcssSetDocState = "UPDATE SYS_DMS_HEFT SET STAT_GESP = ?  WHERE ID = ?";
                OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
                odbcConn.Open();
                using (OdbcCommand dbCmd = new OdbcCommand(kcssSetDocState, odbcConn))
                {
                    dbCmd.Parameters.AddWithValue(String.Empty, (int)state);
                    dbCmd.Parameters.AddWithValue(String.Empty, strDocumentUID);
                    try
                    {
                        nResult = dbCmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
                odbcConn.Close();
            }
            // When no row matched or execution threw, the count stays 0 and becomes -1, so callers
            // cannot tell a missing ID from an error. The other static setters follow the same
            // rule.
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Writes ERROR_FLAG for one document and returns the affected-row count, or -1.
        /// </summary>
        public static int SetErrorFlag(string strDocumentUID, int nErrorFlag, string sConnStrUD)
        {
            int nResult = 0;
            const string kcssSetDocState = "UPDATE SYS_DMS_HEFT SET ERROR_FLAG = ?  WHERE ID = ?";
            OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
            odbcConn.Open();
            using (OdbcCommand dbCmd = new OdbcCommand(kcssSetDocState, odbcConn))
            {
                dbCmd.Parameters.AddWithValue(String.Empty, nErrorFlag);
                dbCmd.Parameters.AddWithValue(String.Empty, strDocumentUID);
                try
                {
                    nResult = dbCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            odbcConn.Close();
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Writes the numeric signal light state to SIGNAL_STATE and returns the affected-row
        /// count, or -1.
        /// </summary>
        public static int SetSignalState(string strDocumentUID, ThumbSLightState state, string sConnStrUD)
        {
            int nResult = 0;
            const string kcssSetDocSignalState = "UPDATE SYS_DMS_HEFT SET SIGNAL_STATE = ?  WHERE ID = ?";
            OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
            odbcConn.Open();
            using (OdbcCommand dbCmd = new OdbcCommand(kcssSetDocSignalState, odbcConn))
            {
                dbCmd.Parameters.AddWithValue(String.Empty, (int)state);
                dbCmd.Parameters.AddWithValue(String.Empty, strDocumentUID);
                try
                {
                    nResult = dbCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            odbcConn.Close();
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Updates the archive, export, signal and editing states in a single statement. Parameters
        /// follow the marker order STAT_ARC, STAT_EXP_FIBU, STAT_EXP_DMS, SIGNAL_STATE, STAT_GESP,
        /// ID.
        /// </summary>
        public static int SetDocState(string strDocumentUID, DocState docState, string sConnStrUD)
        {
            int nResult = 0;
            const string kcssSetDocState = "UPDATE SYS_DMS_HEFT SET STAT_ARC = ? , STAT_EXP_FIBU = ? , STAT_EXP_DMS = ?, SIGNAL_STATE = ? , STAT_GESP = ?  WHERE ID = ?";
            OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
            odbcConn.Open();
            using (OdbcCommand dbCmd = new OdbcCommand(kcssSetDocState, odbcConn))
            {
                dbCmd.Parameters.AddWithValue(String.Empty, (int)docState.ArchivingState);

                // Each export state becomes a FIBU and DMS flag pair: NOT_EXPORTED gives 0/0,
                // FIBU_EXPORTED gives 1/0, DMS_EXPORTED gives 0/1 and DMS_FIBU_EXPORTED gives 1/1.
                switch (docState.ExportingState)
                {
                    case ExportingState.NOT_EXPORTED:
                        dbCmd.Parameters.AddWithValue(String.Empty, 0);
                        dbCmd.Parameters.AddWithValue(String.Empty, 0);
                        break;
                    case ExportingState.FIBU_EXPORTED:
                        dbCmd.Parameters.AddWithValue(String.Empty, 1);
                        dbCmd.Parameters.AddWithValue(String.Empty, 0);
                        break;
                    case ExportingState.DMS_EXPORTED:
                        dbCmd.Parameters.AddWithValue(String.Empty, 0);
                        dbCmd.Parameters.AddWithValue(String.Empty, 1);
                        break;
                    case ExportingState.DMS_FIBU_EXPORTED:
                        dbCmd.Parameters.AddWithValue(String.Empty, 1);
                        dbCmd.Parameters.AddWithValue(String.Empty, 1);
                        break;
                }
                dbCmd.Parameters.AddWithValue(String.Empty, (int)docState.SignalLightState);
                dbCmd.Parameters.AddWithValue(String.Empty, (int)docState.EditingState);
                dbCmd.Parameters.AddWithValue(String.Empty, strDocumentUID);
                try
                {
                    nResult = dbCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            odbcConn.Close();
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Writes FROM_MULTITIFF for one document and returns the affected-row count, or -1.
        /// </summary>
        public static int SetMultiTiffFlag(string strDocumentUID, int nMultiTiffFlag, string sConnStrUD)
        {
            int nResult = 0;
            const string kcssSetDocMultiTiffFlag = "UPDATE SYS_DMS_HEFT SET FROM_MULTITIFF = ?  WHERE ID = ?";
            OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
            odbcConn.Open();
            using (OdbcCommand dbCmd = new OdbcCommand(kcssSetDocMultiTiffFlag, odbcConn))
            {
                dbCmd.Parameters.AddWithValue(String.Empty, nMultiTiffFlag);
                dbCmd.Parameters.AddWithValue(String.Empty, strDocumentUID);
                try
                {
                    nResult = dbCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            odbcConn.Close();
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Deletes the page-file row with the given SYS_ID and returns the number of rows deleted,
        /// or -1.
        /// </summary>
        public static int DeletePageFile(string sys_guid, string sConnStrUD)
        {
            int nResult = 0;
            const string kcssDeletePages = "DELETE FROM SYS_DMS_DOC WHERE SYS_ID = ?";
            OdbcConnection odbcConn = new OdbcConnection(sConnStrUD);
            odbcConn.Open();
            using (OdbcCommand dbCmd = new OdbcCommand(kcssDeletePages, odbcConn))
            {
                dbCmd.Parameters.AddWithValue(String.Empty, sys_guid);
                try
                {
                    nResult = dbCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            odbcConn.Close();
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Removes a document's index data from SYS_INDEX, the extended index collection,
        /// SYS_BU_MAIN and SYS_BU_SPLIT, in that order. The deleted-row counts are added together.
        /// For example, 3, 1 and 0 rows give 4. An exception skips the remaining steps but keeps
        /// the count reached so far, and -1 is returned only when the total is 0.
        /// </summary>
        public static int DeletePageIndex(string strHeft_Id, CSystemContext system)
        {
            int nResult = 0;
            const string kcssDeletePages = "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?";
            const string kcssDeleteDocIndex = "DELETE FROM SYS_BU_MAIN WHERE HEFT_ID = ?";
            const string kcssDeleteDocIndexByDocType = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID = ?";
            OdbcConnection odbcConn = new OdbcConnection(system.Data.DBContext.ConnStrUD);
            odbcConn.Open();
            using (OdbcCommand dbCmd = new OdbcCommand(kcssDeletePages, odbcConn))
            {
                dbCmd.Parameters.AddWithValue(String.Empty, strHeft_Id);
                try
                {
                    nResult += dbCmd.ExecuteNonQuery();
                    Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection.DeleteAll(strHeft_Id, system);

                    // The same command and its single HEFT_ID parameter are reused; only the SQL
                    // text changes between the deletes.
                    dbCmd.CommandText = kcssDeleteDocIndex;
                    nResult += dbCmd.ExecuteNonQuery();

                    dbCmd.CommandText = kcssDeleteDocIndexByDocType;
                    nResult += dbCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            odbcConn.Close();
            if (nResult == 0)
                nResult = -1;
            return nResult;
        }

        /// <summary>
        /// Inserts or updates a document record. Returns -2 when the target folder does not exist,
        /// -3 when any database step throws, and 0 otherwise. The connection opened here is also
        /// used for the folder lookup.
        /// </summary>
        public int AddDocumentItem(string guid,
                                string name,
                                string stapel_id,
                                string mappen_id,
                                int pos,
                                int nSTAT_ARC,
                                int nSTAT_EXP_FIBU,
                                int nSTAT_EXP_DMS,
                                int nSTAT_GESP,
                                int nFROM_MULTITIFF,
                                int nHAS_ALL_DATA,
                                DateTime dtERSTELLT,
                                string strERSTELLER,
                                int nSignalState,
                                string sARO)
        {
            OdbcConnection odbcConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            odbcConn.Open();

            UAManagement.Capture.FolderInfo FindFolder = UAManagement.Capture.Folder.GetById(mappen_id, odbcConn);

            if (FindFolder == null)
            {
                // the folder doesn't exists
                odbcConn.Close();
                return -2;
            }

            string sSQL = string.Empty;

            OdbcCommand dbCmd = null;
            try
            {
                // Truncation happens before either the insert or the update, so a stored name is
                // never longer than 63 characters.
                if (name.Length > 63)
                    name = name.Substring(0, 63);

                sSQL = "SELECT count(ID) FROM SYS_DMS_HEFT WHERE ID=?";
                dbCmd = new OdbcCommand(sSQL, odbcConn);
                dbCmd.Parameters.AddWithValue(String.Empty, guid);

                // An existence check on the ID decides between insert and update. A null result or
                // a count of 0 leads to an insert. If the driver returns a type other than int,
                // the cast throws and the method returns -3.
                object obj = dbCmd.ExecuteScalar();
                // Clearing is needed because the same command object is reused for the insert or
                // update below.
                dbCmd.Parameters.Clear();
                bool bInsert = obj == null || (int)obj == 0;
                if (bInsert)
                {
                    sSQL = "INSERT INTO SYS_DMS_HEFT(ID, MAPPEN_ID, NAME, POS, STAT_ARC, STAT_EXP_FIBU, STAT_EXP_DMS, STAT_GESP, FROM_MULTITIFF, HAS_ALL_DATA, ERSTELLT, ERSTELLER, SIGNAL_STATE, ZIELARO ) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?);";
                    // For an insert, the ID must come first to match the first column. For an
                    // update, it goes last, further down, to fill the WHERE marker.
                    dbCmd.Parameters.AddWithValue(String.Empty, guid);
                }
                else
                {
                    sSQL = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID =?, NAME=?, POS=?, STAT_ARC=?, STAT_EXP_FIBU=?, STAT_EXP_DMS=?, STAT_GESP=?, FROM_MULTITIFF=?, HAS_ALL_DATA=?, ERSTELLT=?, ERSTELLER=?, SIGNAL_STATE=?, ZIELARO=? WHERE ID = ? ;";
                }
                dbCmd.CommandText = sSQL;

                dbCmd.Parameters.AddWithValue(string.Empty, mappen_id);
                dbCmd.Parameters.AddWithValue(string.Empty, name);
                dbCmd.Parameters.AddWithValue(string.Empty, pos);
                dbCmd.Parameters.AddWithValue(string.Empty, nSTAT_ARC);
                dbCmd.Parameters.AddWithValue(string.Empty, nSTAT_EXP_FIBU);
                dbCmd.Parameters.AddWithValue(string.Empty, nSTAT_EXP_DMS);
                dbCmd.Parameters.AddWithValue(string.Empty, nSTAT_GESP);
                dbCmd.Parameters.AddWithValue(string.Empty, nFROM_MULTITIFF);
                dbCmd.Parameters.AddWithValue(string.Empty, nHAS_ALL_DATA);
                dbCmd.Parameters.AddWithValue(string.Empty, dtERSTELLT);
                dbCmd.Parameters.AddWithValue(string.Empty, strERSTELLER);
                dbCmd.Parameters.AddWithValue(string.Empty, nSignalState);
                dbCmd.Parameters.AddWithValue(string.Empty, sARO);
                if (!bInsert)
                    dbCmd.Parameters.AddWithValue(string.Empty, guid);

                dbCmd.ExecuteNonQuery();
                // Closes the shared connection through the command on the success path. The catch
                // block closes it on failure.
                dbCmd.Connection.Close();
            }
            catch (Exception)
            {
                odbcConn.Close();
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// Deletes the document record by ID using the instance's connection string. Returns 0 even
        /// when no row matched, and -1 only when an exception occurs.
        /// </summary>
        internal int DeleteDocument(string strID)
        {
            try
            {
                using (OdbcConnection odbcConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    odbcConn.Open();

                    using (OdbcCommand dbCmd = new OdbcCommand("DELETE FROM SYS_DMS_HEFT WHERE ID = ?", odbcConn))
                    {
                        dbCmd.Parameters.AddWithValue(String.Empty, strID);
                        dbCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception )
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Static form of DeleteDocument with a caller-supplied connection string and the same 0 /
        /// -1 result.
        /// </summary>
        public static int DeleteDocumentItem(string strID, string sConnStr)
        {

            try
            {
                using (OdbcConnection odbcConn = new OdbcConnection(sConnStr))
                {
                    odbcConn.Open();

                    using (OdbcCommand dbCmd = new OdbcCommand("DELETE FROM SYS_DMS_HEFT WHERE ID = ?", odbcConn))
                    {
                        dbCmd.Parameters.AddWithValue(String.Empty, strID);
                        dbCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Deletes page-file rows by SYS_ID. Only an exception during execution gives -1. A failure
        /// to open the connection is not caught here.
        /// </summary>
        internal int DeleteFileFromDB(string ID, int SeitenNummer)
        {
            // delete file
            int nResponse = 0;

            using (OdbcConnection odbcConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();

                using (OdbcCommand dbCmd = new OdbcCommand("DELETE FROM SYS_DMS_DOC WHERE SYS_ID = ? ", odbcConn))
                {
                    dbCmd.Parameters.AddWithValue(String.Empty, ID);
                    dbCmd.Parameters.AddWithValue(String.Empty, SeitenNummer);

                    try
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        nResponse = -1;
                    }
                }
            }
            return nResponse;
        }

        /// <summary>
        /// Renames a document after cutting the new name to 63 characters. Returns 0 even when no
        /// row matched, and -1 on an exception.
        /// </summary>
        public static int RenameDocument(string HEFT_ID, string strNewName, string sConnStr)
        {
            int nResponse = 0;
            try
            {
                if (strNewName.Length > 63)
                    strNewName = strNewName.Substring(0, 63);

                using (OdbcConnection odbcConn = new OdbcConnection(sConnStr))
                {
                    odbcConn.Open();

                    using (OdbcCommand dbCmd = new OdbcCommand("UPDATE SYS_DMS_HEFT SET NAME = ? WHERE ID = ?", odbcConn))
                    {
                        dbCmd.Parameters.AddWithValue(String.Empty, strNewName);
                        dbCmd.Parameters.AddWithValue(String.Empty, HEFT_ID);
                        dbCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (System.Exception)
            {
                nResponse = -1;
            }
            return nResponse;
        }

        /// <summary>
        /// Sets DATEINAME for one page-file row. Unlike RenameDocument, it does not cut the name to
        /// any length.
        /// </summary>
        public static int RenamePageFile(string FILE_ID, string strNewName, string sConnStr)
        {
            int nResponse = 0;
            try
            {
                using (OdbcConnection odbcConn = new OdbcConnection(sConnStr))
                {
                    odbcConn.Open();

                    using (OdbcCommand dbCmd = new OdbcCommand("UPDATE SYS_DMS_DOC SET DATEINAME = ? WHERE SYS_ID = ?", odbcConn))
                    {
                        dbCmd.Parameters.AddWithValue(String.Empty, strNewName);
                        dbCmd.Parameters.AddWithValue(String.Empty, FILE_ID);
                        dbCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                nResponse = -1;
            }
            return nResponse;
        }

        /// <summary>
        /// The body is empty, so disposing an instance has no effect.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
