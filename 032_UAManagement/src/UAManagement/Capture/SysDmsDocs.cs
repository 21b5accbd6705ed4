/*
 * Reads, updates, inserts and deletes rows of the SYS_DMS_DOC table over a caller-supplied ODBC
 * connection, turning each row into a SysDmsDocsInfo. The two GetAllByPageID methods and GetByID
 * open the connection themselves when it is not open. ModifyForCapDiag, GetAll_ErrorOnly, Create
 * and Delete expect the caller to have opened it. When a page's documents are read and none has
 * ART 0, GetAllByPageID flags the related SYS_DMS_HEFT row and inserts a placeholder document
 * whose DATEINAME starts with FEHLERHAFT_. GetAll_ErrorOnly later finds those placeholders by that
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using UAManagement.Capture;
using UAManagement.Logging;

namespace UAManagement.Capture
{
    public class SysDmsDocs
    {
        /// <summary>
        /// Same as the three-argument overload, but the log entry for a page without an ART 0
        /// document is discarded.
        /// </summary>
        public static SysDmsDocsInfo[] GetAllByPageID(string PAGE_ID, OdbcConnection odbcCon)
        {
            LogEntry errLogEntry;
            return GetAllByPageID(PAGE_ID, odbcCon, out errLogEntry);
        }

        /// <summary>
        /// Returns every document row for PAGE_ID in reader order, or an empty array if there is
        /// none. logEntry stays null unless the missing-page handling in the finally block runs.
        /// </summary>
        public static SysDmsDocsInfo[] GetAllByPageID(string PAGE_ID, OdbcConnection odbcCon, out LogEntry logEntry)
        {
            logEntry = null;
            var result = new List<SysDmsDocsInfo>();

            // Only a connection that is not already open is opened, so a caller's open connection
            // is reused as is.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand cmd = new OdbcCommand($"SELECT * FROM SYS_DMS_DOC WHERE PAGE_ID = ?", odbcCon);
            // ODBC binds "?" markers by position, so the parameter name is empty and the order of
            // AddWithValue calls is what matters.
            cmd.Parameters.AddWithValue("", PAGE_ID);
            bool bLDocsFound = false;
            try
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A SQL NULL comes back from the reader as DBNull.Value, not null, and
                        // DBNull.ToString() yields "", so the string fields get "" either way.
                        // Numeric fields are unboxed and must hold exactly int or long.
                        SysDmsDocsInfo _Doc = new SysDmsDocsInfo
                        {
                            ARO = reader["ARO"] == null ? "" : reader["ARO"].ToString(),
                            ART = reader["ART"] is DBNull ? 0 : (int)reader["ART"],
                            OFFS = reader["OFFS"] is DBNull ? 0 : (int)reader["OFFS"],
                            EXTENSION = reader["EXTENSION"] == null ? "" : reader["EXTENSION"].ToString(),
                            ERSTELLER = reader["ERSTELLER"] == null ? "" : reader["ERSTELLER"].ToString(),
                            ERSTELLT = reader["ERSTELLT"] == null ? "" : reader["ERSTELLT"].ToString(),
                            DATEINAME = reader["DATEINAME"] == null ? "" : reader["DATEINAME"].ToString(),
                            LO_ID = reader["LO_ID"] is DBNull ? 0 : (int)reader["LO_ID"],
                            FILESIZE = reader["FILESIZE"] is DBNull ? 0 : (long)reader["FILESIZE"],
                            SEG = reader["SEG"] is DBNull ? 0 : (int)reader["SEG"],
                            MD5 = reader["MD5"] == null ? "" : reader["MD5"].ToString(),
                            SYS_ID = reader["SYS_ID"] == null ? "" : reader["SYS_ID"].ToString(),
                            PAGE_ID = reader["PAGE_ID"] == null ? "" : reader["PAGE_ID"].ToString(),
                            VERSION = reader["VERSION"] is DBNull ? 0 : (int)reader["VERSION"]
                        };
                        // A row with ART 0 counts as the page's own document; its absence triggers
                        // the error handling below.
                        if (_Doc.ART == 0)
                        {
                            bLDocsFound = true;
                        }
                        result.Add(_Doc);
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                // This runs in finally, so it also runs after a read fails partway, using the rows
                // read so far, before the exception propagates. Example: three rows with ART 2, 3
                // and 5 and none with 0 lead to flagging. Zero rows, or any row with ART 0, skip
                // it.
                if (result.Count > 0 && !bLDocsFound)
                {
                    string sHEFT_S = "";
                    // The PAGE_ID value is matched against SYS_ID in SYS_DMS_PAGES, and only the
                    // first returned HEFT_ID is used.
                    using (OdbcCommand cmdsx = new OdbcCommand("select HEFT_ID from SYS_DMS_PAGES where SYS_ID = ?",odbcCon))
                    {
                        cmdsx.Parameters.AddWithValue("", PAGE_ID);
                        using (var reader = cmdsx.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                sHEFT_S = reader["HEFT_ID"].ToString();
                            }
                        }
                    }

                    // With no HEFT_ID found, the HEFT update is skipped, but the placeholder
                    // insert and the log entry still happen, and the log text then holds an empty
                    // id.
                    if (!string.IsNullOrEmpty(sHEFT_S))
                    {
                        using (OdbcCommand cmd2 = new OdbcCommand($"update SYS_DMS_HEFT set ERROR_FLAG =? where ID=?", odbcCon))
                        {
                            cmd2.Parameters.AddWithValue("", 1);
                            cmd2.Parameters.AddWithValue("", sHEFT_S);
                            int i = cmd2.ExecuteNonQuery();
                        }
                    }


                    // The marker name is FEHLERHAFT_ followed by 14 digits: day, month, four-digit
                    // year, hour, minute and second of the local time.
                    string sFehlAroID = "FEHLERHAFT_" + DateTime.Now.ToString("ddMMyyyyHHmmss");

                    using (OdbcCommand cmd3 = new OdbcCommand($"insert into SYS_DMS_DOC set ERROR_FLAG =? where ID=?",odbcCon))
                    {
                        // The INSERT text set here replaces the text passed to the constructor,
                        // and it is the statement that runs. Its fourteen markers are bound in the
                        // column order listed.
                        cmd3.CommandText = @"INSERT INTO SYS_DMS_DOC(SYS_ID,VERSION,ARO,SEG,OFFS,ART,LO_ID,DATEINAME,MD5,EXTENSION,ERSTELLT,FILESIZE,ERSTELLER,PAGE_ID) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                        // A new GUID in "N" format gives a 32-hex-digit SYS_ID without hyphens.
                        cmd3.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                        cmd3.Parameters.AddWithValue("", 1);
                        // ARO and LO_ID are copied from the first row read. SEG, OFFS and ART are
                        // 0.
                        cmd3.Parameters.AddWithValue("", result[0].ARO);
                        cmd3.Parameters.AddWithValue("", 0);
                        cmd3.Parameters.AddWithValue("", 0);
                        // Because the placeholder has ART 0 and this PAGE_ID, a later call for the
                        // same page finds it and does not flag the page again.
                        cmd3.Parameters.AddWithValue("", 0);
                        cmd3.Parameters.AddWithValue("", result[0].LO_ID);
                        cmd3.Parameters.AddWithValue("", sFehlAroID);
                        cmd3.Parameters.AddWithValue("", 0);
                        cmd3.Parameters.AddWithValue("", "");
                        // ERSTELLT receives a DateTime here, while the read methods hold it as a
                        // string.
                        cmd3.Parameters.AddWithValue("", DateTime.Now);
                        cmd3.Parameters.AddWithValue("", 0);
                        cmd3.Parameters.AddWithValue("", "SU");
                        cmd3.Parameters.AddWithValue("", PAGE_ID);
                        int i = cmd3.ExecuteNonQuery();
                    }
                    // The message names the HEFT id and the page id and is returned to the caller
                    // through logEntry, not written out here.
                    logEntry = new LogEntry("Bei der Visualisierung der Heftung mit ID: " + sHEFT_S + " wurde das Fehlen der darzustellenden Seite mit ID: " + PAGE_ID + " festgestellt!")
                    {
                        LogType = LogEntryType.ERROR,
                        Assembly = Assembly.GetExecutingAssembly(),
                        LoggingTime = DateTime.Now
                    };
                }
            }

            // Only the rows read are returned. The placeholder inserted above is not part of this
            // array.
            return result.ToArray();
        }
        
        /// <summary>
        /// Returns the first row whose SYS_ID matches, or null. Both a missing row and any
        /// exception, including a failed open, give null, so callers cannot tell them apart.
        /// </summary>
        public static SysDmsDocsInfo GetByID(string sSysID, OdbcConnection odbcCon)
        {
            // This initial instance is never returned; each path either returns null or the one
            // built from the reader.
            SysDmsDocsInfo _Doc = new SysDmsDocsInfo();

            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                OdbcCommand cmd = new OdbcCommand($"SELECT * FROM SYS_DMS_DOC WHERE SYS_ID = ?", odbcCon);
                cmd.Parameters.AddWithValue("", sSysID);
                using (var reader = cmd.ExecuteReader())
                {
                    // With no matching row the method returns null rather than an empty object.
                    if (!reader.Read())
                    {
                        return null;
                    }
                    _Doc = new SysDmsDocsInfo
                    {
                        ARO = reader["ARO"] == null ? "" : reader["ARO"].ToString(),
                        ART = reader["ART"] is DBNull ? 0 : (int)reader["ART"],
                        OFFS = reader["OFFS"] is DBNull ? 0 : (int)reader["OFFS"],
                        EXTENSION = reader["EXTENSION"] == null ? "" : reader["EXTENSION"].ToString(),
                        ERSTELLER = reader["ERSTELLER"] == null ? "" : reader["ERSTELLER"].ToString(),
                        ERSTELLT = reader["ERSTELLT"] == null ? "" : reader["ERSTELLT"].ToString(),
                        DATEINAME = reader["DATEINAME"] == null ? "" : reader["DATEINAME"].ToString(),
                        LO_ID = reader["LO_ID"] is DBNull ? 0 : (int)reader["LO_ID"],
                        FILESIZE = reader["FILESIZE"] is DBNull ? 0 : (long)reader["FILESIZE"],
                        SEG = reader["SEG"] is DBNull ? 0 : (int)reader["SEG"],
                        MD5 = reader["MD5"] == null ? "" : reader["MD5"].ToString(),
                        SYS_ID = reader["SYS_ID"] == null ? "" : reader["SYS_ID"].ToString(),
                        PAGE_ID = reader["PAGE_ID"] == null ? "" : reader["PAGE_ID"].ToString(),
                        VERSION = reader["VERSION"] is DBNull ? 0 : (int)reader["VERSION"]
                    };
                }
                return _Doc;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose SYS_ID equals _SysDocInfo.SYS_ID and returns
        /// the same instance that was passed in.
        /// </summary>
        public static SysDmsDocsInfo ModifyForCapDiag(SysDmsDocsInfo _SysDocInfo, OdbcConnection odbcCon)
        {
            SysDmsDocsInfo _Doc = _SysDocInfo;
            try
            {
                // SYS_ID appears both in SET and in WHERE with the same value, so this cannot
                // change a row's SYS_ID. With no matching row, nothing is updated and no error is
                // raised.
                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_DMS_DOC SET ARO = ?, ART = ?, OFFS = ?, EXTENSION = ?, ERSTELLER = ?, ERSTELLT = ?, DATEINAME = ?, " +
                    "LO_ID = ?, FILESIZE = ?, SEG = ?, MD5 = ?, SYS_ID = ?, PAGE_ID = ?, VERSION = ? WHERE SYS_ID = ?", odbcCon);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ARO);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ART);
                cmd.Parameters.AddWithValue("", _SysDocInfo.OFFS);
                cmd.Parameters.AddWithValue("", _SysDocInfo.EXTENSION);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ERSTELLER);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ERSTELLT);
                cmd.Parameters.AddWithValue("", _SysDocInfo.DATEINAME);
                cmd.Parameters.AddWithValue("", _SysDocInfo.LO_ID);
                cmd.Parameters.AddWithValue("", _SysDocInfo.FILESIZE);
                cmd.Parameters.AddWithValue("", _SysDocInfo.SEG);
                cmd.Parameters.AddWithValue("", _SysDocInfo.MD5);
                cmd.Parameters.AddWithValue("", _SysDocInfo.SYS_ID);
                cmd.Parameters.AddWithValue("", _SysDocInfo.PAGE_ID);
                cmd.Parameters.AddWithValue("", _SysDocInfo.VERSION);
                cmd.Parameters.AddWithValue("", _SysDocInfo.SYS_ID);
                // The affected-row count is not checked, so an update that matched nothing looks
                // the same to the caller as one that succeeded.
                int c = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                throw;
            }
            return _Doc;

        }
        /// <summary>
        /// Returns the placeholder rows inserted by GetAllByPageID, selected by the FEHLERHAFT_
        /// prefix of DATEINAME. The connection must already be open.
        /// </summary>
        public static SysDmsDocsInfo[] GetAll_ErrorOnly(OdbcConnection odbcCon)
        {
            var result = new List<SysDmsDocsInfo>();
            // In LIKE, "_" matches any single character, so the pattern also matches names where
            // another character stands in that position.
            OdbcCommand cmd = new OdbcCommand($"SELECT * FROM SYS_DMS_DOC WHERE DATEINAME LIKE 'FEHLERHAFT_%'", odbcCon);
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Unlike the other readers, the numeric columns are cast without a DBNull
                    // check, so a NULL there makes the cast throw.
                    result.Add(new SysDmsDocsInfo
                    {
                        ARO = reader["ARO"].ToString(),
                        ART = (int)reader["ART"],
                        OFFS = (int)reader["OFFS"],
                        EXTENSION = reader["EXTENSION"].ToString(),
                        ERSTELLER = reader["ERSTELLER"].ToString(),
                        ERSTELLT = reader["ERSTELLT"].ToString(),
                        DATEINAME = reader["DATEINAME"].ToString(),
                        LO_ID = (int)reader["LO_ID"],
                        FILESIZE = (long) reader["FILESIZE"],
                        SEG = (int)reader["SEG"],
                        MD5 = reader["MD5"].ToString(),
                        SYS_ID = reader["SYS_ID"].ToString(),
                        PAGE_ID = reader["PAGE_ID"].ToString(),
                        VERSION = (int)reader["VERSION"],
                    });
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Inserts one row from all fourteen fields and returns the same instance. SYS_ID is taken
        /// from the caller, not generated here.
        /// </summary>
        public static SysDmsDocsInfo Create(SysDmsDocsInfo _SysDocInfo,OdbcConnection odbcCon)
        {
            SysDmsDocsInfo _Doc = _SysDocInfo;
            try
            {
                // The column list and the parameter order below must stay aligned, since the
                // markers are bound by position.
                OdbcCommand cmd = new OdbcCommand("INSERT INTO "
                + "SYS_DMS_DOC(ARO , ART , OFFS , EXTENSION , ERSTELLER , ERSTELLT , DATEINAME , LO_ID , FILESIZE , SEG , MD5 , SYS_ID, PAGE_ID , VERSION) "
                + "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",odbcCon);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ARO);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ART);
                cmd.Parameters.AddWithValue("", _SysDocInfo.OFFS);
                cmd.Parameters.AddWithValue("", _SysDocInfo.EXTENSION);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ERSTELLER);
                cmd.Parameters.AddWithValue("", _SysDocInfo.ERSTELLT);
                cmd.Parameters.AddWithValue("", _SysDocInfo.DATEINAME);
                cmd.Parameters.AddWithValue("", _SysDocInfo.LO_ID);
                cmd.Parameters.AddWithValue("", _SysDocInfo.FILESIZE);
                cmd.Parameters.AddWithValue("", _SysDocInfo.SEG);
                cmd.Parameters.AddWithValue("", _SysDocInfo.MD5);
                cmd.Parameters.AddWithValue("", _SysDocInfo.SYS_ID);
                cmd.Parameters.AddWithValue("", _SysDocInfo.PAGE_ID);
                cmd.Parameters.AddWithValue("", _SysDocInfo.VERSION);
                int c = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                throw;
            }
            return _Doc;
        }

        /// <summary>
        /// Deletes every document of the given object's PAGE_ID, not only the row with its SYS_ID,
        /// and returns the instance passed in.
        /// </summary>
        public static SysDmsDocsInfo Delete(SysDmsDocsInfo _SysDocInfo, OdbcConnection odbcCon)
        {
            SysDmsDocsInfo _Doc = _SysDocInfo;
            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_DMS_DOC WHERE PAGE_ID=?", odbcCon);
                cmd.Parameters.AddWithValue("", _SysDocInfo.PAGE_ID);
                // The number of deleted rows is not returned. A page with no documents deletes
                // nothing and raises no error.
                int c = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                throw;
            }
            return _Doc;
        }
    }
}
