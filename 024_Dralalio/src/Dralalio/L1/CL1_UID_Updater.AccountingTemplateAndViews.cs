/*
 * Runs one-time schema and data update steps, each marked with an UpdateUID attribute: it builds a
 * default accounting template and its data fields, adds a primary key and two columns, and creates
 * several views. Each step receives a CL1 and reads its ConnectionContext to choose SQL for the
 * database type or the accounting system. Most steps run SQL through RunCommandUD and treat a
 * return of -1 as failure; the template step instead opens its own ODBC connection. On failure
 * every step sends an error through FireStausMessage, writes the same error to CLogger, and throws
 * an exception with that text. The methods do not call one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using L1;

namespace Dralalio.L1
{
    /// <summary>
    /// Klasse zum Updaten der Datenbank, z.b. Alter Tabels oder Einfügejobs (ohne funktionalität des Clients)
    /// UpdateUID-Attribut an das bestimmte Updatemodul angeben.
    /// </summary>
    public partial class CL1_UID_Updater
    {

        /// <summary>
        /// Update-UID - 10.02.2014
        /// Erstellung von Default Rechnungswesentemplate für den Default-Kunden
        /// </summary>
        [UpdateUID("D6CF5586-9A77-41E5-B99F-D494365A63BD")]
        private void Create_Default_RechnungswesenTemplate(CL1 l1)
        {
            // Field definitions for the template. The branch below picks them from the accounting
            // system in ConnectionContext.Fibu, and their order in the list becomes the POS order
            // of the template fields.
            List<CArcFieldHelper> list = new List<CArcFieldHelper>();

            // DATEV and BMD share one set of 14 fields. Within this list, NAME is ARCFIELD with
            // spaces or dots turned into underscores and umlauts spelled out, e.g. "Belegfeld 1"
            // becomes "Belegfeld_1" and "Fälligkeit" becomes "Faelligkeit".
            if( l1.ConnectionContext.Fibu == Dralalio.Context.FIBU.DATEV || l1.ConnectionContext.Fibu == Dralalio.Context.FIBU.BMD)
            {
                list.Add(new CArcFieldHelper(){ARCFIELD="Währung",ART=4,FIELDTYPE=2,LABEL="Währung", NAME="WKZ"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Umsatz",ART=5,FIELDTYPE=2,LABEL="Umsatz", NAME="Umsatz"});
                list.Add(new CArcFieldHelper(){ARCFIELD="BU",ART=4,FIELDTYPE=2,LABEL="BU", NAME="BU"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Gegenkonto",ART=4,FIELDTYPE=2,LABEL="Gegenkonto", NAME="Gegenkonto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Belegfeld 1",ART=4,FIELDTYPE=2,LABEL="Belegfeld 1", NAME="Belegfeld_1"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Datum",ART=14,FIELDTYPE=2,LABEL="Datum", NAME="Datum"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Konto",ART=4,FIELDTYPE=2,LABEL="Konto", NAME="Konto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Text",ART=4,FIELDTYPE=2,LABEL="Text", NAME="Text"});
                list.Add(new CArcFieldHelper(){ARCFIELD="U.St.Id",ART=4,FIELDTYPE=2,LABEL="USt-ID", NAME="U_St_Id"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Kost 1",ART=4,FIELDTYPE=2,LABEL="Kost 1", NAME="Kost_1"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Kost 2",ART=4,FIELDTYPE=2,LABEL="Kost 2", NAME="Kost_2"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Kostenart",ART=4,FIELDTYPE=2,LABEL="Kostenart", NAME="Kostenart"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Belegfeld 2",ART=4,FIELDTYPE=2,LABEL="Belegfeld 2", NAME="Belegfeld_2"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Fälligkeit",ART=14,FIELDTYPE=2,LABEL="Fälligkeit", NAME="Faelligkeit"});                
            }
            else if( l1.ConnectionContext.Fibu == Dralalio.Context.FIBU.BMD_NT)
            {
                // BMD_NT gets its own set of 30 fields. Here LABEL can differ from ARCFIELD, e.g.
                // ARCFIELD "G-Konto" is shown with LABEL "Gegenkonto" and NAME "Gegenkonto".
                list.Add(new CArcFieldHelper(){ARCFIELD="SA",ART=4,FIELDTYPE=2,LABEL="SA", NAME="SA"});
                list.Add(new CArcFieldHelper(){ARCFIELD="BKZ",ART=4,FIELDTYPE=2,LABEL="BKZ", NAME="BKZ"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Konto",ART=4,FIELDTYPE=2,LABEL="Konto", NAME="Konto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Brutto",ART=5,FIELDTYPE=2,LABEL="Brutto", NAME="Brutto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Belegdatum",ART=14,FIELDTYPE=2,LABEL="Belegdatum", NAME="Belegdatum"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Eing.Datum",ART=14,FIELDTYPE=2,LABEL="Eing.Datum", NAME="Eing_Datum"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Beleg/2",ART=4,FIELDTYPE=2,LABEL="Belegfeld/2", NAME="Beleg_2"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Mw1",ART=4,FIELDTYPE=2,LABEL="Mw1", NAME="Mw1"});
                list.Add(new CArcFieldHelper(){ARCFIELD="MwSt-Betrag 1",ART=5,FIELDTYPE=2,LABEL="MwSt-Betrag 1", NAME="MwSt_Betrag_1"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Mw2",ART=4,FIELDTYPE=2,LABEL="Mw2", NAME="Mw2"});
                list.Add(new CArcFieldHelper(){ARCFIELD="MwSt-Betrag 2",ART=5,FIELDTYPE=2,LABEL="MwSt-Betrag 2", NAME="MwSt_Betrag_2"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Netto",ART=5,FIELDTYPE=2,LABEL="Netto", NAME="Netto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="G-Konto",ART=4,FIELDTYPE=2,LABEL="Gegenkonto", NAME="Gegenkonto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="KST",ART=4,FIELDTYPE=2,LABEL="KST", NAME="KST"});
                list.Add(new CArcFieldHelper(){ARCFIELD="KTR",ART=4,FIELDTYPE=2,LABEL="KTR", NAME="KTR"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Buchungstext",ART=4,FIELDTYPE=2,LABEL="Buchungstext", NAME="Buchungstext"});
                list.Add(new CArcFieldHelper(){ARCFIELD="WKZ",ART=4,FIELDTYPE=2,LABEL="WKZ", NAME="WKZ"});
                list.Add(new CArcFieldHelper(){ARCFIELD="ZKZ",ART=4,FIELDTYPE=2,LABEL="ZKZ", NAME="ZKZ"});
                list.Add(new CArcFieldHelper(){ARCFIELD="N-T",ART=4,FIELDTYPE=2,LABEL="N-T", NAME="N_T"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Fälligkeit",ART=14,FIELDTYPE=2,LABEL="Fälligkeit", NAME="Faelligkeit"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Sk-%",ART=4,FIELDTYPE=2,LABEL="Sk-%", NAME="Sk__"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Skontoabzug",ART=5,FIELDTYPE=2,LABEL="SK-Abzug", NAME="Skontoabzug"});
                list.Add(new CArcFieldHelper(){ARCFIELD="SK-T",ART=4,FIELDTYPE=2,LABEL="SK-T", NAME="SK_T"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Sk-Frist",ART=14,FIELDTYPE=2,LABEL="Sk-Frist", NAME="Sk_Frist"});
                list.Add(new CArcFieldHelper(){ARCFIELD="RA",ART=4,FIELDTYPE=2,LABEL="RA", NAME="RA"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Auftr.Nr.",ART=4,FIELDTYPE=2,LABEL="Auftragsnummer", NAME="Auftr_Nr"});
                list.Add(new CArcFieldHelper(){ARCFIELD="BLZ",ART=4,FIELDTYPE=2,LABEL="BLZ", NAME="BLZ"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Bankkonto",ART=4,FIELDTYPE=2,LABEL="Bankkonto", NAME="Bankkonto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Verwendungszweck",ART=4,FIELDTYPE=2,LABEL="Verwendungszweck", NAME="Verwendungszweck"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Belegfeld1",ART=4,FIELDTYPE=2,LABEL="Belegfeld1", NAME="Belegfeld1"});
            }
            else if( l1.ConnectionContext.Fibu == Dralalio.Context.FIBU.CSV)
            {
                // CSV uses the first 13 DATEV/BMD fields, without "Fälligkeit". For any other Fibu
                // value the list stays empty, and the method still inserts a template, but with no
                // field rows.
                list.Add(new CArcFieldHelper(){ARCFIELD="Währung",ART=4,FIELDTYPE=2,LABEL="Währung", NAME="WKZ"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Umsatz",ART=5,FIELDTYPE=2,LABEL="Umsatz", NAME="Umsatz"});
                list.Add(new CArcFieldHelper(){ARCFIELD="BU",ART=4,FIELDTYPE=2,LABEL="BU", NAME="BU"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Gegenkonto",ART=4,FIELDTYPE=2,LABEL="Gegenkonto", NAME="Gegenkonto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Belegfeld 1",ART=4,FIELDTYPE=2,LABEL="Belegfeld 1", NAME="Belegfeld_1"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Datum",ART=14,FIELDTYPE=2,LABEL="Datum", NAME="Datum"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Konto",ART=4,FIELDTYPE=2,LABEL="Konto", NAME="Konto"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Text",ART=4,FIELDTYPE=2,LABEL="Text", NAME="Text"});
                list.Add(new CArcFieldHelper(){ARCFIELD="U.St.Id",ART=4,FIELDTYPE=2,LABEL="USt-ID", NAME="U_St_Id"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Kost 1",ART=4,FIELDTYPE=2,LABEL="Kost 1", NAME="Kost_1"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Kost 2",ART=4,FIELDTYPE=2,LABEL="Kost 2", NAME="Kost_2"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Kostenart",ART=4,FIELDTYPE=2,LABEL="Kostenart", NAME="Kostenart"});
                list.Add(new CArcFieldHelper(){ARCFIELD="Belegfeld 2",ART=4,FIELDTYPE=2,LABEL="Belegfeld 2", NAME="Belegfeld_2"});
            }

            // Set to false by the catch block. It is checked only after the using block has
            // disposed the connection, so the error is reported outside it.
            bool bUpdateSuccess = true;
            // Opens a dedicated connection on the Unides connection string rather than going
            // through RunCommandUD. None of the statements below run in a transaction, so rows
            // written before an exception remain in the database.
            using (OdbcConnection dbConn = new OdbcConnection(l1.ConnectionContext.UnidesConnectionString))
            {
                try
                {
                    dbConn.Open();
                    OdbcCommand odbcCmd = null;
                    foreach (CArcFieldHelper cfh in list)
                    {
                        bool bExists = true;
                        odbcCmd = new OdbcCommand("", dbConn);
                        // Looks for an existing data field with the same ARCFIELD, NAME, ART and
                        // LABEL. FIELDTYPE is not part of the match, so an existing row with a
                        // different FIELDTYPE is reused as it is.
                        odbcCmd.CommandText = "select * from WFDATAFIELDS where ARCFIELD=? and NAME=? and ART=? and LABEL=?";
                        // ODBC binds "?" markers by position, not by name. The parameter names are
                        // therefore empty, and the AddWithValue calls must stay in the same order
                        // as the markers in the SQL.
                        odbcCmd.Parameters.AddWithValue("", cfh.ARCFIELD );
                        odbcCmd.Parameters.AddWithValue("", cfh.NAME);
                        odbcCmd.Parameters.AddWithValue("", cfh.ART);
                        odbcCmd.Parameters.AddWithValue("", cfh.LABEL);

                        using (OdbcDataReader oDataReader = odbcCmd.ExecuteReader())
                        {
                            if (oDataReader.Read())
                            {
                                // When a row is found, its FIELDTYPE, NAME and SYS_ID overwrite
                                // the helper's values, so the template below links to the existing
                                // row's SYS_ID. The cast unboxes directly to int; if the driver
                                // returns another numeric type it throws, and the catch block
                                // turns that into a failed update.
                                cfh.FIELDTYPE = (int)oDataReader["FIELDTYPE"];
                                cfh.NAME = oDataReader["NAME"].ToString();
                                cfh.SYS_ID = oDataReader["SYS_ID"].ToString();
                            }
                            else
                                bExists = false;
                        }

                        // The reader's using block has already closed it, so the insert can run on
                        // the same connection.
                        if (!bExists)
                        {
                            // The command object is reused from the select. Without Clear, the
                            // four select parameters would stay in front of the six insert
                            // parameters, and the values would bind to the wrong markers.
                            odbcCmd.Parameters.Clear();
                            odbcCmd.CommandText = "insert into WFDATAFIELDS(SYS_ID,NAME,ART,ARCFIELD,FIELDTYPE,LABEL) values (?,?,?,?,?,?)";
                            
                            // The new row takes SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE and LABEL
                            // from the helper exactly as they were set in the list above.
                            odbcCmd.Parameters.AddWithValue("", cfh.SYS_ID);
                            odbcCmd.Parameters.AddWithValue("", cfh.NAME);
                            odbcCmd.Parameters.AddWithValue("", cfh.ART);
                            odbcCmd.Parameters.AddWithValue("", cfh.ARCFIELD);
                            odbcCmd.Parameters.AddWithValue("", cfh.FIELDTYPE);
                            odbcCmd.Parameters.AddWithValue("", cfh.LABEL);

                            odbcCmd.ExecuteNonQuery();
                        }
                    }
                    // The "N" format gives 32 hex digits with no hyphens or braces. This key ties
                    // the template row to its field rows below.
                    string templateGuid = Guid.NewGuid().ToString("N");
                    // Template einfügen
                    odbcCmd = new OdbcCommand("", dbConn);
                    // Each run of this step inserts a new template row under a fresh key, named
                    // "Rechnungswesen", with "Rechnungswesen.template" stored in the XAML column.
                    odbcCmd.CommandText = "insert into WFTEMPLATE(SYS_ID,NAME,DESCRIPTION,XAML) values(?,?,?,?)";

                    odbcCmd.Parameters.AddWithValue("", templateGuid);
                    odbcCmd.Parameters.AddWithValue("", "Rechnungswesen");
                    odbcCmd.Parameters.AddWithValue("", "Vordefinierte Rechnungswesen Vorlage");
                    odbcCmd.Parameters.AddWithValue("", "Rechnungswesen.template");
                    odbcCmd.ExecuteNonQuery();

                    // Position numbers start at 0 and follow list order; for BMD_NT, for example,
                    // they run from 0 for "SA" to 29 for "Belegfeld1".
                    int pos = 0;

                    foreach (CArcFieldHelper cfh in list)
                    {
                        odbcCmd = new OdbcCommand("", dbConn);
                        // One link row per field, pairing the template key with the field's
                        // SYS_ID. That SYS_ID is either the one read back from an existing row or
                        // the one just used in the insert.
                        odbcCmd.CommandText = "insert into WFTEMPLATEFIELDS(TEMPLATE_ID,FIELD_ID, POS) values(?,?,?)";
                        odbcCmd.Parameters.AddWithValue("", templateGuid);
                        odbcCmd.Parameters.AddWithValue("", cfh.SYS_ID);
                        odbcCmd.Parameters.AddWithValue("", pos);
                        odbcCmd.ExecuteNonQuery();
                        pos++;
                    }
                }
                catch (Exception)
                {
                    // Any exception from opening the connection, the lookups, the inserts or the
                    // cast ends the whole step here. The exception itself is dropped, and only the
                    // flag records the failure.
                    bUpdateSuccess = false;
                }
            }
            // Same reporting used by every step: a status message with false as its last argument,
            // an Error log entry, then a throw so the failure reaches the caller.
            if (!bUpdateSuccess)
            {
                string s = "Fehler beim Updatevorgang: D6CF5586-9A77-41E5-B99F-D494365A63BD";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        [UpdateUID("DDB4479C-02C9-42AE-BC05-DBCB13E3DDA8")]
        private void AlterTable_WFDataFields_AddPrimary(CL1 l1)
        {
            // Stays 0 if the database type is neither SQLServer nor MySQL. In that case no SQL
            // runs and the step counts as successful.
            int result = 0;
            #region SQLServer
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer)
            {
                // Makes SYS_ID and NAME together the primary key of WFDATAFIELDS. This fails if
                // the table already has a primary key or holds duplicate (SYS_ID, NAME) pairs, and
                // RunCommandUD then yields -1.
                result = l1.RunCommandUD("alter table WFDATAFIELDS add primary Key (SYS_ID,NAME)", "Alter Table WFDATAFIELDS"
                                            , _sCategory, 600);
            }
            #endregion
            #region MySQL
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                // string.Format is called with no arguments and has no placeholders, so the SQL
                // text is passed through unchanged.
                result = l1.RunCommandUD(string.Format(@"ALTER TABLE WFDATAFIELDS ADD PRIMARY KEY (SYS_ID,NAME)"), "Alter Table WFDATAFIELDS",
                                            _sCategory, 600);
            }
            #endregion

            // -1 is the only value treated as failure; every other result from RunCommandUD counts
            // as success.
            if (result == -1)
            {

                string s = "Fehler beim Updatevorgang: DDB4479C-02C9-42AE-BC05-DBCB13E3DDA8";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        [UpdateUID("450E5921-B535-4A76-A169-9C74CCD7044F")]
        private void AlterTable_SYS_DMS_HEFT_AddDocFix(CL1 l1)
        {
            // As in the primary key step, any database type other than SQLServer or MySQL leaves
            // result at 0, and the step counts as successful.
            int result = 0;
            #region SQLServer
            if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer)
            {
                // Adds DOCFIX as a non-null int. The default of 0 fills existing rows so the NOT
                // NULL constraint holds for them.
                result = l1.RunCommandUD(@"ALTER TABLE SYS_DMS_HEFT Add DOCFIX int NOT NULL default 0;", "Alter Table SYS_DMS_HEFT Add DocFix",
                                            _sCategory, 600);
            }
            #endregion
            #region MySQL
            else if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.MySQL)
            {
                // MySQL needs the COLUMN keyword form; INT(11) is MySQL's display-width syntax for
                // int.
                result = l1.RunCommandUD(string.Format(@"ALTER TABLE SYS_DMS_HEFT ADD COLUMN DOCFIX INT(11) NOT NULL DEFAULT 0;"), "Alter Table SYS_DMS_HEFT Add DocFix",
                                            _sCategory, 600);
            }
            #endregion

            if (result == -1)
            {
                string s = "Fehler beim Updatevorgang: 450E5921-B535-4A76-A169-9C74CCD7044F";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        [UpdateUID("53E85D35-D44E-4405-BA82-8DF4407D2403")]
        private void Create_V_KONTEN_VORSCHLAG(CL1 l1)
        {
            // The right outer join keeps every SYS_KONTEN_VORSCHLAG row. BESCHREIBUNG is NULL
            // where no LIEFERANTEN and KONTEN pair matches on the four shared key columns,
            // VORSCHLAG_UID and account number.
            string sql = @"
CREATE VIEW V_KONTEN_VORSCHLAG AS
select     SYS_KONTEN_VORSCHLAG.UID, SYS_KONTEN_VORSCHLAG.BU, SYS_KONTEN_VORSCHLAG.KONTO, SYS_KONTEN_VORSCHLAG.KOST1, 
                      SYS_KONTEN_VORSCHLAG.KOST2, KONTEN.BESCHREIBUNG, SYS_KONTEN_VORSCHLAG.MINUS_GUTSCHRIFT
from         LIEFERANTEN inner join
                      KONTEN ON LIEFERANTEN.MandNR = KONTEN.MandNR and LIEFERANTEN.KANZLEI = KONTEN.KANZLEI and 
                      LIEFERANTEN.FIBU = KONTEN.FIBU and LIEFERANTEN.BETRIEBNR = KONTEN.BETRIEBNR right outer join
                      SYS_KONTEN_VORSCHLAG ON KONTEN.NR = SYS_KONTEN_VORSCHLAG.KONTO and 
                      LIEFERANTEN.VORSCHLAG_UID = SYS_KONTEN_VORSCHLAG.UID

";
            string viewGuid = string.Empty;

            // The view is dropped first only when FuncHasRun reports EXIST for the UID passed here
            // on the Unides connection; in every other case CREATE VIEW runs directly.
            if (FuncHasRun("XX49239F-5591-43D0-9EFB-4E91DEDB42A0", l1.GetUnidesConnection(), out viewGuid) ==
                FuncHasRunResult.EXIST)
            {
                // The result of the drop is not checked. A failed drop shows up only as a failing
                // CREATE VIEW below.
                l1.RunCommandUD("drop view V_KONTEN_VORSCHLAG", "drop view V_KONTEN_VORSCHLAG",
                                            _sCategory, 600);
            }

            // Only a failure of the CREATE VIEW reaches the error path.
            if (l1.RunCommandUD(sql, "CREATE VIEW V_KONTEN_VORSCHLAG",
                                            _sCategory, 600) == -1)
            {
                string s = "Fehler beim Updatevorgang: 53E85D35-D44E-4405-BA82-8DF4407D2403";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        [UpdateUID("X3E85D35-D44E-4405-BA82-8DF4407D2403")]
        private void Create_V_KONTEN_VORSCHLAG_V2(CL1 l1)
        {
            // Same joins as V_KONTEN_VORSCHLAG, plus STEUER_SATZ. It is created under its own
            // name, so it can exist alongside the first view, and it fails if V_KONTEN_VORSCHLAG_2
            // already exists.
            string sql = @"
CREATE VIEW V_KONTEN_VORSCHLAG_2 AS
select     SYS_KONTEN_VORSCHLAG.UID, SYS_KONTEN_VORSCHLAG.BU, SYS_KONTEN_VORSCHLAG.KONTO, SYS_KONTEN_VORSCHLAG.KOST1, 
                      SYS_KONTEN_VORSCHLAG.KOST2, KONTEN.BESCHREIBUNG, SYS_KONTEN_VORSCHLAG.MINUS_GUTSCHRIFT, SYS_KONTEN_VORSCHLAG.STEUER_SATZ
from         LIEFERANTEN inner join
                      KONTEN ON LIEFERANTEN.MandNR = KONTEN.MandNR and LIEFERANTEN.KANZLEI = KONTEN.KANZLEI and 
                      LIEFERANTEN.FIBU = KONTEN.FIBU and LIEFERANTEN.BETRIEBNR = KONTEN.BETRIEBNR right outer join
                      SYS_KONTEN_VORSCHLAG ON KONTEN.NR = SYS_KONTEN_VORSCHLAG.KONTO and 
                      LIEFERANTEN.VORSCHLAG_UID = SYS_KONTEN_VORSCHLAG.UID

";
            if (l1.RunCommandUD(sql, "CREATE VIEW V_KONTEN_VORSCHLAG_V2",
                                            _sCategory, 600) == -1)
            {
                string s = "Fehler beim Updatevorgang: X3E85D35-D44E-4405-BA82-8DF4407D2403";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        [UpdateUID("XY3E85D35-D44E-4405-BA82-8DF4407D2403")]
        private void Create_V_KONTEN_VORSCHLAG_V3(CL1 l1)
        {
            // Adds SYS_KONTEN_VORSCHLAG.TEXT, exposed as KV_TEXT, to the V2 columns, under another
            // new view name.
            string sql = @"
CREATE VIEW V_KONTEN_VORSCHLAG_3 AS
select     SYS_KONTEN_VORSCHLAG.UID, SYS_KONTEN_VORSCHLAG.BU, SYS_KONTEN_VORSCHLAG.KONTO, SYS_KONTEN_VORSCHLAG.KOST1, 
                      SYS_KONTEN_VORSCHLAG.KOST2, KONTEN.BESCHREIBUNG, SYS_KONTEN_VORSCHLAG.MINUS_GUTSCHRIFT, SYS_KONTEN_VORSCHLAG.STEUER_SATZ, SYS_KONTEN_VORSCHLAG.TEXT AS KV_TEXT
from         LIEFERANTEN inner join
                      KONTEN ON LIEFERANTEN.MandNR = KONTEN.MandNR and LIEFERANTEN.KANZLEI = KONTEN.KANZLEI and 
                      LIEFERANTEN.FIBU = KONTEN.FIBU and LIEFERANTEN.BETRIEBNR = KONTEN.BETRIEBNR right outer join
                      SYS_KONTEN_VORSCHLAG ON KONTEN.NR = SYS_KONTEN_VORSCHLAG.KONTO and 
                      LIEFERANTEN.VORSCHLAG_UID = SYS_KONTEN_VORSCHLAG.UID

";
            if (l1.RunCommandUD(sql, "CREATE VIEW V_KONTEN_VORSCHLAG_V3",
                                            _sCategory, 600) == -1)
            {
                string s = "Fehler beim Updatevorgang: XY3E85D35-D44E-4405-BA82-8DF4407D2403";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        /// <summary>
        /// Alter Table BENUTZER MBF, 050522A1-7C8F-498E-A30D-5B8EC5F385C0
        /// </summary>
        [UpdateUID("050522A1-7C8F-498E-A30D-5B8EC5F385C0")]
        private void AlterTable_BNUTZER_ADD_MBF(CL1 l1)
        {
            // Two kinds of failure end in the catch block below: the explicit throw on a -1 result
            // and any exception from RunCommandUD itself. Both are replaced by one exception
            // carrying the update message.
            try
            {
                #region SqlServer
                // Unlike the other ALTER steps, only SQLServer is tested here. Every other
                // database type takes the MySQL-style ADD COLUMN branch.
                if (l1.ConnectionContext.DbType == Dralalio.Context.DBType.SQLServer)
                {
                    // The default of 0 lets MBF be NOT NULL on a table that already holds rows.
                    if (l1.RunCommandUD("ALTER TABLE BENUTZER ADD MBF int NOT NULL DEFAULT 0", "Alter Table WFPOOL",
                                    _sCategory, 600) == -1)
                        throw new Exception();
                }
                #endregion
                #region MySql
                else
                {
                    if (l1.RunCommandUD(@"ALTER TABLE BENUTZER ADD COLUMN MBF int NOT NULL DEFAULT 0", "Alter Table WFPOOL",
                                    _sCategory, 600) == -1)
                        throw new Exception();
                }
                #endregion

            }
            catch
            {
                // The message names only this UID; the original error is not passed on.
                string s = "Fehler beim Updatevorgang: 050522A1-7C8F-498E-A30D-5B8EC5F385C0";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }

        [UpdateUID("EC49239F-5591-43D0-9EFB-4E91DEDB42A0")]
        private void CreateJournalBUSplitView(CL1 l1)
        {
            // The LEFT JOINs plus the WHERE filter on non-null MAPPEN, HEFT and BU_SPLIT_ID drop
            // stacks without folders, folders without documents, and documents without split rows.
            // Split rows are joined through SYS_BU_MAIN's HEFT_ID, so a split row appears only
            // when a main row exists for its HEFT_ID, one output row per split row.
            string sql = @"
CREATE VIEW V_JOURNAL_BU_SPLIT as 
SELECT SYS_STAPEL.ID AS STAPEL_ID
,SYS_MAPPEN.ID AS MAPPEN_ID
,SYS_MAPPEN.POS AS MAPPEN_POS
,SYS_DMS_HEFT.ID AS HEFT_ID
,SYS_DMS_HEFT.POS AS HEFT_POS
,sbs.BU_SPLIT_ID
,sbs.SL_BU
,sbs.GKONTO
,sbs.BUTEXT
,sbs.KOST1
,sbs.KOST2
,sbs.KOSTMENGE
,sbs.BELEGFELD2
,sbs.BRUTTO
,sbs.NETTO
,sbs.MWST
,sbs.BUCHFLAG
,sbs.SPLITNR
,sbs.KST
,sbs.KTR
FROM SYS_STAPEL LEFT OUTER JOIN
 SYS_MAPPEN ON SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID LEFT OUTER JOIN
 SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID LEFT OUTER JOIN
 SYS_BU_MAIN AS sbm ON SYS_DMS_HEFT.ID = sbm.HEFT_ID LEFT OUTER JOIN
 SYS_BU_SPLIT AS sbs ON sbm.HEFT_ID = sbs.HEFT_ID
WHERE (SYS_MAPPEN.ID IS NOT NULL) AND (SYS_DMS_HEFT.ID IS NOT NULL) AND (sbs.BU_SPLIT_ID IS NOT NULL)
";
            // Fails, with the usual error path, if V_JOURNAL_BU_SPLIT already exists, since the
            // SQL has no drop or existence check.
            if (l1.RunCommandUD(sql, "CREATE VIEW V_JOURNAL_BU_SPLIT",
                                            _sCategory, 600) == -1)
            {
                string s = "Fehler beim Updatevorgang: EC49239F-5591-43D0-9EFB-4E91DEDB42A0";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }
        }


        [UpdateUID("2AEC315D-9060-42C7-820D-3FA9D67875AE")]
        private void CreateJornalBUMainView(CL1 l1)
        {
            // Yields one row per document in a folder, with the document's status flags and its
            // SYS_BU_MAIN booking columns. A document with no SYS_BU_MAIN row still appears with
            // those columns NULL, because only the MAPPEN and HEFT IDs are filtered for NULL.
            string sql = @"
CREATE VIEW V_JOURNAL_BU_MAIN AS 
SELECT SYS_STAPEL.ID as STAPEL_ID
,SYS_MAPPEN.ID as MAPPEN_ID            
,SYS_MAPPEN.POS as MAPPEN_POS	            
,SYS_DMS_HEFT.ID as HEFT_ID
,SYS_DMS_HEFT.POS as HEFT_POS
,SYS_DMS_HEFT.NAME as HEFT_NAME            
,SYS_DMS_HEFT.STAT_ARC as HEFT_STAT_ARC
,SYS_DMS_HEFT.STAT_EXP_FIBU as HEFT_STAT_EXP_FIBU
,SYS_DMS_HEFT.STAT_EXP_DMS as HEFT_STAT_EXP_DMS
,SYS_DMS_HEFT.STAT_GESP as HEFT_STAT_GESP
,SYS_DMS_HEFT.READ_ONLY as HEFT_READ_ONLY
,SYS_DMS_HEFT.SIGNAL_STATE as HEFT_SIGNAL_STATE         
,sbm.BELEGDATUM
,sbm.BRUTTO
,sbm.SH
,sbm.WKZ              
,sbm.NETTO              
,sbm.BELEGFELD1              
,sbm.KONTO
,sbm.UST_ID
,sbm.FAELLIGKEIT
,sbm.SL_BU
,sbm.GKONTO
,sbm.BUTEXT
,sbm.KOST1
,sbm.KOST2
,sbm.KOSTMENGE
,sbm.BELEGFELD2
,sbm.MWST
,sbm.BELEGART
,sbm.SA
,sbm.BKZ
,sbm.EING_DATUM
,sbm.MW1
,sbm.MWST_BETRAG_1
,sbm.MW2
,sbm.MWST_BETRAG_2
,sbm.KST
,sbm.KTR
,sbm.ZKZ
,sbm.N_T
,sbm.SK_PERCENT
,sbm.SK_SKONTOABZUG
,sbm.SK_T
,sbm.RA
,sbm.BLZ
,sbm.BANKKONTO
,sbm.VERWENDUNGSZWECK
,sbm.SK_FRIST
,sbm.AUFTR_NR_    
FROM SYS_STAPEL left join SYS_MAPPEN on SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID
    LEFT JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
    left join SYS_BU_MAIN sbm on SYS_DMS_HEFT.ID = sbm.HEFT_ID
WHERE  SYS_MAPPEN.ID is not null and SYS_DMS_HEFT.ID is not null
";
            // Any result other than -1 counts as success.
            if (l1.RunCommandUD(sql, "CREATE VIEW V_JOURNAL_BU_MAINL",
                                            _sCategory, 600) == -1)
            {
                string s = "Fehler beim Updatevorgang: 2AEC315D-9060-42C7-820D-3FA9D67875AE";
                l1.FireStausMessage(s, _sCategory, false);
                UAManagement.Logging.CLogger.WriteLogEntry(UAManagement.Logging.LogEntryType.Error, s);

                throw new Exception(s);
            }            
        }
    }
}
