/*
 * Holds the settings of one annotation object: type, text, author, colours, border, font, image
 * and its defining points. A small type that keeps a coordinate pair as strings sits alongside it.
 * RectangleAnn derives the annotation's rectangle from three points, and the static helpers create
 * a STEMP_TEXT object and apply its default look. Each constructor starts with an empty point
 * list, so Points is non-null unless a caller assigns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using UAManagement.Server;
using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
  public class UAAnnObject
  {
    private bool _bVisible = true;
    private ANNENUM _ObjectTyp;
    private string strText;
    private string strAuthor;
    /// <summary>
    /// The build date defaults to the local time at construction.
    /// </summary>
    private DateTime dtBuildDate = DateTime.Now;
    private bool bFixed;
    private Font m_Font;
    private bool _showName = true;
    private Color _BackColor = Color.Yellow;
    private Color _PenColor = Color.Black;
    private int _BorderPanSize;
    private Color _BorderPanColor;
    private string _GUID;
    private BorderStyle _BorderStyle;
    private Image _image;
    /// <summary>
    /// RectangleAnn reads exactly three points; any other count yields a fixed default rectangle.
    /// </summary>
    private List<Point> _points;

    public ANNENUM ObjectType
    {
      get { return _ObjectTyp; }
      set { _ObjectTyp = value; }
    }
    public bool Visible
    {
      get { return _bVisible; }
      set { _bVisible = value; }
    }
    public string Text
    {
      get { return strText; }
      set { strText = value; }
    }
    public string Author
    {
      get { return strAuthor; }
      set { strAuthor = value; }
    }
    public DateTime BuildDate
    {
      get { return dtBuildDate; }
      set { dtBuildDate = value; }
    }
    public bool Fixed
    {
      get { return bFixed; }
      set { bFixed = value; }
    }
    public Font FontAppearance
    {
      get { return m_Font; }
      set { m_Font = value; }
    }
    public bool ShowName
    {
      get { return _showName; }
      set { _showName = value; }
    }
    public Color BackColor
    {
      get { return _BackColor; }
      set { _BackColor = value; }
    }
    public Color PenColor
    {
      get { return _PenColor; }
      set { _PenColor = value; }
    }
    public int BorderPanSize
    {
      get { return _BorderPanSize; }
      set { _BorderPanSize = value; }
    }
    public Color BorderPanColor
    {
      get { return _BorderPanColor; }
      set { _BorderPanColor = value; }
    }

    public string GUID
    {
      get { return this._GUID; }
      set { this._GUID = value; }
    }
    public BorderStyle BorderStyle
    {
      get { return _BorderStyle; }
      set { _BorderStyle = value; }
    }
    public Image Image
    {
      get { return _image; }
      set { _image = value; }
    }
    public List<Point> Points
    {
      get { return _points; }
      set { _points = value; }
    }
    public Rectangle RectangleAnn
    {
      get
      {
        // The location is the first point, the width is the X span from the second point to the
        // third, and the height is the Y span from the first point to the second. Example:
        // (10,20), (10,70), (110,70) give (10,20,100,50).
        if ( _points.Count == 3 )
        {
          Size rectSize = new Size(_points[2].X - _points[1].X, _points[1].Y - _points[0].Y);
          Rectangle rectAnn = new Rectangle(_points[0], rectSize);
          return rectAnn;
        }
        else
        {
          // Fallback rectangle at (10,20), sized 100 by 100.
          Rectangle rectAnn = default(Rectangle);
          rectAnn.X = 10;
          rectAnn.Y = 20;
          rectAnn.Width = 100;
          rectAnn.Height = 100;
          return rectAnn;
        }
      }
    }

    public UAAnnObject()
    {
      this._points = new List<Point>();
    }

    public UAAnnObject(ANNENUM type)
    {
      this._points = new List<Point>();
      this._ObjectTyp = type;
    }

    /// <summary>
    /// Assigns font, author and type.
    /// </summary>
    public UAAnnObject(ANNENUM type, string text, string author, Font font = null, bool bShowName = true)
    {
      this._points = new List<Point>();
      this.FontAppearance = font;
      this.Author = author;
      this._ObjectTyp = type;
    }

    /// <summary>
    /// Starts with empty text and applies the new-annotation defaults.
    /// </summary>
    public static UAAnnObject CreateNewSTEMP_TEXT(string sAuthor, Font defaultFont = null)
    {
      UAAnnObject newAnnoObj = new UAAnnObject(ANNENUM.STEMP_TEXT, "", sAuthor, defaultFont, true);
      UAAnnObject.SetDefaultSTEMP_TEXT(newAnnoObj, true);
      return newAnnoObj;
    }

    public static void SetDefaultSTEMP_TEXT(UAAnnObject annObject, bool bNewAnnotation = true)
    {
      // Only new annotations get a black pen and Arial at 30 point; existing ones keep their pen
      // and font.
      if(bNewAnnotation == true)
      {
        annObject.PenColor = Color.Black;
        annObject.FontAppearance = new Font("Arial", 30, FontStyle.Regular, GraphicsUnit.Point, 0);
      }

      // The background is fully transparent (alpha 0), and the border is red, 10 wide, with the
      // default style.
      annObject.BackColor = Color.FromArgb(0, 0, 0, 0);
      annObject.BorderPanSize = 10;
      annObject.BorderPanColor = Color.Red;
      annObject.BorderStyle = Dralalio.UAAnnotations.BorderStyle.DEFALUT;
    }
  }

  /// <summary>
  /// Point whose coordinates are kept as unparsed strings.
  /// </summary>
  public class PointXY
  {

    private string _strX;
    public string StrX
    {
      get { return _strX; }
      set { _strX = value; }
    }

    private string _strY;
    public string StrY
    {
      get { return _strY; }
      set { _strY = value; }
    }

    public PointXY (string strX, string strY)
    {
      _strX = strX;
      _strY = strY;
    }



  }
}
