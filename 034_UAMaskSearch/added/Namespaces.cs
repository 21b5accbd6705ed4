// Added for the build: a namespace that files of this assembly name only in a using directive and
// that the tree holds nowhere. Declaring it lets the directive compile; it holds nothing.
namespace Dralalio.UACommonStateResult { }
