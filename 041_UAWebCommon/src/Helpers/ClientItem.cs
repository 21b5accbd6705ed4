/*
 * Plain data holders for client-side drawing items: a base with name, colors, visibility and
 * opacity, a path that adds a closed flag and points, text built on a path, and a raster with a
 * matrix and a source. Nullable members stay null when unset, so consumers can tell a missing
 * value from false or 0.
 */
using System.Web;

namespace UAWebCommon.Helpers
{
	public class ClientItem
	{
		/// <summary>
		/// Name starts as an empty string, while the other members start as null.
		/// </summary>
		string name = "";
		private System.Nullable<System.Drawing.Color> fillColor;
		private System.Nullable<System.Drawing.Color> strokeColor;
		private System.Nullable<bool> visible;
		private System.Nullable<float> opacity;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public System.Nullable<System.Drawing.Color> FillColor 
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		public System.Nullable<System.Drawing.Color> StrokeColor
		{
			get { return strokeColor; }
			set { strokeColor = value; }
		}

		public System.Nullable<bool> Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public System.Nullable<float> Opacity
		{
			get { return opacity; }
			set { opacity = value; }
		}
	}

	public class ClientPath : ClientItem
	{
		private System.Nullable<bool> closed;
		private System.Drawing.Point[] segments;

		public System.Nullable<bool> Closed
		{
			get { return closed; }
			set { closed = value; }
		}

		public System.Drawing.Point[] Segments
		{
			get { return segments; }
			set { segments = value; }
		}
	}

	/// <summary>
	/// Text derives from the path type, so it also carries Closed and Segments.
	/// </summary>
	public class ClientPointText : ClientPath
	{
		private string content;
		private string _fontSize;
		private string _font;
		private string _fontWeight;

		public string Content
		{
			get { return content; }
			set { content = value; }
		}

		public string FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; }
		}

		public string Font
		{
			get { return _font; }
			set { _font = value; }
		}

		public string FontWeight
		{
			get { return _fontWeight; }
			set { _fontWeight = value; }
		}
	}

	public class ClientRaster : ClientItem
	{
		#region Matrix
		/// <summary>
		/// The array is stored as given; its length and contents are not checked here.
		/// </summary>
		private double[] _Matrix;
		public double[] Matrix
		{
			get
			{
				return _Matrix;
			}
			set
			{
				_Matrix = value;
			}
		}
		#endregion

		#region Source
		private string _Source;
		public string Source
		{
			get
			{
				return _Source;
			}
			set
			{
				_Source = value;
			}
		}
		#endregion
	}
}
