// Missing own type: Dralalio.Wawi.CSV2Order.CSV2OrderFilehandler, written from its callers
// CSV2OrderWatcher (one handler per client profile, started on each timer tick: watch folder, import,
// file away) and DlgLoadFile (import of one file chosen by the user). It reads the goods-receipt
// lines of a CSV file into SYS_EXT_WE (UAManagement.Wawi.SysExtWe), using the column assignment of
// the CSV2Order profile (SYS_CSV2ORDER_FIELDIDX: SYS_EXT_WE column INT_FIELD_NAME, CSV column
// EXT_FIELD_IDX, default STD_VALUE), the same way the manual entry dialog CSV2OrderGrid_Add fills a
// line. In watch mode imported files move to the subfolder "Ausgang" of the watch folder, files that
// fail to "Fehler".
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using UAManagement;
using UAManagement.Logging;
using UAManagement.Wawi;

namespace Dralalio.Wawi.CSV2Order
{
    public class CSV2OrderFilehandler
    {
        private const char SEPARATOR = ';';

        private readonly CSV2OrderProfilesMandantInfo _profile;
        private readonly bool _bServiceFlag;
        private readonly bool _bWatchMode;
        private volatile bool _bRunning;

        /// <param name="profile">Client assignment of the CSV2Order profile (watch folder, filter, client).</param>
        /// <param name="bServiceFlag">Runs as a service: messages go to the log instead of the console.</param>
        /// <param name="bWatchMode">Start imports the files of the watch folder and files them away afterwards.</param>
        public CSV2OrderFilehandler(CSV2OrderProfilesMandantInfo profile, bool bServiceFlag, bool bWatchMode)
        {
            _profile = profile;
            _bServiceFlag = bServiceFlag;
            _bWatchMode = bWatchMode;
        }

        /// <summary>True while Start's import of the watch folder runs.</summary>
        public bool IsRunning
        {
            get { return _bRunning; }
        }

        /// <summary>A new, closed connection to the database of the installation (from the ini configuration).</summary>
        public static OdbcConnection CreateOdbcConnection()
        {
            CConnectionContext conContext = new CConnectionContext();
            conContext.Init(null, null);
            return new OdbcConnection(conContext.UnidesConnectionString);
        }

        /// <summary>Imports the waiting files of the watch folder on a thread of its own.</summary>
        public void Start()
        {
            if (_bRunning)
                return;
            _bRunning = true;
            Thread t = new Thread(ProcessWatchDir) { IsBackground = true, Name = "CSV2Order " + _profile.CSV2ORDER_PROFILENAME };
            t.Start();
        }

        private void ProcessWatchDir()
        {
            try
            {
                string sDir = _profile.WATCH_DIR;
                if (string.IsNullOrWhiteSpace(sDir) || !Directory.Exists(sDir))
                {
                    Log(LogEntryType.Error, "Überwachungsordner nicht vorhanden: " + sDir);
                    return;
                }
                string sFilter = string.IsNullOrWhiteSpace(_profile.FILE_FILTER) ? "*.CSV" : _profile.FILE_FILTER;
                foreach (string sFile in Directory.GetFiles(sDir, sFilter))
                {
                    // A file written less than WATCHER_TIMEOUT seconds ago may still be in work.
                    if (File.GetLastWriteTime(sFile) > DateTime.Now.AddSeconds(-Math.Max(0, _profile.WATCHER_TIMEOUT)))
                        continue;
                    BoolResult res = ImportSingleFileData(sFile);
                    bool bOk = res.Error == null;
                    if (!bOk)
                        Log(LogEntryType.Error, "Datei " + sFile + ": " + res.Error.ErrorMsg);
                    if (_bWatchMode)
                        MoveFile(sFile, bOk ? "Ausgang" : "Fehler");
                }
            }
            catch (Exception ex)
            {
                Log(LogEntryType.Error, "Unerwarteter Fehler: " + ex.ToString());
            }
            finally
            {
                _bRunning = false;
            }
        }

        private static void MoveFile(string sFile, string sSubDir)
        {
            string sDestDir = Path.Combine(Path.GetDirectoryName(sFile), sSubDir);
            Directory.CreateDirectory(sDestDir);
            string sDest = Path.Combine(sDestDir, Path.GetFileName(sFile));
            if (File.Exists(sDest))
                sDest = Path.Combine(sDestDir, Path.GetFileNameWithoutExtension(sFile) + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetExtension(sFile));
            File.Move(sFile, sDest);
        }

        /// <summary>
        /// Reads all lines of one CSV file (separator ';') into SYS_EXT_WE for the profile's client.
        /// A first line that holds the profile's column names is skipped. Errors come back in
        /// Error; then no line of the file is written.
        /// </summary>
        public BoolResult ImportSingleFileData(string sFileName)
        {
            if (string.IsNullOrWhiteSpace(sFileName) || !File.Exists(sFileName))
                return new BoolResult(false, "Die Datei '" + sFileName + "' existiert nicht.");
            try
            {
                using (OdbcConnection con = CreateOdbcConnection())
                {
                    con.Open();
                    CSV2OrderFieldidxInfo[] mapping = CSV2OrderFieldidx.GetAllByProfileID(_profile.CSV2ORDER_PROFILE_ID, con);
                    if (mapping == null || mapping.Length == 0)
                        return new BoolResult(false, "Für das Profil '" + _profile.CSV2ORDER_PROFILENAME + "' ist keine Spaltenzuordnung hinterlegt.");

                    string[] lines = File.ReadAllLines(sFileName, Encoding.Default);
                    List<SysExtWeInfo> entries = new List<SysExtWeInfo>();
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (string.IsNullOrWhiteSpace(lines[i]))
                            continue;
                        string[] cells = lines[i].Split(SEPARATOR).Select(c => c.Trim().Trim('"')).ToArray();
                        if (i == 0 && IsHeader(cells, mapping))
                            continue;
                        entries.Add(BuildEntry(cells, mapping, sFileName, i + 1));
                    }

                    foreach (SysExtWeInfo entry in entries)
                    {
                        if (!SysExtWe.WriteToDB(entry, con))
                            return new BoolResult(false, "Fehler beim Schreiben des Wareneingangs " + entry.EXT_ARTIKEL_NR + " in die Datenbank.");
                    }
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Einlesen der Datei '" + sFileName + "': " + ex.Message);
            }
            return new BoolResult(true, (string)null);
        }

        private static bool IsHeader(string[] cells, CSV2OrderFieldidxInfo[] mapping)
        {
            var named = mapping.Where(m => m.EXT_FIELD_IDX >= 0 && m.EXT_FIELD_IDX < cells.Length && !string.IsNullOrEmpty(m.EXT_FIELD_NAME)).ToArray();
            return named.Length > 0 && named.All(m => string.Equals(cells[m.EXT_FIELD_IDX], m.EXT_FIELD_NAME.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private SysExtWeInfo BuildEntry(string[] cells, CSV2OrderFieldidxInfo[] mapping, string sFileName, int nLine)
        {
            SysExtWeInfo entry = new SysExtWeInfo
            {
                EXT_WE_ID = Guid.NewGuid().ToString("N"),
                ID_CSV2ORDER = _profile.CSV2ORDER_PROFILE_ID,
                EINLESE_DATUM = DateTime.Now,
                EINLESER = WindowsIdentity.GetCurrent().Name,
                QUELLE = Path.GetFileName(sFileName),
                LIEF_HEFT_ID = string.Empty,
                PARENT_UID = string.Empty,
                MANDNR = _profile.MANDANTENNR,
                KANZLEI = _profile.KANZLEI,
                FIBU = _profile.FIBU,
                BESTELL_DATUM = DateTime.Now,
                WE_DATUM = DateTime.Now
            };

            foreach (CSV2OrderFieldidxInfo map in mapping)
            {
                if (string.IsNullOrEmpty(map.INT_FIELD_NAME))
                    continue;
                string sValue = map.EXT_FIELD_IDX >= 0 && map.EXT_FIELD_IDX < cells.Length ? cells[map.EXT_FIELD_IDX] : "";
                if (sValue.Length == 0)
                    sValue = map.STD_VALUE ?? "";
                if (sValue.Length == 0)
                    continue;
                PropertyInfo prop = typeof(SysExtWeInfo).GetProperty(map.INT_FIELD_NAME.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (prop == null || !prop.CanWrite)
                    continue;
                object value = ConvertValue(sValue, prop.PropertyType, map.INT_FIELD_NAME, nLine);
                // The tax rate is kept as a fraction (19 % -> 0.19), like the manual entry dialog does.
                if (string.Equals(prop.Name, "MWST", StringComparison.OrdinalIgnoreCase))
                    value = (double)value / 100;
                prop.SetValue(entry, value, null);
            }

            entry.ORIGIN = SysExtWe.BuildOriginField(entry);
            return entry;
        }

        private static readonly CultureInfo _De = CultureInfo.GetCultureInfo("de-DE");

        private static object ConvertValue(string sValue, Type type, string sField, int nLine)
        {
            try
            {
                if (type == typeof(string))
                    return sValue;
                if (type == typeof(double))
                    return double.Parse(sValue, NumberStyles.Number, sValue.Contains(",") ? _De : CultureInfo.InvariantCulture);
                if (type == typeof(int))
                    return int.Parse(sValue, CultureInfo.InvariantCulture);
                if (type == typeof(long))
                    return long.Parse(sValue, CultureInfo.InvariantCulture);
                if (type == typeof(DateTime))
                    return DateTime.Parse(sValue, _De);
                return Convert.ChangeType(sValue, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format("Zeile {0}, Feld {1}: der Wert '{2}' ist ungültig.", nLine, sField, sValue));
            }
        }

        private void Log(LogEntryType type, string sMessage)
        {
            if (_bServiceFlag)
                LogPool.Get(ProductName.Pro_AU_CSV2Order, "").WriteLogEntry(type, sMessage, null);
            else
                Console.WriteLine(sMessage);
        }
    }
}
