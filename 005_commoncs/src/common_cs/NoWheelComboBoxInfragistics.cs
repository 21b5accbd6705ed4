using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

using Infragistics.Win.UltraWinEditors;

namespace common_cs
{
    /// <summary>
    /// This is a completely normal Infragistics Combobox, but it overwrites the OnMouseWeel-method
    /// </summary>
    public class NoWheelComboBoxInfragistics : UltraComboEditor
    {
        /// <summary>
        /// Same as NoWheelComboBox: the wheel is swallowed so scrolling a form cannot change the
        /// selected item.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            (e as HandledMouseEventArgs).Handled = true;
        }
    }
}
