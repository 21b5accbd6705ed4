/*
 * Builds a pin annotation as a PushPinLayer, following the same steps as a note. A null Text is
 * set to a default on the object itself, PenColor becomes the text brush, a non-null font replaces
 * the layer's, and Apply runs before the layer is stored in UaAnno.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dralalio.UAAnnotations
{
	/// <summary>
	/// PushPin
	/// </summary>
	public class AnnotationPushPin : AnnotationDoc
	{
		/// <summary>
		/// Only this constructor places the layer at the object's rectangle on the manager and
		/// copies BackColor as its background.
		/// </summary>
		public AnnotationPushPin(UAAnnObject obj, LayerManager manager)
		{
			Object = obj;
			if(obj.Text==null)
				obj.Text = "Voreingestellter Text";
            PushPinLayer anno = new PushPinLayer(manager, Object.RectangleAnn, Object.Text);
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

		public AnnotationPushPin(UAAnnObject obj)
		{
			Object = obj;
			if (obj.Text == null)
				obj.Text = "Voreingestellter Text";
			PushPinLayer anno = new PushPinLayer(obj.Text);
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
