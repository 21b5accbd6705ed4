// Added for the build: the table panel CtrlWorkflowMonitor lays its workflow rows out in. The code
// uses only what a WinForms TableLayoutPanel offers (rows, columns, styles, controls, layout).
using System.Windows.Forms;

namespace WorkflowMonitorCtrl
{
    public class TableLayoutPanelExt : TableLayoutPanel
    {
    }
}
