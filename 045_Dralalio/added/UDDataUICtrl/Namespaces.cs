// Added for the build: namespaces that files of this assembly (or of the assemblies above it, for
// the ones named after this assembly) name only in a using directive, with no type of them in use.
// No file in the tree declares them (UCDataUI's namespace only in a file not yet in the build).
// Declaring them lets those directives compile; they hold nothing.
namespace UCPictureBox { }
namespace DREICommon { }
namespace UAXML { }
namespace UAFibu { }
namespace Dralalio.Mutexes { }
namespace Dralalio.UADebug { }
namespace Dralalio.UAError { }
namespace Dralalio.UARecException { }
namespace Dralalio.UACommonUD.Clients { }
namespace Dralalio.UACommonUD.DBData { }
namespace UAManagement.Models.CommonData.onJobData { }
namespace Dralalio.Bririvan.UDDataUICtrl.DBAuswertung { }
namespace Dralalio.Bririvan.UDDataUICtrl.DBSuche { }
namespace Dralalio.Bririvan.UDDataUICtrl.Dialogs { }
namespace Dralalio.Bririvan.UDDataUICtrl.FibuExtension { }
namespace Dralalio.UniCapture.UCDataUICtrl { }
