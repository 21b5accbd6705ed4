// Missing own type: Globals.DokTypeWF, the type of a workflow (WFPOOL.WFTYPE), with which the
// GetMyInvoices settings control (ctrlGMI_WFCompany) offers only import workflows. The code knows 0
// (the default WFPool reads for NULL) and 1 (group-based, CStack.DmsWorkflowAndGmi.cs and Dralalio.CStack); import
// workflows take the next value, 2 (a guess to confirm with the workflow designer's data).
namespace Dralalio.UACommonUD
{
    public static class Globals
    {
        public enum DokTypeWF
        {
            IMPORT = 2
        }
    }
}
