/*
 * Runs a series of database update steps, each a method marked with an UpdateUID attribute whose
 * string also appears in its error message. Most steps pass SQL to l1.RunCommandUD, pick the MSSQL
 * or the other dialect from l1.ConnectionContext.DbType, and treat a return of -1 as failure.
 * Other steps open their own ODBC connections from UnidesConnectionString and convert data row by
 * row. On failure a step logs through CLogger, often also calls l1.FireStausMessage, and throws a
 * new Exception that carries the UID. Every RunCommandUD call passes the shared _sCategory field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio;
using UAManagement;
using Dralalio.Context;
using System.Data.Odbc;
using System.Windows.Forms;
using UAManagement.Logging;

using System.Data.SqlClient;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        #region DC8D0965-471A-4B7C-B2C1-3A68F4438F29

        /// <summary>
        /// Copies each supplier's account suggestion into its personal account record. For every
        /// LIEFERANTEN row it loads the account with L1PersonenKonto.GetById, takes NR and BU from
        /// the first matching LIEF_KONTEN row and KOST_1/KOST_2 from the supplier row, then saves
        /// with L1PersonenKonto.Update. A failing row is logged and skipped. Only failures outside
        /// the loop, such as opening a connection, end the step with the UID in the message.
        /// </summary>
        [UpdateUID("DC8D0965-471A-4B7C-B2C1-3A68F4438F29")]
        void ConvertLiefernatenVorschlag(CL1 l1)
        {
            try
            {
                // Two connections are needed because conInser carries the open LIEFERANTEN reader
                // for the whole loop. Every other command (GetById, the LIEF_KONTEN lookup and
                // Update) therefore runs on conSelKonten.
                using (OdbcConnection conInser = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    using (OdbcConnection conSelKonten = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        // Both connections are opened before any command runs, and the nested
                        // using blocks dispose them in reverse order.
                        conInser.Open();
                        conSelKonten.Open();

                        OdbcCommand cmdSelLief = new OdbcCommand("select MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, SA, KOST_1, KOST_2 from LIEFERANTEN", conInser);

                        // ODBC binds the five '?' markers by position, so the AddWithValue calls
                        // below must keep the order MANDNR, KANZLEI, FIBU, BETRIEBNR, NR. SA is a
                        // key for GetById but is not part of this lookup.
                        OdbcCommand cmdSelKonto = new OdbcCommand("select NR, BU from LIEF_KONTEN where MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? and LIEFERANT=?", conSelKonten);

                        using (OdbcDataReader readerLiefernaten = cmdSelLief.ExecuteReader())
                        {
                            while (readerLiefernaten.Read())
                            {
                                // This try covers one row. Any exception in it, including an
                                // InvalidCastException when a key column is not a boxed int, is
                                // logged by the catch below, and the loop goes on with the next
                                // supplier.
                                try
                                {

                                    L1PersonenKontoInfo lp = L1PersonenKonto.GetById((int)readerLiefernaten["MANDNR"], (int)readerLiefernaten["KANZLEI"], (int)readerLiefernaten["FIBU"], (int)readerLiefernaten["BETRIEBNR"], (int)readerLiefernaten["NR"], (int)readerLiefernaten["SA"], conSelKonten, true);

                                    // A null result and a result with Error set both count as
                                    // failure. ErrorMsg is appended only when an Error object
                                    // exists.
                                    if (lp == null || lp.Error != null) throw new Exception("Fehler beim Abfragen der Personenkontodaten." + (lp != null && lp.Error != null ? lp.Error.ErrorMsg : ""));

                                    // The command object is reused for every row, so its
                                    // parameters are cleared here. Without this the list would
                                    // grow by five values per supplier.
                                    cmdSelKonto.Parameters.Clear();
                                    cmdSelKonto.Parameters.AddWithValue("", lp.MANDNR);
                                    cmdSelKonto.Parameters.AddWithValue("", lp.KANZLEI);
                                    cmdSelKonto.Parameters.AddWithValue("", lp.FIBU);
                                    cmdSelKonto.Parameters.AddWithValue("", lp.BETRIEBNR);
                                    cmdSelKonto.Parameters.AddWithValue("", lp.NR);

                                    using (OdbcDataReader redaerKonten = cmdSelKonto.ExecuteReader())
                                    {
                                        // Only the first LIEF_KONTEN row is used. If none exists,
                                        // the suggestion stays as loaded, but the account is still
                                        // written back by Update below.
                                        if (redaerKonten.Read())
                                        {
                                            

                                            // A missing suggestion object is created here, so the
                                            // assignments below always have a target.
                                            if (lp.KontenVorschlag == null) lp.KontenVorschlag = new L1Sys_Konten_VorschlagInfo();

                                            // An empty UID gets a new one. Guid format "N" gives
                                            // 32 hex digits without hyphens, and ToUpper makes
                                            // them upper-case.
                                            if (string.IsNullOrEmpty(lp.KontenVorschlag.UID)) lp.KontenVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();

                                            lp.KontenVorschlag.KONTO = (int)redaerKonten["NR"];
                                            object oBU = redaerKonten["BU"];
                                            // BU is taken only when the reader returns a boxed
                                            // int. DBNull or any other type falls back to 0, so a
                                            // NULL BU column gives BU = 0.
                                            if (!(oBU is int)) oBU = 0;
                                            lp.KontenVorschlag.BU = (int)oBU;
                                            // ToString turns a DBNull in KOST_1 or KOST_2 into an
                                            // empty string rather than null.
                                            lp.KontenVorschlag.KOST1 = readerLiefernaten["KOST_1"].ToString();
                                            lp.KontenVorschlag.KOST2 = readerLiefernaten["KOST_2"].ToString();
                                           
                                        }
                                    }

                                    // The using block has already closed the LIEF_KONTEN reader,
                                    // which frees conSelKonten for this write. A false Result ends
                                    // only this row.
                                    L1BoolResult lbrUpdatePersonenkonto = L1PersonenKonto.Update(lp, conSelKonten);
                                    if (!lbrUpdatePersonenkonto.Result) throw new Exception("Fehler beim Aktualisieren der Kontenvorschlagsdaten." + (lbrUpdatePersonenkonto != null && lbrUpdatePersonenkonto.Error != null ? lbrUpdatePersonenkonto.Error.ErrorMsg : ""));
                                }
                                catch (Exception ex)
                                {
                                    // ex.ToString() keeps the stack trace in the log. The outer
                                    // handler logs only ex.Message.
                                    string sMessage = string.Format("Fehler beim Konvertieren der Kontierungsdaten! Fehler: '{0}' ", ex.ToString());
                                    CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer handler logs and rethrows with the UID as a plain Exception. Per-row
                // errors never reach it.
                string sMessage = "Fehler beim Updatevorgang: DC8D0965-471A-4B7C-B2C1-3A68F4438F29 \n" + ex.Message;
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion

        #region XXC31F95-1577-49A6-9171-9647797D6BXX

        /// <summary>
        /// Adds ALT_BU_KONTO to LIEFERANTEN as a non-null 64-bit integer defaulting to 0. MSSQL
        /// takes "ADD column", while the other dialect takes "ADD COLUMN".
        /// </summary>
        [UpdateUID("XXC31F95-1577-49A6-9171-9647797D6BXX")]
        void AlterTable_LIEFERANTEN_ALT_BU_KONTO(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {

                    // A -1 return becomes an empty exception only to reach the catch. That catch
                    // also takes anything RunCommandUD itself throws and replaces it with the UID
                    // message.
                    if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN ADD ALT_BU_KONTO bigint NOT NULL DEFAULT 0", "Alter Table LIEFERANTEN", _sCategory, 600) == -1) throw new Exception();
                }
                else
                {
                    // BIGINT(20) is the MySQL/MariaDB form with a display width; the MSSQL branch
                    // uses plain bigint.
                    if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN ADD COLUMN ALT_BU_KONTO BIGINT(20) NOT NULL DEFAULT 0", "Alter Table LIEFERANTEN", _sCategory, 600) == -1) throw new Exception();
                }
                
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: XXC31F95-1577-49A6-9171-9647797D6BXX";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion

        #region UID

        /// <summary>
        /// Adds ASK_USER_IF_EMPTY_VORSCHLAG to LIEFERANTEN as a non-null int with default 1, so
        /// existing rows receive 1.
        /// </summary>
        [UpdateUID("4AC31F95-1577-49A6-9171-9647797D6BAD")]
        void AlterTable_LIEFERANTEN_ADD_ASK_FLAG(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN ADD ASK_USER_IF_EMPTY_VORSCHLAG int NOT NULL DEFAULT 1", "Alter Table LIEFERANTEN", _sCategory, 600) == -1) throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE LIEFERANTEN ADD COLUMN ASK_USER_IF_EMPTY_VORSCHLAG int NOT NULL DEFAULT 1", "Alter Table WFPOOL", _sCategory, 600) == -1) throw new Exception();
                }

            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: 4AC31F95-1577-49A6-9171-9647797D6BAD";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }
        #endregion

        #region UID

        /// <summary>
        /// Creates the IDX_DATEINAME index on SYS_DOKUMENTE.DATEINAME.
        /// </summary>
        [UpdateUID("F0984313-B117-4FA6-93D9-D1CC59AFD12E")]
        void CreateIndexForSYS_DOKUMENTE(CL1 l1)
        {
            // iResult starts at 0 and keeps the last RunCommandUD return. The catch rethrows only
            // when it is -1, so an exception thrown by RunCommandUD itself ends the step without
            // error.
            int iResult = 0;
            try
            {
                string sSQL;

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {

                    // On MSSQL the sys.indexes check turns the statement into a no-op when the
                    // index already exists, so the step can run again. ALLOW_PAGE_LOCKS=OFF
                    // disables page-level locks on this index.
                    sSQL = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('SYS_DOKUMENTE') AND name = 'IDX_DATEINAME')
CREATE INDEX IDX_DATEINAME ON SYS_DOKUMENTE (DATEINAME) WITH( ALLOW_PAGE_LOCKS=OFF)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception();

                }
                else
                {
                    sSQL = "CREATE INDEX IDX_DATEINAME ON SYS_DOKUMENTE (DATEINAME)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception();

                }

            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sMessage = "Fehler beim Updatevorgang: F0984313-B117-4FA6-93D9-D1CC59AFD12E \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                    throw new Exception(sMessage);
                }
            }
        }

        #endregion

        #region UID

        /// <summary>
        /// Creates SYS_ARC_DOC_OCR with a single varchar(255) primary-key column, DOC_UID. Both
        /// dialects use the same statement.
        /// </summary>
        [UpdateUID("BE6455E8-AC96-4720-8A04-7898C5A6F6BC")]
        void Create_SYS_ARC_DOC_OCR(CL1 l1)
        {
            int iResult = 0;
            try
            {
                // string.Format gets no arguments here, so the text is used exactly as written.
                string sSQL = string.Format("CREATE TABLE SYS_ARC_DOC_OCR (DOC_UID varchar(255) NOT NULL, PRIMARY KEY (DOC_UID))");
                if ((iResult = l1.RunCommandUD(sSQL, "SYS_ARC_DOC_OCR", _sCategory, 600)) == -1) throw new Exception();
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sMessage = "Fehler beim Updatevorgang: BE6455E8-AC96-4720-8A04-7898C5A6F6BC \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                    throw new Exception(sMessage);
                }
            }
        }

        #endregion

        #region UID

        /// <summary>
        /// Clears the lock marker in SYS_MASKEN: every row whose USER_LOCKED is 'SU' gets an empty
        /// string, and other values stay as they are.
        /// </summary>
        [UpdateUID("8120159D-4A1B-43E7-BCE3-CFC00436F335")]
        void UPDATE_RULE_LOCKS(CL1 l1)
        {
            try
            {
                if (l1.RunCommandUD("update SYS_MASKEN set USER_LOCKED = '' where USER_LOCKED = 'SU'", "Regelverwaltung", _sCategory, 600) == -1) throw new Exception();
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: 8120159D-4A1B-43E7-BCE3-CFC00436F335";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion

        #region UID

        /// <summary>
        /// Adds a nullable int column AUTO_OCR with default 0 to ORDNER.
        /// </summary>
        [UpdateUID("E1E078DE-A445-4DB8-9678-4FDDB505C679")]
        void AlterTable_ORDNER_ADD_AUTO_OCR(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if (l1.RunCommandUD("ALTER TABLE ORDNER ADD AUTO_OCR int NULL DEFAULT 0", "Alter Table ORDNER", _sCategory, 600) == -1) throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE ORDNER ADD COLUMN AUTO_OCR int NULL DEFAULT 0", "Alter Table ORDNER", _sCategory, 600) == -1) throw new Exception();
                }
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: E1E078DE-A445-4DB8-9678-4FDDB505C679";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion

        #region UID

        /// <summary>
        /// Creates two indexes in order: LIEFERANTEN.VORSCHLAG_UID, then
        /// SYS_KONTEN_VORSCHLAG.KONTO. A -1 on the first throws before the second is tried, and the
        /// catch appends the named message to the UID text.
        /// </summary>
        [UpdateUID("481321A4-EA8E-4A8F-9788-E814D31E17FC")]
        void CreateIndexForLieferantenJoin(CL1 l1)
        {
            int iResult = 0;
            try
            {
                string sSQL;

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {


                    sSQL = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('LIEFERANTEN') AND name = 'idx_LIEFERANTEN_VORSCHLAG_UID')
CREATE INDEX idx_LIEFERANTEN_VORSCHLAG_UID ON LIEFERANTEN (VORSCHLAG_UID) WITH( ALLOW_PAGE_LOCKS=OFF)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_VORSCHLAG_UID)");


                    // Uses the same guarded MSSQL pattern as above, this time for the KONTO column
                    // of SYS_KONTEN_VORSCHLAG.
                    sSQL = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('SYS_KONTEN_VORSCHLAG') AND name = 'idx_SYS_KONTEN_VORSCHLAG_KONTO')
CREATE INDEX idx_SYS_KONTEN_VORSCHLAG_KONTO ON SYS_KONTEN_VORSCHLAG (KONTO) WITH( ALLOW_PAGE_LOCKS=OFF)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_KONTEN_VORSCHLAG_KONTO)");

                }
                else
                {
                    sSQL = @"CREATE INDEX idx_LIEFERANTEN_VORSCHLAG_UID ON LIEFERANTEN (VORSCHLAG_UID)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_VORSCHLAG_UID)");

                    sSQL = @"CREATE INDEX idx_SYS_KONTEN_VORSCHLAG_KONTO ON SYS_KONTEN_VORSCHLAG (KONTO)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_KONTEN_VORSCHLAG_KONTO)");
                }

            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sMessage = "Fehler beim Updatevorgang: 481321A4-EA8E-4A8F-9788-E814D31E17FC \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                    throw new Exception(sMessage);
                }
            }
        }

        #endregion

        #region UID

        /// <summary>
        /// Thins out SYS_PLZORT. Walking the rows in the order the reader returns them, it deletes
        /// every row whose ORT equals the ORT of both its neighbours, so a run of equal ORT values
        /// keeps only its first and last row.
        /// </summary>
        [UpdateUID("C41FBDA2-A8F2-4BF7-BDCE-8B020C35E9DB")]
        void KompressPLZ_V47(CL1 l1)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();

                    List<string> lDeletePLZEntries = new List<string>();
                    List<string> lDeleteORTEntries = new List<string>();

                    OdbcCommand cmdSel = new OdbcCommand("select * from SYS_PLZORT", con);
                    using (OdbcDataReader Reader = cmdSel.ExecuteReader())
                    {
                        // These hold the previous row's PLZ and ORT and the ORT of the row before
                        // that. All three start empty.
                        string sCheckPLZ = string.Empty;
                        string sCheckORT = string.Empty;
                        string sCheckShortORT = string.Empty;

                        while (Reader.Read())
                        {
                            string sPLZ = Reader["PLZ"].ToString();
                            string sORT = Reader["ORT"].ToString();

                            // Example: for rows (1,A),(2,A),(3,A),(4,A),(5,B), row 3 lists (2,A),
                            // row 4 lists (3,A), and row 5 lists nothing, leaving
                            // (1,A),(4,A),(5,B). The select has no ORDER BY, so runs follow the
                            // database's return order.
                            if (sORT == sCheckORT && sORT == sCheckShortORT)
                            {
                                lDeletePLZEntries.Add(sCheckPLZ);
                                lDeleteORTEntries.Add(sCheckORT);
                            }

                            sCheckShortORT = sCheckORT;
                            sCheckORT = sORT;
                            sCheckPLZ = sPLZ;
                        }
                    }

                    // Deleting waits until the reader is closed, because the same connection
                    // cannot run a command while the reader is open. Each delete removes the rows
                    // with that PLZ and that ORT.
                    for (int i = 0; i < lDeletePLZEntries.Count; i++)
                    {
                        // The two lists grow together, so index i pairs each PLZ with its own ORT.
                        OdbcCommand c = new OdbcCommand("delete from SYS_PLZORT where PLZ = ? and ORT = ?", con);
                        c.Parameters.AddWithValue("", lDeletePLZEntries[i]);
                        c.Parameters.AddWithValue("", lDeleteORTEntries[i]);
                        c.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // This method opens no transaction, so deletes that ran before a failure are not
                // undone.
                string sMessage = "Fehler beim Updatevorgang: C41FBDA2-A8F2-4BF7-BDCE-8B020C35E9DB \n" + ex.Message;
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion


        #region UID

        /// <summary>
        /// Builds single-column indexes on LIEFERANTEN from one template, idx_LIEFERANTEN_{column}
        /// on {column}. For example, outside MSSQL string.Format(sSQL, "IBAN") yields CREATE INDEX
        /// idx_LIEFERANTEN_IBAN ON LIEFERANTEN (IBAN).
        /// </summary>
        [UpdateUID("571CF08F-199D-47EB-9864-8ECF4F23487B")]
        void CreateIndexForLieferanten_V47(CL1 l1)
        {
            int iResult = 0;
            try
            {
                string sSQL;

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {


                    sSQL = @"IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('LIEFERANTEN') AND name = 'idx_LIEFERANTEN_{0}') CREATE INDEX idx_LIEFERANTEN_{0} ON LIEFERANTEN ({0}) WITH( ALLOW_PAGE_LOCKS=OFF)";

                }
                else
                {
                    sSQL = @"CREATE INDEX idx_LIEFERANTEN_{0} ON LIEFERANTEN ({0})";
                }

                // Because && short-circuits, the VORSCHLAG_UID index is built only on MSSQL.
                // Elsewhere RunCommandUD is not called and iResult stays 0.
                if (l1.ConnectionContext.DbType == DBType.MSSQL && (iResult = l1.RunCommandUD(string.Format(sSQL, "VORSCHLAG_UID"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_VORSCHLAG_UID)");

                // The other nine columns run on every dialect in this fixed order. The first -1
                // throws, and the indexes after it are not created.
                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "MANDNR"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_MANDNR)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "KANZLEI"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_KANZLEI)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "FIBU"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_FIBU)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "BETRIEBNR"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_BETRIEBNR)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "NR"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_NR)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "SA"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_SA)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "IBAN"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_IBAN)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "U_ST_ID"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_U_ST_ID)");

                if ((iResult = l1.RunCommandUD(string.Format(sSQL, "STEUERNR"), "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_LIEFERANTEN_STEUERNR)");



            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sMessage = "Fehler beim Updatevorgang: 571CF08F-199D-47EB-9864-8ECF4F23487B \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                    throw new Exception(sMessage);
                }
            }
        }

        #endregion


        #region UID

        /// <summary>
        /// Creates indexes on the SYS_DOKUMENTE columns SEG, MD5 and HEFT_ID in that order,
        /// stopping at the first -1.
        /// </summary>
        [UpdateUID("BE597149-BD25-4D0A-B7D1-05A279FA974A")]
        void CreateArcIndexForSYS_DOKUMENTE(CL1 l1)
        {
            int iResult = 0;
            try
            {
                string sSQL;

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    sSQL = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('SYS_DOKUMENTE') AND name = 'idx_SYS_DOKUMENTE_SEG')
CREATE INDEX idx_SYS_DOKUMENTE_SEG ON SYS_DOKUMENTE (SEG) WITH( ALLOW_PAGE_LOCKS=OFF)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_DOKUMENTE_SEG)");


                    sSQL = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('SYS_DOKUMENTE') AND name = 'idx_SYS_DOKUMENTE_MD5')
CREATE INDEX idx_SYS_DOKUMENTE_MD5 ON SYS_DOKUMENTE (MD5) WITH( ALLOW_PAGE_LOCKS=OFF)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_DOKUMENTE_MD5)");


                    sSQL = @"
IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID('SYS_DOKUMENTE') AND name = 'idx_SYS_DOKUMENTE_HEFT_ID')
CREATE INDEX idx_SYS_DOKUMENTE_HEFT_ID ON SYS_DOKUMENTE (HEFT_ID) WITH( ALLOW_PAGE_LOCKS=OFF)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_DOKUMENTE_HEFT_ID)");

                }
                else
                {
                    sSQL = @"CREATE INDEX idx_SYS_DOKUMENTE_SEG ON SYS_DOKUMENTE (SEG)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (idx_SYS_DOKUMENTE_SEG)");

                    sSQL = @"CREATE INDEX idx_SYS_DOKUMENTE_MD5 ON SYS_DOKUMENTE (MD5)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (MD5)");

                    sSQL = @"CREATE INDEX idx_SYS_DOKUMENTE_HEFT_ID ON SYS_DOKUMENTE (HEFT_ID)";

                    if ((iResult = l1.RunCommandUD(sSQL, "Create Index", _sCategory, 1800)) == -1) throw new Exception("Fehler bei der Indexerzeugung (HEFT_ID)");
                }

            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sMessage = "Fehler beim Updatevorgang: BE597149-BD25-4D0A-B7D1-05A279FA974A \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                    throw new Exception(sMessage);
                }
            }
        }

        #endregion


        #region UID

        /// <summary>
        /// Adds the nullable int column AUTO_OCR with default 0 to ORDNER. It uses the same dialect
        /// split and error handling as the other ALTER TABLE steps.
        /// </summary>
        [UpdateUID("E1E078DE-A445-4DB8-9678-4FDDB505C679")]
        void CreateBasisOrdner(CL1 l1)
        {

            try
            {

                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if (l1.RunCommandUD("ALTER TABLE ORDNER ADD AUTO_OCR int NULL DEFAULT 0", "Alter Table ORDNER", _sCategory, 600) == -1) throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE ORDNER ADD COLUMN AUTO_OCR int NULL DEFAULT 0", "Alter Table ORDNER", _sCategory, 600) == -1) throw new Exception();
                }
            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: E1E078DE-A445-4DB8-9678-4FDDB505C679";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion



        #region UID
        /// <summary>
        /// Creates base archive folders through Ordner.CreateBasisFolder on a connection opened
        /// here. Under FIBU.DATEV it creates two folders, 'Eingangsrechnungen' then
        /// 'Ausgangsrechnungen'; otherwise it creates one folder, 'Rechnungen'.
        /// </summary>
        [UpdateUID("31249082-C02A-4EB8-9ED3-6B043F5B725A")]
        void CreateBasisRegale(CL1 l1)
        {
            try
            {
                using (OdbcConnection cn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    cn.Open();

                    if (l1.ConnectionContext.Fibu == FIBU.DATEV)
                    {
                        UAManagement.Archiv.OrdnerInfo si = UAManagement.Archiv.Ordner.CreateBasisFolder("Eingangsrechnungen", l1.ConnectionContext.Fibu, l1.ConnectionContext.DbType, cn);

                        // A null result or a set Error stops the step, so under DATEV the second
                        // folder is not created when the first fails.
                        if (si == null || si.Error != null) throw new Exception("Fehler beim Anlegen der Ordnerstruktur 'Eingangsrechnungen': " + (si != null ? si.Error.ErrorMsg : ""));

                        UAManagement.Archiv.OrdnerInfo oi = UAManagement.Archiv.Ordner.CreateBasisFolder("Ausgangsrechnungen", l1.ConnectionContext.Fibu, l1.ConnectionContext.DbType, cn);

                        if (oi == null || oi.Error != null) throw new Exception("Fehler beim Anlegen der Ordnerstruktur 'Ausgangsrechnungen': " + (oi != null ? oi.Error.ErrorMsg : ""));

                    }
                    else
                    {
                        UAManagement.Archiv.OrdnerInfo oi = UAManagement.Archiv.Ordner.CreateBasisFolder("Rechnungen", l1.ConnectionContext.Fibu, l1.ConnectionContext.DbType, cn);

                        if (oi == null || oi.Error != null) throw new Exception("Fehler beim Anlegen der Ordnerstruktur 'Rechnungen': " + (oi != null ? oi.Error.ErrorMsg : ""));

                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most steps here, this handler logs and rethrows without calling
                // FireStausMessage.
                string sMessage = "Fehler beim Updatevorgang: 31249082-C02A-4EB8-9ED3-6B043F5B725EA \n" + ex.Message;
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }
        #endregion

        #region UID

        /// <summary>
        /// Fills KREDITOR and MANDANT in SYS_MASKEN from MASK_NAME, using the patterns below. Names
        /// that fit none of the patterns are skipped and keep their zeros.
        /// </summary>
        [UpdateUID("E1874AFF-DD4D-48E3-90D0-1F0D13E4F81C")]
        void UpdateSysMasken(CL1 l1)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();

                    // Rows that already have a non-zero KREDITOR, DEBITOR, MANDANT or KANZLEI are
                    // not selected, so a repeat run leaves converted rows alone.
                    OdbcCommand cmdSel = new OdbcCommand("select * from SYS_MASKEN where KREDITOR=0 and DEBITOR=0 and MANDANT=0 and KANZLEI=0", con);
                    OdbcDataReader Reader = cmdSel.ExecuteReader();

                    // Updates go through a second connection because the first one stays busy with
                    // the open reader until the loop ends.
                    OdbcConnection conUp = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                    conUp.Open();
                    OdbcCommand cmdUp = new OdbcCommand("update SYS_MASKEN set KREDITOR=? , MANDANT=? where MASK_NAME=?", conUp);

                    while (Reader.Read())
                    {
                        int iMANDNR;
                        int iSA;
                        
                        // Both values are upper-cased, so the ARO prefix test ignores case and the
                        // update matches on the upper-cased name.
                        string sMASK_NAME = Reader["MASK_NAME"].ToString().ToUpper();
                        string sARO = Reader["ARO"].ToString().ToUpper();

                        // A name that starts with its own non-empty ARO value gets MANDANT -1 and
                        // KREDITOR 0.
                        if (!string.IsNullOrEmpty(sARO) && sMASK_NAME.StartsWith(sARO))
                        {
                            iMANDNR = -1;
                            iSA = 0;
                        }
                        else
                        {
                            // Otherwise the part before the first '_' must parse as an int,
                            // leading zeros allowed, or the row is skipped.
                            string[] arData = sMASK_NAME.Split('_');
                            if (!int.TryParse(arData[0], out iMANDNR)) continue;

                            // Example: '00012345_MAND_GLB' parses to 12345, formats back to the
                            // same eight-digit text and gets KREDITOR -1. '12345_MAND_GLB' formats
                            // back to '00012345_MAND_GLB', does not match, has three parts and is
                            // skipped.
                            if (String.Format("{0}_MAND_GLB", iMANDNR.ToString("00000000")) == sMASK_NAME)
                            {
                                iSA = -1;
                            }
                            else
                            {
                                // Example: '00012345_70001' gives MANDANT 12345 and KREDITOR
                                // 70001, and '00012345_AUSGANGSRECHNUNG' gives KREDITOR 0. A
                                // non-numeric second part skips the row.
                                if (arData.Length != 2) continue;

                                string sSubKonto = arData[1];

                                if (sSubKonto.StartsWith("AUSGANGSRECHNUNG")) iSA = 0;
                                else if (!int.TryParse(sSubKonto, out iSA)) continue;
                            }
                        }


                        // The parameters follow the '?' order of cmdUp: iSA fills KREDITOR,
                        // iMANDNR fills MANDANT, and the name goes into the WHERE.
                        cmdUp.Parameters.Clear();
                        cmdUp.Parameters.AddWithValue("", iSA);
                        cmdUp.Parameters.AddWithValue("", iMANDNR);
                        cmdUp.Parameters.AddWithValue("", sMASK_NAME);
                        cmdUp.ExecuteNonQuery();
                    }

                    Reader.Close();
                    conUp.Close();
                }
            }
            catch (Exception ex)
            {
                string sMessage = "Fehler beim Updatevorgang: E1874AFF-DD4D-48E3-90D0-1F0D13E4F81C \n" + ex.Message;
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }



        #endregion


        #region UID


        /// <summary>
        /// Creates and fills SYS_ARC_FELDER from scripts in global::L1.MSSQL and global::L1.MYSQL,
        /// after CL1.RemoveGoAndUseStatements has processed them. MSSQL runs one script; MariaDB
        /// runs a create script, then a fill script.
        /// </summary>
        [UpdateUID("8ECE81FA-127C-4034-90E5-DC5E7F7DAE37")]
        void CreateAndFill_SYS_ARC_FELDER_Table(CL1 l1)
        {
            int iResult = 0;
            // There is no try block, so an exception from RunCommandUD propagates unchanged. For
            // any other DbType nothing runs and iResult stays 0, which counts as success.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_INHALTE_SYS_ARC_FELDER), "Create Table SYS_ARC_FELDER", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MariaDB)
            {
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_CREATE_SYS_ARC_FELDER), "Create Table SYS_ARC_FELDER", _sCategory, 600);
                // iResult is assigned again here, so the check below sees the fill script's return
                // value.
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_INHALTE_SYS_ARC_FELDER), "Fill Table SYS_ARC_FELDER", _sCategory, 600);
            }

            if (iResult == -1)
            {
                string sMessage = "Fehler beim Updatevorgang: 8ECE81FA-127C-4034-90E5-DC5E7F7DAE37";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }




        #endregion


        #region UID

        /// <summary>
        /// Adds a nullable text column, PARAMETER, to SYS_KI_CATEGORIES, using the same MSSQL/other
        /// ADD syntax split.
        /// </summary>
        [UpdateUID("16E5F604-E6B9-4AA6-AA1C-4CD256AA51D3")]
        void AlterTable_SYS_KI_CATEGORIES(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_KI_CATEGORIES ADD PARAMETER text NULL", "Alter Table LIEFERANTEN", _sCategory, 600) == -1) throw new Exception();
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_KI_CATEGORIES ADD COLUMN PARAMETER text NULL", "Alter Table Lieferanten", _sCategory, 600) == -1) throw new Exception();
                }

            }
            catch
            {
                string sMessage = "Fehler beim Updatevorgang: 16E5F604-E6B9-4AA6-AA1C-4CD256AA51D3 ";
                l1.FireStausMessage(sMessage, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sMessage);
                throw new Exception(sMessage);
            }
        }

        #endregion
    }
}
