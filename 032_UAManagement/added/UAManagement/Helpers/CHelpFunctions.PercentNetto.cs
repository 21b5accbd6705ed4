// Added for the build: CHelpFunctions.CalculatePercentNettoStr, which the capture service
// (CapIndexController "CalculatePercentNetto") and the split entry of the input mask (a percent
// typed into the amount field) call to get the net amount of a share of a gross amount.
using System.Globalization;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        /// <summary>
        /// The net amount of dPercent per cent of the gross amount dBrutto at the VAT rate dMwst (per
        /// cent): dBrutto * dPercent / 100 / (1 + dMwst / 100), rounded to cents and written with
        /// two decimals in the given culture.
        /// </summary>
        public static string CalculatePercentNettoStr(double dBrutto, double dMwst, double dPercent, CultureInfo ci)
        {
            double dNetto = dBrutto * dPercent / 100.0 / (1.0 + dMwst / 100.0);
            return System.Math.Round(dNetto, 2, System.MidpointRounding.AwayFromZero).ToString("F2", ci ?? CultureInfo.CurrentCulture);
        }
    }
}
