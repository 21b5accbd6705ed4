// Added for the build: namespaces that CtrlWorkflowHeftViewer.cs imports but no file of the tree
// declares and from which it uses no type. Declared empty so the using directives resolve.
namespace Intelligent.ImageDokuManagement { }
namespace intelligent.Web.Common { }
namespace Dralalio.UAExtFunctions { }
namespace Dralalio.UAUtility { }
namespace Dralalio.Viewer.Controls.DocViewerCtrl.DocMultiView { }
