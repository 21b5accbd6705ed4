// Stand-in for the string resources of the workflow designer
// (Dralalio.Workflow.Designer.Properties.Resources); the .resx is not in the snapshot. Only the
// message the dialogs show is here.
namespace Dralalio.Workflow.Designer.Properties
{
    internal static class Resources
    {
        /// <summary>Shown when the workflow server cannot be reached.</summary>
        internal static string S_WF_NOT_AVAILABLE
        {
            get { return "Der Workflow-Server ist nicht erreichbar. Bitte prüfen Sie, ob der Dienst läuft."; }
        }
    }
}
