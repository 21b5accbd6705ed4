/*
 * Builds a frameless text annotation as a TextLayer. A null Text is defaulted on the object, the
 * edit control is made white, a non-null font replaces the layer's, and PenColor becomes the text
 * brush. After Apply, both constructors switch off VisibleBackground, VisibleShadow and
 * VisibleLayer and set a white background colour. Only the manager constructor places the layer at
 * the object's rectangle and repaints it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dralalio.UAAnnotations
{
	/// <summary>
	///  TextRahmen
	/// </summary>
	public class AnnotationText : AnnotationDoc
	{
		public AnnotationText(UAAnnObject obj, LayerManager manager)
		{
			Object = obj;
			if(obj.Text==null)
				obj.Text = "Voreingestellter Text";
            TextLayer anno = new TextLayer(manager, Object.RectangleAnn, obj.Text);
			anno.LayerGUID = Object.GUID;
			anno.TextControl.BackColor = Color.White;
			if (Object.FontAppearance != null)
			{
				anno.TextFont =obj.FontAppearance;
			}
			anno.BrushTextLayer = new SolidBrush(obj.PenColor);
			anno.AutorText = Object.Author;
			anno.AnnoType = obj.ObjectType;
			anno.VisibleAutorByMenue=Object.ShowName;
			anno.Apply();
			// These flags change only after Apply has run; Invalidate follows to repaint with
			// them.
			anno.VisibleBackground = false;
			anno.BackgroundColor = Color.White;
			anno.VisibleLayer = false;
			anno.VisibleShadow = false;
			anno.Invalidate();
			UaAnno = anno;
			Object = obj;
		}


        /// <summary>
        /// Unlike the manager constructor, this one neither places the layer nor repaints it.
        /// </summary>
        public AnnotationText(UAAnnObject obj)
        {
            Object = obj;
            if (obj.Text == null)
                obj.Text = "Voreingestellter Text";
            TextLayer anno = new TextLayer(obj.Text);
            anno.LayerGUID = Object.GUID;
            anno.TextControl.BackColor = Color.White;
            if (Object.FontAppearance != null)
            {
                anno.TextFont = obj.FontAppearance;
            }
            anno.AnnoType = obj.ObjectType;
            anno.AutorText = Object.Author;
            anno.BrushTextLayer = new SolidBrush(obj.PenColor);
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.Apply();
            anno.VisibleShadow = false;
            anno.VisibleBackground = false;
            anno.BackgroundColor = Color.White;
            anno.VisibleLayer = false;
            UaAnno = anno;
        }
	}
}
