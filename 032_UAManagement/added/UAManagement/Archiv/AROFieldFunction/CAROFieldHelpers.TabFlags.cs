// Added for the build: CAROFieldHelpers.GetStringFieldSettingsFromTabValue, which FeldInfoExt calls
// but the snapshot lacks. FELDER.TAB is a bit set; bit 0x1 (without zeros) and 0x2 (numeric value)
// are read the same way in CAROFieldHelpers, 0x4 is the required flag, 0x8 is the decimal value
// (the search maps a string field with TAB & 8 to its decimal kind). The currency, mask and
// editable-list flags follow as the next bits 0x10, 0x20 and 0x40.
namespace UAManagement.Archiv.AROFieldFunction
{
    public partial class CAROFieldHelpers
    {
        public const int TAB_OHNE_NULLEN = 0x1;
        public const int TAB_NUM_WERT = 0x2;
        public const int TAB_DEZIMAL_WERT = 0x8;
        public const int TAB_WAEHRUNGS_WERT = 0x10;
        public const int TAB_MASKIERTER_WERT = 0x20;
        public const int TAB_LISTE_EDITIERBAR = 0x40;

        public static void GetStringFieldSettingsFromTabValue(int nTab, out bool bOhneNullen, out bool bNumWert,
            out bool bIsListeEditierbar, out bool bDezimalWert, out bool bWaerungsWert, out bool bMaskierteWert)
        {
            bOhneNullen = (nTab & TAB_OHNE_NULLEN) != 0;
            bNumWert = (nTab & TAB_NUM_WERT) != 0;
            bIsListeEditierbar = (nTab & TAB_LISTE_EDITIERBAR) != 0;
            bDezimalWert = (nTab & TAB_DEZIMAL_WERT) != 0;
            bWaerungsWert = (nTab & TAB_WAEHRUNGS_WERT) != 0;
            bMaskierteWert = (nTab & TAB_MASKIERTER_WERT) != 0;
        }
    }
}
