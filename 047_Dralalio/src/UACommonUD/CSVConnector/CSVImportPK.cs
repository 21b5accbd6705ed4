/*
 * Turns a mapped CSV file of personal accounts into rows of the LIEFERANTEN_OLD_PK table, then
 * either saves them or compares them with the rows already loaded. The base class BuildSourceTable
 * reads the file into string columns. BuildTargetTable runs each source row through the configured
 * column settings, and Import merges the result into the shared table before writing it through a
 * table adapter. The account type of a row comes from its account number falling into the creditor
 * or debtor range of an SAColumnSetting. How non-numeric numbers are handled is decided in a
 * dialog, passed by reference through all rows, and stored in the mandant context afterwards.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Linq;
using Dralalio.DB;

using Ctxt = Dralalio.Context.CMandantContext;
using Mand = Dralalio.Context.CMandantContext;
using Sys = Dralalio.Context.CSystemContext;
using DsLieferantenTableAdapters = Dralalio.DB.DsLieferantenTableAdapters;

using LXContext = Dralalio.Context.FIBU;


namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// Carries only an account number and account type, both starting at -1 until set;
    /// getDifferencePKs returns arrays of these for existing rows missing from an import file.
    /// </summary>
    public class PK_MinInfo
    {
        private long _lNR = -1;
        
        public long NR
        {
            get { return _lNR; }
            set { _lNR = value; ; }
        }

        private int _nSA = -1;
        public int SA
        {
            get { return _nSA; }
            set { _nSA = value; }
        }
    }
    /// <summary>
    /// The table passed in is both the merge target of Import and the reference set of
    /// getDifferencePKs, while the mandant context supplies the company values stamped on each row
    /// and the remembered number-conversion mode.
    /// </summary>
    public class CSVImportPK : CSVImporter
    {
        private DsLieferanten.LIEFERANTEN_OLD_PKDataTable _dtLieferanten;
        protected Ctxt _MandContext = null;
        public DsLieferanten.LIEFERANTEN_OLD_PKDataTable Lieferanten
        {
            get { return _dtLieferanten; }
            set { _dtLieferanten = value; }
        }
        /// <summary>
        /// Passes mandant number, Kanzlei, Fibu (cast to int), GlbBetriebNr and the ConnStrUD
        /// connection string from the context to the base class; mandContext.Data is read before
        /// the body runs, so mandContext must not be null.
        /// </summary>
        public CSVImportPK(CSVImportSettings vbSettings, DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtLieferanten, Ctxt mandContext, bool backendMode = false)
            : base(vbSettings, mandContext.Data.MandantNr, mandContext.Data.Kanzlei, (int)(mandContext.Data.SystemContext.Data.Fibu), mandContext.Data.GlbBetriebNr, mandContext.Data.SystemContext.Data.DBContext.ConnStrUD, backendMode)
        {
            this._dtLieferanten = dtLieferanten;
            _MandContext = mandContext;
        }
        /// <summary>
        /// Same as the other constructor, but also hands the base class the flag it passes on to
        /// the CSV reader for columns that share a name.
        /// </summary>
        public CSVImportPK(CSVImportSettings vbSettings, DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtLieferanten, Ctxt mandContext, bool backendMode,bool bEnumerateSameNameColumnFlag)
            : base(vbSettings, mandContext.Data.MandantNr, mandContext.Data.Kanzlei, (int)(mandContext.Data.SystemContext.Data.Fibu), mandContext.Data.GlbBetriebNr, mandContext.Data.SystemContext.Data.DBContext.ConnStrUD, backendMode,bEnumerateSameNameColumnFlag)
        {
            this._dtLieferanten = dtLieferanten;
            _MandContext = mandContext;
        }
        #region "Build ColMapping and TargetTable"
        /// <summary>
        /// Returns the fixed list of fields this importer offers for mapping, in the order shown; a
        /// new list is built on every call.
        /// </summary>
        public override List<ColumnDescription> GetSourceColDescription()
        {
            List<ColumnDescription> colDescriptions = new List<ColumnDescription>
            {
                new ColumnDescription("Kontenkreis", "SA"),
                new ColumnDescription("KontoNr", "NR"),
                new ColumnDescription("Firmenbez", "FIRMENBEZ"),
                new ColumnDescription("Kurzbez", "BEZEICHNUNG"),
                new ColumnDescription("USt-ID", "U_ST_ID"),
                new ColumnDescription("SteuerNr", "STEUERNR"),
                new ColumnDescription("Straße", "STRASSE"),
                new ColumnDescription("Postfach", "POSTFACH"),
                new ColumnDescription("PLZ", "PLZ"),
                new ColumnDescription("LKZ", "LKZ"),
                new ColumnDescription("Ort", "ORT"),
                new ColumnDescription("Land", "LAND"),
                new ColumnDescription("Tel 1", "TEL1"),
                new ColumnDescription("Tel 2", "TEL2"),
                new ColumnDescription("FAX", "FAX"),
                new ColumnDescription("E-Mail", "EMAIL"),
                new ColumnDescription("BLZ 1", "BLZ"),
                new ColumnDescription("Bankkonto 1", "BANKKONTO"),
                new ColumnDescription("IBAN 1", "IBAN"),
                new ColumnDescription("BLZ 2", "BLZ2"),
                new ColumnDescription("Bankkonto 2", "BANKKONTO2"),
                new ColumnDescription("IBAN 2", "IBAN2"),
                new ColumnDescription("KundenNr", "KUNDENNR"),
                new ColumnDescription("GKonto", "KONTO"),
                new ColumnDescription("Kost 1", "KOST_1"),
                new ColumnDescription("Kost 2", "KOST_2"),
                new ColumnDescription("Kostmenge", "KOST_WERT"),
                new ColumnDescription("W-IdNr", "W_IDNR")
            };

            for (int i = 0; i < colDescriptions.Count; i++)
            {
                colDescriptions[i].ColIndex = i;
                // ColIndex is the list position, so reordering entries changes the indexes; the
                // column is looked up by name in the shared table, and a name the table lacks
                // leaves Column null.
                colDescriptions[i].Column = _dtLieferanten.Columns[colDescriptions[i].ColName];
            }
            return colDescriptions;
        }
        /// <summary>
        /// Converts the string rows of the source table into new LIEFERANTEN_OLD_PK rows, applying
        /// _Settings.ColumnSettings in list order. It returns null when the account number is
        /// unmapped, when the user cancels a conversion dialog or when adding a row fails, so
        /// callers save nothing then. Rows whose number lies outside both account ranges are left
        /// out and counted for a warning.
        /// </summary>
        public override DataTable BuildTargetTable(DataTable dtSourceTable)
        {
            DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtOut = new DsLieferanten.LIEFERANTEN_OLD_PKDataTable();
            //KontoNr ist Pflichtfeld
            ColumnSetting saColSetting = _Settings.ColumnSettings.Find(cs => { return cs.SystemColumnName == "NR"; });
            // The NR setting's CSV column is resolved once here because the account type of every
            // row is derived from this column, not from the type setting's own mapping.
            DataColumn saCol = ColumnSetting.GetColumn(saColSetting.CSVColumnName, dtSourceTable.Columns);
            if (saCol == null)
            {
                MessageBox.Show("Das Pflichtfeld 'KontoNr' wurde nicht zugeordnet.", "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            //Fehlerbehandung Nummer Feld
            INT_CONVERT_OPTIONS saConvertMode = INT_CONVERT_OPTIONS.ASK_USER;
            // The stored mode is an int read back as the enum; usrConvertMode keeps it for the
            // comparison at the end, while saConvertMode is the working copy passed by reference
            // to ConvertFieldValueToInt.
            INT_CONVERT_OPTIONS usrConvertMode = INT_CONVERT_OPTIONS.ASK_USER;
            if (Enum.TryParse<INT_CONVERT_OPTIONS>(_MandContext.Data.CSVImp_KontoNrConvertMode.ToString(), out usrConvertMode))
            {
                saConvertMode = usrConvertMode;
            }


            //Test auf AdWin FIBU und DTV-PersonenkontenExport
            bool fiAWinWithDTVSonderlibExists = _MandContext.Data.SystemContext.Data.Fibu == LXContext.AD_WIN && _MandContext.Data.SystemContext.Data.DTV_PK_DescriptionNeeded;

            // The flag above is true only for an Ad-Win Fibu that needs DTV descriptions.
            // notImportedLines counts only rows dropped for their number range, not rows skipped
            // by that flag's name check.
            int notImportedLines = 0;

            
            if (dtSourceTable != null)
            {
                foreach (DataRow srcRow in dtSourceTable.Rows)
                {
                    // Marks a row whose number fits neither account range; such a row is dropped
                    // after the column loop.
                    bool bNotUsed = false; 
                    DsLieferanten.LIEFERANTEN_OLD_PKRow trgRow = dtOut.NewLIEFERANTEN_OLD_PKRow();

                    // Each setting writes at most one target column, so a later setting for the
                    // same target column overwrites an earlier one.
                    for (int i = 0; i < _Settings.ColumnSettings.Count; ++i)
                    {
                        DataColumn trgCol;
                        object trgVal = null;
                        if (_Settings.ColumnSettings[i] is SAColumnSetting)
                        {
                            // Holds the account number read from the NR column, not from the type
                            // setting's own CSV column.
                            long debTest = -1;

                            trgCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtOut.Columns);

                            if (!long.TryParse(srcRow[saCol].ToString(), out debTest))
                            {
                                // A non-numeric number goes through the shared conversion, which
                                // may ask once and then keeps the chosen mode in saConvertMode for
                                // all later rows; a cancel there aborts the whole table.
                                debTest = ConvertFieldValueToInt(saColSetting.SystemColumnCaption, srcRow[saCol].ToString(), ref saConvertMode);
                                if (saConvertMode == INT_CONVERT_OPTIONS.CANCEL)
                                {
                                    return null;
                                }
                            }

                            SAColumnSetting sacs = (SAColumnSetting)_Settings.ColumnSettings[i];

                            //für Kontenkreis 3 (fortlasufende Debitoren und Kreditoren notfalls Zahlenbereiche anpassen
                            if ((sacs.Debitor.Von == 1) && (sacs.Debitor.Bis == 6)) 
                            { 
                                // A debtor range of exactly 1 to 6 is replaced by 10000 to 69999;
                                // the change is written into the settings object itself, so it
                                // holds for later rows and later calls.
                                sacs.Debitor.Von = 10000; 
                                sacs.Debitor.Bis = 69999; 
                            } 
                             
                            if ((sacs.Kreditor.Von == 7) && (sacs.Kreditor.Bis == 9)) 
                            { 
                                // Likewise a creditor range of exactly 7 to 9 becomes 70000 to
                                // 99999. After both replacements, 12345 gives type 1, 70010 gives
                                // type 2, and 5 fits neither, so its row is dropped.
                                sacs.Kreditor.Von = 70000; 
                                sacs.Kreditor.Bis = 99999; 
                            } 


                            //Typ Kreditor
                            if ((debTest >= sacs.Kreditor.Von) && (debTest <= sacs.Kreditor.Bis))
                            {
                                // The creditor range is tested first, so a number lying in both
                                // ranges gets type 2.
                                trgVal = 2;
                            }
                            //Typ Debitor
                            else if ((debTest >= sacs.Debitor.Von) && (debTest <= sacs.Debitor.Bis))
                            {
                                trgVal = 1;
                            }
                            else
                            {
                                // The break leaves the column loop at once; the partly filled row
                                // is not added and is counted in notImportedLines, unless the
                                // Ad-Win name check skips it first.
                                bNotUsed = true;
                                break; // continue processing with next SourceTable row
                            }
                        }
                        else
                        {
                            // Settings without a system or CSV column name are treated as unmapped
                            // and ignored.
                            if (string.IsNullOrEmpty(_Settings.ColumnSettings[i].SystemColumnName) ||
                                string.IsNullOrEmpty(_Settings.ColumnSettings[i].CSVColumnName))
                                continue;

                            DataColumn scrCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].CSVColumnName, dtSourceTable.Columns);
                            trgCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtOut.Columns);

                            if (scrCol == null || trgCol == null)
                                continue;

                            // BuildSourceTable creates only string columns, so the cell is cast
                            // directly.
                            string strCellVal = (string)srcRow[scrCol];

                            // A positive ColumnLength truncates the text, e.g. length 5 turns
                            // "Hauptstrasse" into "Haupt", while shorter text stays whole; zero or
                            // less means no limit.
                            if (_Settings.ColumnSettings[i].ColumnLength > 0)
                                strCellVal = strCellVal.Substring(0, Math.Min(strCellVal.Length, _Settings.ColumnSettings[i].ColumnLength));

                            // Numeric fields parse as long. On failure a PLZ keeps its text, NR
                            // goes through the conversion sharing the type column's mode, and
                            // every other numeric field becomes 0.
                            if (_Settings.ColumnSettings[i].IsNumeric)
                            {
                                long retVal;
                                if (long.TryParse(strCellVal, out retVal))
                                {
                                    trgVal = retVal;
                                }
                                else
                                {
                                    if (_Settings.ColumnSettings[i].SystemColumnName == "PLZ")
                                        trgVal = strCellVal;
                                    else if (_Settings.ColumnSettings[i].SystemColumnName == "NR")
                                    {
                                        trgVal = ConvertFieldValueToInt(_Settings.ColumnSettings[i].SystemColumnCaption, strCellVal, ref saConvertMode);
                                        if (saConvertMode == INT_CONVERT_OPTIONS.CANCEL)
                                        {
                                            return null;
                                        }
                                    }
                                    else
                                        trgVal = 0;
                                }
                            }
                            else
                            {
                                trgVal = strCellVal;
                            }
                        }
                        // For a type setting, trgCol is the dtOut column found for its
                        // SystemColumnName and the value is 1 or 2.
                        trgRow[trgCol] = trgVal;
                    }

                    // With an Ad-Win Fibu needing DTV descriptions, rows that lack both company
                    // name and short name are skipped silently, before the range check is counted.
                    if ((fiAWinWithDTVSonderlibExists) && ((string.IsNullOrEmpty(trgRow.FIRMENBEZ)) && (string.IsNullOrEmpty(trgRow.BEZEICHNUNG))))
                        continue;

                    if (bNotUsed)
                    {
                        notImportedLines++;
                        continue;
                    }

                    // Every added row carries the importer's mandant, Kanzlei, Fibu and Betrieb
                    // numbers, and UKNR is set to -1.
                    trgRow.MANDNR = MandNr;
                    trgRow.KANZLEI = Kanzlei;
                    trgRow.FIBU = Fibu;
                    trgRow.BETRIEBNR = BetriebsNr;
                    trgRow.UKNR = -1;

                    // An empty customer number is stored as an empty string rather than left
                    // unset.
                    if (string.IsNullOrEmpty(trgRow.KUNDENNR))
                        trgRow.KUNDENNR = "";

                    // If adding the row fails, the message is shown and null is returned, so
                    // nothing from this file is merged or saved.
                    try
                    {
                        dtOut.Rows.Add(trgRow);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }
            }

            // A mode chosen in a dialog during this call is written back to the mandant context,
            // so later imports apply it without asking again.
            if (saConvertMode != usrConvertMode && saConvertMode != INT_CONVERT_OPTIONS.CANCEL)
            {
                _MandContext.Data.CSVImp_KontoNrConvertMode = (int)saConvertMode;
            }

            // The warning comes only after the table is complete and reports how many rows were
            // dropped for their number range.
            if (notImportedLines > 0)
                MessageBox.Show(string.Format("Es konnten {0} Konten nicht importiert werden, da die Kontenkreise nicht übereinstimmen.", notImportedLines.ToString()), "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return dtOut;
        }
        #endregion
        /// <summary>
        /// Turns non-numeric text into a number according to solutionMod, which is passed by
        /// reference so a decision persists across rows. ASK_USER shows a dialog, stores the answer
        /// and calls this method again to apply it; a cancel sets CANCEL and returns 0, which
        /// callers must check. DELETE_SPECIAL_CHAR keeps only digits, e.g. "12-345/6" gives 123456
        /// and "n/a" gives 0. Any other mode returns 0.
        /// </summary>
        public static long ConvertFieldValueToInt(string sColumnName, string sValue, ref INT_CONVERT_OPTIONS solutionMod)
        {
            // Uppercasing lets the account-number check below match captions in any letter case.
            string sCol = sColumnName.ToUpper();
            // The dialog is reached only for negative modes; a negative mode other than ASK_USER
            // yields 0 without asking.
            if (solutionMod < 0)
            {
                if (solutionMod == INT_CONVERT_OPTIONS.ASK_USER)
                {
                    // For account-number captions only stripping or aborting is offered; other
                    // fields also allow setting the value to 0.
                    if (sCol == "KONTONR" || sCol == "NR" || sCol == "KONTONUMMER")
                    {
                        DialogResult ret = MessageBox.Show($"Im Pflichtfeld '{sColumnName}' dürfen nur numerische Werte vorkommen." + 
                            $"\nSollen alle Sonderzeichen aus dem Nummer-Feld entfernt werden?" +
                            $"\n\n- Ja: In allen Datensätzen werden die Sonderzeichen entfernt." +
                            $"\n\n- Nein: Der Importvorgang wird abgebrochen.",
                            "Konten-Import", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (ret == DialogResult.Yes)
                        {
                            solutionMod = INT_CONVERT_OPTIONS.DELETE_SPECIAL_CHAR;
                        }
                        else if (ret == DialogResult.No)
                        {
                            solutionMod = INT_CONVERT_OPTIONS.CANCEL;
                            return 0;
                        }
                    }
                    else
                    {
                        DialogResult ret = MessageBox.Show($"Im Feld '{sColumnName}' dürfen nur numerische Werte vorkommen." +
                            $"\nSollen alle Sonderzeichen aus dem {sColumnName}-Feld entfernt werden?" +
                            $"\n\n- Ja: In allen Datensätzen werden die Sonderzeichen entfernt." +
                            $"\n\n- Nein: In allen betroffenen Datensätzen wird der Wert auf 0 gesetzt." +
                            $"\n\n- Abbrechen: Der Importvorgang wird abgebrochen.",
                            "Konten-Import", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (ret == DialogResult.Yes)
                        {
                            solutionMod = INT_CONVERT_OPTIONS.DELETE_SPECIAL_CHAR;
                        }
                        else if (ret == DialogResult.No)
                        {
                            solutionMod = INT_CONVERT_OPTIONS.SET_TO_0;
                        }
                        else
                        {
                            solutionMod = INT_CONVERT_OPTIONS.CANCEL;
                            return 0;
                        }
                    }
                    // Applies the mode just chosen to this value; since it no longer equals
                    // ASK_USER, the dialog is not shown again.
                    return ConvertFieldValueToInt(sColumnName, sValue, ref solutionMod);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                long ret;
                if (solutionMod == INT_CONVERT_OPTIONS.DELETE_SPECIAL_CHAR)
                {
                    // Removes every character that is not an ASCII digit; an empty or overflowing
                    // result fails to parse and gives 0.
                    sValue = Regex.Replace(sValue, "[^0-9]", "");
                    if (!long.TryParse(sValue, out ret))
                        ret = 0;
                }
                else
                {
                    ret = 0;
                }
                return ret;
            }
        }
        /// <summary>
        /// Reports which accounts already in the shared table are absent from the given file,
        /// matched on NR and SA. It runs the full BuildTargetTable, with its dialogs and stored
        /// conversion mode, but saves nothing. Returns false when the file cannot be read or the
        /// target table is null, otherwise true with a possibly empty array.
        /// </summary>
        public bool getDifferencePKs(string sInFileName, out PK_MinInfo[] importNoExist)
        {
            // Starts as an empty array so callers get a non-null result even when false is
            // returned.
            importNoExist = new PK_MinInfo[0];
            DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtImport = null;

            List<PK_MinInfo> tmpImportNotExist = new List<PK_MinInfo>();

            DataTable dtSource = this.BuildSourceTable(sInFileName);
            if (dtSource != null)
            {
                dtImport = (DsLieferanten.LIEFERANTEN_OLD_PKDataTable)this.BuildTargetTable(dtSource);

                if (dtImport != null)
                {
                    foreach (DsLieferanten.LIEFERANTEN_OLD_PKRow row in _dtLieferanten)
                    {
                        // SingleOrDefault throws if the import holds two rows with the same NR and
                        // SA; each existing row scans the whole import, so the work grows with the
                        // product of both row counts.
                        var tmp = dtImport.SingleOrDefault(f => (f.NR == row.NR) && (f.SA == row.SA));

                        if (tmp == null)
                        {
                            tmpImportNotExist.Add(new PK_MinInfo { NR = row.NR, SA = row.SA });
                        }
                    }
                    importNoExist = tmpImportNotExist.ToArray();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Reads the file and builds the target rows, merging and saving them only on success;
        /// false means nothing was merged.
        /// </summary>
        public override bool Import(string sInFileName)
        {
            DataTable dtSource = this.BuildSourceTable(sInFileName);
            if (dtSource != null)
            {
                DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtOut = (DsLieferanten.LIEFERANTEN_OLD_PKDataTable)BuildTargetTable(dtSource);

                if (dtOut != null)
                {
                    // Merge adds the imported rows to the shared table, matching existing rows by
                    // primary key when the table defines one.
                    _dtLieferanten.Merge(dtOut);

                    DsLieferantenTableAdapters.LIEFERANTEN_OLD_PKTableAdapter lieferantenTA = new DsLieferantenTableAdapters.LIEFERANTEN_OLD_PKTableAdapter();
                    lieferantenTA.OdbcConnectString = this.DSN;
                    // Update writes every pending change of the shared table, not only the
                    // imported rows, using the DSN from the context; a database error propagates
                    // to the caller.
                    lieferantenTA.Update(_dtLieferanten);
                    return true;
                }
            }
            return false;
        }
    }
}
