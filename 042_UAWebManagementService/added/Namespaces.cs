// Added for the build: a namespace that files of this assembly name only in a using directive,
// with no type of it in use, and that the tree holds nowhere. Declaring it lets the directive
// compile; it holds nothing.
namespace UAManagement.DB { }
namespace UAManagement.AlgorithmConfig.ValueObjects { }
namespace UAManagement.Handles { }
namespace UAManagement.Schema { }
namespace UAM.Helpers { }
namespace UAM.Dispatcher { }
