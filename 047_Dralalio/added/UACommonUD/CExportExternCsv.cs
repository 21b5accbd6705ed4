// Added for the build: the CSV exports to outside systems that the thumbnail control (037
// UAThmbCtrl.SepaCsvDatevXmlExport/.CsvExportsAndJump) and the UC instance (031 UCInstance.ExportWareneingangCSV) start: SAP CSV,
// Kathago CSV and goods-receipt (Wareneingang) CSV. Written from their callers: each asks for its
// target folder through the export path setting of its export type (CExport.GetExportPathSetting),
// writes one line per exported document with the document's name, ID and index fields (columns in
// the order they first appear) into "<type>_<timestamp>.csv" (semicolon separated, UTF-8), and
// reports errors in ErrorMessage and a summary in GetReport.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dralalio.Common;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    public abstract class CExportExternCsv : CExport
    {
        protected readonly CMandantContext _MandantContext;
        private readonly List<string> _columns = new List<string>();
        private readonly List<Dictionary<string, string>> _rows = new List<Dictionary<string, string>>();
        private readonly StringBuilder _errors = new StringBuilder();
        private string _sTargetDir;
        private string _sWrittenFile;

        protected CExportExternCsv(CMandantContext mandantContext, CSystemContextData.ExportType exportArt)
        {
            _MandantContext = mandantContext;
            ExportArt = exportArt;
        }

        /// <summary>The export type (its name is the caption of the caller's messages).</summary>
        public CSystemContextData.ExportType ExportArt { get; private set; }

        /// <summary>The errors of the export, one per line; empty when there were none.</summary>
        public string ErrorMessage { get { return _errors.ToString(); } }

        /// <summary>A summary: how many documents went into which file.</summary>
        public string GetReport()
        {
            string s = string.Format("Es wurden {0} von {1} Heftungen exportiert.", nExportedDocCounter, nToExpotedDocCounter);
            if (!string.IsNullOrEmpty(_sWrittenFile))
                s += Environment.NewLine + "Datei: " + _sWrittenFile;
            return s;
        }

        protected override bool Open()
        {
            _sTargetDir = GetExportPathSetting(_MandantContext, ExportArt);
            if (string.IsNullOrEmpty(_sTargetDir))
            {
                _errors.AppendLine("Es wurde kein Exportverzeichnis gewählt.");
                return false;
            }
            _columns.Clear();
            _rows.Clear();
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

            var row = new Dictionary<string, string> { { "Heftung", Heftung.Name }, { "ID", Heftung.Guid } };
            try
            {
                UDDocIndex idx = new UDDocIndex(_MandantContext.Data.SystemContext);
                idx.LoadFromDB(_MandantContext.Data.SystemContext, Heftung.Guid);
                if (idx.IndexFields != null)
                    foreach (var kv in idx.IndexFields)
                        row[kv.Key] = kv.Value;
            }
            catch (Exception ex)
            {
                _errors.AppendLine(string.Format("{0}: Indexdaten nicht lesbar ({1}).", Heftung.Name, ex.Message));
                return true;
            }

            foreach (string key in row.Keys)
                if (!_columns.Contains(key))
                    _columns.Add(key);
            _rows.Add(row);
            nExportedDocCounter++;
            return true;
        }

        protected override bool Close()
        {
            bIsOpen = false;
            bIsClosed = true;
            if (_rows.Count == 0)
                return true;
            string sFile = Path.Combine(_sTargetDir, string.Format("{0}_{1:yyyyMMdd_HHmmss}.csv", ExportArt, DateTime.Now));
            try
            {
                var sb = new StringBuilder();
                sb.AppendLine(string.Join(";", _columns.Select(Quote)));
                foreach (var row in _rows)
                {
                    string v;
                    sb.AppendLine(string.Join(";", _columns.Select(c => Quote(row.TryGetValue(c, out v) ? v : ""))));
                }
                File.WriteAllText(sFile, sb.ToString(), Encoding.UTF8);
                _sWrittenFile = sFile;
                return true;
            }
            catch (Exception ex)
            {
                nExportedDocCounter = 0;
                _errors.AppendLine(string.Format("Die Datei {0} konnte nicht geschrieben werden: {1}", sFile, ex.Message));
                return false;
            }
            finally
            {
                _rows.Clear();
            }
        }

        private static string Quote(string s)
        {
            s = s ?? "";
            return s.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }
    }

    /// <summary>SAP CSV export (export type SAP_CSV_Export).</summary>
    public class CExportExternCsvSAP : CExportExternCsv
    {
        public CExportExternCsvSAP(CMandantContext mandantContext) : base(mandantContext, CSystemContextData.ExportType.SAP_CSV_Export) { }
    }

    /// <summary>Kathago CSV export (export type KARTHAGO_CSV_EXPORT).</summary>
    public class CExportKathago : CExportExternCsv
    {
        public CExportKathago(CMandantContext mandantContext) : base(mandantContext, CSystemContextData.ExportType.KARTHAGO_CSV_EXPORT) { }
    }

    /// <summary>Goods-receipt CSV export (export type WARENEINGANG_CSV_EXPORT).</summary>
    public class CExportCSV_Wareneingang : CExportExternCsv
    {
        public CExportCSV_Wareneingang(CMandantContext mandantContext) : base(mandantContext, CSystemContextData.ExportType.WARENEINGANG_CSV_EXPORT) { }
    }
}
