/*
 * Turns a UAAnnObject into a LineLayer whose colour comes from the object's BackColor, with GUID,
 * author, name visibility and type copied over.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Linie
    /// </summary>
    public class AnnotationLine:AnnotationDoc
    {
        public AnnotationLine(UAAnnObject obj,LayerManager manager)
        {
            LineLayer anno = new LineLayer(manager, Object.RectangleAnn);
            Initialize(obj);
        }

        public AnnotationLine(UAAnnObject obj)
        {
            Initialize(obj);
        }

        /// <summary>
        /// Sets Object before building the layer, since each property copy reads from it; the
        /// finished layer is stored in UaAnno.
        /// </summary>
        private void Initialize(UAAnnObject obj)
        {
            Object = obj;
            LineLayer anno = new LineLayer();
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.LineColor = obj.BackColor;
            anno.AnnoType = obj.ObjectType;
            UaAnno = anno;
        }
    }


}
