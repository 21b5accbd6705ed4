// UAManagement.VersionInfoHelper.VersionUpdateHelper for common_cs (CSystemContextData.
// VerifyServerClientVersion): module versions from the [VER] section of unides.ini (installed
// client) and of sn.ini (version offered by the server), and which modules need an update.
using System;
using System.Collections.Generic;
using UAManagement.Helpers;

namespace UAManagement.VersionInfoHelper
{
    public static class VersionUpdateHelper
    {
        private const string VERSION_SECTION = "VER";

        /// <summary>The client's module versions ([VER] &lt;module&gt; of unides.ini); null where missing or unreadable.</summary>
        public static VersionInfo[] GetUnidesIniVersionInfos(string sUnidesIniPath, string[] modNames)
        {
            List<VersionInfo> list = new List<VersionInfo>();
            foreach (string sMod in modNames ?? new string[0])
            {
                string s = string.IsNullOrEmpty(sUnidesIniPath) ? "" : CHelpFunctions.GetValueFromBririvanIni(VERSION_SECTION, sMod, "", sUnidesIniPath);
                list.Add(new VersionInfo(sMod, Parse(s)));
            }
            return list.ToArray();
        }

        /// <summary>The server's module versions ([VER] &lt;module&gt; of sn.ini); null where missing or unreadable.</summary>
        public static VersionInfo[] GetVersionIniVersionInfos(string sSNIniPath, string[] modNames)
        {
            List<VersionInfo> list = new List<VersionInfo>();
            foreach (string sMod in modNames ?? new string[0])
            {
                string s = string.IsNullOrEmpty(sSNIniPath) ? "" : CHelpFunctions.GetValueFromSNIni(VERSION_SECTION, sMod, "", sSNIniPath);
                list.Add(new VersionInfo(sMod, Parse(s)));
            }
            return list.ToArray();
        }

        /// <summary>
        /// The server entries whose version is newer than the client's version of the same module
        /// (or the client has none for it). Entries without a server version are never returned.
        /// </summary>
        public static VersionInfo[] GetVersionInfoToUpdate(VersionInfo[] serverInfos, VersionInfo[] clientInfos)
        {
            List<VersionInfo> list = new List<VersionInfo>();
            foreach (VersionInfo srv in serverInfos ?? new VersionInfo[0])
            {
                if (srv == null || srv.UAVersion == null)
                {
                    continue;
                }
                VersionInfo cli = Array.Find(clientInfos ?? new VersionInfo[0],
                    c => c != null && string.Equals(c.UATag, srv.UATag, StringComparison.OrdinalIgnoreCase));
                if (cli == null || cli.UAVersion == null || cli.UAVersion < srv.UAVersion)
                {
                    list.Add(srv);
                }
            }
            return list.ToArray();
        }

        private static Version Parse(string s)
        {
            Version v;
            return Version.TryParse((s ?? "").Trim(), out v) ? v : null;
        }
    }
}
