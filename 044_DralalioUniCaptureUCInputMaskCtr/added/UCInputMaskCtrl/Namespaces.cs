// Added for the build: namespaces that files of this assembly (or of the assemblies above it, for
// the ones named after this assembly) name only in a using directive, with no type of them in use.
// No file in the tree declares them. Declaring them lets those directives compile; they hold nothing.
namespace Dralalio.Common.Interfaces { }
namespace Dralalio.UAClasses { }
namespace Dralalio.UAContainerCtrl { }
namespace Dralalio.UniCapture.UCInputMaskCtrl { }
namespace UAManagement.Sys { }
namespace UDDocContainerUtils { }
namespace UdlUtils { }
namespace common_cs.ExtendedMessageBox { }
