// Own class that the first commit lacks: the base of the views that edit one rule
// (StdRuleItemViewer, UmsatzSplitView). The rule manager shows them in a panel and disposes them
// as controls; what a view does is declared by IRuleItemView, so the base is a plain user control.
using System.Windows.Forms;

namespace UARegel
{
    public class RuleItemView : UserControl
    {
    }
}
