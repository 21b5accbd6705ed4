// Added for the build: the amount editor of the booking masks (CCalcEditor) and the event it raises
// when '%' is typed, whose declarations are not in the snapshot. The editor is the number field of
// the calculator stand-in; typing '%' does not enter the sign but hands the number typed so far to
// the mask, which works out the percentage of the document amount (UDErfassungBasicSplit).
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors.UltraWinCalc;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public class KeyPercentPressEventArgs : EventArgs
    {
        public KeyPercentPressEventArgs(string predecessorText)
        {
            PredecessorText = predecessorText;
        }

        /// <summary>The text of the editor before '%' was typed.</summary>
        public string PredecessorText { get; private set; }
    }

    public class CCalcEditor : UltraCalculatorDropDown
    {
        public event EventHandler<KeyPercentPressEventArgs> KeyPercentPress;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '%' && KeyPercentPress != null && !ReadOnly)
            {
                e.Handled = true;
                KeyPercentPress(this, new KeyPercentPressEventArgs(Text));
                return;
            }
            base.OnKeyPress(e);
        }
    }
}
