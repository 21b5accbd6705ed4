/*
 * Workflow switches as public bool fields, all false by default except ScrollHistoryToEnd, which
 * starts true.
 */
using UAManagement;

namespace UAWebCommon.Models;

public class WebWorkflowSettingsData : IManageInfo
{
    public bool WF_RejectWithNotice;

    public bool WF_SubmitWithNotice;

    public bool WF_RedirectOnlyGroups;

    public bool ScrollHistoryToEnd = true;

    public bool WF_AutoSplit;

    public CManageError Error { get; set; }
}
