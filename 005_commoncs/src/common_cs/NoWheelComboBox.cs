using System.Windows.Forms;

namespace common_cs
{
    /// <summary>
    /// This is a completely normal Combobox, but it overwrites the OnMouseWeel-method
    /// </summary>
    public class NoWheelComboBox : ComboBox
    {
        /// <summary>
        /// Marking the event handled without calling the base means the wheel never changes the
        /// selection.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            (e as HandledMouseEventArgs).Handled = true;
        }
    }
}
