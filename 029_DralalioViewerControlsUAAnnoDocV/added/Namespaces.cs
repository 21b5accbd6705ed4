// Added for the build: namespaces that UAAnnDocViewer(.2).cs import but no file declares and from
// which they use no type. Declaring them (empty) lets the using directives resolve. (The namespace
// DocumentViewer is not among them: its types are used and still missing.)
namespace Dralalio.UAAnnotations.Stamps { }
namespace Dralalio.UAComm { }
namespace Dralalio.UACommonUD.OCRView { }
namespace UAAnnotations.Common { }
namespace UAAnnotations.UAAnnoDocView { }
namespace UAAnnotations.UADokView { }
namespace UaAnnotations { }
namespace common_cs.Collections { }
