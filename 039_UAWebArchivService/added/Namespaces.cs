// Added for the build: namespaces that files of this assembly name only in a using directive,
// and that the tree holds nowhere. Declaring them lets those directives compile; they hold
// nothing, so a file that uses a type of them still fails until that type is there.
namespace UAManagement.ArcView { }
namespace UArchivCommonHelpers.LockHelpers { }
namespace UnivAkteHttpHelper.Exceptions { }
