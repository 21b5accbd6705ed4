// Stand-in for the resources of UAView (UAView.Properties.Resources): the tree holds neither the
// .resx nor its images and texts. The ribbon's tool tips (TT...) are empty texts, the application
// icon a blank 32x32 icon and the export image a blank, transparent 32x32 bitmap, enough for the
// main window to build its ribbon and draw.
using System.Drawing;

namespace UAView.Properties
{
    internal class Resources
    {
        internal Resources()
        {
        }

        internal static Icon loguvb { get { using (Bitmap b = new Bitmap(32, 32)) return Icon.FromHandle(b.GetHicon()); } }
        internal static Bitmap ExportUD2_32 { get { return new Bitmap(32, 32); } }

        internal static string TTAlleHeftungenschließen { get { return ""; } }
        internal static string TTAlleVersionenSuchen { get { return ""; } }
        internal static string TTAlleszeigen { get { return ""; } }
        internal static string TTArchivAustauschdatei { get { return ""; } }
        internal static string TTArchivManager { get { return ""; } }
        internal static string TTAustauschdateiImportieren { get { return ""; } }
        internal static string TTAustauschdateiinklStruktur { get { return ""; } }
        internal static string TTBildschieben { get { return ""; } }
        internal static string TTBitonalGraustufen { get { return ""; } }
        internal static string TTBitonalNormal { get { return ""; } }
        internal static string TTBitonalSchwarz { get { return ""; } }
        internal static string TTBreite { get { return ""; } }
        internal static string TTChangePwd { get { return ""; } }
        internal static string TTDokumentExternBearbeiten { get { return ""; } }
        internal static string TTDokumentenerfassung { get { return ""; } }
        internal static string TTDrehen90 { get { return ""; } }
        internal static string TTDrehenrechts { get { return ""; } }
        internal static string TTExternerDatenträger { get { return ""; } }
        internal static string TTHeftung_auschecken { get { return ""; } }
        internal static string TTHeftungs_edit { get { return ""; } }
        internal static string TTHilfe_ { get { return ""; } }
        internal static string TTHilfethemen { get { return ""; } }
        internal static string TTHorizontalSpiegeln { get { return ""; } }
        internal static string TTHorizontaleAnzeige { get { return ""; } }
        internal static string TTHöhe { get { return ""; } }
        internal static string TTImmerneuesHeftungsFenster { get { return ""; } }
        internal static string TTInfo { get { return ""; } }
        internal static string TTJobliste { get { return ""; } }
        internal static string TTJournal { get { return ""; } }
        internal static string TTMaximaleTrefferanzahl { get { return ""; } }
        internal static string TTNeueHeftung { get { return ""; } }
        internal static string TTOptionen { get { return ""; } }
        internal static string TTPaletteFixed { get { return ""; } }
        internal static string TTPaletteNetscape { get { return ""; } }
        internal static string TTProjektsuche { get { return ""; } }
        internal static string TTPublishDoc { get { return ""; } }
        internal static string TTRechnungsverarbeitung { get { return ""; } }
        internal static string TTResetPanes { get { return ""; } }
        internal static string TTSEPAJournal { get { return ""; } }
        internal static string TTShowDocsMarkedAsDeleted { get { return ""; } }
        internal static string TTShowMaskSearch { get { return ""; } }
        internal static string TTStandardfelder { get { return ""; } }
        internal static string TTStreckenaufFenstergröße { get { return ""; } }
        internal static string TTSuchbereichAnzeigen { get { return ""; } }
        internal static string TTSuchen { get { return ""; } }
        internal static string TTSystemfelder { get { return ""; } }
        internal static string TTToolNone { get { return ""; } }
        internal static string TTUnicapture { get { return ""; } }
        internal static string TTUnicaptureExtras { get { return ""; } }
        internal static string TTUnides { get { return ""; } }
        internal static string TTUnidesAustauschdatei { get { return ""; } }
        internal static string TTUnidesExp { get { return ""; } }
        internal static string TTVersionenAnzeigen { get { return ""; } }
        internal static string TTVerticalSpiegeln { get { return ""; } }
        internal static string TTVertikaleAnzeige { get { return ""; } }
        internal static string TTVolleBreite { get { return ""; } }
        internal static string TTVolleHöhe { get { return ""; } }
        internal static string TTWiedervorlage { get { return ""; } }
        internal static string TTWindowHelp { get { return ""; } }
        internal static string TTWorkflowMonitor { get { return ""; } }
        internal static string TTZentrierenBeiZoom { get { return ""; } }
        internal static string TTZoomMausklick { get { return ""; } }
        internal static string TTZoomRahmen { get { return ""; } }
        internal static string TTÜberlapendeAnzeige { get { return ""; } }
    }
}
