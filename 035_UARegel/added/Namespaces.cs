// Added for the build: namespaces that UARuleManager.cs imports but no file declares and from
// which it uses no type. Declaring them (empty) lets the using directives resolve.
namespace Dralalio.UACommonUD.Controls { }
namespace Dralalio.Annotationen { }
// imported by RuleFieldInfo.cs, RuleDesigner.cs and UmsatzSplitView.cs
namespace UAManagement.DBUtilities { }
namespace UAManagement.MyResources { }
namespace Dralalio.UACommonUD.Konten { }
