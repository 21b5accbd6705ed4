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
    }
}
