using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using common_cs;
using Dralalio.ApproveService;
using Dralalio.Context;
using Infragistics.Win.UltraWinGrid;
using Tests.Shared;
using Xunit;

namespace Screens.Tests
{
    // The workflow monitor (049 CtrlWorkflowMonitor) as UAView hosts it (its
    // window WorkflowMonitorWnd, monitor view off), behind the licence gate.
    public class WorkflowMonitorEnterKeyTests
    {
        // Enter pressed on the selected running workflow in the grid opens it once (it opened twice:
        // at the key's press and at its release).
        [Fact]
        public void EnterOnTheRunningGridOpensTheWorkflowOnce()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.VIEWER);
            using (var wnd = new UAView.WorkflowMonitorWnd())
            {
                var monitor = wnd.WorkflowMonitor;
                monitor.InitializeControl(UniarchModul.Viewer, uc);
                var opened = new List<string>();
                monitor.WorkflowSelected += (s, e) => opened.Add(e.Info.WF_ID);
                wnd.Show();
                // a running workflow as the approval server lists it (SetSearchResults binds such a list)
                UltraGrid grid = Screen.Field<UltraGrid>(monitor, "gridWorkflows");
                grid.DataSource = new List<CWFCompletedInfo> { new CWFCompletedInfo { WF_ID = Guid.NewGuid().ToString(), Workflowname = "Freigabe",
                    Absender = "SU", AN = "SU", Erstellt = DateTime.Now, FolderID = "fo", InvitedUsers = new Dralalio.CWFInvitedUser[0] } };
                grid.Selected.Rows.Add(grid.Rows[0]);
                grid.Focus();
                Screen.Pump();
                Assert.True(grid.ContainsFocus);

                Control focused = Focused(wnd);
                Key(focused, 0x100); // WM_KEYDOWN
                Key(focused, 0x101); // WM_KEYUP

                Assert.Single(opened);
                wnd.Close();
            }
        }

        // A key message as the message loop hands it to the focused control.
        static void Key(Control c, int msg)
        {
            Message m = Message.Create(c.Handle, msg, (IntPtr)Keys.Return, IntPtr.Zero);
            if (!c.PreProcessMessage(ref m))
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { m });
        }

        static Control Focused(Control c)
        {
            return c.Focused ? c : c.Controls.Cast<Control>().Select(Focused).FirstOrDefault(f => f != null);
        }
    }
}
