// Own enum that the first commit lacks: how a window (pane) of the document viewer is set up at
// start (DocViewerStartParam). DocViewerBase (007) names the states PIN, SHOW_PIN, ... and DocViewer
// (008) names the same states PinWindow, ShowAndPinWindow, ...; the older names stand for the newer
// ones. The zero value, which every DocViewerStartParam field has until it is set, leaves the window
// as it is.
namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public enum DocViewerWindowStatus
    {
        DontAffectWindow = 0,
        PinWindow = 1,
        UnpinWindow = 2,
        ShowWindow = 3,
        ShowAndPinWindow = 4,
        ShowAndUnpinWindow = 5,
        HideWindow = 6,
        KeepOldStatus = 7,
        LoadPinStatusFromConfig = 8,
        HIDE_PIN = 9,
        HIDE_UNPIN = 10,

        PIN = PinWindow,
        UNPIN = UnpinWindow,
        SHOW = ShowWindow,
        SHOW_PIN = ShowAndPinWindow,
        SHOW_UNPIN = ShowAndUnpinWindow,
        HIDE = HideWindow,
        USER_DEFINED = DontAffectWindow
    }
}
