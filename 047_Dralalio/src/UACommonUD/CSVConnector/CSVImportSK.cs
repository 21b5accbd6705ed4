/*
 * Imports general-ledger accounts from CSV into the KONTEN table in two ways. CSVImportSK maps
 * source columns through the user's column settings, and for non-numeric numbers it reuses
 * CSVImportPK.ConvertFieldValueToInt and the mandant's stored conversion mode.
 * ImportSKKRExportDatev ignores those settings and reads fixed DATEV column names. Both stamp the
 * importer's company numbers on each row, and the inherited Import merges the result into the
 * shared accounts table and writes it through a table adapter.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Dralalio.Context;
using Dralalio.DB;

using Ctxt = Dralalio.Context.CMandantContext;
using Mand = Dralalio.Context.CMandantContext;
using LXContext = Dralalio.Context.FIBU;
using Sys = Dralalio.Context.CSystemContext;
using DsKontenTableAdapters = Dralalio.DB.DsKontenTableAdapters;
using static Dralalio.Context.CMandantContext;

namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// Unlike the personal-account importer, it has no account-type column, and NR is the only
    /// field that can raise the conversion dialog.
    /// </summary>
    public class CSVImportSK : CSVImporter
    {
        private DsKonten.KONTENDataTable _dtSachkonten;
        protected CMandantContext _MandContext = null;
        public DsKonten.KONTENDataTable Sachkonten
        {
            get { return _dtSachkonten; }
            set { _dtSachkonten = value; }
        }
        /// <summary>
        /// Reads the same context values as the personal-account constructor, so mandContext must
        /// not be null.
        /// </summary>
        public CSVImportSK(CSVImportSettings vbSettings, DsKonten.KONTENDataTable dtSachkonten, Ctxt mandContext, bool backendMode = false)
            : base(vbSettings, mandContext.Data.MandantNr, mandContext.Data.Kanzlei, (int)(mandContext.Data.SystemContext.Data.Fibu), mandContext.Data.GlbBetriebNr, mandContext.Data.SystemContext.Data.DBContext.ConnStrUD, backendMode)
        {
            this._dtSachkonten = dtSachkonten;
            _MandContext = mandContext;
        }

        #region "Build ColMapping and TargetTable"
        /// <summary>
        /// Offers the four mappable fields; ColIndex is the list position and Column is the shared
        /// table's column of that name, or null if the table lacks it.
        /// </summary>
        public override List<ColumnDescription> GetSourceColDescription()
        {
            List<ColumnDescription> colDescriptions = new List<ColumnDescription>
            {
                new ColumnDescription("KontoNr", "NR"),
                new ColumnDescription("Beschreibung", "BESCHREIBUNG"),
                new ColumnDescription("KST", "KST"),
                new ColumnDescription("KTR", "KTR")
            };

            for (int i = 0; i < colDescriptions.Count; i++)
            {
                colDescriptions[i].ColIndex = i;
                colDescriptions[i].Column = _dtSachkonten.Columns[colDescriptions[i].ColName];
            }
            return colDescriptions;
        }

        /// <summary>
        /// Builds KONTEN rows from the source table, applying the column settings in list order. It
        /// returns null when NR is unmapped or a conversion is cancelled. When adding a row fails,
        /// it returns the rows collected so far, which Import then merges and saves.
        /// </summary>
        public override DataTable BuildTargetTable(DataTable dtSourceTable)
        {
            DsKonten.KONTENDataTable dtOut = new DsKonten.KONTENDataTable();
            //Kontonummer ist Pflichtfeld
            ColumnSetting saColSetting = _Settings.ColumnSettings.Find(cs => { return cs.SystemColumnName == "NR"; });
            // This check only ensures NR is mapped; its values are read through the general loop
            // below.
            DataColumn saCol = ColumnSetting.GetColumn(saColSetting.CSVColumnName, dtSourceTable.Columns);
            if (saCol == null)
            {
                MessageBox.Show("Das Pflichtfeld 'Kontonummer' wurde nicht zugeordnet.", "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }


            //Fehlerbehandung Nummer Feld
            INT_CONVERT_OPTIONS saConvertMode = INT_CONVERT_OPTIONS.ASK_USER;
            INT_CONVERT_OPTIONS usrConvertMode = INT_CONVERT_OPTIONS.ASK_USER;
            if (Enum.TryParse<INT_CONVERT_OPTIONS>(_MandContext.Data.CSVImp_KontoNrConvertMode.ToString(), out usrConvertMode))
            {
                saConvertMode = usrConvertMode;
            }


            #region "Build Instance DataTables"
            if (dtSourceTable != null)
            {
                foreach (DataRow srcRow in dtSourceTable.Rows)
                {
                    DsKonten.KONTENRow trgRow = dtOut.NewKONTENRow();
                    // NR starts at -1 and keeps that value if no setting writes a number.
                    trgRow.NR = -1;
                    for (int i = 0; i < _Settings.ColumnSettings.Count; ++i)
                    {
                        if (string.IsNullOrEmpty(_Settings.ColumnSettings[i].SystemColumnName) ||
                            string.IsNullOrEmpty(_Settings.ColumnSettings[i].CSVColumnName))
                            continue;

                        DataColumn scrCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].CSVColumnName, dtSourceTable.Columns);
                        DataColumn trgCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtOut.Columns);

                        if (scrCol == null || trgCol == null)
                            continue;

                        string strCellVal = (string)srcRow[scrCol];

                        if (_Settings.ColumnSettings[i].ColumnLength > 0)
                            strCellVal = strCellVal.Substring(0, Math.Min(strCellVal.Length, _Settings.ColumnSettings[i].ColumnLength));

                        object trgVal = null;
                        if (_Settings.ColumnSettings[i].IsNumeric)
                        {
                            int retVal;
                            // Numeric fields parse as int here, so a value beyond the Int32 range
                            // takes the same path as non-numeric text.
                            if (int.TryParse(strCellVal, out retVal))
                            {
                                trgVal = retVal;
                            }
                            else
                            {
                                // Only NR uses the conversion; other numeric fields that fail to
                                // parse become 0.
                                if (_Settings.ColumnSettings[i].SystemColumnName == "NR")
                                {
                                    trgVal = CSVImportPK.ConvertFieldValueToInt(_Settings.ColumnSettings[i].SystemColumnCaption, strCellVal, ref saConvertMode);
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

                        trgRow[trgCol] = trgVal;
                    }
                    trgRow.MANDNR = MandNr;
                    trgRow.KANZLEI = Kanzlei;
                    trgRow.FIBU = Fibu;
                    trgRow.BETRIEBNR = BetriebsNr;

                    try
                    {
                        dtOut.Rows.Add(trgRow);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Returning the partial table means the rows before the failure are still
                        // merged and saved, while a conversion mode chosen so far is not stored.
                        return dtOut;
                    }
                }
            }
            #endregion
            // A dialog choice made during this call is kept in the mandant context for later
            // imports.
            if (saConvertMode != usrConvertMode && saConvertMode != INT_CONVERT_OPTIONS.CANCEL)
            {
                _MandContext.Data.CSVImp_KontoNrConvertMode = (int)saConvertMode;
            }
            return dtOut;
        }
        #endregion

        /// <summary>
        /// Returns true once the merged table has been written, and false when the file could not
        /// be read or the target table is null.
        /// </summary>
        public override bool Import(string sInFileName)
        {
            DataTable dtSource = this.BuildSourceTable(sInFileName);
            if (dtSource != null)
            {
                DsKonten.KONTENDataTable dtOut = (DsKonten.KONTENDataTable)BuildTargetTable(dtSource);
                if (dtOut != null)
                {
                    _dtSachkonten.Merge(dtOut);

                    DsKontenTableAdapters.KONTENTableAdapter kontenTA = new DsKontenTableAdapters.KONTENTableAdapter();
                    kontenTA.OdbcConnectString = this.DSN;
                    // Update saves all pending changes of the shared table, including changes made
                    // before this import.
                    kontenTA.Update(_dtSachkonten);
                    return true;
                }
            }
            return false;
        }
    }

    #region "DATEV Kontenrahmen Export -> KontoNr und -Text für SKR04 / SKR03"
    /// <summary>
    /// Reads a DATEV chart-of-accounts export by fixed column names instead of the user's column
    /// mapping; Import and the other members come from CSVImportSK.
    /// </summary>
    public class ImportSKKRExportDatev : CSVImportSK
    {
        public ImportSKKRExportDatev(CSVImportSettings vbSettings, DsKonten.KONTENDataTable dtSachkonten, CMandantContext mandContext, bool backendMode = false)
            : base(vbSettings, dtSachkonten, mandContext, backendMode)
        {
        }
        /// <summary>
        /// Each row needs columns named Kontonummer, Kontobezeichnung1 and Kontobezeichnung2, and a
        /// missing name makes the DataRow indexer throw. Rows whose number does not parse as long
        /// are skipped without notice; no conversion dialog or stored mode is involved.
        /// </summary>
        public override DataTable BuildTargetTable(DataTable dtSourceTable)
        {
            DsKonten.KONTENDataTable dtOut = new DsKonten.KONTENDataTable();
            if (dtSourceTable != null)
            {

                foreach (DataRow srcRow in dtSourceTable.Rows)
                {
                    DsKonten.KONTENRow trgRow = dtOut.NewKONTENRow();
                    trgRow.NR = -1;
                    long kontoNummer;
                    if (!long.TryParse(srcRow["Kontonummer"].ToString(), out kontoNummer))
                        continue;

                    string kontoBezeichnung = srcRow["Kontobezeichnung1"].ToString();
                    string psk = srcRow["Kontobezeichnung2"].ToString();

                    // The second description is appended with no separator, e.g. "Bank" and
                    // "konto" give "Bankkonto".
                    if (!string.IsNullOrEmpty(psk))
                        kontoBezeichnung += psk;

                    trgRow.NR = kontoNummer;
                    trgRow.BESCHREIBUNG = kontoBezeichnung;

                    trgRow.MANDNR = MandNr;
                    trgRow.KANZLEI = Kanzlei;
                    trgRow.FIBU = Fibu;
                    trgRow.BETRIEBNR = BetriebsNr;

                    try
                    {
                        dtOut.Rows.Add(trgRow);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // As in the base version, a failed add returns the rows collected so far,
                        // which Import still saves.
                        return dtOut;
                    }
                }
            }
            return dtOut;
        }
    }
    #endregion
}
