// Own code that the tree lacks: the event arguments of the Wawi/BuWk matching screens that carry
// the enums WK_TYPE, MARK_MODUS_TYPE and NAVIGATION_TYPE (declared in src/ApproveService/SchemaGenerated.cs),
// written from their callers (BuWkViewAll, BuWkViewDoc, BuWkController, the web WawiController).
using System;

namespace Dralalio.UACommonDlg.Wawi.BuWkMng
{
    /// <summary>Filter of the "all entries" grid: period, which entries, which creditor (-1: all).</summary>
    public class FilterArgs : EventArgs
    {
        public DateTime FROM { get; set; }
        public DateTime TO { get; set; }
        public WK_TYPE REQUEST_TYPE { get; set; }
        public long KREDITOR { get; set; }
    }

    /// <summary>New mode of the highlight tools in the document view.</summary>
    public class ImageMarkModusArgs : EventArgs
    {
        public MARK_MODUS_TYPE MarkModus { get; set; }
    }

    /// <summary>Step to the next or previous mark.</summary>
    public class NavigationArgs : EventArgs
    {
        public NAVIGATION_TYPE NaviAction { get; set; }
    }
}
