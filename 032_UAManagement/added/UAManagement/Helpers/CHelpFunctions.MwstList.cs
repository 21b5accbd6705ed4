// Part of UAManagement.Helpers.CHelpFunctions for the web management service (042
// SystemController "getmwstlist"): the VAT rates of MWST.INI as numbers.
using System.Collections.Generic;
using System.Globalization;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        /// <summary>
        /// The VAT rates of GetMWST_List (MWST.INI in <paramref name="sDataDir"/>, else the standard
        /// rates) as numbers; the entries are written with a decimal comma ("19,0"), empty lines
        /// are no rate.
        /// </summary>
        public static double[] GetMwstList(string sDataDir)
        {
            var rates = new List<double>();
            foreach (string entry in GetMWST_List(sDataDir))
            {
                if (entry.Length > 0)
                    rates.Add(double.Parse(entry, NumberStyles.Number, CultureInfo.GetCultureInfo("de-DE")));
            }
            return rates.ToArray();
        }
    }
}
