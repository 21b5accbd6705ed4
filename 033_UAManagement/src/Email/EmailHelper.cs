/*
 * Checks whether a string looks like a valid e-mail address in two passes. First, the domain after
 * the first "@" is converted to its ASCII (IDN) form through the DomainMapper callback, which
 * records any failure in the shared invalid field. Then the rewritten string is matched against a
 * case-insensitive address pattern.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UAManagement.Email
{
    /// <summary>
    /// Diese Klasse liefert Methode, um E-Mails auf Gültigkeit zu prüfen
    /// </summary>
    public class EmailHelper
    {
        /// <summary>
        /// Written by DomainMapper while Regex.Replace runs, and read right after; it is shared
        /// state on the instance.
        /// </summary>
        private bool invalid = false;

        public bool IsValidEmail(string strIn)
        {
            // Must be cleared before the Replace, or a failure left from an earlier address would
            // reject this one.
            invalid = false;
            if (String.IsNullOrEmpty(strIn))
                return false;

            try {
                // Use IdnMapping class to convert Unicode domain names. 
                strIn = Regex.Replace(strIn, @"(@)(.+)$", this.DomainMapper,RegexOptions.None);
            }
            catch (Exception) {
                return false;
            }

            if (invalid)
                return false;

            try {
                // Local part is either quoted or starts and ends with a letter or digit with no
                // two dots in a row; domain is either a bracketed four-part number or dotted
                // labels ending in a 2–17 character label.
                return Regex.IsMatch(strIn, 
                    @"^(?("")(""[^""]+?""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$",
                    RegexOptions.IgnoreCase);
            }
            catch (Exception) {
                return false;
            }
        }

        private string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();

            string domainName = match.Groups[2].Value;
            try {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException) {
                // Only flags the failure; the text is still rebuilt so Replace can complete.
                invalid = true;
            }
            return match.Groups[1].Value + domainName;
        }
    }
}
