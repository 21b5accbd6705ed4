// Added for the build: FeldAbleger.CARCHFELD__ART, the archive field kinds the UD entry mask (046,
// UDErfassungBasicMain) compares Feldbeschreibung.art with when it builds the learning string of the
// appended fields. Its declaring file is not in the snapshot. The kinds take the numbers of the
// archive fields (enumMaskenElemente): text 4 and date 14 (the same mask compares art with 14 for
// dates elsewhere).
using UAManagement.Helpers;

namespace UAManagement.Archiv
{
    public static class FeldAbleger
    {
        public enum CARCHFELD__ART
        {
            ok_string = enumMaskenElemente.ARC_FELD_STRING,
            ok_DatumDIFF = enumMaskenElemente.ARC_FELD_DATUM
        }
    }
}
