using System;
using System.Collections.Generic;

namespace common_cs
{
    public class DllStrParaList
    {
        /// <summary>
        /// Fügt die übergebene Stringliste in einen ASCII-Pointer mit trennendem \0 ein. //19.10
        /// </summary>
        /// <param name="liste">Stringliste die zu übergebende Strings angibt.</param>
        /// <returns></returns>
        public static string ToString(List<string> liste)
        {
            string p = string.Empty;
            foreach (string obj in liste)
            {
                // Null or whitespace entries become a single space, so an empty item never yields
                // two adjacent \0 that would read as the list terminator.
                if (string.IsNullOrWhiteSpace(obj))
                {
                    p += ' ' + "\0";
                }
                else
                {
                    p += obj + "\0";
                }
            }
            // The extra \0 ends the list, e.g. ["a","b"] gives "a\0b\0\0".
            p += "\0";
            return p;
        }

        /// <summary>
        /// Wandelt den übergebenen AsciiPointer in ein Stringarray um. //19.10
        /// </summary>
        /// <returns></returns>
        public static string[] ToArray(string s)
        {
            if (s.Length < 2)
            {
                return null;
            }
            // This drops the trailing "\0\0", e.g. "a\0b\0\0" becomes "a\0b" and then ["a","b"].
            // Input shorter than 2 characters returns null, not an empty array.
            return s.Substring(0, s.Length - 2).Split('\0');
        }
    }
}
