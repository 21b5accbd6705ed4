/*
 * Builds a WinForms panel of buttons, one per recently used Mandant, and raises an event when one
 * is clicked. The designer-created template button gives the position and size for the generated
 * buttons and is then removed. InitButtons stacks the new buttons vertically and gives each a
 * tooltip with its last-use date. Each button keeps a clone of its entry, and ultraButton1_Click
 * passes a further clone to ReviveMandant subscribers.
 */
namespace Dralalio.Bririvan.UDDataUICtrl
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  
  using Infragistics.Win;
  using Infragistics.Win.Misc;
  using Infragistics.Win.UltraWinToolTip;

  using Dralalio.Context;

  /// <summary>
  /// Panel with a bold header label and one generated button per entry passed to InitButtons.
  /// </summary>
  public class UDUserLastMandantsCtrl : UserControl
  {
    private Infragistics.Win.Misc.UltraButton _ubtnDefaultButton;
    private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    public UDUserLastMandantsCtrl()
    {
      this.InitializeComponent();
      this.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      this.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
    }

    /// <summary>
    /// Raised with a cloned copy of the clicked button's entry.
    /// </summary>
    public event EventHandler<LastMandanDataEventArgs> ReviveMandant;

    /// <summary>
    /// Reads the template button's location and size before removing it, so they stay usable after
    /// it leaves Controls.
    /// </summary>
    public void InitButtons(List<CUserLastMandantData> lUserLastUsedMandants)
    {
      // Merken Default-Button "Position & Größe"
      Point DefaultButtonPos = new Point(this._ubtnDefaultButton.Location.X, this._ubtnDefaultButton.Location.Y);
      Size DefaultButtonSize = new Size(this._ubtnDefaultButton.Size.Width, this._ubtnDefaultButton.Size.Height);
      // Merken Appearance-Parameter des Default-Buttons
      Infragistics.Win.Appearance buttonAppearance = (Infragistics.Win.Appearance)this._ubtnDefaultButton.Appearance;
      Infragistics.Win.Appearance buttonHotTrackAppearance = (Infragistics.Win.Appearance)this._ubtnDefaultButton.HotTrackAppearance;
      UIElementButtonStyle buttonStile = this._ubtnDefaultButton.ButtonStyle;
      // Default-Button löschen
      Controls.RemoveByKey("_ubtnDefaultButton");

      this.Update();

      // An empty list hides the header and returns with no buttons, because the template button
      // has already been removed.
      if (lUserLastUsedMandants.Count == 0)
      {
        this.ultraLabel1.Visible = false;
        return;
      }
      int i = 0, space = 14;
      // Suspending layout means the whole stack is laid out once, at ResumeLayout, rather than
      // once per added button.
      this.SuspendLayout();
      foreach (CUserLastMandantData userMandData in lUserLastUsedMandants)
      {
        // Each button sits one button height plus 14 pixels below the last; with the designer's Y
        // of 39 and height of 38, tops are 39, 91, 143 and so on.
        int newButtonTop = DefaultButtonPos.Y + (DefaultButtonSize.Height + space) * i;
        LastUserMandUltraButton ubtnNew = new LastUserMandUltraButton();
        ubtnNew.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));

        // The X of 19 matches the template's designer location.
        ubtnNew.Location = new Point(19, newButtonTop);
        ubtnNew.Name = String.Format("lastMandButton_{0}", i.ToString());
        ubtnNew.Size = new Size(DefaultButtonSize.Width, DefaultButtonSize.Height);
        ubtnNew.TabIndex = i;
        string strText = String.Format("{0} - [{1}]" , userMandData.Mandant.ToString(), userMandData.MandBeschr);
        ubtnNew.Text = strText;
        ubtnNew.Click += new System.EventHandler(this.ultraButton1_Click);
        // The button stores the result of Clone rather than the caller's list entry; an `as` cast
        // gives null if Clone returns another type.
        ubtnNew.UserLastMandData = userMandData.Clone() as CUserLastMandantData;

        // The tooltip date is formatted with a culture created from the current culture's name.
        System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
        string toolTipText = String.Format("Zuletzt geöffnet am {0}", userMandData.LastUseDate.ToString(ci));
        UltraToolTipInfo infoTool = new UltraToolTipInfo(toolTipText, Infragistics.Win.ToolTipImage.Default, strText, Infragistics.Win.DefaultableBoolean.Default);
        this.ultraToolTipManager1.SetUltraToolTip(ubtnNew, infoTool);

        this.Controls.Add(ubtnNew);

        ++i;
      }
      this.ResumeLayout();
    }
    /// <summary>
    /// Shared by the template and the generated buttons. Only LastUserMandUltraButton senders raise
    /// the event, and only when there are subscribers.
    /// </summary>
    private void ultraButton1_Click(object sender, EventArgs e)
    {
      if (sender is LastUserMandUltraButton && this.ReviveMandant != null)
      {
        LastUserMandUltraButton lastUserMandUltraButton = sender as LastUserMandUltraButton;
        this.ReviveMandant.Invoke(this, new LastMandanDataEventArgs(lastUserMandUltraButton.UserLastMandData.Clone() as CUserLastMandantData));
      }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance defaultAppearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Zuletzt geöffnet am", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this._ubtnDefaultButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // _ubtnDefaultButton
            // 
            this._ubtnDefaultButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            defaultAppearance1.BorderColor3DBase = System.Drawing.Color.Red;
            defaultAppearance1.TextHAlignAsString = "Left";
            this._ubtnDefaultButton.Appearance = defaultAppearance1;
            this._ubtnDefaultButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this._ubtnDefaultButton.Location = new System.Drawing.Point(19, 39);
            this._ubtnDefaultButton.Name = "_ubtnDefaultButton";
            this._ubtnDefaultButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ubtnDefaultButton.Size = new System.Drawing.Size(200, 38);
            this._ubtnDefaultButton.TabIndex = 0;
            this._ubtnDefaultButton.Text = "DefaultButton";
            ultraToolTipInfo1.ToolTipText = "Zuletzt geöffnet am";
            this.ultraToolTipManager1.SetUltraToolTip(this._ubtnDefaultButton, ultraToolTipInfo1);
            this._ubtnDefaultButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this._ubtnDefaultButton.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            appearance2.TextHAlignAsString = "Center";
            this.ultraLabel1.Appearance = appearance2;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(20, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(201, 18);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Zuletzt bearbeitete Mandanten";
            // 
            // UDUserLastMandantsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this._ubtnDefaultButton);
            this.Name = "UDUserLastMandantsCtrl";
            this.Size = new System.Drawing.Size(237, 339);
            this.ResumeLayout(false);

    }
    #endregion
  }

  /// <summary>
  /// Plain WinForms Button that carries the entry the click handler sends out.
  /// </summary>
  public class LastUserMandUltraButton : Button
  {
    private CUserLastMandantData _UserLastMandData = null;
    public CUserLastMandantData UserLastMandData 
    {
      get { return _UserLastMandData; } 
      set { _UserLastMandData = value; }
    }
    protected override void OnGotFocus(EventArgs e)
    {
      Infragistics.Win.Appearance appGoldenColor = new Infragistics.Win.Appearance();
      appGoldenColor.BackColor = Color.Gold;
      appGoldenColor.TextHAlignAsString = "Left";

      base.OnGotFocus(e);
    }
    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
    }
  }
}
