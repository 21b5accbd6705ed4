/*
 * Schema and data update steps for a partial updater class, each tagged with an UpdateUID
 * attribute and given a CL1 that supplies the database connection, type and accounting setting.
 * Most steps pick a DDL variant by DbType (MSSQL or MySQL) and run it through RunCommandUD. A -1
 * result counts as failure and is handled the same way in every step: a status message, an error
 * log entry, then an exception. The accounting template step works differently: it builds field
 * definitions for the configured Fibu, makes sure each exists in WFDATAFIELDS over its own ODBC
 * connection, then repoints WFTEMPLATEFIELDS rows of the Rechnungswesen template. The view step
 * runs one SQL text for every database type.
 */
using System;
using System.Collections.Generic;
using UAManagement.Logging;
using Dralalio.Context;
using L1;

namespace Dralalio.L1
{
	public partial class CL1_UID_Updater
	{
		#region 26.11.2015 ⇒ 01.12.2015

        // Neue Tabelle für Wiedervorlagen
        [UpdateUID("AC1F416F-0AA5-49E9-98E9-E7CD9E616BAA")]
        void CreateTable_SYS_WIEDERVORLAGE(CL1 l1)
        {
            // result starts at 0, so a DbType that is neither MSSQL nor MYSQL runs no command and
            // still passes the -1 check below.
            int result = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The MSSQL text declares EMPFAENGERART as plain int. The MySQL branch differs
                // only in writing it int(11). UID is the primary key, so running this again
                // against an existing table fails in the database rather than duplicating it.
                result = l1.RunCommandUD("create table SYS_WIEDERVORLAGE(\r\n\tUID varchar(64) NOT NULL,\r\n\tHEFT_ID varchar(64) NOT NULL,\r\n\tWV_DATUM datetime NOT NULL,\r\n\tAN_WEN varchar(64) NOT NULL,\r\n\tEMPFAENGERART int NOT NULL,\r\n\tBETREFF varchar(255) NULL,\r\n\tVON_WEM varchar(64) NOT NULL,\r\nPRIMARY KEY (UID))", "Create Table SYS_WIEDERVORLAGE", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                result = l1.RunCommandUD("create table SYS_WIEDERVORLAGE(\r\n\tUID varchar(64) NOT NULL,\r\n\tHEFT_ID varchar(64) NOT NULL,\r\n\tWV_DATUM datetime NOT NULL,\r\n\tAN_WEN varchar(64) NOT NULL,\r\n\tEMPFAENGERART int(11) NOT NULL,\r\n\tBETREFF varchar(255) NULL,\r\n\tVON_WEM varchar(64) NOT NULL,\r\nPRIMARY KEY (UID))", "Create Table SYS_WIEDERVORLAGE", _sCategory, 600);
            }

            // Only -1 from RunCommandUD is treated as failure. Any other return value, including 0
            // from a skipped branch, lets the step finish normally.
            if (result == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: AC1F416F-0AA5-49E9-98E9-E7CD9E616BAA";
                // The same text goes to the status event, the error log and the exception. Someone
                // reading any one of them can match it to this step's UpdateUID.
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                // Throwing stops this step. The caller receives the failure as an exception, in
                // addition to the status message and the log entry.
                throw new Exception(sMsg);
            }
        }



        // AlterTable Mandanten: DMS_OVERWRITEGLOBAL_ALLOWED, DMS_EXPORT_ALLOWED, DMS_EXPORT_FOLDER, DMS_EXPORT_OUTFILEFORMAT, DMS_POSTEXECUTING_ALLOW, DMS_POSTEXECUTINGAPP_PATH
        [UpdateUID("1C4B3018-DD75-4E77-95E8-0FD8AC894A10")]
        void AlterTable_Mandanten(CL1 l1)
        {
            // As in the step above, an unmatched DbType leaves result at 0 and the step ends
            // without error.
            int result = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The MSSQL form lists the six columns after a single "add". None of them is NOT
                // NULL, so existing MANDANTEN rows accept them with NULL values.
                result = l1.RunCommandUD("alter table MANDANTEN add \r\nDMS_OVERWRITEGLOBAL_ALLOWED int,\r\nDMS_EXPORT_ALLOWED int,\r\nDMS_EXPORT_FOLDER varchar(255),\r\nDMS_EXPORT_OUTFILEFORMAT int,\r\nDMS_POSTEXECUTING_ALLOW int,\r\nDMS_POSTEXECUTINGAPP_PATH varchar(255)", "Alter Table MANDANTEN", _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // MySQL needs "add column" with the column list in parentheses. The types use
                // int(11) where MSSQL uses int, and the column names match the MSSQL branch.
                result = l1.RunCommandUD("alter table MANDANTEN add column (\r\nDMS_OVERWRITEGLOBAL_ALLOWED int(11),\r\nDMS_EXPORT_ALLOWED int(11),\r\nDMS_EXPORT_FOLDER varchar(255),\r\nDMS_EXPORT_OUTFILEFORMAT int(11),\r\nDMS_POSTEXECUTING_ALLOW int(11),\r\nDMS_POSTEXECUTINGAPP_PATH varchar(255))", "Alter Table MANDANTEN", _sCategory, 600);
            }

            if (result == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 1C4B3018-DD75-4E77-95E8-0FD8AC894A10";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                // Like the step before it, this step throws, so the caller sees the failure and
                // not only the log.
                throw new Exception(sMsg);
            }
        }


        // Add Column MAIL_TO_ADRESSINGTYPE to Table WFNOTIFY_ESCALATION
        [UpdateUID("190DA6C5-D326-4893-94E3-83F8AE00279B")]
        void AlterTable_WFNOTIFY_ESCALATION_Add_MAIL_TO_ADRESSINGTYPE(CL1 l1)
        {
            // Only an MSSQL branch exists here. On MySQL no command runs, result stays 0, and the
            // step completes without error or schema change.
            int result = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // Because of the default, the NOT NULL column can be added to a table that already
                // has rows; those rows receive 0.
                result = l1.RunCommandUD("ALTER TABLE WFNOTIFY_ESCALATION Add MAIL_TO_ADRESSINGTYPE int NOT NULL default 0;", "Alter Table WFNOTIFY_ESCALATION Add MAIL_TO_ADRESSINGTYPE", _sCategory, 600);
            }

            if (result == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 190DA6C5-D326-4893-94E3-83F8AE00279B";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                throw new Exception(sMsg);
            }
        }


        // Neue Tabelle für Kostenstellen
        [UpdateUID("8C27E28C-89E4-4FD2-8407-DD50F1510D4B")]
        void Create_SYS_KOSTENSTELLEN_Table(CL1 l1)
        {
            // Unlike the inline DDL of the steps above, the table definition comes from a
            // per-database script member of global::L1. Each script passes through
            // CL1.RemoveGoAndUseStatements before RunCommandUD receives it.
            int result = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_KOSTENSTELLEN), "Create Table SYS_KOSTENSTELLEN", _sCategory, 600);

            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_KOSTENSTELLEN), "Create Table SYS_KOSTENSTELLEN", _sCategory, 600);
            }

            // If DbType matches neither branch, nothing runs and result stays 0, so this check
            // passes.
            if (result == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: 8C27E28C-89E4-4FD2-8407-DD50F1510D4B";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                throw new Exception(sMsg);
            }
        }


        /// <summary>
        /// This step changes rows, not schema. Its own exception text at the end carries a
        /// different UID than the attribute above.
        /// </summary>
        [UpdateUID("EF4B9E38-3B91-4DCA-92B9-ED6C9B1AEFA2")]
        void Update_RechnungswesenTemplate_Fields(CL1 l1)
        {
            // The entries depend only on ConnectionContext.Fibu. Datev and Datev2002 share 14,
            // WinDis gets 30 and Auerbach 13. Any other Fibu leaves the list empty: both loops
            // below then do nothing, and only the template lookup runs.
            List<CArcFieldHelper> addFields = new List<CArcFieldHelper>();

            if (l1.ConnectionContext.Fibu == FIBU.Datev || l1.ConnectionContext.Fibu == FIBU.Datev2002)
            {
                // ART and FIELDTYPE are stored as given in WFDATAFIELDS. ARCFIELD, NAME and LABEL
                // need not agree, as here, where ARCFIELD "Währung" has NAME "WKZ".
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Währung", ART = 4, FIELDTYPE = 2, LABEL = "Währung", NAME = "WKZ"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Umsatz", ART = 5, FIELDTYPE = 2, LABEL = "Umsatz", NAME = "Umsatz"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "BU", ART = 4, FIELDTYPE = 2, LABEL = "BU", NAME = "BU"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Gegenkonto", ART = 4, FIELDTYPE = 2, LABEL = "Gegenkonto", NAME = "Gegenkonto"
                });

                // NAME mostly repeats ARCFIELD with spaces and punctuation turned into
                // underscores, for example "Belegfeld 1" becomes "Belegfeld_1". The lookup below
                // compares NAME exactly, so changing one here makes the lookup miss the existing
                // row.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Belegfeld 1", ART = 4, FIELDTYPE = 2, LABEL = "Belegfeld 1", NAME = "Belegfeld_1"
                });

                // Date-like fields such as Datum and Fälligkeit carry ART 14 in every list.
                // Amounts such as Umsatz carry ART 5 and the remaining fields ART 4.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Datum", ART = 14, FIELDTYPE = 2, LABEL = "Datum", NAME = "Datum"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Konto", ART = 4, FIELDTYPE = 2, LABEL = "Konto", NAME = "Konto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Text", ART = 4, FIELDTYPE = 2, LABEL = "Text", NAME = "Text"
                });

                // All four values go into the lookup. "U.St.Id" (ARCFIELD), "USt-ID" (LABEL) and
                // "U_St_Id" (NAME) must therefore each match the stored row exactly for it to be
                // found.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "U.St.Id", ART = 4, FIELDTYPE = 2, LABEL = "USt-ID", NAME = "U_St_Id"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Kost 1", ART = 4, FIELDTYPE = 2, LABEL = "Kost 1", NAME = "Kost_1"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Kost 2", ART = 4, FIELDTYPE = 2, LABEL = "Kost 2", NAME = "Kost_2"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Kostenart", ART = 4, FIELDTYPE = 2, LABEL = "Kostenart", NAME = "Kostenart"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Belegfeld 2", ART = 4, FIELDTYPE = 2, LABEL = "Belegfeld 2", NAME = "Belegfeld_2"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Fälligkeit", ART = 14, FIELDTYPE = 2, LABEL = "Fälligkeit", NAME = "Faelligkeit"
                });
            }

            else if (l1.ConnectionContext.Fibu == FIBU.WinDis)
            {
                // The WinDis list shares only a few names with the Datev list. Konto, Gegenkonto,
                // WKZ and Faelligkeit recur, while most entries are specific to WinDis.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "SA", ART = 4, FIELDTYPE = 2, LABEL = "SA", NAME = "SA"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "BKZ", ART = 4, FIELDTYPE = 2, LABEL = "BKZ", NAME = "BKZ"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Konto", ART = 4, FIELDTYPE = 2, LABEL = "Konto", NAME = "Konto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Brutto", ART = 5, FIELDTYPE = 2, LABEL = "Brutto", NAME = "Brutto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Belegdatum", ART = 14, FIELDTYPE = 2, LABEL = "Belegdatum", NAME = "Belegdatum"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Eing.Datum", ART = 14, FIELDTYPE = 2, LABEL = "Eing.Datum", NAME = "Eing_Datum"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Beleg/2", ART = 4, FIELDTYPE = 2, LABEL = "Belegfeld/2", NAME = "Beleg_2"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Mw1", ART = 4, FIELDTYPE = 2, LABEL = "Mw1", NAME = "Mw1"
                });


                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "MwSt-Betrag 1", ART = 5, FIELDTYPE = 2, LABEL = "MwSt-Betrag 1", NAME = "MwSt_Betrag_1"
                });


                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Mw2", ART = 4, FIELDTYPE = 2, LABEL = "Mw2", NAME = "Mw2"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "MwSt-Betrag 2", ART = 5, FIELDTYPE = 2, LABEL = "MwSt-Betrag 2", NAME = "MwSt_Betrag_2"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Netto", ART = 5, FIELDTYPE = 2, LABEL = "Netto", NAME = "Netto"
                });

                // ARCFIELD "G-Konto" is stored under NAME and LABEL "Gegenkonto". The lookup
                // therefore searches for ARCFIELD='G-Konto', NAME='Gegenkonto', ART=4,
                // LABEL='Gegenkonto', and a row without that exact combination causes an insert.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "G-Konto", ART = 4, FIELDTYPE = 2, LABEL = "Gegenkonto", NAME = "Gegenkonto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "KST", ART = 4, FIELDTYPE = 2, LABEL = "KST", NAME = "KST"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "KTR", ART = 4, FIELDTYPE = 2, LABEL = "KTR", NAME = "KTR"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Buchungstext", ART = 4, FIELDTYPE = 2, LABEL = "Buchungstext", NAME = "Buchungstext"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "WKZ", ART = 4, FIELDTYPE = 2, LABEL = "WKZ", NAME = "WKZ"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "ZKZ", ART = 4, FIELDTYPE = 2, LABEL = "ZKZ", NAME = "ZKZ"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "N-T", ART = 4, FIELDTYPE = 2, LABEL = "N-T", NAME = "N_T"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Fälligkeit", ART = 14, FIELDTYPE = 2, LABEL = "Fälligkeit", NAME = "Faelligkeit"
                });

                // NAME "Sk__" comes from "Sk-%" with both the hyphen and the percent sign replaced
                // by underscores.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Sk-%", ART = 4, FIELDTYPE = 2, LABEL = "Sk-%", NAME = "Sk__"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Skontoabzug", ART = 5, FIELDTYPE = 2, LABEL = "SK-Abzug", NAME = "Skontoabzug"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "SK-T", ART = 4, FIELDTYPE = 2, LABEL = "SK-T", NAME = "SK_T"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Sk-Frist", ART = 14, FIELDTYPE = 2, LABEL = "Sk-Frist", NAME = "Sk_Frist"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "RA", ART = 4, FIELDTYPE = 2, LABEL = "RA", NAME = "RA"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Auftr.Nr.", ART = 4, FIELDTYPE = 2, LABEL = "Auftragsnummer", NAME = "Auftr_Nr"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "BLZ", ART = 4, FIELDTYPE = 2, LABEL = "BLZ", NAME = "BLZ"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Bankkonto", ART = 4, FIELDTYPE = 2, LABEL = "Bankkonto", NAME = "Bankkonto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Verwendungszweck", ART = 4, FIELDTYPE = 2, LABEL = "Verwendungszweck", NAME = "Verwendungszweck"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Belegfeld1", ART = 4, FIELDTYPE = 2, LABEL = "Belegfeld1", NAME = "Belegfeld1"
                });
            }
            else if (l1.ConnectionContext.Fibu == FIBU.Auerbach)
            {
                // Unlike the Datev entry of the same name, Währung here carries ART 5. The list
                // stops before Fälligkeit, leaving 13 entries.
                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Währung", ART = 5, FIELDTYPE = 2, LABEL = "Währung", NAME = "WKZ"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Umsatz", ART = 5, FIELDTYPE = 2, LABEL = "Umsatz", NAME = "Umsatz"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "BU", ART = 4, FIELDTYPE = 2, LABEL = "BU", NAME = "BU"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Gegenkonto", ART = 4, FIELDTYPE = 2, LABEL = "Gegenkonto", NAME = "Gegenkonto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Belegfeld 1", ART = 4, FIELDTYPE = 2, LABEL = "Belegfeld 1", NAME = "Belegfeld_1"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Datum", ART = 14, FIELDTYPE = 2, LABEL = "Datum", NAME = "Datum"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Konto", ART = 4, FIELDTYPE = 2, LABEL = "Konto", NAME = "Konto"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Text", ART = 4, FIELDTYPE = 2, LABEL = "Text", NAME = "Text"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "U.St.Id", ART = 4, FIELDTYPE = 2, LABEL = "USt-ID", NAME = "U_St_Id"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Kost 1", ART = 4, FIELDTYPE = 2, LABEL = "Kost 1", NAME = "Kost_1"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Kost 2", ART = 4, FIELDTYPE = 2, LABEL = "Kost 2", NAME = "Kost_2"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Kostenart", ART = 4, FIELDTYPE = 2, LABEL = "Kostenart", NAME = "Kostenart"
                });

                addFields.Add(new CArcFieldHelper()
                {
                    ARCFIELD = "Belegfeld 2", ART = 4, FIELDTYPE = 2, LABEL = "Belegfeld 2", NAME = "Belegfeld_2"
                });
            }


            // Cleared by the catch below. It is checked only after the using block has disposed
            // the connection.
            bool bSuccess = true;

            // The step opens its own ODBC connection from UnidesConnectionString, so these
            // statements bypass RunCommandUD and its -1 convention. Failures arrive as exceptions
            // instead.
            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                // Every exception from opening, querying or writing is caught and turned into
                // bSuccess = false. Nothing here opens a transaction, so rows written before the
                // failing command are not undone by this method.
                try
                {
                    con.Open();
                    System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("", con);

                    foreach (CArcFieldHelper addField in addFields)
                    {
                        bool sysIdOkay = true;

                        // Each field gets a fresh command, so no parameters from the previous
                        // field's statements carry over into this lookup.
                        cmd = new System.Data.Odbc.OdbcCommand("", con);
                        // The four ? placeholders are positional in ODBC. The parameter names are
                        // empty, and the AddWithValue order must follow the placeholder order.
                        cmd.CommandText = "select * from WFDATAFIELDS where ARCFIELD=? and NAME=? and ART=? and LABEL=?";
                        cmd.Parameters.AddWithValue("", addField.ARCFIELD);
                        cmd.Parameters.AddWithValue("", addField.NAME);
                        cmd.Parameters.AddWithValue("", addField.ART);
                        cmd.Parameters.AddWithValue("", addField.LABEL);
                        using (System.Data.Odbc.OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first matching row is read. If a row is found and its NAME
                            // differs from the helper's, that row's SYS_ID is kept as OLD_ID and
                            // the field is marked for insert. If no row is found, the field is
                            // marked for insert with no OLD_ID.
                            if (reader.Read())
                            {
                                // string.Equals here is an ordinal, case-sensitive comparison of
                                // the stored NAME text with the helper's NAME.
                                if (!reader["NAME"].ToString().Equals(addField.NAME))
                                {
                                    sysIdOkay = false;
                                    addField.OLD_ID = reader["SYS_ID"].ToString();
                                }
                            }
                            else
                            {
                                sysIdOkay = false;
                            }
                        }

                        if (!sysIdOkay)
                        {
                            // The insert reuses the lookup command. Clearing the parameters drops
                            // the four lookup values; otherwise they would sit in front of the six
                            // insert values and shift every placeholder.
                            cmd.Parameters.Clear();
                            cmd.CommandText = "insert into WFDATAFIELDS(SYS_ID,NAME,ART,ARCFIELD,FIELDTYPE,LABEL) values (?,?,?,?,?,?)";
                            // SYS_ID comes from the helper object, so the new row's key is
                            // whatever CArcFieldHelper holds for this field.
                            cmd.Parameters.AddWithValue("", addField.SYS_ID);
                            cmd.Parameters.AddWithValue("", addField.NAME);
                            cmd.Parameters.AddWithValue("", addField.ART);
                            cmd.Parameters.AddWithValue("", addField.ARCFIELD);
                            cmd.Parameters.AddWithValue("", addField.FIELDTYPE);
                            cmd.Parameters.AddWithValue("", addField.LABEL);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    string sTemplId = string.Empty;

                    // cmd is still the command from the last field, or from the initial creation
                    // when the list is empty. Its leftover parameters must be cleared before the
                    // three template values are added.
                    cmd.Parameters.Clear();
                    // The template is identified by the exact combination of name, description and
                    // XAML value. Only the first match's SYS_ID is used.
                    cmd.CommandText = "select SYS_ID from WFTEMPLATE where NAME=? and DESCRIPTION=? and XAML=?";
                    cmd.Parameters.AddWithValue("", "Rechnungswesen");
                    cmd.Parameters.AddWithValue("", "Vordefinierte Rechnungswesen Vorlage");
                    cmd.Parameters.AddWithValue("", "Rechnungswesen.template");

                    using (System.Data.Odbc.OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            sTemplId = reader["SYS_ID"].ToString();
                        }
                    }

                    // If no template matches, sTemplId stays empty and no WFTEMPLATEFIELDS row is
                    // changed. The inserted WFDATAFIELDS rows remain.
                    if (!string.IsNullOrEmpty(sTemplId))
                    {
                        foreach (CArcFieldHelper addField in addFields)
                        {
                            // Only fields with an OLD_ID were found under a different NAME in the
                            // lookup above. Fields that were simply missing have nothing to
                            // repoint.
                            if (!string.IsNullOrEmpty(addField.OLD_ID))
                            {
                                cmd = new System.Data.Odbc.OdbcCommand("", con);
                                // Rows of this template that referenced the old field row are
                                // switched to the new SYS_ID. Rows of other templates keep their
                                // FIELD_ID.
                                cmd.CommandText = "update WFTEMPLATEFIELDS set FIELD_ID=? where FIELD_ID=? and TEMPLATE_ID=?";
                                cmd.Parameters.AddWithValue("", addField.SYS_ID);
                                cmd.Parameters.AddWithValue("", addField.OLD_ID);
                                cmd.Parameters.AddWithValue("", sTemplId);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // The exception itself is discarded. The log entry and the thrown exception
                    // below carry only the fixed message.
                    bSuccess = false;
                }
            }

            // This runs after the using block, so the connection is closed before the status
            // message, the log entry and the exception.
            if (!bSuccess)
            {
                string sMsg = "Fehler beim Updatevorgang: D6CF5586-9A77-41E5-B99F-D494365A63BD";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                throw new Exception(sMsg);
            }
        }


        [UpdateUID("DAAFD431-49A6-4D3A-B8A7-AE35B7BCE315")]
        void Create_V_DOC_EXTENSIONS(CL1 l1)
        {
            // The same SQL serves every DbType. The WHERE on sdd.ART rejects rows where the outer
            // joins found no document, so a SYS_DMS_HEFT ID appears only if it has at least one
            // ART 0 document, once per distinct extension.
            string queryVDocEx = @"
CREATE VIEW V_DOC_EXTENSIONS AS
SELECT DISTINCT sdd.EXTENSION, sdh.ID
FROM         SYS_DMS_HEFT AS sdh LEFT OUTER JOIN
                      SYS_DMS_PAGES AS sdp ON sdh.ID = sdp.HEFT_ID LEFT OUTER JOIN
                      SYS_DMS_DOC AS sdd ON sdp.SYS_ID = sdd.PAGE_ID
WHERE     (sdd.ART = 0)";

            // RunCommandUD gets a description label that names a different view than the one
            // created. The -1 check that follows still uses this step's own UpdateUID.
            int result = l1.RunCommandUD(queryVDocEx, "CREATE VIEW V_KONTEN_VORSCHLAG", _sCategory, 600);
            if (result == -1)
            {
                string sMsg = "Fehler beim Updatevorgang: DAAFD431-49A6-4D3A-B8A7-AE35B7BCE315";
                l1.FireStausMessage(sMsg, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.ERROR, sMsg);
                throw new Exception(sMsg);
            }
        }

        #endregion
    }


}
