// Added for the build: namespaces that files of this assembly name in a using directive and that
// the tree holds nowhere. Declaring them lets those directives compile; they hold nothing, so a
// file that uses a type of them still fails until that type is there.
namespace Dralalio.ConQuences { }
namespace Dralalio.ElratecDocuArchiv { }
namespace Dralalio.UAServiceClient { }
namespace Dralalio.UAServiceFacade { }
namespace UAAnnotations { }
namespace UAManagement.DataAccess { }
namespace UAManagement.Software { }
namespace UAManagement.User { }
namespace UAService.Client.Proxy { }
namespace UAService.Contracts { }
namespace UAService.Services { }
namespace UAServiceClient { }
namespace UAServiceDS.UAUserManagement.Utilities.UAAddresses { }
namespace UAWebCommon.ObjectModel { }
namespace common_cs.Exceptions { }
