// Added for ArcSearchController.GetAllSearchableFields: the names it gives the field kinds (FELDER.ART)
// and the option bits (FELDER.TAB) of an archive field. The kinds are the existing index field kinds
// (enumMaskenElemente; the search mask CUASearchMask maps the same ones by number: date 1|14, list
// 9|10, tree 15, text 4). The memory field has no kind or bit of its own in the tree, so it gets
// values no other kind or bit uses: kind 22 (after UV_FIELD_DATE_TIME 21) and bit 0x80 (the first
// TAB bit CAROFieldHelpers does not read).
using UAManagement.Helpers;

namespace UAWebArchivService
{
    internal enum SysControl
    {
        TextFeld = enumMaskenElemente.ARC_FELD_STRING,
        DatumTextBox = enumMaskenElemente.ARC_FELD_INPLACE_DATUM,
        DateTimePicker = enumMaskenElemente.ARC_FELD_DATUM,
        ChangeableComboBox = enumMaskenElemente.DEF_COMBO_ALLOW_CHANGE,
        ComboBox = enumMaskenElemente.DEF_COMBO_DENIE_CHANGE,
        StaticComboBox = enumMaskenElemente.DEF_COMBO_DENIE_CHANGE,
        TreeView = enumMaskenElemente.ARC_FELD_TREE,
        SpeicherFeld = 22
    }

    internal enum SysOptions
    {
        SPEICHERFELD = 0x80
    }
}
