// Own code that the tree lacks: what UAInstanceServerBase (UAInstanceServer.cs) needs of the
// instances it keeps (UAInstance and its UV/UD/UC descendants): the key it files them under and
// their disposal when they are removed.
using System;

namespace Dralalio
{
    public interface IUAInstance : IDisposable
    {
        string InstanceUID { get; }
    }
}
