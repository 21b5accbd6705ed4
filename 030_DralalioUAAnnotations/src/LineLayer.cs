/*
 * Draws an annotation layer as one diagonal line across the layer's screen bounds, inset by a
 * fixed padding. The line runs top-left to bottom-right or top-right to bottom-left, depending on
 * TopDownDirection. That flag flips whenever the base reports an axis collision, so the diagonal
 * follows the drag when a corner is pulled across the opposite edge. The colour is picked in a
 * colour dialog opened from the layer's style menu item, and the width defaults to 1.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
	public class LineLayer : AutorLayer
	{
		#region Properties
		private Color _LineColor;
		public Color LineColor
		{
			get { return _LineColor; }
			set { _LineColor = value; }
		}
		
		/// <summary>
		/// Inset in pixels at both ends of the line; MinSize is twice this, so 4.
		/// </summary>
		private int _Padding =2;
		
		private bool _bTopDownDirection = true;
		public bool TopDownDirection
		{
			get { return _bTopDownDirection; }
      set { this._bTopDownDirection = value; }
		}
		private float _LineWidth;
		public float LineWidth
		{
			get { return _LineWidth; }
			set { _LineWidth = value; }
		}
    protected bool _VisibleLine = true;
    public bool VisibleLine
    {
      get { return _VisibleLine; }
      set { _VisibleLine = value; }
    }
    #endregion

		#region Control
		private ToolStripMenuItem _LineColorItem = new ToolStripMenuItem("Linienfarbe...");
		#endregion

		/// <summary>
		/// Only this constructor clears _VisibleLayer and turns on CrossDraggingSupport; the bounds
		/// constructor leaves both as the base sets them.
		/// </summary>
		public LineLayer() : base()
		{
			_VisibleBackground = false;
			_VisibleShadow = false;
      _VisibleLayer = false;
			_LineColor = Color.Black;

			_LineColorItem.Click +=new System.EventHandler(_LineColorItem_Click);
			_LineWidth = 1;

			CrossDraggingSupport = true;
		}

		public LineLayer(LayerManager manager, Rectangle bounds) : base(manager, bounds)
		{
			_VisibleBackground = false;
			_VisibleShadow =false;
			_LineColor = Color.Black;

			_LineColorItem.Click +=new System.EventHandler(_LineColorItem_Click);
			_LineWidth = 1;
		}
		
		
		/// <summary>
		/// The dialog starts at the current colour; the colour changes and the layer repaints only
		/// when the user confirms with OK.
		/// </summary>
		private void _LineColorItem_Click(object sender, System.EventArgs e)
		{
			ColorDialog oCD = new ColorDialog();
			oCD.AllowFullOpen = true;
			oCD.ShowHelp = true;
			oCD.Color = _LineColor;
			oCD.SolidColorOnly = true;
			oCD.AnyColor = false;

			if (oCD.ShowDialog() == DialogResult.OK)
			{
				_LineColor = oCD.Color;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Style-Menue für den Layer aufbauen
		/// </summary>
    public override void GetMenue(ref ToolStripMenuItem item)
		{
			base.GetMenue(ref item);
			item.DropDownItems.Add(_LineColorItem);
		}

		public override void Draw(Graphics g)
		{
			base.Draw (g);
			if (!_VisibleLine) return;
			// Truncates the float bounds of the screen path to whole pixels.
			Rectangle rectangle = new Rectangle((int)PathLayerScreen.GetBounds().X, (int)PathLayerScreen.GetBounds().Y, (int)PathLayerScreen.GetBounds().Width,(int)PathLayerScreen.GetBounds().Height);
 
			// Zero-sized bounds, or bounds over 4000 in either dimension, draw nothing.
			if (rectangle.Height == 0 || rectangle.Width == 0 || rectangle.Height > 4000 || rectangle.Width > 4000) return;
 
			Pen pen = new Pen(_LineColor,_LineWidth);
			
			// Example: bounds (10,10,100,50) give a line from (12,12) to (108,58) top-down, or
			// from (108,12) to (12,58) otherwise.
			if (_bTopDownDirection)
				g.DrawLine(pen, rectangle.X + _Padding,rectangle.Y + _Padding,rectangle.X+rectangle.Width-_Padding,rectangle.Y+rectangle.Height-_Padding);
			else
				g.DrawLine(pen, rectangle.X+rectangle.Width-_Padding,rectangle.Y + _Padding,rectangle.X + _Padding,rectangle.Y+rectangle.Height-_Padding);			
		}

    public override int MinSize
    {
      get { return _Padding * 2; }
      // The setter ignores the value, so the minimum stays tied to the padding.
      set {}
    }


    protected override void OnAxisiCollision(bool bYAxisCollosion)
    {
      base.OnAxisiCollision(bYAxisCollosion);
      _bTopDownDirection = !_bTopDownDirection;
    }
  }
}
