#region Using
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTabControl;
#region
#endregion
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.Controls;
#endregion

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Settings for an input screen. Text and number fields start empty or zero, so reading an
    /// unset value never gives null.
    /// </summary>
    internal class MaskHelpClass
    {
        /// <summary>
        /// This field has no initializer and stays null until a caller assigns it, so check it
        /// before use.
        /// </summary>
        public Dralalio.Context.FIBU fibu;
        public string Name = "";
        public long Kreditor = 0;
        public int BetriebsNr = 0;
        public Mask_Art art = Mask_Art.Default;
    }

    /// <summary>
    /// Carries a container action. The public setter lets the action be replaced after the event
    /// argument is built.
    /// </summary>
    public class ContainerChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the ContainerChangedEventArgs class</summary>
        /// <param name="action">Eine Referenz auf das Container Action Events.</param>
        public ContainerChangedEventArgs(Common.CONTAINER_ACTION action) => this._Action = action;

        /// <summary>Gets or sets the Container Action.</summary>
        public Common.CONTAINER_ACTION Action
        {
            get => this._Action;
            set => this._Action = value;
        }

        private Common.CONTAINER_ACTION _Action;
    }
}
