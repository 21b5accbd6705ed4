// Own constants that the first commit lacks (SearchReport.SelectionAndSearchModes.cs): the field kinds of the hit list's
// system and search fields, as the int values FelderbeschrBase._art holds. The numbers are the
// ones ArcSearch.GetSystemFields (047, 005) gives the same system fields: UID/ARO/Archivar 4,
// CHILD_COUNT 5, A_DATUM 1, A_NAME/A_ZEIT 3, status/lock/link/origin flags 6, SYS_TSA 14, and 8
// for the full-text pseudo field.
namespace UAManagement.Archiv
{
    public static class ARC_FELDART
    {
        public const int DATUM = 1;
        public const int TEXT = 3;
        public const int NUMERIC = 4;
        public const int NUMERIC_INT = 5;
        public const int YN = 6;
        public const int VOLLTEXT = 8;
        public const int TSA = 14;
    }
}
