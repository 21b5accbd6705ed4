/*
 * Brings database tables up to a new layout, one method per step, for either Microsoft SQL Server
 * or MySQL. Every step is tagged with an UpdateUID identifier. Each method reads
 * l1.ConnectionContext.DbType, picks a script from the MSSQL or MYSQL constant holders (or an
 * inline statement), and sends it through l1.RunCommandUD. A return of -1 counts as failure: the
 * method logs an error with CLogger, raises a status message through l1.FireStausMessage, and
 * throws a new Exception whose text starts with the step's identifier. Where a MySQL branch runs
 * several scripts, their order matters: the first -1 stops the rest, and this code does not undo
 * scripts that already ran.
 */
using System;
using System.Data;
using L1;
using UAManagement;
using UAManagement.Logging;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater  //class object
    {
        #region DDBA6357-B5B6-48B6-B073-30A54EF15F7A
        /// <summary>
        /// Creates or alters SYS_BU_WK with one script per database type. The UpdateUID value is
        /// repeated in the error text, so a logged failure can be matched to this step.
        /// </summary>
        [UpdateUID("DDBA6357-B5B6-48B6-B073-30A54EF15F7A")]
        private void CreateAlterTable_SYS_BU_WK(CL1 l1)
        {
            // Holds the latest RunCommandUD result. The catch block compares it with -1 to decide
            // whether to report, so it starts at 0 and a failure before any call is not reported.
            int iAffected = 0;


            try
            {
                // Any DbType other than MSSQL takes the else branch, so every other database type
                // is sent the MySQL scripts.
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // Only -1 is treated as failure. Every other return value, 0 included, counts
                    // as success and the method ends normally.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_CERATEALTER_SYS_BU_WK, "Create Table SYS_BU_WK", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The result of the script described as Backup SYS_BU_WK is stored but never
                    // compared with -1. A -1 here does not stop the create script on the next
                    // line.
                    iAffected = l1.RunCommandUD(MYSQL.MYSQL_BACKUP_SYS_BU_WK, "Backup SYS_BU_WK", _sCategory, 600);
                    // This assignment overwrites the backup result, so only the create script's
                    // result decides whether the MySQL branch fails.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_CERATEALTER_SYS_BU_WK, "Create Table SYS_BU_WK", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // Only a -1 result is reported and rethrown. If RunCommandUD throws instead of
                // returning -1, iAffected still holds 0 or an earlier result. The exception then
                // ends here and the method returns normally.
                if (iAffected == -1)
                {
                    // ex.Message is the default text of the parameterless Exception thrown above,
                    // and it follows the identifier after a line break.
                    string sMsg = "Fehler beim Updatevorgang:  DDBA6357-B5B6-48B6-B073-30A54EF15F7A\n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    // The new exception carries only the combined text; the caught exception is
                    // not attached as an inner exception.
                    throw new Exception(sMsg);
                }
            }
        }
        #endregion


        #region 5A9571F1-B6D5-4649-8603-932D1F422E97 - DEFAULT für ENABLE_WFNOTES setzen

        /// <summary>
        /// INT(11) NOT NULL DEFAULT '0'
        /// </summary>
        [UpdateUID("5A9571F1-B6D5-4649-8603-932D1F422E97")]
        private void AlterTable_LIEFERANTEN_SetDefault_ENABLE_WFNOTES(CL1 l1)
        {
            // Sets a default of 0 on LIEFERANTEN.ENABLE_WFNOTES. The two statements are written
            // inline here instead of being taken from the MSSQL or MYSQL constant holders.
            int iAffected = 0;


            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // On SQL Server this adds a default constraint for the existing column and
                    // leaves its type and nullability unchanged.
                    if ((iAffected = l1.RunCommandUD("ALTER TABLE LIEFERANTEN ADD DEFAULT 0 FOR ENABLE_WFNOTES", "Alter Table LIEFERANTEN set DEFAULT ENABLE_WFNOTES", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The T-SQL ADD DEFAULT FOR form is not MySQL syntax, so CHANGE COLUMN
                    // restates the column under the same name as INT(11) NOT NULL DEFAULT 0. This
                    // redefines type and nullability along with the default. The \t is only
                    // whitespace between the table name and CHANGE.
                    if ((iAffected = l1.RunCommandUD("ALTER TABLE LIEFERANTEN\tCHANGE COLUMN ENABLE_WFNOTES ENABLE_WFNOTES INT(11) NOT NULL DEFAULT 0;", "Alter Table LIEFERANTEN set DEFAULT ENABLE_WFNOTES", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // As in the other steps, an exception thrown by RunCommandUD itself leaves
                // iAffected at 0 and is not reported or rethrown.
                if (iAffected == -1)
                {
                    // The text has the same shape as the SYS_BU_WK step: identifier, line break,
                    // then the default exception message.
                    string sMsg = "Fehler beim Updatevorgang:  5A9571F1-B6D5-4649-8603-932D1F422E97\n" + ex.Message;
                    
                    // In this step the status message goes out before the log entry, and its
                    // category has the method name appended, so the listener's category names the
                    // failing step.
                    l1.FireStausMessage(sMsg, _sCategory + " AlterTable_LIEFERANTEN_SetDefault_ENABLE_WFNOTES", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);


                    // Both notifications have already gone out by the time this throws, so the
                    // caller receives a failure that is already logged.
                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region F27331B8-C2B2-45C5-BE03-0FDFF95E7ACB - CreateTable_SYS_CSV2ORDER_PROFILES
        /// <summary>
        /// CreateTable_SYS_CSV2ORDER_PROFILES
        /// </summary>
        [UpdateUID("F27331B8-C2B2-45C5-BE03-0FDFF95E7ACB")]
        private void CreateTable_SYS_CSV2ORDER_PROFILES(CL1 l1)
        {
            // Creates SYS_CSV2ORDER_PROFILES. The two branches differ only in which script
            // constant they pass, and both use the same description text.
            int iAffected = 0;


            try
            {
                // The same DbType test as in the other steps chooses between the SQL Server and
                // MySQL script.
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_Create_Table_SYS_CSV2ORDER_PROFILES, "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_Create_Table_SYS_CSV2ORDER_PROFILES, "Create Table SYS_CSV2ORDER_PROFILES", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // A -1 from either branch arrives here through the bare throw. iAffected stays -1,
                // because the throw happens after the assignment inside the condition.
                if (iAffected == -1)
                {
                    // No separator stands between the description and ex.Message, so the default
                    // exception text directly follows the word PROFILES.
                    string sMsg = "Fehler beim Updatevorgang: F27331B8-C2B2-45C5-BE03-0FDFF95E7ACB - Create Table SYS_CSV2ORDER_PROFILES" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    // The rethrown message contains the identifier, so the log entry, the status
                    // message and the exception text all match.
                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 5F878FD3-8CA6-435D-BCBE-BC0ED12026D1 - CreateTable_SYS_CSV2ORDER_PROFILEIDX
        /// <summary>
        /// CreateTable_SYS_CSV2ORDER_PROFILEIDX
        /// </summary>
        [UpdateUID("5F878FD3-8CA6-435D-BCBE-BC0ED12026D1")]
        private void CreateTable_SYS_CSV2ORDER_PROFILEIDX(CL1 l1)
        {
            // The method name says PROFILEIDX, while both branches run the SYS_CSV2ORDER_FIELDIDX
            // script constants and every message names SYS_CSV2ORDER_FIELDIDX.
            int iAffected = 0;


            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // The description passed here is also the text that RunCommandUD receives for
                    // this call, and it names FIELDIDX.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_Create_Table_SYS_CSV2ORDER_FIELDIDX, "Create Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_Create_Table_SYS_CSV2ORDER_FIELDIDX, "Create Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // As in the PROFILES step, ex.Message is appended to the table description
                    // with no space or line break.
                    string sMsg = "Fehler beim Updatevorgang: 5F878FD3-8CA6-435D-BCBE-BC0ED12026D1 - Create Table SYS_CSV2ORDER_FIELDIDX" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion



        #region 69901271-F40E-49BD-A1FA-2444EDCF16B5 - Alter Table SYS_MAND_KASSE, Felder BigKredi anhängen
        /// <summary>
        /// Features: Alter Table SYS_MAND_KASSE, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("69901271-F40E-49BD-A1FA-2444EDCF16B5")]
        private void Alter_Table_SYS_MAND_KASSE_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_MAND_KASSE. A single script runs on each database type, so
            // one RunCommandUD result decides the outcome.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // The SQL Server script constant and the MySQL one below are separate, so a
                    // column change must be made in both holders to keep the databases alike.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYS_MAND_KASSE_Alter_BigKredi, "Alter Table SYS_MAND_KASSE", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_MAND_KASSE_Alter_BigKredi, "Alter Table SYS_MAND_KASSE", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // Reached for a -1 from either branch. Any other exception leaves iAffected at 0
                // and passes without a message.
                if (iAffected == -1)
                {
                    // The text ends with the table name followed directly by the default exception
                    // message.
                    string sMsg = "Fehler beim Updatevorgang: 69901271-F40E-49BD-A1FA-2444EDCF16B5 - Alter Table SYS_MAND_KASSE" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 50CA9D2D-7F54-4A41-A65E-59EBCF89AC08 - Alter Table KONTEN, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table KONTEN, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("50CA9D2D-7F54-4A41-A65E-59EBCF89AC08")]
        private void Alter_Table_KONTEN_BigKredi(CL1 l1)
        {
            // Appends columns to KONTEN, with one script on each database type.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // The description Alter Table KONTEN is given to RunCommandUD and repeated in
                    // the error text below, so both refer to the same table.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_KONTEN_Alter_BigKredi, "Alter Table KONTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_KONTEN_Alter_BigKredi, "Alter Table KONTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The identifier here matches the UpdateUID attribute above. Copying this
                    // method for a new step means changing both places.
                    string sMsg = "Fehler beim Updatevorgang: 50CA9D2D-7F54-4A41-A65E-59EBCF89AC08 - Alter Table KONTEN" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 9BA5B1F7-A52F-4834-BC22-826663D771F6 - Alter Table WF_SPLITS, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table WF_SPLITS, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("9BA5B1F7-A52F-4834-BC22-826663D771F6")]
        private void Alter_Table_WF_SPLITS_BigKredi(CL1 l1)
        {
            // Appends columns to WF_SPLITS. The script constants are spelled WFSPLITS without the
            // underscore, while the descriptions and messages use the table name WF_SPLITS.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // A single SQL Server script covers the whole change for this table.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_WFSPLITS_Alter_BigKredi, "Alter Table WF_SPLITS", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_WFSPLITS_Alter_BigKredi, "Alter Table WF_SPLITS", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // Logging comes before the status message here, the reverse of the LIEFERANTEN
                    // default step.
                    string sMsg = "Fehler beim Updatevorgang: 9BA5B1F7-A52F-4834-BC22-826663D771F6 - Alter Table WF_SPLITS" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 3C1713B4-DFAA-43E5-A118-94F0910E0447 - Alter Table SYS_ZUGFERD_SETTINGS, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_ZUGFERD_SETTINGS, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("3C1713B4-DFAA-43E5-A118-94F0910E0447")]
        private void Alter_Table_SYS_ZUGFERD_SETTINGS_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_ZUGFERD_SETTINGS. The constant names drop the underscores
            // (SYSZUGFERDSETTINGS), so search for that spelling to find the scripts.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // One script per database type; success is any return other than -1.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSZUGFERDSETTINGS_Alter_BigKredi, "Alter Table SYS_ZUGFERD_SETTINGS", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSZUGFERDSETTINGS_Alter_BigKredi, "Alter Table SYS_ZUGFERD_SETTINGS", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The failure text combines the identifier, the table description and the
                    // default exception message.
                    string sMsg = "Fehler beim Updatevorgang: 3C1713B4-DFAA-43E5-A118-94F0910E0447 - Alter Table SYS_ZUGFERD_SETTINGS" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 1AB61787-FACC-49E8-9FF3-1E02B6B78582 - Alter Table SYS_ZUGFERD_FIELD_SETTINGS, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_ZUGFERD_FIELD_SETTINGS, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("1AB61787-FACC-49E8-9FF3-1E02B6B78582")]
        private void Alter_Table_SYS_ZUGFERD_FIELD_SETTINGS_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_ZUGFERD_FIELD_SETTINGS. It has its own UpdateUID apart from
            // the SYS_ZUGFERD_SETTINGS step, so each of the two tables is changed and reported
            // separately.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // The constants again drop the underscores: SYSZUGFERDFIELDSETTINGS.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSZUGFERDFIELDSETTINGS_Alter_BigKredi, "Alter Table SYS_ZUGFERD_FIELD_SETTINGS", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSZUGFERDFIELDSETTINGS_Alter_BigKredi, "Alter Table SYS_ZUGFERD_FIELD_SETTINGS", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The text names the table, so a failure can be told apart from the
                    // SYS_ZUGFERD_SETTINGS step even though the surrounding code is the same.
                    string sMsg = "Fehler beim Updatevorgang: 1AB61787-FACC-49E8-9FF3-1E02B6B78582 - Alter Table SYS_ZUGFERD_FIELD_SETTINGS" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 2CC3A2F1-44A6-43D7-BC4D-8DB0DD080AF8 - Alter Table SYS_UKNR, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_UKNR, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("2CC3A2F1-44A6-43D7-BC4D-8DB0DD080AF8")]
        private void Alter_Table_SYS_UKNR_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_UKNR. SQL Server needs one script, while MySQL runs two in
            // sequence.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // The SQL Server script on its own covers what the two MySQL scripts do
                    // between them.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSUKNR_Alter_BigKredi, "Alter Table SYS_UKNR", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The first MySQL script must succeed before the SKNR script runs. If it
                    // returns -1, the throw skips the second script entirely.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSUKNR_Alter_BigKredi, "Alter Table SYS_UKNR", _sCategory, 600)) == -1)
                        throw new Exception();

                    // iAffected now holds this second result. If it is -1, the change from the
                    // first script stays in place, and calling the method again would run the
                    // first script again as well.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSUKNR_SKNR_Alter_BigKredi, "Alter Table SYS_UKNR", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // With two MySQL calls, iAffected equals -1 only for the call that failed. An
                // exception thrown by the second call leaves the first call's result in place, so
                // it is not reported.
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: 2CC3A2F1-44A6-43D7-BC4D-8DB0DD080AF8 - Alter Table SYS_UKNR" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region B2C96BE0-1DB6-4A5D-A3B3-90FF94177B29 - Alter Table SYS_BU_SPLIT_ARC, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_BU_SPLIT_ARC, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("B2C96BE0-1DB6-4A5D-A3B3-90FF94177B29")]
        private void Alter_Table_SYS_BU_SPLIT_ARC_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_BU_SPLIT_ARC, with one SQL Server script or two MySQL
            // scripts.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSBUSPLITARC_Alter_BigKredi, "Alter Table SYS_BU_SPLIT_ARC", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The general MySQL script runs before the GKONTO script, and a -1 from it
                    // stops the GKONTO script.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSBUSPLITARC_Alter_BigKredi, "Alter Table SYS_BU_SPLIT_ARC", _sCategory, 600)) == -1)
                        throw new Exception();

                    // Both MySQL calls use the same description, so a status message or log entry
                    // from RunCommandUD does not show which of the two was running.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSBUSPLITARC_GKONTO_Alter_BigKredi, "Alter Table SYS_BU_SPLIT_ARC", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: B2C96BE0-1DB6-4A5D-A3B3-90FF94177B29 - Alter Table SYS_BU_SPLIT_ARC" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region FD787B8F-31D9-4A33-8D44-0ABA0254F72F - Alter Table SYS_ZV, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_ZV, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("FD787B8F-31D9-4A33-8D44-0ABA0254F72F")]
        private void Alter_Table_SYS_ZV_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_ZV with one script per database type. The archive table
            // SYS_ZV_ARC is handled by its own step below.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // Only the constant holder differs between the branches; the description and
                    // category are the same.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYS_ZV_Alter_BigKredi, "Alter Table SYS_ZV", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_ZV_Alter_BigKredi, "Alter Table SYS_ZV", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The text names SYS_ZV, so this failure can be told apart from the SYS_ZV_ARC
                    // step.
                    string sMsg = "Fehler beim Updatevorgang: FD787B8F-31D9-4A33-8D44-0ABA0254F72F - Alter Table SYS_ZV" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 121EFAD9-7239-4F6E-B060-145E2C163689 - Alter Table SYS_ZV_ARC, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_ZV_ARC, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("121EFAD9-7239-4F6E-B060-145E2C163689")]
        private void Alter_Table_SYS_ZV_ARC_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_ZV_ARC with one script per database type. It is reported
            // under its own identifier, apart from SYS_ZV.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // A -1 here jumps straight to the catch, where the identifier below is used.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYS_ZV_ARC_Alter_BigKredi, "Alter Table SYS_ZV_ARC", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_ZV_ARC_Alter_BigKredi, "Alter Table SYS_ZV_ARC", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The identifier must match the UpdateUID attribute of this method for the
                    // error text to point to the right step.
                    string sMsg = "Fehler beim Updatevorgang: 121EFAD9-7239-4F6E-B060-145E2C163689 - Alter Table SYS_ZV_ARC" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region F70B253B-C34F-48B4-A4FA-F46A2B51CBAF - Alter Table SYS_BU_SPLIT, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_BU_SPLIT, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("F70B253B-C34F-48B4-A4FA-F46A2B51CBAF")]
        private void Alter_Table_SYS_BU_SPLIT_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_BU_SPLIT, with one SQL Server script or two MySQL scripts,
            // matching the SYS_BU_SPLIT_ARC step.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYS_BU_SPLIT_Alter_BigKredi, "Alter Table SYS_BU_SPLIT", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The general script runs first. A -1 here throws before the GKONTO script is
                    // reached.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_BU_SPLIT_Alter_BigKredi, "Alter Table SYS_BU_SPLIT", _sCategory, 600)) == -1)
                        throw new Exception();

                    // If this GKONTO script returns -1, the first script's change is not rolled
                    // back by this method.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_BU_SPLIT_GKONTO_Alter_BigKredi, "Alter Table SYS_BU_SPLIT", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: F70B253B-C34F-48B4-A4FA-F46A2B51CBAF - Alter Table SYS_BU_SPLIT" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 497FCE5D-EA7E-438D-AA17-24B1EF4787FB - Alter Table MANDANTEN, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table MANDANTEN, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("497FCE5D-EA7E-438D-AA17-24B1EF4787FB")]
        private void Alter_Table_MANDANTEN_BigKredi(CL1 l1)
        {
            // Appends columns to MANDANTEN. SQL Server uses one script; MySQL uses four, for
            // DEBIBIS, DEBIVON, KREDIBIS and KREDIVON in that order.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_MANDANTEN_Alter_BigKredi, "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // Example: if DEBIBIS returns 0 and DEBIVON returns -1, the throw fires and
                    // the catch sees -1, then logs and rethrows. KREDIBIS and KREDIVON never run,
                    // while DEBIBIS stays applied.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_MANDANTEN_DEBIBIS_Alter_BigKredi, "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                        throw new Exception();

                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_MANDANTEN_DEBIVON_Alter_BigKredi, "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                        throw new Exception();

                    // This KREDIBIS script is reached only after both DEBI scripts returned
                    // something other than -1.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_MANDANTEN_KREDIBIS_Alter_BigKredi, "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                        throw new Exception();

                    // This last result is what the catch would test if the KREDIVON call itself
                    // threw instead of returning -1. In that case the result stays from KREDIBIS
                    // and the exception goes unreported.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_MANDANTEN_KREDIVON_Alter_BigKredi, "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The text does not say which of the four MySQL scripts failed. Only the
                    // RunCommandUD calls, through their shared description, were given any detail.
                    string sMsg = "Fehler beim Updatevorgang: 497FCE5D-EA7E-438D-AA17-24B1EF4787FB - Alter Table MANDANTEN" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region CD743BF3-E2EE-40D0-8FA7-175DD1D45610 - Alter Table LIEF_KONTEN, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table LIEF_KONTEN, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("CD743BF3-E2EE-40D0-8FA7-175DD1D45610")]
        private void Alter_Table_LIEF_KONTEN_BigKredi(CL1 l1)
        {
            // Appends columns to LIEF_KONTEN with one script per database type. The MySQL constant
            // is spelled LIEFKONTEN, while the SQL Server one keeps the underscore.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // Any result other than -1 lets the method end without a message.
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_LIEF_KONTEN_Alter_BigKredi, "Alter Table LIEF_KONTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_LIEFKONTEN_Alter_BigKredi, "Alter Table LIEF_KONTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // The failure text names LIEF_KONTEN in both branches, whichever constant
                    // spelling ran.
                    string sMsg = "Fehler beim Updatevorgang: CD743BF3-E2EE-40D0-8FA7-175DD1D45610 - Alter Table LIEF_KONTEN" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 9B3A42C1-BB54-4B69-976E-E75B9FB3C199 - Alter Table LIEFERANTEN, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table LIEFERANTEN, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("9B3A42C1-BB54-4B69-976E-E75B9FB3C199")]
        private void Alter_Table_LIEFERANTEN_BigKredi(CL1 l1)
        {
            // Appends columns to LIEFERANTEN. SQL Server uses one script; MySQL runs three in a
            // fixed order: general, KONTO, then UKNR.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_LIEFERANTEN_Alter_BigKredi, "Alter Table LIEFERANTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // A -1 from the general script stops the KONTO and UKNR scripts.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_LIEFERANTEN_Alter_BigKredi, "Alter Table LIEFERANTEN", _sCategory, 600)) == -1)
                        throw new Exception();

                    // Runs only after the general script succeeded. A -1 here leaves the general
                    // change in place and skips UKNR.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_LIEFERANTEN_KONTO_Alter_BigKredi, "Alter Table LIEFERANTEN", _sCategory, 600)) == -1)
                        throw new Exception();

                    // The UKNR script is last, so its success means all three MySQL scripts
                    // returned something other than -1.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_LIEFERANTEN_UKNR_Alter_BigKredi, "Alter Table LIEFERANTEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: 9B3A42C1-BB54-4B69-976E-E75B9FB3C199 - Alter Table LIEFERANTEN" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region AA2DE704-5F85-4005-A2F8-4966902C71B9 - Alter Table SYS_MASKEN, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_MASKEN, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("AA2DE704-5F85-4005-A2F8-4966902C71B9")]
        private void Alter_Table_SYS_MASKEN_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_MASKEN. SQL Server uses one script; MySQL runs a DEBITOR
            // script and then a KREDITOR script.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYS_MASKEN_Alter_BigKredi, "Alter Table SYS_MASKEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The DEBITOR script runs first. If it returns -1, the KREDITOR script is
                    // skipped.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_MASKEN_DEBITOR_Alter_BigKredi, "Alter Table SYS_MASKEN", _sCategory, 600)) == -1)
                        throw new Exception();

                    // If this KREDITOR script returns -1, the DEBITOR change has already been made
                    // and stays.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYS_MASKEN_KREDITOR_Alter_BigKredi, "Alter Table SYS_MASKEN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: AA2DE704-5F85-4005-A2F8-4966902C71B9 - Alter Table SYS_MASKEN" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 2A06A712-9765-4A9D-BF8F-9C058509421B - Alter Table SYS_BU_MAIN, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_BU_MAIN, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("2A06A712-9765-4A9D-BF8F-9C058509421B")]
        private void Alter_Table_SYS_BU_MAIN_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_BU_MAIN. SQL Server uses one script; MySQL runs the general
            // script and then the GKONTO script, as in the SYS_BU_SPLIT steps.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSBUMAIN_Alter_BigKredi, "Alter Table SYS_BU_MAIN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // A -1 from the general script throws before the GKONTO script is reached.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSBUMAIN_Alter_BigKredi, "Alter Table SYS_BU_MAIN", _sCategory, 600)) == -1)
                        throw new Exception();

                    // The shared description means that messages from RunCommandUD do not separate
                    // this GKONTO call from the one before it.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSBUMAIN_GKONTO_Alter_BigKredi, "Alter Table SYS_BU_MAIN", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: 2A06A712-9765-4A9D-BF8F-9C058509421B - Alter Table SYS_BU_MAIN" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region 056D1E0F-6BE9-4FA4-A39D-C71D2AD2E214 - Alter Table SYS_BU_MAIN_ARC, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_BU_MAIN_ARC, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("056D1E0F-6BE9-4FA4-A39D-C71D2AD2E214")]
        private void Alter_Table_SYS_BU_MAIN_ARC_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_BU_MAIN_ARC. It follows the same two-script MySQL order as
            // SYS_BU_MAIN, under its own identifier.
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSBUMAINARC_Alter_BigKredi, "Alter Table SYS_BU_MAIN_ARC", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The general script runs first, and a -1 here stops the GKONTO script.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSBUMAINARC_Alter_BigKredi, "Alter Table SYS_BU_MAIN_ARC", _sCategory, 600)) == -1)
                        throw new Exception();

                    // A -1 here is reported, but the general change made just before it stays.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_SYSBUMAINARC_GKONTO_Alter_BigKredi, "Alter Table SYS_BU_MAIN_ARC", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    string sMsg = "Fehler beim Updatevorgang: 056D1E0F-6BE9-4FA4-A39D-C71D2AD2E214 - Alter Table SYS_BU_MAIN_ARC" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion

        #region D21C981A-B81B-48FA-9C99-79BC6703E229 - Alter Table SYS_KONTENVORSCHLAG, Felder BigKredi anhängen
        /// <summary>
        /// Alter Table SYS_KONTENVORSCHLAG, Felder BigKredi anhängen
        /// </summary>
        [UpdateUID("D21C981A-B81B-48FA-9C99-79BC6703E229")]
        private void Alter_Table_SYS_KONTENVORSCHLAG_BigKredi(CL1 l1)
        {
            // Appends columns to SYS_KONTENVORSCHLAG. The SQL Server constant keeps the SYS
            // prefix, and the MySQL constants drop it (KONTENVORSCHLAG).
            int iAffected = 0;

            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iAffected = l1.RunCommandUD(MSSQL.MSSQL_SYSKONTENVORSCHLAG_Alter_BigKredi, "Alter Table SYS_KONTENVORSCHLAG", _sCategory, 600)) == -1)
                        throw new Exception();
                }
                else
                {
                    // The general MySQL script must return something other than -1 before the UKNR
                    // script runs.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_KONTENVORSCHLAG_Alter_BigKredi, "Alter Table SYS_KONTENVORSCHLAG", _sCategory, 600)) == -1)
                        throw new Exception();

                    // iAffected now reflects the UKNR script. A -1 here is reported with the same
                    // identifier as a failure of the general script.
                    if ((iAffected = l1.RunCommandUD(MYSQL.MYSQL_KONTENVORSCHLAG_UKNR_Alter_BigKredi, "Alter Table SYS_KONTENVORSCHLAG", _sCategory, 600)) == -1)
                        throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iAffected == -1)
                {
                    // As in the other steps, the message is logged, sent as a status message and
                    // then thrown, in that order.
                    string sMsg = "Fehler beim Updatevorgang: D21C981A-B81B-48FA-9C99-79BC6703E229 - Alter Table SYS_KONTENVORSCHLAG" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    l1.FireStausMessage(sMsg, _sCategory, false);

                    throw new Exception(sMsg);
                }
            }
        }
        #endregion



    }
}
