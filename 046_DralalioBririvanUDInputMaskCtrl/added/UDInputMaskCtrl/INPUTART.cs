// Added for the build: INPUTART, the kinds of appended (extra) fields that AppendedFeldInPanelBuilder
// builds by Feldbeschreibung.ExtArt (a short, hence constants, not an enum). Its declaring file is
// not in the snapshot. Kinds that the capture masks know take their number (enumMaskenElemente /
// ErfassungsMaskType, as MaskDynamicPanel reads the same ExtArt); the four kinds that get no control
// (part payment, neutral part payment, comment, IBAN) have none and get numbers of their own.
using UAManagement.Helpers;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public static class INPUTART
    {
        public const short InputArtText = (short)enumMaskenElemente.ARC_FELD_STRING;
        public const short InputArtTextMulty = (short)enumMaskenElemente.ARC_FELD_MULTI_STRING;
        public const short InputArtDataBaseField = (short)enumMaskenElemente.ARC_FELD_DB;
        public const short InputArtDatum = (short)enumMaskenElemente.ARC_FELD_DATUM;
        public const short InputArtTreeBox = (short)enumMaskenElemente.ARC_FELD_TREE;
        public const short InputArtCheckBox = (short)enumMaskenElemente.ARC_FELD_BOOL;
        public const short InputArtBetragsfeld = (short)enumMaskenElemente.ERF_FELD_DEZIMAL;
        public const short InputArtDropDown = (short)enumMaskenElemente.ARC_FELD_COMBO_FIX;
        public const short InputArtRadioButton = (short)enumMaskenElemente.RD_BUTTON;
        public const short InputArtString255 = (short)enumMaskenElemente.TEXTBOX_SSTRING;
        public const short InputArtFiBuGKonto = (short)enumMaskenElemente.ARC_FELD_GKONTO;
        public const short InputArtFiBuKonto = (short)enumMaskenElemente.ARC_FELD_KONTO_ALL;
        public const short InputArtFiBuKontoHaben = (short)enumMaskenElemente.ARC_FELD_KONTO_KREDITOR;
        public const short InputArtFiBuKontoSoll = (short)enumMaskenElemente.ARC_FELD_KONTO_DEBITOR;
        public const short InputArtFiBuKostenStelle = (short)enumMaskenElemente.ARC_FELD_KOSTSTELLE_1;
        public const short InputArtFiBuKostenStelle2 = (short)enumMaskenElemente.ARC_FELD_KOSTSTELLE_2;
        public const short InputArtDescriptionComboBox = (short)enumMaskenElemente.ARC_FELD_COMBO_DESCRIPTION;
        public const short InputArtTeilZahlung = 10101;
        public const short InputArtTeilZahlungNeutralerAusweis = 10102;
        public const short InputArtKommentarfeld = 10103;
        public const short InputArtIBAN = 10104;
    }
}
