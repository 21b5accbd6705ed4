/*
 * Defines a manager contract that signals design tool activation and deactivation through events,
 * exposes state flags and saves data.
 */
using System;

namespace UARegel.RuleManager
{
    public interface ISDKRuleManager
    {
        event System.EventHandler DesignToolActivated;
        event EventHandler<EventArgs> DesignToolDeactivated;
        void UncheckedDesignToolBtns();
        bool ActiveDesignTool { get; set; }
        bool DrawRuleOnImage { get; set; }
        bool Active { get; set; }
        void SaveData(bool bAsk, bool bRollbackIfUnvalid, bool bRefreshListView);
    }
}
