/*
 * Wraps SVG markup, parsed into a drawable GraphicsList, so it can be rendered to a bitmap.
 * BuildFromSVGContent loads the markup, reads the root's width and height as the natural size, and
 * fills the list from the root's content. RenderImage then scales the list and draws it into a new
 * 32-bit ARGB bitmap.
 */
using Draw;
using SVGLib;
using System.Drawing;
using System.Drawing.Imaging;
using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
  public class SVGGdiPlusGraphic : IVectorSrcImage
  {
    public string SvgContent { get; set; }

    public GraphicsList GraphicsList { get; set; }
    public SizeF Size { get; set; }

    public string GetVectorSrcData()
    {
      return this.SvgContent.Trim();
    }

    /// <summary>
    /// Scaling changes both GraphicsList and Size, so each call scales from the previous result
    /// rather than from the parsed SVG.
    /// </summary>
    public Image RenderImage(System.Nullable<Size> newSize = null)
    {
      if ( newSize != null )
      {
        // A non-positive dimension is treated as no requested size.
        if ( newSize.Value.Width <= 0 || newSize.Value.Height <= 0 )
        {
          newSize = null;
        }
      }

      float scalFactorX = 1;
      if ( newSize != null )
      {
        // Uniform scale that fits the natural size inside the requested size. Example: Size
        // 300x200 and a request of 150x150 give min(0.5, 0.75) = 0.5, which draws 150x100 on a
        // 150x150 bitmap.
        scalFactorX = System.Math.Min(newSize.Value.Width / (float)this.Size.Width, newSize.Value.Height / (float)this.Size.Height);
      }
      SizeF oldSize = new SizeF(this.Size.Width * scalFactorX, this.Size.Height * scalFactorX);

      var size = new Size();
      if ( newSize != null )
      {
        size = newSize.Value;
      }
      else
      {
        // Without a request, the bitmap matches the natural size truncated to whole pixels.
        size = new Size((int)oldSize.Width, (int)oldSize.Height);
      }

      var bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
      var g = Graphics.FromImage(bmp);

      this.GraphicsList.Resize(new SizeF(scalFactorX, scalFactorX), new SizeF(1, 1));

      this.Size = oldSize;

      this.GraphicsList.Draw(g);
      g.Dispose();
      return bmp;
    }

    public static SVGGdiPlusGraphic BuildFromSVGContent(string svgContent)
    {
      var gl = new GraphicsList("");

      var sdoc = new SvgDoc();
      // Returns null when the markup fails to load or has no root element.
      if ( !sdoc.LoadFromString(svgContent, true) )
      {
        return null;
      }
      var srcRoot = sdoc.GetSvgRoot();
      if ( srcRoot == null )
      {
        return null;
      }

      // Fallback size, used when the root's width or height cannot be parsed.
      SizeF size = new SizeF(300, 300);
      try
      {
        size = new SizeF(DrawObject.ParseSize(srcRoot.Width, DrawObject.Dpi.X), DrawObject.ParseSize(srcRoot.Height, DrawObject.Dpi.Y));
      }
      catch
      {
      }

      var svgContentChild = srcRoot.getChild();
      if ( svgContentChild != null )
      {
        gl.AddFromSvg(svgContentChild);
      }

      var newObj = new SVGGdiPlusGraphic()
              {
                GraphicsList = gl,
                Size = size,
                SvgContent = svgContent
              };
      return newObj;
    }

    /// <summary>
    /// Clears the drawing list if one is set.
    /// </summary>
    public void Dispose()
    {
      if ( this.GraphicsList != null )
      {
        this.GraphicsList.Clear();
      }
    }
  }
}
