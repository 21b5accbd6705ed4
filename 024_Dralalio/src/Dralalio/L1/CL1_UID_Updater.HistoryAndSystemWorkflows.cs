/*
 * Database update steps, each a private method tagged by an UpdateUID attribute whose GUID also
 * appears in its region and error text. The steps turn off AUTO_CLOSE, add tables, columns and
 * views, fill the USERINFO columns of SYS_WF_ARC_HISTORY and SYS_DMS_HISTORY from user codes,
 * rename a WFDATAFIELDS entry, and create fixed rows in ARCHIVE, REGALE, ORDNER and
 * EVENT_ART_DESCRIP. Several branch on the database type and run SQL through RunCommandUD or
 * RunCommandUADMS, reading -1 as failure. Others open their own ODBC connection from the Unides
 * connection string. Failures that a step detects are logged with its GUID and raised again as a
 * plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using UAManagement.Logging;
using Dralalio.Context;
using System.Data;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {

        #region 113F8499-A613-4AE6-ACC2-59C4DC879D9B
        /// <summary>
        /// Turns off AUTO_CLOSE on two MSSQL databases: first the one behind the UADMS connection
        /// string, then the one behind the Unides string. The database name is not passed in; each
        /// connection is opened only to read its Database property. On any other database type
        /// nothing runs, iRetVal stays 0 and the method returns without error.
        /// </summary>
        [UpdateUID("113F8499-A613-4AE6-ACC2-59C4DC879D9B")]
        private void SetUNIDES_UADMS_AUTO_CLOSE_OFF(CL1 l1)
        {
            int iRetVal = 0;

            string sDBName = string.Empty;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                using (OdbcConnection udConn = new OdbcConnection(l1.ConnectionContext.UADMSConnectionString))
                {
                    udConn.Open();
                    // Database gives the catalog the connection is attached to; the using block
                    // closes the connection again before the ALTER runs.
                    sDBName = udConn.Database;
                }
                // Closing brackets are doubled so the name stays inside the [ ] quoting; for
                // example a name a]b becomes [a]]b]. A null Database value becomes an empty string
                // before Replace is called.
                iRetVal = l1.RunCommandUD(string.Format("ALTER DATABASE [{0}] SET AUTO_CLOSE OFF", (sDBName ?? string.Empty).Replace("]", "]]")), "Set AUTO_CLOSE OFF", this._sCategory, 600);

                // A failure on the first database stops here with a message that names the GUID,
                // so the second ALTER never runs.
                if (iRetVal == -1)
                {
                    string sErrorMessage = "Fehler beim Updatevorgang:  113F8499-A613-4AE6-ACC2-59C4DC879D9B - AUTO_CLOSE OFF";
                    l1.FireStausMessage(sErrorMessage, this._sCategory + " AUTO_CLOSE OFF", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                    throw new Exception(sErrorMessage);
                }

                if (iRetVal != -1)
                {
                    // The same name lookup is repeated for the Unides connection string.
                    using (OdbcConnection udConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        udConn.Open();
                        sDBName = udConn.Database;
                    }

                    iRetVal = l1.RunCommandUD(string.Format("ALTER DATABASE [{0}] SET AUTO_CLOSE OFF", (sDBName ?? string.Empty).Replace("]", "]]")), "Set AUTO_CLOSE OFF", this._sCategory, 600);
                }
            }
            // Only a failed second ALTER reaches this throw; its message carries no GUID, unlike
            // the one above.
            if (iRetVal == -1)
            {
                string sErrorMessage = "Fehler beim Updatevorgang:  - AUTO_CLOSE OFF";
                l1.FireStausMessage(sErrorMessage, this._sCategory + " AUTO_CLOSE OFF", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 00E97334-5369-4FE5-8009-552638232BD1
        /// <summary>
        /// 00E97334-5369-4FE5-8009-552638232BD1
        /// Create SYS_MODUL_VERSIONS
        /// </summary>
        [UpdateUID("00E97334-5369-4FE5-8009-552638232BD1")]
        private void Create_SYS_MODUL_VERSIONS(CL1 l1)
        {

            int iRetVal = 0;

            // The CREATE statement comes from a separate SQL resource for each database type. For
            // a DbType that is neither MSSQL nor MYSQL nothing runs, iRetVal stays 0 and the step
            // ends without error.
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRetVal = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_MODUL_VERSIONS, "Create SYS_MODUL_VERSIONS", this._sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                iRetVal = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_MODUL_VERSIONS, "Create SYS_MODUL_VERSIONS", this._sCategory, 600);
            }

            if (iRetVal == -1)
            {
                string sErrorMessage = "Fehler beim Updatevorgang: 00E97334-5369-4FE5-8009-552638232BD1 - SYS_MODUL_VERSIONS";
                l1.FireStausMessage(sErrorMessage, this._sCategory + " SYS_MODUL_VERSIONS", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }

        }
        #endregion
        #region 99430744-3AB4-422C-8BDD-4BDE2AED2324
        /// <summary>
        /// Fills USERINFO in SYS_WF_ARC_HISTORY in two passes. A set-based UPDATE first copies
        /// FULLNAME from BEN_FULLNAME by KUERZEL, then rows still NULL are resolved one at a time
        /// from their KUERZEL. Any exception in either pass is replaced by a generic Exception
        /// carrying the GUID, so the original message is not passed on.
        /// </summary>
        [UpdateUID("99430744-3AB4-422C-8BDD-4BDE2AED2324")]
        private void Update_USERINFO_SYS_WF_ARC_HISTORY(CL1 l1)
        {
            try
            {
                // Maps row ID to KUERZEL. It is filled completely before any update runs, so the
                // reader is already closed when the per-row UPDATE commands execute on the same
                // connection.
                Dictionary<string, string> didToKuerzelMapper = new Dictionary<string, string>();
                OdbcConnection uidConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                uidConn.Open();
                // The correlated subquery sets USERINFO on every row. Where no BEN_FULLNAME row
                // matches, the subquery yields NULL, and the row is picked up by the next query.
                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_WF_ARC_HISTORY\r\n   SET SYS_WF_ARC_HISTORY.USERINFO = ( SELECT BEN_FULLNAME.FULLNAME\r\n                 FROM BEN_FULLNAME\r\n                WHERE SYS_WF_ARC_HISTORY.KUERZEL = BEN_FULLNAME.KUERZEL )\r\n;", uidConn);
                cmd.ExecuteNonQuery();
                cmd = new OdbcCommand("select ID, KUERZEL from SYS_WF_ARC_HISTORY where USERINFO is NULL", uidConn);
                using (OdbcDataReader odT = cmd.ExecuteReader())
                {
                    while (odT.Read())
                    {
                        // ID is the dictionary key, so a repeated ID makes Add throw, and the
                        // catch ends the whole step.
                        didToKuerzelMapper.Add(odT["ID"].ToString(), odT["KUERZEL"].ToString());
                    }
                }
                // Positional ? markers take parameters in the order they are added: first the new
                // USERINFO, then the ID.
                cmd.CommandText = "update SYS_WF_ARC_HISTORY set USERINFO =? where ID=?";
                foreach (KeyValuePair<string, string> item in didToKuerzelMapper)
                {
                    string userInfo = string.Empty;
                    // A KUERZEL starting with G: is treated as a group entry. With no comma, only
                    // the prefix is removed, so G:Team becomes Team.
                    if (item.Value.StartsWith("G:"))
                    {
                        if (!item.Value.Contains(","))
                        {
                            userInfo = item.Value.Replace("G:", "");
                        }
                        else
                        {
                            // Each comma-separated piece is appended with no separator:
                            // G:Team,ab,G:Ops becomes Team, then the looked-up string for ab (or
                            // ab itself), then Ops, all run together. Replace removes every G: in
                            // a piece, not just the leading one.
                            foreach (string sGroupUser in item.Value.Split(','))
                            {
                                if (sGroupUser.StartsWith("G:"))
                                {
                                    userInfo += sGroupUser.Replace("G:", "");
                                }
                                else
                                {
                                    // The looked-up user is used only when GetById returns an
                                    // object whose Error is null; otherwise the raw code is
                                    // written.
                                    UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(sGroupUser, uidConn);
                                    if (user != null
                                        && user.Error == null)
                                    {
                                        userInfo += user.CombinedUserString;
                                    }
                                    else
                                    {
                                        userInfo += sGroupUser;
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // A plain code is resolved the same way; if the lookup fails, the KUERZEL
                        // itself is written.
                        UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(item.Value, uidConn);
                        if (user != null
                            && user.Error == null)
                        {
                            userInfo = user.CombinedUserString;
                        }
                        else
                        {
                            userInfo = item.Value;
                        }
                    }
                    // Parameters are cleared on each pass because the same command object is
                    // reused for every row.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", userInfo);
                    cmd.Parameters.AddWithValue("", item.Key);
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                string sErrorMessage = "Fehler beim Updatevorgang: 99430744-3AB4-422C-8BDD-4BDE2AED2324";
                l1.FireStausMessage(sErrorMessage, _sCategory + " SYS_WF_ARC_HISTORY", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 0E41B6AD-2B2A-444F-AF80-A243538EA5E1
        /// <summary>
        /// Resolves USERINFO for every SYS_DMS_HISTORY row with the same G: group handling and user
        /// lookup as the SYS_WF_ARC_HISTORY step. There is no set-based BEN_FULLNAME pass and no
        /// NULL filter, so rows that already have USERINFO are rewritten too. Rows are keyed by
        /// GUID instead of ID.
        /// </summary>
        [UpdateUID("0E41B6AD-2B2A-444F-AF80-A243538EA5E1")]
        private void Update_USERINFO_SYS_DMS_HISTORY(CL1 l1)
        {
            try
            {
                Dictionary<string, string> didToKuerzelMapper = new Dictionary<string, string>();
                OdbcConnection uidConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                uidConn.Open();
                // The whole table is read into the dictionary before the first update runs.
                OdbcCommand cmd = new OdbcCommand("select GUID, KUERZEL from SYS_DMS_HISTORY", uidConn);
                using (OdbcDataReader odT = cmd.ExecuteReader())
                {
                    while (odT.Read())
                    {
                        // A repeated GUID makes Add throw, which the catch turns into the step's
                        // generic error.
                        didToKuerzelMapper.Add(odT["GUID"].ToString(), odT["KUERZEL"].ToString());
                    }
                }
                cmd.CommandText = "update SYS_DMS_HISTORY set USERINFO =? where GUID=?";
                foreach (KeyValuePair<string, string> item in didToKuerzelMapper)
                {
                    string userInfo = string.Empty;
                    // The branching is the same as in the other history step. G:X alone gives X, a
                    // comma list is joined piece by piece with no separator, and a plain code is
                    // looked up, falling back to the code itself.
                    if (item.Value.StartsWith("G:"))
                    {
                        if (!item.Value.Contains(","))
                        {
                            userInfo = item.Value.Replace("G:", "");
                        }
                        else
                        {
                            foreach (string sGroupUser in item.Value.Split(','))
                            {
                                if (sGroupUser.StartsWith("G:"))
                                {
                                    userInfo += sGroupUser.Replace("G:", "");
                                }
                                else
                                {
                                    UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(sGroupUser, uidConn);
                                    if (user != null
                                        && user.Error == null)
                                    {
                                        userInfo += user.CombinedUserString;
                                    }
                                    else
                                    {
                                        userInfo += sGroupUser;
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(item.Value, uidConn);
                        if (user != null
                            && user.Error == null)
                        {
                            userInfo = user.CombinedUserString;
                        }
                        else
                        {
                            userInfo = item.Value;
                        }
                    }
                    // Order matters for the positional markers: USERINFO first, GUID second.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", userInfo);
                    cmd.Parameters.AddWithValue("", item.Key);
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                string sErrorMessage = "Fehler beim Updatevorgang: 0E41B6AD-2B2A-444F-AF80-A243538EA5E1";
                l1.FireStausMessage(sErrorMessage, _sCategory + " SYS_DMS_HISTORY", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 4CDF2F57-29C2-4DED-B217-B6BF9A80FA95
        /// <summary>
        /// Adds ENTRYTYPE (not null, default 1) and USERINFO varchar(255) to SYS_DMS_HISTORY and
        /// SYS_WF_ARC_HISTORY. The four statements run in a fixed order. The first -1 return throws
        /// an empty Exception, which the catch turns into the GUID message.
        /// </summary>
        [UpdateUID("4CDF2F57-29C2-4DED-B217-B6BF9A80FA95")]
        private void AlterTable_SYS_DMS_HISTORY_SYS_WF_ARC_HISTORY(CL1 l1)
        {
            int iRetVal = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    // NOT NULL with DEFAULT 1 lets the column be added to a table that already has
                    // rows; existing rows get 1.
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_DMS_HISTORY ADD ENTRYTYPE int NOT NULL DEFAULT 1 ", "Alter Table MANDANTEN", this._sCategory, 600);
                    // The empty Exception only jumps to the catch, which builds the real message
                    // and reports it.
                    if (iRetVal == -1) { throw new Exception(); }
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_DMS_HISTORY ADD USERINFO varchar(255)", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_WF_ARC_HISTORY ADD ENTRYTYPE int NOT NULL DEFAULT 1", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_WF_ARC_HISTORY ADD USERINFO varchar(255)", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                }
                else
                {
                    // Any DbType other than MSSQL takes this branch, which uses ADD COLUMN and
                    // int(11).
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_DMS_HISTORY ADD COLUMN ENTRYTYPE int(11) NOT NULL DEFAULT 1", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_DMS_HISTORY ADD COLUMN USERINFO varchar(255)", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_WF_ARC_HISTORY ADD COLUMN ENTRYTYPE int(11) NOT NULL DEFAULT 1", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                    iRetVal = l1.RunCommandUD("ALTER TABLE SYS_WF_ARC_HISTORY ADD COLUMN USERINFO varchar(255)", "Alter Table MANDANTEN", this._sCategory, 600);
                    if (iRetVal == -1) { throw new Exception(); }
                }
            }
            catch
            {
                string sErrorMessage = "Fehler beim Updatevorgang: 4CDF2F57-29C2-4DED-B217-B6BF9A80FA95";
                l1.FireStausMessage(sErrorMessage, _sCategory + " SYS_DMS_HISTORY", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
            if (iRetVal == -1)
            {
                string sErrorMessage = "Fehler beim Updatevorgang: 4CDF2F57-29C2-4DED-B217-B6BF9A80FA95 ";
                l1.FireStausMessage(sErrorMessage, _sCategory + " SYS_DMS_HISTORY", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 20B1C0C5-F8C9-4CA8-AA20-F927F30660FE
        /// <summary>
        /// On MYSQL only, creates SYS_ARC_DOC_DELETED if it is missing and then rebuilds
        /// V_SYS_ARC_DOC_WITHOUT_DELETED; on other types nothing runs. The view lists the
        /// SYS_SUCHTAB UID_THIS values that have no row in SYS_ARC_DOC_DELETED, so a row inserted
        /// there hides that document from the view.
        /// </summary>
        [UpdateUID("20B1C0C5-F8C9-4CA8-AA20-F927F30660FE")]
        private void UpdateV_SYS_ARC_DOC_WITHOUT_DELETED_View(CL1 l1)
        {
            int iRetVal = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MYSQL)
                {
                    // IF NOT EXISTS leaves an existing table as it is, so a rerun does not fail on
                    // this statement. The table is created before the view because the view joins
                    // it.
                    if ((iRetVal = l1.RunCommandUD(@"
CREATE TABLE IF NOT EXISTS SYS_ARC_DOC_DELETED(
UID_THIS VARCHAR(64) NOT NULL,
SYS_DT TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
BEN_KUERZEL varchar(12) NULL,
PRIMARY KEY (UID_THIS)," + "\t" +
	@"KEY IDX_SYS_ARC_DOC_DELETED (UID_THIS))
", "Create Table SYS_ARC_DOC_DELETED", this._sCategory, 600)) == -1) { throw new Exception(); }
                    // The left join keeps every SYS_SUCHTAB row, and the IS NULL filter drops the
                    // rows that matched. For example, with documents A and B and a deleted entry
                    // for B, the view returns only A, under the column name UID_THIS_VSADWD.
                    // CREATE OR REPLACE overwrites any earlier definition.
                    if ((iRetVal = l1.RunCommandUD(@"
create or replace view V_SYS_ARC_DOC_WITHOUT_DELETED as select a.UID_THIS as UID_THIS_VSADWD from SYS_SUCHTAB a left join SYS_ARC_DOC_DELETED b on (b.UID_THIS = a.UID_THIS)
where b.UID_THIS is NULL", "Create Table SYS_ARC_DOC_DELETED", this._sCategory, 600)) == -1) { throw new Exception(); }
                }
            }
            catch(Exception ex)
            {
                // A throw happens here only after a -1 return. An exception raised by RunCommandUD
                // itself leaves iRetVal at 0 or at the first call's result, so the method returns
                // normally. This step logs but does not call FireStausMessage.
                if (iRetVal == -1)
                {
                    string sErrorMessage = "Fehler beim Updatevorgang: 20B1C0C5-F8C9-4CA8-AA20-F927F30660FE UpdateV_SYS_ARC_DOC_WITHOUT_DELETED_View\n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                    throw new Exception(sErrorMessage);
                }
            }
        }
        #endregion
        #region BAADC01D-E615-4D85-88A5-7C34CF6A5554
        /// <summary>
        /// Creates Archive-Structure for WorkflowDataFields under SYSTEM
        /// </summary>
        [UpdateUID("BAADC01D-E615-4D85-88A5-7C34CF6A5554")]
        private void Create_SystemWorkflowsDataFields(CL1 l1)
        {
            // Builds the three-level path SYSTEM, then SYSTEM:WORKFLOWS, then
            // SYSTEM:WORKFLOWS:DATENFELDER in ARCHIVE, REGALE and ORDNER, top down. Each level is
            // inserted only when its key is not yet present, so a rerun changes nothing that
            // already exists.
            try
            {
                using (OdbcConnection uidConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    uidConn.Open();
                    // The archive name is a fixed literal, so formatting it into the SQL needs no
                    // escaping; the later lookups bind a ? parameter instead.
                    OdbcCommand cmd = new OdbcCommand(string.Format("select BESCHR, PATH from ARCHIVE where ANAME = '{0}'", "SYSTEM"), uidConn);
                    using (OdbcDataReader odT = cmd.ExecuteReader())
                    {
                        // A Read that returns false means there is no SYSTEM archive. The reader
                        // is closed first so that the same command can be reused for the insert.
                        if (!odT.Read())
                        {
                            if (!odT.IsClosed)
                            {
                                odT.Close();
                            }

                            // PATH is written as an empty string literal rather than a parameter;
                            // ANAME and BESCHR fill the two markers in order.
                            cmd.CommandText = "insert into ARCHIVE(ANAME, BESCHR, PATH) values (?,?, '')";
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "System");
                            // Zero affected rows counts as failure. The text thrown here reaches
                            // the status message through ex.Message in the catch.
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Archiv");
                            };
                        }
                    }
                    //REGALE
                    cmd = new OdbcCommand("", uidConn);
                    // A fresh command is used, so no parameters carry over from the ARCHIVE
                    // insert. The key SYSTEM:WORKFLOWS is the ANAME and the RNAME joined by a
                    // colon.
                    cmd.CommandText = "select AR from REGALE where AR=?";
                    cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS");
                    using (OdbcDataReader odT = cmd.ExecuteReader())
                    {
                        if (!odT.Read())
                        {
                            if (!odT.IsClosed)
                            {
                                odT.Close();
                            }
                            cmd = new OdbcCommand("", uidConn);
                            cmd.CommandText = "insert into REGALE(AR, RNAME, ANAME, BESCHR, PATH) values (?,?,?,?,'')";
                            cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "Workflows");
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Regale");
                            };
                        }
                    }
                    //ORDNER
                    cmd = new OdbcCommand("", uidConn);
                    // ARO extends the pattern by one level: SYSTEM:WORKFLOWS:DATENFELDER is ANAME,
                    // RNAME and ONAME joined by colons, and the folder row repeats its shelf and
                    // archive in RNAME and ANAME.
                    cmd.CommandText = "select ARO from ORDNER where ARO=?";
                    cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS:DATENFELDER");
                    using (OdbcDataReader odT = cmd.ExecuteReader())
                    {
                        if (!odT.Read())
                        {
                            if (!odT.IsClosed)
                            {
                                odT.Close();
                            }
                            cmd = new OdbcCommand("", uidConn);
                            cmd.CommandText = "insert into ORDNER(ARO, ONAME, RNAME, ANAME, BESCHR) values (?,?,?,?,?)";
                            cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS:DATENFELDER");
                            cmd.Parameters.AddWithValue("", "DATENFELDER");
                            cmd.Parameters.AddWithValue("", "WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "Datenfelder");
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Ordner");
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sErrorMessage = "Fehler beim Updatevorgang: BAADC01D-E615-4D85-88A5-7C34CF6A5554";
                // ex.Message is appended to the category with no space; the texts thrown above
                // each start with a space, e.g. " Create Ordner". The log entry and the rethrown
                // Exception carry only the GUID message.
                l1.FireStausMessage(sErrorMessage, this._sCategory + ex.Message, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 9006D084-7635-4436-8C97-890DC569B182
        /// <summary>
        /// Runs only when the Fibu setting is BOTH or FIBU. It looks for a WFDATAFIELDS row whose
        /// ARCFIELD, NAME and LABEL are all Kostenart and whose ART is 4. If one is found, that
        /// row's ARCFIELD is set to Kost Wert, selected by SYS_ID.
        /// </summary>
        [UpdateUID("9006D084-7635-4436-8C97-890DC569B182")]
        private void UpdateTable_WFDATAFIELDS(CL1 l1)
        {
            if (l1.ConnectionContext.Fibu == FIBU.BOTH
                || l1.ConnectionContext.Fibu == FIBU.FIBU
                )
            {
                OdbcConnection uidConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                int iRetVal = 0;
                bool recordWithNewNameExisting = false;
                string SysIdNewRecord = string.Empty;
                try
                {
                    using (OdbcCommand cmd = new OdbcCommand("", uidConn))
                    {
                        uidConn.Open();
                        cmd.CommandText = "select * from WFDATAFIELDS where ARCFIELD=? and NAME=? and ART=? and LABEL=?";
                        cmd.Parameters.AddWithValue("", "Kostenart");
                        cmd.Parameters.AddWithValue("", "Kostenart");
                        // ART is bound as the integer 4, while the other three markers take
                        // strings; the order matches ARCFIELD, NAME, ART, LABEL in the WHERE
                        // clause.
                        cmd.Parameters.AddWithValue("", 4);
                        cmd.Parameters.AddWithValue("", "Kostenart");
                        using (OdbcDataReader odT = cmd.ExecuteReader())
                        {
                            if (odT.Read())
                            {
                                recordWithNewNameExisting = true;
                                // Only the first row read is used; if several rows match, the
                                // others keep ARCFIELD Kostenart.
                                SysIdNewRecord = odT["SYS_ID"].ToString();
                            }
                            else
                            {
                                recordWithNewNameExisting = false;
                            }
                        }
                        // A found row with a blank SYS_ID skips the update, which leaves iRetVal
                        // at 0, so the check after the try throws.
                        if(recordWithNewNameExisting
                            && !string.IsNullOrWhiteSpace(SysIdNewRecord))
                        {
                            // The reader is disposed by now, so the command is reused after
                            // clearing the four lookup parameters.
                            cmd.Parameters.Clear();
                            cmd.CommandText = "update WFDATAFIELDS set ARCFIELD = ? where SYS_ID=?";
                            cmd.Parameters.AddWithValue("", "Kost Wert");
                            cmd.Parameters.AddWithValue("", SysIdNewRecord);
                            iRetVal = cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception)
                {
                    string sErrorMessage = "Fehler beim Updatevorgang: 9006D084-7635-4436-8C97-890DC569B182";
                    l1.FireStausMessage(sErrorMessage, this._sCategory + " Update WFDATAFIELDS", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                    throw new Exception(sErrorMessage);
                }
                // Throws when a matching row was found but no row was updated, e.g. because SYS_ID
                // was blank. When no row matches at all, the step ends without error.
                if (recordWithNewNameExisting && iRetVal == 0)
                {
                    string sErrorMessage = "Fehler beim Updatevorgang: 9006D084-7635-4436-8C97-890DC569B182";
                    l1.FireStausMessage(sErrorMessage, this._sCategory + " Update WFDATAFIELDS", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                    throw new Exception(sErrorMessage);
                }
            }
        }
        #endregion
        #region A6651E40-BF36-42CD-9D97-D45131BA9378
        /// <summary>
        /// On MSSQL only, adds a WF_ID varchar(64) column to SYS_TRACKING_RECORDS, not null with an
        /// empty-string default. It calls OpenDbUADMS, RunCommandUADMS and CloseDbUADMS in that
        /// order. Other database types do nothing.
        /// </summary>
        [UpdateUID("A6651E40-BF36-42CD-9D97-D45131BA9378")]
        private void AlterTable_SYS_TRACKING_RECORDS_ADD_WF_ID(CL1 l1)
        {
            int iRetVal = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    l1.OpenDbUADMS();
                    // The empty default gives existing rows the value '', so the NOT NULL rule
                    // holds when the column is added.
                    iRetVal = l1.RunCommandUADMS("ALTER TABLE SYS_TRACKING_RECORDS ADD WF_ID varchar(64) not null default('') ", "Alter Table SYS_TRACKING_RECORDS", this._sCategory, 600);
                    // A -1 result is not checked inside the try; the connection is closed first,
                    // and the check after the try raises the error.
                    l1.CloseDbUADMS();
                }
            }
            catch
            {
                string sErrorMessage = "Fehler beim Updatevorgang:  A6651E40-BF36-42CD-9D97-D45131BA9378";
                l1.FireStausMessage(sErrorMessage, this._sCategory + " SYS_TRACKING_RECORDS_ADD_WF_ID", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
            if (iRetVal == -1)
            {
                string sErrorMessage = "Fehler beim Updatevorgang: A6651E40-BF36-42CD-9D97-D45131BA9378";
                l1.FireStausMessage(sErrorMessage, this._sCategory + " SYS_TRACKING_RECORDS_ADD_WF_ID", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 4959989B-8912-424B-943C-D6E0DD09E031
        /// <summary>
        /// Creates Archive-Structure for WorkflowKilled under SYSTEM
        /// </summary>
        [UpdateUID("4959989B-8912-424B-943C-D6E0DD09E031")]
        private void Create_SystemWorkflowsKilled(CL1 l1)
        {
            // Uses the same top-down, insert-if-missing creation as
            // Create_SystemWorkflowsDataFields, ending in the folder SYSTEM:WORKFLOWS:KILLED with
            // description Gelöscht. Whichever of the two steps runs second finds SYSTEM and
            // SYSTEM:WORKFLOWS already present and adds only its own folder.
            try
            {
                using (OdbcConnection uidConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    uidConn.Open();
                    OdbcCommand cmd = new OdbcCommand(string.Format("select BESCHR, PATH from ARCHIVE where ANAME = '{0}'", "SYSTEM"), uidConn);
                    using (OdbcDataReader odT = cmd.ExecuteReader())
                    {
                        if (!odT.Read())
                        {
                            if (!odT.IsClosed)
                            {
                                odT.Close();
                            }

                            cmd.CommandText = "insert into ARCHIVE(ANAME, BESCHR, PATH) values (?,?, '')";
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "System");
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Archiv");
                            };
                        }
                    }
                    //REGALE
                    cmd = new OdbcCommand("", uidConn);
                    cmd.CommandText = "select AR from REGALE where AR=?";
                    cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS");
                    using (OdbcDataReader odT = cmd.ExecuteReader())
                    {
                        if (!odT.Read())
                        {
                            if (!odT.IsClosed)
                            {
                                odT.Close();
                            }
                            cmd = new OdbcCommand("", uidConn);
                            cmd.CommandText = "insert into REGALE(AR, RNAME, ANAME, BESCHR, PATH) values (?,?,?,?,'')";
                            cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "Workflows");
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Regale");
                            };
                        }
                    }
                    //ORDNER
                    cmd = new OdbcCommand("", uidConn);
                    cmd.CommandText = "select ARO from ORDNER where ARO=?";
                    // Only this key and the ONAME and BESCHR values differ from the data-fields
                    // step; the same colon-joined pattern applies.
                    cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS:KILLED");
                    using (OdbcDataReader odT = cmd.ExecuteReader())
                    {
                        if (!odT.Read())
                        {
                            if (!odT.IsClosed)
                            {
                                odT.Close();
                            }
                            cmd = new OdbcCommand("", uidConn);
                            cmd.CommandText = "insert into ORDNER(ARO, ONAME, RNAME, ANAME, BESCHR) values (?,?,?,?,?)";
                            cmd.Parameters.AddWithValue("", "SYSTEM:WORKFLOWS:KILLED");
                            cmd.Parameters.AddWithValue("", "KILLED");
                            cmd.Parameters.AddWithValue("", "WORKFLOWS");
                            cmd.Parameters.AddWithValue("", "SYSTEM");
                            cmd.Parameters.AddWithValue("", "Gelöscht");
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                throw new Exception(" Create Ordner");
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here, including a zero-row insert. ex.Message goes only into
                // the status text, not into the log or the rethrown Exception.
                string sErrorMessage = "Fehler beim Updatevorgang: 4959989B-8912-424B-943C-D6E0DD09E031";
                l1.FireStausMessage(sErrorMessage, this._sCategory + ex.Message, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region A889560F-A7FE-4146-B076-AA8A4041CDD0
        /// <summary>
        /// Inserts event type 48 into EVENT_ART_DESCRIP, with INTWERT given as the quoted literal
        /// '48'. A -1 return throws inside the try, and the catch reports it. An exception from
        /// RunCommandUD itself leaves iRetVal at 0, so the catch lets the method return normally.
        /// </summary>
        [UpdateUID("A889560F-A7FE-4146-B076-AA8A4041CDD0")]
        private void UPDATE_EVENT_ART_DESCRIP_Add_Workflow_Instance_Deleted(CL1 l1)
        {
            int iRetVal = 0;
            try
            {
                if ((iRetVal = l1.RunCommandUD("insert into EVENT_ART_DESCRIP(INTWERT,DESCRIPT) values ('48','Workflow-Instanz wurde gelöscht')", "Update Table EVENT_ART_DESCRIP", this._sCategory, 600)) == -1) { throw new Exception(); }
            }
            catch (Exception)
            {
                if (iRetVal == -1)
                {
                    string sErrorMessage = "Fehler beim Updatevorgang: A889560F-A7FE-4146-B076-AA8A4041CDD0 ";
                    l1.FireStausMessage(sErrorMessage, this._sCategory + " EVENT_ART_DESCRIP_", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                    throw new Exception(sErrorMessage);
                }
            }
            if (iRetVal == -1)
            {
                string sErrorMessage = "Fehler beim Updatevorgang: A889560F-A7FE-4146-B076-AA8A4041CDD0 ";
                l1.FireStausMessage(sErrorMessage, this._sCategory + " EVENT_ART_DESCRIP_", false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                throw new Exception(sErrorMessage);
            }
        }
        #endregion
        #region 1FA01478-399C-46AB-9229-538594C9BBBD
        /// <summary>
        /// Adds event types 49 and 50, then the SYS_LOGIN_LOGS table, then the V_LOGIN_LOGS view.
        /// It stops at the first -1 return. The view reads SYS_LOGIN_LOGS, so the table is created
        /// before it.
        /// </summary>
        [UpdateUID("1FA01478-399C-46AB-9229-538594C9BBBD")]
        private void CREATE_LoginLogEntry(CL1 l1)
        {
            int iRetVal = 0;
            try
            {
                if ((iRetVal = l1.RunCommandUD("insert into EVENT_ART_DESCRIP(INTWERT,DESCRIPT) values ('49','Angemeldet')", "Update Table EVENT_ART_DESCRIP", this._sCategory, 600)) == -1)
                { throw new Exception(); }
                if ((iRetVal = l1.RunCommandUD("insert into EVENT_ART_DESCRIP(INTWERT,DESCRIPT) values ('50','Abgemeldet')", "Update Table EVENT_ART_DESCRIP", this._sCategory, 600)) == -1)
                { throw new Exception(); }

                // Only the table DDL differs by type: MSSQL gets IDENTITY(1,1) and every other
                // DbType gets AUTO_INCREMENT. Both make ID a generated primary key.
                string sDBMSCreateTable;
                if (l1.ConnectionContext.DbType == DBType.MSSQL)
                {
                    sDBMSCreateTable = @"
CREATE TABLE SYS_LOGIN_LOGS(
	ID int IDENTITY(1,1) NOT NULL,
	SERVER_TIME datetime NULL,
	CLIENT_TIME datetime NULL,
	ART_ID int NULL,
	USER_ID varchar(255) NULL,
	CLIENT varchar(255) NULL,
	MODUL_ID int NULL,
	INFO text NULL,
    PRIMARY KEY
	(
	ID
	)
) ";
                }
                else
                {
                    sDBMSCreateTable = @"
CREATE TABLE SYS_LOGIN_LOGS(
	ID int NOT NULL AUTO_INCREMENT,
	SERVER_TIME datetime NULL,
	CLIENT_TIME datetime NULL,
	ART_ID int NULL,
	USER_ID varchar(255) NULL,
	CLIENT varchar(255) NULL,
	MODUL_ID int NULL,
	INFO text NULL,
    PRIMARY KEY
	(
	ID
	)
)";
                }
                if ((iRetVal = l1.RunCommandUD(sDBMSCreateTable, "Create TABLE SYS_LOGIN_LOGS", this._sCategory, 600)) == -1)
                { throw new Exception(); }

                // The variable is reused for the view text, which is the same for every database
                // type. EVENT_MODUL_DESCRIP is matched on MODUL_ID and EVENT_ART_DESCRIP on
                // ART_ID, so a row with ART_ID 49 shows the Angemeldet text inserted above. All
                // joins are left joins, so log rows with no matching module, event or user still
                // appear, with NULLs.
                sDBMSCreateTable = @"
CREATE VIEW V_LOGIN_LOGS as SELECT 
       SERVER_TIME
      ,CLIENT_TIME
      ,EVENT_ART_DESCRIP.DESCRIPT as ACTIVITY
      ,USER_ID
      ,BENUTZER.NAME 
      ,BENUTZER.WIN_KTO_NAME
      ,CLIENT
      ,EVENT_MODUL_DESCRIP.DESCRIPT as MODUL
      ,INFO
  FROM SYS_LOGIN_LOGS
  left join 
  EVENT_MODUL_DESCRIP
  on INTWERT=MODUL_ID
  left join EVENT_ART_DESCRIP
  on EVENT_ART_DESCRIP.INTWERT=SYS_LOGIN_LOGS.ART_ID 
  left join BENUTZER ON SYS_LOGIN_LOGS.USER_ID = BENUTZER.KUERZEL";
                if ((iRetVal = l1.RunCommandUD(sDBMSCreateTable, "Create View V_LOGIN_LOGS", this._sCategory, 600)) == -1)
                { throw new Exception(); }
            }
            catch (Exception)
            {
                // As in the step above, only a -1 return is reported. An exception thrown by
                // RunCommandUD itself leaves iRetVal at the previous call's result, so the method
                // returns without error.
                if (iRetVal == -1)
                {
                    string sErrorMessage = "Fehler beim Updatevorgang: 1FA01478-399C-46AB-9229-538594C9BBBD ";
                    l1.FireStausMessage(sErrorMessage, this._sCategory + " CREATE_LoginLogEntry", false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sErrorMessage);
                    throw new Exception(sErrorMessage);
                }
            }
        }
        #endregion
    }
}
