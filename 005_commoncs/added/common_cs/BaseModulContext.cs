// Missing own type: common_cs.BaseModulContext, the common base of the contexts a module works in
// (UVComponentContext of the controls, CapContext of the capture modules). Callers in 035, 037,
// 046 and 047 cast a control's Context or a stack manager to it and read SystemContext,
// UserContext and Modul. It derives from CHelpers because the code derived from CapContext calls
// CHelpers' static helpers unqualified. The properties are virtual so a derived context that keeps
// the contexts in fields of its own can hand those out.
using Dralalio.Context;

namespace common_cs
{
    public class BaseModulContext : CHelpers
    {
        /// <summary>The module the context works for.</summary>
        public virtual UniarchModul Modul { get; set; }

        public virtual CSystemContext SystemContext { get; set; }

        public virtual CUserContext UserContext { get; set; }
    }
}
