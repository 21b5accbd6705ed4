// Added for the build: WFS_ART, kinds of special workflow data fields (ART of WFDATAFIELDS).
// e_ViewManager marks the data field whose per-step value (WFSTEPS.DF_VALUE) holds the view
// layout that WorkflowManager.GetViewManagerFieldsFromString reads. The other WFDATAFIELDS rows
// carry enumMaskenElemente numbers (CWFDataFieldCollection), so it gets a number none of them uses.
namespace UAManagement
{
    public enum WFS_ART
    {
        e_ViewManager = 5400
    }
}
