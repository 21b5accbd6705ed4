/*
 * Extension contract with an ExternJobData event and a SetData method taking ExternJobEventArgs.
 */
using System;

namespace ActivityLib.Extensions
{
    public interface IExternJobEventExtension
    {
        event EventHandler<ExternJobEventArgs> ExternJobData;
        void SetData(ExternJobEventArgs args);
    }
}
