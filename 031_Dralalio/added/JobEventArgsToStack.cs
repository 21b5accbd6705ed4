// Own code that the tree lacks: the target stack of fetched jobs as the UD job fetch
// (UDManager.Base.cs, UDInstance) collects them: the stack, the jobs for it (job id -> folder id)
// and whether a change of the stack may count its new documents for the stack's dirty flag
// (switched off for the stacks the fetch makes for approved, rejected, interrupted, failed and
// e-invoice jobs). UCInstance keeps a smaller private class of the same name for its own fetch.
using System.Collections.Generic;
using Dralalio.UACommonUD;

namespace Dralalio
{
    public class JobEventArgsToStack
    {
        public CStack Stack;
        public Dictionary<string, string> JobArgs;
        public bool AllowCount4DirtyFlag = true;
    }
}
