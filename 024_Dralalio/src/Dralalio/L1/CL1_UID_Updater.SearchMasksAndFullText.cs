/*
 * Schema and data update steps, each tagged with an UpdateUID attribute whose GUID the error
 * messages repeat, plus private helpers that add int or datetime columns. Most steps branch on
 * l1.ConnectionContext.DbType between MSSQL and MySQL and send SQL through l1.RunCommandUD,
 * treating a return value of -1 as failure. Others open their own OdbcConnection from
 * UnidesConnectionString, or use the separate UADMS database. A failed step usually writes a
 * CLogger error and throws a new Exception carrying the GUID, sometimes after a FireStausMessage
 * call, but several steps only log and return. The _sCategory field is the shared category text
 * passed to every call. Some steps rely on columns that other steps create: the fulltext indexes
 * need VOLLTEXT, and the IST_BAUM update needs the IST_BAUM column.
 */
using System;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Dralalio.L1
{
     public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Add integer columns with an command runnable  via managed l1 instance.
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="strColumArr"></param>
        /// <param name="sTableName"></param>
        private void AddIntColumnsToTableMsSql(CL1 l1, string[] strColumArr, string sTableName,int? iNulableDefaultValue)
        {
           
            // Builds the column suffix once for all columns. For example, iNulableDefaultValue = 0
            // gives "not null default 0", so existing rows get 0; null gives an empty suffix, so
            // the column is a plain nullable int.
            string strAddColSql =null;
            if(iNulableDefaultValue.HasValue)
                strAddColSql =  string.Format("not null default {0}", iNulableDefaultValue.Value.ToString());
            else
                strAddColSql = "";
            

            // Columns are added one at a time. If column i fails, the columns before it stay
            // added. An empty array does nothing.
            for (int i = 0; i < strColumArr.Length; i++)
            {
                // The T-SQL checks INFORMATION_SCHEMA.COLUMNS by table and column name only, not
                // by schema, and runs the ALTER inside exec(...) only when no match exists, so
                // running it again for an existing column does nothing. Names are placed inside
                // quoted literals, so they must not contain a single quote.
                string strCommand = string.Format(
                    "if not exists (SELECT * FROM INFORMATION_SCHEMA.COLUMNS \r\nWHERE TABLE_NAME = '{0}' \r\nAND  COLUMN_NAME = '{1}') \r\nexec ('alter table {0} add {1} int {2}');",
                    sTableName, strColumArr[i], strAddColSql);

                // The second argument is the description of the step. The thrown exception carries
                // no message, so callers see only the exception type.
                if (l1.RunCommandUD(strCommand, string.Format("Alter Table {0} add {1} int", sTableName, strColumArr[i]), _sCategory, 600) == -1)
                {
                    throw new Exception();
                }
            }
        }
        /// <summary>
        /// Add Datetimecolumns with by managend command transaction
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="con"></param>
        /// <param name="strColumArr"></param>
        /// <param name="sTableName"></param>
        private void AddDateTimeColumnsToTableMySql(CL1 l1, string[] strColumArr,OdbcConnection con ,string sTableName)
        {
            // MySQL has no IF NOT EXISTS for ADD COLUMN here, so existence is checked first on con
            // and the ALTER then goes through l1. The check is only meaningful if con points to
            // the same database that l1 alters.
            for (int i = 0; i < strColumArr.Length; i++)
            {
                bool bColExists = false;
               
                // A new command is created and disposed for each column, so the parameters from
                // the previous column never carry over.
                using (OdbcCommand cmd = new OdbcCommand("", con))
                { 
                    // The check is limited to the current database through TABLE_SCHEMA.
                    cmd.CommandText = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS where TABLE_SCHEMA = DATABASE() and TABLE_NAME = ? and COLUMN_NAME = ?";
                    // ODBC binds the ? placeholders by position, so the table name must be added
                    // before the column name. The parameter names are ignored.
                    cmd.Parameters.AddWithValue("", sTableName);
                    cmd.Parameters.AddWithValue("", strColumArr[i]);
                    using (OdbcDataReader r = cmd.ExecuteReader())
                    {
                        // Any returned row counts as "exists". The row's content is never read.
                        if (r.Read())
                            bColExists = true;
                        else
                            bColExists = false;
                    }
                   

                }
                // Only missing columns are altered. An existing column of another type is left as
                // it is.
                if (!bColExists)
                {
                    if (l1.RunCommandUD(string.Format("ALTER TABLE {0} ADD COLUMN {1} DATETIME", sTableName,strColumArr[i]),
                       string.Format("Alter Table {0} add column {1}", sTableName, strColumArr[i]), _sCategory, 600) == -1)
                        throw new Exception();

                }
 
            }
        }
        /// <summary>
        /// Add Datetimecolumns with by managend command transaction
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="strColumArr"></param>
        /// <param name="sTableName"></param>
        private void AddDateTimeColumnsToTableMsSql(CL1 l1, string[] strColumArr,  string sTableName)
        {
            // Same scheme as the int helper, but the datetime column always gets no default and no
            // NOT NULL clause.
            for (int i = 0; i < strColumArr.Length; i++)
            {
                string strCommand = string.Format(
                    "if not exists (SELECT * FROM INFORMATION_SCHEMA.COLUMNS \r\nWHERE TABLE_NAME = '{0}' \r\nAND  COLUMN_NAME = '{1}') \r\nexec ('alter table {0} add {1} datetime');",
                    sTableName, strColumArr[i]);

               
                // A -1 result for any column stops the loop and leaves the remaining columns
                // unprocessed.
                if (l1.RunCommandUD(strCommand, string.Format("Alter Table {0} add {1} datetime", sTableName, strColumArr[i]), _sCategory, 600) == -1)
                    throw new Exception();

            }
        }
        /// <summary>
        /// Create SYS_UKNR table with command execution by l1 instance
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("A555A03C-204C-4F4D-9D4B-5C52FE28D509")]
        void CreateTable_SYS_UKNR(CL1 l1)
        {
            int iRet = 0;
            // Any DbType other than MSSQL takes the MySQL script, so an unknown type is treated as
            // MySQL.
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
            {
                iRet = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_UKNR, "Create SYS_UKNR", _sCategory, 600);
            }else
               iRet = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_UKNR, "Create SYS_UKNR", _sCategory, 600);
           
                // Only a -1 return counts as failure. The status message is fired, the error
                // logged, and then an exception with the same text is thrown.
                if (iRet == -1)
                {
                    string strLogMsg = "Fehler beim Updatevorgang: A555A03C-204C-4F4D-9D4B-5C52FE28D509 - SYS_UKNR";
                    l1.FireStausMessage(strLogMsg, _sCategory+" SYS_UKNR", false);
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
           
        }

        /// <summary>
        /// Replace SHOW_SYSFIELDS placeholder in SYS_ANZEIGEMASKE table with a field collection
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("039CB8EB-9ACB-4CEB-A63F-30A656246E79")]
        void ReplaceSysFieldPlaceholder(CL1 l1)
        {
            // Any exception in the whole rewrite is caught below and turned into a new Exception
            // that keeps only the message text, not the original type.
            try
            {
                // Uses its own connection so that the per-mask transaction below covers both the
                // delete and the inserts.
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();
                    // All placeholder masks are read into a list and the reader is disposed before
                    // any other command runs on the same connection.
                    string sSelectStementMaskenmitPlaceholder = "select MASKNAME, KUERZEL from SYS_ANZEIGEMASKE where FELDNAME = 'SHOW_SYSFIELDS'";
                    // Each entry holds {MASKNAME, KUERZEL}. An empty list means no mask has the
                    // placeholder, and the method ends without changes.
                    List<string[]> lstMaskenMitPlaceholder = new List<string[]>();
                    using (OdbcCommand cmd = new OdbcCommand(sSelectStementMaskenmitPlaceholder, con))
                    {
                        using (OdbcDataReader rd = cmd.ExecuteReader())
                            while (rd.Read())
                                lstMaskenMitPlaceholder.Add(new string[] { rd["MASKNAME"].ToString(), rd["KUERZEL"].ToString() });
                    }


                    // Reads the mask's existing fields in POS order, leaving out the placeholder
                    // row itself.
                    string sSelectStatementSYSFields = "select FELDNAME from  SYS_ANZEIGEMASKE where  MASKNAME = ? and KUERZEL = ? and FELDNAME <> 'SHOW_SYSFIELDS' order by POS";
                    string sDeleteStatementMaske = "delete from SYS_ANZEIGEMASKE where MASKNAME = ? and KUERZEL = ?";
                    string sInsertStatementMaske = "INSERT INTO SYS_ANZEIGEMASKE (MASKNAME,KUERZEL,FELDNAME,POS) values(?,?,?,?)";
                   
                    // defines the order
                    string[] sFieldSortOrder = { "Archivar", "A_Datum", "A_Name", "A_Zeit", "Sys.-Status", "Sperre", "Archivordner", "Original" };

                    // iteration for every datarow with a placeholder
                    for (int i = 0; i < lstMaskenMitPlaceholder.Count; i++)
                    {
                        // List of all fields which are entered in the masks with placeholder
                        List<string> lstFileds = new List<string>(sFieldSortOrder);
                        // The list starts with the eight fixed names and then gets the mask's
                        // existing fields appended. For example, fields X (POS 3), SHOW_SYSFIELDS
                        // and Y (POS 5) become Archivar … Original, X, Y.
                        using (OdbcCommand cmdSYS = new OdbcCommand(sSelectStatementSYSFields, con))
                        {
                            cmdSYS.Parameters.AddWithValue("", lstMaskenMitPlaceholder[i][0]);
                            cmdSYS.Parameters.AddWithValue("", lstMaskenMitPlaceholder[i][1]);
                            using (OdbcDataReader rd = cmdSYS.ExecuteReader())
                                while (rd.Read())
                                    lstFileds.Add(rd["FELDNAME"].ToString());
                        }
                        // delete the old mask entry
                        OdbcTransaction tx = con.BeginTransaction();
                        // The delete and every insert for this mask share transaction tx. The
                        // mask's rows are replaced as one unit, and masks committed earlier stay
                        // rewritten if a later mask fails.
                        using (OdbcCommand cmdDelMask = new OdbcCommand(sDeleteStatementMaske, con, tx))
                        {
                            cmdDelMask.Parameters.AddWithValue("", lstMaskenMitPlaceholder[i][0]);
                            cmdDelMask.Parameters.AddWithValue("", lstMaskenMitPlaceholder[i][1]);
                            cmdDelMask.ExecuteNonQuery();
                        }
                        // insert the new mask entry
                        for (int j = 0; j< lstFileds.Count;j++)
                        {
                            // Inserts one row per field, reusing the mask's MASKNAME and KUERZEL.
                            using (OdbcCommand cmdInstMask= new OdbcCommand(sInsertStatementMaske, con, tx))
                            {
                                cmdInstMask.Parameters.AddWithValue("", lstMaskenMitPlaceholder[i][0]);
                                cmdInstMask.Parameters.AddWithValue("", lstMaskenMitPlaceholder[i][1]);
                                cmdInstMask.Parameters.AddWithValue("", lstFileds[j]);
                                // POS is the zero-based list index. The fixed fields get POS 0–7
                                // and former fields follow from 8, whatever POS values they had
                                // before.
                                cmdInstMask.Parameters.AddWithValue("", j);
                                cmdInstMask.ExecuteNonQuery();
                            }
                        }
                        // Commits per mask, not once for all masks.
                        tx.Commit();

                    }
                }
            }
            catch (Exception ex)
            {
                // The message is the GUID, a newline, and the caught exception's message.
                string strLogMsg = "Fehler beim Updatevorgang: 039CB8EB-9ACB-4CEB-A63F-30A656246E79 \n"+ ex.Message;
                l1.FireStausMessage(strLogMsg, _sCategory+" SYS_ANZEIGEMASKE", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                throw new Exception(strLogMsg);
            }
           
        }
        /// <summary>
        /// inserts the default volltext search mask
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("D3440895-9C23-4613-8BD8-E489A8DA63CF")]
        void InsertDefaultSearchMask_Volltext(CL1 l1)
        {
            // iRet starts at 0, so the catch below rethrows only when RunCommandUD returned -1.
            // Exceptions thrown from inside RunCommandUD itself leave iRet at 0 and are swallowed.
            int iRet = 0;
            try
            {
                // Inserts one row for mask "Volltextsuche" with KUERZEL '**', field
                // VOLLTEXT_FIELD, POS 1 and an empty VALUE.
                string sFieldname = "VOLLTEXT_FIELD";
                string sMaskName = "Volltextsuche";
                // Add default search mask
                iRet = l1.RunCommandUD(
                        string.Format(@"
INSERT INTO SYS_SUCHMASKE (MASKNAME,KUERZEL,FELDNAME,POS,VALUE) values('{0}','**','{1}',1,'');
", sMaskName,sFieldname), "Das Hinzufügen von Volttext Maske in SYS_SUCHMASKE ist fehlgeschlagen.",_sCategory, 600);
                if (iRet == -1)
                    throw new Exception();

            }
            // If an error occurred, say something.
            catch (Exception ex)
            {
                // Other exceptions end the method silently, so the update continues as if it had
                // succeeded.
                if (iRet == -1)
                {
                    string strLogMsg = "Fehler beim Updatevorgang: D3440895-9C23-4613-8BD8-E489A8DA63CF \n" + ex.Message;
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
            }
        }
        /// <summary>
        /// Set treeoption for field of type 15 in searchmask table to 1
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("C4FAF0E8-1F2E-4391-8A25-FE9C1CE084BE")]
        void AlterTable_UDATE_SYS_SUCHMASKE2(CL1 l1)
        {
            // Same error pattern as the full-text mask insert: only a -1 result is logged and
            // rethrown.
            int iRet = 0;
            try
            {
                // Sets IST_BAUM to 1 for search-mask rows whose FELDNAME matches a FELDER name
                // with ART 15. Rows already at 1 are skipped, so a rerun changes nothing. The
                // IST_BAUM column must already exist.
                iRet = l1.RunCommandUD(@"
update SYS_SUCHMASKE set IST_BAUM = 1 
where FELDNAME in 
(
	select NAME from
	FELDER  where FELDER.ART = 15
	
) and IST_BAUM =0;",
"UDATE SYS_SUCHMASKE SET IST_BAUM = 1",_sCategory, 600);
                if (iRet == -1)
                    throw new Exception();

            }
            catch (Exception ex)
            {
                // Exceptions that did not come from the -1 check are swallowed.
                if (iRet == -1)
                {
                    string strLogMsg = "Fehler beim Updatevorgang: C4FAF0E8-1F2E-4391-8A25-FE9C1CE084BE \n" + ex.Message;
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
            }
        }
        /// <summary>
        /// Add IST_BAUM Flag
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("FA183A57-C2DA-43B6-84F1-DC8AE70EFD3F")]
        void AlterTable_SYS_SUCHMASKE_ADD_IST_BAUM(CL1 l1)
        {
            int iRet = 0;
            try
            {
                // The two branches differ only in MSSQL's "Add" versus MySQL's "Add Column". Both
                // use NOT NULL DEFAULT 0, so existing rows get 0.
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    if ((iRet= l1.RunCommandUD("alter table SYS_SUCHMASKE Add IST_BAUM int NOT NULL DEFAULT 0",
                    "Alter Table SYS_SUCHMASKE IST_BAUM Flag",_sCategory, 600)) == -1)
                        throw new Exception();

                }
                else
                {
                    if ((iRet = l1.RunCommandUD("alter table SYS_SUCHMASKE Add Column IST_BAUM int NOT NULL DEFAULT 0",
                    "Alter Table SYS_SUCHMASKE IST_BAUM Flag",_sCategory, 600)) == -1)
                        throw new Exception();

                }
            }
            catch (Exception ex)
            {
                // On a second run the column already exists, so the ALTER fails. If that failure
                // shows up as -1, it is logged and rethrown.
                if (iRet == -1)
                {
                    string strLogMsg = "Fehler beim Updatevorgang: FA183A57-C2DA-43B6-84F1-DC8AE70EFD3F \n" + ex.Message;
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
            }
        }
        /// <summary>
        /// Updates a field in  sychearchmask tabel  if the field is type of 9 or 10
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("A92B5133-DA1D-4B7B-9EB3-AE1D9381ADD0")]
        void AlterTable_UDATE_SYS_SUCHMASKE(CL1 l1)
        {
            // Same error pattern as the other search-mask updates: only a -1 result is logged and
            // rethrown.
            int iRet = 0;
            try
            {
                // Sets IST_COMBOBOX to 1 for rows whose field has ART 9 or 10 in FELDER. The OR
                // sits inside the subquery, so the outer IST_COMBOBOX = 0 filter applies to both
                // types.
                iRet = l1.RunCommandUD(@"
update SYS_SUCHMASKE set IST_COMBOBOX = 1 
where FELDNAME in 
(
	select NAME from
	FELDER  where FELDER.ART = 9 or FELDER.ART = 10
	
) and IST_COMBOBOX =0;",
"UDATE SYS_SUCHMASKE SET IST_COMBOBOX = 1",_sCategory, 600);
                if (iRet == -1)
                    throw new Exception();

            }
            catch (Exception ex)
            {
                if (iRet == -1)
                {
                    string strLogMsg = "Fehler beim Updatevorgang: A92B5133-DA1D-4B7B-9EB3-AE1D9381ADD0 \n" + ex.Message;
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
            }
        }
        /// <summary>
        /// Delete  Entry FileConvertMethod
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("9EAC3D30-B4D7-47FB-80AF-2065BB7D433F")]
        void Delete_Default_FileConvertMethod(CL1 l1)
        {
            // Any failure here is only logged, so this step never stops the update.
            try
            {
                using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                {
                    con.Open();
                    // Deletes by NAME with a positional parameter. Zero matching rows is not an
                    // error.
                    OdbcCommand cmd = new OdbcCommand(@"delete from SYSPARA_ where NAME=?", con);
                    cmd.Parameters.AddWithValue("", "FileConvertMethod");
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The log text is fixed and carries the GUID of this step.
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, string.Format(@"FileConvertMethod konnte nicht gelöscht werden. GUID : 9EAC3D30-B4D7-47FB-80AF-2065BB7D433F", ex.ToString()));
            }
        }
        /// <summary>
        /// Creates SYS_KOSTENSTELLEN_460 table
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("02F8CC92-88A2-4C09-A79D-32326851ACC6")]
        void CreateTable_SYS_KOSTENSTELLEN_460_MYSQL(CL1 l1)
        {
            // Acts only on MySQL. On MSSQL the method does nothing and returns normally.
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                try
                {
                    // Drops any existing SYS_KOSTENSTELLEN_460 first, so rows already stored in it
                    // are lost whenever this step runs.
                    if (l1.RunCommandUD(@"DROP TABLE IF EXISTS SYS_KOSTENSTELLEN_460", "Drop SYS_KOSTENSTELLEN_460",_sCategory, 600) == -1)
                        throw new Exception();

                    // The primary key spans MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE and
                    // ART. ID must also be unique on its own, through
                    // UNQ_SYS_KOSTENSTELLEN_460_ID.
                    if (l1.RunCommandUD(@"
CREATE TABLE `SYS_KOSTENSTELLEN_460` (
	`MANDNR` INT(11) NOT NULL DEFAULT '0',
	`KANZLEI` INT(11) NOT NULL DEFAULT '0',
	`FIBU` INT(11) NOT NULL DEFAULT '0',
	`BETRIEBNR` INT(11) NOT NULL DEFAULT '0',
	`KOSTENSTELLE` VARCHAR(255) NOT NULL ,
	`BESCHREIBUNG` VARCHAR(255) NULL ,
	`ART` INT(11) NOT NULL DEFAULT '0',
	`ID` VARCHAR(64) NOT NULL ,
	PRIMARY KEY (`MANDNR`, `KANZLEI`, `FIBU`, `BETRIEBNR`, `KOSTENSTELLE`, `ART`),
	UNIQUE INDEX `UNQ_SYS_KOSTENSTELLEN_460_ID` (`ID`)
)
", "Create SYS_KOSTENSTELLEN_460",_sCategory, 600) == -1)
                        throw new Exception();

                }
                catch (Exception)
                {
                    // The caught exception is not used. The thrown message holds only the GUID.
                    string strLogMsg = "Fehler beim Updatevorgang: 02F8CC92-88A2-4C09-A79D-32326851ACC6";
                    l1.FireStausMessage(strLogMsg, _sCategory+" SYS_KOSTENSTELLEN_460", false);
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
            }
        }

        /// <summary>
        /// Adds a nullable text column VOLLTEXT. Both branches send the same statement, and any
        /// other DbType adds nothing.
        /// </summary>
        [UpdateUID("B99D7E45-1783-44D2-87E8-465C2E5C09E6")]
        void Create_SYS_WF_ARC_VOLLTEXT(CL1 l1)
        {
            try
            {

               
                // On a rerun the column already exists, so the ALTER fails and the step rethrows
                // with its GUID.
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    if (l1.RunCommandUD("Alter Table SYS_WF_ARC Add VOLLTEXT text", "Create SYS_WF_ARC add Volltext",_sCategory, 600) == -1)
                                throw new Exception();
                }
                else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
                {
                    if (l1.RunCommandUD("Alter Table SYS_WF_ARC Add VOLLTEXT text", "Create SYS_WF_ARC add Volltext",_sCategory, 600) == -1)
                        throw new Exception();
                }
            }
            catch (Exception)
            {
                string strLogMsg = "Fehler beim Updatevorgang: B99D7E45-1783-44D2-87E8-465C2E5C09E6";
                l1.FireStausMessage(strLogMsg, _sCategory+" SYS_WF_ARC", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                throw new Exception(strLogMsg);
            }
          
        }

        /// <summary>
        /// Creates the fulltext index on SYS_WF_ARC.VOLLTEXT. The column must exist first;
        /// otherwise the statement fails and is only logged.
        /// </summary>
        [UpdateUID("B88D7E45-1783-44D2-87E8-465C2E5C09E6")]
        void Create_SYS_WF_ARC_CREATE_FULLTEXT(CL1 l1)
        {
           
            try
            {
                // On MSSQL the index uses language German, key index PK_SYS_WF_ARC and catalog
                // VOLLTEXT_CATALOG, all of which must already exist. Change tracking is AUTO.
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        con.Open();
                        OdbcCommand cmd = new OdbcCommand("CREATE FULLTEXT INDEX ON SYS_WF_ARC(\r\nVOLLTEXT LANGUAGE German)\r\nKEY INDEX PK_SYS_WF_ARC ON VOLLTEXT_CATALOG\r\nWITH CHANGE_TRACKING AUTO", con);
                        cmd.ExecuteNonQuery();
                    }
                }
                // A separate if, not else-if. Only one branch can match because DbType is read
                // each time.
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
                {
                    using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        con.Open();
                        // MySQL adds a FULLTEXT index named VOLLTEXT on the column of the same
                        // name.
                        OdbcCommand cmd = new OdbcCommand(@"ALTER TABLE SYS_WF_ARC ADD FULLTEXT INDEX VOLLTEXT (VOLLTEXT);", con);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an existing index or a missing fulltext service, is only
                // logged, and the method returns normally.
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR,
                    string.Format(@"Volltext auf der Tabelle SYS_WF_ARC schon vorhanden oder der Volltextdienst ist nicht installiert/gestartet.", ex.ToString()));
            }
        }

        /// <summary>
        /// Same as the SYS_WF_ARC index, here with key index PK_SYS_DMS_JOBS2. It needs the
        /// VOLLTEXT column added by Create_SYS_DMS_JOBS_VOLLTEXT.
        /// </summary>
        [UpdateUID("188B6F59-7A75-4DA9-A60C-DCAFAB7D41DD")]
        void Create_SYS_DMS_JOBS_CREATE_FULLTEXT(CL1 l1)
        {

            try
            {
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        con.Open();
                        OdbcCommand cmd = new OdbcCommand("CREATE FULLTEXT INDEX ON SYS_DMS_JOBS(\r\nVOLLTEXT LANGUAGE German)\r\nKEY INDEX PK_SYS_DMS_JOBS2 ON VOLLTEXT_CATALOG\r\nWITH CHANGE_TRACKING AUTO", con);
                        cmd.ExecuteNonQuery();
                    }
                }
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
                {
                    using (OdbcConnection con = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
                    {
                        con.Open();
                        OdbcCommand cmd = new OdbcCommand(@"ALTER TABLE SYS_DMS_JOBS ADD FULLTEXT INDEX VOLLTEXT (VOLLTEXT);", con);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the update goes on without the index.
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR,
                    string.Format(@"Volltext auf der Tabelle SYS_DMS_JOBS schon vorhanden oder der Volltextdienst ist nicht installiert/gestartet.", ex.ToString()));
            }
        }
        /// <summary>
        /// Adds nullable text column VOLLTEXT to SYS_DMS_JOBS. Failure, including an existing
        /// column, is reported and rethrown.
        /// </summary>
        [UpdateUID("D8D5894A-2E4A-4301-ADB5-16C9AE63903E")]
        void Create_SYS_DMS_JOBS_VOLLTEXT(CL1 l1)
        {
            try
            {

                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    if (l1.RunCommandUD("Alter Table SYS_DMS_JOBS Add VOLLTEXT text", "Create SYS_DMS_JOBS add Volltext",_sCategory, 600) == -1)
                        throw new Exception();
                }
                else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
                {
                    if (l1.RunCommandUD("Alter Table SYS_DMS_JOBS Add VOLLTEXT text", "Create SYS_DMS_JOBS add Volltext",_sCategory, 600) == -1)
                        throw new Exception();
                }
            }
            catch (Exception)
            {
                string strLogMsg = "Fehler beim Updatevorgang: D8D5894A-2E4A-4301-ADB5-16C9AE63903E";
                l1.FireStausMessage(strLogMsg, _sCategory+" SYS_DMS_JOBS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                throw new Exception(strLogMsg);
            }

        }
        /// <summary>
        /// Creates the new tables for documenting who changed FileHash and SignedStamp values and when
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("F1F51539-7EAA-4A55-AE7F-E01F31386D12")]
        void Create_SYS_ARC_TRACKING_RECORDS(CL1 l1)
        {
            // Runs only on MSSQL. For other types iRet stays 0, so nothing is created and no error
            // is raised.
            int iRet = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
            {

                // Creates the new tables
                l1.OpenDbUADMS();
               // Runs against the UADMS database through OpenDbUADMS/RunCommandUADMS/CloseDbUADMS,
               // not through RunCommandUD. The script is first passed through
               // CL1.RemoveGoAndUseStatements, and "UADMS Update 470" is used as the category.
               iRet =  l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_UADMS_SYS_ARC_TRACKING_RECORDS), "Create SYS_ARC_TRACKING_RECORDS", "UADMS Update 470", 600);
                l1.CloseDbUADMS();

            }
            // if there is an error inform the user.
            if (iRet == -1)
            {
                string strLogMsg = "Fehler beim Updatevorgang: F1F51539-7EAA-4A55-AE7F-E01F31386D12  - SYS_ARC_TRACKING_RECORDS";
                l1.FireStausMessage(strLogMsg, _sCategory + " SYS_TRACKING_RECORDS", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg); 
                throw new Exception(strLogMsg);
            }
        }
        /// <summary>
        /// Creates the new tables for documenting who changed FileHash and SignedStamp values and when
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("097ACEEA-C3EE-4766-9671-70487EED5689")]
        void Create_SYS_ARC_TRACKING_RECORD_VALUES(CL1 l1)
        {
            // Same sequence as Create_SYS_ARC_TRACKING_RECORDS, using the VALUES script. It is
            // likewise a no-op on non-MSSQL databases.
            int iRet = 0;
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
            {

                // Creates the new tables
                l1.OpenDbUADMS();
                iRet = l1.RunCommandUADMS(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_UADMS_SYS_ARC_TRACKING_RECORDS_VALUES), "Create SYS_ARC_TRACKING_RECORD_VALUES", "UADMS Update 470", 600);
                l1.CloseDbUADMS();

            }
            // if there is an error inform the user.
            if (iRet == -1)
            {
                // The status and log calls run before the throw, so the failure is visible even if
                // the caller drops the exception.
                string strLogMsg = "Fehler beim Updatevorgang: 097ACEEA-C3EE-4751-9671-70487EED5689  - SYS_ARC_TRACKING_RECORD_VALUES";
                l1.FireStausMessage(strLogMsg, _sCategory + " SYS_ARC_TRACKING_RECORD_VALUES", false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                throw new Exception(strLogMsg);
            }
        }
        /// <summary>
        /// Add SEPA Flag
        /// </summary>
        /// <param name="l1"></param>
        [UpdateUID("8A427967-6DBC-4FFF-AE1E-AF486FFB5F2E")]
        void AlterTableLieferanten_Add_SEPAFlag(CL1 l1)
        {
            // Same pattern as the IST_BAUM step. Adds SEPA as int NOT NULL DEFAULT 0 to
            // LIEFERANTEN, so existing suppliers get 0.
            int iRet = 0;
            try
            {
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    if((iRet=l1.RunCommandUD("alter table LIEFERANTEN Add SEPA int NOT NULL DEFAULT 0",
                        "Alter Table LIEFERNATEN SEPA Flag",_sCategory, 600))==-1)
                        throw new Exception();

                }
                else
                {
                    if((iRet=l1.RunCommandUD("alter table LIEFERANTEN Add Column SEPA int NOT NULL DEFAULT 0",
                        "Alter Table LIEFERANTEN SEPA Flag",_sCategory, 600))==-1)
                        throw new Exception();

                }
            }
            catch (Exception ex)
            {
                // Only a -1 result is logged and rethrown. Other exceptions end the method
                // silently.
                if (iRet == -1)
                {
                    string strLogMsg = "Fehler beim Updatevorgang: 8A427967-6DBC-4FFF-AE1E-AF486FFB5F2E \n" + ex.Message;
                    UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, strLogMsg);
                    throw new Exception(strLogMsg);
                }
            }
        }
    }
}
