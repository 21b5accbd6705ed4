// Added for the build: DEFeldart and DEExtFeldart, the field kinds (Feldbeschreibung.art / ExtArt)
// that UDErfassungBasicMain tests when it writes the mask fields back into the index. Their declaring
// file is not in the snapshot. UNKNOWN is art 0 (the same mask skips art 0 fields elsewhere); the
// access list with value descriptions is the description combo box (enumMaskenElemente
// ARC_FELD_COMBO_DESCRIPTION), whose descriptions go to "<name> Bez." like in the capture masks.
using UAManagement.Helpers;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public enum DEFeldart
    {
        UNKNOWN = 0
    }

    public enum DEExtFeldart
    {
        EXT_FART_ZUGANGSLISTE = enumMaskenElemente.ARC_FELD_COMBO_DESCRIPTION
    }
}
