// Added for the build: namespaces that files of Types name only in a using directive, with no
// type of them in use. Declaring them lets those directives compile; they hold nothing.
namespace UAHelper { }
namespace Dralalio.Core { }
