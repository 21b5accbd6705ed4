// Added for the build: ErfassungCtrlUltra (namespace ErfassungControlUltra) names the types of the
// namespace Dralalio.Context as Context.X (e.g. Context.FIBU), which only resolves inside a
// Dralalio.* namespace. The alias gives those names their target; in expressions the inherited
// property UVComponent.Context still takes precedence.
global using Context = Dralalio.Context;
