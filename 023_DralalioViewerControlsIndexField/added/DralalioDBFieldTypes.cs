// Own enum that the first commit lacks (SQLConditionBuilder.cs switches on it): the date kinds among
// the field types it is given. Those types are FELDER.ART of the archive fields (FieldRuleDetails
// reads "select ... NAME, ART from FELDER"), which is numbered like UAManagement.Helpers.enumMaskenElemente,
// so each kind takes the number of its ARC_FELD_/UV_FIELD_ counterpart.
using UAManagement.Helpers;

namespace Dralalio.Viewer.Controls.IndexFieldManagerCtrl
{
    public enum DralalioDBFieldTypes
    {
        Date = enumMaskenElemente.ARC_FELD_DATUM,
        DateTime = enumMaskenElemente.UV_FIELD_DATE_TIME,
        DateTime2 = enumMaskenElemente.ARC_FELD_DATUM_ALT
    }
}
