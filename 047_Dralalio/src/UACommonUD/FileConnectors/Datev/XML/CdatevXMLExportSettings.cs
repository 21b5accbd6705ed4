/*
 * Holds the options for a DATEV XML export: which document file format to write, the
 * WithAnnoBranding flag, whether the Kassen import uses a separate package, and two zip file
 * names. The properties simply store values. The static GetDocFileOutput_Descr turns a format
 * choice into a German label.
 */
namespace Dralalio.UACommonUD.FileConnectors.Datev.XML
{
    public partial class CdatevXMLExportSettings
    {

        /// <summary>
        /// The document file format choices; new instances start at STANDARD.
        /// </summary>
        public enum DocFileOutput
        {
            NONE,
            STANDARD,
            PNG,
            TIF,
            MULTI_TIF,
            PDF
        }

        /// <summary>
        /// A new instance uses STANDARD until DocOutput is set.
        /// </summary>
        private DocFileOutput _DocFileOutput = DocFileOutput.STANDARD;
        private bool _bWithAnnoBranding = false;
        private bool _bKassenImportWhithSeparatedPackage = false;

        public static string GetDocFileOutput_Descr(DocFileOutput value)
        {
            // A value outside the declared members, such as (DocFileOutput)99, matches no case and
            // returns this empty string.
            string sResult = "";
            switch (value)
            {
                case DocFileOutput.NONE:
                    {
                        sResult = "Keine Datei";
                        break;
                    }
                case DocFileOutput.STANDARD:
                    {
                        sResult = "Standard";
                        break;
                    }
                case DocFileOutput.PNG:
                    {
                        sResult = "PNG-Datei";
                        break;
                    }
                case DocFileOutput.TIF:
                    {
                        sResult = "TIFF-Datei";
                        break;
                    }
                case DocFileOutput.MULTI_TIF:
                    {
                        sResult = "Mehrseitige TIFF-Datei";
                        break;
                    }
                case DocFileOutput.PDF:
                    {
                        sResult = "PDF-Datei";
                        break;
                    }
            }
            return sResult;
        }

        /// <summary>
        /// Both zip names have no initializer, so they stay null until set.
        /// </summary>
        public string ZipFileName { get; set; }
        public string ZipKassenBelegFileName { get; set; }

        /// <summary>
        /// The setter does no checking, so an out-of-range cast value is stored and later labelled
        /// as an empty string.
        /// </summary>
        public DocFileOutput DocOutput
        {
            get
            {
                return _DocFileOutput;
            }
            set
            {
                _DocFileOutput = value;
            }
        }
        public bool WithAnnoBranding
        {
            get
            {
                return _bWithAnnoBranding;
            }
            set
            {
                _bWithAnnoBranding = value;
            }
        }

        /// <summary>
        /// Defaults to false from its backing field.
        /// </summary>
        public bool KassenImportWhithSeparatedPackage
        {
            get
            {
                return _bKassenImportWhithSeparatedPackage;
            }
            set
            {
                _bKassenImportWhithSeparatedPackage = value;
            }
        }
    }
}
