/*
 * Applies colour and tone filters to System.Drawing bitmaps by locking their pixels as 24-bit
 * rows, in which each pixel is stored as blue, green and red bytes. Every method except Sharpen
 * walks the locked rows through an unsafe pointer and changes the caller's bitmap in place.
 * Sharpen instead copies the pixel bytes into a managed array and returns a new bitmap. The bool
 * methods return false only when a parameter is out of range, and in that case they change
 * nothing. No state is shared between calls, so the methods can be applied in any order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Dralalio.UAAnnotations
{
    public class BitmapFilter
    {
        public static bool Invert(Bitmap bmp)
        {
            unsafe
            {
                // ReadWrite is needed because the modified bytes must be written back when
                // UnlockBits is called at the end.
                BitmapData bmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite,PixelFormat.Format24bppRgb);
                int stride = bmData.Stride;
                System.IntPtr Scan0 = bmData.Scan0;

                {
                    byte* p = (byte*)(void*)Scan0;

                    // Rows are padded up to Stride bytes, so this gap is skipped after each row,
                    // leaving the padding untouched. For example, a width of 5 gives 15 data
                    // bytes; with a stride of 16 the gap is 1.
                    int nOffset = stride - bmp.Width * 3;
                    // Counted in bytes rather than pixels, because each channel is inverted the
                    // same way.
                    int nWidth = bmp.Width * 3;

                    for (int y = 0; y < bmp.Height; ++y)
                    {
                        for (int x = 0; x < nWidth; ++x)
                        {
                            // For example, 200 becomes 55, and inverting twice gives back the
                            // original value.
                            p[0] = (byte)(255 - p[0]);
                            ++p;
                        }
                        p += nOffset;
                    }
                }

                bmp.UnlockBits(bmData);
            }

            return true;
        }

        public static bool GrayScale(Bitmap bmp)
        {
            unsafe
            {
                BitmapData bmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int stride = bmData.Stride;
                System.IntPtr Scan0 = bmData.Scan0;

                {
                    byte* p = (byte*)(void*)Scan0;

                    int nOffset = stride - bmp.Width * 3;

                    byte red, green, blue;

                    for (int y = 0; y < bmp.Height; ++y)
                    {
                        for (int x = 0; x < bmp.Width; ++x)
                        {
                            blue = p[0];
                            green = p[1];
                            red = p[2];

                            // Weighted luma sum, with green counting most; pure red 255 gives
                            // 0.299 * 255 = 76.2, truncated to 76. The weights add up to 1, so the
                            // result stays within a byte.
                            p[0] = p[1] = p[2] = (byte)(.299 * red
                                + .587 * green + .114 * blue);

                            p += 3;
                        }
                        p += nOffset;
                    }
                }

                bmp.UnlockBits(bmData);
            }

            return true;
        }

        public static bool Brightness(Bitmap b, int nBrightness)
        {
            // The rejected range is checked before the bitmap is locked, so a false result leaves
            // the bitmap unchanged.
            if (nBrightness < -255 || nBrightness > 255)
                return false;

            unsafe
            {
                BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = bmData.Stride;
                System.IntPtr Scan0 = bmData.Scan0;

                int nVal = 0;

                {
                    byte* p = (byte*)(void*)Scan0;

                    int nOffset = stride - b.Width * 3;
                    int nWidth = b.Width * 3;

                    for (int y = 0; y < b.Height; ++y)
                    {
                        for (int x = 0; x < nWidth; ++x)
                        {
                            // Each byte gets the same offset and is clamped below, e.g. 200 + 100
                            // = 300 is stored as 255, and 30 − 50 is stored as 0.
                            nVal = (int)(p[0] + nBrightness);

                            if (nVal < 0) nVal = 0;
                            if (nVal > 255) nVal = 255;

                            p[0] = (byte)nVal;

                            ++p;
                        }
                        p += nOffset;
                    }
                }

                b.UnlockBits(bmData);
            }

            return true;
        }


       

        /// <summary>
        /// Works on a clone and returns it, leaving the input unchanged. The kernel is 9 at the
        /// centre and −1 around it, scaled by factor 1.
        /// </summary>
        public static Bitmap Sharpen(Bitmap image)
        {
            // Only the clone is locked and written, so the caller's bitmap keeps its pixels.
            Bitmap sharpenImage = (Bitmap)image.Clone();
            int filterWidth = 3;
            int filterHeight = 3;
            int w = image.Width;
            int h = image.Height;

            double[,] filter = new double[filterWidth, filterHeight];

            // The weights add up to 9 − 8 = 1, so a flat area keeps its value: a field of 100
            // gives 900 − 800 = 100, while an edge pixel is pushed away from its neighbours.
            filter[0, 0] = filter[0, 1] = filter[0, 2] = filter[1, 0] = filter[1, 2] = filter[2, 0] = filter[2, 1] = filter[2, 2] = -1;
            filter[1, 1] = 9;
            
            double factor = 1.0;
            double bias = 0.0;
            // Results go into a separate buffer, so every neighbour is read from the unmodified
            // source bytes.
            Color[,] result = new Color[image.Width, image.Height];
            BitmapData sharpenImageData = sharpenImage.LockBits(new Rectangle(0,
            0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int bytes = sharpenImageData.Stride * h;
            byte[]
            sharpenImageBytes = new byte[bytes];
            // The whole padded buffer (Stride × height bytes) is copied out, so offsets below can
            // use Stride directly.
            Marshal.Copy(sharpenImageData.Scan0, sharpenImageBytes, 0, bytes);

            for (int x = 0; x < w; ++x)
            {
                for (int y = 0; y < h; ++y)
                {
                    double RValue = 0;
                    double GValue = 0;
                    double BValue = 0;

                    for (int filterX = 0; filterX < filterWidth; filterX++)
                    {
                        for (int filterY = 0; filterY < filterHeight; filterY++)
                        {
                            // Neighbours outside the image wrap around to the opposite edge: at x
                            // = 0 the left column reads (0 − 1 + 0 + w) % w = w − 1.
                            int imageX = (x - filterWidth / 2 + filterX + w) % w;
                            int imageY = (y - filterHeight / 2 + filterY + h) % h;
                            {
                                int byteOffset = imageY *
                                sharpenImageData.Stride + 3 * imageX;
                                RValue += sharpenImageBytes[byteOffset + 2] * filter[filterX, filterY];
                                GValue += sharpenImageBytes[byteOffset + 1] * filter[filterX, filterY];
                                BValue += sharpenImageBytes[byteOffset] * filter[filterX, filterY];
                            }
                            
                        }
                        // This clamp runs after each kernel column, so the value kept is the one
                        // stored after the last column, filterX = 2, when the sums cover all nine
                        // taps.
                        int r = Math.Min(Math.Max((int)(factor * RValue + bias), 0), 255);
                        int g = Math.Min(Math.Max((int)(factor * GValue + bias), 0), 255);
                        int b = Math.Min(Math.Max((int)(factor * BValue + bias), 0), 255);
                        result[x, y] = System.Drawing.Color.FromArgb(r, g, b);
                    }
                    
                }
            }
            // The results are written back only after every pixel has been computed, so no
            // neighbour is read after it has changed.
            for (int x = 0; x < w; ++x)
            {
                for (int y = 0; y < h; ++y)
                {
                    int byteOffset = y * sharpenImageData.Stride + 3 * x;
                    sharpenImageBytes[byteOffset + 2] = result[x, y].R;
                    sharpenImageBytes[byteOffset + 1] = result[x, y].G;
                    sharpenImageBytes[byteOffset] = result[x, y].B;
                }
            }
            // The padding bytes go back as they were read, because only pixel offsets were
            // overwritten.
            Marshal.Copy(sharpenImageBytes, 0, sharpenImageData.Scan0, bytes);


            sharpenImage.UnlockBits(sharpenImageData);
            return sharpenImage;
        }

        public static bool Contrast(Bitmap b, sbyte nContrast,float fWhiteThreshold)
        {
            if (nContrast < -100) return false;
            if (nContrast > 100) return false;

            double pixel = 0;
            // The factor is squared, so nContrast 50 gives 1.5² = 2.25, 0 gives 1, and −100 gives
            // 0, which flattens every channel to fWhiteThreshold × 255.
            double fContrast = (100.0 + nContrast) / 100.0;
            fContrast *= fContrast;

            unsafe
            {
                BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = bmData.Stride;
                System.IntPtr Scan0 = bmData.Scan0;

                {
                    byte* p = (byte*)(void*)Scan0;

                    int nOffset = stride - b.Width * 3;

                    byte red, green, blue;

                    for (int y = 0; y < b.Height; ++y)
                    {
                        for (int x = 0; x < b.Width; ++x)
                        {
                            blue = p[0];
                            green = p[1];
                            red = p[2];

                            // Each channel is scaled about the threshold as a pivot: with
                            // threshold 0.5 and factor 2.25, red 200 gives (0.784 − 0.5) × 2.25 +
                            // 0.5 = 1.14, so 291, which is clamped to 255.
                            pixel = (double)(((double)red) / 255.0);
                            pixel -= (double)fWhiteThreshold;
                            pixel *= (double)fContrast;
                            pixel += (double)fWhiteThreshold;
                            pixel *= 255;
                            if (pixel < 0) pixel = 0;
                            if (pixel > 255) pixel = 255;
                            p[2] = (byte)pixel;

                            pixel = (double)(((double)green) / 255.0);
                            pixel -= (double)fWhiteThreshold;
                            pixel *= (double)fContrast;
                            pixel += (double)fWhiteThreshold;
                            pixel *= 255;
                            if (pixel < 0) pixel = 0;
                            if (pixel > 255) pixel = 255;
                            p[1] = (byte)pixel;

                            pixel = (double)(((double)blue) / 255.0);
                            pixel -= (double)fWhiteThreshold;
                            pixel *= (double)fContrast;
                            pixel += (double)fWhiteThreshold;
                            pixel *= 255;
                            if (pixel < 0) pixel = 0;
                            if (pixel > 255) pixel = 255;
                            p[0] = (byte)pixel;

                            p += 3;
                        }
                        p += nOffset;
                    }
                }

                b.UnlockBits(bmData);
            }

            return true;
        }

        public static bool Gamma(Bitmap b, double red, double green, double blue)
        {
            if (red < .2 || red > 5) return false;
            if (green < .2 || green > 5) return false;
            if (blue < .2 || blue > 5) return false;

            // The lookup tables are built once per call, so the pixel loop only does an index
            // lookup for each channel.
            byte[] redGamma = new byte[256];
            byte[] greenGamma = new byte[256];
            byte[] blueGamma = new byte[256];

            for (int i = 0; i < 256; ++i)
            {
                // The exponent is 1/gamma, and 0.5 is added to round: with gamma 2, input 64 gives
                // 255 × (64/255)^0.5 ≈ 127.75, rounded to 128. A gamma above 1 brightens
                // mid-tones, and 0 and 255 map to themselves.
                redGamma[i] = (byte)Math.Min(255,
                    (int)((255.0 * Math.Pow(i / 255.0, 1.0 / red)) + 0.5));
                greenGamma[i] = (byte)Math.Min(255,
                    (int)((255.0 * Math.Pow(i / 255.0, 1.0 / green)) + 0.5));
                blueGamma[i] = (byte)Math.Min(255,
                    (int)((255.0 * Math.Pow(i / 255.0, 1.0 / blue)) + 0.5));
            }

            unsafe
            {
                BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = bmData.Stride;
                System.IntPtr Scan0 = bmData.Scan0;

                {
                    byte* p = (byte*)(void*)Scan0;

                    int nOffset = stride - b.Width * 3;

                    for (int y = 0; y < b.Height; ++y)
                    {
                        for (int x = 0; x < b.Width; ++x)
                        {
                            // Channels are read and written at the same offset, so each byte is
                            // replaced by its own table entry.
                            p[2] = redGamma[p[2]];
                            p[1] = greenGamma[p[1]];
                            p[0] = blueGamma[p[0]];

                            p += 3;
                        }
                        p += nOffset;
                    }
                }

                b.UnlockBits(bmData);
            }
            return true;
        }

        public static bool Color(Bitmap b, int red, int green, int blue)
        {
            if (red < -255 || red > 255) return false;
            if (green < -255 || green > 255) return false;
            if (blue < -255 || blue > 255) return false;

            


            unsafe
            {
                BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = bmData.Stride;
                System.IntPtr Scan0 = bmData.Scan0;

                {
                    byte* p = (byte*)(void*)Scan0;

                    int nOffset = stride - b.Width * 3;

                    int nPixel;

                    for (int y = 0; y < b.Height; ++y)
                    {
                        for (int x = 0; x < b.Width; ++x)
                        {
                            // Unlike Brightness, each channel gets its own offset, clamped to
                            // 0–255: red 250 + 20 gives 255, and green 10 − 30 gives 0.
                            nPixel = p[2] + red;

                            nPixel = Math.Max(nPixel, 0);
                            p[2] = (byte)Math.Min(255, nPixel);

                            nPixel = p[1] + green;

                            nPixel = Math.Max(nPixel, 0);
                            p[1] = (byte)Math.Min(255, nPixel);

                            nPixel = p[0] + blue;

                            nPixel = Math.Max(nPixel, 0);
                            p[0] = (byte)Math.Min(255, nPixel);

                            p += 3;
                        }
                        p += nOffset;
                    }
                }

                b.UnlockBits(bmData);
            }

            return true;
        }
    }
}
