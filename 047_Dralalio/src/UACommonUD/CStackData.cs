/*
 * Stack information extended with a reference to its parent stack item.
 */
using UAManagement.Capture;

namespace Dralalio.UACommonUD
{
    public class CStackData : StapelInfo
    {
        public IStackItem PARENT;
    }
}
