// Added for the build: Feldbeschreibung.eArt, the kinds of a capture mask field (Feldbeschreibung.art)
// that the capture control switches on. art is numbered like the ART of the archive fields
// (enumMaskenElemente; FelderbeschrBase compares it with TYP_CHECKBOX 16), so the kinds that have
// an ARC_FELD_ counterpart take its number. MEMO, MC, SACHKONTO and MANDANT have none and get
// numbers of their own above every ARC_FELD_ value.
using UAManagement.Helpers;

namespace UAManagement.Archiv
{
    public partial class Feldbeschreibung
    {
        public enum eArt
        {
            UHRZEIT = enumMaskenElemente.ARC_FELD_INPLACE_TIME,
            STRING = enumMaskenElemente.ARC_FELD_STRING,
            LISTFIELD_FAVORITE = enumMaskenElemente.ARC_FELD_COMBO_FIX,
            LISTFIELD_NO_FAVORITE = enumMaskenElemente.ARC_FELD_COMBO_AUS,
            MEMO_MULTI = enumMaskenElemente.ARC_FELD_MULTI_STRING,
            DB_FELD = enumMaskenElemente.ARC_FELD_DB,
            DATUM = enumMaskenElemente.ARC_FELD_DATUM,
            TREEBOX = enumMaskenElemente.ARC_FELD_TREE,
            DATUM_UHRZEIT = enumMaskenElemente.UV_FIELD_DATE_TIME,
            GKONTO = enumMaskenElemente.ARC_FELD_GKONTO,
            PERSONENKONTO = enumMaskenElemente.ARC_FELD_KONTO_ALL,
            KOSTSTELE1 = enumMaskenElemente.ARC_FELD_KOSTSTELLE_1,
            KOSTSTELE2 = enumMaskenElemente.ARC_FELD_KOSTSTELLE_2,
            MEMO = 10001,
            MC = 10002,
            SACHKONTO = 10003,
            MANDANT = 10004
        }
    }
}
