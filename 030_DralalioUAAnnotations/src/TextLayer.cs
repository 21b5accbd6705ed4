/*
 * Renders a layer's text as a filled vector path and lets the user edit it in place. Apply lays
 * out the embedded TextBox's text as a GraphicsPath inside the layer's origin bounds, Transform
 * copies that path into screen coordinates, and Draw fills it with the text brush; any text or
 * font change therefore needs Apply followed by a repaint. Double-clicking in design mode overlays
 * the TextBox on the layer's screen bounds, or a date control for GUIDs with the
 * UA_STAMP_EINGEGANGEN_ prefix. Escape, lost focus, a date pick, a mouse down, deselection, hiding
 * or leaving design mode all end editing through DisableTextMode, which removes the control and
 * rebuilds the path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
  public class TextLayer : AutorLayer
  {
    #region Properties
    #region Text
    private Font _TextFont;
    public Font TextFont
    {
      get { return _TextFont; }
      set { _TextFont = value; }
    }

    /// <summary>
    /// True while an edit control is shown, in date mode as well as in text mode.
    /// </summary>
    private bool _TextEditMode;
    private SolidBrush _BrushTextLayer;
    public SolidBrush BrushTextLayer
    {
      get { return _BrushTextLayer; }
      set { _BrushTextLayer = value; }
    }

    private HorizontalAlignment _HorizontalEditTextAlign;
    public HorizontalAlignment HorizontalEditTextAlign
    {
      get { return _HorizontalEditTextAlign; }
      set { _HorizontalEditTextAlign = value; }
    }

    private StringAlignment _VerticalViewTextAlign;
    public StringAlignment VerticalViewTextAlign
    {
      get { return _VerticalViewTextAlign; }
      set { _VerticalViewTextAlign = value; }
    }

    private StringAlignment _HorizontalViewTextAlign;
    public StringAlignment HorizontalViewTextAlign
    {
      get { return _HorizontalViewTextAlign; }
      set { _HorizontalViewTextAlign = value; }
    }


    protected bool _VisibleText = true;
    public bool VisibleText
    {
      get { return _VisibleText; }
      set { _VisibleText = value; }
    }

    protected override void SetVisible(bool value)
    {
      base.SetVisible (value);
      if ( !value ) this.DisableTextMode();
    }

    protected override void SetAlpha(int value)
    {
      // Keeps the brush's RGB and replaces only its alpha.
      this.BrushTextLayer.Color = Color.FromArgb(value, this.BrushTextLayer.Color);
    }
    
    #endregion

    #region Control
    private ToolStripMenuItem _FontItem = new ToolStripMenuItem("Schriftart...");
    private TextBox _TextCtrl;
    public TextBox TextControl
    {
      get 
      {
        if (_TextCtrl == null)
        {
          _TextCtrl = new TextBox();
        }
        return _TextCtrl;
      }
      set { _TextCtrl = value; }
    }
    #endregion

    #region Calender
    public DateTimeEditCtrl _CalenderCtrl;
    public DateTimeEditCtrl CalenderCtrl
    {
      get 
      {
        if (_CalenderCtrl == null)
        {
          // Handlers are wired only when the control is created here; a control assigned through
          // the setter gets none.
          _CalenderCtrl = new DateTimeEditCtrl();
          _CalenderCtrl.DateSelected += _CalenderCtrl_DateSelected;
          _CalenderCtrl.KeyPress += TextControl_KeyPress;
        }
        return _CalenderCtrl;
      }
      set { _CalenderCtrl = value; }
    }
  
    void _CalenderCtrl_DateSelected(object sender, EventArgs e)
    {
      DisableTextMode();
    }


    private bool _DateEditMode;
    public bool DateEditMode
    {
      get { return _DateEditMode; }
      set {
        // The & binds tighter than &&, so a null GUID makes the left side false and StartsWith is
        // never reached. Turning date mode on for a prefixed GUID preloads the calendar with the
        // date taken from the GUID, shown in local time.
        if ( LayerGUID != null & value && LayerGUID.StartsWith("UA_STAMP_EINGEGANGEN_") )
        {
          var dt = UAAnnoManagement.GetDateFromEingangsstempel(this.LayerGUID);
          if ( dt.HasValue )
          {
            CalenderCtrl.SetDate(dt.Value.ToLocalTime());
          }
        }

        _DateEditMode = value; }
    }
    
    #endregion
    #endregion

    #region Grafic
    private GraphicsPath _pathTextScreen = new GraphicsPath();
    private GraphicsPath _pathTextOrigin = new GraphicsPath();
    #endregion
    
		public TextLayer(LayerManager manager, Rectangle rect, string text) : base(manager, rect)
		{
      Initialize(text);
		}

		public TextLayer(string text) : base()
		{
      Initialize(text);
		}

    private void Initialize(string text)
    {
      _TextFont = new Font("Arial",30,FontStyle.Regular,GraphicsUnit.Point,0);
      this.TextControl.Text = text;
      this.TextControl.Multiline = true;
      this.TextControl.Font = _TextFont;
      this.TextControl.BackColor = Color.Yellow;
      this.TextControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.TextControl.LostFocus += new EventHandler(TextControl_LostFocus);
      this.TextControl.KeyPress += TextControl_KeyPress;

      _BrushTextLayer = new SolidBrush(Color.Black);

      _HorizontalViewTextAlign = StringAlignment.Near;
      _VerticalViewTextAlign = StringAlignment.Near;
      _HorizontalEditTextAlign = HorizontalAlignment.Left;

      _FontItem.Click +=new System.EventHandler(_FontItem_Click);

      // Building and transforming the paths here gives Draw a text path before any later Apply.
      Apply();
      Transform();   
    }

    void TextControl_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Character 27 is Escape, which ends editing; the date control shares this handler.
      if ( e.KeyChar == (char)27 )
        DisableTextMode();
    }

		private void _FontItem_Click(object sender, System.EventArgs e)
		{
			FontDialog oFD = new FontDialog();
			oFD.ShowColor = true;
			oFD.Color = BrushTextLayer.Color;
			oFD.Font = _TextFont;

			if (oFD.ShowDialog() == DialogResult.OK)
			{
				_BrushTextLayer.Color = oFD.Color;
        _TextFont = oFD.Font;
				// Apply is needed because the font changes the glyph geometry of the path.
				Apply();
        Invalidate();
			}
		}

    /// <summary>
    /// Style-Menue für den Layer aufbauen
    /// </summary>
    public override void GetMenue(ref ToolStripMenuItem item)
    {
      base.GetMenue (ref item);
      // The font item is offered only while the text is visible.
      if (VisibleText)
      {
        item.DropDownItems.Add(_FontItem);
      }
    }

    #region Helper
    public override void SetDesignMode(bool value)
    {
      base.SetDesignMode (value);
      if ( !value ) this.DisableTextMode();
    }

    protected override void SetSelect(bool value)
    {
      base.SetSelect (value);
      if ( !value ) this.DisableTextMode();
    }

    public override void _Control_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // Ignored outside design mode or while hidden; design mode is checked again after the base
      // handler runs.
      if (DesignMode == false || Visible == false) return;
      base._Control_MouseDoubleClick (sender, e);
      if (DesignMode == false) return;
      // Editing starts only when the double click lands inside the layer.
      if (Contains(e.Location))
      {
        EnableTextMode();
      }
    }

    public void EnableTextMode()
    {
      // Prefixed GUIDs always edit through the date control.
      if ( this.LayerGUID != null && this.LayerGUID.StartsWith("UA_STAMP_EINGEGANGEN_") )
      {
        this.DateEditMode = true;
      }
      // Positions and sizes the control before it is added, so it appears over the layer straight
      // away.
      FitTextControl();
      if ( DateEditMode )
      {
        Manager.AddControl(this.CalenderCtrl);
        this.CalenderCtrl.Focus();
      }
      else
      {
        this.Manager.AddControl(this.TextControl);
        this.TextControl.Focus();
        // Selecting all lets typing replace the whole text.
        this.TextControl.SelectAll();
      }
      this._TextEditMode = true;
      this.Invalidate();
    }

    public override void ctrl_MouseDown(object sender, MouseEventArgs e)
    {
      if (_DesignMode == false || Visible == false) return;
      base.ctrl_MouseDown (sender, e);
      // Any mouse down the layer handles ends editing after the base handling.
      this.DisableTextMode();
    }


    void TextControl_LostFocus(object sender, EventArgs e)
    {
      this.DisableTextMode();
    }

    protected void DisableTextMode()
    {
      // Does nothing when neither edit mode is active, so its many callers can invoke it at any
      // time.
      if (this._TextEditMode == false && this._DateEditMode == false)
        return;

      if (this._DateEditMode)
      {
        this.Manager.RemoveControl(this.CalenderCtrl);
        var dt = this.CalenderCtrl.GetDate();

        // The chosen date, converted to UTC, regenerates both the GUID and the displayed text, so
        // the stamp stays consistent with the date.
        this.LayerGUID = UAAnnoManagement.CreateEingangsstempelUID(dt.ToUniversalTime());
        this.TextControl.Text = UAAnnoManagement.CreateEingangsstempelText(dt.ToUniversalTime());
      }
      else
      {
        this.Manager.RemoveControl(this.TextControl);
      }

      this._TextEditMode = false;
      this._DateEditMode = false;
      // Rebuilds the text path from the edited text before repainting.
      Apply();
      Invalidate();
    }
    #endregion

    public override void Draw(Graphics g)
    {
      base.Draw (g);
      if (this.VisibleText)
      {
        g.FillPath(this.BrushTextLayer, this._pathTextScreen);
      }
    }

    public override void Apply()
    {
      base.Apply();
      this._pathTextOrigin.Reset();
      // Winding fill keeps overlapping glyph contours filled solid.
      this._pathTextOrigin.FillMode = FillMode.Winding;
      var format = new StringFormat(StringFormatFlags.NoClip);
      format.Alignment = this._HorizontalViewTextAlign;
      format.LineAlignment = this._VerticalViewTextAlign;
      // The em size is the font's point size times 1.5, so 30 point gives 45 units; NoClip lets
      // text run past the layer bounds.
      this._pathTextOrigin.AddString(this.TextControl.Text, _TextFont.FontFamily, (int)_TextFont.Style, _TextFont.SizeInPoints * 1.5f, PathLayerOrigin.GetBounds(), format);
    }

    public override void Transform()
    {
      base.Transform();
      // Cloned, so the screen transform never alters the origin path.
      this._pathTextScreen = (GraphicsPath)this._pathTextOrigin.Clone();
      _Redraw = true;
      Transform(ref this._pathTextScreen);

      // While editing, each transform refits the overlay control to the new screen bounds.
      if (this._TextEditMode)
      {
        FitTextControl();
        this.TextControl.Invalidate();
      }
    }
    private void FitTextControl()
    {
      if (this._DateEditMode)
      {
        var sz = this.PathLayerScreen.GetBounds();
        // Inset by 2 pixels on each side: bounds (100,50,200,80) give location (102,52) and size
        // 196 by 76.
        var newAnnoformSize = new Size((int)sz.Width - 4, (int)sz.Height - 4);
        this.CalenderCtrl.ResizeControl(new Point((int)(sz.X + 2), (int)sz.Y + 2), newAnnoformSize);
      }
      else
      {
        // The edit font follows the layer scale: 30 point at Scale 1 becomes 33.
        this.TextControl.Font = new Font(this._TextFont.FontFamily, this._TextFont.SizeInPoints * 1.1f * Scale, this._TextFont.Style);
        this.TextControl.ForeColor = this._BrushTextLayer.Color;

        this.SetTextControlBGColor(this.BackgroundColor);

        var sz = this.PathLayerScreen.GetBounds();


        // Same 2-pixel inset as the date control.
        this.TextControl.Location = new Point((int)(sz.X + 2), (int)sz.Y + 2);
        this.TextControl.Size = new Size((int)sz.Width - 4, (int)sz.Height - 4);
        this.TextControl.TextAlign = this._HorizontalEditTextAlign;
      }

    }

    private void SetTextControlBGColor(Color color)
    {
      // A transparent background (alpha 0) leaves the TextBox colour as it is, which starts as
      // yellow.
      if ( color.A > 0 )
        this.TextControl.BackColor = color;
    }
  }
}
