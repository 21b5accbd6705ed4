using System;
using System.IO;
using Dralalio.Context;

namespace common_cs
{
    /// <summary>
    /// Export paths with placeholders (%MANDNR%, %DATUM%, ...) that are filled in for the current
    /// Mandant and user when the path is used.
    /// </summary>
    public static class SpecialPathBuilder
    {
        public static class PlaceHolder
        {
            public const string MandNr = "%MANDNR%";
            public const string CurrentDate = "%DATUM%";
            public const string MandantName = "%MANDANTNAME%";
            public const string User = "%BENUTZER%";
            public const string WinUserDir = "%WINUSERDIR%";
            public const string UserKuerzel = "%KUERZEL%";
        }

        private static string Replace(string sPath, string mandNr, string mandName, string user, string kuerzel)
        {
            if (string.IsNullOrEmpty(sPath))
                return sPath;
            return sPath.Replace(PlaceHolder.MandNr, mandNr)
                        .Replace(PlaceHolder.CurrentDate, DateTime.Now.ToString("yyyy-MM-dd"))
                        .Replace(PlaceHolder.MandantName, CleanName(mandName))
                        .Replace(PlaceHolder.User, CleanName(user))
                        .Replace(PlaceHolder.WinUserDir, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile))
                        .Replace(PlaceHolder.UserKuerzel, kuerzel);
        }

        private static string CleanName(string s)
        {
            s = s ?? "";
            foreach (char c in Path.GetInvalidFileNameChars())
                s = s.Replace(c, '_');
            return s;
        }

        /// <summary>The path for the Mandant of mandData and its user.</summary>
        public static string ParseString(string sPath, CMandantContextData mandData)
        {
            CUserContextData user = mandData?.UserContext?.Data;
            return Replace(sPath, mandData != null ? mandData.MandantNr.ToString() : "", mandData?.BESCHR,
                           user?.StrUserName, user?.StrKuerzel);
        }

        /// <summary>The path with sample values, to show the user what it becomes.</summary>
        public static string ParseExampleString(string sPath)
        {
            return Replace(sPath, "10000", "Mustermann GmbH", "Max Mustermann", "MM");
        }
    }
}
