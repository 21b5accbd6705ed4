// Stand-in for the converter of the XML export into the FBASC exchange format of an outside archive
// (CExternArchiveFBASC.Close calls it). The tree shows neither the FBASC record layout nor the
// converter, so this stand-in writes no file: ConvertAndSave answers false with a message, and the
// export takes its error path (the documents' export state is rolled back).
using System.Globalization;
using Dralalio.DB;

namespace Dralalio.UACommonUD.XMLConverter
{
    public class ConvertXML2FBASC
    {
        private readonly CultureInfo _culture;
        private DsXMLExport2 _data;

        public ConvertXML2FBASC(CultureInfo culture)
        {
            _culture = culture;
        }

        public string ErrMessage { get; private set; }

        public void SetDsXMLExport(DsXMLExport2 data)
        {
            _data = data;
        }

        public bool ConvertAndSave(string sExportDir)
        {
            ErrMessage = "Das FBASC-Format wird von dieser Installation nicht unterstützt.";
            return false;
        }

        public string GetConvertedFileName()
        {
            return string.Empty;
        }
    }
}
