// Added for the build: namespaces that WorkflowMonitor.cs imports but no file declares and from
// which it uses no type. Declaring them (empty) lets the using directives resolve.
namespace Dralalio.UABase { }
namespace UAManagement.DatanormBL { }
