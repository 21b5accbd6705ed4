/*
 * Schema and seed-data update steps for the CL1_UID_Updater class, each a private method tagged
 * with an UpdateUID attribute whose GUID string is repeated in that step's error text. Every step
 * receives the CL1 instance, reads l1.ConnectionContext.DbType to choose SQL Server or MariaDB
 * statement text, and runs each statement through l1.RunCommandUD with a description, the shared
 * _sCategory and 600. A return of -1 from RunCommandUD counts as failure. Multi-statement steps
 * guard each later statement with iRet != -1, so the first failure skips the rest. A failed step
 * then raises a status message through l1, writes an error log entry and throws, so the caller
 * sees the failure as an exception rather than a return value.
 */
namespace Dralalio.L1
{
  using L1;

  using System;
  using System.Data;

  using UAManagement.Logging;

  using Dralalio.Context;

  public partial class CL1_UID_Updater
  {
    /// <summary>
    /// Replaces the column mapping of the CSV-to-order profile 'STD_PROFILE' in
    /// SYS_CSV2ORDER_FIELDIDX with a fixed set of 16 rows. Deleting the profile's rows first means
    /// a repeated run leaves the same 16 rows instead of adding duplicates. Each row pairs an
    /// INT_FIELDTYPE and INT_FIELD_NAME with a source column position EXT_FIELD_IDX and a display
    /// name EXT_FIELD_NAME. For example, the MENGE row maps field type 7 to position 4.
    /// </summary>
    [UpdateUID("43EB5AF1-39C3-408F-B086-5D7240DF0383")]
    private void AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_FINAL(CL1 l1)
    {
      // Starting at 0 rather than -1 means that when DbType matches neither branch, nothing runs
      // and the final check passes without an error.
      int iRet = 0;

      // The SQL Server and MariaDB branches send identical statement text, because the DELETE and
      // the plain INSERT ... VALUES form are accepted by both databases.
      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        // Removes only the rows of 'STD_PROFILE'. Rows of other profiles in the same table are
        // left untouched.
        iRet = l1.RunCommandUD("DELETE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID_CSV2ORDER='STD_PROFILE'", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        // Each insert runs only if the step before it did not return -1. After a failure, every
        // later insert is skipped and iRet stays -1 until the check at the end of the method.
        if (iRet != -1)
        {
          // Guid.NewGuid().ToString("N") gives 32 hex digits with no hyphens, so each inserted row
          // gets a new ID on every run. The values are spliced into the SQL as string literals, so
          // any edited text must not contain a single quote.
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 5, 'INT_ARTIKEL_NR', 0,	'Artikel-Referenz')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 6,	'INT_ARTIKEL_BEZ', 2,	'Artikelbezeichnung intern')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 15,	'EXT_ARTIKEL_BEZ', 2, 'Artikelbezeichnung extern')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 25,	'BESTELL_DATUM', 3, 'Bestelldatum')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 7,	'MENGE', 4, 'Menge')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 12, 'EAN', 6, 'EAN')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 13,	'PZN',	7,	'PZN')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 14,	'EXT_ARTIKEL_NR', 9, 'Artikelnummer extern')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 38,	'WE_SCHEIN_NR', 10, 'Lieferscheinnummer')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 37,	'WE_DATUM', 12, 'Wareneingangsdatum')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 11,	'MWST', 15, 'MWST')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 9,	'NETTO_PREIS', 16, 'Netto Preis')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 10,	'BRUTTO_PREIS', 17, 'Brutto Preis')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          // EXT_FIELD_NAME here repeats the internal field name 'EXT_LIEFERANT' instead of a
          // separate display label.
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 31,	'EXT_LIEFERANT',	22,	'EXT_LIEFERANT')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 30,	'INT_LIEFERANT', 24, 'interner Kreditor')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          // Last of the 16 inserts. Any row added to this list must also be added to the MariaDB
          // branch so that both databases receive the same mapping.
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 8,	'MENGE_ART',	27,	'Einheit')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
      }
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
      {
        // MariaDB branch. It has to stay line-for-line the same as the SQL Server branch above,
        // including the delete that runs first.
        iRet = l1.RunCommandUD("DELETE FROM SYS_CSV2ORDER_FIELDIDX WHERE ID_CSV2ORDER='STD_PROFILE'", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 5, 'INT_ARTIKEL_NR', 0,	'Artikel-Referenz')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 6,	'INT_ARTIKEL_BEZ', 2,	'Artikelbezeichnung intern')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 15,	'EXT_ARTIKEL_BEZ', 2, 'Artikelbezeichnung extern')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 25,	'BESTELL_DATUM', 3, 'Bestelldatum')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 7,	'MENGE', 4, 'Menge')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 12, 'EAN', 6, 'EAN')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 13,	'PZN',	7,	'PZN')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 14,	'EXT_ARTIKEL_NR', 9, 'Artikelnummer extern')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 38,	'WE_SCHEIN_NR', 10, 'Lieferscheinnummer')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 37,	'WE_DATUM', 12, 'Wareneingangsdatum')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 11,	'MWST', 15, 'MWST')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 9,	'NETTO_PREIS', 16, 'Netto Preis')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 10,	'BRUTTO_PREIS', 17, 'Brutto Preis')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 31,	'EXT_LIEFERANT',	22,	'EXT_LIEFERANT')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 30,	'INT_LIEFERANT', 24, 'interner Kreditor')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + @"', 'STD_PROFILE', 8,	'MENGE_ART',	27,	'Einheit')", "Alter Table SYS_CSV2ORDER_FIELDIDX", _sCategory, 600);
        }
      }

      // Only the final iRet is checked. This is enough because the guarded chain keeps -1 once any
      // statement has failed.
      if (iRet == -1) // Fehler
      {
        // The GUID in the message matches the UpdateUID attribute, so the log entry points to this
        // update step.
        string sEM = "Fehler beim Updatevorgang: 43EB5AF1-39C3-408F-B086-5D7240DF0383 - SYS_CSV2ORDER_FIELDIDX - Set default values";
        // The status message and the log entry are both written before the throw, because the
        // exception ends the method.
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Adds WE_PRUEFUNG to WFPOOL as a non-null integer with default 0, so rows that already exist
    /// get 0 when the column is created.
    /// </summary>
    [UpdateUID("01B4A602-4D3F-4B9B-929A-D020332350DB")]
    private void AlterTable_AddColumn_WFPOOL_AddWE_PRUEFUNG(CL1 l1)
    {
      int iRet = 0;

      // SQL Server takes "add" without COLUMN and default(0). The MariaDB form uses "add Column"
      // and the int(11) display width. Both forms define the same non-null column with default 0.
      if (l1.ConnectionContext.DbType == DBType.SQLServer)
        iRet = l1.RunCommandUD("alter table WFPOOL add  WE_PRUEFUNG int default(0) not null;", "Alter Table WFPOOL add WE_PRUEFUNG", _sCategory, 600);
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
        iRet = l1.RunCommandUD("alter table WFPOOL add Column WE_PRUEFUNG int(11) default 0 not null;", "Alter Table WFPOOL add WE_PRUEFUNG", _sCategory, 600);

      // A DbType other than the two handled types leaves iRet at 0, so the step finishes without
      // running anything and without an error.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: 01B4A602-4D3F-4B9B-929A-D020332350DB - WFPOOL - Alter Table WFPOOL add WE_PRUEFUNG";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Adds the flag column DMS_XML_ONLY to MANDANTEN. NOT NULL together with DEFAULT 0 fills the
    /// existing rows with 0.
    /// </summary>
    [UpdateUID("3EE37065-400A-43DC-829A-1E481F37CA2E")]
    private void AlterTable_Mandanten_addCol_DMS_XML_ONLY(CL1 l1)
    {
      int iRet = 0;

      // The two dialects differ only in the COLUMN keyword and the int(11) width. The descriptions
      // passed as the second argument differ in the same way.
      if (l1.ConnectionContext.DbType == DBType.SQLServer)
        iRet = l1.RunCommandUD("alter table MANDANTEN add DMS_XML_ONLY int not null default 0;", "Alter table MANDANTEN add DMS_XML_ONLY", _sCategory, 600);
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
        iRet = l1.RunCommandUD("alter table MANDANTEN add column DMS_XML_ONLY int(11) not null default 0;", "Alter table MANDANTEN add column DMS_XML_ONLY", _sCategory, 600);

      // Reached with -1 only when the single ALTER failed. For any other return value the method
      // ends without further action.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: 3EE37065-400A-43DC-829A-1E481F37CA2E - MANDANTEN.DMS_XML_ONLY";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Adds KONTENVORSCHLAG as a nullable bigint to SYS_BU_WK. Because there is no default,
    /// existing rows hold NULL. The two steps that follow add the same column to SYS_BU_WK_ARC and
    /// SYS_EXT_WE.
    /// </summary>
    [UpdateUID("7A0C74B6-E2B5-46B7-B637-FCBBDEAED5BC")]
    private void AlterTable_SYS_BU_WK_addCol_KONTENVORSCHLAG(CL1 l1)
    {
      int iRet = 0;

      // Unlike most steps in this file, the call is spread over several lines, but the arguments
      // are the same: statement, description, _sCategory and 600.
      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        iRet = l1.RunCommandUD("alter table SYS_BU_WK add KONTENVORSCHLAG bigint;",
                               "Alter table SYS_BU_WK add KONTENVORSCHLAG", 
                               _sCategory,
                               600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
      {
        iRet = l1.RunCommandUD("alter table SYS_BU_WK add column KONTENVORSCHLAG bigint;",
                               "Alter table SYS_BU_WK add column KONTENVORSCHLAG", 
                               _sCategory, 
                               600);
      }

      // A DbType other than SQL Server or MariaDB skips both branches, so iRet stays 0 and no
      // exception is thrown.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: 7A0C74B6-E2B5-46B7-B637-FCBBDEAED5BC - SYS_BU_WK.KONTENVORSCHLAG";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Applies the same nullable bigint KONTENVORSCHLAG column to SYS_BU_WK_ARC, so that this table
    /// has the same column as SYS_BU_WK.
    /// </summary>
    [UpdateUID("5F81455F-11B5-4672-B74E-D5FE0458D17B")]
    private void AlterTable_SYS_BU_WK_ARC_addCol_KONTENVORSCHLAG(CL1 l1)
    {
      int iRet = 0;

      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        iRet = l1.RunCommandUD("alter table SYS_BU_WK_ARC add KONTENVORSCHLAG bigint;",
                               "Alter table SYS_BU_WK_ARC add KONTENVORSCHLAG",
                               _sCategory,
                               600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
      {
        iRet = l1.RunCommandUD("alter table SYS_BU_WK_ARC add column KONTENVORSCHLAG bigint;",
                               "Alter table SYS_BU_WK_ARC add column KONTENVORSCHLAG",
                               _sCategory,
                               600);
      }

      // Failure here raises its own GUID, so a log entry tells which of the three KONTENVORSCHLAG
      // steps failed.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: 5F81455F-11B5-4672-B74E-D5FE0458D17B - SYS_BU_WK_ARC.KONTENVORSCHLAG";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Third KONTENVORSCHLAG step, for SYS_EXT_WE. The column definition is the same as in the two
    /// steps before it.
    /// </summary>
    [UpdateUID("AF874B55-92CC-4346-80C6-52E03F49D0F9")]
    private void AlterTable_SYS_EXT_WE_addCol_KONTENVORSCHLAG(CL1 l1)
    {
      int iRet = 0;

      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        iRet = l1.RunCommandUD("alter table SYS_EXT_WE add KONTENVORSCHLAG bigint;",
                               "Alter table SYS_EXT_WE add KONTENVORSCHLAG",
                               _sCategory,
                               600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
      {
        iRet = l1.RunCommandUD("alter table SYS_EXT_WE add column KONTENVORSCHLAG bigint;",
                               "Alter table SYS_EXT_WE add column KONTENVORSCHLAG",
                               _sCategory,
                               600);
      }

      // The same error path as the other steps: status message, then error log, then exception.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: AF874B55-92CC-4346-80C6-52E03F49D0F9 - SYS_EXT_WE.KONTENVORSCHLAG";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Adds two non-null integer flags with default 0 to MANDANTEN: first DMS_WITHANNOBRANDING,
    /// then DMS_WITHORIGINS. If the first ALTER returns -1, the second is not attempted.
    /// </summary>
    [UpdateUID("2FB9F4EF-2404-46D1-9022-091026B7F281")]
    private void AlterTable_MANDANTEN_Add_Cols_DMS_WITHORIGINS_ANNOBRANDING(CL1 l1)
    {
      int iRet = 0;

      // Only SQL Server is tested by name here. Every other DbType falls into the else branch and
      // gets the ADD COLUMN form, unlike the else-if MariaDB branches elsewhere in this file.
      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        iRet = l1.RunCommandUD("ALTER TABLE MANDANTEN ADD DMS_WITHANNOBRANDING INT NOT NULL DEFAULT 0;"
                             , "Alter Table MANDANTEN add DMS_WITHANNOBRANDING"
                             , _sCategory
                             , 600);

        // Chains the second column onto the first. If the first fails, iRet keeps -1, the second
        // is skipped and the error path below is reached.
        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("ALTER TABLE MANDANTEN ADD DMS_WITHORIGINS INT NOT NULL DEFAULT 0;"
                                , "Alter Table MANDANTEN add DMS_WITHORIGINS"
                                , _sCategory
                                , 600);
        }
      }
      else
      {
        // The statements differ from the SQL Server branch only by the COLUMN keyword, and the
        // column order is kept the same.
        iRet = l1.RunCommandUD("ALTER TABLE MANDANTEN ADD COLUMN DMS_WITHANNOBRANDING INT NOT NULL DEFAULT 0;"
                             , "Alter Table MANDANTEN add column DMS_WITHANNOBRANDING"
                             , _sCategory
                             , 600);

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("ALTER TABLE MANDANTEN ADD COLUMN DMS_WITHORIGINS INT NOT NULL DEFAULT 0;"
                                , "Alter Table MANDANTEN add column DMS_WITHORIGINS"
                                , _sCategory
                                , 600);
        }
      }

      // One message covers both columns, so it does not say which of the two ALTER statements
      // failed.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: 2FB9F4EF-2404-46D1-9022-091026B7F281 - Alter Table DMS_WITHORIGINS_ANNOBRANDING ";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Adds a nullable text column ORIGIN to SYS_ORDER. Both dialects pass the same description,
    /// "Alter Table SYS_ORDER".
    /// </summary>
    [UpdateUID("D6D963F9-D8CF-4E4B-A599-54C264AF9755")]
    private void AlterTable_SYS_ORDER_addCols_Origin(CL1 l1)
    {
      int iRet = 0;

      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        // SQL Server uses "add ORIGIN text" without the COLUMN keyword. The MariaDB branch below
        // adds the keyword, which is the only difference between the two.
        iRet = l1.RunCommandUD("alter table SYS_ORDER add ORIGIN text;"
                             , "Alter Table SYS_ORDER"
                             , _sCategory
                             , 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
      {
        iRet = l1.RunCommandUD("alter table SYS_ORDER add column ORIGIN text;"
                             , "Alter Table SYS_ORDER"
                             , _sCategory
                             , 600);
      }

      // A DbType that is neither SQL Server nor MariaDB leaves iRet at 0, so the step passes
      // without changing the table.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: D6D963F9-D8CF-4E4B-A599-54C264AF9755 - SYS_ORDER - Add Colls Origin";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }



    /// <summary>
    /// Adds four nullable int columns to SYS_ORDER in a fixed order: MANDNR, KANZLEI, FIBU,
    /// BETRIEBNR. All four ALTERs share the description "Alter Table SYS_ORDER", so a status
    /// message alone does not show which column was being added.
    /// </summary>
    [UpdateUID("607AC22C-1F05-47AE-AA46-3012F8A0F56B")]
    private void AlterTable_SYS_ORDER_addCols_MandData(CL1 l1)
    {
      int iRet = 0;

      // Each later ALTER is guarded by iRet != -1. For example, if KANZLEI fails, FIBU and
      // BETRIEBNR are not attempted, and MANDNR stays added.
      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        iRet = l1.RunCommandUD("alter table SYS_ORDER add MANDNR int;"
                             , "Alter Table SYS_ORDER"
                             , _sCategory
                             , 600);

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("alter table SYS_ORDER add KANZLEI int;"
                               , "Alter Table SYS_ORDER"
                               , _sCategory
                               , 600);
        }

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("alter table SYS_ORDER add FIBU int;"
                               , "Alter Table SYS_ORDER"
                               , _sCategory
                               , 600);
        }

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("alter table SYS_ORDER add BETRIEBNR int;"
                               , "Alter Table SYS_ORDER"
                               , _sCategory
                               , 600);
        }
      }
      else if (l1.ConnectionContext.DbType == DBType.MariaDB)
      {
        // MariaDB branch with the COLUMN keyword. It must list the same four columns in the same
        // order as the SQL Server branch.
        iRet = l1.RunCommandUD("alter table SYS_ORDER add column MANDNR int;"
                             , "Alter Table SYS_ORDER"
                             , _sCategory
                             , 600);

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("alter table SYS_ORDER add column KANZLEI int;"
                               , "Alter Table SYS_ORDER"
                               , _sCategory
                               , 600);
        }

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("alter table SYS_ORDER add column FIBU int;"
                               , "Alter Table SYS_ORDER"
                               , _sCategory
                               , 600);


        }

        if (iRet != -1)
        {
          iRet = l1.RunCommandUD("alter table SYS_ORDER add column BETRIEBNR int;"
                               , "Alter Table SYS_ORDER"
                               , _sCategory
                               , 600);
        }
      }

      // The check uses the last iRet, which the guarded chain holds at -1 after any of the four
      // ALTERs has failed.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: 607AC22C-1F05-47AE-AA46-3012F8A0F56B - SYS_ORDER - Add Colls MandData";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }




    /// <summary>
    /// Creates the SYS_ORDER table from statement text stored as members of the L1.MSSQL and
    /// L1.MYSQL types, not from inline SQL. Every DbType other than SQL Server uses the MYSQL text.
    /// </summary>
    [UpdateUID("BCCE9D1B-F525-4407-B66D-8B96B2C5B878")]
    private void CreateTable_SYS_ORDER(CL1 l1)
    {
      int iRet = 0;

      if (l1.ConnectionContext.DbType == DBType.SQLServer)
      {
        // The global:: prefix makes the compiler look up the root-level L1 namespace. Without it,
        // "L1" inside namespace Dralalio.L1 would be resolved against this enclosing namespace
        // first.
        iRet = l1.RunCommandUD(global::L1.MSSQL.MSSQL_CreateTable_SYS_ORDER
                             , "Create Table SYS_ORDER"
                             , _sCategory
                             , 600);
      }
      else
      {
        // The else branch has no MariaDB test, so this text is used for any connection that is not
        // SQL Server.
        iRet = l1.RunCommandUD(global::L1.MYSQL.MYSQL_CreateTable_SYS_ORDER
                             , "Create Table SYS_ORDER"
                             , _sCategory
                             , 600);
      }

      // On failure, the error is reported the same way as in the ALTER steps, with this step's own
      // GUID in the message.
      if (iRet == -1) // Fehler
      {
        string sEM = "Fehler beim Updatevorgang: BCCE9D1B-F525-4407-B66D-8B96B2C5B878 - Create Table SYS_ORDER ";
        l1.FireStausMessage(sEM, _sCategory, false);
        CLogger.WriteLogEntry(LogEntryType.Error, sEM);
        throw new Exception(sEM);
      }
    }


  }
}
