// Part of CSystemContextData for the thumbnail control (037 UAThmbCtrl.DeleteAndSetActive): switches the debug
// output of click handling (Debug.WriteLineIf) on; off unless set.
namespace Dralalio.Context
{
    public partial class CSystemContextData
    {
        /// <summary>Click handlers write their debug lines (only in debug builds).</summary>
        public bool doShowDebugClick { get; set; }
    }
}
