/*
 * Stores document files in per-location folders on disk and keeps one SYS_DMS_DOC row per file
 * through ODBC. Each stored file is named by a new 32-character GUID plus its extension, in the
 * folder that GetLoPath picks for the document type. CFileItemData holds one row's values, and
 * CFileItem wraps that data with the system context that supplies the connection string and
 * location path. The static AddNew overloads write the file first and then insert the row.
 * GetFromId and LoadData read a row back through a table adapter, and the instance methods copy,
 * read, rewrite, rename, clone or delete the stored file by rebuilding its path from SYS_ID,
 * EXTENSION and ART.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Plain holder for one SYS_DMS_DOC row. The field names match the table's columns, and the
    /// defaults (VERSION 1, ERSTELLT now, everything else empty or zero) are what a new instance
    /// carries until AddNew or DB2Data fills it.
    /// </summary>
    public class CFileItemData
    {
        /// <summary>
        /// GUID of file
        /// </summary>
        public string SYS_ID = string.Empty;
        /// <summary>
        /// version of file
        /// </summary>
        public int VERSION = 1;
        /// <summary>
        /// ARO of DralaLio
        /// </summary>
        public string ARO = string.Empty;
        /// <summary>
        /// (reserved)
        /// </summary>
        public int SEG = 0;
        /// <summary>
        /// (reserved)
        /// </summary>
        public int OFFS = 0;
        /// <summary>
        /// the doc type of the File
        /// see UA_DOK_ART
        /// </summary>
        public int ART = 0;
        /// <summary>
        /// LO_ID of Owner of this file
        /// </summary>
        public int LO_ID = 0;
        /// <summary>
        /// true filename with ext
        /// </summary>
        public string DATEINAME = string.Empty;
        /// <summary>
        /// hash of File content
        /// </summary>
        public string MD5 = string.Empty;
        /// <summary>
        /// extension of this file
        /// </summary>
        public string EXTENSION = string.Empty;
        /// <summary>
        /// datetime of ins
        /// </summary>
        public DateTime ERSTELLT = DateTime.Now;
        /// <summary>
        /// size of Data in bytes
        /// </summary>
        public long FILESIZE = 0;
        /// <summary>
        /// user name of creator
        /// </summary>
        public string ERSTELLER = string.Empty;
        /// <summary>
        /// Corresponding Page UID
        /// </summary>
        public string PAGE_ID = string.Empty;
    }

    /// <summary>
    /// Wraps one document record together with the system context. The context supplies the ODBC
    /// connection string (ConContext.ConnStrUD) and the location's root path and id (LOContext).
    /// Most overloads come in pairs: one opens and closes its own connection, and the other works
    /// on a caller-supplied OdbcConnection.
    /// </summary>
    public class CFileItem
    {
        /// <summary>
        /// Read-only view of the record. It is null when the instance was built with the
        /// context-only constructor, and most instance methods then return null or false.
        /// </summary>
        public CFileItemData Data { get { return _Data; } }
        /// <summary>
        /// Context used to open connections and to resolve the storage folder in GetLoPath. It is
        /// set once by either constructor.
        /// </summary>
        private UAManagement.Context.CBaseSystemContext _BaseSysContext = null;
        /// <summary>
        /// Backing record for Data. Instance methods read SYS_ID, EXTENSION and ART from it to
        /// rebuild the stored file path.
        /// </summary>
        private CFileItemData _Data = null;

        /// <summary>
        /// Creates an item with no record attached. Delete(sSYS_ID) can still load and delete
        /// another record through it, but path-based methods need _Data and fail or return null
        /// without it.
        /// </summary>
        public CFileItem(UAManagement.Context.CBaseSystemContext SystemContext)
        {
            _BaseSysContext = SystemContext;
        }
        /// <summary>
        /// Attaches an already-loaded or freshly created record. The factory methods in this class
        /// build their results this way.
        /// </summary>
        public CFileItem(UAManagement.Context.CBaseSystemContext SystemContext, CFileItemData Data)
        {
            _BaseSysContext = SystemContext;
            _Data = Data;
        }
        /// <summary>
        /// Convenience overload that opens its own connection and passes it to the worker overload.
        /// It returns null if the connection cannot be opened, and any error while closing
        /// afterwards is ignored.
        /// </summary>
        public static CFileItem AddNew(UAManagement.Context.CBaseSystemContext baseSystemContext, string sPageID, FileInfo SourceFile, UAManagement.DOK_ART DokArt, string sErstellerKuerzel)
        {
            var con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                return null;
            }
            // sOriginFileName is left at its default of null here, so the stored DATEINAME comes
            // from the source file's own name.
            var cfi = AddNew(baseSystemContext, sPageID, SourceFile, DokArt, sErstellerKuerzel, con);
            try
            {
                con.Close();
            }
            catch { }

            return cfi;
        }

        /// <summary>
        /// Copies a file from disk into storage and inserts its row. Metadata is gathered from the
        /// FileInfo, the file is copied to GetLoPath(DokArt)/SYS_ID.EXTENSION, and the
        /// parameterised INSERT runs on con. When sOriginFileName is given, it replaces
        /// SourceFile.Name as the displayed DATEINAME, which lets a temp file be stored under the
        /// user's original name. On success the new record is returned wrapped in a CFileItem.
        /// </summary>
        public static CFileItem AddNew(UAManagement.Context.CBaseSystemContext baseSystemContext, string sPageID, FileInfo SourceFile, UAManagement.DOK_ART DokArt, string sErstellerKuerzel, OdbcConnection con, string sOriginFileName = null)
        {
            string guidfilename = string.Empty;
            CFileItemData Data = new CFileItemData();
            string sDestinationFilePath = string.Empty;
            OdbcCommand cmd = null;

            if (Data != null)
            {
                try
                {
                    // The caller's connection may arrive closed, so it is opened on demand. It is
                    // not closed here; the owner of con handles that.
                    if (!(con.State == ConnectionState.Open))
                        con.Open();

                    // The "N" format gives 32 hex digits without hyphens. Rename and the other
                    // SYS_ID checks expect that length of 32.
                    guidfilename = Guid.NewGuid().ToString("N");
                    Data.SYS_ID = guidfilename;
                    Data.VERSION = 1;
                    Data.ARO = "";
                    Data.SEG = 0;
                    Data.OFFS = 0;
                    Data.ART = (int)DokArt;
                    Data.LO_ID = baseSystemContext.LOContext.LO_ID;
                    // GetSafeFilename is applied in both branches, so DATEINAME is always the
                    // sanitised form of whichever name is chosen.
                    if (sOriginFileName == null)
                        Data.DATEINAME = UAManagement.Helpers.CHelpFunctions.GetSafeFilename(SourceFile.Name);
                    else
                        Data.DATEINAME = UAManagement.Helpers.CHelpFunctions.GetSafeFilename(sOriginFileName);
                    // The hash is computed from the file on disk before it is copied, so it
                    // describes the source content.
                    Data.MD5 = (common_cs.CHelpers.ComputeHash(SourceFile.FullName));
                    // GetExtension keeps the leading dot and the Replace removes every dot. For
                    // example, "scan.v2.PDF" gives ".PDF" and then "PDF", and a name without an
                    // extension gives an empty string.
                    Data.EXTENSION = Path.GetExtension(SourceFile.FullName).Replace(".", "");
                    // The creation stamp is taken from the source file's last write time, not from
                    // the time of insertion.
                    Data.ERSTELLT = SourceFile.LastWriteTime;
                    Data.FILESIZE = SourceFile.Length;
                    Data.ERSTELLER = sErstellerKuerzel;
                    Data.PAGE_ID = sPageID;

                    // The stored name never uses DATEINAME. For example, SYS_ID "3f2a…" (32 chars)
                    // with EXTENSION "PDF" becomes <LO_PATH>/RDATA/3f2a….PDF for a
                    // DOK_KLASSIFIZIERUNG document.
                    sDestinationFilePath = Path.Combine(GetLoPath(baseSystemContext, DokArt), Data.SYS_ID + "." + Data.EXTENSION);
                    // File.Copy is called without overwrite, so an existing file of the same name
                    // throws and the flow moves to the catch block. The copy is done before the
                    // INSERT, so the row is written only after the file is in place.
                    File.Copy(SourceFile.FullName, sDestinationFilePath);

                    cmd = new OdbcCommand();
                    cmd.Connection = con;
                    cmd.Parameters.Clear();
                    // ODBC binds ? markers by position. The fourteen AddWithValue calls below must
                    // therefore stay in the same order as this column list, and their empty names
                    // are not used for binding.
                    cmd.CommandText = @"INSERT INTO SYS_DMS_DOC(SYS_ID,VERSION,ARO,SEG,OFFS,ART,LO_ID,DATEINAME,MD5,EXTENSION,ERSTELLT,FILESIZE,ERSTELLER,PAGE_ID) " +
                                        "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                    cmd.Parameters.AddWithValue("", Data.SYS_ID);
                    cmd.Parameters.AddWithValue("", Data.VERSION);
                    cmd.Parameters.AddWithValue("", Data.ARO);
                    cmd.Parameters.AddWithValue("", Data.SEG);
                    cmd.Parameters.AddWithValue("", Data.OFFS);
                    cmd.Parameters.AddWithValue("", Data.ART);
                    cmd.Parameters.AddWithValue("", Data.LO_ID);
                    cmd.Parameters.AddWithValue("", Data.DATEINAME);
                    cmd.Parameters.AddWithValue("", Data.MD5);
                    cmd.Parameters.AddWithValue("", Data.EXTENSION);
                    cmd.Parameters.AddWithValue("", Data.ERSTELLT);
                    cmd.Parameters.AddWithValue("", Data.FILESIZE);
                    cmd.Parameters.AddWithValue("", Data.ERSTELLER);
                    cmd.Parameters.AddWithValue("", sPageID);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    //Undo
                    bool fileExists = false;
                    try
                    {
                        fileExists = File.Exists(sDestinationFilePath);
                        if (!string.IsNullOrEmpty(sDestinationFilePath) && fileExists)
                        {
                            using (OdbcConnection connection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                            {
                                connection.Open();
                                cmd = new OdbcCommand();
                                cmd.Connection = connection;
                                cmd.Parameters.Clear();
                                cmd.CommandText = @"INSERT INTO SYS_DMS_DOC(SYS_ID,VERSION,ARO,SEG,OFFS,ART,LO_ID,DATEINAME,MD5,EXTENSION,ERSTELLT,FILESIZE,ERSTELLER,PAGE_ID) " +
                                                    "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                                cmd.Parameters.AddWithValue("", Data.SYS_ID);
                                cmd.Parameters.AddWithValue("", Data.VERSION);
                                cmd.Parameters.AddWithValue("", Data.ARO);
                                cmd.Parameters.AddWithValue("", Data.SEG);
                                cmd.Parameters.AddWithValue("", Data.OFFS);
                                cmd.Parameters.AddWithValue("", Data.ART);
                                cmd.Parameters.AddWithValue("", Data.LO_ID);
                                cmd.Parameters.AddWithValue("", Data.DATEINAME);
                                cmd.Parameters.AddWithValue("", Data.MD5);
                                cmd.Parameters.AddWithValue("", Data.EXTENSION);
                                cmd.Parameters.AddWithValue("", Data.ERSTELLT);
                                cmd.Parameters.AddWithValue("", Data.FILESIZE);
                                cmd.Parameters.AddWithValue("", Data.ERSTELLER);
                                cmd.Parameters.AddWithValue("", sPageID);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            if (fileExists)
                            {
                                File.Delete(sDestinationFilePath);
                            }

                            return null;
                        }
                    }
                    catch
                    {
                        if (fileExists)
                        {
                            File.Delete(sDestinationFilePath);
                        }

                        return null;
                    }
                }

                // Wraps the filled record, including SYS_ID and the other generated values, for
                // the caller.
                return new CFileItem(baseSystemContext, Data);
            }
            else
                return null;
        }

        /// <summary>
        /// Same as the FileInfo convenience overload, but for content held in memory as a
        /// UA_BYTEFILE. It opens its own connection, delegates, then closes with close errors
        /// ignored, and returns null if opening fails.
        /// </summary>
        public static CFileItem AddNew(UAManagement.Context.CBaseSystemContext baseSystemContext, string sPageID, UA_BYTEFILE SourceFile, UAManagement.DOK_ART DokArt, string sErstellerKuerzel)
        {
            var con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                return null;
            }
            var cfi = AddNew(baseSystemContext, sPageID, SourceFile, DokArt, sErstellerKuerzel, con);
            try
            {
                con.Close();
            }
            catch { }

            return cfi;
        }
        /// <summary>
        /// Stores in-memory bytes as a new document. It follows the same order as the FileInfo
        /// worker: build the metadata, write the file to GetLoPath(DokArt)/SYS_ID.EXTENSION, then
        /// INSERT the row on con. Unlike that worker, the timestamp is the current time and the
        /// size is the byte array's length.
        /// </summary>
        public static CFileItem AddNew(UAManagement.Context.CBaseSystemContext baseSystemContext, string sPageID, UA_BYTEFILE SourceFile, UAManagement.DOK_ART DokArt, string sErstellerKuerzel, OdbcConnection con)
        {
            string guidfilename = string.Empty;
            CFileItemData Data = new CFileItemData();
            string sDestinationFilePath = string.Empty;
            OdbcCommand cmd = null;

            if (Data != null)
            {

                try
                {
                    if (!(con.State == ConnectionState.Open))
                        con.Open();

                    guidfilename = Guid.NewGuid().ToString("N");
                    Data.SYS_ID = guidfilename;
                    Data.VERSION = 1;
                    Data.ARO = "";
                    Data.SEG = 0;
                    Data.OFFS = 0;
                    Data.ART = (int)DokArt;
                    Data.LO_ID = baseSystemContext.LOContext.LO_ID;
                    Data.DATEINAME = UAManagement.Helpers.CHelpFunctions.GetSafeFilename(SourceFile.Name);
                    // The hash is computed over the in-memory bytes, the same bytes that are
                    // written below.
                    Data.MD5 = (common_cs.CHelpers.ComputeHash(SourceFile.FileBytes));
                    // GetFileName strips any directory part from the supplied extension, and
                    // Replace removes dots. For example, ".pdf" gives "pdf".
                    Data.EXTENSION = Path.GetFileName(SourceFile.Extension).Replace(".", "");
                    Data.ERSTELLT = DateTime.Now;
                    Data.FILESIZE = SourceFile.FileBytes.Length;
                    Data.ERSTELLER = sErstellerKuerzel;
                    Data.PAGE_ID = sPageID;

                    sDestinationFilePath = Path.Combine(GetLoPath(baseSystemContext, DokArt), Data.SYS_ID + "." + Data.EXTENSION);
                    // WriteAllBytes creates or overwrites the target. The fresh GUID in the name
                    // keeps it distinct from other stored files.
                    File.WriteAllBytes(sDestinationFilePath, SourceFile.FileBytes);

                    cmd = new OdbcCommand();
                    cmd.Connection = con;
                    cmd.Parameters.Clear();
                    // The positional parameters below must match this column order, as in the
                    // FileInfo variant.
                    cmd.CommandText = @"INSERT INTO SYS_DMS_DOC(SYS_ID,VERSION,ARO,SEG,OFFS,ART,LO_ID,DATEINAME,MD5,EXTENSION,ERSTELLT,FILESIZE,ERSTELLER,PAGE_ID) " +
                                        "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                    cmd.Parameters.AddWithValue("", Data.SYS_ID);
                    cmd.Parameters.AddWithValue("", Data.VERSION);
                    cmd.Parameters.AddWithValue("", Data.ARO);
                    cmd.Parameters.AddWithValue("", Data.SEG);
                    cmd.Parameters.AddWithValue("", Data.OFFS);
                    cmd.Parameters.AddWithValue("", Data.ART);
                    cmd.Parameters.AddWithValue("", Data.LO_ID);
                    cmd.Parameters.AddWithValue("", Data.DATEINAME);
                    cmd.Parameters.AddWithValue("", Data.MD5);
                    cmd.Parameters.AddWithValue("", Data.EXTENSION);
                    cmd.Parameters.AddWithValue("", Data.ERSTELLT);
                    cmd.Parameters.AddWithValue("", Data.FILESIZE);
                    cmd.Parameters.AddWithValue("", Data.ERSTELLER);
                    cmd.Parameters.AddWithValue("", sPageID);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    //Undo
                    try
                    {
                        if (!string.IsNullOrEmpty(sDestinationFilePath) && System.IO.File.Exists(sDestinationFilePath))
                        {
                            using (OdbcConnection connection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                            {
                                connection.Open();
                                cmd = new OdbcCommand();
                                cmd.Connection = connection;
                                cmd.Parameters.Clear();
                                cmd.CommandText = @"INSERT INTO SYS_DMS_DOC(SYS_ID,VERSION,ARO,SEG,OFFS,ART,LO_ID,DATEINAME,MD5,EXTENSION,ERSTELLT,FILESIZE,ERSTELLER,PAGE_ID) " +
                                                    "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                                cmd.Parameters.AddWithValue("", Data.SYS_ID);
                                cmd.Parameters.AddWithValue("", Data.VERSION);
                                cmd.Parameters.AddWithValue("", Data.ARO);
                                cmd.Parameters.AddWithValue("", Data.SEG);
                                cmd.Parameters.AddWithValue("", Data.OFFS);
                                cmd.Parameters.AddWithValue("", Data.ART);
                                cmd.Parameters.AddWithValue("", Data.LO_ID);
                                cmd.Parameters.AddWithValue("", Data.DATEINAME);
                                cmd.Parameters.AddWithValue("", Data.MD5);
                                cmd.Parameters.AddWithValue("", Data.EXTENSION);
                                cmd.Parameters.AddWithValue("", Data.ERSTELLT);
                                cmd.Parameters.AddWithValue("", Data.FILESIZE);
                                cmd.Parameters.AddWithValue("", Data.ERSTELLER);
                                cmd.Parameters.AddWithValue("", sPageID);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }

                return new CFileItem(baseSystemContext, Data);
            }
            else
                return null;
        }

        /// <summary>
        /// Rename
        /// </summary>
        /// <param name="sDateiname"></param>
        /// <returns></returns>
        public bool Rename(string sDateiname)
        {
            // Requires a loaded record whose SYS_ID has the 32-character GUID form. Otherwise it
            // returns false without touching the database.
            if (_Data != null && _Data.SYS_ID.Length == 32)
            {
                OdbcConnection con = new OdbcConnection(_BaseSysContext.ConContext.ConnStrUD);
                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    return false;
                }
                // The instance overload updates both the row and _Data.DATEINAME, so the in-memory
                // record stays in step with the table.
                bool bOk = Rename(sDateiname, con);
                try
                {
                    con.Close();
                }
                catch { }
                return bOk;
            }
            else
                return false;
        }
        /// <summary>
        /// Renames through the static worker on the caller's connection. _Data.DATEINAME is changed
        /// only after the database update reports success.
        /// </summary>
        public bool Rename(string sDateiname, OdbcConnection con)
        {
            if (_Data != null && _Data.SYS_ID.Length == 32)
            {
                if (CFileItem.Rename(_BaseSysContext, _Data.SYS_ID, sDateiname, con))
                {
                    _Data.DATEINAME = sDateiname;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Static rename by id that opens and closes its own connection. It returns false if the
        /// connection cannot be opened.
        /// </summary>
        public static bool Rename(UAManagement.Context.CBaseSystemContext baseSystemContext, string sSYS_ID, string sDateiname)
        {
            OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                return false;
            }
            bool bOk = Rename(baseSystemContext, sSYS_ID, sDateiname, con);
            try
            {
                con.Close();
            }
            catch { }
            return bOk;
        }
        /// <summary>
        /// Updates only the DATEINAME column of the row with the given SYS_ID. The stored file on
        /// disk keeps its GUID name, so no file is moved. Ids that are not exactly 32 characters
        /// long are rejected before any database work.
        /// </summary>
        public static bool Rename(UAManagement.Context.CBaseSystemContext SystemContext, string sSYS_ID, string sDateiname, OdbcConnection con)
        {
            if (sSYS_ID.Length == 32)
            {
                try
                {
                    if (!(con.State == ConnectionState.Open))
                        con.Open();

                    if (con.State == ConnectionState.Open)
                    {
                        OdbcCommand cmd = new OdbcCommand();
                        cmd.Connection = con;
                        cmd.CommandText = "UPDATE SYS_DMS_DOC SET DATEINAME = ? WHERE SYS_ID = ?";
                        cmd.Parameters.AddWithValue("", sDateiname);
                        cmd.Parameters.AddWithValue("", sSYS_ID);
                        // ExecuteNonQuery's affected-row count is not checked, so an id with no
                        // matching row still ends in a true result.
                        cmd.ExecuteNonQuery();

                        // This closes the connection that was passed in. A caller that reuses con
                        // afterwards relies on the open-on-demand checks in the other methods.
                        con.Close();
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Loads a record by SYS_ID on a connection this method opens and closes itself. It returns
        /// null if opening fails or no row is found.
        /// </summary>
        public static CFileItem GetFromId(UAManagement.Context.CBaseSystemContext baseSystemContext, string sSysId)
        {
            OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                return null;
            }
            CFileItem cfi = CFileItem.GetFromId(baseSystemContext, sSysId, con);
            try
            {
                con.Close();
            }
            catch { }

            return cfi;
        }
        /// <summary>
        /// Fills a typed table with the rows matching sSysId and copies the first row into a new
        /// record. DB2Data runs before the row-count check, so an empty result throws on dt[0], the
        /// catch returns null, and the count check afterwards only sees tables with rows.
        /// </summary>
        public static CFileItem GetFromId(UAManagement.Context.CBaseSystemContext baseSystemContext, string sSysId, OdbcConnection con)
        {
            Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter ta = new Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter();
            Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable dt = new Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable();
            CFileItemData Data = new CFileItemData();
            try
            {
                ta.Connection = con;
                ta.FillBySYS_ID(dt, sSysId);

                DB2Data(dt, Data);
            }
            catch
            {
                return null;
            }
            if (dt.Rows.Count > 0)
            {
                return new CFileItem(baseSystemContext, Data);
            }
            else
                return null;
        }
        /// <summary>
        /// Finds the record for a page and document type on a connection it opens and closes. It
        /// returns null when opening fails or nothing matches.
        /// </summary>
        public static CFileItem LoadData(UAManagement.Context.CBaseSystemContext baseSystemContext, string sPage_ID, UAManagement.DOK_ART DokArt)
        {
            OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                return null;
            }
            var x = LoadData(baseSystemContext, sPage_ID, DokArt, con);
            try
            {
                con.Close();
            }
            catch { }
            return x;
        }
        /// <summary>
        /// Looks up rows by PAGE_ID and ART and wraps the first one. If several rows share the same
        /// page and type, only dt[0] is used. A closed connection is opened here, and a failed
        /// query returns null.
        /// </summary>
        public static CFileItem LoadData(UAManagement.Context.CBaseSystemContext baseSystemContext, string sPage_ID, UAManagement.DOK_ART DokArt, OdbcConnection con)
        {
            Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter ta = new Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter();
            Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable dt = new Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable();
            CFileItemData Data = new CFileItemData();

            try
            {
                if (con.State == ConnectionState.Closed)
                    con.Open();

                ta.Connection = con;
                ta.FillByPAGE_IDArt(dt, sPage_ID, (int)DokArt);
            }
            catch
            {
                return null;
            }
            if (dt.Rows.Count > 0)
            {
                DB2Data(dt, Data);
                return new CFileItem(baseSystemContext, Data);
            }
            else
                return null;
        }
        /// <summary>
        /// Copies every column of the first row into Data. Callers must make sure dt holds at least
        /// one row, because dt[0] throws otherwise.
        /// </summary>
        private static void DB2Data(Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable dt, CFileItemData Data)
        {
            Data.SYS_ID = dt[0].SYS_ID;
            Data.ARO = dt[0].ARO;
            Data.ART = dt[0].ART;
            Data.DATEINAME = dt[0].DATEINAME;
            Data.ERSTELLER = dt[0].ERSTELLER;
            Data.ERSTELLT = dt[0].ERSTELLT;
            Data.EXTENSION = dt[0].EXTENSION;
            Data.FILESIZE = dt[0].FILESIZE;
            Data.LO_ID = dt[0].LO_ID;
            Data.MD5 = dt[0].MD5;
            Data.OFFS = dt[0].OFFS;
            Data.SEG = dt[0].SEG;
            Data.VERSION = dt[0].VERSION;
            Data.PAGE_ID = dt[0].PAGE_ID;
        }
        /// <summary>
        /// Loads by SYS_ID on a new connection that is handed to the table adapter. The connection
        /// is closed afterwards if the adapter left it open, and null is returned on an error or
        /// when no row matches.
        /// </summary>
        public static CFileItem LoadData(UAManagement.Context.CBaseSystemContext baseSystemContext, string sSYS_ID)
        {
            Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter ta = new Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter();
            Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable dt = new Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable();
            CFileItemData Data = new CFileItemData();

            try
            {
                ta.Connection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
                ta.FillBySYS_ID(dt, sSYS_ID);

                if (ta.Connection.State == ConnectionState.Open)
                    ta.Connection.Close();
            }
            catch
            {
                return null;
            }
            if (dt.Rows.Count > 0)
            {
                DB2Data(dt, Data);
                return new CFileItem(baseSystemContext, Data);
            }
            else
                return null;
        }
        #region "Kompletter Inhalt"
        /// <summary>
        /// get FileInfo to direct modify
        /// </summary>
        /// <returns></returns>
        public FileInfo DirectAccess()
        {
            try
            {
                string sFullPath = GetFileFullPath();
                if (File.Exists(sFullPath))
                    return new FileInfo(sFullPath);
                else
                    return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// get storage directory path of a specific doc type
        /// </summary>
        /// <param name="DokArt"></param>
        /// <returns></returns>
        public static string GetLoPath(UAManagement.Context.CBaseSystemContext baseSystemContext, UAManagement.DOK_ART DokArt)
        {
            string sDir = string.Empty;

            switch (DokArt)
            {
                case UAManagement.DOK_ART.DOK_IN:
                    sDir = Path.Combine(baseSystemContext.LOContext.LO_PATH, "_OCRIN");
                    break;
                case UAManagement.DOK_ART.DOK_IN_SEP:
                    sDir = Path.Combine(baseSystemContext.LOContext.LO_PATH, "_OCROUT");
                    break;
                case UAManagement.DOK_ART.DOK_KLASSIFIZIERUNG:
                    sDir = Path.Combine(baseSystemContext.LOContext.LO_PATH, "RDATA");
                    break;
                case UAManagement.DOK_ART.DOK_SCAN_TIFF:
                    sDir = Path.Combine(baseSystemContext.LOContext.LO_PATH, "THMB");
                    break;
                case UAManagement.DOK_ART.DOK_VORSCHAU:
                    sDir = Path.Combine(baseSystemContext.LOContext.LO_PATH, "RDATA");
                    break;
            }

            // Errors while creating the folder are swallowed, so the path is returned even if the
            // directory could not be created; the caller's later file operation then fails
            // instead.
            try
            {
                if (!string.IsNullOrEmpty(sDir))
                    if (!Directory.Exists(sDir))
                        Directory.CreateDirectory(sDir);
            }
            catch (Exception ex)
            {
            }

            return sDir;
        }
        /// <summary>
        /// save file with true name (DATEINAME) to a directory
        /// </summary>
        /// <param name="sOutDir"></param>
        /// <returns></returns>
        public FileInfo GetFileTrueName(string sOutDir)
        {
            try
            {
                if (Data != null)
                {
                    string sTarget = System.IO.Path.Combine(sOutDir, System.IO.Path.GetFileName(Data.DATEINAME));
                    System.IO.File.Copy(System.IO.Path.Combine(GetLoPath(_BaseSysContext, (UAManagement.DOK_ART) _Data.ART), Data.SYS_ID + "." + Data.EXTENSION), sTarget, true);
                    return new FileInfo(sTarget);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Short form that passes a null id, which makes the worker reload the record by its own
        /// SYS_ID before copying.
        /// </summary>
        public FileInfo GetFile(string sOutDir)
        {
            return GetFile(null, sOutDir);
        }
        /// <summary>
        /// Copies the stored file to sOutDir under its storage name SYS_ID.EXTENSION, overwriting
        /// any file already there. With an empty id, the record is reloaded from the table by its
        /// own SYS_ID and that fresh item performs the copy. With a given id, the copy happens only
        /// when it equals the loaded SYS_ID; otherwise the result is null.
        /// </summary>
        public FileInfo GetFile(string sSYS_ID, string sOutDir)
        {
            // The output directory must already exist; it is not created here.
            if (!Directory.Exists(sOutDir))
            {
                return null;
            }

            if (string.IsNullOrEmpty(sSYS_ID))
            {
                // With an empty sSYS_ID and a non-empty loaded SYS_ID this test is true. For
                // example, a null id and SYS_ID "ab…" trigger LoadData("ab…"), and then
                // GetFile("ab…", sOutDir) runs on the reloaded item.
                if (Data == null || _Data.SYS_ID != sSYS_ID) //< wenn SYS_ID nicht existiert, aber Reference vorhanden ist
                {
                    var item = LoadData(_BaseSysContext, _Data.SYS_ID);
                    if (item != null)
                        return item.GetFile(_Data.SYS_ID, sOutDir);

                    return null;
                }
            }

            try
            {
                if (Data != null && _Data.SYS_ID == sSYS_ID)
                {
                    string sTarget = System.IO.Path.Combine(sOutDir, Data.SYS_ID + "." + Data.EXTENSION);
                    System.IO.File.Copy(System.IO.Path.Combine(GetLoPath(_BaseSysContext, (UAManagement.DOK_ART) _Data.ART), Data.SYS_ID + "." + Data.EXTENSION), sTarget, true);
                    return new FileInfo(sTarget);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Rebuilds the storage location from ART, SYS_ID and EXTENSION, in the same way AddNew
        /// named the file. Changing any of these three fields therefore points every file operation
        /// at a different path.
        /// </summary>
        private string GetFileFullPath()
        {
            return System.IO.Path.Combine(GetLoPath(_BaseSysContext, (UAManagement.DOK_ART)_Data.ART), Data.SYS_ID + "." + Data.EXTENSION);
        }
        /// <summary>
        /// Reads the whole stored file into memory and returns it with the record's display name
        /// and extension. It returns null when no record is loaded or the read fails.
        /// </summary>
        public UA_BYTEFILE GetFile()
        {
            if (Data != null)
            {
                try
                {
                    UA_BYTEFILE ret = new UA_BYTEFILE();
                    ret.Name = Data.DATEINAME;
                    ret.Extension = Data.EXTENSION;
                    string sFilePath = GetFileFullPath();
                    ret.FileBytes = File.ReadAllBytes(sFilePath);
                    return ret;
                }
                catch
                {
                    return null;
                }
            }
            else
                return null;
        }
        /// <summary>
        /// löscht den Datensatz aus der DB-Tabelle und das physische File
        /// </summary>
        /// <param name="sSYS_ID"></param>
        /// <returns></returns>
        public bool Delete(string sSYS_ID)
        {
            OdbcConnection con = new OdbcConnection(_BaseSysContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
                return Delete(sSYS_ID, con);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                con.Close();
            }
            return false;
        }
        /// <summary>
        /// löscht den Datensatz aus der DB-Tabelle und das physische File
        /// </summary>
        /// <param name="sSYS_ID"></param>
        /// <returns></returns>
        public bool Delete(string sSYS_ID, OdbcConnection con)
        {
            if (!string.IsNullOrEmpty(sSYS_ID))
            {
                if (Data == null || _Data.SYS_ID != sSYS_ID) //< wenn SYS_ID nicht existiert, aber Reference vorhanden ist
                {
                    var item = LoadData(_BaseSysContext, sSYS_ID);
                    return item != null && item.Delete();
                }
            }
            try
            {
                if (!(con.State == ConnectionState.Open))
                    con.Open();

                // The row is deleted first. A failure deleting the file afterwards is ignored and
                // the result stays true, while a failure on the SQL side returns false.
                OdbcCommand cmd = new OdbcCommand("delete from SYS_DMS_DOC where SYS_ID=?", con);
                cmd.Parameters.AddWithValue("", sSYS_ID);
                cmd.ExecuteNonQuery();

                try
                {
                    // The path comes from this instance's _Data, which equals sSYS_ID on this
                    // branch because any other id was handed to a loaded item above.
                    File.Delete(GetFileFullPath());
                } catch { }
                
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// löscht den Datensatz aus der DB-Tabelle und das physische File
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            if (_Data != null)
            {
                return Delete(_Data.SYS_ID);
            }
            else
                return false;
        }
        /// <summary>
        /// löscht den Datensatz aus der DB-Tabelle und das physische File
        /// </summary>
        /// <returns></returns>
        public bool Delete(OdbcConnection con)
        {
            if (_Data != null)
            {
                return Delete(_Data.SYS_ID, con);
            }
            else
                return false;
        }

        /// <summary>
        /// Replaces the stored file's content in place and updates DATEINAME, MD5, ERSTELLER and
        /// FILESIZE in memory and in the row. The file path and SYS_ID stay the same. Null or empty
        /// input returns false before anything is written.
        /// </summary>
        internal bool UpdateBinary(byte[] uabfSource, string sErstellerKuerzel, OdbcConnection conn)
        {
            UA_BYTEFILE uabfDestination = new UA_BYTEFILE();
            uabfDestination.FileBytes = uabfSource;
            uabfDestination.Name = _Data.DATEINAME;
            uabfDestination.Extension = _Data.EXTENSION;
            if (uabfSource == null || uabfSource.Length == 0)
                return false;

            try
            {
                // The disk write happens before any change to _Data or the table, so a failed
                // write leaves both as they were.
                File.WriteAllBytes(GetFileFullPath(), uabfSource);
            }
            catch (Exception ex)
            {
                return false;
            }

            // set DB stuff

            if (!string.IsNullOrWhiteSpace(uabfDestination.Name))
                _Data.DATEINAME = uabfDestination.Name;
            // These in-memory fields are updated before the SQL runs. The UPDATE below reads its
            // values back through Data, the same object as _Data.
            _Data.ERSTELLER = sErstellerKuerzel;
            _Data.FILESIZE = uabfDestination.FileBytes.Length;
            _Data.MD5 = (common_cs.CHelpers.ComputeHash(uabfDestination.FileBytes));
            try
            {
                if (!(conn.State == ConnectionState.Open))
                {
                    conn.Open();
                }

                if (conn.State == ConnectionState.Open)
                {
                    OdbcCommand cmd = new OdbcCommand();
                    cmd.Connection = conn;
                    // Positional parameters must follow the SET order and then the SYS_ID used in
                    // the WHERE clause.
                    cmd.CommandText = "UPDATE SYS_DMS_DOC SET DATEINAME = ?, MD5 = ?, ERSTELLER = ?, FILESIZE = ? WHERE SYS_ID = ?";
                    cmd.Parameters.AddWithValue("", Data.DATEINAME);
                    cmd.Parameters.AddWithValue("", Data.MD5);
                    cmd.Parameters.AddWithValue("", Data.ERSTELLER);
                    cmd.Parameters.AddWithValue("", Data.FILESIZE);
                    cmd.Parameters.AddWithValue("", Data.SYS_ID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reports whether the stored file is present on disk, without querying the table. Any
        /// error while building the path, for example when no record is loaded, yields false.
        /// </summary>
        public bool Exists()
        {
            try
            {
                bool bOk = false;
                string sFilePath = GetFileFullPath();

                if (System.IO.File.Exists(sFilePath))
                    bOk = true;
                else
                    bOk = false;

                return bOk;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Copies the stored file under sNewUid in the same type folder, keeping the extension. For
        /// example, sNewUid "9c…" gives &lt;folder&gt;/9c….PDF. Only the file is copied; no table
        /// row is created here. The copy does not overwrite, so an existing target throws and the
        /// method returns false, and a missing source also gives false.
        /// </summary>
        public bool CloneTo(string sNewUid)
        {
            try
            {
                bool bOk = false;

                if (_Data != null && !string.IsNullOrEmpty(sNewUid))
                {
                    string sFilePath = GetFileFullPath();
                    if (System.IO.File.Exists(sFilePath))
                    {
                        string sNewFilePath = System.IO.Path.Combine(GetLoPath(_BaseSysContext, (UAManagement.DOK_ART)_Data.ART), sNewUid + "." + Data.EXTENSION);
                        System.IO.File.Copy(sFilePath, sNewFilePath);
                        bOk = true;
                    }
                }

                return bOk;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
    }
}
