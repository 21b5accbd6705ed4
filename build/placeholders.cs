// Writes the prebuilt .resources files that stand in for the designer and Properties resources
// the tree lacks (see README "Project files"): blank, transparent images and icons of the size the
// designer implies, empty lists, and texts. The list of files and entries is build/placeholders.txt.
//
//   mcs -r:System.Drawing -r:System.Windows.Forms -out:/tmp/placeholders.exe build/placeholders.cs
//   xvfb-run -a mono /tmp/placeholders.exe build/placeholders.txt
//
// placeholders.txt: "> path" starts a file (relative to the repository root); each entry line is
// "key<TAB>kind<TAB>arguments"; "#" starts a comment line. Kinds:
//   bmp W H [white]   blank bitmap (transparent, or white for a page image)
//   ico W H           blank icon
//   ils N W H         image list stream with N blank images of W x H
//   list              empty List<string>
//   str TEXT          text (\n for a line break)
//   txt FILE          text read from FILE (relative to the repository root)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

class Placeholders
{
    // Mono cannot serialize an ImageListStreamer, so its stream ("Data": "MSFt" and the
    // run-length coded image list header with one 32-bit bitmap) is written here.
    [Serializable]
    class ImageStream : ISerializable
    {
        public byte[] Data;
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(ImageListStreamer));
            info.AddValue("Data", Data);
        }
    }

    static Bitmap Blank(int w, int h, bool white)
    {
        var b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
        using (var g = Graphics.FromImage(b))
            g.Clear(white ? Color.White : Color.Transparent);
        return b;
    }

    static Icon BlankIcon(int w, int h)
    {
        var ms = new MemoryStream();
        var bw = new BinaryWriter(ms);
        int xor = w * h * 4, and = ((w + 31) / 32) * 4 * h;
        bw.Write((short)0); bw.Write((short)1); bw.Write((short)1);
        bw.Write((byte)(w >= 256 ? 0 : w)); bw.Write((byte)(h >= 256 ? 0 : h)); bw.Write((byte)0); bw.Write((byte)0);
        bw.Write((short)1); bw.Write((short)32); bw.Write(40 + xor + and); bw.Write(22);
        bw.Write(40); bw.Write(w); bw.Write(h * 2); bw.Write((short)1); bw.Write((short)32);
        bw.Write(0); bw.Write(xor + and); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
        bw.Write(new byte[xor]);
        for (int i = 0; i < and; i++) bw.Write((byte)0xFF);
        bw.Flush();
        ms.Position = 0;
        return new Icon(ms);
    }

    static ImageStream BlankImageList(int n, int cx, int cy)
    {
        var ms = new MemoryStream();
        var bw = new BinaryWriter(ms);
        bw.Write((ushort)0x4C49); bw.Write((ushort)0x101); bw.Write((short)n); bw.Write((short)n);
        bw.Write((short)4); bw.Write((short)cx); bw.Write((short)cy);
        bw.Write(-1); bw.Write((ushort)0x20);
        for (int i = 0; i < 4; i++) bw.Write((short)-1);
        int w = cx * 4, h = cy * ((n + 3) / 4), bits = w * h * 4;
        bw.Write((byte)'B'); bw.Write((byte)'M'); bw.Write(54); bw.Write(0); bw.Write(54);
        bw.Write(40); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)32);
        bw.Write(0); bw.Write(bits); bw.Write(2835); bw.Write(2835); bw.Write(0); bw.Write(0);
        bw.Write(new byte[bits]);
        bw.Flush();
        byte[] raw = ms.ToArray();
        var o = new MemoryStream();
        o.Write(new byte[] { (byte)'M', (byte)'S', (byte)'F', (byte)'t' }, 0, 4);
        for (int i = 0; i < raw.Length;)
        {
            int j = i;
            while (j < raw.Length && raw[j] == raw[i] && j - i < 255) j++;
            o.WriteByte((byte)(j - i));
            o.WriteByte(raw[i]);
            i = j;
        }
        return new ImageStream { Data = o.ToArray() };
    }

    static object Value(string[] p, string root)
    {
        switch (p[1])
        {
            case "bmp": return Blank(int.Parse(p[2]), int.Parse(p[3]), p.Length > 4 && p[4] == "white");
            case "ico": return BlankIcon(int.Parse(p[2]), int.Parse(p[3]));
            case "ils": return BlankImageList(int.Parse(p[2]), int.Parse(p[3]), int.Parse(p[4]));
            case "list": return new List<string>();
            case "str": return p.Length > 2 ? p[2].Replace("\\n", "\n") : "";
            case "txt": return File.ReadAllText(Path.Combine(root, p[2]));
        }
        throw new InvalidDataException("unknown kind " + p[1]);
    }

    static void Main(string[] args)
    {
        string spec = Path.GetFullPath(args[0]);
        string root = Path.GetDirectoryName(Path.GetDirectoryName(spec));
        var files = new List<KeyValuePair<string, List<string[]>>>();
        foreach (string line in File.ReadAllLines(spec))
        {
            if (line.Trim() == "" || line.StartsWith("#")) continue;
            if (line.StartsWith("> "))
                files.Add(new KeyValuePair<string, List<string[]>>(line.Substring(2).Trim(), new List<string[]>()));
            else
                files[files.Count - 1].Value.Add(line.Split('\t'));
        }
        foreach (var f in files)
        {
            string path = Path.Combine(root, f.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var w = new ResourceWriter(path))
                foreach (string[] p in f.Value)
                {
                    object v = Value(p, root);
                    if (v is ImageStream)
                    {
                        // recorded under the type it deserializes to, not the writer's own class
                        var bytes = new MemoryStream();
                        new BinaryFormatter().Serialize(bytes, v);
                        w.AddResourceData(p[0], typeof(ImageListStreamer).AssemblyQualifiedName, bytes.ToArray());
                    }
                    else
                        w.AddResource(p[0], v);
                }
            Console.WriteLine(f.Key + ": " + f.Value.Count);
        }
    }
}
