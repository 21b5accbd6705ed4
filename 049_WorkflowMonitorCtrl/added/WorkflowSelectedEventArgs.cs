// Own class that the first commit lacks: the event data of CtrlWorkflowMonitor.WorkflowSelected,
// the workflow container the user chose in the monitor (UAView opens it in the bundle viewer).
using System;

namespace WorkflowMonitorCtrl
{
    public class WorkflowSelectedEventArgs : EventArgs
    {
        public WorkflowSelectedEventArgs(Dralalio.Context.WorkflowContainerInfo info)
        {
            Info = info;
        }

        public Dralalio.Context.WorkflowContainerInfo Info { get; private set; }
    }
}
