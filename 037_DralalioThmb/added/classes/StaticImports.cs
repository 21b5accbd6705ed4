// Added for the build: the two static classes the thumbnail control imports with `using static`
// (UACommonHelpers in UAThmbCtrl.DragDropAndAddPage.cs, ExternalZip in UAThmbCtrl.cs). No member of them is called:
// every name those files use unqualified is a member of UAThmbCtrl or a type found elsewhere, so
// the classes are declared empty for the directives to resolve.
namespace Dralalio.Common
{
    public static class UACommonHelpers { }
}

namespace Dralalio.Utilities
{
    public static class ExternalZip { }
}
