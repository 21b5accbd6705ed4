// Added for the build: namespaces of the DataSet code that files of this assembly name only in a
// using directive, with no type of them in use (the designer code that filled them is not in the
// snapshot). Declaring them lets those directives compile; they hold nothing.
namespace Dralalio.DB.Erfassung { }
namespace UniConfigUDSQL { }
