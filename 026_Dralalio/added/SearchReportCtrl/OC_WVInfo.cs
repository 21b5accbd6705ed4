// Own class that the first commit lacks (WiedervorlagenCtrl.cs): the list of follow-up reminders
// that the control's grid is bound to; it refills it with Clear/Add and then rebinds the grid.
using System.Collections.ObjectModel;
using UAManagement.Wiedervorlage;

namespace SearchReportCtrl
{
    public class OC_WVInfo : ObservableCollection<SysWiedervorlageInfoExt>
    {
    }
}
