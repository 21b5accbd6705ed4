// Missing own type: Dralalio.UACommon.CScanConfig, the scanner settings of UAScan kept in
// an XML file (e.g. KodakScanStation500.xml) as the typed DataSet DsScanConfig (table SYS_ScanConfig:
// SCHLUESSEL, WERT). A relative file name is taken from the program folder. SetPropertys hands every
// setting to the open TWAIN source: the key names a TWAIN capability (name or number of
// GdPicture.TwainCapabilities), the value is set as number when it is one, else as text.
using System;
using System.Globalization;
using System.IO;
using Dralalio.DB.ScannerConfig;
using GdPicture;

namespace Dralalio.UACommon
{
    public class CScanConfig
    {
        private readonly string _sFileName;

        public DsScanConfig DsScanConfig { get; private set; }

        public CScanConfig(string sFileName)
        {
            _sFileName = Path.IsPathRooted(sFileName) ? sFileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFileName);
            DsScanConfig = new DsScanConfig();
            if (File.Exists(_sFileName))
                DsScanConfig.ReadXml(_sFileName);
        }

        /// <summary>Writes all settings back into the file.</summary>
        public void WriteConfig()
        {
            DsScanConfig.WriteXml(_sFileName);
        }

        /// <summary>Sets each stored capability on the TWAIN source; keys that name no capability are skipped.</summary>
        public void SetPropertys(GdPictureImaging imaging)
        {
            foreach (DsScanConfig.SYS_ScanConfigRow row in DsScanConfig.SYS_ScanConfig.Rows)
            {
                if (row.IsSCHLUESSELNull())
                    continue;
                TwainCapabilities cap;
                if (!Enum.TryParse(row.SCHLUESSEL.Trim(), true, out cap))
                    continue;
                string sValue = row.IsWERTNull() ? "" : row.WERT;
                TwainItemTypes itemType = imaging.TwainGetCapItemType(cap);
                double d;
                if (double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    imaging.TwainSetCapCurrentNumeric(cap, itemType, d);
                else
                    imaging.TwainSetCapCurrentString(cap, itemType, sValue);
            }
        }
    }
}
