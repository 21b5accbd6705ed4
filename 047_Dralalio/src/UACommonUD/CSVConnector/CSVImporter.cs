/*
 * Holds connection identifiers (MandNr, Kanzlei, Fibu, BetriebsNr, DSN) and import settings for
 * subclasses, which supply Import, BuildTargetTable and GetSourceColDescription. The static
 * BuildSourceTable overloads turn a delimited text file into a DataTable of string columns. The
 * file-name overloads open a StreamReader and pass it to the stream overload. That overload
 * configures a CsvReader from the settings, builds one column per field, then copies every record.
 * On read errors it either shows a message box and returns null, or throws when backend mode is
 * set.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Dralalio.IO.Csv;
namespace Dralalio.UACommonUD.CSVConnector
{
    public abstract class CSVImporter
    {
        #region "Constructor -> DBConnection Info"
        private int _iMandNr;
        private int _iKanzlei;
        private int _iFibu;
        private int _iBetriebsNr;
        private string _sDSN;
        /// <summary>
        /// When true, errors are thrown to the caller instead of being shown in message boxes; it
        /// is protected so subclasses can check it.
        /// </summary>
        protected bool _BackendMode;

        public int MandNr
        {
            get { return _iMandNr; }
        }
        public int Kanzlei
        {
            get { return _iKanzlei; }
        }
        public int Fibu
        {
            get { return _iFibu; }
        }
        public int BetriebsNr
        {
            get { return _iBetriebsNr; }
        }
        public string DSN
        {
            get { return _sDSN; }
        }
        #endregion
        #region "CSVImportSettings"
        protected CSVImportSettings _Settings;
        public CSVImportSettings Settings
        {
            get { return _Settings; }
        }
        #endregion
        public abstract bool Import(string sInFileName);

        /// <summary>
        /// Passed on to the CsvReader's same-name column enumeration by the instance
        /// BuildSourceTable overload.
        /// </summary>
        bool _bEnumerateSameNameColumnFlag=false;

        #region "Build ColMapping and TargetTable"
        /// <summary>
        /// Leaves same-name column enumeration off; use the other constructor to set it.
        /// </summary>
        public CSVImporter(CSVImportSettings settings, int iMandNr, int iKanzlei, int iFibu, int iBetriebsNr, string sDSN, bool backendMode = false)
        {
            this._Settings = settings;

            this._iMandNr = iMandNr;
            this._iKanzlei = iKanzlei;
            this._iFibu = iFibu;
            this._iBetriebsNr = iBetriebsNr;
            this._sDSN = sDSN;
            this._BackendMode = backendMode;
            this._bEnumerateSameNameColumnFlag = false;
        }

        public CSVImporter(CSVImportSettings settings, int iMandNr, int iKanzlei, int iFibu, int iBetriebsNr, string sDSN, bool backendMode, bool bEnumerateSameNameColumnFlag)
        {
            this._Settings = settings;

            this._iMandNr = iMandNr;
            this._iKanzlei = iKanzlei;
            this._iFibu = iFibu;
            this._iBetriebsNr = iBetriebsNr;
            this._sDSN = sDSN;
            this._BackendMode = backendMode;
            this._bEnumerateSameNameColumnFlag = bEnumerateSameNameColumnFlag;

        }

        public abstract DataTable BuildTargetTable(DataTable dtSourceTable);
        public abstract List<ColumnDescription> GetSourceColDescription();
        public static DataTable BuildSourceTable(string sInFileName, CSVSettings settings, bool backendMode = false)
        {
            return BuildSourceTable(sInFileName, settings, backendMode, false);
        }
        public static DataTable BuildSourceTable(string sInFileName, CSVSettings settings, bool backendMode, bool bEnumerateSameNameColumns)
        {
            StreamReader sr;

            try
            {
                // Only the exact, case-sensitive setting "ASCII" switches encoding; any other
                // value keeps Encoding.Default.
                Encoding encoding = Encoding.Default;
                if (settings.Encoding == "ASCII")
                    encoding = Encoding.ASCII;
                sr = new StreamReader(sInFileName, encoding);
            }
            catch (Exception)
            {
                // A missing or unreadable file yields null without a message, even in backend
                // mode.
                return null;
            }

            
            return BuildSourceTable(sr, settings, backendMode, bEnumerateSameNameColumns);
        }
        public static DataTable BuildSourceTable(StreamReader sr, CSVSettings settings, bool backendMode = false)
        {
            return BuildSourceTable(sr, settings, backendMode, false);
        }
        public static DataTable BuildSourceTable(StreamReader sr, CSVSettings settings, bool backendMode, bool bEnumerateSameNameColumns)
        {
            // Incomplete settings return null silently, before any reading starts.
            if (!settings.IsComplete())
                return null;

            // Only the first character of each converted string is used when the reader is created
            // below.
            string sepstr = settings.StringToCtrlCharacter(settings.SeparateChar);
            string escstr = settings.StringToCtrlCharacter(settings.EscapeChar);
            string grpstr = settings.StringToCtrlCharacter(settings.GroupChar);

            DataTable dtOut = new DataTable();


            #region "Build Source CSV-Reader"
            try
            {
                // Arguments in order: header flag, separator, group (quote) and escape characters,
                // '#' as comment character, false, and a 4096-character buffer.
                var csv = new CsvReader(sr, settings.ExportTabHeader, sepstr[0], grpstr[0], escstr[0], '#', false, 4096);
                csv.SetEnumerateSameNameColumnsFlag(bEnumerateSameNameColumns);
                string[] headers = null;

                // fc is the number of columns actually created, and so the number of fields copied
                // from each record.
                int fc;
                int rc;

                if (settings.ExportTabHeader)
                {
                    try
                    {
                        headers = csv.GetFieldHeaders();
                    }
                    catch (Exception ex)
                    {
                        // In backend mode this rethrow is caught by the outer handler, which
                        // replaces it with its general read error.
                        if (backendMode)
                            throw;

                        System.Windows.Forms.MessageBox.Show(ex.Message, "Import",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                        sr.Close();
                        return null;
                    }
                }

                fc = csv.FieldCount;
                for (int i = 0; i < csv.FieldCount; i++)
                {
                    DataColumn col = new DataColumn();
                    col.DataType = typeof(string);
                    // Any field longer than 255 characters makes the row assignment throw, which
                    // ends up in the outer catch as a read error.
                    col.MaxLength = 255;

                    string strColumnName = "";
                    if ((headers != null) && (headers.Length > i))
                    {
                        strColumnName = headers[i];
                        if (string.IsNullOrEmpty(strColumnName))
                        {
                            // An empty name is tolerated only for the last field. For example, the
                            // header "A;B;" with its trailing separator gives three fields, so fc
                            // drops to 2 and only A and B are built and copied. An empty name
                            // anywhere else is an error.
                            if (i == (csv.FieldCount - 1))
                            {
                                fc--;
                                break;
                            }
                            else
                            {
                                // In backend mode this exception is also caught by the outer
                                // handler and replaced by the general read error.
                                if (backendMode)
                                    throw new Exception("Leere Feldbezeichnungen sind nicht zulässig!");

                                MessageBox.Show("Leere Feldbezeichnungen sind nicht zulässig!", "Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                sr.Close();
                                return null;
                            }
                        }

                        strColumnName = headers[i];
                    }

                    // Without a header, or with fewer header names than fields, columns are named
                    // by position, such as "Feld [0]" and "Feld [1]".
                    if (string.IsNullOrEmpty(strColumnName))
                        col.ColumnName = String.Format("Feld [{0}]", i.ToString());
                    else
                        col.ColumnName = strColumnName;

                    col.Caption = col.ColumnName;
                    dtOut.Columns.Add(col);
                }

                rc = 0;
                // Each record fills the first fc fields of a new row; values stay strings.
                while (csv.ReadNextRecord())
                {
                    DataRow dtRow = dtOut.NewRow();
                    for (int i = 0; i < fc; i++)
                        dtRow[i] = csv[i];
                    dtOut.Rows.Add(dtRow);
                    rc++;
                }
            }
            catch (Exception)
            {
                // Catches every failure inside the block, so callers only ever see this one
                // message or exception.
                sr.Close();
                if (backendMode)
                    throw new Exception("Fehler beim Einlesen der Importdatei.\nÜberprüfen Sie bitte die CSV-Format-Einstellungen.");

                MessageBox.Show("Fehler beim Einlesen der Importdatei.\nÜberprüfen Sie bitte die CSV-Format-Einstellungen.", "Import",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return null;
            }
            #endregion
            // The reader is closed on success as well, so a StreamReader passed in cannot be
            // reused afterwards.
            sr.Close();
            return dtOut;
        }
        /// <summary>
        /// Uses the settings, backend mode and same-name flag stored by the constructor.
        /// </summary>
        public DataTable BuildSourceTable(string sInFileName)
        {
            return BuildSourceTable(sInFileName, this._Settings, this._BackendMode, this._bEnumerateSameNameColumnFlag);
        }
        #endregion
    }
}
