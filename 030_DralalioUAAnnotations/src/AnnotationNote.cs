/*
 * Builds a TextLayer note from a UAAnnObject. A null Text is replaced with a default string in the
 * object itself, the text brush comes from PenColor, and the font is replaced only when the object
 * carries one, so otherwise the layer keeps its own. The manager constructor also takes the
 * object's BackColor as background and places the layer at the object's rectangle. Both
 * constructors call Apply before storing the layer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Notiz
    /// </summary>
    public class AnnotationNote : AnnotationDoc
    {
        public AnnotationNote(UAAnnObject obj, LayerManager manager)
        {
            Object = obj;
            // The default is written back into obj, so the object keeps it after construction.
            if(obj.Text==null)
                obj.Text = "Voreingestellter Text";
            TextLayer anno = new TextLayer(manager, Object.RectangleAnn,Object.Text );
            anno.LayerGUID = Object.GUID;
            if (Object.FontAppearance != null)
            {
                anno.TextFont = Object.FontAppearance;
            }
            anno.BrushTextLayer = new SolidBrush(obj.PenColor);
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue=Object.ShowName;
            anno.BackgroundColor = obj.BackColor;
            anno.Apply();
            UaAnno = anno;
            anno.AnnoType = obj.ObjectType;
        }

        public AnnotationNote(UAAnnObject obj)
        {
            Object = obj;
            if (obj.Text == null)
                obj.Text = "Voreingestellter Text";
            TextLayer anno = new TextLayer(obj.Text);
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.BrushTextLayer = new SolidBrush(obj.PenColor);
            anno.VisibleAutorByMenue = Object.ShowName;
            if (Object.FontAppearance != null)
            {
                anno.TextFont = Object.FontAppearance;
            }
            anno.Apply();
            anno.AnnoType = obj.ObjectType;
            UaAnno = anno;
        }

        
    }
}
