// Added for the build: the CHelpers members that read text and positions from a page's OCR file
// (callers in 035 RuleDesigner, 041 WebDocAccess, 047 UACommonUD and RuleProcessingOCR). The OCR
// file holds the page text, then the marker ":::::~~~~~S2D~~~~~:::::", two bytes, the page width
// and height (32 bit) and one 16-byte record per character: code (UTF-16), confidence, font, size,
// zone, second code, left, right, top, bottom (16 bit each) - the layout Dralalio's CS2DSearch
// reads. Areas and results are fractions (0..1) of the page width and height, except for
// GetIndexFieldRectFromDocExt and FindIdxFieldValueInPage (viewer highlighting, 007/029, and the
// classifier, 047) and GetWordBoxesFromOcrFile (goods-receipt matching, 047), which give the boxes
// in pixels of the page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace common_cs
{
    public partial class CHelpers
    {
        private const string S2D_MARK = ":::::~~~~~S2D~~~~~:::::";

        // One character of the OCR file with its box in pixels.
        private struct S2DChar
        {
            public char Code;
            public int Left, Right, Top, Bottom;
            public bool HasBox { get { return Left + Right + Top + Bottom != 0; } }
        }

        // The characters and page size of an OCR file; false when the file or its position data
        // is missing. A file name without the marker data is tried as "<name>.txt" beside it.
        private static bool ReadS2D(string sFile, out List<S2DChar> chars, out int nWidth, out int nHeight)
        {
            chars = new List<S2DChar>();
            nWidth = nHeight = 0;
            if (string.IsNullOrEmpty(sFile))
                return false;
            if (!File.Exists(sFile) || !string.Equals(Path.GetExtension(sFile), ".txt", StringComparison.OrdinalIgnoreCase))
            {
                string sTxt = Path.ChangeExtension(sFile, ".txt");
                if (File.Exists(sTxt))
                    sFile = sTxt;
            }
            if (!File.Exists(sFile))
                return false;
            byte[] all = File.ReadAllBytes(sFile);
            byte[] mark = Encoding.ASCII.GetBytes(S2D_MARK);
            int nCur = -1;
            for (int i = 0; i + mark.Length <= all.Length && nCur < 0; i++)
            {
                int k = 0;
                while (k < mark.Length && all[i + k] == mark[k])
                    k++;
                if (k == mark.Length)
                    nCur = i + mark.Length;
            }
            if (nCur < 0 || nCur + 10 > all.Length)
                return false;
            nCur += 2;
            nWidth = (int)BitConverter.ToUInt32(all, nCur);
            nHeight = (int)BitConverter.ToUInt32(all, nCur + 4);
            nCur += 8;
            while (nCur + 16 <= all.Length)
            {
                chars.Add(new S2DChar
                {
                    Code = BitConverter.ToChar(all, nCur),
                    Left = BitConverter.ToUInt16(all, nCur + 8),
                    Right = BitConverter.ToUInt16(all, nCur + 10),
                    Top = BitConverter.ToUInt16(all, nCur + 12),
                    Bottom = BitConverter.ToUInt16(all, nCur + 14)
                });
                nCur += 16;
            }
            return nWidth > 0 && nHeight > 0 && chars.Count > 0;
        }

        // The text inside the area: characters whose box centre lies in it, in reading order.
        // Line ends become "\r\n" when bMultiLine, otherwise a blank. index[i] is the position in
        // chars of the i-th character of the text (-1 for inserted separators).
        private static string ZoneText(List<S2DChar> chars, int nWidth, int nHeight, float x, float y, float w, float h,
            bool bMultiLine, List<int> index)
        {
            bool bWholePage = w <= 0.00001f && h <= 0.00001f;
            float left = x * nWidth, top = y * nHeight, right = (x + w) * nWidth, bottom = (y + h) * nHeight;
            StringBuilder sb = new StringBuilder();
            bool bBreak = false;
            int nLastBottom = -1;
            for (int i = 0; i < chars.Count; i++)
            {
                S2DChar c = chars[i];
                if (c.Code == '\r' || c.Code == '\n')
                {
                    bBreak = true;
                    continue;
                }
                if (!c.HasBox)
                    continue;
                float cx = (c.Left + c.Right) / 2f, cy = (c.Top + c.Bottom) / 2f;
                if (!bWholePage && (cx < left || cx > right || cy < top || cy > bottom))
                    continue;
                // A character that starts below the previous one is on a new line.
                if (nLastBottom >= 0 && c.Top > nLastBottom)
                    bBreak = true;
                if (bBreak && sb.Length > 0)
                {
                    string sep = bMultiLine ? "\r\n" : " ";
                    sb.Append(sep);
                    for (int k = 0; k < sep.Length; k++)
                        index?.Add(-1);
                }
                bBreak = false;
                sb.Append(c.Code);
                index?.Add(i);
                nLastBottom = c.Bottom;
            }
            return sb.ToString();
        }

        /// <summary>
        /// The text of the OCR file inside the area (fractions of the page) on one line, at most
        /// nMaxLength characters, into sbText. Returns the number of characters; 0 when the file
        /// has no position data. sTempFile is not needed.
        /// </summary>
        public static int GetTextFromRectangle(string sOcrFile, string sTempFile, float x, float y, float w, float h, StringBuilder sbText, int nMaxLength)
        {
            return GetTextFromRectangleEx(sOcrFile, sTempFile, 0, x, y, w, h, sbText, nMaxLength);
        }

        /// <summary>
        /// As GetTextFromRectangle; nMultiLine 1 keeps the line ends ("\r\n").
        /// </summary>
        public static int GetTextFromRectangleEx(string sOcrFile, string sTempFile, int nMultiLine, float x, float y, float w, float h, StringBuilder sbText, int nMaxLength)
        {
            if (sbText == null)
                return 0;
            sbText.Clear();
            List<S2DChar> chars;
            int nWidth, nHeight;
            if (!ReadS2D(sOcrFile, out chars, out nWidth, out nHeight))
                return 0;
            string s = ZoneText(chars, nWidth, nHeight, x, y, w, h, nMultiLine == 1, null);
            if (nMaxLength >= 0 && s.Length > nMaxLength)
                s = s.Substring(0, nMaxLength);
            sbText.Append(s);
            return s.Length;
        }

        /// <summary>
        /// Looks for sText inside the area of the OCR file ('#' stands for any digit; an empty
        /// area means the whole page) and gives the box of its nOccurrence-th hit (0 = first) as
        /// fractions of the page. 1 when found, 0 when not.
        /// </summary>
        public static int GetRectangleFromText(string sText, string sOcrFile, float x, float y, float w, float h,
            out float fFoundX, out float fFoundY, out float fFoundW, out float fFoundH, int nOccurrence)
        {
            fFoundX = fFoundY = fFoundW = fFoundH = 0;
            List<S2DChar> chars;
            int nWidth, nHeight;
            if (string.IsNullOrEmpty(sText) || !ReadS2D(sOcrFile, out chars, out nWidth, out nHeight))
                return 0;
            List<int> index = new List<int>();
            string sZone = ZoneText(chars, nWidth, nHeight, x, y, w, h, false, index);
            int nHit = 0;
            for (int start = 0; start + sText.Length <= sZone.Length; start++)
            {
                int k = 0;
                while (k < sText.Length && (sText[k] == sZone[start + k] || (sText[k] == '#' && char.IsDigit(sZone[start + k]))))
                    k++;
                if (k < sText.Length)
                    continue;
                if (nHit++ < nOccurrence)
                    continue;
                int left = int.MaxValue, top = int.MaxValue, right = 0, bottom = 0;
                for (int j = start; j < start + sText.Length; j++)
                {
                    if (index[j] < 0)
                        continue;
                    S2DChar c = chars[index[j]];
                    left = Math.Min(left, c.Left);
                    top = Math.Min(top, c.Top);
                    right = Math.Max(right, c.Right);
                    bottom = Math.Max(bottom, c.Bottom);
                }
                if (left == int.MaxValue)
                    return 0;
                fFoundX = (float)left / nWidth;
                fFoundY = (float)top / nHeight;
                fFoundW = (float)(right - left) / nWidth;
                fFoundH = (float)(bottom - top) / nHeight;
                return 1;
            }
            return 0;
        }
        // The box (pixels) of the characters index[start .. start+len-1]; false when none has a box.
        private static bool UnionBox(List<S2DChar> chars, List<int> index, int start, int len, out System.Drawing.Rectangle box)
        {
            int left = int.MaxValue, top = int.MaxValue, right = 0, bottom = 0;
            for (int j = start; j < start + len; j++)
            {
                if (index[j] < 0)
                    continue;
                S2DChar c = chars[index[j]];
                left = Math.Min(left, c.Left);
                top = Math.Min(top, c.Top);
                right = Math.Max(right, c.Right);
                bottom = Math.Max(bottom, c.Bottom);
            }
            box = left == int.MaxValue ? System.Drawing.Rectangle.Empty : System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
            return left != int.MaxValue;
        }

        /// <summary>
        /// Finds sValue (case ignored) in the page text of the OCR file from text position nFrom
        /// on and gives its box in pixels and in nTo the text position after the hit, so the next
        /// call can go on from there. nType (kind of index field) does not change the search.
        /// 1 when found, 0 when not.
        /// </summary>
        public static int GetIndexFieldRectFromDocExt(string sValue, int nType, string sOcrFile, out int nLeft, out int nTop, out int nRight, out int nBottom,
            ref int nFrom, ref int nTo)
        {
            nLeft = nTop = nRight = nBottom = 0;
            List<S2DChar> chars;
            int nWidth, nHeight;
            if (string.IsNullOrEmpty(sValue) || !ReadS2D(sOcrFile, out chars, out nWidth, out nHeight))
                return 0;
            List<int> index = new List<int>();
            string sText = ZoneText(chars, nWidth, nHeight, 0, 0, 0, 0, false, index);
            int nStart = nFrom < 0 || nFrom > sText.Length ? 0 : nFrom;
            int nPos = sText.IndexOf(sValue, nStart, StringComparison.CurrentCultureIgnoreCase);
            System.Drawing.Rectangle box;
            if (nPos < 0 || !UnionBox(chars, index, nPos, sValue.Length, out box))
                return 0;
            nLeft = box.Left;
            nTop = box.Top;
            nRight = box.Right;
            nBottom = box.Bottom;
            nFrom = nPos;
            nTo = nPos + sValue.Length;
            return 1;
        }

        /// <summary>
        /// The words of the OCR file's page in reading order with their boxes in pixels. A word ends
        /// at a blank, a line end, a character without a box, a new line (a character below the
        /// previous one) or a gap wider than half the character height. Null when the file has no
        /// position data.
        /// </summary>
        public static List<KeyValuePair<string, System.Drawing.Rectangle>> GetWordBoxesFromOcrFile(string sOcrFile)
        {
            List<S2DChar> chars;
            int nWidth, nHeight;
            if (!ReadS2D(sOcrFile, out chars, out nWidth, out nHeight))
                return null;
            List<KeyValuePair<string, System.Drawing.Rectangle>> words = new List<KeyValuePair<string, System.Drawing.Rectangle>>();
            StringBuilder sb = new StringBuilder();
            System.Drawing.Rectangle box = System.Drawing.Rectangle.Empty;
            foreach (S2DChar c in chars)
            {
                bool bSeparator = char.IsWhiteSpace(c.Code) || !c.HasBox;
                if (sb.Length > 0 && (bSeparator || c.Top > box.Bottom || c.Left - box.Right > (c.Bottom - c.Top) / 2))
                {
                    words.Add(new KeyValuePair<string, System.Drawing.Rectangle>(sb.ToString(), box));
                    sb.Clear();
                }
                if (bSeparator)
                    continue;
                System.Drawing.Rectangle r = System.Drawing.Rectangle.FromLTRB(c.Left, c.Top, c.Right, c.Bottom);
                box = sb.Length == 0 ? r : System.Drawing.Rectangle.Union(box, r);
                sb.Append(c.Code);
            }
            if (sb.Length > 0)
                words.Add(new KeyValuePair<string, System.Drawing.Rectangle>(sb.ToString(), box));
            return words;
        }

        /// <summary>
        /// Adds the box (pixels) of every place where sValue stands in the page text of the OCR
        /// file to lstFound; bCaseSensitive false ignores case. True when it was found at least
        /// once. sSyncDir is not needed.
        /// </summary>
        public static bool FindIdxFieldValueInPage(string sValue, List<System.Drawing.Rectangle> lstFound, bool bCaseSensitive, string sOcrFile, string sSyncDir)
        {
            List<S2DChar> chars;
            int nWidth, nHeight;
            if (string.IsNullOrEmpty(sValue) || lstFound == null || !ReadS2D(sOcrFile, out chars, out nWidth, out nHeight))
                return false;
            List<int> index = new List<int>();
            string sText = ZoneText(chars, nWidth, nHeight, 0, 0, 0, 0, false, index);
            StringComparison cmp = bCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            bool bFound = false;
            for (int nPos = sText.IndexOf(sValue, cmp); nPos >= 0; nPos = sText.IndexOf(sValue, nPos + sValue.Length, cmp))
            {
                System.Drawing.Rectangle box;
                if (UnionBox(chars, index, nPos, sValue.Length, out box))
                {
                    lstFound.Add(box);
                    bFound = true;
                }
                if (nPos + sValue.Length >= sText.Length)
                    break;
            }
            return bFound;
        }
    }
}
