/*
 * Numbers mask element kinds 1 to 16 plus ARC_FELD_SPLIT at 100, then adds DEF_ names that reuse
 * some of those numbers.
 */
namespace UAManagement.Helpers
{   
    public enum enumMaskenElemente
    { 
        ARC_FELD_INPLACE_DATUM = 1,
        ARC_FELD_INPLACE_TIME,
        ARC_FELD_INPLACE_NAME,
        ARC_FELD_STRING,
        ARC_FELD_FLOAT,
        ARC_FELD_NUM,
        ARC_FELD_DATUM_ALT,
        ARC_FELD_VT_TXT,
        ARC_FELD_COMBO_FIX,
        ARC_FELD_COMBO_AUS,
        ARC_FELD_MULTI_STRING,
        ARC_FELD_STATIC_TEXT,
        ARC_FELD_DB,
        ARC_FELD_DATUM,
        ARC_FELD_TREE,
        ARC_FELD_BOOL,
        ARC_FELD_SPLIT = 100,

        /// <summary>
        /// Each DEF_ member shares its value with an ARC_FELD_ member, e.g. DEF_SINGLE_EDIT 4
        /// equals ARC_FELD_STRING, so ToString may return either name and both cannot be separate
        /// switch cases.
        /// </summary>
        DEF_SINGLE_EDIT = 4,
        DEF_MULTI_EDIT = 11,
        DEF_COMBO_ALLOW_CHANGE = 9,
        DEF_COMBO_DENIE_CHANGE = 10,
        DEF_ARC_DATUM = 14,
        DEF_STATIC_TEXT = 12,
        DEF_DB_INP = 13
    }     
}
