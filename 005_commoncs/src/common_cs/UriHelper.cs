/*
 * Decodes query parameter values: null or empty input is returned unchanged, and otherwise the
 * escapes for - _ . ! ~ * ' ( ) are replaced directly before Uri.UnescapeDataString decodes the
 * rest.
 */
using System;


namespace common_cs
{
    public class UriHelper
    {
        public static string decodeQueryParamValue(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
#warning BUGFIX: somehow string.Replace works to fix ':' in filename - System.Uri.UnescapeDataString did not..
            return Uri.UnescapeDataString(s.Replace("%2D", "-").Replace("%5F", "_").
                Replace("%2E", ".").Replace("%21", "!").Replace("%7E", "~").Replace("%2A", "*").Replace("%27",
                    "'").Replace("%28", "(").Replace("%29", ")"));
        }


     
    }
}
