// Own code that the tree lacks: the common part of the DATEV "Unternehmen online" XML exporters
// CDatevXML (format 4), CDatevXML50 and CDatevXML60, called by the system job
// ExportBuchungenDatevXmlOnline (SystemJobExecuteActions) and the thumbnail control of 037.
// The walk over stack / folders / documents is CExport's. Per document: the booking rows come from
// CExportBWTab (only green documents not yet FIBU-exported, one row per split line), the document
// file(s) from CExportFile (PDF etc. as CdatevXMLExportSettings.DocOutput says, annotations burnt
// in on WithAnnoBranding), and the version class writes the booking data file. The documents are
// collected in packages: each package is a folder with the document files, the data files and a
// document.xml (UnternehmenOnline.archive) listing them, zipped into the export directory. A package
// is closed when the next document would take it over the size limit DATEV accepts (the limits of
// CDatevXMLonline_Helper: 20 MB, 100 MB from format 6). With KassenImportWhithSeparatedPackage the
// documents of cash-book stacks go into packages of their own. After a package is written its
// documents are marked FIBU-exported and locked when the constructor's flag asks for it. Every
// document left out or with a problem is written to a detail log (GetFilePath_LatsDetailsLog4Usr).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.CSVConnector.Exporter;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Dralalio.UACommonUD.FileConnectors.UnternehmenOnline;
using Dralalio.UACommonUD.Konten;
using StackTypes = UAManagement.Capture.Stapel.StackTypes;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP
{
    public abstract class CDatevXMLExportBase : CExport, IDatevExportLoging
    {
        private class Package
        {
            public string Dir;
            public bool Cash;
            public long Size;
            public readonly List<document> Docs = new List<document>();
            public readonly List<CExportBWTab> Tabs = new List<CExportBWTab>();
        }

        protected readonly CMandantContextData _MandantData;
        protected readonly IExternFibu _ExternFibu;
        protected readonly CdatevXMLExportSettings _Settings;
        private readonly string _sExportDir;
        private readonly string _sFilePattern;
        private readonly bool _bMarkExported;

        private readonly Dictionary<bool, Package> _dicPackages = new Dictionary<bool, Package>();
        private readonly List<string> _lstWrittenPackages = new List<string>();
        private readonly Dictionary<long, CPersonenkonto> _dicPersonenkonten = new Dictionary<long, CPersonenkonto>();
        private string _sTempRoot;
        private string _sLogPath = "";
        private StreamWriter _swLog;
        private bool _bWarnings;
        private int _nPackageNo;

        protected static readonly CultureInfo EnCulture = CultureInfo.InvariantCulture;

        /// <param name="mandantData">Mandant of the export (DATEV numbers, user, system).</param>
        /// <param name="externFibu">Bookkeeping of the mandant, used to look up the business partners.</param>
        /// <param name="sExportDir">Directory the packages are written to.</param>
        /// <param name="sFilePattern">Booking period as "yyyy-mm", start of the package names.</param>
        /// <param name="bMarkExported">Mark the exported documents FIBU-exported and lock them.</param>
        /// <param name="settings">Output of the document files and package names.</param>
        protected CDatevXMLExportBase(CMandantContextData mandantData, IExternFibu externFibu, string sExportDir, string sFilePattern, bool bMarkExported, CdatevXMLExportSettings settings)
        {
            _MandantData = mandantData;
            _ExternFibu = externFibu;
            _sExportDir = sExportDir;
            _sFilePattern = string.IsNullOrEmpty(sFilePattern) ? DateTime.Now.ToString("yyyy-MM") : sFilePattern;
            _bMarkExported = bMarkExported;
            _Settings = settings ?? new CdatevXMLExportSettings();
        }

        #region version parts
        /// <summary>Value of the version attribute of document.xml.</summary>
        protected abstract string ArchiveVersion { get; }

        /// <summary>Largest package in bytes (CDatevXMLonline_Helper warns above the same sizes).</summary>
        protected virtual long MaxPackageSize { get { return 20L * 1024 * 1024; } }

        /// <summary>
        /// Writes the booking data of one document into the package folder, file names starting
        /// with sBaseName, and returns the extensions of its document entry that point at them.
        /// </summary>
        protected abstract IEnumerable<extension> WriteBookingData(CCapUDDocument doc, dSBewegungsDaten.SYS_BU_MAINRow[] rows, bool bCash, string sPackageDir, string sBaseName);
        #endregion

        #region IDatevExportLoging
        public string GetReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert.", ExportedDocCounter, ToExportedDocCounter));
            if (_lstWrittenPackages.Count > 0)
            {
                sb.AppendLine("Exportverzeichnis: " + _sExportDir);
                foreach (string s in _lstWrittenPackages)
                    sb.AppendLine("  " + Path.GetFileName(s));
            }
            if (!string.IsNullOrEmpty(_sLastErrorMessage))
                sb.AppendLine(_sLastErrorMessage);
            if (_bWarnings)
                sb.AppendLine("Es sind Hinweise aufgetreten, Einzelheiten stehen im Protokoll.");
            return sb.ToString().TrimEnd();
        }

        public string GetFilePath_LatsDetailsLog4Usr()
        {
            return !string.IsNullOrEmpty(_sLogPath) && System.IO.File.Exists(_sLogPath) ? _sLogPath : "";
        }

        public bool HasExpWarnings()
        {
            return _bWarnings;
        }
        #endregion

        #region CExport
        protected override bool Open()
        {
            if (string.IsNullOrEmpty(_sExportDir))
            {
                _sLastErrorMessage = "Es ist kein Exportverzeichnis angegeben.";
                return false;
            }
            try
            {
                Directory.CreateDirectory(_sExportDir);
                string sTmp = _MandantData.UserContext?.Data?.DEF_TMP;
                if (string.IsNullOrEmpty(sTmp) || !Directory.Exists(sTmp))
                    sTmp = Path.GetTempPath();
                _sTempRoot = Path.Combine(sTmp, "DatevXML_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(_sTempRoot);

                _swLog?.Dispose();
                _sLogPath = Path.Combine(sTmp, string.Format("DatevXML_{0:yyyyMMdd_HHmmss}_{1}.log", DateTime.Now, Guid.NewGuid().ToString("N").Substring(0, 6)));
                _swLog = new StreamWriter(_sLogPath, false, Encoding.UTF8);
                _bWarnings = false;
                Log(string.Format("Export DATEV Unternehmen online (Format {0}), Mandant {1}, Periode {2}, Ziel {3}", ArchiveVersion, _MandantData.MandantNr, _sFilePattern, _sExportDir));
            }
            catch (Exception ex)
            {
                _sLastErrorMessage = "Der Export konnte nicht begonnen werden: " + ex.Message;
                return false;
            }
            bIsClosed = false;
            return true;
        }

        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            if (!bIsOpen)
                bIsOpen = Open();
            if (!bIsOpen)
                return false;
            if (Heftung == null)
                return true;

            string sDoc = string.Format("'{0}' (ID: {1})", Heftung.Name, Heftung.Guid);
            string sDocTemp = Path.Combine(_sTempRoot, Guid.NewGuid().ToString("N"));
            try
            {
                CMandantContext mandantContext = Heftung.MandantContext;
                if (mandantContext == null)
                {
                    Warn(sDoc + ": kein Mandant zugeordnet, nicht exportiert.");
                    return true;
                }

                // Booking rows the way the other booking exports take them (CExportBWTab): green
                // documents not yet FIBU-exported give rows, all others none.
                CExportBWTab tab = new CExportBWTab(mandantContext);
                dSBewegungsDaten.SYS_BU_MAINDataTable table = tab.BeginExport(mandantContext.Data.SystemContext, false);
                tab.ExpDocument(Heftung);
                if (table.Rows.Count == 0)
                {
                    Warn(sDoc + ": nicht exportiert (nicht freigegeben oder bereits an die Fibu exportiert).");
                    return true;
                }
                dSBewegungsDaten.SYS_BU_MAINRow[] rows = table.Rows.Cast<dSBewegungsDaten.SYS_BU_MAINRow>().ToArray();

                List<string> files = ExportDocFiles(Heftung, sDocTemp, sDoc);
                if (files == null)
                    return true;

                long nSize = files.Sum(f => new FileInfo(f).Length);
                if (nSize > MaxPackageSize)
                    Warn(string.Format("{0}: die Dateien ({1:F1} MB) übersteigen die Paketgröße von {2} MB.", sDoc, nSize / 1024.0 / 1024.0, MaxPackageSize / 1024 / 1024));

                bool bCash = _Settings.KassenImportWhithSeparatedPackage && IsCashDocument(Heftung);
                Package pkg = GetPackage(bCash, nSize);

                List<extension> extensions = new List<extension>();
                foreach (string f in files)
                    extensions.Add(new UnternehmenOnline.File { name = MoveUnique(f, pkg.Dir) });

                string sBaseName = UniqueBaseName(pkg.Dir, Heftung.Guid);
                extensions.AddRange(WriteBookingData(Heftung, rows, IsCashDocument(Heftung), pkg.Dir, sBaseName));

                pkg.Size += nSize;
                pkg.Docs.Add(new document { description = Heftung.Name, extension = extensions.ToArray() });
                pkg.Tabs.Add(tab);
                nExportedDocCounter++;
                Log(sDoc + ": exportiert.");
            }
            catch (Exception ex)
            {
                Warn(sDoc + ": Fehler beim Export: " + ex.Message);
            }
            finally
            {
                TryDeleteDir(sDocTemp);
            }
            return true;
        }

        protected override bool Close()
        {
            if (!bIsOpen)
                return true;
            bool bOk = true;
            foreach (Package pkg in _dicPackages.Values.ToList())
                bOk &= WritePackage(pkg);
            _dicPackages.Clear();
            TryDeleteDir(_sTempRoot);
            Log(string.Format("Ende: {0} von {1} Heftungen exportiert.", ExportedDocCounter, ToExportedDocCounter));
            _swLog?.Dispose();
            _swLog = null;
            bIsOpen = false;
            return bOk;
        }
        #endregion

        #region packages
        private Package GetPackage(bool bCash, long nNextSize)
        {
            Package pkg;
            if (_dicPackages.TryGetValue(bCash, out pkg) && pkg.Docs.Count > 0 && pkg.Size + nNextSize > MaxPackageSize)
            {
                WritePackage(pkg);
                pkg = null;
            }
            if (pkg == null)
            {
                pkg = new Package { Cash = bCash, Dir = Path.Combine(_sTempRoot, "P" + (++_nPackageNo)) };
                Directory.CreateDirectory(pkg.Dir);
                _dicPackages[bCash] = pkg;
            }
            return pkg;
        }

        /// <summary>
        /// Writes document.xml into the package folder, zips the folder into the export directory
        /// and marks its documents. A failed package takes its documents off the counter.
        /// </summary>
        private bool WritePackage(Package pkg)
        {
            _dicPackages.Remove(pkg.Cash);
            if (pkg.Docs.Count == 0)
            {
                TryDeleteDir(pkg.Dir);
                return true;
            }
            string sZip = null;
            try
            {
                archive arc = new archive
                {
                    version = ArchiveVersion,
                    guid = Guid.NewGuid().ToString(),
                    header = BuildHeader(pkg.Cash),
                    content = pkg.Docs.ToArray()
                };
                SerializeXml(arc, Path.Combine(pkg.Dir, "document.xml"), null);

                sZip = NextZipPath(pkg.Cash);
                using (common_cs.Zipper zip = new common_cs.Zipper())
                {
                    zip.AddDirectory(pkg.Dir);
                    zip.Save(sZip);
                }
                _lstWrittenPackages.Add(sZip);
                Log(string.Format("Paket {0} mit {1} Heftungen geschrieben.", sZip, pkg.Docs.Count));
            }
            catch (Exception ex)
            {
                nExportedDocCounter -= pkg.Docs.Count;
                Warn(string.Format("Das Paket {0} konnte nicht geschrieben werden: {1}", sZip ?? pkg.Dir, ex.Message));
                _sLastErrorMessage = "Mindestens ein Paket konnte nicht geschrieben werden.";
                TryDeleteDir(pkg.Dir);
                return false;
            }
            TryDeleteDir(pkg.Dir);

            if (_bMarkExported)
            {
                foreach (CExportBWTab tab in pkg.Tabs)
                {
                    try
                    {
                        tab.EndExport();
                    }
                    catch (Exception ex)
                    {
                        Warn("Der Exportstatus konnte nicht gesetzt werden: " + ex.Message);
                    }
                }
            }
            return true;
        }

        private header BuildHeader(bool bCash)
        {
            header h = new header
            {
                date = DateTime.Now,
                description = (bCash ? "Kasse " : "") + _sFilePattern,
                clientName = _MandantData.BESCHR
            };
            int nBerater = _MandantData.UserContext != null ? _MandantData.UserContext.Data.DTV_Berater : 0;
            if (nBerater > 0)
            {
                h.consultantNumber = (uint)nBerater;
                h.consultantNumberSpecified = true;
            }
            // Same precedence as the folder name of the system job: DATEV_UO_INTERN_MANDNR, then
            // DATEV_INTERN_MANDNR, then the mandant number.
            int nClient = _MandantData.DATEV_UO_INTERN_MANDNR > 0 ? _MandantData.DATEV_UO_INTERN_MANDNR
                : _MandantData.DATEV_INTERN_MANDNR > 0 ? _MandantData.DATEV_INTERN_MANDNR : _MandantData.MandantNr;
            if (nClient > 0)
            {
                h.clientNumber = (uint)nClient;
                h.clientNumberSpecified = true;
            }
            return h;
        }

        private string NextZipPath(bool bCash)
        {
            string sName = bCash ? _Settings.ZipKassenBelegFileName : _Settings.ZipFileName;
            if (string.IsNullOrEmpty(sName))
                sName = string.Format("{0}{1}_{2:yyyyMMdd_HHmmss}", _sFilePattern, bCash ? "_Kasse" : "", DateTime.Now);
            sName = UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(Path.GetFileNameWithoutExtension(sName), '_');
            string sPath = Path.Combine(_sExportDir, sName + ".zip");
            for (int i = 2; System.IO.File.Exists(sPath); i++)
                sPath = Path.Combine(_sExportDir, string.Format("{0}_{1:000}.zip", sName, i));
            return sPath;
        }
        #endregion

        #region document files
        /// <summary>
        /// The files of the document in the chosen output, made by CExportFile in its "Dok" folder;
        /// an empty list for DocOutput NONE, null (logged) when no file came out.
        /// </summary>
        private List<string> ExportDocFiles(CCapUDDocument doc, string sDir, string sDoc)
        {
            Dralalio.Common.EXPORT_TYPE type;
            switch (_Settings.DocOutput)
            {
                case CdatevXMLExportSettings.DocFileOutput.NONE:
                    return new List<string>();
                case CdatevXMLExportSettings.DocFileOutput.PDF:
                    type = Dralalio.Common.EXPORT_TYPE.PDF;
                    break;
                case CdatevXMLExportSettings.DocFileOutput.MULTI_TIF:
                    type = Dralalio.Common.EXPORT_TYPE.MULTITIFF;
                    break;
                default:
                    // STANDARD, TIF, PNG: the page files as they are (pictures burnt into TIF
                    // when annotations are branded).
                    type = Dralalio.Common.EXPORT_TYPE.NONE;
                    break;
            }

            CExportFile exp = new CExportFile(sDir, true, false, false, false, type, false, _Settings.WithAnnoBranding, _MandantData.UserContext);
            bool bOk = exp.ExpDocument(doc);
            string sErr = exp.GetErrorMsg();
            if (!string.IsNullOrWhiteSpace(sErr))
                Warn(sDoc + ": " + sErr.Trim());

            string sDok = Path.Combine(sDir, "Dok");
            string[] files = Directory.Exists(sDok) ? Directory.GetFiles(sDok) : new string[0];
            if (!bOk || files.Length == 0)
            {
                Warn(sDoc + ": die Dokumentdatei konnte nicht erstellt werden, nicht exportiert.");
                return null;
            }
            return files.OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
        }

        private static string MoveUnique(string sFile, string sDir)
        {
            string sBase = Path.GetFileNameWithoutExtension(sFile);
            string sExt = Path.GetExtension(sFile);
            string sName = sBase + sExt;
            for (int i = 2; System.IO.File.Exists(Path.Combine(sDir, sName)); i++)
                sName = string.Format("{0}({1}){2}", sBase, i, sExt);
            System.IO.File.Move(sFile, Path.Combine(sDir, sName));
            return sName;
        }

        private static string UniqueBaseName(string sDir, string sBase)
        {
            string sName = sBase;
            for (int i = 2; Directory.GetFiles(sDir, sName + "*").Length > 0; i++)
                sName = string.Format("{0}({1})", sBase, i);
            return sName;
        }

        private static void TryDeleteDir(string sDir)
        {
            try
            {
                if (!string.IsNullOrEmpty(sDir) && Directory.Exists(sDir))
                    Directory.Delete(sDir, true);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region helpers for the version classes
        /// <summary>A document of a cash-book stack.</summary>
        protected static bool IsCashDocument(CCapUDDocument doc)
        {
            CStack stack = (doc.Parent as CFolder)?.Stack;
            return stack != null && (stack.StackType & StackTypes.CASH_BOOK) == StackTypes.CASH_BOOK;
        }

        /// <summary>Debitor booking (SA 1); Kreditor (SA 2) and all others count as incoming invoices.</summary>
        protected static bool IsDebitor(dSBewegungsDaten.SYS_BU_MAINRow row)
        {
            return Int(row, "SA") == 1;
        }

        /// <summary>The business partner of the account from the mandant's bookkeeping, or null.</summary>
        protected CPersonenkonto GetPersonenkonto(long nKonto)
        {
            if (nKonto <= 0)
                return null;
            CPersonenkonto pk;
            if (!_dicPersonenkonten.TryGetValue(nKonto, out pk))
            {
                try
                {
                    pk = _ExternFibu?.Konten?.GetPersonenkonto(nKonto);
                }
                catch (Exception)
                {
                    pk = null;
                }
                _dicPersonenkonten[nKonto] = pk;
            }
            return pk;
        }

        protected static string Str(System.Data.DataRow row, string sCol)
        {
            if (!row.Table.Columns.Contains(sCol) || row.IsNull(sCol))
                return null;
            string s = Convert.ToString(row[sCol], CultureInfo.InvariantCulture).Trim();
            return s.Length == 0 ? null : s;
        }

        protected static double Dbl(System.Data.DataRow row, string sCol)
        {
            if (!row.Table.Columns.Contains(sCol) || row.IsNull(sCol))
                return 0;
            try { return Convert.ToDouble(row[sCol], CultureInfo.InvariantCulture); }
            catch (Exception) { return 0; }
        }

        protected static long Long(System.Data.DataRow row, string sCol)
        {
            if (!row.Table.Columns.Contains(sCol) || row.IsNull(sCol))
                return -1;
            try { return Convert.ToInt64(row[sCol], CultureInfo.InvariantCulture); }
            catch (Exception) { return -1; }
        }

        protected static int Int(System.Data.DataRow row, string sCol)
        {
            long n = Long(row, sCol);
            return n < int.MinValue || n > int.MaxValue ? -1 : (int)n;
        }

        /// <summary>The date of the column; null when empty or a placeholder date (1900 and before).</summary>
        protected static DateTime? Date(System.Data.DataRow row, string sCol)
        {
            if (!row.Table.Columns.Contains(sCol) || row.IsNull(sCol) || !(row[sCol] is DateTime))
                return null;
            DateTime dt = (DateTime)row[sCol];
            return dt.Year <= 1900 ? (DateTime?)null : dt.Date;
        }

        /// <summary>Gross amount with its sign back from S/H: "H" gives a negative amount.</summary>
        protected static double SignedGross(dSBewegungsDaten.SYS_BU_MAINRow row)
        {
            double d = Math.Abs(Dbl(row, "BRUTTO"));
            return string.Equals(Str(row, "SH"), "H", StringComparison.OrdinalIgnoreCase) ? -d : d;
        }

        /// <summary>Amount as DATEV XML writes it: dot, two decimals.</summary>
        protected static string Amount(double d)
        {
            return Math.Round(d, 2, MidpointRounding.AwayFromZero).ToString("0.00", EnCulture);
        }

        // A serializer built with a root attribute is a new generated assembly each time, so they are kept.
        private static readonly Dictionary<string, XmlSerializer> _dicSerializers = new Dictionary<string, XmlSerializer>();

        protected static void SerializeXml(object value, string sPath, XmlRootAttribute root)
        {
            XmlSerializer ser;
            string sKey = value.GetType().FullName + "|" + root?.ElementName + "|" + root?.Namespace;
            lock (_dicSerializers)
            {
                if (!_dicSerializers.TryGetValue(sKey, out ser))
                {
                    ser = root == null ? new XmlSerializer(value.GetType()) : new XmlSerializer(value.GetType(), root);
                    _dicSerializers[sKey] = ser;
                }
            }
            using (StreamWriter sw = new StreamWriter(sPath, false, new UTF8Encoding(false)))
                ser.Serialize(sw, value);
        }

        protected void Log(string sLine)
        {
            if (_swLog != null)
            {
                _swLog.WriteLine(sLine);
                _swLog.Flush();
            }
        }

        protected void Warn(string sLine)
        {
            _bWarnings = true;
            Log(sLine);
        }
        #endregion
    }
}
