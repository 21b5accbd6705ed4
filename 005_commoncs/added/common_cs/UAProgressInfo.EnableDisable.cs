// Added for the build: IUAProgressInfo.AddEnableDisableCtrl, as the capture instances (031) and the
// document viewer (007 DocViewerBase) call it for their viewer, document manager and data controls:
// a registered control is disabled while a progress bar runs, so the user cannot work in it during
// the operation, and enabled again when the bars have stopped.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace common_cs
{
    public partial interface IUAProgressInfo
    {
        void AddEnableDisableCtrl(Control ctrl);
    }

    public partial class IdleProgressBar
    {
        // No progress window, so nothing is locked while it runs.
        public void AddEnableDisableCtrl(Control ctrl)
        {
        }
    }

    public partial class UAProgressInfo
    {
        private readonly List<Control> _lockCtrls = new List<Control>();
        private readonly List<Control> _lockedCtrls = new List<Control>();

        public void AddEnableDisableCtrl(Control ctrl)
        {
            if (ctrl == null || _lockCtrls.Contains(ctrl))
                return;
            if (_lockCtrls.Count == 0)
                Application.Idle += SyncEnableDisableCtrls;
            _lockCtrls.Add(ctrl);
        }

        // The bars keep the UI thread's messages going (DoEvents), so the controls follow the bars
        // whenever the thread is idle. Only controls that were enabled are disabled and enabled again.
        private void SyncEnableDisableCtrls(object sender, EventArgs e)
        {
            bool bRunning = _running[0] || _running[1];
            _lockCtrls.RemoveAll(c => c.IsDisposed);
            if (bRunning && _lockedCtrls.Count == 0)
            {
                foreach (Control c in _lockCtrls)
                {
                    if (c.Enabled)
                    {
                        c.Enabled = false;
                        _lockedCtrls.Add(c);
                    }
                }
            }
            else if (!bRunning && _lockedCtrls.Count > 0)
            {
                foreach (Control c in _lockedCtrls)
                    if (!c.IsDisposed)
                        c.Enabled = true;
                _lockedCtrls.Clear();
            }
        }
    }
}
