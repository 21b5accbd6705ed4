// Stand-in for Infragistics.Win.UltraWinForm (UltraFormManager, UltraFormDockArea). The forms keep the native
// window frame, so the custom-frame dock areas take no room (they stay hidden).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
    public enum DockedPosition { Left, Right, Top, Bottom }

    public class UltraFormManager : Component, ISupportInitialize
    {
        public UltraFormManager() { }
        public UltraFormManager(IContainer container) { if (container != null) container.Add(this); }
        public Form Form { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public FormStyleSettings FormStyleSettings { get; } = new FormStyleSettings();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class FormStyleSettings
    {
        public AppearanceBase CaptionAreaAppearance { get; set; }
        public AppearanceBase FormDisplayStyle { get; set; }
        public object Style { get; set; }
    }

    public class UltraFormDockArea : Control
    {
        DockedPosition position;
        public UltraFormDockArea() { Visible = false; }
        public DockedPosition DockedPosition
        {
            get { return position; }
            set { position = value; Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : value == DockedPosition.Top ? DockStyle.Top : DockStyle.Bottom; }
        }
        public UltraFormManager FormManager { get; set; }
        public int InitialResizeAreaExtent { get; set; }
        public bool UseAppStyling { get; set; } = true;
        protected override void SetVisibleCore(bool value) { base.SetVisibleCore(false); }
    }
}
