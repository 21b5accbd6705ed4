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
            Initialize(obj, new LineLayer(manager, obj.RectangleAnn));
        }

        public AnnotationLine(UAAnnObject obj)
        {
            Initialize(obj);
        }

        /// <summary>
        /// Shared setup for both constructors. The object's BackColor is used as the line colour,
        /// and UaAnno is the layer passed in, or one built here.
        /// </summary>
        private void Initialize(UAAnnObject obj)
        {
            Initialize(obj, new LineLayer());
        }

        private void Initialize(UAAnnObject obj, LineLayer anno)
        {
            Object = obj;
            anno.LayerGUID = Object.GUID;
            anno.AutorText = Object.Author;
            anno.VisibleAutorByMenue = Object.ShowName;
            anno.LineColor = obj.BackColor;
            anno.AnnoType = obj.ObjectType;
            UaAnno = anno;
        }
    }


}
