using System;
using UAManagement.Interfaces;
using System.Drawing;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Class to work with custom stamps which provide svg image source to also remember vector image 
    /// source data in the ImageLayer and handle mixed content image data for display and painting
    /// </summary>
    public class AnnotationCustomStamp : AnnotationDoc
    {
        /// <summary>
        /// For vector sources, the svg content is embedded into obj.Text when the provider is the
        /// extended one, so ImagePath stores the expanded resource string; the caller's object is
        /// changed.
        /// </summary>
        public AnnotationCustomStamp(UAAnnObject obj, LayerManager manager, IStampFileProvider provider)
        {
            this.Object = obj;

            ImageLayer imgLayer;
            if (provider.IsStampVectorImageSource(obj.Text))
            {
                // trying to retrieve vector image source info
                IVectorSrcImage vectorSrcImage;
                // provider should provide image also from cache etc so use this
                provider.GetStampVectorImageSource(obj.Text, out vectorSrcImage);
                if (provider is ExtCustomStempProvider)
                {
                    // This assumes the out value is not null, because GetVectorSrcData is called
                    // on it directly.
                    obj.Text = ExtCustomStempProvider.AddSvgContentToRessourceString(obj.Text, vectorSrcImage.GetVectorSrcData());
                }
                imgLayer = new ImageLayer(manager, this.Object.RectangleAnn, vectorSrcImage);
            }
            else
            {
                imgLayer = new ImageLayer(manager, this.Object.RectangleAnn, provider.GetStampImage(obj.Text));
            }
            imgLayer.LayerGUID = this.Object.GUID;
            imgLayer.ImagePath = obj.Text;
            imgLayer.AutorText = this.Object.Author;
            imgLayer.VisibleAutorByMenue = this.Object.ShowName;
            imgLayer.AnnoType = obj.ObjectType;
            imgLayer.Invalidate();
            UaAnno = imgLayer;
        }

        /// <summary>
        /// If this is intend to be used, as no previous object type of UAAnnObject was stamp the image should be validated
        /// to check whether it is a recognized stamp. This should be done e.g. by client code before using stamp objects 
        /// client code should not use this one any more
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="manager"></param>
        /// <param name="img">ui image that is not icon rep</param>
        public AnnotationCustomStamp(UAAnnObject obj, LayerManager manager, Image img)
        {
            this.Object = obj;
            ImageLayer imgLayer = null;
            string resourceString;
            int resourceStringVersion;
            string resourceSvgSrc;
            // Only a resource string that parses and whose svg part starts with "<svg" is drawn as
            // vector. Anything else falls back to the image that was passed in.
            if (!string.IsNullOrEmpty(obj.Text)
                && ExtCustomStempProvider.ParseDbSvgRessourceString(obj.Text, out resourceString, out resourceStringVersion, out resourceSvgSrc)
                && !String.IsNullOrEmpty(resourceSvgSrc) && resourceSvgSrc.StartsWith("<svg"))
            {
                var svgImage = SVGGdiPlusGraphic.BuildFromSVGContent(resourceSvgSrc);
                imgLayer = new ImageLayer(manager, this.Object.RectangleAnn, svgImage);
            }
            if (imgLayer == null) // keep old code assuming custom stamps deliver valid mixed image data
            {
                imgLayer = new ImageLayer(manager, this.Object.RectangleAnn, img);
            }
            imgLayer.LayerGUID = this.Object.GUID;
            imgLayer.AutorText = this.Object.Author;
            imgLayer.VisibleAutorByMenue = this.Object.ShowName;
            imgLayer.AnnoType = obj.ObjectType;
            imgLayer.ImagePath = obj.Text;
            imgLayer.Invalidate();
            UaAnno = imgLayer;
        }

        /// <summary>
        /// Builds the layer with no manager or rectangle and applies it straight away rather than
        /// invalidating it.
        /// </summary>
        public AnnotationCustomStamp(UAAnnObject obj, IStampFileProvider provider)
        {
            ImageLayer imgLayer;
            if (provider.IsStampVectorImageSource(obj.Text))
            {
                // trying to retrieve vector image source info
                IVectorSrcImage vectorSrcImage;
                // provider should provide image also from cache etc so use this
                provider.GetStampVectorImageSource(obj.Text, out vectorSrcImage);
                if (provider is ExtCustomStempProvider)
                {
                    obj.Text = ExtCustomStempProvider.AddSvgContentToRessourceString(obj.Text, vectorSrcImage.GetVectorSrcData());
                }
                imgLayer = new ImageLayer(vectorSrcImage);
            }
            else
            {
                imgLayer = new ImageLayer(provider.GetStampImage(obj.Text));
            }
            // Object is assigned after obj.Text may have been rewritten, so both hold the same
            // expanded string.
            this.Object = obj;
            imgLayer.ImagePath = obj.Text;
            imgLayer.LayerGUID = this.Object.GUID;
            imgLayer.AutorText = this.Object.Author;
            imgLayer.VisibleAutorByMenue = this.Object.ShowName;
            imgLayer.AnnoType = obj.ObjectType;
            UaAnno = imgLayer;
            UaAnno.Apply();
        }
    }
}
