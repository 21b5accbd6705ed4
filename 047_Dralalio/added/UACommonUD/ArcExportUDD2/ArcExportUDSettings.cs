// Own code that the tree lacks: the settings of an archive export to XML/UDD files
// (namespace Dralalio.UACommonUD.ArcExportUDD2, beside ExportState) and the result of such an
// export. The settings are edited in DlgXML_ExportSettings, stored per profile by
// XMLExport_Setting_Profile (enums as their numbers; the dialog shows them by index, so the
// members are numbered 0, 1, 2 ... in list order) and serialised into the export report.
using System;
using System.Collections.Generic;

namespace Dralalio.UACommonUD.ArcExportUDD2
{
    [Serializable]
    public class ArcExportUDSettings
    {
        public enum BUCHUNG_EXPORT
        {
            keineBuchungen = 0,
            alleBuchungen = 1,
            alleBuchungen_mitTextdaten = 2,
        }

        public enum ArcDocFileOutput
        {
            None = 0,
            PDF = 1,
            TIFF = 2,
            Original = 3,
        }

        public enum ArcThumbFileOutput
        {
            None = 0,
            SmallThumb = 1,
            LargeThumb = 2,
        }

        public enum ArcAnnotationFileOutput
        {
            None = 0,
            Annotations_XML = 1,
        }

        public enum ArcVolltextFileOutput
        {
            None = 0,
            Volltext_TXT = 1,
        }

        /// <summary>The defaults are the choices DlgXML_ExportSettings offers first.</summary>
        public ArcExportUDSettings()
        {
            OutputFileName = string.Empty;
            Embedded_XML_Schema = false;
            NestedXMLFormat = false;
            MaxPackagedDocCount = 1000;
            MandantenInfoExport = true;
            PersonenkontenExport = true;
            SachkontenExport = true;
            IndexExport = true;
            DmsHistoryExport = true;
            BuchungsExport = BUCHUNG_EXPORT.alleBuchungen_mitTextdaten;
            UseAbsoluteFilePath = false;
            UseOriginalDocFileName = false;
            DocOutput = ArcDocFileOutput.PDF;
            DocViewOutput = ArcDocFileOutput.None;
            DocAnnoBrandingViewOutput = ArcDocFileOutput.None;
            ThumbOutput = ArcThumbFileOutput.SmallThumb;
            ThumbViewOutput = ArcThumbFileOutput.None;
            AnnotationOutput = ArcAnnotationFileOutput.Annotations_XML;
            VolltextOutput = ArcVolltextFileOutput.Volltext_TXT;
            ExportAsZipFile = false;
            ZipMaxOutputSegmentSize = 0;
            ShowProgressBar = true;
        }

        /// <summary>Name of the export file (without folder); empty: a generated name.</summary>
        public string OutputFileName { get; set; }
        public bool Embedded_XML_Schema { get; set; }
        public bool NestedXMLFormat { get; set; }
        /// <summary>Documents per export file.</summary>
        public int MaxPackagedDocCount { get; set; }
        public bool MandantenInfoExport { get; set; }
        public bool PersonenkontenExport { get; set; }
        public bool SachkontenExport { get; set; }
        public bool IndexExport { get; set; }
        public bool DmsHistoryExport { get; set; }
        public BUCHUNG_EXPORT BuchungsExport { get; set; }
        public bool UseAbsoluteFilePath { get; set; }
        public bool UseOriginalDocFileName { get; set; }
        public ArcDocFileOutput DocOutput { get; set; }
        public ArcDocFileOutput DocViewOutput { get; set; }
        public ArcDocFileOutput DocAnnoBrandingViewOutput { get; set; }
        public ArcThumbFileOutput ThumbOutput { get; set; }
        public ArcThumbFileOutput ThumbViewOutput { get; set; }
        public ArcAnnotationFileOutput AnnotationOutput { get; set; }
        public ArcVolltextFileOutput VolltextOutput { get; set; }
        public bool ExportAsZipFile { get; set; }
        /// <summary>Size of one zip segment in MB; 0 or less: one zip file.</summary>
        public int ZipMaxOutputSegmentSize { get; set; }
        public bool ShowProgressBar { get; set; }

        public static string GetBUCHUNG_EXPORT_Descr(BUCHUNG_EXPORT value)
        {
            switch (value)
            {
                case BUCHUNG_EXPORT.keineBuchungen: return "Keine Buchungen";
                case BUCHUNG_EXPORT.alleBuchungen: return "Alle Buchungen";
                case BUCHUNG_EXPORT.alleBuchungen_mitTextdaten: return "Alle Buchungen mit Textdaten";
                default: return value.ToString();
            }
        }

        public static string GetArcDocFileOutput_Descr(ArcDocFileOutput value)
        {
            switch (value)
            {
                case ArcDocFileOutput.None: return "Keine Ausgabe";
                case ArcDocFileOutput.PDF: return "PDF";
                case ArcDocFileOutput.TIFF: return "TIFF";
                case ArcDocFileOutput.Original: return "Originaldatei";
                default: return value.ToString();
            }
        }

        public static string GetArcThumbFileOutput_Descr(ArcThumbFileOutput value)
        {
            switch (value)
            {
                case ArcThumbFileOutput.None: return "Keine Ausgabe";
                case ArcThumbFileOutput.SmallThumb: return "Kleine Vorschau";
                case ArcThumbFileOutput.LargeThumb: return "Große Vorschau";
                default: return value.ToString();
            }
        }

        public static string GetArcAnnotationFileOutput_Descr(ArcAnnotationFileOutput value)
        {
            switch (value)
            {
                case ArcAnnotationFileOutput.None: return "Keine Ausgabe";
                case ArcAnnotationFileOutput.Annotations_XML: return "Annotationen als XML";
                default: return value.ToString();
            }
        }

        public static string GetArcVolltextFileOutput_Descr(ArcVolltextFileOutput value)
        {
            switch (value)
            {
                case ArcVolltextFileOutput.None: return "Keine Ausgabe";
                case ArcVolltextFileOutput.Volltext_TXT: return "Volltext als TXT";
                default: return value.ToString();
            }
        }
    }

    /// <summary>Outcome of exporting one document.</summary>
    public class ExpDocResult
    {
        public ExpDocResult()
        {
            ExportState = new ExportState();
        }

        public string DocUID { get; set; }
        public ExportState ExportState { get; set; }
    }

    /// <summary>Outcome of an export run: overall state, written files, state per document.</summary>
    public class ArcExportResult
    {
        public ArcExportResult()
        {
            ExportState = new ExportState();
            OutputFileNames = new string[0];
            DocsExportResult = new List<ExpDocResult>();
        }

        public ExportState ExportState { get; set; }
        public string[] OutputFileNames { get; set; }
        public List<ExpDocResult> DocsExportResult { get; set; }
    }
}
