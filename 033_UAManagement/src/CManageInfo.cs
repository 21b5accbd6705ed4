/*
 * Holds the Id, display name, path and error slot shared by info objects, plus BuildID, which
 * derives an ID from a name.
 */
using System;

namespace UAManagement
{
    [Serializable()]
    public class CManageInfo : IManageInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public CManageError Error { get; set; }
        
        /// <summary>
        /// Uppercases the value, replaces each character outside A–Z and 0–9 with an underscore,
        /// and keeps at most 20 characters, so "Akten 2021" becomes "AKTEN_2021". A null value
        /// throws.
        /// </summary>
        public static string BuildID(string sValue)
        {
            return System.Text.RegularExpressions.Regex.Replace(sValue.ToUpper(), "[^A-Z0-9]", "_").Substring(0, Math.Min(sValue.Length, 20));
        }
    }
}
