/*
 * Builds a HighlightLayer from a UAAnnObject, copying its GUID, author, name visibility and type,
 * and taking the highlight colour from the object's BackColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Hervorhebung
    /// </summary>
    public class AnnotationHighlight:AnnotationDoc
    {
        /// <summary>
        /// Places the layer on the manager at the object's rectangle; Object is set first because
        /// every later line reads from it.
        /// </summary>
        public AnnotationHighlight(UAAnnObject obj,LayerManager manager)
        {
            Object = obj;
            HighlightLayer anno = new HighlightLayer(manager, Object.RectangleAnn);
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue=Object.ShowName;
            anno.AnnoType = obj.ObjectType;
            anno.HighlightColor = obj.BackColor;
            UaAnno = anno;
        }

        /// <summary>
        /// Builds a layer with no manager or bounds, and calls neither Apply nor Invalidate on it.
        /// </summary>
        public AnnotationHighlight(UAAnnObject obj)
        {
            Object = obj;
            HighlightLayer anno = new HighlightLayer();
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.HighlightColor = obj.BackColor;
            anno.AnnoType = obj.ObjectType;
            UaAnno = anno;
        }

    }
}
