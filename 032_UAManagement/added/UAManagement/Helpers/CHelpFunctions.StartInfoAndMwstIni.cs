// Part of UAManagement.Helpers.CHelpFunctions for callers in common_cs, Dralalio and the web
// layer: the path of the client's start info file and the VAT rate list of MWST.INI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        /// <summary>
        /// Path of the client's start info file (INI with [LOGIN] last user and client, [DOCSERVER]
        /// bound document server, [OCR] OCR_PARALLEL). It lies in the user's application data
        /// folder under TORDALIO, which is created if missing; the file itself may not exist yet.
        /// </summary>
        public static string GetStartInfoPath()
        {
            string sDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORDALIO");
            if (!Directory.Exists(sDir))
            {
                Directory.CreateDirectory(sDir);
            }
            return Path.Combine(sDir, "StartInfo.ini");
        }

        /// <summary>
        /// One VAT rate per line of MWST.INI in the given directory, trimmed, read with the ANSI
        /// code page; the standard rates when the file is missing. Values use a decimal comma,
        /// e.g. "19,0".
        /// </summary>
        public static List<string> GetMWST_List(string sDataDir)
        {
            List<string> list = new List<string>();
            FileInfo iniFile = new FileInfo(Path.Combine(sDataDir ?? "", "MWST.INI"));
            if (iniFile.Exists)
            {
                foreach (string sLine in File.ReadAllLines(iniFile.FullName, Encoding.Default))
                {
                    list.Add(sLine.Trim());
                }
            }
            else
            {
                list.AddRange(new[] { "0,0", "7,0", "10,7", "16,0", "19,0", "30,0" });
            }
            return list;
        }
    }
}
