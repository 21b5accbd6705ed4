/*
 * Turns the rows of an imported CSV table into rows of a new LIEFERANTEN_OLD_PK table, using the
 * column mappings in the settings inherited from CSVImportPK. Each source row gets every column
 * setting applied in list order. The SAColumnSetting entry sorts the account number into the
 * Kreditor or Debitor range, and the other entries copy, prefix, truncate or convert the mapped
 * values. Rows without a required description, or with an account number outside both ranges, are
 * left out; the rest get the base class's client identifiers before being added. A conversion mode
 * that changed during the run is written back to the client context.
 */
using System;

using System.Data;
using System.Windows.Forms;

using Dralalio.Context;
using Dralalio.DB;

using UAManagement;
using UAManagement.Fibu;

namespace Dralalio.UACommonUD.CSVConnector
{
    public class CSVImportPKDatevProExtended : CSVImportPK
    {
        public CSVImportPKDatevProExtended(CSVImportSettings vbSettings, DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtLieferanten, CMandantContext mandContext, bool backendMode = false) :
            base(vbSettings, dtLieferanten, mandContext, backendMode, true)
        {
        }

        public override System.Data.DataTable BuildTargetTable(System.Data.DataTable dtSourceTable)
        {
            DsLieferanten.LIEFERANTEN_OLD_PKDataTable dtImportTable = new DsLieferanten.LIEFERANTEN_OLD_PKDataTable();
            // The NR setting is dereferenced below without a null check, so the settings need an
            // entry with SystemColumnName NR. EGLand may be absent, and then U_ST_ID values get no
            // country prefix.
            ColumnSetting csvKontoNr = _Settings.ColumnSettings.Find(
                        cs => cs.SystemColumnName == "NR");
            ColumnSetting csvEGLand = _Settings.ColumnSettings.Find(
                        cs => cs.SystemColumnName == "EGLand");

            // GetColumn accepts either the CSV header name or a Feld [n] placeholder. If neither
            // resolves, the import stops before any row is read and returns null.
            DataColumn csvKontoNrSystemTableCol = ColumnSetting.GetColumn(csvKontoNr.CSVColumnName, dtSourceTable.Columns);
            if (csvKontoNrSystemTableCol == null)
            {
                MessageBox.Show("Das Pflichtfeld 'KontoNr' wurde nicht zugeordnet.", "Konten-Import",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // Standardverhalten festlegen bzw. einlesen, wie mit fehlerhaften Zahlenkonvertierungen verfahren werden soll.
            INT_CONVERT_OPTIONS IntConvOptions = INT_CONVERT_OPTIONS.ASK_USER;
            INT_CONVERT_OPTIONS IntConvOptionsNew = INT_CONVERT_OPTIONS.ASK_USER;
            // The string form of an int always parses with Enum.TryParse, so the stored number
            // becomes the starting mode. IntConvOptionsNew keeps that starting value for the
            // comparison at the end.
            if (Enum.TryParse<INT_CONVERT_OPTIONS>(_MandContext.Data.CSVImp_KontoNrConvertMode.ToString(), out IntConvOptionsNew))
                IntConvOptions = IntConvOptionsNew;

            bool bDescriptionNeeded = _MandContext.Data.SystemContext.Data.DTV_PK_DescriptionNeeded;

            long sqlKontoNr = -1;
            int iInvalidCounter = 0;
            if (dtSourceTable != null)
            {
                foreach (DataRow rImport in dtSourceTable.Rows)
                {
                    // Set when the account number lies in neither range. It stops the column loop
                    // for this row and sends the row to the invalid counter.
                    bool bKontenkreisInvalid = false;

                    DsLieferanten.LIEFERANTEN_OLD_PKRow rSql = dtImportTable.NewLIEFERANTEN_OLD_PKRow();

                    for (int i = 0; i < _Settings.ColumnSettings.Count; i++)
                    {
                        object targetValueObj = null;

                        DataColumn sqlSystemTableCol;
                        // This entry re-reads the account number from the NR column rather than
                        // its own CSV column. It writes 2 (Kreditor) or 1 (Debitor) into the
                        // column named by its SystemColumnName.
                        if (_Settings.ColumnSettings[i] is SAColumnSetting)
                        {
                            sqlSystemTableCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtImportTable.Columns);
                            // A non-numeric number goes through ConvertFieldValueToInt, which may
                            // change IntConvOptions through the ref parameter. If the result still
                            // does not parse, sqlKontoNr is 0 and the range test runs with 0.
                            if (!Int64.TryParse(rImport[csvKontoNrSystemTableCol].ToString(), out sqlKontoNr))
                            {
                                targetValueObj = ConvertFieldValueToInt(csvKontoNr.SystemColumnCaption, rImport[csvKontoNrSystemTableCol].ToString(), ref IntConvOptions);
                                Int64.TryParse(Convert.ToString(targetValueObj), out sqlKontoNr);
                                if (IntConvOptions == INT_CONVERT_OPTIONS.CANCEL)
                                {
                                    return null;
                                }
                            }

                            SAColumnSetting saColumnSetting = (SAColumnSetting)_Settings.ColumnSettings[i];
                            // Both bounds are inclusive and Kreditor is tested first, so a number
                            // in overlapping ranges counts as Kreditor. Example: with Kreditor
                            // 70000 to 99999 and Debitor 10000 to 69999, 70000 gives 2, 69999
                            // gives 1, and 5000 marks the row invalid.
                            if(sqlKontoNr >= saColumnSetting.Kreditor.Von && sqlKontoNr <= saColumnSetting.Kreditor.Bis)
                            {
                                targetValueObj = 2;
                            }
                            else if(sqlKontoNr >= saColumnSetting.Debitor.Von && sqlKontoNr <= saColumnSetting.Debitor.Bis)
                            {
                                targetValueObj = 1;
                            }
                            else
                            {
                                bKontenkreisInvalid = true;
                                // Leaving the loop skips every later column setting, so those
                                // columns of this row stay unset.
                                break;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(_Settings.ColumnSettings[i].SystemColumnName) == true ||
                                    string.IsNullOrEmpty(_Settings.ColumnSettings[i].CSVColumnName) == true)
                                continue;

                            DataColumn csvSystemTableCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].CSVColumnName, dtSourceTable.Columns);
                            sqlSystemTableCol = ColumnSetting.GetColumn(_Settings.ColumnSettings[i].SystemColumnName, dtImportTable.Columns);

                            // Mappings whose names match no column in either table are ignored as
                            // well.
                            if (csvSystemTableCol == null || sqlSystemTableCol == null)
                                continue;

                            // The direct cast expects the source cell to hold a string.
                            string valueStr = (string)rImport[csvSystemTableCol];
                            if (_Settings.ColumnSettings[i].SystemColumnName == "U_ST_ID" && csvEGLand != null)
                            {
                                // The EG country code from the same row goes in front, e.g. DE and
                                // 123456789 give DE123456789. The prefix is added before
                                // truncation, so it counts toward ColumnLength.
                                valueStr = string.Format("{0}{1}", (string)rImport[csvEGLand.CSVColumnName], valueStr);
                            }

                            // A ColumnLength of 0 or less means no limit; otherwise, e.g., a
                            // length of 5 turns Hauptstraße into Haupt.
                            if (_Settings.ColumnSettings[i].ColumnLength > 0)
                                valueStr = valueStr.Substring(0, Math.Min(valueStr.Length, _Settings.ColumnSettings[i].ColumnLength));

                            if (_Settings.ColumnSettings[i].IsNumeric)
                            {
                                int num;
                                // int.TryParse drops leading zeros, so a PLZ like 01067 is stored
                                // as 1067. Only a PLZ that does not parse as an integer keeps its
                                // text.
                                if (int.TryParse(valueStr, out num))
                                {
                                    targetValueObj = num;
                                }
                                else if (_Settings.ColumnSettings[i].SystemColumnName == "PLZ")
                                {
                                    targetValueObj = valueStr;
                                }
                                else if (_Settings.ColumnSettings[i].SystemColumnName == "NR")
                                {
                                    // NR uses the same IntConvOptions as the classification above,
                                    // so a choice made once applies to later rows. Any other
                                    // numeric column that fails to parse becomes 0.
                                    targetValueObj = ConvertFieldValueToInt(_Settings.ColumnSettings[i].SystemColumnCaption, valueStr, ref IntConvOptions);
                                    if (IntConvOptions == INT_CONVERT_OPTIONS.CANCEL)
                                    {
                                        return null;
                                    }
                                }
                                else
                                {
                                    targetValueObj = 0;
                                }
                            }
                            else
                            {
                                targetValueObj = valueStr;
                            }
                        }

                        rSql[sqlSystemTableCol] = targetValueObj;
                    }

                    // This test runs before the range check, so a row with no description is
                    // dropped without being counted, even if its account is outside both ranges.
                    if (bDescriptionNeeded && (string.IsNullOrEmpty(rSql.FIRMENBEZ) && string.IsNullOrEmpty(rSql.BEZEICHNUNG)))
                    {
                    }
                    else if (bKontenkreisInvalid)
                    {
                        iInvalidCounter++;
                    }
                    else
                    {
                        // Only rows that pass both checks receive the client, office, Fibu and
                        // company numbers.
                        rSql.MANDNR = this.MandNr;
                        rSql.KANZLEI = this.Kanzlei;
                        rSql.FIBU = this.Fibu;
                        rSql.BETRIEBNR = this.BetriebsNr;

                        try
                        {
                            // Any exception while adding a row shows its message and returns null,
                            // so the rows already collected are not returned.
                            dtImportTable.Rows.Add(rSql);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Konten-Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                    }
                }
            }

            // The mode is stored only when choices made during the run changed it from the
            // starting value.
            if (IntConvOptions != IntConvOptionsNew && IntConvOptions != INT_CONVERT_OPTIONS.CANCEL)
            {
                _MandContext.Data.CSVImp_KontoNrConvertMode = (int)IntConvOptions;
            }

            // Rows dropped for a missing description are not part of this count.
            if (iInvalidCounter > 0)
            {
                MessageBox.Show(string.Format("Es konnten {0} Konten nicht importiert werden, da die Kontenkreise nicht übereinstimmen.", iInvalidCounter.ToString()), "Konten-Import",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The table may be empty when every row was dropped; null comes only from the error
            // and cancel paths above.
            return dtImportTable;
        }
    }
}
