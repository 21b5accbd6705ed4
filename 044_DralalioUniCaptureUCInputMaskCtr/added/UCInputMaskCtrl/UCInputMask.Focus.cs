// Added for the build: UCInputMask.SetFocusByTag, the static helper the UD entry masks (046,
// UDErfassungBasicMain.SetFocusByTag) call to put the focus on the field whose Tag is the given
// field name; its declaring part is not in the snapshot.
using System.Windows.Forms;

namespace Dralalio.UniCapture.UCInputMaskCtrl
{
    public partial class UCInputMask
    {
        /// <summary>
        /// Focuses the first control among controls (searched depth first) whose Tag is tag; true
        /// when one was found and took the focus.
        /// </summary>
        public static bool SetFocusByTag(string tag, Control.ControlCollection controls)
        {
            foreach (Control ctrl in controls)
            {
                if (ctrl.Tag != null && ctrl.Tag.ToString() == tag && ctrl.CanFocus)
                {
                    ctrl.Focus();
                    return true;
                }
                if (ctrl.HasChildren && SetFocusByTag(tag, ctrl.Controls))
                    return true;
            }
            return false;
        }
    }
}
