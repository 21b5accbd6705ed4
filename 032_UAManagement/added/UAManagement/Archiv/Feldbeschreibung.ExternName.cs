// Added for the build: Feldbeschreibung.ExternName and Feldbeschreibung.Art, and the data types
// ARO_DataType that Art is compared with (CapIndexCollection checks that mandatory date fields are
// not left at 1900-01-01). Art is the field's ART read as ARO_DataType. The date kinds take the
// ART numbers that the archive search treats as date columns (common_cs ArcSearch: 7, 14 and 1)
// and the date-and-time kind UV_FIELD_DATE_TIME (21).
using UAManagement.Helpers;

namespace UAManagement.Archiv
{
    public enum ARO_DataType
    {
        Ext_Typ_Datum = enumMaskenElemente.ARC_FELD_DATUM,
        Ext_Typ_DatumZeit = enumMaskenElemente.UV_FIELD_DATE_TIME,
        Ext_Typ_UFormDatum = enumMaskenElemente.ARC_FELD_DATUM_ALT
    }

    public partial class Feldbeschreibung
    {
        /// <summary>The field's external (display) name, the same as szName.</summary>
        public string ExternName
        {
            get { return szName; }
        }

        /// <summary>The field's ART as data type.</summary>
        public ARO_DataType Art
        {
            get { return (ARO_DataType)art; }
        }
    }
}
