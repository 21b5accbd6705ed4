/*
 * Applies database schema updates. Each private method carries an UpdateUID attribute with its
 * identifier and runs one or more DDL statements through l1.RunCommandUD to add columns, tables,
 * views or indexes. Most methods use SQL Server syntax when l1.ConnectionContext.DbType is
 * MS_SQL_SERVER and MySQL-style syntax for any other type. A return of -1 from RunCommandUD counts
 * as failure: the method logs a German error text containing its identifier via CLogger and throws
 * a new Exception with that text. Several steps use objects created by others, such as the INAKTIV
 * column, the SYS_KONTEN_VORSCHLAG table and the V_DOC_LOCKS view, so those must already exist.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Dralalio;
using Dralalio.Context;
using UAManagement;
using UAManagement.Logging;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Adds the LOCKED and LOCK_TIME columns to SYS_DMS_HEFT, but only for SQL Server and
        /// MySQL. For any other DbType the method does nothing and returns normally. Both dialects
        /// accept ADD without COLUMN, so one statement text serves both.
        /// </summary>
        [UpdateUID("1EE17FB5-1355-4DA2-B705-BA2762F22524")]
        private void Update_SysDMSHeftLock(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER || l1.ConnectionContext.DbType == DBType.MYSQL)
                {
                    // The SQL contains no braces, so string.Format with an empty argument array
                    // returns it unchanged. A literal brace added later would have to be doubled,
                    // or Format throws a FormatException.
                    if (l1.RunCommandUD(string.Format(
                        "ALTER TABLE SYS_DMS_HEFT Add LOCKED varchar(255)", new object[] { }), "Update SYS_DMS_HEFT", _sCategory, 600) == -1)
                    {
                        // The empty exception only jumps to the catch block below, which replaces
                        // it with the logged message. A failure on LOCKED therefore skips adding
                        // LOCK_TIME.
                        throw new Exception();
                    }
                    if (l1.RunCommandUD(string.Format(
                        "ALTER TABLE SYS_DMS_HEFT Add LOCK_TIME datetime", new object[] { }), "Update SYS_DMS_HEFT", _sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }

            }
            catch (Exception ex)
            {
                // Every exception from the try block ends up here, including one thrown by
                // RunCommandUD itself, and all are reported with this same text. The original
                // cause is not carried into the new exception.
                string sLogEntry = "Fehler beim Updatevorgang: 1EE17FB5-1355-4DA2-B705-BA2762F22524";
                CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                throw new Exception(sLogEntry);
            }
        }

        /// <summary>
        /// Adds a non-null INAKTIV flag with default 0 to BENUTZER, so existing users get 0.
        /// V_BENUTZERRECHTE and V_BENUTZERRECHTE_VIEWER filter on BENUTZER.INAKTIV=0 and need this
        /// column. This method has no try block, so an exception thrown by RunCommandUD reaches the
        /// caller unchanged; only a -1 return is logged.
        /// </summary>
        [UpdateUID("0DFD91C7-78FC-41A2-B0C2-7B8C3BF5D086")]
        private void Alter_Table_BENUTZER_Add_INAKTIV(CL1 l1)
        {
            int iResult = 0;
            if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
            {
                iResult = l1.RunCommandUD(string.Format(
                   "ALTER TABLE BENUTZER ADD INAKTIV INT NOT NULL DEFAULT 0;", new object[] { }), "Alter Table BENUTZER_Add_INAKTIV", _sCategory, 600);
            }
            else
            {
                // Every DbType other than SQL Server takes this branch, which uses MySQL syntax:
                // ADD COLUMN and the INT(11) display width.
                iResult = l1.RunCommandUD(string.Format(
                    "ALTER TABLE BENUTZER ADD COLUMN INAKTIV INT(11) NOT NULL DEFAULT 0;", new object[] { }), "Alter Table BENUTZER_Add_INAKTIV", _sCategory, 600);
            }
            // Only -1 counts as failure; any other result is accepted.
            if (iResult == -1)
            {
                string sLogEntry = "Fehler beim Updatevorgang: 0DFD91C7-78FC-41A2-B0C2-7B8C3BF5D086:BENUTZER_Add_INAKTIV";
                CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                throw new Exception(sLogEntry);
            }
        }

        /// <summary>
        /// Adds LAST_PING to LICAKT as a nullable timestamp. Its default is the current time at
        /// insert: getdate() on SQL Server and CURRENT_TIMESTAMP for other types.
        /// </summary>
        [UpdateUID("72B2405F-CBD9-4F1C-9539-70F9F67DFF82")]
        private void AlterTables_LIC_MANAGEMENT(CL1 l1)
        {
            try
            {

                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE LICAKT ADD LAST_PING DATETIME NULL DEFAULT (getdate())", "Alter Table LICUSER", _sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE LICAKT ADD COLUMN LAST_PING TIMESTAMP NULL DEFAULT CURRENT_TIMESTAMP", "Alter Table LICUSER", _sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch
            {
                // The parameterless catch treats every exception the same way. The text goes first
                // to l1.FireStausMessage, then to the log, and is then thrown as a new exception.
                string sLogEntry = "Fehler beim Updatevorgang: 72B2405F-CBD9-4F1C-9539-70F9F67DFF82";
                l1.FireStausMessage(sLogEntry, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                throw new Exception(sLogEntry);
            }
        }

        /// <summary>
        /// Creates V_BENUTZERRECHTE, with one row per active user (KUERZEL) and ARO. Each row holds
        /// the minimum LESEN, SCHREIBEN and LOESCHEN value over all active groups of that user.
        /// Example: a user in group A with LESEN 1 and group B with LESEN 0 for the same ARO gets
        /// LESEN 0. Inactive users and groups drop out through the INAKTIV=0 join conditions, so
        /// BENUTZER.INAKTIV and GRUPPE.INAKTIV must exist before this runs.
        /// </summary>
        [UpdateUID("59345280-BF5E-4611-A573-514606BBA1A6")]
        private void CreateBENUTZERRECHTEView(CL1 l1)
        {
            try
            {
                string sql;
                // SQL Server does not accept a select-list alias in GROUP BY. This version
                // therefore computes ARO inside the derived table BEN_RECHTE and groups the outer
                // query by its columns.
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    // GRUPPENRECHTE is joined three times on the same NAME and ARO. Because these
                    // are inner joins on equality, the three ARO values are equal in every row, so
                    // the CASE yields that shared ARO.
                    sql =
                        @"
create view V_BENUTZERRECHTE as select KUERZEL, ARO, MIN(LESEN) as LESEN, MIN(SCHREIBEN) as SCHREIBEN, MIN(LOESCHEN) as LOESCHEN from
(
select 
GRPBEN.BENKUERZEL as KUERZEL,
CASE WHEN GR_LOESCHEN.ARO is null THEN
      CASE WHEN GR_SCHREIBEN.ARO is NULL THEN
        GR_LESEN.ARO
      ELSE
            GR_SCHREIBEN.ARO
      END
ELSE 
      GR_LOESCHEN.ARO
END 
as ARO,

GR_LESEN.LESEN as LESEN,
GR_SCHREIBEN.SCHREIBEN as SCHREIBEN,
GR_LOESCHEN.LOESCHEN as LOESCHEN

from 

BENUTZER

inner join

GRPBEN 

on

BENUTZER.KUERZEL=GRPBEN.BENKUERZEL and
BENUTZER.INAKTIV=0

inner join 

GRUPPE

on

GRUPPE.NAME=GRPBEN.GRPNAME and
GRUPPE.INAKTIV=0

inner join

GRUPPENRECHTE as GR_LESEN

on

GR_LESEN.NAME=GRPBEN.GRPNAME 

inner join

GRUPPENRECHTE as GR_SCHREIBEN

on

GR_SCHREIBEN.NAME=GR_LESEN.NAME and
GR_SCHREIBEN.ARO=GR_LESEN.ARO 

inner join 

GRUPPENRECHTE as GR_LOESCHEN

on 

GR_SCHREIBEN.NAME=GR_LOESCHEN.NAME and
GR_SCHREIBEN.ARO=GR_LOESCHEN.ARO 


) as BEN_RECHTE


group by KUERZEL, ARO";
                }
                else
                {
                    // MySQL accepts the ARO alias in GROUP BY, so this version aggregates in a
                    // single query with MIN applied directly. It produces the same columns as the
                    // SQL Server text.
                    sql =
                        @"
create view V_BENUTZERRECHTE as select 
GRPBEN.BENKUERZEL as KUERZEL,
CASE WHEN GR_LOESCHEN.ARO is null THEN
      CASE WHEN GR_SCHREIBEN.ARO is NULL THEN
        GR_LESEN.ARO
      ELSE
            GR_SCHREIBEN.ARO
      END
ELSE 
      GR_LOESCHEN.ARO
END 
as ARO,

MIN(GR_LESEN.LESEN) as LESEN,
MIN(GR_SCHREIBEN.SCHREIBEN) as SCHREIBEN,
MIN(GR_LOESCHEN.LOESCHEN) as LOESCHEN

from 

BENUTZER

inner join

GRPBEN 

on

BENUTZER.KUERZEL=GRPBEN.BENKUERZEL and
BENUTZER.INAKTIV=0

inner join 

GRUPPE

on

GRUPPE.NAME=GRPBEN.GRPNAME and
GRUPPE.INAKTIV=0

inner join

GRUPPENRECHTE as GR_LESEN

on

GR_LESEN.NAME=GRPBEN.GRPNAME 

inner join

GRUPPENRECHTE as GR_SCHREIBEN

on

GR_SCHREIBEN.NAME=GR_LESEN.NAME and
GR_SCHREIBEN.ARO=GR_LESEN.ARO 

inner join 

GRUPPENRECHTE as GR_LOESCHEN

on 

GR_SCHREIBEN.NAME=GR_LOESCHEN.NAME and
GR_SCHREIBEN.ARO=GR_LOESCHEN.ARO 


group by KUERZEL, ARO";
                }
                // The whole view definition is sent as one command. A -1 leads to the catch, which
                // reports and throws with this method's identifier.
                if (l1.RunCommandUD(sql,
                    "Create View 'V_BENUTZERRECHTE'", _sCategory, 600) == -1)
                {
                    throw new Exception();
                }
            }
            catch
            {
                string sLogEntry = "Fehler beim Updatevorgang: 59345280-BF5E-4611-A573-514606BBA1A6";
                l1.FireStausMessage(sLogEntry, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                throw new Exception(sLogEntry);
            }
        }

        /// <summary>
        /// Creates V_BENUTZERRECHTE_VIEWER, listing KUERZEL, ARO and LESEN for active users in
        /// active groups, without grouping. A user in several groups therefore gets one row per
        /// group right and can appear several times for the same ARO. The same text is used for
        /// every DbType.
        /// </summary>
        [UpdateUID("05D92787-9621-48CA-B1D3-402EF3E50105")]
        private void CreateBENUTZERRECHTE_VIEWERView(CL1 l1)
        {
            try
            {
                string sql =
                    @"
CREATE VIEW V_BENUTZERRECHTE_VIEWER as
select 
GRPBEN.BENKUERZEL as KUERZEL,
GRUPPENRECHTE.ARO,
GRUPPENRECHTE.LESEN

from 

BENUTZER

inner join

GRPBEN 

on

BENUTZER.KUERZEL=GRPBEN.BENKUERZEL and BENUTZER.INAKTIV=0

inner join 

GRUPPE

on

GRUPPE.NAME=GRPBEN.GRPNAME and GRUPPE.INAKTIV=0

inner join

GRUPPENRECHTE 

on

GRUPPENRECHTE.NAME=GRPBEN.GRPNAME 
";


                if (l1.RunCommandUD(sql,
                    "Create View 'V_BENUTZERRECHTE_VIEWER'", _sCategory, 600) == -1)
                {
                    throw new Exception();
                }
            }
            catch
            {
                string sLogEntry = "Fehler beim Updatevorgang: 05D92787-9621-48CA-B1D3-402EF3E50105";
                l1.FireStausMessage(sLogEntry, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                throw new Exception(sLogEntry);
            }
        }

        /// <summary>
        /// Adds JOBSRV_ALLOWED with default 0 to MANDANTEN.
        /// </summary>
        [UpdateUID("32FB8FFE-9B5B-41BF-9D5C-1F4A3B1F8175")]
        private void AlterTable_MANDANTEN(CL1 l1)
        {
            int iResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    // The assignment inside the condition keeps the result in iResult, which the
                    // catch block checks.
                    if ((iResult = l1.RunCommandUD("alter table MANDANTEN add JOBSRV_ALLOWED int default 0;", "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler beim Anpassen der MANDANTEN-Tabelle!");
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD("alter table MANDANTEN add column JOBSRV_ALLOWED int default 0;", "Alter Table MANDANTEN", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler beim Anpassen der MANDANTEN-Tabelle!");
                    }
                }
            }
            catch(Exception ex)
            {
                // Only a -1 result is logged and rethrown. If RunCommandUD throws on its own,
                // iResult is still 0, so the exception is swallowed here and the method returns as
                // if it had succeeded.
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 32FB8FFE-9B5B-41BF-9D5C-1F4A3B1F8175 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        /// <summary>
        /// Adds UKNR, a non-null int with default -1, to SYS_KONTEN_VORSCHLAG, so existing rows get
        /// -1. The table is created by CreateTables_SplitRegeln. Any failure is reported and
        /// rethrown the same way as in AlterTables_LIC_MANAGEMENT.
        /// </summary>
        [UpdateUID("X7787466-60DB-4014-B40A-9D263172228X")]
        private void AlterTable_SYS_KONTEN_VORSCHLAG2(CL1 l1)
        {
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_KONTEN_VORSCHLAG ADD UKNR int NOT NULL DEFAULT -1", "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if (l1.RunCommandUD("ALTER TABLE SYS_KONTEN_VORSCHLAG ADD COLUMN UKNR int NOT NULL DEFAULT -1", "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600) == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch
            {
                string sLogEntry = "Fehler beim Updatevorgang: X7787466-60DB-4014-B40A-9D263172228X";
                l1.FireStausMessage(sLogEntry, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                throw new Exception(sLogEntry);
            }
        }

        /// <summary>
        /// Sets a default of -1 on the existing KONTO and BU columns of SYS_KONTEN_VORSCHLAG.
        /// Stored rows keep their values; only later inserts that omit these columns get -1.
        /// </summary>
        [UpdateUID("C7787466-60DB-4014-B40A-9D2631722285")]
        private void AlterTable_SYS_KONTEN_VORSCHLAG(CL1 l1)
        {
            int iResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {

                    // SQL Server sets a column default by adding a named DEFAULT constraint. Both
                    // statements go in one command, so a single result covers both.
                    if ((iResult = l1.RunCommandUD(
@"alter table SYS_KONTEN_VORSCHLAG add constraint DF_SYS_KONTEN_VORSCHLAG_KONTO default -1 for KONTO;
alter table SYS_KONTEN_VORSCHLAG add constraint DF_SYS_KONTEN_VORSCHLAG_BU default -1 for BU;"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler beim Anpassen der SYS_KONTEN_VORSCHLAG-Tabelle!");
                    }
                }
                else
                {
                    // MySQL's MODIFY restates each column's whole definition, so the type int is
                    // repeated alongside the new default. Attributes not written here, such as NOT
                    // NULL, are not kept.
                    if ((iResult = l1.RunCommandUD(
@"alter table SYS_KONTEN_VORSCHLAG modify KONTO int default -1, modify BU int default -1;"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler beim Anpassen der SYS_KONTEN_VORSCHLAG-Tabelle!");
                    }
                }
            }
            catch (Exception ex)
            {
                // As in AlterTable_MANDANTEN, an exception thrown by RunCommandUD itself leaves
                // iResult at 0 and is swallowed.
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: C7787466-60DB-4014-B40A-9D2631722285 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        /// <summary>
        /// Adds VORSCHLAG_UID to SYS_REGELN, then creates SYS_KONTEN_VORSCHLAG keyed by UID. The
        /// other SYS_KONTEN_VORSCHLAG methods alter this table and need it to exist. A -1 on the
        /// column step throws before the table is created.
        /// </summary>
        [UpdateUID("7C09762D-81D2-4614-AEFB-9D44B8CC60F8")]
        private void CreateTables_SplitRegeln(CL1 l1)
        {
            int iResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    if ((iResult = l1.RunCommandUD(string.Format(
                        "ALTER TABLE SYS_REGELN ADD VORSCHLAG_UID varchar(255) NULL", new object[] { }), "Alter Table SYS_REGELN", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler beim Anpassen der SYS_REGELN-Tabelle!");
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD(string.Format(
                        "ALTER TABLE SYS_REGELN ADD COLUMN VORSCHLAG_UID varchar(255) NULL", new object[] { }), "Alter Table BENUTZER_Add_INAKTIV", _sCategory, 600)) == -1)
                    {
                        throw new Exception("Fehler beim Anpassen der SYS_REGELN-Tabelle!");
                    }
                }

                // CREATE TABLE uses the same text for every DbType. KONTO and BU are created
                // nullable with no default; AlterTable_SYS_KONTEN_VORSCHLAG later gives them -1
                // defaults.
                if ((iResult = l1.RunCommandUD(string.Format(
                        @"
CREATE TABLE SYS_KONTEN_VORSCHLAG(
UID varchar(64) NOT NULL,
KONTO int NULL,
BU int NULL,
KOST1 varchar(255) NULL,
KOST2 varchar(255) NULL,
PRIMARY KEY(UID))
                ", new object[] { }), "Create Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                {
                    throw new Exception("Fehler beim Erstellen der SYS_KONTEN_VORSCHLAG-Tabelle!");
                }
            }
            catch(Exception ex)
            {
                // iResult holds the result of whichever step ran last, so a -1 from either step is
                // logged. That step's message is appended after the identifier.
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 7C09762D-81D2-4614-AEFB-9D44B8CC60F8 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        /// <summary>
        /// Creates the document lock tables and two views over them, in a fixed order. Each view
        /// selects from objects created earlier in this method, so V_DOC_LOCKS cannot be created
        /// before V_ASSOCIATED_DOC_LOCKS. A -1 at any step skips the rest, and objects already
        /// created are not removed here.
        /// </summary>
        [UpdateUID("839A4279-3AA2-46D6-96FD-1AB68D9D43AF")]
        private void CreateTables_LOCK(CL1 l1)
        {
            int iResult = 0;

            try
            {
                // The primary key (DOC_UID, KUERZEL) allows one lock row per document and user.
                // The key rejects a second row for the same user and document.
                if ((iResult = l1.RunCommandUD(string.Format(
                    @"
CREATE TABLE SYS_ARC_DOC_LOCKS(
	DOC_UID varchar(64) NOT NULL,
	KUERZEL varchar(12) NOT NULL,
	LOCK_MODE int NOT NULL,
	CHECK_OUT_PATH varchar(255) NOT NULL,
	LOCK_TIME datetime NOT NULL,
 PRIMARY KEY  
(
	DOC_UID ASC,
	KUERZEL ASC
)
)", new object[] { }), "SYS_ARC_DOC_LOCKS", _sCategory, 600)) == -1)
                {
                    throw new Exception();
                }

                // Keyed by (LOCK_DOC_UID, KUERZEL, POS), so one lock can list several file paths,
                // numbered by POS.
                if ((iResult = l1.RunCommandUD(string.Format(
                    @"
CREATE TABLE SYS_OUTSOURCED_DOCS(
	LOCK_DOC_UID varchar(64) NOT NULL,
	KUERZEL varchar(12) NOT NULL,
	POS int NOT NULL,
	FILE_PATH varchar(256) NOT NULL,
 PRIMARY KEY 
(
	LOCK_DOC_UID ASC,
	KUERZEL ASC,
	POS ASC
)
)", new object[] { }), "SYS_OUTSOURCED_DOCS", _sCategory, 600)) == -1)
                {
                    throw new Exception();
                }

                // Joins SYS_SUCHTAB to itself on UID_BASE, so every document sees the locks on all
                // documents sharing its UID_BASE. Example: documents A and B share a UID_BASE and
                // B is locked. The view then has one row with DOC_UID A and LOCKED_DOC_UID B, and
                // another with DOC_UID B and LOCKED_DOC_UID B.
                if ((iResult = l1.RunCommandUD(string.Format(
                    @"
create view V_ASSOCIATED_DOC_LOCKS as
select CURRENT_DOC.UID_THIS as DOC_UID, LOCKED_DOCS.DOC_UID as LOCKED_DOC_UID, LOCKED_DOCS.LOCK_MODE as LOCKED_DOC_LOCK_MODE,  LOCKED_DOCS.KUERZEL as LOCKED_DOC_KUERZEL, LOCKED_DOCS.CHECK_OUT_PATH as LOCKED_DOC_CHECK_OUT_PATH, LOCKED_DOCS.LOCK_TIME as LOCKED_DOC_LOCK_TIME  from 
SYS_SUCHTAB as CURRENT_DOC
inner join
SYS_SUCHTAB as BASE_DOCS 
on (CURRENT_DOC.UID_BASE=BASE_DOCS.UID_BASE)
inner join SYS_ARC_DOC_LOCKS as LOCKED_DOCS
on (BASE_DOCS.UID_THIS=LOCKED_DOCS.DOC_UID)
", new object[] { }), "V_ASSOCIATED_DOC_LOCKS", _sCategory, 600)) == -1)
                {
                    throw new Exception();
                }

                // Keeps each document's own locks, plus locks on related documents whose mode is 2
                // or 3. In the example above, the row for A carrying B's lock stays only if B's
                // LOCK_MODE is 2 or 3.
                if ((iResult = l1.RunCommandUD(string.Format(
                    @"
create view V_DOC_LOCKS as
select * from V_ASSOCIATED_DOC_LOCKS
where  DOC_UID = LOCKED_DOC_UID OR LOCKED_DOC_LOCK_MODE=2 OR LOCKED_DOC_LOCK_MODE=3
", new object[] { }), "V_DOC_LOCKS", _sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // Steps that throw an empty exception contribute .NET's default exception message,
                // so that text follows the newline in the log entry.
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 839A4279-3AA2-46D6-96FD-1AB68D9D43AF \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        /// <summary>
        /// Creates V_DOC_LOCKS_AGR, with one row per DOC_UID holding the smallest
        /// LOCKED_DOC_LOCK_MODE among its rows in V_DOC_LOCKS; CreateTables_LOCK must have created
        /// that view. Example: modes 3 and 1 for one document give LOCK_MODE 1.
        /// </summary>
        [UpdateUID("6DA11A0C-AE94-44D2-B7B5-686BF6001514")]
        private void CreateView_V_DOC_LOCKS_AGR(CL1 l1)
        {
            int iResult = 0;

            try
            {
                if ((iResult = l1.RunCommandUD(string.Format(
                    @"
create view V_DOC_LOCKS_AGR as
select DOC_UID, MIN(LOCKED_DOC_LOCK_MODE) as LOCK_MODE from V_DOC_LOCKS group by DOC_UID
", new object[] { }), "V_DOC_LOCKS_AGR", _sCategory, 600)) == -1)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 6DA11A0C-AE94-44D2-B7B5-686BF6001514 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        /// <summary>
        /// Creates five single-column indexes on the STAPEL_ID, MAPPEN_ID, PAGE_ID and HEFT_ID
        /// columns of SYS_MAPPEN, SYS_DMS_HEFT, SYS_DMS_DOC and SYS_DMS_PAGES. These calls pass
        /// 1800 where the other methods pass 600.
        /// </summary>
        [UpdateUID("07E3FFF1-55F2-487F-8DA2-EBB71AEDBCB6")]
        private void CreateIndexForLoadStackJoin(CL1 l1)
        {
            int iResult = 0;

            try
            {
                string sSql = "";

                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {

                    // ALLOW_PAGE_LOCKS=OFF is SQL Server index syntax that forbids page-level
                    // locks on the index. The else branch leaves out the WITH clause, which MySQL
                    // does not accept.
                    sSql = @"CREATE INDEX idx_SYS_MAPPEN_STAPEL_ID ON SYS_MAPPEN (STAPEL_ID) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_HEFT_STAPEL_ID ON SYS_DMS_HEFT (STAPEL_ID) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_HEFT_MAPPEN_ID ON SYS_DMS_HEFT (MAPPEN_ID) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_DOC_PAGE_ID ON SYS_DMS_DOC (PAGE_ID) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_PAGES_HEFT_ID ON SYS_DMS_PAGES (HEFT_ID) WITH( ALLOW_PAGE_LOCKS=OFF)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {

                    // Same index names and columns as the SQL Server branch, without the WITH
                    // option.
                    sSql = @"CREATE INDEX idx_SYS_MAPPEN_STAPEL_ID ON SYS_MAPPEN (STAPEL_ID)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_HEFT_STAPEL_ID ON SYS_DMS_HEFT (STAPEL_ID)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_HEFT_MAPPEN_ID ON SYS_DMS_HEFT (MAPPEN_ID)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_DOC_PAGE_ID ON SYS_DMS_DOC (PAGE_ID)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }

                    sSql = @"CREATE INDEX idx_SYS_DMS_PAGES_HEFT_ID ON SYS_DMS_PAGES (HEFT_ID)";
                    if ((iResult = l1.RunCommandUD(sSql, "Create Index", _sCategory, 1800)) == -1)
                    {
                        throw new Exception();
                    }
                }

            }
            catch (Exception ex)
            {
                // The method stops at the first -1. Indexes created before the failing statement
                // remain in place.
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 07E3FFF1-55F2-487F-8DA2-EBB71AEDBCB6 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }


        #region [MISAREL]

        /// <summary>
        /// Adds VORSCHLAG_UID to LIEFERANTEN, and the non-null int columns BETRAG_TYP, STEUER_SATZ
        /// and MINUS_GUTSCHRIFT with default 0 to SYS_KONTEN_VORSCHLAG, so existing rows get 0. The
        /// four statements run in order, and a -1 skips the rest.
        /// </summary>
        [UpdateUID("A9718AF2-9C29-42F0-98A1-E3186EE7B535")]
        private void AlterTableLiefernatenVorschlag(CL1 l1)
        {
            int iResult = 0;

            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    if ((iResult = l1.RunCommandUD(
                        @"alter table LIEFERANTEN Add VORSCHLAG_UID varchar(64) NULL"
                        , "Alter Table LIEFERNATEN", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add BETRAG_TYP int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add STEUER_SATZ int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add MINUS_GUTSCHRIFT int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }


                }
                else
                {
                    // Same four columns, using MySQL's ADD COLUMN form.
                    if ((iResult = l1.RunCommandUD(
                        @"alter table LIEFERANTEN Add Column VORSCHLAG_UID varchar(64) NULL"
                        , "Alter Table LIEFERNATEN", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add Column BETRAG_TYP int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add Column STEUER_SATZ int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }

                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add Column MINUS_GUTSCHRIFT int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }


                }

            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: A9718AF2-9C29-42F0-98A1-E3186EE7B535 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }

        }

        /// <summary>
        /// Adds BUCHUNGS_ART, a non-null int with default 0, to SYS_KONTEN_VORSCHLAG, so existing
        /// rows get 0.
        /// </summary>
        [UpdateUID("4A37E489-B79B-44A5-B07D-AF956FEB2E4F")]
        private void AlterTableSYS_KONTEN_VORSCHLAG_BUCHUNGS_ART(CL1 l1)
        {
            int iResult = 0;
            try
            {
                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add BUCHUNGS_ART int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG Add Column BUCHUNGS_ART int not null default 0"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
            }
            catch (Exception ex)
            {
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 4A37E489-B79B-44A5-B07D-AF956FEB2E4F \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        /// <summary>
        /// Adds the nullable TEXT varchar(256) column to SYS_KONTEN_VORSCHLAG.
        /// </summary>
        [UpdateUID("3951B9CA-4750-4DAA-8924-0C363314B988")]
        private void AlterTableSYS_KONTEN_VORSCHLAG(CL1 l1)
        {
            int iResult = 0;
            try
            {                if (l1.ConnectionContext.DbType == DBType.MS_SQL_SERVER)
                {
                    if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG ADD TEXT varchar(256) NULL"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        throw new Exception();
                    }
                }
                else if ((iResult = l1.RunCommandUD(
                        @"alter table SYS_KONTEN_VORSCHLAG ADD COLUMN  TEXT varchar(256) NULL"
                        , "Alter Table SYS_KONTEN_VORSCHLAG", _sCategory, 600)) == -1)
                    {
                        // Reached only for non-SQL Server types. Their command runs inside the
                        // else-if condition above, and a result other than -1 ends the method with
                        // nothing more to do.
                        throw new Exception();
                    }
            }
            catch (Exception ex)
            {
                // Same handling as the other methods: a -1 result is logged and rethrown, while an
                // exception thrown by RunCommandUD itself leaves iResult at 0 and is swallowed.
                if (iResult == -1)
                {
                    string sLogEntry = "Fehler beim Updatevorgang: 3951B9CA-4750-4DAA-8924-0C363314B988 \n" + ex.Message;
                    CLogger.WriteLogEntry(LogEntryType.Error, sLogEntry);
                    throw new Exception(sLogEntry);
                }
            }
        }

        #endregion
    }
}
