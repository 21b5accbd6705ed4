/*
 * Adds a check state to a split button: a mouse press sets it to Checked, and while checked the
 * button paints a highlight under its normal drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
	/*****************************************************/
	/// <summary>
	/// class UAToolStripSplitButtonChecked
	/// SplitButton mit einem CheckStatus
	/// </summary>
	public class UAToolStripSplitButtonChecked : ToolStripSplitButton 
	{
		#region data

		CheckState _checkState;
		#endregion data

		#region Properties
		/*******************************************/
		/// <summary>
		/// Gets/Sets CheckMarker
		/// </summary>
		public CheckState CheckState
		{
			get
			{
				return _checkState;
			}
			set
			{
				_checkState = value;
				// Invalidate forces a repaint, so a state change made from code shows at once.
				this.Invalidate();
			}
		}
		#endregion

		#region overrides
		/*******************************************/
		/// <summary>
		/// draw
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The fill and outline are drawn before base.OnPaint, so the image and drop-down arrow
			// stay on top.
			if (this.CheckState == CheckState.Checked)
			{
				Color col = Color.FromArgb(255, 213, 119);
				e.Graphics.FillRectangle(new SolidBrush(col), new Rectangle(0, 0, Width-2, Height-2));
				e.Graphics.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, Width-2, Height-2));
			}
			base.OnPaint(e);
		}

		/*******************************************/
		/// <summary>
		/// mouse down
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The button only ever checks itself; unchecking is left to callers such as the
			// toolbar's UncheckItem.
			CheckState = CheckState.Checked;

			base.OnMouseDown(e);
		}
		#endregion overrides
	}																		// class UAToolStripSplitButtonChecked
}
