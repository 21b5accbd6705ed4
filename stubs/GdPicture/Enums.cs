// Stand-in for the enumerations of the GdPicture toolkit that the suite uses. Where the
// callers use two spellings for one value (designer code and hand-written code), both exist.
// TWAIN numbers are those of the public TWAIN specification; status numbers follow GDI+.
namespace GdPicture
{
    public enum GdPictureStatus
    {
        OK = 0, GenericError = 1, InvalidParameter = 2, OutOfMemory = 3, ObjectBusy = 4, InsufficientBuffer = 5,
        NotImplemented = 6, Win32Error = 7, WrongState = 8, Aborted = 9, FileNotFound = 10, ValueOverflow = 11,
        AccessDenied = 12, UnknownImageFormat = 13, PropertyNotFound = 19, PropertyNotSupported = 20
    }

    public enum TiffCompression
    {
        TiffCompressionAUTO = -1, TiffCompressionNONE = 1, TiffCompressionRLE = 2, TiffCompressionCCITT3 = 3,
        TiffCompressionCCITT4 = 4, TiffCompressionLZW = 5, TiffCompressionJPEG = 7
    }

    public enum DocumentFormat
    {
        DocumentFormatUNKNOWN = 0, DocumentFormatBMP = 1, DocumentFormatJPEG = 2, DocumentFormatPNG = 3,
        DocumentFormatGIF = 4, DocumentFormatTIFF = 5, DocumentFormatICO = 6, DocumentFormatEMF = 7,
        DocumentFormatWMF = 8, DocumentFormatPDF = 9, DocumentFormatXPM = 10
    }

    /// <summary>TIFF/EXIF field types (numbers of the TIFF 6.0 specification).</summary>
    public enum TagType
    {
        EX_TYPE_UNDEFINED = 7, EX_TYPE_BYTE = 1, EX_TYPE_ASCII = 2, EX_TYPE_SHORT = 3, EX_TYPE_LONG = 4,
        EX_TYPE_RATIONAL = 5, EX_TYPE_SLONG = 9, EX_TYPE_SRATIONAL = 10
    }

    /// <summary>TIFF/EXIF tag numbers.</summary>
    public enum Tags
    {
        TagImageWidth = 0x0100, TagImageHeight = 0x0101, TagBitsPerSample = 0x0102, TagCompression = 0x0103,
        TagPhotometricInterp = 0x0106, TagImageDescription = 0x010E, TagEquipMake = 0x010F, TagEquipModel = 0x0110,
        TagOrientation = 0x0112, TagXResolution = 0x011A, TagYResolution = 0x011B, TagResolutionUnit = 0x0128,
        TagSoftwareUsed = 0x0131, TagDateTime = 0x0132, TagArtist = 0x013B, TagCopyright = 0x8298
    }

    public enum BitonalReduction { Threshold = 0, HybridThreshold = 1, Stucki = 2 }

    public enum PrinterColorMode { PrinterModeBW = 1, PrinterModeColor = 2 }
    public enum PrinterOrientation { PrinterOrientationPortrait = 1, PrinterOrientationLandscape = 2 }
    public enum PrintAlignment { PrintAlignmentCentered = 0, PrintAlignmentTopLeft = 1 }
    public enum PrintQuality { PrintQualityDraft = -1, PrintQualityLow = -2, PrintQualityMedium = -3, PrintQualityHigh = -4 }

    public enum TwainStatus
    {
        TWAIN_PRESESSION = 1, TWAIN_SM_LOADED = 2, TWAIN_SM_OPEN = 3, TWAIN_SOURCE_OPEN = 4,
        TWAIN_SOURCE_ENABLED = 5, TWAIN_TRANSFER_READY = 6, TWAIN_TRANSFERRING = 7
    }

    public enum TwainResultCode
    {
        TWRC_SUCCESS = 0, TWRC_FAILURE = 1, TWRC_CHECKSTATUS = 2, TWRC_CANCEL = 3, TWRC_DSEVENT = 4,
        TWRC_NOTDSEVENT = 5, TWRC_XFERDONE = 6, TWRC_ENDOFLIST = 7
    }

    public enum TwainConditionCode
    {
        TWCC_SUCCESS = 0, TWCC_BUMMER = 1, TWCC_LOWMEMORY = 2, TWCC_NODS = 3, TWCC_MAXCONNECTIONS = 4,
        TWCC_OPERATIONERROR = 5, TWCC_BADCAP = 6, TWCC_BADPROTOCOL = 9, TWCC_BADVALUE = 10, TWCC_SEQERROR = 11,
        TWCC_BADDEST = 12
    }

    public enum TwainPixelType { TWPT_BW = 0, TWPT_GRAY = 1, TWPT_RGB = 2, TWPT_PALETTE = 3 }

    public enum TwainItemTypes
    {
        TWTY_INT8 = 0, TWTY_INT16 = 1, TWTY_INT32 = 2, TWTY_UINT8 = 3, TWTY_UINT16 = 4, TWTY_UINT32 = 5,
        TWTY_BOOL = 6, TWTY_FIX32 = 7, TWTY_FRAME = 8, TWTY_STR32 = 9, TWTY_STR64 = 10, TWTY_STR128 = 11, TWTY_STR255 = 12
    }

    public enum TwainCapabilities
    {
        CAP_XFERCOUNT = 0x0001, CAP_SERIALNUMBER = 0x1024, CAP_FEEDERENABLED = 0x1002, CAP_DUPLEXENABLED = 0x1013,
        ICAP_PIXELTYPE = 0x0101, ICAP_XRESOLUTION = 0x1118, ICAP_YRESOLUTION = 0x1119, ICAP_BITDEPTH = 0x112B,
        ICAP_HALFTONES = 0x1109
    }

    public enum ViewerZoomMode
    {
        ZoomMode100 = 0, ZoomModeFitToViewer = 1, ZoomModeWidthViewer = 2, ZoomModeHeightViewer = 3,
        ZoomModeCustom = 4, ZoomModeArea = 5,
        ZoomManual = ZoomModeCustom, ZoomArea = ZoomModeArea
    }

    public enum ViewerMouseMode
    {
        MouseModeDefault = 0, MouseModePan = 1, MouseModeAreaSelection = 2, MouseModeAreaZooming = 3,
        MouseModeMagnifier = 4, MouseModeUniversal = 5,
        MouseScroll = MouseModePan, MouseUniversalMode = MouseModeUniversal
    }

    public enum ViewerMouseWheelMode
    {
        MouseWheelModeNone = 0, MouseWheelModeZoom = 1, MouseWheelModeVerticalScroll = 2,
        MouseWheelNone = MouseWheelModeNone, MouseWheelZoom = MouseWheelModeZoom
    }

    public enum MouseButton
    {
        MouseButtonNone = 0, MouseButtonLeft = 1, MouseButtonRight = 2, MouseButtonMiddle = 3,
        ButtonNone = MouseButtonNone, LeftButton = MouseButtonLeft, RightButton = MouseButtonRight
    }

    public enum DisplayQuality
    {
        DisplayQualityLow = 0, DisplayQualityBilinear = 1, DisplayQualityBicubic = 2, DisplayQualityBicubicHQ = 3, DisplayQualityAutomatic = 4
    }

    public enum ViewerDocumentAlignment
    {
        DocumentAlignmentTopLeft = 0, DocumentAlignmentTopCenter = 1, DocumentAlignmentMiddleCenter = 4
    }

    public enum ViewerDocumentPosition
    {
        DocumentPositionTopLeft = 0, DocumentPositionTopCenter = 1, DocumentPositionMiddleCenter = 4
    }
}
