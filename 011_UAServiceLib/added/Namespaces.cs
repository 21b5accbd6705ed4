// Added for the build: namespaces that files of this assembly name in a using directive and that
// the tree holds nowhere (or only in assemblies this one does not reference). Declaring them lets
// those directives compile; they hold nothing, so a file that uses a type of them still fails
// until that type is there.
namespace UACommonUD { }
namespace Dralalio.UABaseWF.Base { }
namespace Dralalio.UACommonUD.Database { }
namespace Dralalio.Interfaces.DB { }
namespace UAManagement.Messaging { }
namespace Dralalio.BLL.Jobs { }
namespace UniLight.Thumbnail { }
namespace Dralalio.Scan.Background { }
namespace common_cs.WF_RES { }
namespace Dralalio.Lang { }
namespace UAService.Properties { }
namespace Dralalio.Database { }
namespace Dralalio.System_Settings { }
namespace WorkflowHelper.WorkflowTracking { }
namespace WorkflowHelper.WorkflowTracking.WorkflowTrackingRecords { }
namespace UAManagement.Import { }
namespace UAManagement.Import.Enum { }
