/*
 * Reads machine-wide settings from an env.json file in a fixed subfolder of the program data
 * folder and deserializes it into JsonSettings. The remaining classes are plain data holders with
 * no behaviour of their own: fixed scale and offset constants, a pair of doubles, a string pair,
 * an extension of SplitInfo with display values, and a request shape that carries split values as
 * strings. Nothing is cached or shared, so every call to GetJsonSettings goes back to disk.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace UAWebCommon.Helpers
{
    public class EnvClassHelper
    {
        /// <summary>
        /// The file is opened and parsed on every call, so edits to env.json take effect on the
        /// next call without a restart.
        /// </summary>
        public static  JsonSettings GetJsonSettings()
        {
            // Maschinenspezifische Einstellungen in ProgramData lesen
            // (the folder the ProgramData variable names, as on Windows; else the system's)
            string sCommonAppDataFolder = Environment.GetEnvironmentVariable("ProgramData") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The subfolder is written with backslashes, so Path.Combine yields nested folders
            // only on systems where backslash is the directory separator.
            string sTORDALIODataFolder = Path.Combine(sCommonAppDataFolder, @"TORDALIO\Dralalio\GarlaTix");
            string sJsonSettings = Path.Combine(sTORDALIODataFolder, "env.json");


            // The check runs before opening so that a missing file raises an exception whose
            // message contains the full path that was searched.
            if(!System.IO.File.Exists(sJsonSettings))
            {
                throw new Exception("Datei existiert nicht :" + sJsonSettings);
            }
            // The using block disposes the reader even when deserialization throws, and JSON parse
            // errors pass to the caller unchanged.
            using (StreamReader file = new StreamReader(sJsonSettings))
            {
                return JsonConvert.DeserializeObject<JsonSettings>(file.ReadToEnd());
            }
        }
    }

    public class ErfassungOffsetScale
    {
        /// <summary>
        /// The four values are compile-time constants, so any change only reaches assemblies that
        /// are rebuilt against this one.
        /// </summary>
        public const double XScale = 1.2;
        public const double YScale = 1.0;
        public const double XOffset = 1.9999999999999996;
        public const double YOffset = 0.0;
    }

    public class BruttoMwst
    {
        public double MWST { get; set; }
        public double Brutto { get; set; }
    }

    public class UmsatzValues
    {
        public string SH { get; set; }
        public string Umsatz { get; set; }

    }

    public class SplitInfoExt: Dralalio.Common.SplitInfo
    {
        public string SH { get; set; }

        public double NETTOVIEW { get; set; }

        public double BRUTTOVIEW { get; set; }

        public string FULLNAME { get; set; }

        public UmsatzValues umsatzValue { get; set; }
    }

    public class CalculateSplitInfo
    {
        public string mainBrutto { get; set; }
        public string kostmenge { get; set; }
        public string sh { get; set; }
        public string mwst { get; set; }
        public string umsatz { get; set; }
        public string bu { get; set; }
        public string gkonto { get; set; }
        public string gkonto_bez { get; set; }
        public string kost1 { get; set; }
        public string kost1_bez { get; set; }
        public string kost2 { get; set; }
        public string kost2_bez { get; set; }
        public string text { get; set; }
        public string beleg2 { get; set; }

        public string sys_string_01 { get; set; }
        public string sys_string_02 { get; set; }
        public string sys_string_03 { get; set; }
        public string sys_string_04 { get; set; }
        public string sys_string_05 { get; set; }
        public string sys_string_06 { get; set; }
        public string sys_string_07 { get; set; }
        public string sys_string_08 { get; set; }
        public string sys_string_09 { get; set; }
        public string sys_string_10 { get; set; }

        public DateTime sys_datum_01 { get; set; }
        public DateTime sys_datum_02 { get; set; }
        public DateTime sys_datum_03 { get; set; }
        public DateTime sys_datum_04 { get; set; }
        public DateTime sys_datum_05 { get; set; }

        /// <summary>
        /// The split entries travel as typed SplitInfo objects, while the header fields above are
        /// all strings or dates.
        /// </summary>
        public Dralalio.Common.SplitInfo[] splitInfos { get; set; }

    }
}
