// Added for the build: namespaces that ErfassungCtrlUltra.cs imports but no file declares and
// from which it uses no type. Declaring them (empty) lets the using directives resolve.
namespace UAManagement.Archiv.TPLManagement { }
namespace UAManagement.CustomMaskConfig { }
namespace UAManagement.SysProject { }
namespace Dralalio.Felder.Implementation.Controls { }
namespace Dralalio.UADataSets { }
namespace Dralalio.ACCESS { }
