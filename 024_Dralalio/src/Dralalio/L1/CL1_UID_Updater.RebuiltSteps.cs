using System;
using Dralalio.Context;
using UAManagement.Logging;

namespace Dralalio.L1
{
    /// <summary>
    /// Update steps that the step list (CL1_UID_Updater.StepList.cs) runs but whose methods are not in the
    /// snapshot, rebuilt from their names and their neighbouring steps (same tables and columns in
    /// the other goods-receipt tables, the columns the Wawi and server classes read). The original
    /// step ids are not in the snapshot either, so these steps carry new ids: a database that
    /// already has the changes needs these ids in SYS_UPDATETAB, like every other step id.
    /// </summary>
    public partial class CL1_UID_Updater
    {
        private void RunRebuiltStep(CL1 l1, string sUID, string sWhat, string[] mssql, string[] mysql)
        {
            string[] cmds = l1.ConnectionContext.DbType == DBType.MSSQL ? mssql : mysql;
            foreach (string cmd in cmds)
            {
                if (l1.RunCommandUD(cmd, sWhat, this._sCategory, 600) == CL1.UPUID_RETURN_ERROR)
                {
                    string sMsg = "Fehler beim Updatevorgang: " + sUID + " - " + sWhat;
                    l1.FireStausMessage(sMsg, this._sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                    throw new Exception(sMsg);
                }
            }
        }

        [UpdateUID("B654D830-6C61-482A-AF1F-EF8D5DA1E4E7")]
        private void AlterTable_SYS_EXT_WE_RenameCol_HEFT_UID(CL1 l1)
        {
            RunRebuiltStep(l1, "B654D830-6C61-482A-AF1F-EF8D5DA1E4E7", "SYS_EXT_WE: HEFT_UID -> LIEF_HEFT_ID",
                new[] { @"EXEC sp_rename 'SYS_EXT_WE.HEFT_UID','LIEF_HEFT_ID','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_EXT_WE` CHANGE COLUMN `HEFT_UID` `LIEF_HEFT_ID` VARCHAR(64) NULL;" });
        }

        [UpdateUID("23F152CD-398A-4239-AC76-071EFE94F805")]
        private void AlterTable_SYS_BU_WK_RenameCol_LIEFERSCHEIN_UID(CL1 l1)
        {
            RunRebuiltStep(l1, "23F152CD-398A-4239-AC76-071EFE94F805", "SYS_BU_WK: LIEFERSCHEIN_UID -> LIEF_HEFT_ID",
                new[] { @"EXEC sp_rename 'SYS_BU_WK.LIEFERSCHEIN_UID','LIEF_HEFT_ID','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_BU_WK` CHANGE COLUMN `LIEFERSCHEIN_UID` `LIEF_HEFT_ID` VARCHAR(64) NULL;" });
        }

        [UpdateUID("0E77889F-541B-4910-9A19-126EBAE233BE")]
        private void AlterTable_SYS_BU_WK_ARC_RenameCol_DOC_UID_ARC(CL1 l1)
        {
            RunRebuiltStep(l1, "0E77889F-541B-4910-9A19-126EBAE233BE", "SYS_BU_WK_ARC: DOC_UID_ARC -> RECH_HEFT_ID_ARC",
                new[] { @"EXEC sp_rename 'SYS_BU_WK_ARC.DOC_UID_ARC','RECH_HEFT_ID_ARC','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_BU_WK_ARC` CHANGE COLUMN `DOC_UID_ARC` `RECH_HEFT_ID_ARC` VARCHAR(64) NULL;" });
        }

        [UpdateUID("F97BB50B-5EC5-4F7A-9B9F-C8CD1EE9E9AC")]
        private void AlterTable_WFESCALATIONS_addCol_INCLUDE_POSTBACKWF(CL1 l1)
        {
            RunRebuiltStep(l1, "F97BB50B-5EC5-4F7A-9B9F-C8CD1EE9E9AC", "WFESCALATIONS: add INCLUDE_POSTBACKWF",
                new[] { @"alter table WFESCALATIONS add INCLUDE_POSTBACKWF int NULL;" },
                new[] { @"alter table WFESCALATIONS add column INCLUDE_POSTBACKWF int(11) NULL;" });
        }

        [UpdateUID("1159695C-6561-41B0-BFE9-D0717CB0EC02")]
        private void AlterTable_SYS_EXT_WE_RenameCol_DATEINAME(CL1 l1)
        {
            RunRebuiltStep(l1, "1159695C-6561-41B0-BFE9-D0717CB0EC02", "SYS_EXT_WE: DATEINAME -> ORIGIN",
                new[] { @"EXEC sp_rename 'SYS_EXT_WE.DATEINAME','ORIGIN','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_EXT_WE` CHANGE COLUMN `DATEINAME` `ORIGIN` VARCHAR(255) NULL;" });
        }

        [UpdateUID("09D48BB4-6D0E-4783-AB48-A3051F01E7DA")]
        private void AlterTable_SYS_BU_WK_RenameCol_DATEINAME(CL1 l1)
        {
            RunRebuiltStep(l1, "09D48BB4-6D0E-4783-AB48-A3051F01E7DA", "SYS_BU_WK: DATEINAME -> ORIGIN",
                new[] { @"EXEC sp_rename 'SYS_BU_WK.DATEINAME','ORIGIN','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_BU_WK` CHANGE COLUMN `DATEINAME` `ORIGIN` VARCHAR(255) NULL;" });
        }

        [UpdateUID("700C8EF5-490F-4B65-ADA9-0C109F9F434B")]
        private void AlterTable_SYS_BU_WK_ARC_RenameCol_DATEINAME(CL1 l1)
        {
            RunRebuiltStep(l1, "700C8EF5-490F-4B65-ADA9-0C109F9F434B", "SYS_BU_WK_ARC: DATEINAME -> ORIGIN",
                new[] { @"EXEC sp_rename 'SYS_BU_WK_ARC.DATEINAME','ORIGIN','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_BU_WK_ARC` CHANGE COLUMN `DATEINAME` `ORIGIN` VARCHAR(255) NULL;" });
        }

        [UpdateUID("89DD8053-AF30-439F-A367-35F0F25F7D59")]
        private void AlterTable_SYS_WARENEINGANG_ARC_RenameCol_DATEINAME(CL1 l1)
        {
            RunRebuiltStep(l1, "89DD8053-AF30-439F-A367-35F0F25F7D59", "SYS_WARENEINGANG_ARC: DATEINAME -> ORIGIN",
                new[] { @"EXEC sp_rename 'SYS_WARENEINGANG_ARC.DATEINAME','ORIGIN','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_WARENEINGANG_ARC` CHANGE COLUMN `DATEINAME` `ORIGIN` VARCHAR(255) NULL;" });
        }

        [UpdateUID("07D283BE-8A84-454F-A370-5062CF73A877")]
        private void AlterTable_SYS_WARENEINGANG_RenameCol_DATEINAME(CL1 l1)
        {
            RunRebuiltStep(l1, "07D283BE-8A84-454F-A370-5062CF73A877", "SYS_WARENEINGANG: DATEINAME -> ORIGIN",
                new[] { @"EXEC sp_rename 'SYS_WARENEINGANG.DATEINAME','ORIGIN','COLUMN';" },
                new[] { @"ALTER TABLE `SYS_WARENEINGANG` CHANGE COLUMN `DATEINAME` `ORIGIN` VARCHAR(255) NULL;" });
        }

        [UpdateUID("836C8598-469A-4852-B3CB-FC657EA086F7")]
        private void Create_UAK_PROFILES(CL1 l1)
        {
            RunRebuiltStep(l1, "836C8598-469A-4852-B3CB-FC657EA086F7", "create UAK_PROFILES",
                new[] { @"CREATE TABLE UAK_PROFILES (ID varchar(50) NOT NULL, UAK varchar(max) NULL, DESCRIPTION varchar(255) NULL, APPLICATIONTYP int NULL, ACTIVATED int NULL, USERNAME varchar(255) NULL, PASSWD varchar(2000) NULL, PRIMARY KEY(ID));" },
                new[] { @"CREATE TABLE UAK_PROFILES (ID varchar(50) NOT NULL, UAK longtext NULL, DESCRIPTION varchar(255) NULL, APPLICATIONTYP int(11) NULL, ACTIVATED int(11) NULL, USERNAME varchar(255) NULL, PASSWD varchar(2000) NULL, PRIMARY KEY(ID));" });
        }

        [UpdateUID("918CBE59-587B-4736-842D-CCF1067561B1")]
        private void AlterTable_SYS_BU_WK_ARC_addCol_WE_DATUM(CL1 l1)
        {
            RunRebuiltStep(l1, "918CBE59-587B-4736-842D-CCF1067561B1", "SYS_BU_WK_ARC: add WE_DATUM",
                new[] { @"alter table SYS_BU_WK_ARC add WE_DATUM datetime NULL;" },
                new[] { @"alter table SYS_BU_WK_ARC add column WE_DATUM datetime NULL;" });
        }

        [UpdateUID("613C32B1-F1D4-4EC0-BB4C-344F4FAFF4D5")]
        private void AlterTable_SYS_EXT_WE_addCol_WE_DATUM(CL1 l1)
        {
            RunRebuiltStep(l1, "613C32B1-F1D4-4EC0-BB4C-344F4FAFF4D5", "SYS_EXT_WE: add WE_DATUM",
                new[] { @"alter table SYS_EXT_WE add WE_DATUM datetime NULL;" },
                new[] { @"alter table SYS_EXT_WE add column WE_DATUM datetime NULL;" });
        }

        [UpdateUID("935BA8EE-6D2E-47DC-A3A7-F16BAF092FAB")]
        private void AlterTable_SYS_BU_WK_addCol_WE_DATUM(CL1 l1)
        {
            RunRebuiltStep(l1, "935BA8EE-6D2E-47DC-A3A7-F16BAF092FAB", "SYS_BU_WK: add WE_DATUM",
                new[] { @"alter table SYS_BU_WK add WE_DATUM datetime NULL;" },
                new[] { @"alter table SYS_BU_WK add column WE_DATUM datetime NULL;" });
        }

        [UpdateUID("45BD75DA-CCB8-4A8E-9FD5-E0B194A4F6FD")]
        private void AlterTable_SYS_WARENEINGANG_addCol_WE_DATUM(CL1 l1)
        {
            RunRebuiltStep(l1, "45BD75DA-CCB8-4A8E-9FD5-E0B194A4F6FD", "SYS_WARENEINGANG: add WE_DATUM",
                new[] { @"alter table SYS_WARENEINGANG add WE_DATUM datetime NULL;" },
                new[] { @"alter table SYS_WARENEINGANG add column WE_DATUM datetime NULL;" });
        }

        [UpdateUID("AE21CE0A-3726-4181-9A2E-6126317DF27B")]
        private void AlterTable_SYS_WARENEINGANG_ARC_addCol_WE_DATUM(CL1 l1)
        {
            RunRebuiltStep(l1, "AE21CE0A-3726-4181-9A2E-6126317DF27B", "SYS_WARENEINGANG_ARC: add WE_DATUM",
                new[] { @"alter table SYS_WARENEINGANG_ARC add WE_DATUM datetime NULL;" },
                new[] { @"alter table SYS_WARENEINGANG_ARC add column WE_DATUM datetime NULL;" });
        }

        [UpdateUID("DAAB90CE-7B9E-4EE4-8527-2732FF08D5E6")]
        private void AlterTable_SYS_SERVER_AddUSRNAME_PASSWD(CL1 l1)
        {
            RunRebuiltStep(l1, "DAAB90CE-7B9E-4EE4-8527-2732FF08D5E6", "SYS_SERVER: add USRNAME, PASSWD",
                new[] { @"alter table SYS_SERVER add USRNAME varchar(255) NULL;", @"alter table SYS_SERVER add PASSWD varchar(255) NULL;" },
                new[] { @"alter table SYS_SERVER add column USRNAME varchar(255) NULL;", @"alter table SYS_SERVER add column PASSWD varchar(255) NULL;" });
        }

        [UpdateUID("40C4B3B2-42DF-4EA0-889E-CFD485AF664C")]
        private void Update_SYS_SERVER_AddUSRNAME_PASSWD(CL1 l1)
        {
            RunRebuiltStep(l1, "40C4B3B2-42DF-4EA0-889E-CFD485AF664C", "SYS_SERVER: fill USRNAME, PASSWD",
                new[] { @"update SYS_SERVER set USRNAME='' where USRNAME is null;", @"update SYS_SERVER set PASSWD='' where PASSWD is null;" },
                new[] { @"update SYS_SERVER set USRNAME='' where USRNAME is null;", @"update SYS_SERVER set PASSWD='' where PASSWD is null;" });
        }

        [UpdateUID("560CFFCC-2C99-4000-8FB9-734DB1D4F229")]
        private void AlterTable_SYS_SERVER_AddValidateClientWithChainTrust(CL1 l1)
        {
            RunRebuiltStep(l1, "560CFFCC-2C99-4000-8FB9-734DB1D4F229", "SYS_SERVER: add ValidateClientWithChainTrust",
                new[] { @"alter table SYS_SERVER add ValidateClientWithChainTrust int NOT NULL DEFAULT 0;" },
                new[] { @"alter table SYS_SERVER add column ValidateClientWithChainTrust int(11) NOT NULL DEFAULT 0;" });
        }

        [UpdateUID("78FFE437-05A7-4352-9B1B-E3CD9980DC23")]
        private void AlterTable_SYS_BU_WK_ARC_addCols_CORRECTION_VALUES(CL1 l1)
        {
            RunRebuiltStep(l1, "78FFE437-05A7-4352-9B1B-E3CD9980DC23", "SYS_BU_WK_ARC: add correction values",
                new[] { @"alter table SYS_BU_WK_ARC add KORREKTUR_MENGE decimal(18,4) NULL;", @"alter table SYS_BU_WK_ARC add MENGE_KORREKTUR_GRUND int NULL;", @"alter table SYS_BU_WK_ARC add KORREKTUR_PREIS decimal(18,4) NULL;", @"alter table SYS_BU_WK_ARC add PREIS_KORREKTUR_GRUND int NULL;" },
                new[] { @"alter table SYS_BU_WK_ARC add column KORREKTUR_MENGE decimal(18,4) NULL;", @"alter table SYS_BU_WK_ARC add column MENGE_KORREKTUR_GRUND int(11) NULL;", @"alter table SYS_BU_WK_ARC add column KORREKTUR_PREIS decimal(18,4) NULL;", @"alter table SYS_BU_WK_ARC add column PREIS_KORREKTUR_GRUND int(11) NULL;" });
        }

        [UpdateUID("4CFF23C3-72FB-45C6-A957-F76D04791864")]
        private void AlterTable_SYS_BU_WK_addCols_CORRECTION_VALUES(CL1 l1)
        {
            RunRebuiltStep(l1, "4CFF23C3-72FB-45C6-A957-F76D04791864", "SYS_BU_WK: add correction values",
                new[] { @"alter table SYS_BU_WK add KORREKTUR_MENGE decimal(18,4) NULL;", @"alter table SYS_BU_WK add MENGE_KORREKTUR_GRUND int NULL;", @"alter table SYS_BU_WK add KORREKTUR_PREIS decimal(18,4) NULL;", @"alter table SYS_BU_WK add PREIS_KORREKTUR_GRUND int NULL;" },
                new[] { @"alter table SYS_BU_WK add column KORREKTUR_MENGE decimal(18,4) NULL;", @"alter table SYS_BU_WK add column MENGE_KORREKTUR_GRUND int(11) NULL;", @"alter table SYS_BU_WK add column KORREKTUR_PREIS decimal(18,4) NULL;", @"alter table SYS_BU_WK add column PREIS_KORREKTUR_GRUND int(11) NULL;" });
        }

        [UpdateUID("19920B31-4681-43C6-8633-AD56B0836F01")]
        private void AlterTable_SYS_BU_WK_ARC_addCols_CORRECTION_TYPE(CL1 l1)
        {
            RunRebuiltStep(l1, "19920B31-4681-43C6-8633-AD56B0836F01", "SYS_BU_WK_ARC: add MENGE_KORREKTUR_TYPE, PREIS_KORREKTUR_TYPE",
                new[] { @"alter table SYS_BU_WK_ARC add MENGE_KORREKTUR_TYPE int;", @"alter table SYS_BU_WK_ARC add PREIS_KORREKTUR_TYPE int;" },
                new[] { @"alter table SYS_BU_WK_ARC add column MENGE_KORREKTUR_TYPE int;", @"alter table SYS_BU_WK_ARC add column PREIS_KORREKTUR_TYPE int;" });
        }
    }
}
