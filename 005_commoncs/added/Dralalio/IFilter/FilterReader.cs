// Own code missing from the source: FilterReader, which OCR reads the text of Office files with.
// Written from that caller and the IFilter declarations beside it (src/Dralalio/IFilter): it loads
// the Windows IFilter registered for the file (LoadIFilter, query.dll) and collects the text of its
// chunks. Where no IFilter can be loaded (no query.dll, as under Mono on Linux, or no filter for
// the type) ValidFilter is false and the caller takes its own fallback.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Dralalio.IFilter
{
    /// <summary>Reads the plain text that the file's IFilter yields.</summary>
    public class FilterReader : TextReader
    {
        [DllImport("query.dll", CharSet = CharSet.Unicode)]
        private static extern int LoadIFilter(string pwcsPath, IntPtr pUnkOuter, [MarshalAs(UnmanagedType.IUnknown)] out object ppIUnk);

        private IFilter _filter;
        private string _text;
        private int _pos;

        public FilterReader(string fileName)
        {
            try
            {
                object unk;
                if (LoadIFilter(fileName, IntPtr.Zero, out unk) != 0 || !(unk is IFilter))
                    return;
                IFilter filter = (IFilter)unk;
                IFILTER_FLAGS flags;
                IFILTER_INIT init = IFILTER_INIT.CANON_PARAGRAPHS | IFILTER_INIT.HARD_LINE_BREAKS | IFILTER_INIT.CANON_HYPHENS
                    | IFILTER_INIT.CANON_SPACES | IFILTER_INIT.APPLY_INDEX_ATTRIBUTES | IFILTER_INIT.INDEXING_ONLY;
                if (filter.Init(init, 0, IntPtr.Zero, out flags) != IFilterReturnCode.S_OK)
                {
                    Marshal.ReleaseComObject(filter);
                    return;
                }
                _filter = filter;
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
            catch (COMException) { }
            catch (InvalidCastException) { }
        }

        /// <summary>True when an IFilter for the file was loaded and initialised.</summary>
        public bool ValidFilter
        {
            get { return _filter != null; }
        }

        private string Text
        {
            get
            {
                if (_text == null)
                    _text = Extract();
                return _text;
            }
        }

        /// <summary>Text of all text chunks; a break between chunks becomes a blank or a line end.</summary>
        private string Extract()
        {
            StringBuilder sb = new StringBuilder();
            if (_filter == null)
                return "";
            char[] buf = new char[4096];
            while (true)
            {
                STAT_CHUNK chunk;
                IFilterReturnCode rc = _filter.GetChunk(out chunk);
                if (rc != IFilterReturnCode.S_OK)
                    break;
                if ((chunk.flags & CHUNKSTATE.CHUNK_TEXT) == 0)
                    continue;
                if (sb.Length > 0)
                {
                    if (chunk.breakType == CHUNK_BREAKTYPE.CHUNK_EOP || chunk.breakType == CHUNK_BREAKTYPE.CHUNK_EOC)
                        sb.AppendLine();
                    else if (chunk.breakType != CHUNK_BREAKTYPE.CHUNK_NO_BREAK)
                        sb.Append(' ');
                }
                while (true)
                {
                    uint n = (uint)buf.Length;
                    rc = _filter.GetText(ref n, buf);
                    if (rc != IFilterReturnCode.S_OK && rc != IFilterReturnCode.FILTER_S_LAST_TEXT)
                        break;
                    sb.Append(buf, 0, (int)Math.Min(n, (uint)buf.Length));
                    if (rc == IFilterReturnCode.FILTER_S_LAST_TEXT)
                        break;
                }
            }
            return sb.ToString();
        }

        public override int Peek()
        {
            return _pos < Text.Length ? Text[_pos] : -1;
        }

        public override int Read()
        {
            return _pos < Text.Length ? Text[_pos++] : -1;
        }

        public override string ReadToEnd()
        {
            string rest = Text.Substring(_pos);
            _pos = Text.Length;
            return rest;
        }

        protected override void Dispose(bool disposing)
        {
            if (_filter != null)
            {
                Marshal.ReleaseComObject(_filter);
                _filter = null;
            }
            base.Dispose(disposing);
        }
    }
}
