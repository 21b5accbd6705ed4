// Own enum that the first commit lacks (DocViewer.ResetLayout): which part of the viewer's saved
// layout is reset - the user's configuration, the user's window layout, or both.
namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public enum ResetLayoutTypes
    {
        UserConfiguration,
        UserLayout,
        All
    }
}
