/*
 * Schema and data update steps, each tagged with an UpdateUID attribute and given the same l1
 * argument. Most steps choose a statement by l1.ConnectionContext.DbType and run it through
 * l1.RunCommandUD. A result of -1 is treated as failure: the step posts a status message, writes
 * an error log entry and throws. Other steps open their own OdbcConnection and run SQL line by
 * line from an embedded resource, or read and write SYSPARA_ rows directly. Some of these steps
 * stop at the first error, while others ignore errors per statement. GetMWST_List supplies the
 * rows that BuildErfMaskenFIELD_MWST_TableAndInsertData writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Reflection;
using System.Linq;

using UAManagement.Logging;

using Dralalio.Context;

namespace Dralalio.L1
{
  public partial class CL1_UID_Updater
  {
    /// <summary>
    /// Runs the create script for the current database type, passing it through
    /// CL1.RemoveGoAndUseStatements first. The MSSQL and MYSQL scripts come from separate resource
    /// classes.
    /// </summary>
    [UpdateUID("D36E0474-61F7-4170-8063-ACEBDB5EE1AF")]
    private void CreateTable_SYS_DOWNLOADABLE_CONTENTS(CL1 l1)
    {
      // Starts at 0, so for a DbType that is neither MSSQL nor MYSQL no statement runs and the
      // step finishes without error.
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_CreateTable_SYS_DOWNLOADABLE_CONTENTS), "Create Table SYS_DOWNLOADABLE_CONTENTS", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_CreateTable_SYS_DOWNLOADABLE_CONTENTS), "Create Table SYS_DOWNLOADABLE_CONTENTS", _sCategory, 600);
      }
      // RunCommandUD signals failure with -1. The step reports it, logs it and throws, so the
      // exception reaches whatever invoked the step.
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: D36E0474-61F7-4170-8063-ACEBDB5EE1AF - CreateTable_SYS_DOWNLOADABLE_CONTENTS";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Derives WF_PROCESSTYPE from the start of the ANMERKUNG note: 1 for 'Genehmigt…', 2 for
    /// 'Abgelehnt…', 4 for 'Kenntnisnahme…'. Rows whose note matches none of these keep their
    /// current value. The column is the one added by AlterTable_SYS_DMS_HISTORY_Add_ProcessType,
    /// which must have run before these updates can succeed.
    /// </summary>
    [UpdateUID("E01ADC2B-24C4-4251-AEA9-309E0D8342C7")]
    private void UpdateTable_SYS_DMS_HISTORY_Set_ProcessType(CL1 l1)
    {            
      //Genehmigt
      l1.RunCommandUD("update SYS_DMS_HISTORY set WF_PROCESSTYPE=1 where SYS_DMS_HISTORY.ANMERKUNG like 'Genehmigt%' ", "Update Table SYS_DMS_HISTORY  ProcessType", _sCategory, 600);
      //Abgelehnt
      l1.RunCommandUD("update SYS_DMS_HISTORY set WF_PROCESSTYPE=2 where SYS_DMS_HISTORY.ANMERKUNG like 'Abgelehnt%' ", "Update Table SYS_DMS_HISTORY  ProcessType", _sCategory, 600);
      //Kenntnisnahme
      int iRes = l1.RunCommandUD("update SYS_DMS_HISTORY set WF_PROCESSTYPE=4 where SYS_DMS_HISTORY.ANMERKUNG like 'Kenntnisnahme%' ", "Update Table SYS_DMS_HISTORY  ProcessType", _sCategory, 600);
      // iRes here holds the result of the 'Kenntnisnahme' update.
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: E01ADC2B-24C4-4251-AEA9-309E0D8342C7 - UpdateTable_SYS_DMS_HISTORY_ProcessType";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Applies the same prefix-to-code mapping (1, 2, 4) as the SYS_DMS_HISTORY step, this time to
    /// SYS_WF_ARC_HISTORY.ANMERKUNG. It needs WF_PROCESSTYPE to exist in that table first.
    /// </summary>
    [UpdateUID("E96F20FD-FCC0-4AAD-9DE0-68670CCEE032")]
    private void UpdateTable_SYS_WF_ARC_HISTORY_Set_ProcessType(CL1 l1)
    {
      //Genehmigt
      l1.RunCommandUD("update SYS_WF_ARC_HISTORY set WF_PROCESSTYPE=1 where SYS_WF_ARC_HISTORY.ANMERKUNG like 'Genehmigt%' ", "Update Table SYS_DMS_HISTORY  ProcessType", _sCategory, 600);
      //Abgelehnt
      l1.RunCommandUD("update SYS_WF_ARC_HISTORY set WF_PROCESSTYPE=2 where SYS_WF_ARC_HISTORY.ANMERKUNG like 'Abgelehnt%' ", "Update Table SYS_DMS_HISTORY  ProcessType", _sCategory, 600);
      //Kenntnisnahme
      int iRes = l1.RunCommandUD("update SYS_WF_ARC_HISTORY set WF_PROCESSTYPE=4 where SYS_WF_ARC_HISTORY.ANMERKUNG like 'Kenntnisnahme%' ", "Update Table SYS_DMS_HISTORY  ProcessType", _sCategory, 600);
      // iRes holds the result of the 'Kenntnisnahme' update.
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: E96F20FD-FCC0-4AAD-9DE0-68670CCEE032 - UpdateTable_SYS_WF_ARC_HISTORY_ProcessType";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Adds WF_PROCESSTYPE with default 0, so rows that already exist get 0 until the ProcessType
    /// updates reclassify them. On MSSQL the column is NOT NULL; the MySQL statement uses "add
    /// column" with int(11) and has no NOT NULL.
    /// </summary>
    [UpdateUID("4A971C57-E000-4B49-B5C5-4E98B378FE11")]
    private void AlterTable_SYS_DMS_HISTORY_Add_ProcessType(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD("ALTER TABLE SYS_DMS_HISTORY add WF_PROCESSTYPE INT NOT NULL DEFAULT 0;", "Alter Table SYS_DMS_HISTORY add ProcessType", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("ALTER TABLE SYS_DMS_HISTORY add column WF_PROCESSTYPE int(11) default 0;", "Alter Table SYS_DMS_HISTORY add ProcessType", _sCategory, 600);
      }

      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 4A971C57-E000-4B49-B5C5-4E98B378FE1B - AlterTable_SYS_DMS_HISTORY_Add_ProcessType";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Creates SYS_DTV_COMPANY from the script for the database type, following the same pattern as
    /// the other create-table steps.
    /// </summary>
    [UpdateUID("5A9B29AF-102F-406F-8F20-AB8FFC72BF27")]
    private void CreateTable_SYS_DTV_COMPANY(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_CREATE_DTV_COMPANY), "Create Table SYS_DTV_COMPANY", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_CREATE_DTV_COMPANY), "Create Table SYS_DTV_COMPANY", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 5A9B29AF-102F-406F-8F20-AB8FFC72BF27 - Create Table SYS_DTV_COMPANY";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Only the MSSQL statement goes through RemoveGoAndUseStatements; the MySQL one is passed as
    /// written. Default 0 gives every existing row a value.
    /// </summary>
    [UpdateUID("C8FF6868-ACDF-4306-980F-4DA755045497")]
    private void AlterTable_SYS_WF_ARC_HISTORY_Add_ProcessType(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements("ALTER TABLE SYS_WF_ARC_HISTORY add WF_PROCESSTYPE INT NOT NULL DEFAULT 0;"), "Alter Table SYS_WF_ARC_HISTORY_Add_ProcessType", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("ALTER TABLE SYS_WF_ARC_HISTORY add column WF_PROCESSTYPE int(11) default 0;", "Alter Table  SYS_WF_ARC_HISTORY add ProcessType", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: C8FF6868-ACDF-4306-980F-4DA755045496 - AlterTable_SYS_WF_ARC_HISTORY_Add_ProcessType";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Reads the embedded resource whose name ends in "WebErfMasks_Update_SLBU.sql". Each line is
    /// run as a separate statement on a new connection, so every statement must fit on one line.
    /// Any exception ends the loop and is turned into the -1 failure path. Statements that already
    /// ran stay applied.
    /// </summary>
    [UpdateUID("33EDFE1E-A94B-4182-BEF9-2F5FD9C1402A")]
    private void UpdateErfMasken_GarlaTix_UPDATE_SLBU(CL1 l1)
    {
      int iRes = 0;
      try
      {
        // SingleOrDefault returns null when no resource name matches, and throws when more than
        // one matches. Inside the try, that throw becomes a failure.
        string strFilenameRessource = Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(c => c.EndsWith("WebErfMasks_Update_SLBU.sql")).SingleOrDefault();
        using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
        {
          oCon.Open();
          using (Stream stream = GetStreamFromRessource(strFilenameRessource))
          using (StreamReader readerRes = new StreamReader(stream))
          {
            while (!readerRes.EndOfStream)
            {
              string sSqlCommand = readerRes.ReadLine();
              // Lines starting with "--" are skipped as SQL comments. Any other line, including an
              // empty one, is sent to the database.
              if (!sSqlCommand.StartsWith("--"))
              {
                OdbcCommand cmd = new OdbcCommand(sSqlCommand, oCon);
                cmd.ExecuteNonQuery();
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // Any exception from resource lookup, opening the connection or a statement is reduced to
        // -1. The original exception is not rethrown.
        iRes = -1;
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 33EDFE1E-A94B-4182-BEF9-2F5FD9C1402A  UpdateErfMasken_GarlaTix_UPDATE_SLBU (Dorrinex, Datev, Wac) ";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Reads the SBA parameter through UnidesConnectionString, not ConnStrUD. Only when its
    /// INT_WERT reads as exactly "1" does the step set ARCHIVE_ON_FETCH_WORKFLOW to 0.
    /// </summary>
    [UpdateUID("F909CC34-4FAA-4F2C-A5CE-8B87C30B1B9B")]
    private void Disable_ARCHIVE_ON_FETCH_WORKFLOW_IF_SBA_SET(CL1 l1)
    {
      bool bSBA = false;

      //Suchen ob SBA gesetzt ist
      using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
      {
        oCon.Open();
        OdbcCommand cmd = new OdbcCommand("", oCon);
        cmd.CommandText = "select INT_WERT from SYSPARA_ where NAME=?";
        // ODBC binds "?" placeholders by position, so the empty parameter name has no effect.
        cmd.Parameters.AddWithValue("", "SBA");
        using (OdbcDataReader r = cmd.ExecuteReader())
        {
          // If no SYSPARA_ row named SBA exists, bSBA stays false and nothing is changed.
          if (r.Read())
          {
            // A NULL INT_WERT converts to an empty string, so it counts as not set. So does any
            // value other than "1", such as "2".
            bSBA = r["INT_WERT"].ToString() == "1" ? true : false;
          }
        }
      }

      if (bSBA)
      {
        //setze Parameter ARCHIVE ON FETCH WORKFLOW wenn SBA gesetzt
        int iRes = l1.RunCommandUD("update SYSPARA_ set INT_WERT=0 where NAME='ARCHIVE_ON_FETCH_WORKFLOW'", "Update ARCHIVE_ON_FETCH_WORKFLOW", _sCategory, 600);
        if (iRes == -1)
        {
          string errMsg = "Fehler beim Updatevorgang: F909CC34-4FAA-4F2C-A5CE-8B87C30B1B9B - Update ARCHIVE_ON_FETCH_WORKFLOW";
          l1.FireStausMessage(errMsg, _sCategory, false);
          CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
          throw (new Exception(errMsg));
        }
      }
    }

    /// <summary>
    /// Creates SYS_DTV_CONNECT_LOGGING for the current database type, following the same failure
    /// handling as the other create-table steps.
    /// </summary>
    [UpdateUID("4DEA4FD4-1C9B-4E39-B8F7-7E61A22AB17F")]
    private void CreateTable_SYS_DTV_CONNECT_LOGGING(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_CREATE_DTV_CONNECT_LOGGING), "Create Table SYS_DTV_CONNECT_LOGGING", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_CREATE_DTV_CONNECT_LOGGING), "Create Table SYS_DTV_CONNECT_LOGGING", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 4DEA4FD4-1C9B-4E39-B8F7-7E61A22AB17F - Create Table SYS_DTV_CONNECT_LOGGING";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Runs only on MySQL, widening SYS_KI_TAGS.TAG to BIGINT(20) NOT NULL. On MSSQL, iRes stays 0
    /// and the step succeeds without running anything.
    /// </summary>
    [UpdateUID("0498FFF3-5043-4E55-9859-B99BADF80C05")]
    private void AlterTable_SYS_KI_TAGS_Table(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("alter table SYS_KI_TAGS change column TAG TAG BIGINT(20) NOT NULL; ", "Alter Table SYS_KI_TAGS change column TAG ", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 0498FFF3-5043-4E55-9859-B99BADF80C05 - Alter table SYS_KI_TAGS change column TAG";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Adds a nullable LABEL2 varchar(64) to WFINVITEDUSER. MSSQL uses "add", while MySQL uses "add
    /// column".
    /// </summary>
    [UpdateUID("3D5AE69F-767B-47AE-B99D-64FA46D6E881")]
    private void AlterTable_WFINVITEDUSERS_Add_Label2Column(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD("ALTER TABLE WFINVITEDUSER add LABEL2 varchar(64) null;", "Alter Table WFINVITEDUSERS add LABEL2", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("ALTER TABLE WFINVITEDUSER add column LABEL2 varchar(64) null;", "Alter Table WFINVITEDUSERS add LABEL2", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 3D5AE69F-767B-47AE-B99D-64FA46D6E881 - WFINVITEDUSER - Alter Table WFINVITEDUSERS add LABEL2";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }
    /// <summary>
    /// Adds a nullable LABEL1 varchar(64) to WFINVITEDUSER, using the same syntax split as the
    /// LABEL2 step.
    /// </summary>
    [UpdateUID("97DDAE85-97EA-4D82-BD27-C5E40E4F66B8")]
    private void AlterTable_WFINVITEDUSERS_Add_Label1Column(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD("alter table WFINVITEDUSER add LABEL1 varchar(64) null;", "Alter Table WFINVITEDUSERS add LABEL1", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("alter table WFINVITEDUSER add column LABEL1 varchar(64) null;", "Alter Table WFINVITEDUSERS add LABEL1", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 97DDAE85-97EA-4D82-BD27-C5E40E4F66B8 - WFINVITEDUSER - Alter Table WFINVITEDUSERS add LABEL1";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Runs only on MySQL. It changes MWST_BETRAG_1 and MWST_BETRAG_2 to DOUBLE NOT NULL DEFAULT 0
    /// in SYS_BU_MAIN and SYS_BU_MAIN_ARC.
    /// </summary>
    [UpdateUID("DB40CF68-CAAB-47B5-A891-FC4ED2517681")]
    private void UpdateMYSQL_SYS_BU_MAN_Tables(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("alter table SYS_BU_MAIN change column MWST_BETRAG_1 MWST_BETRAG_1 DOUBLE NOT NULL DEFAULT 0; ", "Alter Table chnge Column MWST_BETRAG_1 SYS_BU_MAIN", _sCategory, 600);
        // Each later statement runs only while no earlier one returned -1. For example, if the
        // second statement fails, the two SYS_BU_MAIN_ARC changes are skipped and the -1 reaches
        // the throw.
        if (iRes != -1)
          iRes = l1.RunCommandUD("alter table SYS_BU_MAIN change column MWST_BETRAG_2 MWST_BETRAG_2 DOUBLE NOT NULL DEFAULT 0; ", "Alter Table chnge Column MWST_BETRAG_2 SYS_BU_MAIN", _sCategory, 600);
        if (iRes != -1)
          iRes = l1.RunCommandUD("alter table SYS_BU_MAIN_ARC change column MWST_BETRAG_1 MWST_BETRAG_1 DOUBLE NOT NULL DEFAULT 0; ", "Alter Table chnge Column MWST_BETRAG_1 SYS_BU_MAIN_ARC", _sCategory, 600);
        if (iRes != -1)
          iRes = l1.RunCommandUD("alter table SYS_BU_MAIN_ARC change column MWST_BETRAG_2 MWST_BETRAG_2 DOUBLE NOT NULL DEFAULT 0; ", "Alter Table chnge Column MWST_BETRAG_2 SYS_BU_MAIN_ARC", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: DB40CF68-CAAB-47B5-A891-FC4ED2517681 - UpdateMYSQL_SYS_BU_MAIN_Tables";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Inserts one SYS_ERF_MASKEN_FELDER row that links a fixed mask UID to a fixed field UID with
    /// coordinates 137/51–161/86. The same statement is sent for every database type. It fills
    /// ARC_IDX_KEY, so that column must already exist.
    /// </summary>
    [UpdateUID("B7C0AF3B-C613-4001-BB5B-3916206367F0")]
    private void Insert_BU_Feld_DTV_Split_Erf(CL1 l1)
    {
      int iRes = l1.RunCommandUD("INSERT SYS_ERF_MASKEN_FELDER(ERF_MASK_UID, ERF_FELD_UID, XA, YA, XE, YE, TAB, INFO, BESCHREIBUNG, DBUSER, DBPWD, ARC_IDX_KEY) VALUES('ea5becc434894af08d185e0d4a123280', 'faecd8461b834fe28c9e38bdbe625e47', 137, 51, 161, 86, 0, N'', N'', N'', N'', N'');  ", "Insert BU Datev WebErfMask ", _sCategory, 600);

      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: B7C0AF3B-C613-4001-BB5B-3916206367F0 - Insert_BU_Feld_DTV_Split_Erf";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Works like the "WebErfMasks_Update_SLBU.sql" step, but reads the resource ending in
    /// "MSSQL_ANG_ErfMaskenUpd1.sql". Lines are run one by one, "--" lines are skipped, and the
    /// first exception ends the run as a failure.
    /// </summary>
    [UpdateUID("1867C450-EA73-42B0-97D8-DDE171D588D0")]
    private void UpdateErfMaskenGarlaTix_ADD_HM_WF_Bel(CL1 l1)
    {
      int iRes = 0;
      try
      {
        string strFilenameRessource = Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(c => c.EndsWith("MSSQL_ANG_ErfMaskenUpd1.sql")).SingleOrDefault();
        using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
        {
          oCon.Open();
          using (Stream stream = GetStreamFromRessource(strFilenameRessource))
          using (StreamReader readerRes = new StreamReader(stream))
          {
            while (!readerRes.EndOfStream)
            {
              string sSqlCommand = readerRes.ReadLine();
              if (!sSqlCommand.StartsWith("--"))
              {
                OdbcCommand cmd = new OdbcCommand(sSqlCommand, oCon);
                cmd.ExecuteNonQuery();
              }
            }
          }
        }
      }
      catch (Exception)
      {
        // Any exception during lookup, connection or execution becomes -1 and leads to the throw
        // below.
        iRes = -1;
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 1867C450-EA73-42B0-97D8-DDE171D588D0  UpdateErfMaskenGarlaTix (Dorrinex, Datev, WFBelegkostenerfassung, Wac) ";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Runs only on MySQL, setting GROUPTYPE to 1 for every group and then to 2 for three named
    /// groups.
    /// </summary>
    [UpdateUID("BE5470C3-C517-415F-BEAA-E6BA5E09424E")]
    private void UpdateTable_GRUPPE_Set_GROUPTYPE_MYSQL(CL1 l1)
    {
      int iRes = 0;

      if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        // This update has to come first. If the order were swapped, the blanket update would reset
        // the three named groups from 2 back to 1.
        iRes = l1.RunCommandUD("UPDATE GRUPPE set GROUPTYPE=1;", "Alter Table GRUPPE add Column GROUPTYPE", _sCategory, 600);
        iRes = l1.RunCommandUD("UPDATE GRUPPE set GROUPTYPE=2 where NAME='Original-Leser' OR NAME='Archivierte Jobs' OR NAME='WF-Archivrecherche';", "Alter Table GRUPPE add GROUPTYPE", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: BE5470C3-C517-415F-BEAA-E6BA5E09424E - GROUPTYPE";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Creates the CMB2_MWST lookup table and fills ENTRY from GetMWST_List, with an empty
    /// ENTRY_DESCRIPTION. No error from this step reaches the caller.
    /// </summary>
    [UpdateUID("F24BB005-3C59-48AB-912E-2C37C595C6AF")]
    private void BuildErfMaskenFIELD_MWST_TableAndInsertData(CL1 l1)
    {
      using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
      {
        string sCmb2WFDT = "";
        string sCreateCMB2_WFDT_CATEGORY_Cmd = "";

        oCon.Open();
        //MYSQL
        if (l1.ConnectionContext.DbType == DBType.MYSQL)
        {
          // string.Format builds "CMB2_MWST", the same name that the INSERT below hard-codes.
          sCmb2WFDT = string.Format("CMB2_{0}", "MWST");
          sCreateCMB2_WFDT_CATEGORY_Cmd = string.Format("CREATE TABLE IF NOT EXISTS {0} ( ENTRY VARCHAR(255) NOT NULL, ENTRY_DESCRIPTION VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", sCmb2WFDT);
        }
        else if (l1.ConnectionContext.DbType == DBType.MSSQL)
        {
          sCmb2WFDT = string.Format("CMB2_{0}", "MWST");
          // The MSSQL CREATE has no IF NOT EXISTS. If the table already exists it throws, and the
          // empty catch below ignores that.
          sCreateCMB2_WFDT_CATEGORY_Cmd = string.Format("CREATE TABLE {0} ( ENTRY VARCHAR(255) NOT NULL, ENTRY_DESCRIPTION VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", sCmb2WFDT);
        }
        OdbcCommand ocCmdCmb2 = new OdbcCommand(sCreateCMB2_WFDT_CATEGORY_Cmd, oCon);
        try
        {
          ocCmdCmb2.ExecuteNonQuery();
        }
        catch (Exception)
        {
        }

        // Values come from MWST.INI in the DEF_DATA directory, or from the built-in list when that
        // file is absent.
        List<string> values = GetMWST_List(l1.ConnectionContext.DEF_DATA);
        foreach (string value in values)
        {
          // Each insert has its own try, so a failing row does not stop the rest. On a second run,
          // rows whose ENTRY already exists hit the primary key and are ignored.
          try
          {
            // string.Format with no arguments returns the text unchanged.
            string strInsert = string.Format("INSERT INTO CMB2_MWST(ENTRY, ENTRY_DESCRIPTION) VALUES(?,?)");
            ocCmdCmb2 = new OdbcCommand("", oCon);
            ocCmdCmb2.CommandText = strInsert;
            ocCmdCmb2.Parameters.AddWithValue("", value);
            ocCmdCmb2.Parameters.AddWithValue("", "");
            ocCmdCmb2.ExecuteNonQuery();
          }
          catch (Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// Returns the lines of MWST.INI, trimmed and in file order, using the system default encoding.
    /// For strDataDir "X" the file read is "X\MWST.INI".
    /// </summary>
    public List<string> GetMWST_List(string strDataDir)
    {
      List<string> MWST_List = new List<string>();
      FileInfo iniFile = new FileInfo(strDataDir + @"\MWST.INI");
      if (iniFile.Exists)
      {
        using (StreamReader reader = new StreamReader(File.OpenRead(iniFile.FullName), System.Text.Encoding.Default))
        {
          string sLine;
          while ((sLine = reader.ReadLine()) != null)
          {
            // Blank lines are kept as empty strings.
            MWST_List.Add(sLine.Trim());
          }
        }
      }
      else
      {
        // When the file is missing, the result is these six fixed entries in this order.
        MWST_List.Add("0,0");
        MWST_List.Add("7,0");
        MWST_List.Add("10,7");
        MWST_List.Add("16,0");
        MWST_List.Add("19,0");
        MWST_List.Add("30,0");
      }
      return MWST_List;
    }

    /// <summary>
    /// Moves one field of one mask to 137/41–161/76. If no row matches the two UIDs, nothing
    /// changes. Any database error is ignored.
    /// </summary>
    [UpdateUID("4BFE248E-440B-4926-B635-8A604840E400")]
    private void UpdateErfMaskenGarlaTix_SL_FIELD(CL1 l1)
    {
      using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
      {
        oCon.Open();

        OdbcCommand cmdUp = new OdbcCommand(
"update SYS_ERF_MASKEN_FELDER set XA = 137, YA = 41, XE = 161, YE = 76\r\nWHERE(ERF_MASK_UID = '22798bfc94174ccfb1417b8c8ce283d4') AND(ERF_FELD_UID = '2c046186f1ee4006b534df71d4209970')", oCon);

        try
        {
          cmdUp.ExecuteNonQuery();
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Runs every line of the resource ending in "MSSQL_ANG_ErfMasken.sql" as its own statement.
    /// </summary>
    [UpdateUID("74572050-7738-428F-B3C9-3B65BFD3A021")]
    private void BuildErfMaskenGarlaTix(CL1 l1)
    {
      string strFilenameRessource = Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(c => c.EndsWith("MSSQL_ANG_ErfMasken.sql")).SingleOrDefault();
      using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
      {
        oCon.Open();
        using (Stream stream = GetStreamFromRessource(strFilenameRessource))
        using (StreamReader readerRes = new StreamReader(stream))
        {
          while (!readerRes.EndOfStream)
          {
            // Unlike the update-resource steps, "--" lines are not skipped here.
            OdbcCommand cmd = new OdbcCommand(readerRes.ReadLine(), oCon);
            // Each line has its own empty catch, so one failing statement does not stop the rest.
            // Exceptions from the lookup or from opening the connection are outside this try and
            // reach the caller.
            try
            {
              cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
          }
        }
      }
    }

    /// <summary>
    /// For each of the eight SYSPARA_ names, updates CHAR_WERT when a row exists and inserts a row
    /// otherwise. Running the step again therefore leaves one row per name with the listed value.
    /// </summary>
    [UpdateUID("C2A8549D-1D0B-4262-8394-67D0B7756FC1")]
    private void INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames(CL1 l1)
    {
      int iRes = 0;
      try
      {
        // Dictionary.Add throws on a duplicate key, so each parameter name may appear only once.
        Dictionary<string, string> parasList = new Dictionary<string, string>();

        parasList.Add("THUMB_JobName_Analyse_UC", "Analysieren");
        parasList.Add("THUMB_JobName_Analyse_UD", "Analysieren");
        parasList.Add("THUMB_JobName_Archiving_UC", "Archivieren");
        parasList.Add("THUMB_JobName_Archiving_UD", "Archivieren");
        parasList.Add("THUMB_JobName_Datenextraktion_UC", "Datenextraktion");
        parasList.Add("THUMB_JobName_Datenextraktion_UD", "Datenextraktion");
        parasList.Add("THUMB_JobName_OCR_UD", "Texte erkennen");
        parasList.Add("THUMB_JobName_OCR_UC", "Texte erkennen");

        using (OdbcConnection oCon = new OdbcConnection(l1.ConnectionContext.ConnStrUD))
        {
          oCon.Open();
          string cmdText1 = "select NAME, CHAR_WERT from SYSPARA_ where NAME =?";
          using (OdbcCommand cmd1 = new OdbcCommand(cmdText1, oCon))
          {
            foreach (KeyValuePair<string, string> paraIns in parasList)
            {
              // The same command object is reused for the select and then for the update or
              // insert. Its parameters are cleared each time because "?" placeholders bind
              // strictly in the order they are added.
              cmd1.Parameters.Clear();
              cmd1.CommandText = cmdText1;
              cmd1.Parameters.AddWithValue("", paraIns.Key);
              bool bPara = false;
              // The reader is disposed before the same command is executed again.
              using (OdbcDataReader reader = cmd1.ExecuteReader())
              {
                // True when at least one row with this NAME exists.
                bPara = reader.Read();
              }
              cmd1.Parameters.Clear();
              if (bPara)
              {
                // The update binds the value first and the name second, matching its placeholder
                // order.
                cmd1.CommandText = "update SYSPARA_ set CHAR_WERT =? where NAME =?";
                cmd1.Parameters.AddWithValue("", paraIns.Value);
                cmd1.Parameters.AddWithValue("", paraIns.Key);
              }
              else
              {
                // The insert binds the name first and the value second, matching its column list.
                cmd1.CommandText = "insert into SYSPARA_ (NAME, CHAR_WERT) values(?,?)";
                cmd1.Parameters.AddWithValue("", paraIns.Key);
                cmd1.Parameters.AddWithValue("", paraIns.Value);
              }
              cmd1.ExecuteNonQuery();
            }
          }
        }
      }
      catch (Exception)
      {
        // The first exception stops the loop. Any names handled before it keep their changes.
        iRes = -1;
      }

      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: C2A8549D-1D0B-4262-8394-67D0B7756FC1 - insert/update SYSPARA_ - CapExtJobFunctionDefNames";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }

    /// <summary>
    /// Adds a nullable ARC_IDX_KEY varchar(256) to SYS_ERF_MASKEN_FELDER. MSSQL uses "add", while
    /// MySQL uses "add column".
    /// </summary>
    [UpdateUID("6681AF11-60A2-4478-86DE-64C4E3512EKK")]
    private void AlterTable_SYS_ERF_MASKEN_FELDER_Add_ARC_IDX_KEY(CL1 l1)
    {
      int iRes = 0;
      if (l1.ConnectionContext.DbType == DBType.MSSQL)
      {
        iRes = l1.RunCommandUD("alter table SYS_ERF_MASKEN_FELDER add ARC_IDX_KEY varchar(256) null;", "Alter Table SYS_ERF_FELDER add ONLY_CAPTURE", _sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MYSQL)
      {
        iRes = l1.RunCommandUD("alter table SYS_ERF_MASKEN_FELDER add column ARC_IDX_KEY varchar(256) null;", "Alter Table SYS_ERF_FELDER add ONLY_CAPTURE", _sCategory, 600);
      }
      if (iRes == -1)
      {
        string errMsg = "Fehler beim Updatevorgang: 6681AF11-60A2-4478-86DE-64C4E3512E5C - SYS_ERF_MASKEN_FELDER - Alter Table SYS_ERF_FELDER add ARC_IDX_KEY";
        l1.FireStausMessage(errMsg, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.ERROR, errMsg);
        throw (new Exception(errMsg));
      }
    }
  }
}
