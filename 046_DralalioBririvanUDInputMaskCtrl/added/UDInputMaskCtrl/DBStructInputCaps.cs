// Added for the build: DBStructInputCaps.INPUT_ART, the field kinds (Feldbeschreibung.art) that the
// appended-fields builder tells apart. Its declaring file is not in the snapshot; the numbers are the
// ones the capture masks use for the same kinds (Feldbeschreibung.eArt in UAManagement).
using UAManagement.Archiv;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public static class DBStructInputCaps
    {
        public enum INPUT_ART
        {
            DB_Feld = Feldbeschreibung.eArt.DB_FELD,
            Datum = Feldbeschreibung.eArt.DATUM
        }
    }
}
