// Stand-in for WF3's System.Workflow.ComponentModel (see the project file): the activity classes
// a compiled job workflow derives from, as far as the job server reads them: the child
// activities of a composite activity (ServiceUA.IsCriticalWorkflow, CanStartWorkflowDirectly).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Workflow.ComponentModel
{
    public class Activity
    {
    }

    public class CompositeActivity : Activity
    {
        private readonly ActivityCollection _activities = new ActivityCollection();

        public ActivityCollection Activities
        {
            get { return _activities; }
        }
    }

    public sealed class ActivityCollection : Collection<Activity>
    {
        public new IEnumerator<Activity> GetEnumerator()
        {
            return base.GetEnumerator();
        }
    }
}
