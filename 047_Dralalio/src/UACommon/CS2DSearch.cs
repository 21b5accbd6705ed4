namespace UACommon
{
    using System.Collections.Generic;
    using System;
    using System.Drawing;

    /// <summary>
    /// zum suchen der position eines Strings in einem s2d
    /// </summary>
    public class CS2DSearch
    {
        #region Fields
        /// <summary>
        /// anzahl der Ziechen im OCR String
        /// </summary>
        private ushort nChrInfo = 0;
        /// <summary>
        /// Höhe des Scanns
        /// </summary>
        private uint nHeight = 0;
        /// <summary>
        /// breite des scanns
        /// </summary>
        private uint nWeight = 0;
        /// <summary>
        /// Informationen zu den einzelnen Zeichen
        /// </summary>
        private struct2G2[] chrInfo = null;
        /// <summary>
        /// Alle Zeichen als string
        /// </summary>
        private char[] szS2DStr = null;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// <see cref="CS2DSearch"/> class constructor
        /// </summary>
        public CS2DSearch()
        {
        }
        #endregion Constructors

        #region Private Method
        /// <summary>
        /// findet den Startpunkt der FIS Informationen
        /// </summary>
        /// <param name="All">alle ocr daten als bytearray</param>
        /// <returns>index des ende der Mark</returns>
        private int FindPosOfS2dMark(byte[] All)
        {
            // The marker is 23 bytes long, so the last start tested leaves i + 22 inside the
            // array.
            for (int i = 0; i < All.Length - 23; i++)
            {
                if (All[i] == (byte)':' && All[i + 1] == (byte)':' &&
                            All[i + 2] == (byte)':' && All[i + 3] == (byte)':' &&
                            All[i + 4] == (byte)':' && All[i + 5] == (byte)'~' &&
                            All[i + 6] == (byte)'~' && All[i + 7] == (byte)'~' &&
                            All[i + 8] == (byte)'~' && All[i + 9] == (byte)'~' &&
                            All[i + 10] == (byte)'S' && All[i + 11] == (byte)'2' &&
                            All[i + 12] == (byte)'D' && All[i + 13] == (byte)'~' &&
                            All[i + 14] == (byte)'~' && All[i + 15] == (byte)'~' &&
                            All[i + 16] == (byte)'~' && All[i + 17] == (byte)'~' &&
                            All[i + 18] == (byte)':' && All[i + 19] == (byte)':' &&
                            All[i + 20] == (byte)':' && All[i + 21] == (byte)':' &&
                            All[i + 22] == (byte)':'
                            )
                {
                    // Returns the index of the first byte after the marker, not the marker's
                    // start.
                    return i + 23;
                }
            }
            // -1 when the marker does not occur, including files shorter than 24 bytes.
            return -1;
        }
        #endregion Private Method



        #region Public Method

        /// <summary>
        /// lade alle informationen aus dem OCR String
        /// </summary>
        /// <param name="sTextName">OCR Dateiname</param>
        /// <param name="sIgnoreChar">zu ignorierende zeichen</param>
        /// <param name="sTextPath">unter welchen Path liegt der Name</param>
        /// <returns>true wenn alles in ordnung</returns>
        public bool Lade(string sTextName, char[] sIgnoreChar = null, string sTextPath = null)
        {
            // State is cleared first so that a file without a marker leaves nChrInfo at 0, and
            // Lade returns false.
            nChrInfo = 0;
            if (chrInfo != null)
            {
                chrInfo = null;
            }
            if (szS2DStr != null)
            {
                szS2DStr = null;
            }
            string path;
            if (string.IsNullOrEmpty(sTextPath))
            {
                path = sTextName;
            }
            else
            {
                // With a folder given, only the file name is kept and its extension is replaced,
                // e.g. "scan.tif" with folder "D:\ocr" reads "D:\ocr\scan.txt".
                path = sTextPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(sTextName) + ".txt";
            }
            // A missing or unreadable file throws here; the exception is not caught.
            byte[] All = System.IO.File.ReadAllBytes(path);

            int nCur = FindPosOfS2dMark(All);
            if (nCur != -1)
            {
                // The character array is sized by the bytes after the marker, 16 per record, which
                // is never less than the number of records.
                szS2DStr = new char[(All.Length - nCur) / 16];
                // Two bytes after the marker are skipped before the page size.
                nCur += 2;
                List<struct2G2> chrInfoLokal = new List<struct2G2>();
                // Width, then height, as 32-bit values in machine byte order.
                nWeight = BitConverter.ToUInt32(All, nCur);
                nCur += 4;
                nHeight = BitConverter.ToUInt32(All, nCur);
                nCur += 4;
                nChrInfo = 0;
                // Each record is 16 bytes: code, confidence, font, size, zone, second code and
                // four 16-bit edges. A trailing partial record throws while being read.
                while (nCur < All.Length)
                {
                    struct2G2 aktChar = new struct2G2();
                    aktChar.Code1 = BitConverter.ToChar(All, nCur);
                    nCur += 2;
                    aktChar.Confidence = All[nCur];
                    nCur++;
                    aktChar.Font = All[nCur];
                    nCur++;
                    aktChar.Size = All[nCur];
                    nCur++;
                    aktChar.Zone = All[nCur];
                    nCur++;

                    aktChar.Code2 = BitConverter.ToChar(All, nCur);
                    nCur += 2;
                    aktChar.Left = BitConverter.ToUInt16(All, nCur);
                    nCur += 2;
                    aktChar.Right = BitConverter.ToUInt16(All, nCur);
                    nCur += 2;
                    aktChar.Top = BitConverter.ToUInt16(All, nCur);
                    nCur += 2;
                    aktChar.Bottom = BitConverter.ToUInt16(All, nCur);
                    nCur += 2;

                    // Ignored characters are dropped completely, so they get no index in szS2DStr
                    // or chrInfo and both arrays stay aligned.
                    bool bIgnore = false;
                    if (sIgnoreChar != null)
                    {
                        bIgnore = false;
                        for (int i = 0; i < sIgnoreChar.Length; i++)
                        {
                            if (sIgnoreChar[i] == aktChar.Code1)
                            {
                                bIgnore = true;
                                break;
                            }
                        }
                    }


                    if (bIgnore)
                        continue;

                    szS2DStr[nChrInfo] = aktChar.Code1;
                    // From the third kept character on, a space takes the box of the character
                    // before it. This way a match that ends in a space still has a usable box.
                    if (nChrInfo > 1)
                    {
                        if (szS2DStr[nChrInfo] == ' ')
                        {
                            aktChar.Left = chrInfoLokal[nChrInfo - 1].Left;
                            aktChar.Right = chrInfoLokal[nChrInfo - 1].Right;
                            aktChar.Top = chrInfoLokal[nChrInfo - 1].Top;
                            aktChar.Bottom = chrInfoLokal[nChrInfo - 1].Bottom;
                        }
                    }
                    chrInfoLokal.Add(aktChar);

                    // nChrInfo is a ushort, so the count of kept characters is limited to 65535.
                    nChrInfo++;
                }
                chrInfo = chrInfoLokal.ToArray();
            }

            // False when the marker is missing or when every character was ignored.
            if (nChrInfo == 0)
                return false;
            return true;
        }

        /// <summary>
        /// sucht die übereinstimmung in einem String der maximale wert der Unterschiede ist nAbstand
        /// </summary>
        /// <param name="szTxtOrigin">String in dem gesucht wird</param>
        /// <param name="szSearchStr">String nach dem "gezieht"</param>
        /// <param name="nAbst">maximale anzahl unterschiede</param>
        /// <param name="bCaseSensitiv">gross und klein schreibung sensetiv</param>
        /// <returns>der gefundene Teilstring (kann kleiner sein als der gesuchte String</returns>
        public static string SearchLike(string szTxtOrigin, string szSearchStr, int nAbst, bool bCaseSensitiv)
        {
            // A text shorter than the search gives "", while a failed search below gives null.
            // Callers test both with IsNullOrEmpty.
            if (szTxtOrigin.Length < szSearchStr.Length)
                return "";

            Levenshtein l = new Levenshtein();
            string szTxt = szTxtOrigin;
            // Both sides are upper-cased here, so the distance check compares like with like.
            if (!bCaseSensitiv)
            {
                szTxt = szTxt.ToUpper();
                szSearchStr = szSearchStr.ToUpper();
            }

            l.bCaseSensitiv = bCaseSensitiv;
            l.bSpaceSensitiv = false;
            char[] schr = szSearchStr.ToCharArray();
            // The text length serves as the starting "worst" distance, since no window can differ
            // by more.
            int nMinAbst = szTxt.Length;
            char[] c = szTxt.ToCharArray();
            uint nIdxMax = 0;
            // Slides a window of the search's length over the text, e.g. text length 10 and search
            // length 4 gives 7 windows.
            for (uint i = 0; i < szTxt.Length - szSearchStr.Length + 1; i++)
            {
                // '?' in the search matches any character and '#' matches any digit, so patterns
                // cost nothing at those places.
                int nAbstand = l.Get(c, i, szSearchStr.Length, schr, schr.Length);
                // An exact match ends the scan at once, at the first such window.
                if (nAbstand == 0)
                {
                    return szTxtOrigin.Substring((int)i, szSearchStr.Length);
                }
                // Strictly less keeps the earliest window when distances tie.
                if (nAbstand < nMinAbst)
                {
                    nIdxMax = i;
                    nMinAbst = nAbstand;
                }
            }
            // The returned window is taken from the original text, so it keeps its original case.
            if (nAbst >= nMinAbst)
            {
                return szTxtOrigin.Substring((int)nIdxMax, szSearchStr.Length);
            }
            return null;
        }

        /// <summary>
        /// suche den String in eine vorgegebener Zone
        /// </summary>
        /// <param name="fBerX">Zone links (0->1)</param>
        /// <param name="fBerY">Zone oben (0->1)</param>
        /// <param name="fBerW">Zone breite (0->1)</param>
        /// <param name="fBerH">Zone höhe (0->1)</param>
        /// <param name="szSuchStr">der zu suchende String</param>
        /// <param name="fFoundX">das Ergebniss links</param>
        /// <param name="fFoundY">das Ergebniss oben</param>
        /// <param name="fFoundW">das Ergebnisss breite</param>
        /// <param name="fFoundH">das Ergebnisss höhe</param>
        /// <param name="nFehlerAllow">anzahl der zulässigen Fehler bei der suche</param>
        /// <param name="pFirstChrIndex">wenn >0 dann werden max. so viele Buchstaben am Anfang beim Suchen überschimmen</param>
        /// <param name="bCaseSensetive">case sensetive</param>
        /// <returns>true gefunden</returns>
        public bool GetRect(float fBerX, float fBerY, float fBerW, float fBerH, string szSuchStr, out float fFoundX, out float fFoundY, out float fFoundW, out float fFoundH, int nFehlerAllow = -1, int pFirstChrIndex = 0, bool bCaseSensetive = true)
        {
            fFoundW = fFoundY = fFoundX = fFoundH = 0;
            if (nChrInfo == 0)
                return false;
            if (string.IsNullOrEmpty(szSuchStr))
                return false;
            int nAb = 0;
            // -1 asks for an automatic tolerance.
            if (nFehlerAllow == -1)
            {
                // Page labels ("Seite", "page", "blatt") and the listed digit patterns must match
                // with no error. Everything else gets the length-based tolerance.
                if (!(!szSuchStr.Contains("Seite") && !szSuchStr.ToLower().StartsWith("page") && !szSuchStr.ToLower().StartsWith("blatt")
                    && !szSuchStr.StartsWith("DE #########") && !szSuchStr.StartsWith("DE#########")
                    && !szSuchStr.StartsWith("DE ### ### ###") && !szSuchStr.StartsWith("##/####/####")
                    && !szSuchStr.StartsWith("## #### ####") && !szSuchStr.StartsWith("###/####/####")
                    && !szSuchStr.StartsWith("### #### ####") && !szSuchStr.StartsWith("#####/#####")
                    && !szSuchStr.StartsWith("##### #####") && !szSuchStr.StartsWith("###/###/#####")
                    && !szSuchStr.StartsWith("### ### #####") && !szSuchStr.StartsWith("##/###/#####"))
                    || szSuchStr.StartsWith("## ### #####")
                    )
                {
                    nAb = 0;
                }
                else
                {
                    // E.g. a 14-character search allows 1 + 14 / 6 = 3 differences.
                    nAb = 1 + (szSuchStr.Length / 6);
                }
            }
            else
            {
                nAb = nFehlerAllow;
            }
            string szFound;
            uint nStartIdx = 0;
            string x;




            ushort[] pChrHigh = null;
            // A zone is only used when its width or height is above a tiny threshold; otherwise
            // the whole page is searched.
            if (fBerW > 0.00001 || fBerH > 0.00001)
            {

                // Maps each position of the zone string back to its chrInfo index. Line breaks are
                // marked with UInt16.MaxValue.
                pChrHigh = new ushort[2 * nChrInfo];
                Zone2Str(fBerX, fBerY, fBerW, fBerH, out szFound, 31999, 9999, pChrHigh);
                int i = 0;
                if (pFirstChrIndex != 0 && szFound.Length > pFirstChrIndex)
                    i = pFirstChrIndex;

                x = SearchLike(new string(szFound.ToCharArray(i, szFound.Length - i)), szSuchStr, nAb, bCaseSensetive);
                if (string.IsNullOrEmpty(x))
                {
                    pChrHigh = null;
                    return false;
                }
                // Takes the first occurrence of the matched text after the skipped characters,
                // which is the position used for the box.
                nStartIdx = Convert.ToUInt32(szFound.IndexOf(x, i));
                if (pFirstChrIndex != 0)
                    pFirstChrIndex += Convert.ToInt32(nStartIdx);
            }
            else
            {
                // The whole-page search follows bCaseSensetive as well.
                x = SearchLike(new string(szS2DStr), szSuchStr, nAb, bCaseSensetive);
                if (string.IsNullOrEmpty(x))
                {
                    pChrHigh = null;
                    return false;
                }
                // Positions in szS2DStr equal chrInfo indices, because Lade fills both in step.
                nStartIdx = Convert.ToUInt32(new string(szS2DStr).IndexOf(x));
            }
            RECT rResult = new RECT();
            // The bounds start inverted so that the first real box replaces them.
            rResult.left = rResult.top = 10000;
            rResult.right = rResult.bottom = 1;
            uint nK = 0;
            if (!string.IsNullOrEmpty(x))
            {
                // Covers as many characters as the search string has, which is also the length
                // SearchLike returns.
                for (uint j = nStartIdx; j < (nStartIdx + szSuchStr.Length); j++)
                {
                    // Skips line-break positions, whose index is UInt16.MaxValue.
                    if (pChrHigh != null && pChrHigh[j] > nChrInfo)
                        continue;
                    if (pChrHigh != null)
                        nK = pChrHigh[j];
                    else
                        nK = j;
                    // Characters whose four edges are all zero carry no position and are left out
                    // of the box.
                    if ((chrInfo[nK].Left + chrInfo[nK].Top + chrInfo[nK].Right + chrInfo[nK].Bottom) != 0)
                    {
                        rResult.left = Math.Min(chrInfo[nK].Left, rResult.left);
                        rResult.top = Math.Min(chrInfo[nK].Top, rResult.top);
                        rResult.right = Math.Max(chrInfo[nK].Right, rResult.right);
                        rResult.bottom = Math.Max(chrInfo[nK].Bottom, rResult.bottom);
                    }
                }
                // Converts pixels to fractions of the scan, e.g. left 300 of width 2400 gives
                // 0.125.
                fFoundX = ((float)rResult.left) / ((float)nWeight);
                fFoundW = Math.Abs((float)(rResult.right - rResult.left)) / ((float)nWeight);
                fFoundY = ((float)rResult.top) / ((float)nHeight);
                fFoundH = Math.Abs((float)(rResult.bottom - rResult.top)) / ((float)nHeight);

                if (pChrHigh != null)
                    pChrHigh = null;
                return true;
            }
            if (pChrHigh != null)
                pChrHigh = null;
            return false;
        }

        /// <summary>
        /// holt den Bereich als String und speichert das ganze als file
        /// </summary>
        /// <param name="przLeft">Linke Position 0->1</param>
        /// <param name="przTop">obere Position 0->1</param>
        /// <param name="przWidth">breite 0->1</param>
        /// <param name="przHeight">höhe 0->1</param>
        /// <param name="szOcrTextFileName">ocr Filename</param>
        /// <returns>true wenn alles ok</returns>
        public bool Zone2File(float przLeft, float przTop, float przWidth, float przHeight, string szOcrTextFileName)
        {

            if (nChrInfo != 0)
            {
                // A line break is written as three characters: NUL, CR and LF.
                char[] cNewLine = { (char)0, (char)'\r', (char)'\n' };
                System.IO.TextWriter OutF;
                try
                {
                    // If the output file cannot be created, the method returns false and writes
                    // nothing.
                    OutF = new System.IO.StreamWriter(szOcrTextFileName);
                }
                catch
                {
                    return false;
                }
                System.Drawing.Point P = new System.Drawing.Point(0, 0);
                RECT r = new RECT();
                // Fractions become pixels, e.g. 0.5 of width 2000 gives 1000.
                r.left = (int)(nWeight * przLeft);
                r.top = (int)(nHeight * przTop);
                r.right = r.left + (int)(nWeight * przWidth);
                r.bottom = r.top + (int)(nHeight * przHeight);
                System.Drawing.Rectangle rr = new System.Drawing.Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
                for (uint i = 0; i < nChrInfo; i++)
                {
                    System.Drawing.Point pLeftTop = new System.Drawing.Point(chrInfo[i].Left, chrInfo[i].Top);
                    System.Drawing.Point pRightBottom = new System.Drawing.Point(chrInfo[i].Right, chrInfo[i].Bottom);
                    char c = chrInfo[i].Code1;
                    // Only the character's top-left corner decides whether it lies in the zone.
                    if (rr.Contains(pLeftTop))
                    {
                        // A new line is assumed when a character starts left of the previous one's
                        // right edge and below its bottom edge.
                        if (P.X > pLeftTop.X)
                        {
                            if (P.Y < pLeftTop.Y)
                                OutF.Write(cNewLine, 0, 3);
                        }
                        P.X = pRightBottom.X;
                        P.Y = pRightBottom.Y;
                        OutF.Write(c);
                    }
                }
                // Close flushes the buffered text to the file.
                OutF.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// schreibt das Zone OCR Ergebnis in einen String
        /// </summary>
        /// <param name="przLeft">Linke Position 0->1</param>
        /// <param name="przTop">obere Position 0->1</param>
        /// <param name="przWidth">breite 0->1</param>
        /// <param name="przHeight">höhe 0->1</param>
        /// <param name="sResult">der Erbenissstring</param>
        /// <param name="nLen">die besetzte Länge</param>
        /// <param name="nLines">anzahl Zeilenumbrüche</param>
        /// <param name="S2dIdx">index des string</param>
        /// <returns>true wenn alles ok</returns>
        public bool Zone2Str(float przLeft, float przTop, float przWidth, float przHeight, out string sResult, uint nLen, uint nLines, ushort[] S2dIdx)
        {
            char[] sResultX = null;
            if (nChrInfo != 0)
            {
                // Twice the character count leaves room for the CR LF pairs added between lines.
                sResultX = new char[2 * nChrInfo];
                char[] cNewLine = { (char)0, (char)'\r', (char)'\n' };
                System.Drawing.Point P = new System.Drawing.Point(0, 0);
                uint nCharInRec = 0;
                uint nLen2 = 0;
                uint nCurLines = 0;
                RECT r = new RECT();
                r.left = (int)(nWeight * przLeft);
                r.top = (int)(nHeight * przTop);
                r.right = r.left + (int)(nWeight * przWidth);
                r.bottom = r.top + (int)(nHeight * przHeight);
                System.Drawing.Rectangle rr = new System.Drawing.Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
                for (ushort i = 0; i < nChrInfo; i++)
                {
                    System.Drawing.Point pLeftTop = new System.Drawing.Point(chrInfo[i].Left, chrInfo[i].Top);
                    System.Drawing.Point pRightBottom = new System.Drawing.Point(chrInfo[i].Right, chrInfo[i].Bottom);
                    char c = chrInfo[i].Code1;
                    if (rr.Contains(pLeftTop))
                    {
                        if (P.X > pLeftTop.X)
                        {
                            if (P.Y < pLeftTop.Y)
                            {
                                // Line breaks get UInt16.MaxValue in the index so that callers can
                                // tell them from real characters.
                                sResultX[nCharInRec] = '\r';
                                if (S2dIdx != null)
                                    S2dIdx[nCharInRec] = UInt16.MaxValue;
                                nCharInRec++;
                                // nLen counts the terminating NUL, so at most nLen - 1 characters
                                // are returned.
                                if (nCharInRec >= (nLen - 1))
                                {
                                    sResultX[nCharInRec] = (char)0;
                                    if (S2dIdx != null)
                                        S2dIdx[nCharInRec] = UInt16.MaxValue;
                                    sResult = new string(sResultX, 0, (int)nCharInRec);
                                    return true;
                                }
                                else
                                {
                                    sResultX[nCharInRec] = '\n';
                                    if (S2dIdx != null)
                                        S2dIdx[nCharInRec] = UInt16.MaxValue;
                                    nCharInRec++;
                                    if (S2dIdx != null && S2dIdx.Length <= nCharInRec)
                                    {
                                        sResult = "";
                                        return false;
                                    }
                                    // nLines caps how many line breaks are written before the text
                                    // is cut off.
                                    if (nCharInRec >= (nLen - 1) || nCurLines >= nLines)
                                    {
                                        sResultX[nCharInRec] = (char)0;
                                        if (S2dIdx != null)
                                            S2dIdx[nCharInRec] = UInt16.MaxValue;
                                        sResult = new string(sResultX, 0, (int)nCharInRec);
                                        return true;
                                    }
                                    nCurLines++;
                                }
                            }
                        }
                        P.X = pRightBottom.X;
                        P.Y = pRightBottom.Y;

                        sResultX[nCharInRec] = c;
                        if (S2dIdx != null)
                        {
                            // Each real character records its chrInfo index at the same position
                            // as in the string.
                            S2dIdx[nCharInRec] = i;
                            nLen2++;
                        }
                        nCharInRec++;
                        if (S2dIdx != null && S2dIdx.Length <= nCharInRec)
                        {
                            sResult = "";
                            return false;
                        }
                        if (nCharInRec >= (nLen - 1))
                        {
                            sResultX[nCharInRec] = (char)0;
                            sResult = new string(sResultX, 0, (int)nCharInRec);
                            return true;
                        }
                    }
                }
                // The returned string ends before the NUL, so its length equals the characters
                // written.
                sResultX[nCharInRec] = (char)0;
                sResult = new string(sResultX, 0, (int)nCharInRec);
                return true;
            }
            else
            {
                sResult = "";
                return false;
            }
        }

        /// <summary>
        /// die Zone als String zurückgeben
        /// </summary>
        /// <param name="przLeft">Linke Position 0->1</param>
        /// <param name="przTop">obere Position 0->1</param>
        /// <param name="przWidth">breite 0->1</param>
        /// <param name="przHeight">höhe 0->1</param>
        /// <param name="sResult">der Erbenissstring</param>
        /// <param name="nLen">die besetzte Länge</param>
        /// <param name="nLines">anzahl Zeilenumbrüche</param>
        /// <param name="nChrHigh">Zeichenindex zum S2d zurück</param>
        /// <returns>true wenn alles ok</returns>
        public bool Zone2Str2(float przLeft, float przTop, float przWidth, float przHeight, out string sResult, uint nLen, uint nLines, ushort[] nChrHigh)
        {
            ushort[] nS2DIdx = null;
            char[] sResultX = null;
            sResult = "";
            if (nChrInfo != 0)
            {
                // Fixed buffer of 65535 characters, independent of nChrInfo.
                sResultX = new char[ushort.MaxValue];
                char[] cNewLine = { (char)0, (char)'\r', (char)'\n' };
                System.Drawing.Point P = new System.Drawing.Point(0, 0);
                uint nCharInRec = 0;
                uint nSCharIdx = 0;
                uint nCurLines = 0;
                RECT r = new RECT();
				r.left = (int)(nWeight * przLeft);
				r.top = (int)(nHeight * przTop);
				// Right and bottom are clipped to the scan size.
				r.right = Math.Min(Convert.ToInt32(nWeight), r.left + (int)(nWeight * przWidth));
				r.bottom = Math.Min(Convert.ToInt32(nHeight), r.top + (int)(nHeight * przHeight));
                System.Drawing.Rectangle rr = new System.Drawing.Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
                // Starts with the first character's zone so that a zone change can be detected.
                Byte nZone = chrInfo[0].Zone;
                for (ushort i = 0; i < nChrInfo; i++)
                {
                    System.Drawing.Point pLeftTop = new System.Drawing.Point(chrInfo[i].Left, chrInfo[i].Top);
                    System.Drawing.Point pRightBottom = new System.Drawing.Point(chrInfo[i].Right, chrInfo[i].Bottom);
                    char c = chrInfo[i].Code1;
                    byte nThisZone = chrInfo[i].Zone;

                    if (rr.Contains(pLeftTop))
                    {
                        if (P.X > pLeftTop.X)
                        {
                            if (P.Y < pLeftTop.Y)
                            {
                                // In this variant a line break is a lone CR, not CR LF.
                                sResultX[nCharInRec] = '\r';
                                nCharInRec++;
                                nZone = chrInfo[i].Zone;

                                if (nCharInRec >= (nLen - 1) || nCurLines >= nLines)
                                {
                                    sResultX[nCharInRec] = (char)0;
                                    if (nS2DIdx != null)
                                        nS2DIdx[nCharInRec] = UInt16.MaxValue;
                                    sResult = new string(sResultX, 0, (int)nCharInRec);
                                    return true;
                                }
                                nCurLines++;
                            }
                        }
                        // A change of recognition zone also starts a new line.
                        if (nZone != chrInfo[i].Zone)
                        {
                            sResultX[nCharInRec] = '\r';
                            nCharInRec++;
                            nZone = chrInfo[i].Zone;
                        }

                        // Spaces do not move the reference point, so line detection relies on the
                        // last visible character.
                        if (c != ' ')
                        {
                            P.X = pRightBottom.X;
                            P.Y = pRightBottom.Y;
                        }
                        sResultX[nCharInRec] = c;
                        // nChrHigh receives the zone number at each position, not a chrInfo index.
                        nChrHigh[nCharInRec] = nThisZone;
                        if (nS2DIdx != null)
                        {
                            nS2DIdx[nCharInRec] = i;
                            nSCharIdx++;
                        }
                        nCharInRec++;
                        if (nCharInRec >= (nLen - 1))
                        {
                            sResultX[nCharInRec] = (char)0;
                            sResult = new string(sResultX, 0, (int)nCharInRec);
                            return true;
                        }
                    }
                }
                sResultX[nCharInRec] = (char)0;
                // The string ends before the NUL, so its length equals the characters written.
                sResult = new string(sResultX, 0, (int)nCharInRec);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Zeilenweise die werte aus OCR ausgeben
        /// </summary>
        /// <param name="fXa">links</param>
        /// <param name="fYa">oben</param>
        /// <param name="fXe">rechts</param>
        /// <param name="fYe">unten</param>
        /// <param name="cResult">ergebnis</param>
        /// <param name="nLen">länglte</param>
        /// <param name="nLines">anzahl zeilenumbrüche</param>
        /// <returns>true wenn ok</returns>
        public bool Line2Str2(float fXa, float fYa, float fXe, float fYe, out char[] cResult, ushort nLen, ushort nLines)
        {
            cResult = null;
            System.Drawing.Point pA = new System.Drawing.Point((int)(nWeight * fXa), (int)(nHeight * fYa));
			// The end X is an offset from the start, fXe times the width. The end Y is an absolute
			// fraction of the height. Both are clipped to the scan.
			System.Drawing.Point pE = new System.Drawing.Point((int)Math.Min(nWeight, pA.X + (nWeight * fXe)), (int)Math.Min(nHeight, (nHeight * fYe)));


			// The loop index is a ushort, so the character count must stay below UInt16.MaxValue.
			if (nChrInfo > 0 && nChrInfo < UInt16.MaxValue)
            {
                char[] cNewLine = { (char)0, (char)'\r', (char)'\n' };
                System.Drawing.Point P = new System.Drawing.Point(0, 0);
                ushort nSChars = 0;
                cResult = new char[2 * nChrInfo + 1];
                byte nZone = chrInfo[0].Zone;

                List<OCR_LINE> sortList = new List<OCR_LINE>();

                for (ushort i = 0; i < nChrInfo; i++)
                {
                    System.Drawing.Point pLeftTop = new System.Drawing.Point(chrInfo[i].Left, chrInfo[i].Top);
                    System.Drawing.Point pRightBottom = new System.Drawing.Point(chrInfo[i].Right, chrInfo[i].Bottom);
                    char c = chrInfo[i].Code1;
                    byte nThisZone = chrInfo[i].Zone;

                    // Takes characters whose left edge lies right of the start and up to the end
                    // X, and whose vertical extent contains the start Y. This forms a horizontal
                    // line through pA.Y.
                    if (pA.X < pLeftTop.X && pE.X >= pLeftTop.X && pA.Y <= pRightBottom.Y && pA.Y >= pLeftTop.Y)
                    {
                        OCR_LINE aktL = new OCR_LINE();
                        aktL.c = c;
                        aktL.x = pLeftTop.X;
                        aktL.y = pLeftTop.X;
                        aktL.w = Math.Max(0, pRightBottom.X - pLeftTop.X);
                        aktL.nZone = nThisZone;

                        sortList.Add(aktL);
                        cResult[nSChars] = c;
                        nSChars++;
                    }
                    // Stops two short of nLen to leave room in the result.
                    if (nSChars >= nLen - 2)
                    {
                        break;
                    }
                }
                if (nSChars != 0)
                {
                    // Orders the characters left to right by x. List.Sort is not stable, so
                    // characters with equal x may swap.
                    sortList.Sort();
                    SortOCRLine(nSChars, sortList.ToArray(), cResult);
                    if (sortList != null)
                        sortList = null;
                    return true;
                }
                else
                {
                    if (sortList != null)
                        sortList = null;
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// sortiert die übergebnen werte anhand der x methode
        /// </summary>
        /// <param name="nOcrChar">die Anzahl der OCR Zeichen</param>
        /// <param name="line">die einzelnen Zeichen</param>
        /// <param name="cResult">Das Ergebnis</param>
        private void SortOCRLine(ushort nOcrChar, OCR_LINE[] line, char[] cResult)
        {
            Array.Clear(cResult, 0, cResult.Length);
            int nCurZone = line[0].nZone;
            int nIstIdx = 0;
            int nW = 0;
            for (ushort i = 0; i < nOcrChar; i++)
            {
                // Gap spaces are only added from the third character on.
                if (i > 1)
                {
                    if (line[i - 1].w > 0)
                    {
                        // Spaces fill the gap by the previous width, with integer division. E.g.
                        // left edges 100 and 160 with a previous width of 10 give 60 / 20 = 3
                        // spaces.
                        nW = (line[i].x - line[i - 1].x) / (2 * line[i - 1].w);
                        for (int j = 0; j < nW && nIstIdx < cResult.Length - 2 * (nOcrChar - i) - 1; j++)
                        {
                            cResult[nIstIdx] = ' ';
                            nIstIdx++;
                        }
                    }
                }
                // A zone change inserts a CR before the character.
                if (nCurZone != line[i].nZone)
                {
                    cResult[nIstIdx] = '\r';
                    nIstIdx++;
                    nCurZone = line[i].nZone;
                }
                cResult[nIstIdx] = line[i].c;
                nIstIdx++;
            }
            cResult[nIstIdx] = '\0';
        }

		#endregion Public Method
	}
}
