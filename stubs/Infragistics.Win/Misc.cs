// Stand-in for Infragistics.Win.Misc: UltraLabel, UltraButton, UltraPanel, UltraGroupBox, UltraPopupControlContainer,
// UltraGridBagLayoutManager, UltraDesktopAlert - thin classes over Label, Button, Panel, GroupBox, ToolStripDropDown, Form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxCaptionAlignment { Default, Near, Center, Far }
    public enum GroupBoxViewStyle { Default, Rectangular, XP, Office2007, VisualStudio2005, Office2000 }
    public enum GroupBoxHeaderPosition { Default, TopInsideBorder, TopOnBorder, TopOutsideBorder, BottomOnBorder, LeftOnBorder, RightOnBorder }
    public enum AnimationStyle { Default, None, Fade, Scroll }

    internal static class Look
    {
        public static AppearanceBase Get(ref AppearanceBase field) { return field ?? (field = new Appearance()); }
    }

    public class UltraLabel : Label, ISupportInitialize
    {
        AppearanceBase appearance, hotTrackAppearance;
        public UltraLabel() { }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public AppearanceBase HotTrackAppearance { get { return Look.Get(ref hotTrackAppearance); } set { hotTrackAppearance = value; } }
        public bool WrapText { get; set; } = true;
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public UIElementBorderStyle BorderStyleOuter { get; set; }
        public new UIElementBorderStyle BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; } set { base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; } }
        public Size ImageSize { get; set; }
        protected override void OnCreateControl() { base.OnCreateControl(); if (appearance != null) appearance.ApplyTo(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraButton : Button, ISupportInitialize
    {
        AppearanceBase appearance, hotTrackAppearance, pressedAppearance;
        public UltraButton() { }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public AppearanceBase HotTrackAppearance { get { return Look.Get(ref hotTrackAppearance); } set { hotTrackAppearance = value; } }
        public AppearanceBase PressedAppearance { get { return Look.Get(ref pressedAppearance); } set { pressedAppearance = value; } }
        public bool AcceptsFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        public AlphaBlendMode AlphaBlendMode { get; set; }
        UIElementButtonStyle buttonStyle;
        public UIElementButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set { buttonStyle = value; FlatStyle = value == UIElementButtonStyle.Flat || value == UIElementButtonStyle.FlatBorderless || value == UIElementButtonStyle.Borderless ? FlatStyle.Flat : value == UIElementButtonStyle.PopUp ? FlatStyle.Popup : FlatStyle.Standard; if (value == UIElementButtonStyle.FlatBorderless || value == UIElementButtonStyle.Borderless) FlatAppearance.BorderSize = 0; }
        }
        public Size ImageSize { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool ShowFocusRect { get; set; } = true;
        public bool ShowOutline { get; set; } = true;
        public bool WrapText { get; set; } = true;
        public TextRenderingMode TextRenderingMode { get; set; }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); Invalidate(); }
        protected override void OnCreateControl() { base.OnCreateControl(); if (appearance != null) appearance.ApplyTo(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Panel whose children live in ClientArea (an inner panel filling it).</summary>
    public class UltraPanel : Panel, ISupportInitialize
    {
        public class ClientAreaPanel : Panel { }
        readonly ClientAreaPanel clientArea = new ClientAreaPanel { Dock = DockStyle.Fill };
        AppearanceBase appearance;
        public UltraPanel()
        {
            Controls.Add(clientArea);
            clientArea.Paint += (s, e) => { var h = PaintClient; if (h != null) h(this, e); };
        }
        public Panel ClientArea { get { return clientArea; } }
        public event PaintEventHandler PaintClient;
        public override bool AutoScroll { get { return clientArea.AutoScroll; } set { clientArea.AutoScroll = value; } }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        AppearanceBase appearance, contentAreaAppearance, headerAppearance;
        public UltraGroupBox() { }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public AppearanceBase ContentAreaAppearance { get { return Look.Get(ref contentAreaAppearance); } set { contentAreaAppearance = value; } }
        public AppearanceBase HeaderAppearance { get { return Look.Get(ref headerAppearance); } set { headerAppearance = value; } }
        public GroupBoxCaptionAlignment CaptionAlignment { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public GroupBoxHeaderPosition HeaderPosition { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Shows PopupControl in a drop-down below/at a point (over ToolStripDropDown).</summary>
    public class UltraPopupControlContainer : Component
    {
        ToolStripDropDown dropDown;
        public UltraPopupControlContainer() { }
        public UltraPopupControlContainer(IContainer container) { if (container != null) container.Add(this); }
        public Control PopupControl { get; set; }
        public event CancelEventHandler Opening;
        public event EventHandler Closed;
        public bool IsDisplayed { get { return dropDown != null && dropDown.Visible; } }
        public void Show() { Show(Cursor.Position); }
        public void Show(Control owner) { if (owner != null) Show(owner.PointToScreen(new Point(0, owner.Height))); }
        public void Show(Point screenLocation)
        {
            if (PopupControl == null) return;
            var e = new CancelEventArgs(); var h = Opening; if (h != null) h(this, e); if (e.Cancel) return;
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                dropDown.Items.Add(new ToolStripControlHost(PopupControl) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = PopupControl.Size });
                dropDown.Closed += (s, a) => { var c = Closed; if (c != null) c(this, EventArgs.Empty); };
            }
            dropDown.Show(screenLocation);
        }
        public void Close() { if (dropDown != null) dropDown.Close(); }
    }

    /// <summary>Stand-in: controls keep the positions the designer gave them; no grid-bag layout is computed.</summary>
    public class UltraGridBagLayoutManager : Component, ISupportInitialize
    {
        public UltraGridBagLayoutManager() { }
        public UltraGridBagLayoutManager(IContainer container) { if (container != null) container.Add(this); }
        public Control ContainerControl { get; set; }
        public bool ExpandToFitHeight { get; set; }
        public bool ExpandToFitWidth { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraDesktopAlertShowWindowInfo
    {
        public UltraDesktopAlertShowWindowInfo() { }
        public UltraDesktopAlertShowWindowInfo(string caption, string text) { Caption = caption; Text = text; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public string FooterText { get; set; }
        public Image Image { get; set; }
        public object Data { get; set; }
        public string Key { get; set; }
    }

    /// <summary>Shows a small notification window at the bottom right of the screen that closes itself after AutoCloseDelay.</summary>
    public class UltraDesktopAlert : Component
    {
        AppearanceBase appearance, captionAppearance, captionHotTrackAppearance;
        public UltraDesktopAlert() { }
        public UltraDesktopAlert(IContainer container) { if (container != null) container.Add(this); }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; } }
        public AppearanceBase CaptionAppearance { get { return Look.Get(ref captionAppearance); } set { captionAppearance = value; } }
        public AppearanceBase CaptionHotTrackAppearance { get { return Look.Get(ref captionHotTrackAppearance); } set { captionHotTrackAppearance = value; } }
        public AnimationStyle AnimationStyleShow { get; set; }
        public AnimationStyle AnimationStyleAutoClose { get; set; }
        public AnimationStyle AnimationStyle { get { return AnimationStyleShow; } set { AnimationStyleShow = AnimationStyleAutoClose = value; } }
        public Size ImageSize { get; set; }
        public DefaultableBoolean TreatCaptionAsLink { get; set; }
        public DefaultableBoolean TreatTextAsLink { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public int AutoCloseDelay { get; set; } = 7000;
        public bool AutoClose { get; set; } = true;

        static string Plain(string formatted)
        {
            if (formatted == null) return "";
            string s = formatted.Replace("_x003B_", ";").Replace("_x0023_", "#").Replace("_x0020_", " ");
            s = Regex.Replace(s, "<br ?/?>", "\n", RegexOptions.IgnoreCase);
            return System.Net.WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]+>", "")).Trim();
        }

        public Form Show(UltraDesktopAlertShowWindowInfo info)
        {
            var f = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(320, 130), Text = Plain(info.Caption) };
            var pic = new PictureBox { Image = info.Image ?? Appearance.GetImage(), SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Left, Width = ImageSize.Width > 0 ? ImageSize.Width + 8 : 48 };
            var lbl = new Label { Text = Plain(info.Text), Dock = DockStyle.Fill, Padding = new Padding(6) };
            f.Controls.Add(lbl); f.Controls.Add(pic);
            var wa = Screen.PrimaryScreen.WorkingArea;
            f.Location = new Point(wa.Right - f.Width - 8, wa.Bottom - f.Height - 8);
            if (AutoClose)
            {
                var t = new Timer { Interval = Math.Max(1000, AutoCloseDelay) };
                t.Tick += (s, e) => { t.Stop(); t.Dispose(); f.Close(); };
                t.Start();
            }
            f.Show();
            return f;
        }
        public Form Show(string caption, string text) { return Show(new UltraDesktopAlertShowWindowInfo(caption, text)); }
    }
}
