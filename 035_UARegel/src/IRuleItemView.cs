/*
 * Defines what a rule editing view exposes: editable text and state properties, three change
 * events, and methods through which a caller pushes rule data, options and tooltips into the view
 * and switches its controls on or off.
 */
using System;
using Dralalio.UACommonUD;

namespace UARegel
{
    public interface IRuleItemView
    {
        #region Properties

        string AnkerText
        {
            get;
            set;
        }

        string MusterText
        {
            get;
            set;
        }

        string WKZ
        {
            get;
            set;
        }

        bool LokalAnchorSearchArea
        {
            get;
            set;
        }

        /// <summary>
        /// Which region of the rule the view is working on; NONE (0) means no part is selected.
        /// </summary>
        RulePart ActiveRule
        {
            get;
            set;
        }
        #endregion


        #region Events
        event EventHandler<System.EventArgs> ViewDataChanged;
        event EventHandler<System.EventArgs> LocalSearchAreaStateChanged;
        event EventHandler<System.EventArgs> DesignToolActivationChanged;
        #endregion

        /// <summary>
        /// The View should update based on the Rule Options
        /// </summary>
        void UpdateView(int selOptionIndex, int iFieldType, Mask mask, Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolManager);

        /// <summary>
        /// The View should update all needed properties based on the Rule
        /// </summary>
        void UpdateData(RuleData newRule);
        /// <summary>
        /// Callbacks that let a caller hand the view a newly created anchor search area, anchor
        /// text or pattern text.
        /// </summary>
        void OnAnchorSearchAreaCreated();
        void OnAnchorTextCreated(string sText);
        void OnPatternTextCreated(string sText);
        void SetToolTipText(Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager);
        void UncheckedDesignToolBtns();
        void EnableAll();
        void DisableAll();
    }

    /// <summary>
    /// NONE is zero, so it is this enum's default value.
    /// </summary>
    public enum RulePart
    {
        NONE = 0,
        AnchorSearchArea = 1,
        AnchorArea = 2,
        PatternSearchArea = 3
    }

}
