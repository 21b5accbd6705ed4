/*
 * Each private method here applies one schema or data change to the database through
 * l1.RunCommandUD. It passes the SQL, a short description, the updater's _sCategory and a timeout
 * of 600, and is tagged with an UpdateUIDAttribute holding an identifier string. Where a result of
 * -1 is checked, the method throws into its own catch. That catch builds a message with the same
 * identifier, reports it through l1.FireStausMessage and CLogger.WriteLogEntry, then throws a new
 * exception carrying that message to the caller. The delegate matches the update methods'
 * signature, and UpdateUIDAttribute, restricted to methods, stores the identifier.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using UAManagement.Logging;
using Dralalio;


namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        
        #region private members

        /// <summary>
        /// Creates SYS_POP3_MESSAGE_LOG keyed by ID. MESSAGE_ID, TIME_STAMP, KANZLEI, FIBU and
        /// BETRIEBNR are NOT NULL, so every insert must supply them, while the mandant, sender,
        /// process and creditor columns may stay NULL.
        /// </summary>
        [UpdateUIDAttribute("16AAD8CC-3AAA-4A16-892B-88B1A1E8216A")]
        private void CreateTable_SYS_POP3_MESSAGE_LOG(CL1 l1)
        {
            try
            {
                string sCommand = "CREATE TABLE SYS_POP3_MESSAGE_LOG (ID varchar(50) NOT NULL, MESSAGE_ID varchar(255) NOT NULL, TIME_STAMP datetime NOT NULL," +
                                  "MAND_NR int NULL, MAND_NAME varchar(250) NULL, FROM_EMAIL varchar(255) NULL, PROCESS_TYPE int NULL, KANZLEI int NOT NULL," +
                                  "FIBU int NOT NULL, BETRIEBNR int NOT NULL, KREDITOR_NR bigint NULL, KREDITOR_NAME varchar(255) NULL, PRIMARY KEY(ID))";
                int res = l1.RunCommandUD(sCommand, "CREATE TABLE SYS_POP3_MESSAGE_LOG", this._sCategory, 600);
                if (res == -1)
                {
                    // This parameterless exception only moves control into the catch; its default
                    // .NET message is what ends up after the identifier in msg.
                    throw new System.Exception();
                }
            }
            catch (System.Exception ex)
            {
                // The message joins the fixed prefix, the identifier, a newline and ex.Message, so
                // an exception raised inside RunCommandUD keeps its own text in the report.
                string msg = "Fehler beim Updatevorgang: " + "16AAD8CC-3AAA-4A16-892B-88B1A1E8216A" + " \n" + ex.Message;

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                // The thrown exception carries only msg and no inner exception, so callers get the
                // identifier text rather than the original exception object.
                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// Creates SYS_POP3_POLLING keyed by ID; only RUN_AS_SERVICE is required besides the key,
        /// and the job, account, poll time and description columns are nullable.
        /// </summary>
        [UpdateUIDAttribute("1D6DAAF5-1724-4EED-93BE-7BDE4C2AAED0")]
        private void CreateTable_SYS_POP3_POLLING(CL1 l1)
        {
            try
            {
                string sCommand = "CREATE TABLE SYS_POP3_POLLING (ID varchar(50) NOT NULL, ID_JOB_DEF varchar(50) NULL, ID_POP3_ACC varchar(50) NULL," +
                                  "POLL_TIME int NULL, BESCHREIBUNG varchar(255) NULL, RUN_AS_SERVICE int NOT NULL, PRIMARY KEY(ID))";
                int res = l1.RunCommandUD(sCommand, "CREATE TABLE SYS_POP3_POLLING", this._sCategory, 600);
                if (res == -1)
                {
                    throw new System.Exception();
                }
            }
            catch (System.Exception ex)
            {
                string msg = "Fehler beim Updatevorgang: " + "1D6DAAF5-1724-4EED-93BE-7BDE4C2AAED0" + " \n" + ex.Message;

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// Sets WERT to 1 on every SYS_USER_PREF row whose SCHLUESSEL is
        /// 'ZUGFERD_NUR_HAUPTBUCHUNG', for all users at once.
        /// </summary>
        [UpdateUIDAttribute("06745648-65D1-4529-9773-F39D352F59DA")]
        private void SET_STD_VALUE_HAUPTBUCHUNG(CL1 l1)
        {
            try
            {
                int res = l1.RunCommandUD("update SYS_USER_PREF set WERT=1 where SCHLUESSEL='ZUGFERD_NUR_HAUPTBUCHUNG'", "Update Table SYS_USER_PREF", this._sCategory, 600);
                if (res == -1)
                {
                    throw new System.Exception();
                }
            }
            catch
            {
                // This catch has no exception variable, so unlike the table-creation steps the
                // message holds only the identifier and no cause.
                string msg = "Fehler beim Updatevorgang:  06745648-65D1-4529-9773-F39D352F59DA";

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        [UpdateUIDAttribute("4F4E0C86 - B153 - 4620 - BAF5 - D1CF8E83EB1F")]
        private void UPDATE_S_KTO_LEN(CL1 l1)
        {
            try
            {
                // Only FIBU=0 rows with SKTOLEN outside 4..8 are set to 4: a value of 3 or 9
                // becomes 4, while 6 stays 6. A NULL SKTOLEN fails both comparisons and is left
                // unchanged.
                int res1 = l1.RunCommandUD("update MANDANTEN set SKTOLEN=4 where (SKTOLEN < 4 or SKTOLEN > 8) and FIBU=0",
                    "Update Table S_KTO_LEN", this._sCategory, 600);
                if (res1 == -1)
                {
                    throw new System.Exception();
                }

                // Every row with FIBU other than 0 gets 9 whatever its current value. This set is
                // disjoint from the previous statement's, so the two updates do not affect each
                // other. Rows with a NULL FIBU match neither statement.
                int res2 = l1.RunCommandUD("update MANDANTEN set SKTOLEN=9 where FIBU<>0",
                    "Update Table S_KTO_LEN", this._sCategory, 600);
                if (res2 == -1)
                {
                    throw new System.Exception();
                }
            }
            catch
            {
                string msg = "Fehler beim Updatevorgang:  4F4E0C86 - B153 - 4620 - BAF5 - D1CF8E83EB1F";

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        [UpdateUIDAttribute("X6E5F604-E6B9-4AA6-XA1C-4CD256AA51DX")]
        private void AlterTable_SYS_WIEDERVORLAGE3(CL1 l1)
        {
            try
            {
                // The ALTER syntax is chosen by database type: the Oracle form is ADD INFO, and
                // every other type uses ADD COLUMN INFO.
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.Oracle)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_WIEDERVORLAGE ADD INFO text NULL", "Alter Table SYS_WIEDERVORLAGE", this._sCategory, 600) == -1)
                    {
                        return;
                    }
                }
                else
                {
                    l1.RunCommandUD("ALTER TABLE SYS_WIEDERVORLAGE ADD COLUMN INFO text NULL", "Alter Table SYS_WIEDERVORLAGE", this._sCategory, 600);
                }
            }
            catch
            {
                string msg = "Fehler beim Updatevorgang: X6E5F604-E6B9-4AA6-XA1C-4CD256AA51DX ";

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// Creates SYS_SPLIT_MARK, SYS_BU_WK and SYS_ORDER in that order. If a later CREATE fails,
        /// the tables created before it remain, because nothing here drops them.
        /// </summary>
        [UpdateUIDAttribute("338B9A55-26BB-4DC3-9574-0E010E625316")]
        private void Create_Table_BU_WK_ABGLEICH(CL1 l1)
        {
            try
            {
                // The embedded line breaks and indentation are only whitespace to the SQL parser.
                // Each table uses a varchar(64) primary key, and HIGHLIGHT_RECTS is a text column.
                string SQL = "\r\n    CREATE TABLE SYS_SPLIT_MARK(\r\n    ID_SPLIT_MARK varchar(64) PRIMARY KEY,\r\n    UID_HEFT varchar(64) NULL,\r\n    UID_SPLIT varchar(64) NULL,\r\n    UID_PAGE varchar(64) NULL,\r\n    UID_WK varchar(64) NULL,\r\n    TIME_STAMP datetime NULL,\r\n    STATE int NULL,\r\n    HIGHLIGHT_RECTS text NULL\r\n)";
                if (l1.RunCommandUD(SQL, "Create Table SYS_SPLIT_MARK", this._sCategory, 600) == -1)
                {
                    throw new System.Exception();
                }

                SQL = "\r\n    CREATE TABLE SYS_BU_WK(\r\n    ID_BU_WK varchar(64) PRIMARY KEY,\r\n    UID_HEFT varchar(64) NULL,\r\n    UID_SPLIT varchar(64) NULL,\r\n    UID_WK varchar(64) NULL,\r\n    TIME_STAMP datetime NULL,\r\n    STATE int NULL\r\n)\r\n";
                if (l1.RunCommandUD(SQL, "Create Table SYS_BU_WK", this._sCategory, 600) == -1)
                {
                    throw new System.Exception();
                }

                // SYS_ORDER requires only ID and ID_CSV2ORDER. The prices and MWST are float,
                // MENGE is int, and the remaining article, ident and orderer fields are nullable
                // varchar(255).
                SQL = "\r\n    CREATE TABLE SYS_ORDER(\r\n    ID varchar(255) PRIMARY KEY,\r\n    ID_CSV2ORDER varchar(255) NOT NULL,\r\n    EINLESE_DATUM datetime NULL,\r\n    EINLESER varchar(255) NULL,\r\n    DATEINAME varchar(255) NULL,\r\n    INT_ARTIKEL_NR varchar(255) NULL,\r\n    INT_ARTIKEL_BEZ varchar(255) NULL,\r\n    MENGE int NULL,\r\n    MENGE_ART varchar(255) NULL,\r\n    NETTO_PREIS float NULL,\r\n    BRUTTO_PREIS float NULL,\r\n    MWST float NULL,\r\n    EAN varchar(255) NULL,\r\n    PZN varchar(255) NULL,\r\n    EXT_ARTIKEL_NR varchar(255) NULL,\r\n    EXT_ARTIKEL_BEZ varchar(255) NULL,\r\n    IDENT1 varchar(255) NULL,\r\n    IDENT2 varchar(255) NULL,\r\n    IDENT3 varchar(255) NULL,\r\n    IDENT4 varchar(255) NULL,\r\n    IDENT5 varchar(255) NULL,\r\n    IDENT6 varchar(255) NULL,\r\n    IDENT7 varchar(255) NULL,\r\n    IDENT8 varchar(255) NULL,\r\n    IDENT9 varchar(255) NULL,\r\n    BESTELL_DATUM datetime NULL,\r\n    BESTELLER varchar(255) NULL,\r\n    ORIGIN text NULL\r\n)\r\n";
                if (l1.RunCommandUD(SQL, "Create Table SYS_ORDER", this._sCategory, 600) == -1)
                {
                    throw new System.Exception();
                }
            }
            catch
            {
                string msg = "Fehler beim Updatevorgang: 338B9A55-26BB-4DC3-9574-0E010E625316";

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// Applies the same INFO column addition as the SYS_WIEDERVORLAGE step, this time to
        /// SYS_WIEDERVORLAGE_ARC.
        /// </summary>
        [UpdateUIDAttribute("X6E5F60X-E6B9-4AA6-XA1C-XCD256AA51DX")]
        private void AlterTable_SYS_WIEDERVORLAGE4(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.Oracle)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_WIEDERVORLAGE_ARC ADD INFO text NULL", "Alter Table SYS_WIEDERVORLAGE_ARC", this._sCategory, 600) == -1)
                    {
                        return;
                    }
                }
                else
                {
                    l1.RunCommandUD("ALTER TABLE SYS_WIEDERVORLAGE_ARC ADD COLUMN INFO text NULL", "Alter Table SYS_WIEDERVORLAGE_ARC", this._sCategory, 600);
                }
            }
            catch
            {
                string msg = "Fehler beim Updatevorgang: X6E5F60X-E6B9-4AA6-XA1C-XCD256AA51DX ";

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        [UpdateUIDAttribute("101A51CD-BFD9-4A9C-9BF9-4E02B25B7388")]
        private void AlterTable_SYS_REGELN_KI(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.Oracle)
                {
                    // Oracle accepts both nullable int columns H and T after a single ADD.
                    if (l1.RunCommandUD("ALTER TABLE SYS_REGELN ADD  H int NULL, T int NULL", "Alter Table SYS_REGELN", this._sCategory, 600) == -1)
                    {
                        throw new System.Exception();
                    }
                }
                else
                {
                    // The non-Oracle form repeats ADD before each column: ADD H, ADD T.
                    if (l1.RunCommandUD("ALTER TABLE SYS_REGELN ADD  H int NULL, ADD T int NULL", "Alter Table SYS_REGELN", this._sCategory, 600) == -1)
                    {
                        throw new System.Exception();
                    }
                }
            }
            catch
            {
                string msg = "Fehler beim Updatevorgang: 101A51CD-BFD9-4A9C-9BF9-4E02B25B7388";

                l1.FireStausMessage(msg, this._sCategory, false);

                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, msg);

                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// Any of the update methods above fits this signature of void with a CL1 argument, so each
        /// can be held and invoked through this delegate.
        /// </summary>
        private delegate void CL1UIDUpdateFunctionDelegate(CL1 l1);
        #endregion

        private System.IO.Stream GetStreamFromRessource(string resourceName)
        {
            // The stream comes from the assembly that contains this code.
            // GetManifestResourceStream returns null when no resource has the given full manifest
            // name, and the caller must dispose any stream it gets.
            return System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
        }

        #region public members

        /// <summary>
        /// The explicit values 0, 1 and 2 keep the integer codes fixed if the members are ever
        /// reordered.
        /// </summary>
        public enum FuncHasRunResult
        {
            NOT_EXIST = 0,
            EXIST = 1,
            ERROR = 2
        }

        public enum RunUIDUpdatesResult { OK = 0, ERROR = 1 };
    
        #endregion
        
        #region public classes

        /// <summary>
        /// Holds one string key and value pair. DicKey starts as an empty string and DicValue
        /// starts as null.
        /// </summary>
        public class StringKeyValuePaarInfo
        {
            private string _dicKey = String.Empty;
            public string DicKey
            {
                set { _dicKey = value; }
                get { return _dicKey; }
            }

            private string _dicValue;
            public string DicValue
            {
                set { _dicValue = value; }
                get { return _dicValue; }
            }
        }

        #endregion
    }
    
    #region class UpdateUIDAttribute

    /// <summary>
    /// AllowMultiple keeps its default of false, so each method can carry at most one identifier.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UpdateUIDAttribute : System.Attribute
    {
        private string _sGUID = String.Empty;
        public string GUID
        {
            set { _sGUID = value; }
            get { return _sGUID; }
        }
        /// <summary>
        /// Stores the identifier string exactly as given, with no parsing or format check; the GUID
        /// setter can replace it later.
        /// </summary>
        public UpdateUIDAttribute(string sGUID)
        {
            _sGUID = sGUID;
        }
    }
    #endregion
}
