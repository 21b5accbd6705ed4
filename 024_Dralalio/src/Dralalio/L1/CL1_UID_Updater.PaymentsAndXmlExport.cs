/*
 * Applies a series of database changes, each in a private method tagged with an UpdateUID
 * attribute that receives a CL1 instance and does all its work through it. Most methods send SQL
 * through l1.RunCommandUD, treat a return of -1 as failure, and choose SQL Server or other-dialect
 * text by l1.ConnectionContext.DbType; one method opens its own ODBC connection instead. Failures
 * are logged with CLogger, sometimes also reported through l1.FireStausMessage, and raised as a
 * new Exception. The only state the methods share is this._sCategory, which is passed with every
 * command. None of them calls another, but several need tables or columns that others here create
 * or fill, so those must have run first.
 */
namespace Dralalio.L1
{
    using System;
    using System.Windows.Forms;
    using System.Data.Odbc;
    using UAManagement.Logging;

    public partial class CL1_UID_Updater
    {
        #region NEUE UPDATES ************************************************************************
        //Udpate 1.0.0.1
        [UpdateUID("73985294-9C18-476D-9C05-A801A7AFB990")]
        private void Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE(CL1 l1)
        {
            // iResult keeps the last RunCommandUD return value, and the catch block rethrows only
            // when it is -1, so each step assigns it before its check.
            int iResult = 0; //erg Oleserver
            // If RunCommandUD itself throws, iResult still holds the previous step's value (0 or a
            // success code), so the catch below ends the method quietly without logging.
            try
            {
                //Tabellen löschen
                if ((iResult = l1.RunCommandUD("delete from SYS_XMLEXPORT_SETTING_PROFILE", "Delete_in_SYS_XMLEXPORT_SETTING_PROFILE Alle Profile löschen", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
                // Emptying the table first means a repeated run ends with the same four profiles,
                // not duplicates, as long as every insert succeeds. All four rows fill the same 23
                // columns and differ only in NAME and DOCOUTPUT. DOCOUTPUT is 1 here, then 3, 5
                // and 4 in the later rows. The other values, such as MAXPACKAGEDDOCCOUNT 1000 and
                // BUCHUNGSEXPORT 2, are the same in every row.
                string strInserts = @"INSERT INTO SYS_XMLEXPORT_SETTING_PROFILE
           (NAME
           ,OUTPUTFILENAME
           ,EMBEDDED_XML_SCHEMA
           ,NESTEDXMLFORMAT
           ,MAXPACKAGEDDOCCOUNT
           ,MANDANTENINFOEXPORT
           ,PERSONENKONTENEXPORT
           ,SACHKONTENEXPORT
           ,INDEXEXPORT
           ,DMSHISTORYEXPORT
           ,BUCHUNGSEXPORT
           ,USEABSOLUTEFILEPATH
           ,USEORIGINALDOCFILENAME
           ,DOCOUTPUT
           ,DOCVIEWOUTPUT
           ,DOCANNOBRANDINGVIEWOUTPUT
           ,THUMBOUTPUT
           ,THUMBVIEWOUTPUT
           ,ANNOTATIONOUTPUT
           ,VOLLTEXTOUTPUT
           ,EXPORTASZIPFILE
           ,ZIPMAXOUTPUTSEGEMENTSIZE
           ,SHOWPROGRESSBAR)
     VALUES
           ('Archiv Standard-Format','',1,0,1000,1,1,1,1,1,2,0,0,1,0,0,1,0,1,1,1,0,1);";
                //Inserts
                if ((iResult = l1.RunCommandUD(strInserts, "Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE Archiv Standard", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
                strInserts = @"INSERT INTO SYS_XMLEXPORT_SETTING_PROFILE
           (NAME
           ,OUTPUTFILENAME
           ,EMBEDDED_XML_SCHEMA
           ,NESTEDXMLFORMAT
           ,MAXPACKAGEDDOCCOUNT
           ,MANDANTENINFOEXPORT
           ,PERSONENKONTENEXPORT
           ,SACHKONTENEXPORT
           ,INDEXEXPORT
           ,DMSHISTORYEXPORT
           ,BUCHUNGSEXPORT
           ,USEABSOLUTEFILEPATH
           ,USEORIGINALDOCFILENAME
           ,DOCOUTPUT
           ,DOCVIEWOUTPUT
           ,DOCANNOBRANDINGVIEWOUTPUT
           ,THUMBOUTPUT
           ,THUMBVIEWOUTPUT
           ,ANNOTATIONOUTPUT
           ,VOLLTEXTOUTPUT
           ,EXPORTASZIPFILE
           ,ZIPMAXOUTPUTSEGEMENTSIZE
           ,SHOWPROGRESSBAR)
     VALUES
           ('Archiv TIFF Format'
           ,'',1,0,1000,1,1,1,1,1,2,0,0,3,0,0,1,0,1,1,1,0,1);";
                //Inserts
                if ((iResult = l1.RunCommandUD(strInserts, "Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE Archiv TIFF Format", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
                strInserts = @"INSERT INTO SYS_XMLEXPORT_SETTING_PROFILE
           (NAME
           ,OUTPUTFILENAME
           ,EMBEDDED_XML_SCHEMA
           ,NESTEDXMLFORMAT
           ,MAXPACKAGEDDOCCOUNT
           ,MANDANTENINFOEXPORT
           ,PERSONENKONTENEXPORT
           ,SACHKONTENEXPORT
           ,INDEXEXPORT
           ,DMSHISTORYEXPORT
           ,BUCHUNGSEXPORT
           ,USEABSOLUTEFILEPATH
           ,USEORIGINALDOCFILENAME
           ,DOCOUTPUT
           ,DOCVIEWOUTPUT
           ,DOCANNOBRANDINGVIEWOUTPUT
           ,THUMBOUTPUT
           ,THUMBVIEWOUTPUT
           ,ANNOTATIONOUTPUT
           ,VOLLTEXTOUTPUT
           ,EXPORTASZIPFILE
           ,ZIPMAXOUTPUTSEGEMENTSIZE
           ,SHOWPROGRESSBAR)
     VALUES
           ('Archiv PDF Format','',1,0,1000,1,1,1,1,1,2,0,0,5,0,0,1,0,1,1,1,0,1);";
                //Inserts
                if ((iResult = l1.RunCommandUD(strInserts, "Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE Archiv PDF Format", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
                // Same values as the rows above, written one per line; only NAME and DOCOUTPUT (4)
                // differ.
                strInserts = @"INSERT INTO SYS_XMLEXPORT_SETTING_PROFILE
           (NAME
           ,OUTPUTFILENAME
           ,EMBEDDED_XML_SCHEMA
           ,NESTEDXMLFORMAT
           ,MAXPACKAGEDDOCCOUNT
           ,MANDANTENINFOEXPORT
           ,PERSONENKONTENEXPORT
           ,SACHKONTENEXPORT
           ,INDEXEXPORT
           ,DMSHISTORYEXPORT
           ,BUCHUNGSEXPORT
           ,USEABSOLUTEFILEPATH
           ,USEORIGINALDOCFILENAME
           ,DOCOUTPUT
           ,DOCVIEWOUTPUT
           ,DOCANNOBRANDINGVIEWOUTPUT
           ,THUMBOUTPUT
           ,THUMBVIEWOUTPUT
           ,ANNOTATIONOUTPUT
           ,VOLLTEXTOUTPUT
           ,EXPORTASZIPFILE
           ,ZIPMAXOUTPUTSEGEMENTSIZE
           ,SHOWPROGRESSBAR)
     VALUES
           ('Archiv Multi-TIFF Format'
           ,''
           ,1
           ,0
           ,1000
           ,1
           ,1
           ,1
           ,1
           ,1
           ,2
           ,0
           ,0
           ,4
           ,0
           ,0
           ,1
           ,0
           ,1
           ,1
           ,1
           ,0
           ,1)
;";
                //Inserts
                if ((iResult = l1.RunCommandUD(strInserts, "Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE Archiv Multi-TIFF Format", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // Only failures that RunCommandUD reported as -1 are turned into a logged,
                // rethrown error.
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: 73985294-9C18-476D-9C05-A801A7AFB990" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Updates
        //Udpate 0.9.4.1
        [UpdateUID("5528ABF3-D275-429E-8DE8-A8AF6FF74D64")]
        private void UpdateTable_GRUPPENRECHTE_UNGEBUNDEN(CL1 l1)
        {
            int iResult = 0; //erg Dll
            // Deleting every 'SYSTEM:WORKFLOWS:UNGEBUNDEN' row before inserting one per GRUPPE row
            // leaves each group with exactly one such right, even on a repeated run. That right is
            // LESEN 'N', LOESCHEN 'N', SCHREIBEN 'J'.
            try
            {
                //Tabellen löschen
                if ((iResult = l1.RunCommandUD("delete from GRUPPENRECHTE where ARO='SYSTEM:WORKFLOWS:UNGEBUNDEN';", "Update Table GRUPPENRECHTE", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
                //Inserts
                if ((iResult = l1.RunCommandUD(@"insert into GRUPPENRECHTE(NAME, ARO, LESEN,LOESCHEN,SCHREIBEN) 
                                                (
                                                select NAME, 'SYSTEM:WORKFLOWS:UNGEBUNDEN','N','N','J' from GRUPPE
                                                )", "Update Table GRUPPENRECHTE", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: 5528ABF3-D275-429E-8DE8-A8AF6FF74D64" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Udpate 0.9.4.1
        [UpdateUID("EF1E56D6-71B1-4908-9D52-02F34DE05C43")]
        private void UpdateTable_SYS_STAPEL_UPDATE_MASKID(CL1 l1)
        {
            int iResult = 0; //erg Dll
            try
            {
                // Replaces each MASKNAME with the UID of the SYS_ERF_MASKEN row whose NAME matches
                // it. A name with no match becomes NULL, and a name that matches more than one
                // mask makes the scalar subquery fail. For example, '-Standard-' becomes a UID
                // only if a mask with that NAME exists. A second run would look up the stored UIDs
                // as names, so this must run once.
                if (((iResult = l1.RunCommandUD(@"update SYS_STAPEL set MASKNAME = 
(
select SYS_ERF_MASKEN.UID from SYS_ERF_MASKEN where SYS_ERF_MASKEN.NAME = SYS_STAPEL.MASKNAME
)", "Update Table Lieferanten", this._sCategory, 600)) == -1))
                {
                    throw new Exception();
                }

            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: EF1E56D6-71B1-4908-9D52-02F34DE05C43" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Udpate 0.9.4.1
        [UpdateUID("CCF02199-7F24-4E3D-BD78-DE49518EA069")]
        private void UpdateTable_SYSPARA_Modify_STDWorkflows(CL1 l1)
        {
            // SUBSTRING(value, 34, n) drops the first 33 characters and keeps the rest. The full
            // length given as n is never smaller than what remains, so the tail is kept whole.
            // Example: a 100-character value becomes its last 67 characters, and a value of 33
            // characters or fewer becomes empty.
            int iResult = 0; //erg Dll
            try
            {
                // The branches differ only in the length function: DATALENGTH on SQL Server,
                // LENGTH elsewhere.
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    //SYSPARA
                    if ((iResult = l1.RunCommandUD(@"update SYSPARA_ set XML_SETTINGS = SUBSTRING(XML_SETTINGS, 34, DATALENGTH(XML_SETTINGS)) where NAME='STD_WORKFLOW_UD'", "Update Table SYSPARA", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                    // Only the rows named STD_WORKFLOW_UD and STD_WORKFLOW_UC change. Each run
                    // strips another 33 leading characters, so this must run once per database.
                    if ((iResult = l1.RunCommandUD(@"update SYSPARA_ set XML_SETTINGS = SUBSTRING(XML_SETTINGS, 34, DATALENGTH(XML_SETTINGS)) where NAME='STD_WORKFLOW_UC'", "Update Table SYSPARA", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    //SYSPARA
                    if ((iResult = l1.RunCommandUD(@"update SYSPARA_ set XML_SETTINGS = SUBSTRING(XML_SETTINGS, 34, LENGTH(XML_SETTINGS)) where NAME='STD_WORKFLOW_UD'", "Update Table SYSPARA", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                    if ((iResult = l1.RunCommandUD(@"update SYSPARA_ set XML_SETTINGS = SUBSTRING(XML_SETTINGS, 34, LENGTH(XML_SETTINGS)) where NAME='STD_WORKFLOW_UC'", "Update Table SYSPARA", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }


                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: CCF02199-7F24-4E3D-BD78-DE49518EA069 - " + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Udpate 0.9.4.1
        [UpdateUID("1BD881FC-4C6E-40C2-B638-B9A91668BD4A")]
        private void AlterTable_WFPOOL_Add_BASEID(CL1 l1)
        {
            int iResult = 0; //erg Dll
            try
            {
                // Alter Table WFPOOL 
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // SQL Server syntax has no COLUMN keyword after Add; the other branch uses it.
                    if ((iResult = l1.RunCommandUD(@"alter table WFPOOL Add BASE_ID varchar(64)  NULL",
                    "Alter Table WFPOOL", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                    // On SQL Server, adding a nullable column with DEFAULT but without WITH VALUES
                    // leaves existing rows NULL. The REVISION update below sets them to 0.
                    if ((iResult = l1.RunCommandUD(@"alter table WFPOOL Add REVISION int DEFAULT 0",
                    "Alter Table WFPOOL", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD(@"alter table WFPOOL Add Column BASE_ID varchar(64) NULL",
                    "Alter Table WFPOOL", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                    if ((iResult = l1.RunCommandUD(@"alter table WFPOOL Add Column REVISION int DEFAULT 0",
                        "Alter Table WFPOOL", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();

                    }
                }
                // Each existing row becomes its own base entry: a row with SYS_ID 'X' gets BASE_ID
                // 'X'.
                if ((iResult = l1.RunCommandUD(@"update WFPOOL set BASE_ID=SYS_ID",
                    "Update WFPOOL", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
                // Sets REVISION to 0 on every row, including any the ALTER left NULL.
                if ((iResult = l1.RunCommandUD(@"update WFPOOL set REVISION=0",
                    "Update WFPOOL", this._sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // Nothing is undone on failure. If a later command returns -1, the columns already
                // added stay in place, and a rerun starts by adding them again.
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: 1BD881FC-4C6E-40C2-B638-B9A91668BD4A - WFPOOL-BASE_ID" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Udpate 0.9.4.1
        [UpdateUID("8878F71A-6257-48B9-8D8D-EF79A33C4F09")]
        private void UpdateTable_Lieferanten_Modify_Workflow(CL1 l1)
        {
            int iResult = 0; //erg Dll
            try
            {
                // Drops the first 33 characters of WORKFLOW in every LIEFERANTEN row, using LEN on
                // SQL Server and LENGTH elsewhere. Example: a 40-character value keeps characters
                // 34 to 40, seven in all; a NULL stays NULL. As with SYSPARA, every run strips
                // another 33 characters.
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if ((iResult = l1.RunCommandUD(@"update LIEFERANTEN set WORKFLOW = SUBSTRING(WORKFLOW, 34, LEN(WORKFLOW))", "Update Table Lieferanten", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD(@"update LIEFERANTEN set WORKFLOW = SUBSTRING(WORKFLOW, 34, LENGTH(WORKFLOW))", "Update Table Lieferanten", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: 8878F71A-6257-48B9-8D8D-EF79A33C4F09 - " + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Update 0.9.5.1
        [UpdateUID("0FD3C940-5CE3-4E2A-85C9-737F36E7BD88")]
        private void AlterTable_SYS_ZV_ARC_AddFIBU(CL1 l1)
        {
            int iResult = 0; //erg Dll
            try
            {
                // Alter Table SYS_ZV_ARC 
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // FIBU is added as NOT NULL with no default. On SQL Server this succeeds only
                    // while SYS_ZV_ARC has no rows; on MySQL, existing rows get the implicit int
                    // default 0.
                    if ((iResult = l1.RunCommandUD(@"alter table SYS_ZV_ARC Add FIBU int NOT NULL", "Alter Table SYS_ZV_ARC", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD(@"alter table SYS_ZV_ARC Add Column FIBU int NOT NULL",
                        "Alter Table SYS_ZV_ARC", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();

                    }
                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang: 0FD3C940-5CE3-4E2A-85C9-737F36E7BD88  - SYS_ZV_ARC-FIBU" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Update 0.9.5.1
        [UpdateUID("05B63EA9-19F5-4182-95A2-164B38EB4BBD")]
        private void AlterTable_SYS_ZV_AddFIBU(CL1 l1)
        {
            int iResult = 0; //erg Dll
            try
            {
                // Alter Table SYS_ZV 
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // Same column change as for SYS_ZV_ARC, here on the SYS_ZV table that
                    // CreateTable_SYS_ZV builds; the same empty-table rule applies on SQL Server.
                    if ((iResult = l1.RunCommandUD(@"alter table SYS_ZV Add FIBU int NOT NULL", "Alter Table SYS_ZV", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD(@"alter table SYS_ZV Add Column FIBU int NOT NULL",
                        "Alter Table SYS_ZV", this._sCategory, 600)) == -1)
                    {
                        throw new Exception();

                    }
                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string strErrMessage = "Fehler beim Updatevorgang:  05B63EA9-19F5-4182-95A2-164B38EB4BBD - SYS_ZV-FIBU" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                    throw new Exception(strErrMessage);
                }
            }
        }
        //Update 0.9.5.1
        [UpdateUID("1E3ADBB6-C5ED-4BA8-9908-56FFDF5018F5")]
        private void CreateTable_MAND_BANKKONTEN(CL1 l1)
        {
            int iResult = 0; //erg Dll
            // There is no try block here: an exception thrown by RunCommandUD goes straight to the
            // caller, and only a -1 return is reported, logged and rethrown.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                // The CREATE text comes from global::L1.MSSQL or global::L1.MYSQL, so changing the
                // table layout means editing those members, not this method.
                iResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_MAND_BANKKONTEN_Table, "Create MAND_BANKKONTEN", this._sCategory, 600);
            }
            else
            {
                iResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_MAND_BANKKONTEN, "Create MAND_BANKKONTEN", this._sCategory, 600);
            }

            if (iResult == -1)
            {
                string strErrMessage = "Fehler beim Updatevorgang: 1E3ADBB6-C5ED-4BA8-9908-56FFDF5018F5 - MAND_BANKKONTEN";
                l1.FireStausMessage(strErrMessage, this._sCategory + " SYS_ZV", false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }
        //Update 0.9.5.1
        [UpdateUID("BB793F39-27F5-4201-A0CC-862D364118A0")]
        private void CreateTable_SYS_ZV_ARC(CL1 l1)
        {
            int iResult = 0; //erg Dll
            // Same pattern as CreateTable_MAND_BANKKONTEN, using the SYS_ZV_ARC scripts.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                iResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_ZV_ARC_Table, "Create SYS_ZV_ARC", this._sCategory, 600);
            }
            else
            {
                iResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_ZV_ARC, "Create SYS_ZV_ARC", this._sCategory, 600);
            }

            if (iResult == -1)
            {
                string strErrMessage = "Fehler beim Updatevorgang: AA793F39-27F5-4201-A0CC-862D364118A0 - SYS_ZV_ARC";
                l1.FireStausMessage(strErrMessage, this._sCategory + " SYS_ZV_ARC", false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }
        //Update 0.9.5.1
        [UpdateUID("C604BEAE-AE98-4B5C-9690-8132305AF837")]
        private void AlterTable_SYS_DMS_HEFT_ADD_SEPA_STATE(CL1 l1)
        {
            // strExecute is used both as the description passed to RunCommandUD and as the end of
            // the error text.
            string strExecute = "Alter Table SYS_DMS_HEFT add SEPA_STATE.";
            // Unlike the iResult-based steps, the bare catch below handles every exception,
            // including any thrown by RunCommandUD, so every failure is reported and rethrown.
            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    // NOT NULL with DEFAULT 0 fills existing rows with 0 on both databases, so the
                    // column can be added to a table that already has rows.
                    if (l1.RunCommandUD(@"ALTER TABLE SYS_DMS_HEFT ADD SEPA_STATE int NOT NULL DEFAULT 0 ",
                                strExecute, this._sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    // The MySQL form needs ADD COLUMN and declares the type as int(11).
                    if (l1.RunCommandUD(@"ALTER TABLE SYS_DMS_HEFT ADD COLUMN SEPA_STATE int(11) NOT NULL DEFAULT 0",
                                strExecute, this._sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch
            {
                string strErrMessage = string.Format("Fehler beim Updatevorgang:  C604BEAE-AE98-4B5C-9690-8132305AF837 {0}", strExecute);
                l1.FireStausMessage(strErrMessage, this._sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }
        //Update 0.9.6.1
        [UpdateUID("56A6B4CE-C0FD-42D9-852B-FBCE92CE2501")]
        private void AlterTable_SYS_STAPEL_Add_MASKNAME(CL1 l1)
        {
            // Adds MASKNAME and then sets it in every row, so no existing row keeps NULL.
            // UpdateTable_SYS_STAPEL_UPDATE_MASKID replaces such names with mask UIDs.
            try
            {
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    if (l1.RunCommandUD(@"ALTER TABLE SYS_STAPEL ADD MASKNAME varchar(62) NULL",
                                "Alter Table SYS_STAPEL", this._sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if (l1.RunCommandUD(@"ALTER TABLE SYS_STAPEL ADD COLUMN MASKNAME varchar(62) NULL",
                                "Alter Table SYS_STAPEL", this._sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
                // If this update fails, the catch still rethrows, but the column added just before
                // stays in place.
                if (l1.RunCommandUD(@"update SYS_STAPEL set MASKNAME='-Standard-'",
                            "Update MaskName SYS_STAPEL", this._sCategory, 600) == -1)
                {
                    throw new Exception();
                }

            }
            catch
            {
                string strErrMessage = string.Format("Fehler beim Updatevorgang:  56A6B4CE-C0FD-42D9-852B-FBCE92CE2501");
                l1.FireStausMessage(strErrMessage, this._sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }
        //Update 0.9.5.1
        [UpdateUID("BE0EB9A6-29F8-4A3C-8D60-9D5DD7C0C337")]
        private void CreateTable_SYS_ZV(CL1 l1)
        {
            int iResult = 0; //erg Dll
            // Same pattern as the other CreateTable methods, using the SYS_ZV scripts;
            // AlterTable_SYS_ZV_AddFIBU changes this table.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                iResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_ZV_Table, "Create SYS_ZV", this._sCategory, 600);
            }
            else
            {
                iResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_ZV, "Create SYS_ZV", this._sCategory, 600);
            }

            if (iResult == -1)
            {
                string strErrMessage = "Fehler beim Updatevorgang: BE0EB9A6-29F8-4A3C-8D60-9D5DD7C0C337 - SYS_ZV";
                l1.FireStausMessage(strErrMessage, this._sCategory + " SYS_ZV", false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }
        //Update 0.9.7.1
        [UpdateUID("4396A9D3-D1E5-4048-9AB7-23680C5EB17E")]
        private void CreateTable_SYS_XMLEXPORT_SETTING_PROFILE(CL1 l1)
        {
            int iResult = 0; //erg Dll
            // Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE writes into the table created here, so that
            // table must exist before those inserts run.
            if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
            {
                iResult = l1.RunCommandUD(global::L1.MSSQL.MSSQL_SYS_XMLEXPORT_SETTING_PROFILE, "Create SYS_XMLEXPORT_SETTING_PROFILE", this._sCategory, 600);
            }
            else
            {
                iResult = l1.RunCommandUD(global::L1.MYSQL.MYSQL_SYS_XMLEXPORT_SETTING_PROFILE, "Create SYS_XMLEXPORT_SETTING_PROFILE", this._sCategory, 600);
            }

            if (iResult == -1)
            {
                string strErrMessage = "Fehler beim Updatevorgang: 4396A9D3-D1E5-4048-9AB7-23680C5EB17E - SYS_XMLEXPORT_SETTING_PROFILE";
                l1.FireStausMessage(strErrMessage, this._sCategory + " SYS_XMLEXPORT_SETTING_PROFILE", false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }


        //update 0.9.7.1
        [UpdateUID("6B73F6DF-2633-4C7A-8EC3-E6C3D8A0845A")]
        private void ALterTableLieferantenNewPKWithKndNr(CL1 l1)
        {
            // Rebuilds LIEFERANTEN with a primary key that includes KUNDENNR. It builds a new
            // table, copies the data into it, then swaps table names so the old table remains as
            // LIEFERANTEN_SAVE.
            try
            {
                OdbcCommand cmd;
                // This method uses its own ODBC connection from UnidesConnectionString instead of
                // RunCommandUD, so a failed ExecuteNonQuery raises an OdbcException rather than
                // returning -1.
                OdbcConnection oLST_Conn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString);
                oLST_Conn.Open();
                // Dropping any leftover LIEF_TEST first lets the CREATE below succeed after an
                // earlier attempt that stopped partway.
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    cmd = new OdbcCommand(@"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'LIEF_TEST') AND type in (N'U')) DROP TABLE LIEF_TEST", oLST_Conn);
                }
                else
                {
                    cmd = new OdbcCommand(@"DROP TABLE IF EXISTS LIEF_TEST", oLST_Conn);
                }
                cmd.ExecuteNonQuery();
                
                // The key order is MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, KUNDENNR, SA. KUNDENNR is
                // NOT NULL because it is part of the key.
                cmd = new OdbcCommand(@"CREATE TABLE LIEF_TEST(MANDNR int NOT NULL,KANZLEI int NOT NULL,FIBU int NOT NULL,BETRIEBNR int NOT NULL,NR int NOT NULL,SA int NOT NULL,BEZEICHNUNG varchar(255) NULL,KONTO int NULL,FORMULAR varchar(255) NULL,U_ST_ID varchar(25) NULL,STEUERNR varchar(32) NULL,KOST_1 varchar(8) NULL,KOST_2 varchar(8) NULL,KOST_WERT varchar(11) NULL,NZT int NULL,ZKZ int NULL,SP varchar(5) NULL,ST int NULL,MKZ int NULL,BANKKONTO varchar(64) NULL,BLZ varchar(64) NULL,BANKKONTO2 varchar(64) NULL,BLZ2 varchar(64) NULL,IBAN varchar(64) NULL,IBAN2 varchar(64) NULL,STRASSE varchar(64) NULL,PLZ int NULL,ORT varchar(64) NULL,POSTFACH varchar(64) NULL,LAND varchar(64) NULL,TEL1 varchar(255) NULL,TEL2 varchar(255) NULL,FAX varchar(255) NULL,EMAIL varchar(255) NULL,KUNDENNR varchar(64) NOT NULL,FIRMENBEZ varchar(255) NULL,MND_NAME varchar(64) NULL,MND_STRASSE varchar(64) NULL,MND_PLZ int NULL,MND_ORT varchar(64) NULL,MND_POSTFACH varchar(64) NULL,MND_13B int NULL,MND_RNR_MUSTER varchar(64) NULL,MND_EU int NULL,PROBLEMFLAG int NULL,UKNR int NULL,VORSCHLAG_UID varchar(64) NULL,ASK_USER_IF_EMPTY_VORSCHLAG int NOT NULL,BIC1 varchar(64) NULL,BIC2 varchar(64) NULL,WORKFLOW varchar(255) NULL,ENABLE_WFNOTES int NOT NULL, PRIMARY KEY (MANDNR ASC,KANZLEI ASC,FIBU ASC,BETRIEBNR ASC,NR ASC,KUNDENNR ASC,SA ASC))", oLST_Conn);
                cmd.ExecuteNonQuery();
                // This must run before the copy, because the new KUNDENNR does not accept NULL. It
                // changes the source table itself, so a NULL and an '' that were distinct before
                // are now equal.
                cmd = new OdbcCommand(@"update LIEFERANTEN set KUNDENNR = '' where KUNDENNR is null", oLST_Conn);
                cmd.ExecuteNonQuery();
                
                // The copy fails with a duplicate-key error if two rows share all seven key
                // values, for example two suppliers that now both have KUNDENNR ''. In that case
                // LIEFERANTEN stays under its own name, with only the KUNDENNR change above
                // applied.
                cmd = new OdbcCommand(@"INSERT INTO LIEF_TEST (MANDNR,KANZLEI,FIBU,BETRIEBNR,NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR,VORSCHLAG_UID,ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES) SELECT MANDNR,KANZLEI,FIBU,BETRIEBNR,NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR,VORSCHLAG_UID,ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES FROM LIEFERANTEN", oLST_Conn);
                cmd.ExecuteNonQuery();
                // The old LIEFERANTEN_SAVE is dropped first because renaming to an existing table
                // name fails. Any backup left from an earlier run is lost here.
                if (l1.ConnectionContext.DbType == Context.DBType.MSSQL)
                {
                    cmd = new OdbcCommand(@"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'LIEFERANTEN_SAVE') AND type in (N'U')) DROP TABLE LIEFERANTEN_SAVE", oLST_Conn);
                    cmd.ExecuteNonQuery();
                    // Between these two renames no table named LIEFERANTEN exists. If the second
                    // rename fails, the data remain in LIEFERANTEN_SAVE and LIEF_TEST.
                    cmd = new OdbcCommand(@"EXEC sp_rename 'LIEFERANTEN', 'LIEFERANTEN_SAVE'", oLST_Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OdbcCommand(@"EXEC sp_rename 'LIEF_TEST', 'LIEFERANTEN'", oLST_Conn);
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    // The same drop-and-swap as the SQL Server branch, written with MySQL's DROP
                    // TABLE IF EXISTS and RENAME TABLE.
                    cmd = new OdbcCommand(@"DROP TABLE IF EXISTS LIEFERANTEN_SAVE", oLST_Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OdbcCommand(@"RENAME TABLE LIEFERANTEN TO LIEFERANTEN_SAVE", oLST_Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OdbcCommand(@"RENAME TABLE LIEF_TEST TO LIEFERANTEN", oLST_Conn);
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                // Every failure, from opening the connection to the last rename, ends here and is
                // reported without the original exception's message.
                string strErrMessage = "Fehler beim Updatevorgang: 6B73F6DF-2633-4C7A-8EC3-E6C3D8A0845A - ALterTableLieferantenNewPKWithKndNr";
                l1.FireStausMessage(strErrMessage, this._sCategory + " ALterTableLieferantenNewPKWithKndNr", false);
                CLogger.WriteLogEntry(LogEntryType.Error, strErrMessage);
                throw new Exception(strErrMessage);
            }
        }
        #endregion ************************************************************************
    }
}
