// Added for the build: namespaces that files of this assembly name in a using directive and that
// the tree holds nowhere (or only in assemblies this one does not reference). Declaring them lets
// those directives compile; they hold nothing, so a file that uses a type of them still fails.
namespace Dralalio.BS.BSContext { }
namespace Dralalio.Utilities { }
namespace Dralalio.WebCommon { }
namespace UAManagement.UADatabase.Model { }
namespace UAWebCommon.Exceptions { }
