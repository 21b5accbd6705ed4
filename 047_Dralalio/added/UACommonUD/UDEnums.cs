// Enumerations of Dralalio.UACommonUD that the source uses but does not declare; written from their callers.
namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Result codes of the invoice checks (CRechPruef.Ergebnis). Each check appends one or more codes;
    /// the check forms map them to their check boxes.
    /// </summary>
    public enum PRUEFSTATUS
    {
        KEINE_DATEN,
        DATE_OK,
        DATE_FALSE,
        DATE_NOT_IN_BU,
        DATE_GREATER_CURDAY,
        DATE_NICHT_PRUEFBAR,
        SUMME_FEHLT,
        UST_AUFST_OK,
        UST_AUFST_NOK,
        UST_RECH_OK,
        UST_RECH_NOK,
        ADR_OK,
        ADR_KEIN_ORT,
        ADR_KEINE_STARSSE,
        ABS_OK,
        ABS_KEIN_ORT,
        ABS_KEINE_STARSSE,
        RNR_OK,
        RNR_FEHLT,
        RNR_MUSTER_FALSCH,
        USTIDRNR_OK,
        USTIDRNR_NOK,
        LIEF_DATUM_OK,
        LIEF_DATUM_NOK,
        HINW_13B_DA,
        HINW_13B_FEHLT,
        NOTPRUEFBAR,
        NOTPRUEFBAR1,
        DATUMFEHLT,
        DATUMNICHTERKANNT,
        DATUMLEER,
        NDATUMLEER,
        NDATUMFALSCH,
        EMPFFAL,
        EMPFLEER,
        EMPFVORHANDEN,
        ABSFALSCH,
        ABSLEER,
        ABSVORHANDEN,
        NUMMERFALSCH,
        NUMMERLEER,
        ERNRFAL,
        ERNRFALSCH,
        ERNRLEER,
        ZEITFAL,
        ZEITLEER,
        UMSATZFAL,
        UMSATZLEER,
        UMSTFALSCH,
        UMSATZIDENT,
        UMSTFBFALSCH,
        HINWEISFAL,
        HINWEISVOR
    }

    /// <summary>
    /// Output format of a single exported page image. TIF is the default (default(SINGLE_FILE_FORMAT)
    /// is passed for TIF output).
    /// </summary>
    public enum SINGLE_FILE_FORMAT
    {
        TIF = 0,
        PNG = 1,
        GIF = 2,
        JPG = 3
    }

    /// <summary>
    /// Kind of a recognition mask (column ART of SYS_MASKEN). Default is the invoice mask of a creditor.
    /// </summary>
    public enum Mask_Art
    {
        Default = 0,
        Lieferschein = 1,
        Global = 2,
        Mand_Global = 3,
        Ausgang = 4,
        Ausgang_Liefer = 5,
        Capture = 6,
        KI_RECH = 7,
        RULE_TEMPLATE = 8
    }

    /// <summary>
    /// Lock filter of a stack view. The value is compared with Heftung.STAT_GESP, whose values are
    /// those of EditingState (0 unlocked, 1 locked, 2 read-only); the combined values add the bits,
    /// 4 standing for "festgestellt". NONE means no filter.
    /// </summary>
    public enum StackFilterEditingState
    {
        NONE = -1,
        NotLocked = 0,
        Locked = 1,
        ReadOnly = 2,
        LockedandReadOnly = 3,
        Fixiert = 4,
        LockedAndFestgestellt = 5,
        FestgestelltAndReadOnly = 6,
        LockedAndFestgestalesAndReadOnly = 7
    }

    /// <summary>
    /// Kind of electronic invoice container a stack filter lets through.
    /// </summary>
    public enum StackFilterDocContainerArt
    {
        ZUGFeRD = 0,
        XRechnung = 1,
        Both = 2
    }

    /// <summary>
    /// Debit/credit side of a booking proposal (column BUCHUNGS_ART of SYS_KONTEN_VORSCHLAG).
    /// AUTO lets the amount's sign decide.
    /// </summary>
    public enum BuchungsArt
    {
        AUTO = 0,
        SOLL = 1,
        HABEN = 2
    }

    /// <summary>
    /// A job item a print job can take (see IDrawablePJItem, IExternPJItem).
    /// </summary>
    public interface IPrintJobItem
    {
    }

    /// <summary>
    /// Marks the XML archive exporters (CExportXMLAll and its versions).
    /// </summary>
    public interface IExportXml
    {
    }

    /// <summary>
    /// A file's bytes with its name and extension (extension without the dot).
    /// </summary>
    public class UA_BYTEFILE
    {
        public string Name { get; set; }
        public string Extension { get; set; }
        public byte[] FileBytes { get; set; }
    }
}
