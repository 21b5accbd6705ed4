// Added for the build: IUAProgressInfo.HWND and CancelBtnEnabled, used by CCapUDDocument (047):
// the window handle of the progress bar is handed to the native analysis process, which moves the
// bar itself, and the cancel button is switched on again afterwards.
namespace common_cs
{
    public partial interface IUAProgressInfo
    {
        /// <summary>Window handle of the upper progress bar; 0 when no bar is shown.</summary>
        int HWND { get; }

        /// <summary>Whether the cancel button of the progress display can be pressed.</summary>
        bool CancelBtnEnabled { get; set; }
    }

    public partial class IdleProgressBar
    {
        // No window, so no handle.
        public int HWND { get { return 0; } }

        public bool CancelBtnEnabled { get; set; } = true;
    }

    public partial class UAProgressInfo
    {
        private bool _bCancelBtnEnabled = true;

        public int HWND
        {
            get
            {
                if (_form == null || _form.IsDisposed || _bars[0] == null)
                    return 0;
                return _bars[0].Handle.ToInt32();
            }
        }

        public bool CancelBtnEnabled
        {
            get { return _bCancelBtnEnabled; }
            set
            {
                _bCancelBtnEnabled = value;
                if (_btnCancel != null && !_btnCancel.IsDisposed)
                    _btnCancel.Enabled = value;
            }
        }
    }
}
