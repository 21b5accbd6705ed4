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

        // Kinds some callers test for that no code in the tree sets; what they stand for is not
        // settled, so they stay apart from the three above.
        Printout = 6,       // 037 UAThmbCtrl.TreeMenuAndDragOver (no pages dropped onto such a document)
        ARCHIV = 10,        // 047 CCapUDDocument.IndexChecksAndRotation.cs (never red after the field check)
        RG_EINGANG = 11,    // 047 CCapUDDocument.IndexChecksAndRotation.cs
        PDFPortfolio = 14   // 047 Archive.ExportAndTypes.cs
    }
}
