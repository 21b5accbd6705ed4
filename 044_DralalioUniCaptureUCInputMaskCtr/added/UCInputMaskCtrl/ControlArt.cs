// Added for the build: ControlArt, the kinds of capture-mask controls that UCInputMask tells apart
// by Feldbeschreibung.art and ExtArt. Its declaring file is not in the snapshot. Every kind takes the
// number the rest of the tree uses for the same field kind (enumMaskenElemente / ErfassungsMaskType):
// the account and cost-centre numbers are the ones the ErfassungControlUltra controls test
// (2504 counter account, 2604/2704/2804 accounts, 2904/3004 cost centres), 13 is the database field
// whose value comes from its query (CCapUDDocument does the same for art 13), 14 the date, 20 the
// project assignment (kept out of the index like art 20 in the appended-fields builder), 5204 the
// combo box with value descriptions ("<name> Bez."), 100 the split column, which gets no control in
// MaskDynamicPanel.
using UAManagement.Helpers;

namespace Dralalio.UniCapture.UCInputMaskCtrl
{
    public enum ControlArt
    {
        DATEPICK = enumMaskenElemente.ARC_FELD_INPLACE_DATUM,
        TIMEPICK = enumMaskenElemente.ARC_FELD_INPLACE_TIME,
        CUSTOM_QUERY = enumMaskenElemente.ARC_FELD_DB,
        DATUM = enumMaskenElemente.ARC_FELD_DATUM,
        PROJECT = enumMaskenElemente.CAP_FELD_PROJKTZUORDNUNG,
        SPALTE = enumMaskenElemente.ARC_FELD_SPLIT,
        GEGENKONTOCTRL = enumMaskenElemente.ARC_FELD_GKONTO,
        KONTOCTRl_BASE = enumMaskenElemente.ARC_FELD_KONTO_ALL,
        KONTOCTRl = enumMaskenElemente.ARC_FELD_KONTO_KREDITOR,
        KONTOCTRl_ARRIVED = enumMaskenElemente.ARC_FELD_KONTO_DEBITOR,
        KOSTSTEUERCTRL1 = enumMaskenElemente.ARC_FELD_KOSTSTELLE_1,
        KOSTSTEUERCTRL2 = enumMaskenElemente.ARC_FELD_KOSTSTELLE_2,
        COMBO = enumMaskenElemente.ARC_FELD_COMBO_DESCRIPTION,
        CURRENCY = enumMaskenElemente.Currency
    }

    /// <summary>
    /// Text-field kinds that UCInputMask looks for by ExtArt. The heft name of a delivery note is
    /// the description of the field of this kind, i.e. the account name, as the UD masks take the
    /// heft name from the account (ErfassungsMaskType.Konto).
    /// </summary>
    public enum UATextFieldType_Enum
    {
        UATFT_HEFT_NAME = ErfassungsMaskType.Konto
    }
}
