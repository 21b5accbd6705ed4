// Small types of Dralalio.UACommonUD that the source uses but does not declare; written from their callers.
namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Rule field kinds (FELD_ART of the mask rules) the standard field extraction looks for.
    /// The number is the field kind of the mask (see Rules/MaskView and Mask.cs: "Valutadatum" is 25).
    /// </summary>
    public enum FieldType
    {
        MODUL_BEL1 = 6,
        MODUL_BEL2 = 7,
        DEBITOR = 13,
        UMSATZ_SPLIT = 24,
        Valutadatum = 25,
        KTO_BELEGNR = 27,
        KOSTEN_SPLIT = 33,
        // Kinds the OCR tagging of the input-mask fields tells apart (TransmitterCtrl.OCRType):
        // those with a rule field kind take its number (MaskView: Umsatz 3, Datum 12,
        // Fälligkeit 21, Leistungsdatum 34); the others have none and get numbers of their own.
        Umsatz = 3,
        Datum = 12,
        DatumFaellig = 21,
        LeistungsDatum = 34,
        Konto = 101,
        RechnungsDatum = 102,
        ZahlungsDatum = 103,
        DatumFreigabe = 104
    }
}

namespace Dralalio.UACommonUD.XRechnung
{
    /// <summary>
    /// An extractor that turns an XRechnung/ZUGFeRD file into index data of a document
    /// (XRechnungIdxExtractorBase and its derived extractors).
    /// </summary>
    public interface IXRechnungIdxExtractorBase
    {
        UAManagement.BoolResult ExtracktData(string docUID, string sXRechnungXml, UAManagement.Capture.DocContainerArt RgArt = UAManagement.Capture.DocContainerArt.XRECHNUNG);
        UAManagement.BoolResult SaveIndex4PositionsView(string sXML_FileName, string sDocGuid);
    }
}

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Container kind of an auto job started on selected objects (AutoJobOptions.AutoJobContainerType):
    /// one job over all selected objects, or one disposable folder holding the documents. The numbers
    /// continue those of Dralalio.UAServiceLib.AutoJobContainerType, so each kind has its own value.
    /// </summary>
    public enum ContainerType
    {
        SINGLE_MULTIPLE = 3,
        MULTIPLE = 4
    }

    /// <summary>
    /// Account table of a personal account (the SA passed to PersonenKonto.GetById; 2 = creditors).
    /// </summary>
    public enum FibuKontoTables
    {
        Kreditoren = 2
    }
}

namespace Dralalio.UAServiceLib
{
    /// <summary>
    /// Container kind of an auto job that adds files (AutoJobOptions.AutoJobContainerType): a
    /// document moved into a standard folder, a whole folder, or a new folder of an auto stack.
    /// </summary>
    public enum AutoJobContainerType
    {
        acStandardFolder = 0,
        acFolder = 1,
        acColumn = 2
    }

    /// <summary>
    /// Job kind of an auto job (AutoJobOptions.AutoJobType). The XML insert job of the file import
    /// is the "add files" auto job (UAManagement.Jobs.AutoJobType.AUTO_HINZULADEN).
    /// </summary>
    public enum JobType
    {
        jtUAXmlInsertAutoJob = (int)UAManagement.Jobs.AutoJobType.AUTO_HINZULADEN
    }
}

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Rotation of a page image (CPage.RotateAndSave). The numbers are those of the matching
    /// System.Drawing.RotateFlipType, so 0 stands for no rotation.
    /// </summary>
    public enum RotationEnum
    {
        Rotate90 = (int)System.Drawing.RotateFlipType.Rotate90FlipNone,
        Rotate270 = (int)System.Drawing.RotateFlipType.Rotate270FlipNone
    }
}
