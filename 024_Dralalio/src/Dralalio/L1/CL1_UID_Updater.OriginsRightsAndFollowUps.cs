/*
 * Database update steps, each marked with an UpdateUID attribute and taking a CL1, that create
 * tables, indexes and a view, add columns, build default groups, reset global rights and rebuild
 * per-user folder views on MSSQL or MySQL. Schema steps branch on l1.ConnectionContext.DbType and
 * send SQL through l1.RunCommandUD, treating a result of -1 as failure; data steps open their own
 * ODBC connection from UnidesConnectionString. On failure each step calls FireStausMessage with
 * the _sCategory field, writes an error log entry through CLogger and throws an Exception with a
 * fixed error text, so the caller sees a failed step as an exception.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Text;
using System.Collections.Generic;
using System.IO;

using Dralalio.Context;
using Dralalio.L1;
using L1;

using UAManagement.Logging;



namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Creates SYS_ORIGINS from a stored script, first passed through
        /// CL1.RemoveGoAndUseStatements. On MSSQL it then adds three indexes on ORIGIN_ID, CHILD_ID
        /// and PAGE_POS. On a database type other than MSSQL or MySQL nothing runs and iResult
        /// stays 0, so the step passes without error.
        /// </summary>
        [UpdateUID("A1A7BB95-92EF-448E-8662-300D7C49E2B1")]
        void Create_SYS_ORIGINS(CL1 l1)
        {
            // 0 is the neutral start; only -1 counts as failure below, so any other value returned
            // by RunCommandUD is accepted.
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
            {
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_ORIGINS), "Erstelle SYS_ORIGINS", this._sCategory, 600);
                // The indexes are only tried after the table script did not return -1, since they
                // need the table.
                if (iResult != -1)
                {
                    try
                    {
                        // Each index is built with ALLOW_PAGE_LOCKS=OFF; this is MSSQL syntax, and
                        // the MySQL branch below creates no indexes.
                        string[] indexCommands = new string[]
                        {
                            "CREATE INDEX idx_SYS_ORIGINS_SYS_ORIGIN_ID ON SYS_ORIGINS (ORIGIN_ID) WITH( ALLOW_PAGE_LOCKS=OFF)",
                            "CREATE INDEX idx_SYS_ORIGINS_SYS_CHILD_ID ON SYS_ORIGINS (CHILD_ID) WITH( ALLOW_PAGE_LOCKS=OFF)",
                            "CREATE INDEX idx_SYS_ORIGINS_SYS_PAGE_POS ON SYS_ORIGINS (PAGE_POS) WITH( ALLOW_PAGE_LOCKS=OFF)"
                        };
                        // Indexes run in array order and the first -1 breaks the loop, leaving
                        // iResult at -1 for the check below. Example: if the CHILD_ID index fails,
                        // the PAGE_POS index is never sent.
                        foreach (string strIndex in indexCommands)
                        {
                            // This call passes 1800 as its last argument, where the table script
                            // used 600.
                            iResult = l1.RunCommandUD(strIndex, "Create Index", this._sCategory, 1800);
                            if (iResult == -1)
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // An exception while building the indexes becomes the same -1 result
                        // instead of propagating, so it reaches the logged failure path below.
                        iResult = -1;
                    }
                }
            }
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_ORIGIN), "Erstelle SYS_ORIGINS", this._sCategory, 600);

            // On failure the text goes to FireStausMessage with the category suffixed by "
            // ORIGINS", then to the error log, and is finally thrown so the calling update run
            // stops at this step.
            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: A1A7BB95-92EF-438E-8662-300D7C49E2B0" + " - SYS_ORIGINS";
                l1.FireStausMessage(strError, _sCategory + " ORIGINS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }



        /// <summary>
        /// Adds the varchar(64) column ORGINAL to SYS_DMS_PAGES, using the MSSQL or MySQL form of
        /// ALTER TABLE. No check for an existing column is made before the statement is sent.
        /// </summary>
        [UpdateUID("EE357BAE-3D91-4EBF-8A58-6E43440C5351")]
        void AlterTable_SYS_DMS_PAGES(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD("alter table SYS_DMS_PAGES add ORGINAL varchar(64)", "Alter Table SYS_DMS_PAGES", _sCategory, 600);
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD("alter table SYS_DMS_PAGES add column (ORGINAL varchar(64) )", "Alter Table SYS_DMS_PAGES", _sCategory, 600);

            // A -1 from RunCommandUD leads to the status message, log entry and exception; an
            // unknown DbType leaves iResult 0 and the step passes.
            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: EE357BAE-3D91-4EBF-8A58-6E43440C5351" + " - SYS_DMS_PAGES";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }


        /// <summary>
        /// Creates an automatic group for each user whose derived group does not exist yet, then
        /// adds that user to it. Users come from BENUTZER, L1Gruppe.GetAutoGroupName derives the
        /// group name, missing groups are collected first, and then each is created with the user's
        /// RECHTE value. Errors from creation and membership are gathered and thrown together.
        /// </summary>
        [UpdateUID("2D1CBCA2-45EE-4EAF-8DE3-6A31FD20F1F5")]
        void BuilDefaultAutoGroups(CL1 l1)
        {
            int iResult = 0;
            // Holds the caught message with a leading newline, so the log entry carries the detail
            // while the status message and the thrown exception show only the fixed text.
            string strErrorLog = "";
            try
            {
                // The connection is disposed by the using block before the failure path runs
                // below.
                using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    connUnides.Open();

                    // All users are read into memory first, so the reader is closed before the
                    // same command and connection are reused for the group lookups.
                    OdbcCommand commADD = new OdbcCommand("select KUERZEL, NAME, INAKTIV, RECHTE  from BENUTZER", connUnides);
                    List<L1UserInfo> lstUserInfo = new List<L1UserInfo>();
                    using (OdbcDataReader readUser = commADD.ExecuteReader())
                    {
                        while (readUser.Read())
                        {
                            int INAKTIV = 0;
                            // INAKTIV is parsed from its string form, and a null or non-numeric
                            // value becomes 0. Example: "1" gives 1, while DBNull gives "" and so
                            // 0.
                            lstUserInfo.Add(new L1UserInfo { Kuerzel = readUser["KUERZEL"].ToString(), Beschreibung = readUser["NAME"].ToString(), Rechte = readUser["RECHTE"].ToString(), Inaktiv = Int32.TryParse(readUser["INAKTIV"].ToString(), out INAKTIV) ? INAKTIV : 0 });
                        }
                    }

                    // The command is reused with new text. ODBC binds ? markers by position, so
                    // the empty parameter name passed to AddWithValue does not matter; only the
                    // order does.
                    commADD.CommandText = "select INAKTIV from GRUPPE where NAME =?";
                    var dicGruppen = new Dictionary<string, L1UserInfo>();
                    foreach (L1UserInfo oUserInfo in lstUserInfo)
                    {
                        // Users for whom no group name is derived (null or empty) are skipped.
                        string strGrupe = L1Gruppe.GetAutoGroupName(oUserInfo.Kuerzel, oUserInfo.Beschreibung);
                        if (!string.IsNullOrEmpty(strGrupe))
                        {
                            // Clearing each round keeps exactly one value bound to the single ?
                            // marker; otherwise values from earlier users would pile up.
                            commADD.Parameters.Clear();
                            commADD.Parameters.AddWithValue("", strGrupe);
                            using (OdbcDataReader readAdd = commADD.ExecuteReader())
                            {
                                // Any returned row means the group already exists, so only names
                                // with no row are queued. Dictionary.Add throws on a duplicate
                                // key. If two users map to the same missing name, that
                                // ArgumentException lands in the catch below and the step fails.
                                if (!readAdd.Read())
                                    dicGruppen.Add(strGrupe, oUserInfo);
                            }
                        }
                    }

                    // Errors are collected rather than thrown at once, so every queued group is
                    // still attempted even after one fails.
                    System.Text.StringBuilder sbError = new StringBuilder();
                    foreach (KeyValuePair<string, L1UserInfo> pairGruppe in dicGruppen)
                    {
                        // The group is created with an empty second argument and the first user's
                        // RECHTE string.
                        L1GruppenInfo gruppeAdd = L1Gruppe.Create(pairGruppe.Key, "", pairGruppe.Value.Rechte, connUnides);
                        if (gruppeAdd.Error != null)
                            sbError.AppendLine(string.Format("L1Gruppe.Create{{ Grupename:{0} Fehler:{1}}}", pairGruppe.Key, gruppeAdd.Error.ErrorMsg));

                        // AddUser runs even when Create reported an error for the same group, and
                        // its own error is recorded as a separate line.
                        L1CManageError oError = L1Gruppe.AddUser(pairGruppe.Key, pairGruppe.Value.Kuerzel, connUnides);
                        if (oError != null)
                            sbError.AppendLine(string.Format("L1Gruppe.AddUser{{ Grupename:{0} UserKuerzel:{1} Fehler:{2}}}", pairGruppe.Key, pairGruppe.Value.Kuerzel, oError.ErrorMsg));
                    }

                    // Any collected text is raised as one exception, so it passes through the
                    // catch and every line reaches the log entry.
                    if (sbError.ToString().Length > 0)
                        throw new Exception(sbError.ToString());
                }
            }
            catch (Exception ex)
            {
                iResult = -1;
                strErrorLog = Environment.NewLine + ex.Message;
            }

            // iResult is only set to -1 in the catch, so reaching here with 0 means every lookup,
            // create and add succeeded.
            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: 2D1CBCA2-45EE-4EAF-8DE3-6A31FD20F1F5";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, string.Format("{0}{1}",strError, strErrorLog));
                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Creates SYS_KOSTENSTELLEN2 from the stored MSSQL or MySQL script, with GO and USE
        /// statements removed first. A -1 result throws.
        /// </summary>
        [UpdateUID("5B9CE002-15D9-4E35-8930-A00EDC164EA4")]
        void CreateTable_SYS_KOSTENSTELLEN2(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_KOSTENSTELLEN2), "Create Table SYS_KOSTENSTELLEN2", _sCategory, 600);
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_KOSTENSTELLEN2), "Create Table SYS_KOSTENSTELLEN2", _sCategory, 600);

            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: 5B9CE002-15D9-4E35-8930-A00EDC164EA4";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Updates default global rights for the web at fixed positions, chosen by the SBA entry in
        /// SYSPARA_. With SBA 0, positions 12, 11, 13 and 15 are set with true. Otherwise 13, 14
        /// and 15 are set true, and only if that succeeded are 11 and 12 set false.
        /// </summary>
        [UpdateUID("B748D836-7451-4B91-B808-1DCBF9A262D7")]
        void StandardRechteAktualisieren_Web(CL1 l1)
        {
            L1CManageError oError = null;
            using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                try
                {
                    connUnides.Open();
                    // Stays 0 when no SBA row exists, so a missing entry takes the same branch as
                    // SBA 0.
                    int SBA = 0;
                    OdbcCommand readParameter = new OdbcCommand("", connUnides);
                    readParameter.CommandText = "select INT_WERT from SYSPARA_ where NAME=?";
                    readParameter.Parameters.AddWithValue("", "SBA");
                    using (OdbcDataReader read = readParameter.ExecuteReader())
                    {
                        if (read.Read())
                        {
                            // The direct cast needs INT_WERT to arrive as an Int32. A DBNull or
                            // another numeric type throws InvalidCastException, which the catch
                            // turns into an error.
                            SBA = (int)read["INT_WERT"];
                        }
                    }
                    if (SBA == 0)
                    {
                        oError = L1CGlobaleRechte.UpdateDefautGlobRechteAtPosition(new int[] { 12, 11, 13, 15 }, true, connUnides);
                    }
                    else
                    {
                        oError = L1CGlobaleRechte.UpdateDefautGlobRechteAtPosition(new int[] { 13, 14, 15 }, true, connUnides);
                        // The false update depends on the first call; if that returned an error,
                        // positions 11 and 12 are left unchanged.
                        if (oError == null)
                            oError = L1CGlobaleRechte.UpdateDefautGlobRechteAtPosition(new int[] { 11, 12 }, false, connUnides);
                    }
                }
                catch (Exception ex)
                {
                    // Wrapping the exception in L1CManageError lets a thrown exception and a
                    // returned error share the single check after the using block.
                    oError = new L1CManageError(ex.Message);
                }
            }
            // The check sits outside the using block, so the connection is already disposed when
            // the error is reported and thrown.
            if (oError != null)
            {
                string strError = "Fehler beim Updatevorgang: B948D836-7451-4B91-B808-1DCBF9A262D7";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, string.Format("{0}{1}{2}", strError, Environment.NewLine, oError.ErrorMsg));
                throw new Exception(strError);
            }
        }


        /// <summary>
        /// Rebuilds the folder data for each user in BENUTZER. It drops a table named KUERZEL plus
        /// _ORDNER if it exists, then deletes and recreates that user's ORDNER view through L1User.
        /// The first failure stops the loop: users already handled keep their new state, and later
        /// ones stay as they were.
        /// </summary>
        [UpdateUID("3285F8D9-D523-4265-985C-6D1D42404ABA")]
        void ReplaceUser_ORDNER_Daten(CL1 l1)
        {
            bool bResult = true;
            using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                OdbcCommand commSelect = null;
                try
                {
                    connUnides.Open();
                    commSelect = new OdbcCommand("select KUERZEL from BENUTZER", connUnides);
                    // Kuerzel values are buffered so the reader is closed before the same command
                    // runs the DROP statements.
                    List<string> lstKuerzel = new List<string>();
                    using (OdbcDataReader readReader = commSelect.ExecuteReader())
                    {
                        while (readReader.Read())
                        {
                            lstKuerzel.Add(readReader["KUERZEL"].ToString());
                        }
                    }
                    foreach (string strKuerzel in lstKuerzel)
                    {
                        commSelect.Parameters.Clear();
                        // Example: KUERZEL "AB" gives the table name AB_ORDNER.
                        string userTable = string.Format("{0}_ORDNER", strKuerzel);
                        // MSSQL looks the name up in sysobjects as a user table (xtype 'U') and
                        // drops it through exec. Doubling ] keeps the name inside the brackets,
                        // and doubling ' keeps it inside both string literals.
                        if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                            commSelect.CommandText = string.Format("if exists (select * from sysobjects where name='{0}' and xtype='U') exec(' drop table [{1}] ')", userTable.Replace("'", "''"), userTable.Replace("]", "]]").Replace("'", "''"));
                        else
                            commSelect.CommandText = string.Format("drop table if exists `{0}`", userTable.Replace("`", "``"));
                        commSelect.ExecuteNonQuery();

                        // The old view is removed before the new one is created. A returned error
                        // is turned into an exception so it leaves the loop and reaches the catch.
                        L1CManageError oResult = L1User.DeleteUserOrdnerView(strKuerzel, connUnides, l1.ConnectionContext.DbType);
                        if (oResult != null)
                            throw new Exception(oResult.ErrorMsg);

                        oResult = L1User.CreateUserOrdnerView(strKuerzel, connUnides, l1.ConnectionContext.DbType);
                        if (oResult != null)
                            throw new Exception(oResult.ErrorMsg);
                    }
                }
                catch (Exception ex)
                {
                    bResult = false;
                    // The specific message is logged here, because the later status message and
                    // exception carry only the fixed text.
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, ex.Message);
                }
            }

            if (bResult == false)
            {
                string strError = "Fehler beim Updatevorgang: 3285F8D9-D523-4265-985C-6D1D42404ABA";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }


        /// <summary>
        /// Runs only when ConnectionContext.Fibu is cFibuNone. It sets ART to 4 on the WFDATAFIELDS
        /// rows with ARCFIELD "Währung" and NAME "WKZ". With any other Fibu value the method does
        /// nothing. If no row matches, zero rows change and the step still succeeds.
        /// </summary>
        [UpdateUID("B3F51BC1-2DD9-4C40-9A50-6FD54CC7FB64")]
        void UpdateFieldWKZ_Default_RechnungswesenTemplate(CL1 l1)
        {
            if (l1.ConnectionContext.Fibu == FIBU.cFibuNone)
            {
                bool bResult = true;
                using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    try
                    {
                        connUnides.Open();
                        OdbcCommand commSelect = new OdbcCommand("UPDATE WFDATAFIELDS SET ART = ? where ARCFIELD=? and NAME=?", connUnides);
                        // The values are added in the order ART, ARCFIELD, NAME to match the
                        // positional ? markers in the statement.
                        commSelect.Parameters.AddWithValue("", 4);
                        commSelect.Parameters.AddWithValue("", "Währung");
                        commSelect.Parameters.AddWithValue("", "WKZ");
                        commSelect.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        bResult = false;
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, ex.Message);
                    }
                }

                // Inside the Fibu check, so the failure path can only trigger when the update was
                // actually attempted.
                if (bResult == false)
                {
                    string strError = "Fehler beim Updatevorgang: B3F51BC1-2DD9-4C40-9A50-6FD54CC7FB64";
                    l1.FireStausMessage(strError, _sCategory, false);
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                    throw new Exception(strError);
                }
            }
        }

        /// <summary>
        /// Creates the view V_SYS_BU_MAIN_SUCHTAB as an inner join of SYS_SUCHTAB and
        /// SYS_BU_MAIN_ARC on UID_THIS = HEFT_ID, so only search entries with a matching
        /// SYS_BU_MAIN_ARC row appear. The same SQL text is sent for every database type, with no
        /// DbType branch.
        /// </summary>
        [UpdateUID("19E5566B-44F3-4D4D-9AA7-178ED2B20D33")]
        void Create_V_SYS_BU_MAIN_SUCHTAB(CL1 l1)
        {
            var sql = @"
CREATE VIEW V_SYS_BU_MAIN_SUCHTAB AS
SELECT     sst.UID_THIS, sst.ARO, sst.A_NAME, sst.A_DATUM, sst.A_ZEIT, 
                      sbma.WKZ, sbma.BRUTTO, sbma.NETTO, sbma.SH, 
                      sbma.BELEGFELD1, sbma.BELEGDATUM, sbma.KONTO, sbma.UST_ID, 
                      sbma.FAELLIGKEIT, sbma.SL_BU, sbma.GKONTO, sbma.BUTEXT, 
                      sbma.KOST1, sbma.KOST2, sbma.KOSTMENGE, sbma.BELEGFELD2, 
                      sbma.MWST, sbma.BELEGART, sbma.SA, sbma.BKZ, 
                      sbma.EING_DATUM, sbma.MW1, sbma.MWST_BETRAG_1, sbma.MW2, 
                      sbma.MWST_BETRAG_2, sbma.KST, sbma.KTR, sbma.ZKZ, 
                      sbma.N_T, sbma.SK_PERCENT, sbma.SK_SKONTOABZUG, sbma.SK_T, 
                      sbma.RA, sbma.BLZ, sbma.BANKKONTO, sbma.VERWENDUNGSZWECK, 
                      sbma.SK_FRIST, sbma.AUFTR_NR_
FROM         SYS_SUCHTAB sst INNER JOIN
                      SYS_BU_MAIN_ARC sbma ON sst.UID_THIS = sbma.HEFT_ID

";
            int result = l1.RunCommandUD(sql, "CREATE VIEW V_SYS_BU_MAIN_SUCHTAB", _sCategory, 600);
            if (result == -1)
            {
                string strError = "Fehler beim Updatevorgang: 19E5566B-44F3-4D4D-9AA7-178ED2B20D33";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Adds MODUL and STATE as NOT NULL int columns to SYS_WIEDERVORLAGE_ARC, in the MSSQL or
        /// MySQL form; neither statement gives a default value.
        /// </summary>
        [UpdateUID("30E96232-E7B8-4388-B4A6-FFCB978E00A7")]
        void AlterTable_SYS_WIEDERVORLAGE_ARC(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD(@"alter table SYS_WIEDERVORLAGE_ARC add 
MODUL int NOT NULL,
STATE int NOT NULL
", "Alter Table SYS_WIEDERVORLAGE_ARC", _sCategory, 600);
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD(@"alter table SYS_WIEDERVORLAGE_ARC add column (
MODUL int(11) NOT NULL,
STATE int(11) NOT NULL
)", "Alter Table SYS_WIEDERVORLAGE_ARC", _sCategory, 600);

            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: 30E96232-E7B8-4388-B4A6-FFCB978E00A7";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }


        /// <summary>
        /// Adds the same MODUL and STATE NOT NULL int columns to SYS_WIEDERVORLAGE, in MSSQL and
        /// MySQL forms.
        /// </summary>
        [UpdateUID("B767D0F7-FF1B-45FC-9250-B6E1CE563035")]
        void AlterTable_SYS_WIEDERVORLAGE2(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD(@"alter table SYS_WIEDERVORLAGE add 
MODUL int NOT NULL,
STATE int NOT NULL
", "Alter Table SYS_WIEDERVORLAGE2", _sCategory, 600);
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD(@"alter table SYS_WIEDERVORLAGE add column (
MODUL int(11) NOT NULL,
STATE int(11) NOT NULL
)", "Alter Table SYS_WIEDERVORLAGE2", _sCategory, 600);

            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: B767D0F7-FF1B-45FC-9250-B6E1CE563035";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }

        #region 5.0.3.0

        /// <summary>
        /// Ensures SYS_KI_DOMAIN exists and has a NAME column. If INFORMATION_SCHEMA.TABLES has no
        /// row for it, the full create script for the current DbType runs. Otherwise
        /// INFORMATION_SCHEMA.COLUMNS is checked, and a varchar(255) NAME defaulting to NULL is
        /// added when missing. On an up-to-date schema no DDL is sent and iResult stays 0.
        /// </summary>
        [UpdateUID("3A0433EE-FA91-4F13-B00F-46A8E46D9B44")]
        void Create_SYS_KI_DOMAIN(CL1 l1)
        {
            int iResult = 0;
            bool bExist = false;
            using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                // Open and the lookup queries sit outside any try, so their exceptions propagate
                // directly without the status message and log entry below.
                connUnides.Open();

                OdbcCommand selectCommand = new OdbcCommand("", connUnides);
                // The lookup filters only by TABLE_NAME, not by schema; Create_SYS_KI_DOMAIN_MYSQL
                // below adds TABLE_SCHEMA = DATABASE() to the same check.
                selectCommand.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'SYS_KI_DOMAIN'";
                using (OdbcDataReader reader = selectCommand.ExecuteReader())
                {
                    if (reader.Read())
                        bExist = true;
                    else
                        bExist = false;
                }

                // Only the create path is wrapped in try; an exception there becomes -1 and goes
                // through the logged failure path.
                if (bExist == false)
                {
                    try
                    {
                        if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                            iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_KI_DOMAIN_Table), "SYS_KI_DOMAIN", _sCategory, 600);
                        else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                            iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_KI_DOMAIN), "SYS_KI_DOMAIN", _sCategory, 600);
                    }
                    catch (Exception)
                    {
                        iResult = -1;
                    }
                }
                else
                {
                    bool colExist = false;

                    OdbcCommand selectColCommand = new OdbcCommand("", connUnides);
                    selectColCommand.CommandText = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = 'SYS_KI_DOMAIN' and COLUMN_NAME = 'NAME'";
                    using (OdbcDataReader reader = selectColCommand.ExecuteReader())
                    {
                        if (reader.Read())
                            colExist = true;
                        else
                            colExist = false;
                    }

                    // The ALTER runs only when the column is missing, so repeating the step after
                    // success changes nothing.
                    if (colExist == false)
                    {
                        if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                            iResult = l1.RunCommandUD(@"alter table SYS_KI_DOMAIN add NAME varchar(255) DEFAULT NULL", "Alter Table SYS_KI_DOMAIN", _sCategory, 600);
                        else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                            iResult = l1.RunCommandUD(@"alter table SYS_KI_DOMAIN add column (NAME varchar(255) DEFAULT NULL)", "Alter Table SYS_KI_DOMAIN", _sCategory, 600);
                    }
                }

                // The failure check is inside the using block, so the connection is still open
                // when the message is fired and the exception thrown.
                if (iResult == -1)
                {
                    string strError = "Fehler beim Updatevorgang: 3A0433EE-FA91-4F13-B00F-46A8E46D9B44";
                    l1.FireStausMessage(strError, _sCategory, false);
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                    throw new Exception(strError);
                }
            }
        }

        /// <summary>
        /// MySQL-only repeat of Create_SYS_KI_DOMAIN, with the table and column lookups limited to
        /// the current database through TABLE_SCHEMA = DATABASE(). On any other DbType the body is
        /// skipped. It uses the same MySQL create script and NAME column ALTER as the method above.
        /// </summary>
        [UpdateUID("EFEC2393-3911-4F0C-AB6D-4D16C4FE7B2F")]
        void Create_SYS_KI_DOMAIN_MYSQL(CL1 l1)
        {
            if (l1.ConnectionContext.DbType == DBType.cMYSQL)
            {
                int iResult = 0;
                bool bExist = false;
                using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    connUnides.Open();

                    OdbcCommand selectCommand = new OdbcCommand("", connUnides);
                    selectCommand.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() and TABLE_NAME = 'SYS_KI_DOMAIN'";
                    using (OdbcDataReader reader = selectCommand.ExecuteReader())
                    {
                        if (reader.Read())
                            bExist = true;
                        else
                            bExist = false;
                    }

                    // The create script runs only when no table of that name exists in the current
                    // database; an exception from it becomes -1.
                    if (bExist == false)
                    {
                        try
                        {
                            iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_KI_DOMAIN), "SYS_KI_DOMAIN", _sCategory, 600);
                        }
                        catch (Exception)
                        {
                            iResult = -1;
                        }
                    }
                    else
                    {
                        bool colExist = false;

                        OdbcCommand selectColCommand = new OdbcCommand("", connUnides);
                        selectColCommand.CommandText = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS where TABLE_SCHEMA = DATABASE() and TABLE_NAME = 'SYS_KI_DOMAIN' and COLUMN_NAME = 'NAME'";
                        using (OdbcDataReader reader = selectColCommand.ExecuteReader())
                        {
                            if (reader.Read())
                                colExist = true;
                            else
                                colExist = false;
                        }

                        if (colExist == false)
                        {
                            iResult = l1.RunCommandUD(@"alter table SYS_KI_DOMAIN add column (NAME varchar(255) DEFAULT NULL)", "Alter Table SYS_KI_DOMAIN", _sCategory, 600);
                        }
                    }

                    if (iResult == -1)
                    {
                        string strError = "Fehler beim Updatevorgang: EFEC2393-3911-4F0C-AB6D-4D16C4FE7B2F";
                        l1.FireStausMessage(strError, _sCategory, false);
                        UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                        throw new Exception(strError);
                    }
                }
            }
        }
        #endregion

        #region 5.0.4.1
        /// <summary>
        /// Creates the WFInvitedUserAlias table from its stored script on MSSQL only; any other
        /// database type runs nothing and leaves iResult 0, so the step passes.
        /// </summary>
        [UpdateUID("C1AA6261-14ED-44A2-917C-9D8F4238D639")]
        void Create_WFInvitedUserAlias(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(MSSQL.MSSQL_WFInvitedAlias_Table), "Erstelle WFInvitedUserAlias", this._sCategory, 600);

            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: C1AA6261-14ED-44A2-917C-9D8F4238D639";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }
        #endregion


        #region 5.0.4.2
        /// <summary>
        /// Both a returned error and a caught exception are held in one UAManagement.CManageError.
        /// Its message goes only to the log entry, while the thrown exception carries the fixed
        /// text.
        /// </summary>
        [UpdateUID("C9A94B86-6A59-4F88-9363-7D70A171E670")]
        void StandatdRechteAktualisieren(CL1 l1)
        {
            UAManagement.CManageError oError = null;
            using (OdbcConnection connUnides = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                try
                {
                    connUnides.Open();
                    // This step calls the UAManagement.FENSAREX rights API rather than the L1 one used
                    // for the web rights, and sets positions 9 and 10 to true.
                    oError = UAManagement.FENSAREX.CGlobaleRechte.UpdateDefautGlobRechteAtPosition(new int[] {9, 10}, true, connUnides);
                }
                catch (Exception ex)
                {
                    oError = new UAManagement.CManageError(ex.Message);
                }
            }

            if (oError != null)
            {
                string strError = "Fehler beim Updatevorgang: C9A94B86-6A59-4F88-9363-7D70A171E670";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, string.Format("{0}{1}{2}", strError, Environment.NewLine, oError.ErrorMsg));
                throw new Exception(strError);
            }
        }
        #endregion

        #region 5.0.5.4
        /// <summary>
        /// Creates SYS_WIEDERVORLAGE_ARC with UID as primary key, plus HEFT_ID, WV_DATUM,
        /// recipient, sender, the four number columns MANDANTNR, KANZLEI, BETRIEBNR, FIBU and
        /// DATUMSTEMPEL. The MySQL form uses int(11). BETREFF is the only nullable column.
        /// </summary>
        [UpdateUID("A2418BEB-34D0-408A-8CB3-07ABEE5A24BF")]
        void CreateTable_SYS_WIEDERVORLAGE_ARC(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD(@"create table SYS_WIEDERVORLAGE_ARC(
	UID varchar(64) NOT NULL,
	HEFT_ID varchar(64) NOT NULL,
	WV_DATUM datetime NOT NULL,
	AN_WEN varchar(64) NOT NULL,
	EMPFAENGERART int NOT NULL,
	BETREFF varchar(255) NULL,
	VON_WEM varchar(64) NOT NULL,
    MANDANTNR int NOT NULL,
    KANZLEI int NOT NULL,
    BETRIEBNR int NOT NULL,
    FIBU int NOT NULL,
    DATUMSTEMPEL datetime NOT NULL
PRIMARY KEY (UID))", "Alter Table SYS_WIEDERVORLAGE_ARC", _sCategory, 600);
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD(@"create table SYS_WIEDERVORLAGE_ARC(
	UID varchar(64) NOT NULL,
	HEFT_ID varchar(64) NOT NULL,
	WV_DATUM datetime NOT NULL,
	AN_WEN varchar(64) NOT NULL,
	EMPFAENGERART int(11) NOT NULL,
	BETREFF varchar(255) NULL,
	VON_WEM varchar(64) NOT NULL,
    MANDANTNR int(11) NOT NULL,
    KANZLEI int(11) NOT NULL,
    BETRIEBNR int(11) NOT NULL,
    FIBU int(11) NOT NULL,
    DATUMSTEMPEL datetime NOT NULL,
PRIMARY KEY (UID))", "Alter Table SYS_WIEDERVORLAGE_ARC", _sCategory, 600);

            // A -1 from either create statement leads to the status message, log entry and
            // exception with this step's fixed error text.
            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: AC1F416F-0AA5-49E9-98E9-E7CD9E616BAA";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Adds the MANDANTNR, KANZLEI, BETRIEBNR and FIBU NOT NULL int columns to
        /// SYS_WIEDERVORLAGE, the same four that the create statement above gives
        /// SYS_WIEDERVORLAGE_ARC. No default value is given.
        /// </summary>
        [UpdateUID("999F8647-798B-4007-A0EE-4A0ACD9C9025")]
        void AlterTable_SYS_WIEDERVORLAGE(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.cMSSQL)
                iResult = l1.RunCommandUD(@"alter table SYS_WIEDERVORLAGE add 
MANDANTNR int NOT NULL,
KANZLEI int NOT NULL,
BETRIEBNR int NOT NULL,
FIBU int NOT NULL", "Alter Table SYS_WIEDERVORLAGE", _sCategory, 600);
            else if (l1.ConnectionContext.DbType == DBType.cMYSQL)
                iResult = l1.RunCommandUD(@"alter table SYS_WIEDERVORLAGE add column (
MANDANTNR int(11) NOT NULL,
KANZLEI int(11) NOT NULL,
BETRIEBNR int(11) NOT NULL,
FIBU int(11) NOT NULL)", "Alter Table SYS_WIEDERVORLAGE", _sCategory, 600);

            if (iResult == -1)
            {
                string strError = "Fehler beim Updatevorgang: 999F8647-798B-4007-A0EE-4A0ACD9C9025";
                l1.FireStausMessage(strError, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.cError, strError);
                throw new Exception(strError);
            }
        }

        #endregion
    }
}
