/*
 * Wraps a UAAnnObject in an ImageLayer so that a picture annotation can be shown. Each constructor
 * sets Object first, because the layer's GUID, author text, name visibility and type are all
 * copied from it. The manager constructor places the layer at the object's rectangle with the
 * given image and repaints it. The other constructor builds a bare layer and calls Apply on it
 * through UaAnno.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Eigenmächtiges Zeichnen
    /// </summary>
    public class AnnotationFreeDraw : AnnotationDoc
    {

        public AnnotationFreeDraw(UAAnnObject obj, LayerManager manager, Image img)
        {
            Object = obj;
            ImageLayer anno = new ImageLayer(manager, Object.RectangleAnn, img);
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.AnnoType = obj.ObjectType;
            anno.Invalidate();
            UaAnno = anno;
        }

        public AnnotationFreeDraw(UAAnnObject obj)
        {
            Object = obj;
            ImageLayer anno=new ImageLayer();
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.AnnoType = obj.ObjectType;

            UaAnno = anno;
            UaAnno.Apply();
        }

    }
}
