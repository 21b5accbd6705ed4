using System.ComponentModel;
using Infragistics.Win.UltraWinForm;

namespace common_cs
{
    /// <summary>
    /// Form manager of the product's windows: the form frame of the control suite, which the
    /// designers switch off per window (Enabled/Visible = false keep the plain Windows frame).
    /// </summary>
    public class UAFormManager : UltraFormManager
    {
        public UAFormManager()
        {
        }

        public UAFormManager(IContainer container) : base(container)
        {
        }

        /// <summary>False: the manager leaves the form as it is.</summary>
        [DefaultValue(true)]
        public bool Enabled { get; set; } = true;

        /// <summary>False: the managed frame is not shown.</summary>
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;
    }
}
