// Missing own type: an ErrorProvider that marks a control with the warning icon instead
// of the error icon (used by ctrlGMI_WFCompany for connection problems that do not block input).
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.Controls
{
    public class WarningProvider : ErrorProvider
    {
        public WarningProvider()
        {
            Icon = SystemIcons.Warning;
        }

        /// <summary>Removes every warning this provider shows.</summary>
        public void ResetError()
        {
            Clear();
        }
    }
}
