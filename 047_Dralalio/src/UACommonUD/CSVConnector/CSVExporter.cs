/*
 * Writes a DataTable to a delimited text file according to CSVExportSettings, and serves as the
 * base for table-specific exporters. A subclass supplies its table through GetSourceTable, plus a
 * column description list. The instance Export asks for the non-preview table and hands it, with
 * the stored settings, to the static Export. That method takes the written columns from
 * settings.ColumnSettings, filling that list with every table column when it is empty. It then
 * writes an optional header line and one line per row, applying fixed per-column rewrites,
 * truncation, escaping and quoting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using DB = Dralalio.DB;

namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// Grundlegender Exporter
    /// </summary>
    public abstract class CSVExporter
    {
        /// <summary>
        /// CSVExporteinstellungen
        /// </summary>
        protected CSVExportSettings _Settings;

        /// <summary>
        /// konkrete Datentabelle bereitstellen
        /// </summary>
        /// <param name="bPreview">Vorschau?</param>
        /// <returns></returns>
        public abstract System.Data.DataTable GetSourceTable(bool bPreview);

        public abstract List<ColumnDescription> GetSourceColDescription();

        #region properties

        /// <summary>
        /// CSVExporteinstellungen
        /// </summary>
        public CSVExportSettings Settings
        {
            get { return _Settings; }
        }

        #endregion

        #region construction

        public CSVExporter(CSVExportSettings settings)
        {
            _Settings = settings;
        }

        #endregion

        /// <summary>
        /// Export Methode (dataTable als .csv-Datei)
        /// </summary>
        /// <returns></returns>
        public static bool Export(string sOutFileName, DataTable sourceTable, CSVExportSettings settings)
        {
            StreamWriter outFile;
            string separator;
            string escapeChar;
            string groupChar;
            string lineBreak;

            // The generated list is stored on the settings object itself, so a second export with
            // the same settings reuses these columns, even for a different table. Only int and
            // decimal count as numeric, so double and string columns get escaped and quoted.
            // MaxLength is -1 for columns without a limit, which the truncation step below
            // ignores.
            if (settings.ColumnSettings == null || settings.ColumnSettings.Count == 0)
            {
                // keine Spalteneinstellungen => alle Spalten exportieren
                settings.ColumnSettings = new List<ColumnSetting>();
                foreach (DataColumn column in sourceTable.Columns)
                {
                    ColumnSetting vbSetting = new ColumnSetting()
                    {
                        SystemColumnName = column.ColumnName,
                        SystemColumnCaption = column.Caption,
                        IsNumeric = (column.DataType == typeof(int) || column.DataType == typeof(decimal)),
                        CSVColumnName = column.Caption,
                        ColumnLength = column.MaxLength
                    };

                    settings.ColumnSettings.Add(vbSetting);
                }
            }

            try
            {
                System.Text.Encoding enc = System.Text.Encoding.Default;    // Standard
                if (settings.Encoding == "ASCII")
                    enc = System.Text.Encoding.ASCII; // Ascii-Konvertierung

                // Overwrites an existing file, since append is false. Only a failure to open the
                // file returns false; errors during the later writes are not caught here and reach
                // the caller.
                outFile = new StreamWriter(sOutFileName, false, enc);
            }
            catch (Exception)
            {
                return false;
            }

            // The four configured strings go through StringToCtrlCharacter before use. Any that
            // come back empty switch off the matching escaping or quoting step below.
            separator = settings.StringToCtrlCharacter(settings.SeparateChar);
            escapeChar = settings.StringToCtrlCharacter(settings.EscapeChar);
            groupChar = settings.StringToCtrlCharacter(settings.GroupChar);
            lineBreak = settings.StringToCtrlCharacter(settings.LineBreak);

            // header
            if (settings.ExportTabHeader)
            {
                for (int iCol = 0; iCol < settings.ColumnSettings.Count; iCol++)
                {
                    ColumnSetting colSet = settings.ColumnSettings[iCol];
                    // Settings that name a column the table doesn't have are skipped, in both the
                    // header and the data loop. Header names are written as they are, without
                    // escaping or quoting.
                    if (!sourceTable.Columns.Contains(colSet.SystemColumnName))
                        continue;   // diese Spalte gibt's nicht

                    outFile.Write(colSet.CSVColumnName);

                    if (iCol + 1 < settings.ColumnSettings.Count)
                        outFile.Write(separator);
                }
                outFile.Write(lineBreak);
            }

            // daten
            for (int iRow = 0; iRow < sourceTable.Rows.Count; iRow++)
            {
                for (int iCol = 0; iCol < settings.ColumnSettings.Count; iCol++)
                {
                    ColumnSetting colSet = settings.ColumnSettings[iCol];
                    if (!sourceTable.Columns.Contains(colSet.SystemColumnName))
                        continue;   // diese Spalte gibt's nicht

                    // A DBNull cell becomes an empty string here, because DBNull.ToString returns
                    // "".
                    string value = sourceTable.Rows[iRow][colSet.SystemColumnName].ToString();

                    if (settings.ColumnSettings[iCol].SystemColumnName == "SA")
                        value = (value == "1") ? "D" : "K";

                    if (settings.ColumnSettings[iCol].SystemColumnName == "FAELLIGKEIT")
                    {
                        // The 1900-01-01 placeholder date is blanked by comparing text. It only
                        // matches when the current culture formats dates as day.month.year with a
                        // 24-hour time.
                        if (value == "01.01.1900 00:00:00")
                            value = "";
                    }

                    if (settings.ColumnSettings[iCol].SystemColumnName.StartsWith("SYS_DATUM"))
                    {
                        if (value == "01.01.1900 00:00:00")
                            value = "";
                    }

                    // Damit BRUTTO-Elemente, unabhängig von der jeweiligen Zahlweise, IMMER mit zwei Nachkommastellen exportiert wird
                    if (settings.ColumnSettings[iCol].SystemColumnName == "BRUTTO")
                    {
                        // Only Double cells are reformatted. F02 gives exactly two decimals, e.g.
                        // 12.5 becomes "12.50", using the decimal separator of the current
                        // culture. Decimal or int BRUTTO values keep their plain ToString form.
                        if (sourceTable.Rows[iRow][colSet.SystemColumnName] is Double)
                            value = ((Double)sourceTable.Rows[iRow][colSet.SystemColumnName]).ToString("F02");
                    }

                    // max length minimieren
                    if (colSet.ColumnLength > 0)
                        value = value.Substring(0, Math.Min(value.Length, colSet.ColumnLength));

                    if (!colSet.IsNumeric)
                    {
                        // Each occurrence of the separator, group string or line break inside a
                        // text value gets the escape string put in front of it, while numeric
                        // columns are written raw. Example with separator ";", escape "\" and
                        // group "\"": a;b becomes a\;b and is then wrapped as "a\;b".
                        if (!string.IsNullOrEmpty(escapeChar))
                        {
                            if (!string.IsNullOrEmpty(separator))
                                value = value.Replace(separator, escapeChar + separator);
                            if (!string.IsNullOrEmpty(groupChar))
                                value = value.Replace(groupChar, escapeChar + groupChar);
                            if (!string.IsNullOrEmpty(lineBreak))
                                value = value.Replace(lineBreak, escapeChar + lineBreak);
                        }

                        if (!string.IsNullOrEmpty(groupChar))
                            value = string.Format("{0}{1}{0}", groupChar, value);
                    }

                    outFile.Write(value);

                    if (iCol + 1 < settings.ColumnSettings.Count)
                        outFile.Write(separator);
                }
                // Every row, the last one included, ends with the line break.
                outFile.Write(lineBreak);
            }

            outFile.Flush();
            outFile.Close();

            return true;
        }

        /// <summary>
        /// Export Methode (dataTable als .csv-Datei)
        /// </summary>
        /// <returns></returns>
        public virtual bool Export(string sOutFileName)
        {
            DataTable dt = GetSourceTable(false);
            // Always exports the full, non-preview table with the settings passed to the
            // constructor.
            return Export(sOutFileName, dt, _Settings);
        }
    }
}
