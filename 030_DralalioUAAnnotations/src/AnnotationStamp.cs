/*
 * Builds a centred, bordered stamp as a TextLayer from a UAAnnObject. Both constructors set a
 * default text when Text is null and tag the layer with GUID and type. They then run Initialize,
 * which copies image, author, border, colours and font, turns the background on and the shadow
 * off, and applies the layer. The manager constructor also repaints the layer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using UAManagement;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Stempel
    /// </summary>
    public class AnnotationStamp : AnnotationDoc
    {
        public AnnotationStamp(UAAnnObject obj, LayerManager manager)
        {
            Object = obj;
            if (obj.Text == null)
                obj.Text = "Voreingestellter Text";
            TextLayer anno = new TextLayer(manager, Object.RectangleAnn, Object.Text);
            anno.LayerGUID = Object.GUID;
            anno.AnnoType = obj.ObjectType;
            Initialize(anno);
            anno.Invalidate();
            UaAnno = anno;
        }

        private void Initialize(TextLayer anno)
        {
            // Only when the object has no GUID yet are the stamp defaults loaded into it through
            // UAAnnObject.SetDefaultSTEMP_TEXT and the edit box turned white. This runs before the
            // copies below read from Object.
            if (string.IsNullOrEmpty(Object.GUID))
            {
                UAAnnObject.SetDefaultSTEMP_TEXT(Object, false);
                anno.TextControl.BackColor=Color.White;
            }


            anno.BackUpImage = Object.Image;
            anno.AutorText = Object.Author;
            anno.BorderStyle = Object.BorderStyle;
            anno.PenLayer = new Pen(Object.BorderPanColor, (float)Object.BorderPanSize);
            anno.VisibleBackground = true;
            anno.BackgroundColor = Object.BackColor;
            anno.VisibleShadow = false;
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.BrushTextLayer = new SolidBrush(Object.PenColor);
            // Unlike the other annotations, TextFont is assigned here even when FontAppearance is
            // null.
            anno.TextFont = Object.FontAppearance;
            anno.HorizontalEditTextAlign = HorizontalAlignment.Center;

            anno.HorizontalViewTextAlign = StringAlignment.Center;
            anno.VerticalViewTextAlign = StringAlignment.Center;
            anno.Apply();

        }

        public AnnotationStamp(UAAnnObject obj)
        {
            Object = obj;
            if (obj.Text == null)
                obj.Text = "Voreingestellter Text";
            TextLayer anno = new TextLayer(obj.Text);
            anno.LayerGUID = Object.GUID;
            anno.AnnoType = obj.ObjectType;
            Initialize(anno);

            UaAnno = anno;
        }

        

    }
}
