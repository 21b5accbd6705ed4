// Added for the build: a namespace that Program.cs names only in a using directive, with no type
// of it in use. Declaring it lets the directive compile; it holds nothing.
namespace UAManagement.Security { }
