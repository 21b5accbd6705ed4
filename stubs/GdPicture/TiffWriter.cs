// Stand-in helper of the GdPicture imaging stand-in: a plain baseline TIFF writer
// (uncompressed strips; bilevel, 8-bit grey or 24-bit RGB pages; several pages per file).
// It is used when the System.Drawing TIFF encoder of the runtime cannot write the pages
// (Mono's libgdiplus writes neither indexed pages nor multi-page TIFF).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GdPicture
{
    internal static class TiffWriter
    {
        public static void Write(IList<Bitmap> pages, Stream s)
        {
            BinaryWriter w = new BinaryWriter(s);
            long start = s.Position;
            w.Write((byte)'I'); w.Write((byte)'I'); w.Write((ushort)42);
            long nextIfdPtr = s.Position;
            w.Write(0u);
            foreach (Bitmap b in pages)
            {
                int width = b.Width, height = b.Height;
                int[] px = Pixels.GetArgb(b);
                byte[] data; ushort bps, spp, photometric;
                if (b.PixelFormat == PixelFormat.Format1bppIndexed)
                {
                    bps = 1; spp = 1; photometric = 0;   // WhiteIsZero: 1 = black
                    int rb = (width + 7) / 8;
                    data = new byte[rb * height];
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                            if (Pixels.Luma(px[y * width + x]) < 128) data[y * rb + (x >> 3)] |= (byte)(0x80 >> (x & 7));
                }
                else if (Pixels.IsGreyPalette(b))
                {
                    bps = 8; spp = 1; photometric = 1;   // BlackIsZero
                    data = new byte[width * height];
                    for (int i = 0; i < px.Length; i++) data[i] = Pixels.Luma(px[i]);
                }
                else
                {
                    bps = 8; spp = 3; photometric = 2;   // RGB
                    data = new byte[width * height * 3];
                    for (int i = 0; i < px.Length; i++)
                    {
                        data[3 * i] = (byte)(px[i] >> 16); data[3 * i + 1] = (byte)(px[i] >> 8); data[3 * i + 2] = (byte)px[i];
                    }
                }
                long dataPos = s.Position - start;
                w.Write(data);
                if ((s.Position & 1) != 0) w.Write((byte)0);
                long resPos = s.Position - start;
                WriteRational(w, b.HorizontalResolution > 0 ? b.HorizontalResolution : 96);
                WriteRational(w, b.VerticalResolution > 0 ? b.VerticalResolution : 96);
                long bpsPos = s.Position - start;
                if (spp == 3) { w.Write((ushort)8); w.Write((ushort)8); w.Write((ushort)8); w.Write((ushort)0); }

                long ifdPos = s.Position - start;
                long save = s.Position;
                s.Position = nextIfdPtr; w.Write((uint)ifdPos); s.Position = save;

                List<uint[]> e = new List<uint[]>
                {
                    new uint[] { 254, 4, 1, 0 },
                    new uint[] { 256, 4, 1, (uint)width },
                    new uint[] { 257, 4, 1, (uint)height },
                    spp == 3 ? new uint[] { 258, 3, 3, (uint)bpsPos } : new uint[] { 258, 3, 1, bps },
                    new uint[] { 259, 3, 1, 1 },
                    new uint[] { 262, 3, 1, photometric },
                    new uint[] { 273, 4, 1, (uint)dataPos },
                    new uint[] { 277, 3, 1, spp },
                    new uint[] { 278, 4, 1, (uint)height },
                    new uint[] { 279, 4, 1, (uint)data.Length },
                    new uint[] { 282, 5, 1, (uint)resPos },
                    new uint[] { 283, 5, 1, (uint)resPos + 8 },
                    new uint[] { 296, 3, 1, 2 },
                };
                w.Write((ushort)e.Count);
                foreach (uint[] t in e)
                {
                    w.Write((ushort)t[0]); w.Write((ushort)t[1]); w.Write(t[2]);
                    if (t[1] == 3 && t[2] == 1) { w.Write((ushort)t[3]); w.Write((ushort)0); } else w.Write(t[3]);
                }
                nextIfdPtr = s.Position;
                w.Write(0u);
            }
            w.Flush();
        }

        static void WriteRational(BinaryWriter w, float v)
        {
            w.Write((uint)Math.Round(v * 100)); w.Write(100u);
        }
    }
}
