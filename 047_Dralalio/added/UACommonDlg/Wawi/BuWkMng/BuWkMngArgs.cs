// Own code that the tree lacks: the event arguments and small data classes of the
// Wawi/BuWk matching screens (namespace Dralalio.UACommonDlg.Wawi.BuWkMng), written from
// their callers (BuWkViewAll, BuWkViewDoc, BuWkController, UAAnnDocViewer, the web WawiController,
// WebDocAccess). The enums and interfaces of this namespace stand in src/ApproveService/SchemaGenerated.cs;
// the arguments that carry those enums are in BuWkMngEnumArgs.cs.
using System;
using System.Drawing;

namespace Dralalio.UACommonDlg.Wawi.BuWkMng
{
    /// <summary>The goods-receipt entries (EXT_WE_ID) chosen in a grid.</summary>
    public class SelectedWKArgs : EventArgs
    {
        public string[] Selected_WK_UIDs { get; set; }
    }

    /// <summary>Request to link the entries to the document automatically; OnlyMark: only mark the matches.</summary>
    public class AutoLinkArgs : EventArgs
    {
        public bool OnlyMark { get; set; }
    }

    /// <summary>A point the user clicked on a page (document coordinates) to mark a split area.</summary>
    public class SplitAreaMarkedArgs : EventArgs
    {
        public string PageUID { get; set; }
        public PointF MarkedLocation { get; set; }
    }

    /// <summary>A page and the file that holds its full text.</summary>
    public class PageFulltextInfo
    {
        public string UID { get; set; }
        public string Path { get; set; }
    }

    /// <summary>An area of a page to highlight, with its colour.</summary>
    public class HighlightItem
    {
        public string PageUID { get; set; }
        public RectangleF Area { get; set; }
        public ColorFlat Color { get; set; }
    }

    /// <summary>A colour as plain ARGB numbers, so that it travels through serialisation.</summary>
    public class ColorFlat
    {
        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        public static Color ToColor(ColorFlat c)
        {
            if (c == null) return Color.Empty;
            return Color.FromArgb(c.A, c.R, c.G, c.B);
        }
    }
}
