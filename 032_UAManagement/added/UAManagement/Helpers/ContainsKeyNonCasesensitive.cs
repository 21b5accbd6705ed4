// CHelpFunctions.ContainsKeyNonCasesensitive as an extension method on a string dictionary, the form in
// which the capture stack (CStack) also calls it; the source uses it but does not declare it.
using System.Collections.Generic;

namespace UAManagement.Helpers
{
    public static class DictionaryKeyExtensions
    {
        /// <summary>True when dic has a key equal to sKey ignoring case (see CHelpFunctions).</summary>
        public static bool ContainsKeyNonCasesensitive(this Dictionary<string, string> dic, string sKey)
        {
            return CHelpFunctions.ContainsKeyNonCasesensitive(dic, sKey);
        }
    }
}
