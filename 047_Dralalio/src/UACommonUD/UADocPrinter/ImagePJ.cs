/*
 * Base class for printable image items: the constructor stores the printer settings, page, print
 * mode, handle and annotation author abbreviation for subclasses to read, and DrawImage places a
 * bitmap at the printable area's top-left corner. A landscape bitmap wider than the area is
 * rotated first, then either scaled uniformly to fit or drawn unscaled.
 */
using System;
using System.Drawing.Printing;
using common_cs;
using Dralalio.UAAnnotations;
using System.Drawing;
using Dralalio.Common;
using UAManagement.Interfaces;

namespace Dralalio.UACommonUD.UADocPrinter
{
    public abstract class ImagePJ
    {
        protected PrinterSettings _setting;
        protected PAGE_UNION _page;
        protected Dralalio.Common.PrintingModus _prnModus;
        protected string _sAnnoAutorKuerzel;
        protected System.IntPtr _handle;

        public ImagePJ(PrinterSettings settings, PAGE_UNION page, Dralalio.Common.PrintingModus prnModus, System.IntPtr handle, string sAnnoAutorKuerzel)
        {
            _setting = settings;
            _page = page;
            _prnModus = prnModus;
            _sAnnoAutorKuerzel = sAnnoAutorKuerzel;
            _handle = handle;
        }
        /// <summary>
        /// Rotation changes the caller's bitmap in place.
        /// </summary>
        protected static void DrawImage(System.Drawing.Printing.PrintPageEventArgs args, System.Drawing.Bitmap bmpOut, bool bFitToImage)
        {
            // Mono's printer graphics report an empty visible clip: the page's bounds are the area.
            System.Drawing.RectangleF clip = args.Graphics.VisibleClipBounds;
            if (clip.IsEmpty)
                clip = args.PageBounds;
            // Rotate Page if image is wider than higher and view area as well
            if (bmpOut.Size.Width > bmpOut.Size.Height && clip.Width < bmpOut.Size.Width)
                bmpOut.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);

            //Draw image
            if (bFitToImage)
            {
                // The smaller ratio keeps the aspect and fits both sides. Example: area 800x1100,
                // bitmap 1600x1000 is rotated to 1000x1600; dm = min(0.8, 0.6875) = 0.6875, giving
                // 687x1100.
                double dm = Math.Min(clip.Width / bmpOut.Size.Width,
                  clip.Height / bmpOut.Size.Height);
                System.Drawing.Size newSize = new System.Drawing.Size((int)(bmpOut.Size.Width * dm),
                  (int)(bmpOut.Size.Height * dm));
                // Bild an die kleinste Gr??der Printing Area angepast derstellen
                args.Graphics.DrawImage(bmpOut,
                   clip.X,
                   clip.Y,
                   newSize.Width, newSize.Height);
            }
            else
            {
                // Unscaled drawing starts at the area origin.
                args.Graphics.DrawImage(bmpOut,
                    clip.X,
                    clip.Y);
            }
        }
    }
}
