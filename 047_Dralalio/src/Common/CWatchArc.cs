/*
 * Polls a folder for PDF files and files each one into the archive, building its index fields from
 * the underscore-separated parts of the file name. Create checks the environment in a fixed order:
 * system context, user context, watch folder, init XML, and at least one init row. Any failure is
 * logged to the Windows Application event log and returns null; only on success does Create hand
 * everything to the protected constructor. SingleRun then walks the folder and calls ArcFile for
 * each PDF. ArcFile looks up each name part's two-letter tag in the dtDef table of the shared
 * DsWatchArc and takes the target folder from its first dtInit row. The CSV loaders and
 * BuildDefTable build tag definition tables from a semicolon-separated file with a header row.
 */
using Dralalio.Context;
using Dralalio.DB;
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Diagnostics;

namespace Dralalio.Common
{
    /// <summary>
    /// Instances hold the contexts, archive connection and definitions that Create has already
    /// checked, so SingleRun can run repeatedly without re-validating them.
    /// </summary>
    public class CWatchArc
    {
        private CSystemContext SystemContext = null;
        private CUserContext UserContext = null;
        private string sWatchDir = string.Empty;
        private string sInitFile = string.Empty;
        /// <summary>
        /// Archive connection reused for every document filed by any SingleRun call.
        /// </summary>
        private Archive arc = null;

        /// <summary>
        /// Init and tag definition data read from the init XML; ArcFile reads both its dtDef and
        /// dtInit tables.
        /// </summary>
        private DsWatchArc dsWa;

        // factory
        public static CWatchArc Create(string sWatchDir, string sInitFile)
        {

            // Create eventlogger
            EventLog eventLog = new EventLog("Application");
            // Every failure below and the start message are written to the Application log under
            // this source.
            eventLog.Source = "UAWatchArc";
            string strLog = string.Empty;

            // test create system context
            CSystemContext systemContext;
            // An exception from the constructor returns null without a log entry, unlike the
            // checks that follow.
            try
            {
                systemContext = new CSystemContext();
            }
            catch
            {
                return null;
            }
            // A context whose Data is null is treated the same as a failed construction.
            if (systemContext == null || systemContext.Data == null)
            {
                strLog = "UAWatchArc - Systemcontext kann nicht angelegt werden.";
                eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                return null;
            }
            // create user context
            CUserContext userContext = new CUserContext();
            // Built with fixed arguments and the Demo license model; the archive created below
            // uses this user for every document.
            userContext.Build(systemContext, "5973916284575656", "SU", "", common_cs.LicenseModel.Demo);

            // test watching directory exists
            if (!Directory.Exists(sWatchDir))
            {
                strLog = string.Format("UAWatchArc - Das Überwachungsverzeichnis {0} existiert nicht.", sWatchDir);
                eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                return null;
            }

            // test initialization file exists
            if (!File.Exists(sInitFile))
            {
                strLog = string.Format("UAWatchArc - Die Initialisierungsdatei {0} fehlt.", sInitFile);
                eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                return null;
            }

            // Lade Initialisierungsdatei
            DsWatchArc dsWa = new DsWatchArc();
            // Any read or schema error in the init XML ends in null with a logged error.
            try
            {
                dsWa.ReadXml(sInitFile);
            }
            catch
            {
                strLog = string.Format("UAWatchArc - Fehler beim Laden der Initialisierungsdatei {0}.", sInitFile);
                eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                return null;
            }
            // Create Archive object
            Archive arc = null;
            // At least one dtInit row is required, because ArcFile reads the target folder from
            // Rows[0]; an empty table is logged as an archive access failure.
            if (dsWa.dtInit.Rows.Count > 0)
            {
                arc = new Archive(systemContext, userContext);
                if (arc == null)
                {
                    strLog = string.Format("UAWatchArc - Der Archivzugriff ist fehlgeschlagen.");
                    eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                    return null;
                }
            }
            else
            {
                strLog = string.Format("UAWatchArc - Der Archivzugriff ist fehlgeschlagen.");
                eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                return null;
            }
            CWatchArc newWatchArc = new CWatchArc(sWatchDir, sInitFile, systemContext, userContext, arc, dsWa);
            if (newWatchArc != null)
            {
                strLog = string.Format("UAWatchArc - Gestartet");
                eventLog.WriteEntry(strLog, EventLogEntryType.Information);
                return newWatchArc;
            }
            else
            {
                strLog = string.Format("UAWatchArc - Fehler bei Initialisierung.");
                eventLog.WriteEntry(strLog, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        /// Protected so callers go through Create, which validates everything first; the
        /// constructor itself only stores the references.
        /// </summary>
        protected CWatchArc(string sWatchDir, string sInitFile, CSystemContext SystemContext, CUserContext UserContext, Archive arc, DsWatchArc dsWa)
        {
            this.SystemContext = SystemContext;
            this.UserContext = UserContext;
            this.arc = arc;
            this.dsWa = dsWa;
            this.sWatchDir = sWatchDir;
            this.sInitFile = sInitFile;
        }


        /// <summary>
        /// One pass over the watch folder. Every PDF found is passed to ArcFile and, once archived,
        /// moved into the save subfolder. The method always returns true.
        /// </summary>
        public bool SingleRun()
        {
            DirectoryInfo di = new DirectoryInfo(sWatchDir);
            // Archived files end up in this subfolder, which is created on the first run if
            // missing.
            string sSaveDir = sWatchDir + @"\save";


            if (!Directory.Exists(sSaveDir))
            {
                Directory.CreateDirectory(sSaveDir);
            }

            // GetFiles lists only this folder's own files, so the contents of the save subfolder
            // are not revisited.
            foreach (FileInfo fi in di.GetFiles())
            {
                // Upper-casing makes the check case-insensitive, so scan.pdf and SCAN.PDF both
                // match; files with other extensions are left untouched.
                if (fi.Extension.ToUpper().Equals(".PDF"))
                {
                    string sSaveFile = string.Format(@"{0}\{1}", sSaveDir, fi.Name);
                    // A file that fails to archive stays in the watch folder and is tried again on
                    // the next SingleRun.
                    if (!ArcFile(fi.FullName, dsWa, arc))
                        continue;
                    // If a file of the same name is already in save, the newly archived file is
                    // deleted rather than overwriting it, so save keeps the first copy.
                    if (!File.Exists(sSaveFile))
                        File.Move(fi.FullName, sSaveFile);
                    else
                        File.Delete(fi.FullName);
                }
            }
            return true;
        }

        /// <summary>
        /// Files one PDF. The folder comes from the first init row and the index fields are parsed
        /// from the file name. Returns false when another process holds the file or archiving
        /// fails.
        /// </summary>
        private static bool ArcFile(string sFileName, DsWatchArc dsWA, Archive arc)
        {
            FileStream fs = null;

            try
            {
                // Opening for read/write fails while another process holds a conflicting lock; the
                // stream is closed at once and serves only as this test.
                fs = File.Open(sFileName, FileMode.Open, FileAccess.ReadWrite);
            }
            catch
            {
                return false;
            }
            try
            {
                fs.Close();
            }
            catch
            {
                return false;
            }

            // Example: KD4711_RE99.pdf gives the parts KD4711 and RE99.
            string[] sFileParts = Path.GetFileNameWithoutExtension(sFileName).Split('_');

            UADocument Document = new UADocument();

            UADocIndex Index = new UADocIndex();

            string sDocUID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();

            // The whole PDF is added as one page by its path.
            Document.AddPage(sFileName, "", "", "", "");

            foreach (string sFilePart in sFileParts)
            {
                string sTag = string.Empty;
                string sValue = string.Empty;
                string sFieldName = string.Empty;
                int iLength = 0;
                string sArt = string.Empty;

                // Parts shorter than two characters carry no tag and are skipped.
                if (sFilePart.Length < 2)
                {
                    continue;
                }
                // TAG
                sTag = sFilePart.Substring(0, 2);

                // Single quotes are doubled so that a tag containing one keeps the Select filter
                // expression valid.
                DsWatchArc.dtDefRow[] defRows = dsWA.dtDef.Select(string.Format("TAG='{0}'", sTag.Replace("'", "''"))) as DsWatchArc.dtDefRow[];
                // The field name is taken only when exactly one definition row matches; with none
                // or several it keeps its initial value.
                if (defRows.Length == 1)
                {
                    sFieldName = defRows[0].FELDNAME;
                    iLength = defRows[0].LAENGE;
                    sArt = defRows[0].ART;
                }
                // A part of exactly two characters is a tag with no value and adds no index field.
                if (sFilePart.Length < 3)
                {
                    continue;
                }
                // Value
                sValue = sFilePart.Substring(2);

                if (sTag.Length > 0 && sValue.Length > 0)
                    Index.SetIndexField(sFieldName, sValue);
            }
            // A fresh GUID, upper-cased with dashes removed (32 hex characters), identifies the
            // archived document.
            Index.DocUID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();

            // Create has ensured this first init row exists; its ARO value names the folder every
            // document goes into.
            Index.FolderNameIntern = ((dsWA.dtInit.Rows[0]) as DsWatchArc.dtInitRow).ARO;

            Document.SetDocIndex(Index);

            // Any result other than OK counts as failure, and the PDF stays in the watch folder.
            if (arc.ArchiveNewDocument(Document) != Archive.ArchiveNewDocumentResult.OK)
            {
                return false;
            }

            // Printed after every attempt whose archiving returned OK.
            Console.WriteLine(Path.GetFileName(sFileName));
            return true;
        }

        /// <summary>
        /// Appends one dtDef row per CSV record from the Variable, Art, Laenge and Dokumentenart
        /// columns; a missing file adds nothing.
        /// </summary>
        private static void LoadData2(string strDataFile, DsWatchArc ds)
        {
            if (File.Exists(strDataFile))
            {
                TextReader tr = File.OpenText(strDataFile);
                // Columns are located by header name through GetFieldIndex, so their order in the
                // file does not matter.
                using (var csv = new Dralalio.IO.Csv.CachedCsvReader(tr, true, ';'))
                {
                    string[][] asFields = csv.ToArray();
                    int iRows = asFields.GetLength(0);
                    for (int i = 0; i < iRows; i++)
                    {
                        int iLength = 0;
                        // A Laenge that is not an integer becomes 0 instead of throwing.
                        Int32.TryParse(asFields[i][csv.GetFieldIndex("Laenge")], out iLength);
                        DsWatchArc.dtDefRow row = ds.dtDef.AdddtDefRow(asFields[i][csv.GetFieldIndex("Variable")],
                                                                       asFields[i][csv.GetFieldIndex("Art")],
                                                                       iLength,
                                                                       asFields[i][csv.GetFieldIndex("Dokumentenart")]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a standalone table with BuildDefTable's columns from the same kind of CSV, also
        /// reading Var, Ordner, DOKART_Feld and WERT_FELD; returns null when the file is missing.
        /// </summary>
        private static DataTable LoadData(string strDataFile)
        {
            if (File.Exists(strDataFile))
            {
                TextReader tr = File.OpenText(strDataFile);
                DataTable dt = BuildDefTable();
                using (var csv = new Dralalio.IO.Csv.CachedCsvReader(tr, true, ';'))
                {
                    string[][] asFields = csv.ToArray();
                    int iRows = asFields.GetLength(0);
                    for (int i = 0; i < iRows; i++)
                    {
                        DataRow row = dt.NewRow();
                        // Tag holds at most two characters and Art one, matching the two-letter
                        // tags parsed in ArcFile; the DataTable rejects a longer CSV value with an
                        // exception.
                        row["Tag"] = asFields[i][csv.GetFieldIndex("Variable")];
                        row["Art"] = asFields[i][csv.GetFieldIndex("Art")];
                        int iLength = 0;
                        Int32.TryParse(asFields[i][csv.GetFieldIndex("Laenge")], out iLength);
                        row["Laenge"] = iLength;
                        row["DokArt"] = asFields[i][csv.GetFieldIndex("Dokumentenart")];
                        row["Var"] = asFields[i][csv.GetFieldIndex("Var")];
                        row["Ordner"] = asFields[i][csv.GetFieldIndex("Ordner")];
                        row["DokArt_Feld"] = asFields[i][csv.GetFieldIndex("DOKART_Feld")];
                        row["Wert_Feld"] = asFields[i][csv.GetFieldIndex("WERT_FELD")];
                        dt.Rows.Add(row);
                    }
                }
                return dt;
            }
            else
                return null;
        }

        /// <summary>
        /// Defines the Defs schema, in which every column is a string except the Int32 Laenge.
        /// </summary>
        private static DataTable BuildDefTable()
        {
            DataTable dt = new DataTable("Defs");
            DataColumn colTag = new DataColumn("Tag", System.Type.GetType("System.String"));
            colTag.MaxLength = 2;
            dt.Columns.Add(colTag);

            colTag = new DataColumn("Art", System.Type.GetType("System.String"));
            colTag.MaxLength = 1;
            dt.Columns.Add(colTag);

            colTag = new DataColumn("Laenge", System.Type.GetType("System.Int32"));
            dt.Columns.Add(colTag);

            colTag = new DataColumn("DokArt", System.Type.GetType("System.String"));
            dt.Columns.Add(colTag);

            colTag = new DataColumn("Var", System.Type.GetType("System.String"));
            dt.Columns.Add(colTag);

            colTag = new DataColumn("Ordner", System.Type.GetType("System.String"));
            dt.Columns.Add(colTag);

            colTag = new DataColumn("DokArt_Feld", System.Type.GetType("System.String"));
            dt.Columns.Add(colTag);

            colTag = new DataColumn("Wert_Feld", System.Type.GetType("System.String"));
            dt.Columns.Add(colTag);

            return dt;
        }
    }
}
