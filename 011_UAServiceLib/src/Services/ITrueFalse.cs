/*
 * Lets Workflow Foundation workflows wait for an approval or rejection event from the host.
 */
using System;
using System.Workflow.Activities;

namespace UAServiceLib.Services
{
    [ExternalDataExchange]
    public interface ITrueFalse
    {
        event EventHandler<TrueFalseEventArgs> Approved;
        event EventHandler<TrueFalseEventArgs> Rejected;
    }
}
