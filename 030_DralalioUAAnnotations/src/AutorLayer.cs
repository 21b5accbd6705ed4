using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dralalio.UAAnnotations
{
	/// <summary>
	/// Layer, das den Autorennamen unterhalb der Annotation anzeigt.
	/// </summary>
	public class AutorLayer:DragHandleLayer
	{
		#region fields
		private Font _AutorTextFont;
		private string _Text;
		private Pen _PenAuthorLayer;
		private SolidBrush _BrushAuthorLayer;

		//Kontextmenüpunkt
		private ToolStripMenuItem _AutorItem=new ToolStripMenuItem("Autor anzeigen");
		//Zeigt an TextAuthor im Kontextmenü angezeigt wird.
		private bool _VisibleAutorByMenue=true;
		//Zeigt an ob TextAuthor tatsächlich angezeigt wird.
		protected bool _VisibleAutor=true;
		/// <summary>
		/// Origin paths hold layer coordinates built in Apply. Screen paths are clones of them
		/// transformed for display in Transform.
		/// </summary>
		private GraphicsPath _pathAutorScreen=new GraphicsPath();
		private GraphicsPath _pathAutorOrigin=new GraphicsPath();
		private GraphicsPath _pathBGScreen=new GraphicsPath();
		private GraphicsPath _pathBGOrigin=new GraphicsPath();
		#endregion

		public AutorLayer(LayerManager manager, Rectangle bounds):base(manager, bounds)
		{
			Initialize();
		}

		public AutorLayer()
		{
			Initialize();
		}

		#region initialization
		/// <summary>
		/// Defaults are 20 pt Arial in blue, with the menu item checked to match
		/// _VisibleAutorByMenue starting as true.
		/// </summary>
		private void Initialize()
		{
			//AuthorLayer
			_AutorTextFont=new Font("Arial",20,FontStyle.Regular,GraphicsUnit.Point,0);
			_Text="Autor";
			_PenAuthorLayer=new Pen(Color.Blue);
			_BrushAuthorLayer=new SolidBrush(Color.Blue);

			_AutorItem.Checked=true;
			_AutorItem.CheckState=CheckState.Checked;
			_AutorItem.Click+=new EventHandler(_AutorItem_Click);

		}

		#endregion

		#region event handler
		/// <summary>
		/// Flips the menu flag and the check mark together so they stay in step, then repaints.
		/// </summary>
		private void _AutorItem_Click(object sender, System.EventArgs e)
		{
			if(_AutorItem.Checked)
			{
				_VisibleAutorByMenue=false;
				_AutorItem.Checked=false;
			}
			else
			{
				_VisibleAutorByMenue=true;
				_AutorItem.Checked=true;
			}

			Invalidate();
		}
		/// <summary>
		/// Kontextmenü dieses Objekts er zeugen
		/// </summary>
		/// <param name="item"></param>
		public override void GetMenue(ref ToolStripMenuItem item)
		{
			base.GetMenue(ref item);
			item.DropDownItems.Add(_AutorItem);
		}

		#endregion

		#region properties
		
		public ToolStripMenuItem ContextItemAutor
		{
			get
			{
				return _AutorItem;
			}
			set
			{
				_AutorItem = value;
			}
		}
		/// <summary>
		/// Font für Autorenname
		/// </summary>
		public Font AutorTextFont
		{
			get
			{
				return _AutorTextFont;
			}
			set
			{
				_AutorTextFont = value;
			}
		}
		/// <summary>
		/// Autorenname
		/// </summary>
		public string AutorText
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
			}
		}

		/// <summary>
		/// Zeigt oder versteckt die Annotation, dies kann vom Anwender über das zugehörige
		/// Kontextmenü gesteuert werden.
		/// </summary>
		public bool VisibleAutorByMenue
		{
			get
			{
				return _VisibleAutorByMenue;
			}
			set
			{
				// Setting this also sets the menu check mark, so code and menu agree.
				_VisibleAutorByMenue = value;
				_AutorItem.Checked=value;
			}
		}

		/// <summary>
		/// Zeigt oder versteckt die Annotation, dies hat keinen Einfluß auf das entsprechende
		/// Kontextmenü, diese Einstellung wird aber vom Menü automatisch berücksichtigt bzw geändert.
		/// </summary>
		public bool VisibleAutor
		{
			get
			{
				return _VisibleAutor;
			}
			set
			{
				_VisibleAutor = value;
			}
		}

		/// <summary>
		/// Pen für Autoren
		/// </summary>
		public Pen PenAuthorLayer
		{
			get
			{
				return _PenAuthorLayer;
			}
			set
			{
				_PenAuthorLayer = value;
			}
		}

		/// <summary>
		/// Brush für Autoren
		/// </summary>
		public SolidBrush BrushAuthorLayer
		{
			get
			{
				return _BrushAuthorLayer;
			}
			set
			{
				_BrushAuthorLayer = value;
			}
		}
		#endregion

		#region drawing & transforming
		public override void Draw(Graphics g)
		{
			// The name is drawn only when both flags are on. The white box is filled first so the
			// text lies on top of it.
			if(VisibleAutor && _VisibleAutorByMenue)
			{
				SolidBrush brush=new SolidBrush(Color.White);
				g.FillPath(brush,_pathBGScreen);
				brush.Dispose();
				g.FillPath(BrushAuthorLayer,_pathAutorScreen);
			}
		
			base.Draw(g);
		}
		public override void Apply()
		{
			base.Apply();
			// Reset before rebuilding so repeated Apply calls do not add the string again. A null
			// or empty author leaves the path empty.
			_pathAutorOrigin.Reset();
			if(!String.IsNullOrEmpty(AutorText))
			{
				_pathAutorOrigin.FillMode=FillMode.Winding;
				RectangleF rect=this.PathLayerOrigin.GetBounds();
				// The name starts 0.35 × size left of the layer and 1.5 × size below it, drawn at
				// 1.5 × size. With 20 pt that is 7 left, 30 below and an em size of 30.
				PointF pos=new PointF(rect.Location.X-(float)(_AutorTextFont.SizeInPoints*0.35),rect.Bottom+_AutorTextFont.SizeInPoints*1.5f);
				_pathAutorOrigin.AddString(AutorText,_AutorTextFont.FontFamily,(int)_AutorTextFont.Style,_AutorTextFont.SizeInPoints*1.5f,pos,null);
			}
			_pathBGOrigin.Reset();
			_pathBGOrigin.FillMode=FillMode.Winding;
			// The box is padded by 5% of the text width on each side and 15% of its height above
			// and below. For example, 200 × 40 text gives a 220 × 52 box. An empty text path gives
			// an empty box.
			float deltaX=_pathAutorOrigin.GetBounds().Width*0.05f;
			float deltaY=_pathAutorOrigin.GetBounds().Height*0.15f;
			RectangleF autRect=new RectangleF(_pathAutorOrigin.GetBounds().X-deltaX,_pathAutorOrigin.GetBounds().Y-deltaY,
				_pathAutorOrigin.GetBounds().Width+deltaX*2,_pathAutorOrigin.GetBounds().Height+deltaY*2);
			_pathBGOrigin.AddRectangle(autRect);



		}
		public override void Transform()
		{
			base.Transform();
			// Cloning keeps the origin paths intact, so each Transform starts again from layer
			// coordinates.
			_pathAutorScreen=(GraphicsPath)_pathAutorOrigin.Clone();
			_Redraw=true;
			Transform(ref _pathAutorScreen);
			_pathBGScreen=(GraphicsPath)_pathBGOrigin.Clone();
			_Redraw=true;
			Transform(ref _pathBGScreen);
		}
		protected override void CalcClipRectangle()
		{
			base.CalcClipRectangle ();

			// account for part of the XORed outline that's outside the bounding rectangle
			float offScreenYDist=_ClipRectangle.Y-_pathBGScreen.GetBounds().Y;
			// The clip top is moved to the box top in either direction. The left edge moves only
			// when the box starts further left.
			float offScreenXDist=_ClipRectangle.X-_pathBGScreen.GetBounds().X;
			_ClipRectangle.Y-=offScreenYDist;
			_ClipRectangle.Height+=offScreenYDist;
			if(offScreenXDist>0)
			{
				_ClipRectangle.X-=offScreenXDist;
				_ClipRectangle.Width+=offScreenXDist;
			}
		}
		#endregion

        #region utils
        /// <summary>
        /// Zerlegt den Autorentext einer Annotation in Kürzel und Erstellungsdatum.
        /// </summary>
        /// <param name="annoAutorText">Autorentext, der mit "(dd.MM.yy HH:mm)" endet</param>
        /// <param name="creationTime">Date</param>
        /// <param name="ersteller">Kürzel aus den ersten zwei Zeichen des Namens</param>
        /// <returns></returns>
        public static bool ParseAnnoAutorText(string annoAutorText, out DateTime creationTime,
             out string ersteller)
        {
            // Overload that drops the full author part.
            string erstellerFull;
            return ParseAnnoAutorText(annoAutorText, out creationTime,
            out ersteller, out erstellerFull);
        }
        public static bool ParseAnnoAutorText(string annoAutorText, out DateTime creationTime,
            out string ersteller, out string erstellerFull)
        {
            // annoAutorText will end with text like (dd.MM.yy HH:mm:ss)
            if (annoAutorText.StartsWith("["))
            {
                ersteller = annoAutorText.Substring(1, 2);
            }
            else
            {
                ersteller = annoAutorText.Substring(annoAutorText.IndexOf("(") + 1, 2);
            }
            string dateText=null;
            // The date runs from the last '(' to the end. Without one, the last 14 characters are
            // wrapped in parentheses, the length of the dd.MM.yy HH:mm form.
            int iIndexLastParanthesisOpen = annoAutorText.LastIndexOf("(");
            if (iIndexLastParanthesisOpen >= 0)
            {
                dateText = annoAutorText.Substring(iIndexLastParanthesisOpen);
                erstellerFull = annoAutorText.Substring(0, iIndexLastParanthesisOpen);
            }
            else
            {
                dateText ="(" + annoAutorText.Substring(annoAutorText.Length - 14) + ")";
                erstellerFull = annoAutorText.Substring(0, annoAutorText.Length - 14);
            }
            // Forms with and without seconds are both accepted under German culture. On failure
            // the method returns false and creationTime is default.
            string[] formats = { "(dd.MM.yy HH:mm:ss)", "(dd.MM.yy HH:mm)" };
            System.Globalization.CultureInfo culture=
                new System.Globalization.CultureInfo("de-DE");
            bool parsedOk = DateTime.TryParseExact(dateText,
                formats, culture, System.Globalization.DateTimeStyles.None, out creationTime);

            return parsedOk;
        }
        #endregion
	}
}
