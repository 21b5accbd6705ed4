using Dralalio.Context;

namespace UAManagement.Capture
{
    /// <summary>
    /// Type of node 
    /// </summary>
    public enum NodeType
    {
        SEITE = 0,

        HEFTUNG,

        MAPPE,

        STAPEL,

        NONE,

        // Added for callers that use these names.
        NODE_PAGES = 5,
        DOCCONTAINER = 6,
        NODE_OBJECT = 7,
        NODE_VORGANG = 8,
        Folder = MAPPE,
        NODE_FOLDER = MAPPE,
        FOLDER = MAPPE,
        TYPE_MAPPE = MAPPE,
        Document = HEFTUNG,
        NODE_DOCUMENT = HEFTUNG,
        NODE_DOKUMENT = HEFTUNG,
        TYPE_DOC = HEFTUNG,
        DOCUMENT = HEFTUNG,
        Dokument = HEFTUNG,
        Page = SEITE,
        NODE_PAGE = SEITE,
        PAGE = SEITE,
        TYPE_SEITE = SEITE,
        Leaf = SEITE,
        Stack = STAPEL,
        NODE_STAPEL = STAPEL,
        Seite = SEITE,
        Heftung = HEFTUNG,
        Mappe = MAPPE
    }
   
    /// <summary>
    /// Values follow declaration order from zero, so STANDARD is 0; inserting a member shifts every
    /// later value.
    /// </summary>
    public enum DocContainerArt
    {
        STANDARD,

        ZUGFERD,

        XRECHNUNG,
        // Added for callers that use these names.
        NONE = -1,
        Nachweis = 3,
        InA1_xml = 4,
        InA23_xml = 5,
        Printout = 6,
        EnumRechnung_TG = 7,
        RG_XML = 8,
        RG = 9,
        ARCHIV = 10,
        RG_EINGANG = 11,
        Invoice = 12,
        Eingang = 13,
        PDFPortfolio = 14,
        HTML = 15,
        ZUGFeRD = ZUGFERD,
        ModulZUGFERD = ZUGFERD,
        xRechnung = XRECHNUNG,
        ModulXRechnung = XRECHNUNG,
        XMLRechnung = XRECHNUNG,
        ERechnung = XRECHNUNG,
        Document = STANDARD,
        NotSet = NONE
    }
}
