// Added for the build: names for index field kinds (ART of the archive fields) that Feld and
// FelderbeschrBase use but the snapshot lacks. The numbers are the ART values of
// CAROFieldHelpers (ARC_FELD_COMBO_FIX 9, ARC_FELD_COMBO_AUS 10, ARC_FELD_MULTI_STRING 11,
// ARC_FELD_VT_TXT 8 for the full-text/OCR field, ARC_FELD_TREE 15) and the check box ART 16 that
// the capture and search code test for.
namespace UAManagement.Archiv
{
    public static class DocField
    {
        public enum Type
        {
            OCR = 8,
            LIST = 9,
            LIST_DETAIL = 10,
            MEMO = 11,
            TREE = 15
        }
    }

    public enum eFieldType
    {
        TYP_CHECKBOX = 16
    }
}
