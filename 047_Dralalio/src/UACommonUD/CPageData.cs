using Infragistics.Win.UltraWinListView;
using System;
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Describes a scanned page. Its string fields start empty rather than null, and POS starts at
    /// 0.
    /// </summary>
    public class CPageData
    {
        public string SYS_ID = string.Empty;
        public string HEFT_ID = string.Empty;
        public string ORGINAL = string.Empty;
        public Int32 POS = 0;
    }
}
