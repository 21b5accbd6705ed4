// Added for the build: namespaces that files of this assembly name only in a using directive,
// with no type of them in use. Declaring them lets those directives compile; they hold nothing.
namespace UAManagement.Base.ServiceFactory { }
namespace UAManagement.DB { }
namespace UAManagement.Attributes.DesignerUI { }
namespace Dralalio.WindowsAuthentication { }
namespace Dralalio.Bot.Types { }
namespace Types.Configuration { }
