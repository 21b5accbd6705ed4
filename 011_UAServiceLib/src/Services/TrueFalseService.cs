/*
 * Carries approve and reject decisions into waiting workflows. TrueFalseServiceImpl raises
 * Approved or Rejected for a workflow instance ID, and the data exchange service delivers the
 * event to that instance.
 */
using System;
using System.ServiceModel;
using System.Workflow.Activities;

namespace UAServiceLib.Services
{
    /// <summary>
    /// Serializable because external data event arguments are queued into the workflow instance.
    /// </summary>
    [Serializable]
    public class TrueFalseEventArgs : ExternalDataEventArgs
    {
        string id;

        public TrueFalseEventArgs(Guid instanceId, string id)
            : base(instanceId)
        {
            this.id = id;
        }

        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
    }

    public class TrueFalseServiceImpl : ITrueFalse
    {
        public event EventHandler<TrueFalseEventArgs> Approved;
        public event EventHandler<TrueFalseEventArgs> Rejected;

        #region ITrueFalse Members

        public void Approve(System.Guid instanceId)
        {
            Console.WriteLine("\nGenehmigung genehmigt. Id : " + instanceId);
            // With no subscriber, only the console line is written; when raised, the sender is
            // null and Id is empty.
            if (this.Approved != null)
            {
                this.Approved(null, new TrueFalseEventArgs(instanceId, ""));
            }
        }

        public void Reject(System.Guid instanceId)
        {
            Console.WriteLine("\nGenehmigung abgelehnt. Id : " + instanceId);
            if (this.Rejected != null)
            {
                this.Rejected(null, new TrueFalseEventArgs(instanceId, ""));
            }
        }

        #endregion
    }
}
