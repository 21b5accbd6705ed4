/*
 * Builds import tables from CSV rows. ImportSKKRExportDatevPro reads account number and
 * description into a KONTEN table, and CSVImportPKDatev maps the configured CSV columns into a
 * LIEFERANTEN_OLD_PK table. Both stamp each row with the Mandant, Kanzlei, FIBU and Betriebsnummer
 * values from their base class and show a message box when a row cannot be added. CSVImportPKDatev
 * also sorts rows into Kreditor or Debitor by account number range and converts non-numeric
 * account numbers using a mode the user may change during the import. It stores a changed mode
 * back in the Mandant context.
 */
using System;
using common_cs;
using Dralalio.DB;
using Dralalio.Context;

namespace Dralalio.UACommonUD.CSVConnector
{
    //-----------------------------------------------------------------------------
    #region ImportSKKRExportDatevPro
    public class ImportSKKRExportDatevPro : CSVImportSK
    {
        /// <summary>
        /// When set, source columns are read as Konto and Kontobeschriftung instead of Kontonummer
        /// and Kontobezeichnung. It must be set before BuildTargetTable runs.
        /// </summary>
        private bool _KRexport92On = false;

        public ImportSKKRExportDatevPro(CSVImportSettings vbSettings, DsKonten.KONTENDataTable dtSachkonten, CMandantContext mandContext): 
            base(vbSettings, dtSachkonten, mandContext, false)
        {}

        public ImportSKKRExportDatevPro(CSVImportSettings vbSettings, DsKonten.KONTENDataTable dtSachkonten
            , CMandantContext mandContext, bool backendMode):
            base(vbSettings, dtSachkonten, mandContext, backendMode)
        {}

        public bool KRexport92On
        {
            get { return _KRexport92On; }
            set { _KRexport92On = value; }
        }


        /// <summary>
        /// Creates one KONTEN row per source row whose account number parses as a long; other rows
        /// are skipped silently. A null source gives an empty table. Both named columns must exist
        /// in the source, because the row indexer is used directly.
        /// </summary>
        public override System.Data.DataTable BuildTargetTable(System.Data.DataTable dtSourceTable)
        {
            DsKonten.KONTENDataTable dtTarget = new DsKonten.KONTENDataTable();

            if (dtSourceTable != null)
            {
                foreach (System.Data.DataRow rSource in dtSourceTable.Rows)
                {
                    DsKonten.KONTENRow rTarget = dtTarget.NewKONTENRow();

                    rTarget.NR = -1;

                    string KontonummerString = "Kontonummer";
                    string KontobezeichnungString = "Kontobezeichnung";

                    if (KRexport92On)
                    {
                        KontonummerString = "Konto";
                        KontobezeichnungString = "Kontobeschriftung";
                    }

                    long lKontoNr;
                    if (!long.TryParse(rSource[KontonummerString].ToString(), out lKontoNr))
                    {
                        continue;
                    }

                    string sKontoText = rSource[KontobezeichnungString].ToString();

                    rTarget.NR = lKontoNr;
                    rTarget.BESCHREIBUNG = sKontoText;

                    rTarget.MANDNR = MandNr;
                    rTarget.KANZLEI = Kanzlei;
                    rTarget.FIBU = Fibu;
                    rTarget.BETRIEBNR = BetriebsNr;

                    // An add failure shows the message and returns the rows added so far, ending
                    // the import at that row.
                    try
                    {
                        dtTarget.Rows.Add(rTarget);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Konten-Import", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return dtTarget;
                    }
                }
            }

            return dtTarget;
        }
    }
    #endregion ImportSKKRExportDatevPro
    //-----------------------------------------------------------------------------
    #region CSVImportPK
    public class CSVImportPKDatev : CSVImportPK
    {
        public CSVImportPKDatev(CSVImportSettings vbSettings, DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtLieferanten
            , CMandantContext mandContext, bool backendMode = false) :
            base(vbSettings, dtLieferanten, mandContext, backendMode)
        {}

        /// <summary>
        /// Maps each source row through the column settings. The NR setting must exist, because its
        /// CSV column name is read before any check. Returns null when NR is not mapped, when the
        /// user cancels a number conversion, or when a row cannot be added.
        /// </summary>
        public override System.Data.DataTable BuildTargetTable(System.Data.DataTable dtSourceTable)
        {
            DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtTarget = new DsLieferanten.LIEFERANTEN_OLD_PKDataTable();

            ColumnSetting colSettingNR = _Settings.ColumnSettings.Find(delegate(ColumnSetting cs)
                                            {
                                                if (cs.SystemColumnName == "NR")
                                                    return true;

                                                return false;
                                            });
            // EGLand is optional; when it is configured, its value is prepended to U_ST_ID.
            ColumnSetting colSettingEngL = _Settings.ColumnSettings.Find(delegate(ColumnSetting cs)
                                                                              {
                                                                                  if (cs.SystemColumnName == "EGLand")
                                                                                      return true;

                                                                                  return false;
                                                                              });
            System.Data.DataColumn col = ColumnSetting.GetColumn(colSettingNR.CSVColumnName, dtSourceTable.Columns);
            
            if (col == null)
            {
                System.Windows.Forms.MessageBox.Show("Das Pflichtfeld 'KontoNr' wurde nicht zugeordnet.", "Konten-Import",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return null;

            }

            INT_CONVERT_OPTIONS convOption = INT_CONVERT_OPTIONS.ASK_USER;
            INT_CONVERT_OPTIONS temp = INT_CONVERT_OPTIONS.ASK_USER;
            // The stored mode is an int. Its string form is parsed into the enum, and convOption
            // stays ASK_USER when parsing fails.
            if (Enum.TryParse<INT_CONVERT_OPTIONS>(_MandContext.Data.CSVImp_KontoNrConvertMode.ToString(), out temp))
            {
                convOption = temp;
            }

            // When this is set, rows with neither FIRMENBEZ nor BEZEICHNUNG are dropped.
            bool bDescriptionNeeded = _MandContext.Data.SystemContext.Data.DTV_PK_DescriptionNeeded;
            
            long lTempValue = -1;

            int iConvertSkippedLines = 0;

            if (dtSourceTable != null)
            {
                foreach (System.Data.DataRow rSource in dtSourceTable.Rows)
                {
                    bool bSkipRow = false;

                    DsLieferanten.LIEFERANTEN_OLD_PKRow rTarget = dtTarget.NewLIEFERANTEN_OLD_PKRow();

                    for (int i = 0; i < _Settings.ColumnSettings.Count; i++)
                    {
                        System.Data.DataColumn targetCol;

                        object value = null;
                        // An SAColumnSetting does not copy a column. It sets its target to 2 when
                        // the account number lies in the Kreditor range and 1 when it lies in the
                        // Debitor range; otherwise it marks the row as skipped. Ranges are
                        // inclusive and Kreditor is tested first, so with Kreditor 70000 to 99999,
                        // number 70010 gives 2.
                        if (_Settings.ColumnSettings[i] is SAColumnSetting)
                        {
                            targetCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtTarget.Columns);
                            // A number that is not a plain long goes through
                            // ConvertFieldValueToInt, which may ask the user and update
                            // convOption. If the result still fails to parse, TryParse leaves
                            // lTempValue at 0, and 0 is range-checked.
                            if (!long.TryParse(rSource[col].ToString(), out lTempValue))
                            {
                                value = CSVImportPK.ConvertFieldValueToInt(colSettingNR.SystemColumnCaption, rSource[col].ToString(), ref convOption);
                                if (convOption == INT_CONVERT_OPTIONS.CANCEL)
                                    return null;
                                long.TryParse(Convert.ToString(value), out lTempValue);
                            }

                            SAColumnSetting settingSA = (SAColumnSetting)_Settings.ColumnSettings[i];
                            if (lTempValue >= settingSA.Kreditor.Von && lTempValue <= settingSA.Kreditor.Bis)
                                value = 2;
                            else if (lTempValue >= settingSA.Debitor.Von && lTempValue <= settingSA.Debitor.Bis)
                                value = 1;
                            else
                            {
                                bSkipRow = true;
                                break;
                            }
                        }
                        else
                        {
                            // A setting is ignored unless it has both a system and a CSV column
                            // name and both columns are found.
                            if (string.IsNullOrEmpty(_Settings.ColumnSettings[i].SystemColumnName)
                                || string.IsNullOrEmpty(_Settings.ColumnSettings[i].CSVColumnName))
                                continue;

                            System.Data.DataColumn colSource = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].CSVColumnName,
                                                                                       dtSourceTable.Columns);
                            targetCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtTarget.Columns);

                            if (colSource == null || targetCol == null)
                                continue;

                            string strValue = (string)rSource[colSource];
                            // For U_ST_ID the EGLand value is prefixed before truncation, so DE
                            // and 123456789 give DE123456789.
                            if (_Settings.ColumnSettings[i].SystemColumnName == "U_ST_ID" && colSettingEngL != null)
                            { 
                                strValue = string.Format("{0}{1}", (string)rSource[colSettingEngL.CSVColumnName], strValue);
                            }

                            // A ColumnLength above zero truncates the value; length 5 turns
                            // ABCDEFG into ABCDE.
                            if (_Settings.ColumnSettings[i].ColumnLength > 0)
                                strValue = strValue.Substring(0, Math.Min(strValue.Length, _Settings.ColumnSettings[i].ColumnLength));
                            if (_Settings.ColumnSettings[i].IsNumeric)
                            {
                                int iValue;

                                // A numeric column takes the int value when it parses. Otherwise
                                // PLZ keeps the text, NR is converted (cancel aborts with null),
                                // and any other column gets 0.
                                if (int.TryParse(strValue, out iValue))
                                    value = iValue;
                                else if (_Settings.ColumnSettings[i].SystemColumnName == "PLZ")
                                    value = strValue;
                                else if (_Settings.ColumnSettings[i].SystemColumnName == "NR")
                                {
                                    value = CSVImportPK.ConvertFieldValueToInt(_Settings.ColumnSettings[i].SystemColumnCaption, strValue, ref convOption);
                                    if (convOption == INT_CONVERT_OPTIONS.CANCEL)
                                        return null;
                                }
                                else
                                    value = 0;
                            }
                            else
                            {
                                value = strValue;
                            }
                        }

                        rTarget[targetCol] = value;
                    }

                    // This check comes before the skip count, so a row dropped for a missing
                    // description is not counted even if it was out of range.
                    if (bDescriptionNeeded && string.IsNullOrEmpty(rTarget.FIRMENBEZ) && String.IsNullOrEmpty(rTarget.BEZEICHNUNG))
                        continue;

                    if (bSkipRow)
                    {
                        iConvertSkippedLines++;
                        continue;
                    }

                    rTarget.MANDNR = MandNr;
                    rTarget.KANZLEI = Kanzlei;
                    rTarget.FIBU = Fibu;
                    rTarget.BETRIEBNR = BetriebsNr;

                    try
                    {
                        dtTarget.Rows.Add(rTarget);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Konten-Import", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return null;
                    }
                }
            }

            // The mode is saved only if it differs from the one read at the start and is not
            // CANCEL.
            if (convOption != temp && convOption != INT_CONVERT_OPTIONS.CANCEL)
            {
                _MandContext.Data.CSVImp_KontoNrConvertMode = (int)convOption;
            }

            // Out-of-range rows are reported once, as a count, after all rows are processed.
            if (iConvertSkippedLines > 0)
                System.Windows.Forms.MessageBox.Show(string.Format("Es konnten {0} Konten nicht importiert werden, da die Kontenkreise nicht übereinstimmen.", iConvertSkippedLines.ToString()), 
                    "Konten-Import", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

            return dtTarget;
        }
    }
    #endregion CSVImportPK
}
