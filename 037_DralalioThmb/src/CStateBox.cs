/*
 * Builds small legend bitmaps made of a row of equal boxes framed by light gray lines, with
 * resource icons placed into the boxes by index. Both public builders work the same way. They work
 * out the image size from the number of boxes, draw the top and bottom lines and the vertical
 * separators, then place icons through DrowImageOn. The page builder also puts a prefix image on
 * the left, and for errors it returns the prefix with a red warning box instead of the grid. Each
 * result is stored in a static dictionary, so only the first call for a key draws and every later
 * call gets that same Image object. All box positions depend on the shared pen width and border
 * constants, so changing them moves the separators and icon positions together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using System.Data.SqlClient;

using UaManagement;
using System.Drawing.Drawing2D;
using Dralalio.UACommonUD.ToolTipLegende;

namespace Dralalio.Thmb
{

    /// <summary>
    /// Klasse beinhaltet Image aufbereitung und Zusamenstellung für die Übersichtsboxen die in ThumbBox und ThumbSepa angezeigt werden.
    /// </summary>
    public class CStateBox
    {
        //Konstanten

        //Zeilenstarche der Farben
        private static int _iPenWidth = 1; //16 px Boxen mit 1 px Border
        /// <summary>
        /// Subtracted twice from the box height, so the inner box side is the height minus 4: 16
        /// gives 12 for page legends and 17 gives 13 for document legends.
        /// </summary>
        private static int _iTopBottomClearBorder = 2;//Box Oben und Unten enden 2px vor dem gesamt Rand

        //Höhe der Legendenboxen
        private static int _iBoxHightDoc = 17;
        /// <summary>
        /// Page boxes are one pixel smaller than document boxes, so page images are 14 pixels high
        /// and document images 15.
        /// </summary>
        private static int _iBoxHightPage = 16;

        //für Error,Status & Annotation
        private static Image _imgPrefix = Properties.Resources.ImagePrefix22;
        /// <summary>
        /// Page legends with an origin value and no error get this prefix; the others, including
        /// the error image, get _imgPrefix.
        /// </summary>
        private static Image _imgPrefixOrig = Properties.Resources.ImagePrefix8;

        //Die Images werden zur Laufzeit in einem Dictionary gespeichert.
        private static Dictionary<string, Image> _DicPageLegendImages = new Dictionary<string, Image>();
        /// <summary>
        /// Entries are only ever added, and the same Image instance is handed to every caller with
        /// that key.
        /// </summary>
        private static Dictionary<string, Image> _DicDocLegendImages = new Dictionary<string, Image>();


        /// <summary>
        /// Image Zusammensetzen für Page.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="bOrigin"></param>
        /// <param name="bText"></param>
        /// <param name="bAnno"></param>
        /// <param name="bErr"></param>
        /// <returns></returns>
        public static Image BuildPageLegendeImg(Control ctrl, bool? bOrigin, bool bText, bool bAnno, bool bErr)
        {
            #region Dictionary keybildung
            // Error images ignore the other flags, so every error call shares this one key.
            string strKey = "ErrImg";

            if (!bErr)
            {
                // Origin has three states, with a space for null, so the key always has three
                // characters: origin null, text true, anno false gives " 10".
                char cOrigin = bOrigin.HasValue ? (bOrigin.Value == true ? '1' : '0') : ' ';

                strKey = string.Format("{0}{1}{2}", cOrigin, bText == true ? '1' : '0', bAnno == true ? '1' : '0');
            }

            // A cache hit returns the stored image without any drawing.
            if (_DicPageLegendImages.ContainsKey(strKey))
                return _DicPageLegendImages[strKey];
            #endregion
             
            int nBoxHight = _iBoxHightPage;

            // Without an origin the two boxes are text at index 0 and annotation at index 1.
            int iBoxesAnz = 2; //Status, Fixed oder RO,Export
            int iCaseWidth = 0;
            int iBordWth;
            int iImgPrefixWth = 0;
            // The origin box, when present, is always the first box.
            int iBoxNoOrigin = 0;
            int iInscBox_Text = 0;
            int iInscBox_Anno = 1;

            //Bestimmen Anzahl und Größe der Boxen
            if (bOrigin.HasValue)
            {
                // Shifting both indices frees box 0 for the origin, so text moves to 1 and
                // annotation to 2.
                iBoxesAnz += 1;
                iInscBox_Text += 1;
                iInscBox_Anno += 1;
            }

            iBordWth = nBoxHight - _iTopBottomClearBorder * 2;
            // Each box is iBordWth wide, with one pen line before each box and one after the last:
            // 2 boxes give 12*2 + 3 = 27 pixels and 3 boxes give 36 + 4 = 40.
            iCaseWidth = iBordWth * iBoxesAnz + (iBoxesAnz + 1) * _iPenWidth;

            // The height is the inner side plus the top and bottom line: 12 + 2 = 14.
            int iImgHgh = iBordWth + 2 * _iPenWidth;

            Image bmpRet = new Bitmap(iCaseWidth, iImgHgh);
            using (Graphics gr = Graphics.FromImage(bmpRet))
            {
                gr.PageUnit = System.Drawing.GraphicsUnit.Pixel;

                using (Pen p = new Pen(Brushes.LightGray, _iPenWidth))
                {
                    // Zeichne die waage rechtena äußeren Umrandungen, in der jeweiligen Farbe
                    gr.DrawLine(p, new Point(0, 0), new Point(bmpRet.Width - 1, 0));
                    // Lines go to Width-1 and Height-1 because pixel coordinates start at 0, so
                    // these are the last column and row.
                    gr.DrawLine(p, new Point(0, bmpRet.Height - 1), new Point(bmpRet.Width - 1, bmpRet.Height - 1)); ;

                    //Zeichne trennstriche
                    for (int i = 0; i <= iBoxesAnz; i++)
                    {
                        // Separators are spaced iBordWth + pen = 13 pixels apart, at 0, 13 and 26
                        // for two boxes, so the last one lands on Width-1 and closes the frame on
                        // the right.
                        int iPosX = i * iBordWth + i * _iPenWidth;
                        gr.DrawLine(p, new Point(iPosX, 0), new Point(iPosX, bmpRet.Height - 1));
                    }


                    // The grid is copied into a wider bitmap behind the prefix, so every later
                    // icon X has to move right by the prefix width, which iImgPrefixWth passes to
                    // DrowImageOn.
                    if (bOrigin.HasValue && !bErr)
                    {
                        Image imgTmp = new Bitmap(iCaseWidth+_imgPrefixOrig.Width, iImgHgh);
                        using (Graphics grTmp = Graphics.FromImage(imgTmp))
                        {
                            grTmp.PageUnit = System.Drawing.GraphicsUnit.Pixel;
                            Rectangle rctPrefix = new Rectangle(new Point(0, 0), _imgPrefixOrig.Size);
                            grTmp.DrawImage(_imgPrefixOrig, rctPrefix, new Rectangle(new Point(0, 0), _imgPrefixOrig.Size), System.Drawing.GraphicsUnit.Pixel);

                            grTmp.DrawImage(bmpRet, new Rectangle(new Point(_imgPrefixOrig.Width, 0), bmpRet.Size), new Rectangle(new Point(0, 0), bmpRet.Size), System.Drawing.GraphicsUnit.Pixel);
                            // bmpRet now refers to the wider bitmap while gr still draws on the
                            // old grid, so nothing after this point is drawn through gr.
                            bmpRet = imgTmp;
                        }

                        //image um den Prefix verbreitert 
                        iImgPrefixWth = _imgPrefixOrig.Width;
                    }
                    else
                    {
                        if (!bErr)
                        {
                            Image imgTmp = new Bitmap(iCaseWidth+_imgPrefix.Width, iImgHgh);
                            using (Graphics grTmp = Graphics.FromImage(imgTmp))
                            {
                                grTmp.PageUnit = System.Drawing.GraphicsUnit.Pixel;
                                Rectangle rctPrefix = new Rectangle(new Point(0, 0), _imgPrefix.Size);
                                grTmp.DrawImage(_imgPrefix, rctPrefix, new Rectangle(new Point(0, 0), _imgPrefix.Size), System.Drawing.GraphicsUnit.Pixel);
                                grTmp.DrawImage(bmpRet, new Rectangle(new Point(_imgPrefix.Width, 0), bmpRet.Size), new Rectangle(new Point(0, 0), bmpRet.Size), System.Drawing.GraphicsUnit.Pixel);

                                bmpRet = imgTmp;
                            }

                            iImgPrefixWth = _imgPrefix.Width;
                        }
                        else
                        {
                            //image um den Prefix verbreitert 
                            Image imgTmp = new Bitmap(iCaseWidth + _imgPrefix.Width, iImgHgh);
                            using (Graphics grTmp = Graphics.FromImage(imgTmp))
                            {
                                grTmp.PageUnit = System.Drawing.GraphicsUnit.Pixel;
                                Rectangle rctPrefix = new Rectangle(new Point(0, 0), _imgPrefix.Size);
                                grTmp.DrawImage(_imgPrefix, rctPrefix, new Rectangle(new Point(0, 0), _imgPrefix.Size), System.Drawing.GraphicsUnit.Pixel);

                                // For errors the grid is not copied: the area right of the prefix,
                                // starting one pen width in, is filled red at inner box height,
                                // and the system warning icon is stretched into it with bicubic
                                // interpolation.
                                Rectangle rctWarn = new Rectangle(_imgPrefix.Width + _iPenWidth,
                                                                  _iPenWidth,
                                                                  bmpRet.Width, iBordWth); //nur für Error!

                                grTmp.FillRectangle(Brushes.Red, rctWarn);

                                Image errImg = SystemIcons.Warning.ToBitmap();
                                grTmp.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                grTmp.DrawImage(errImg, rctWarn, new Rectangle(new Point(0, 0), errImg.Size), System.Drawing.GraphicsUnit.Pixel);

                                bmpRet = imgTmp;
                            }
                            // The error image is stored and returned here, skipping the icon
                            // placement below.
                            _DicPageLegendImages.Add(strKey, bmpRet);
                            return bmpRet;
                        }
                    }
                }
                #region die Images in das Grundgitter einsetzen
                // A new Graphics is needed because bmpRet was swapped for the widened bitmap.
                using (Graphics grZeichneImg = Graphics.FromImage(bmpRet))
                {
                    // Only a true origin draws an icon, but false still reserves an empty origin
                    // box, so false and null give different widths and keys.
                    if (bOrigin.HasValue && bOrigin.Value)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iBoxNoOrigin, Properties.Resources.Origin12, grZeichneImg);
                    if (bText)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Text, Properties.Resources.Text12_2, grZeichneImg);
                    if (bAnno)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Anno, Properties.Resources.Anno12_2, grZeichneImg);
                }
                #endregion
            }

            _DicPageLegendImages.Add(strKey, bmpRet);
            return bmpRet;

        }


        /// <summary>
        /// Erstellung Image über Graphics!
        /// 
        /// Zeichne Boxen vor die mittelkonstante,
        /// </summary>
        /// <param name="docLegend"></param>
        /// <returns></returns>
        public static Image BuildDocLegendeImg(ParamDocLegende docLegend)
        {
            #region Dictionary suche
            // Caching relies on ToString: legends whose strings match share one image, so any
            // field that changes the drawing has to show up in that string.
            string strKey = docLegend.ToString();
            if (_DicDocLegendImages.ContainsKey(strKey))
                return _DicDocLegendImages[strKey];
            #endregion

            // Koordinaten findung des zu ändernden Bildes
            int nBoxHight = _iBoxHightDoc;


            // Five fixed boxes: signal at 0, status at 1, export icon at 2, archive at 3 and chain
            // link at 4; optional boxes follow from index 5.
            int iBoxesAnz = 5;

            int iCaseWidth = 0;
            int iBordWth;
            int iImgPrefixWth = 0;

            // The optional indices start as defaults and are reassigned whenever their box exists;
            // icons are drawn into them only when the matching value is present, so the defaults
            // are never used for drawing.
            int iBoxSignal = 0,
                iBoxStatus = 1,
                iInscBox_Gesp = 2,
                iInscBox_Archiv = 3,
                iInscBox_Export = 4,
                iInscBox_Sepa = 5,
                iInscBox_WF = 5,
                       iInscBox_ZUGFeRD = 5,
                       iInscBox_ExRe = 6;

            if (docLegend.Sepa.HasValue)
            {
                iBoxesAnz += 1;
                // Each optional box is added at the right end and takes the last index: with Sepa
                // and ERAnno, Sepa gets 5 (6 boxes) and ERAnno gets 6 (7 boxes); with only ERAnno
                // it gets 5.
                iInscBox_Sepa = iBoxesAnz - 1;
            }
            if (docLegend.WF_Anmerkung.HasValue)
            {
                iBoxesAnz += 1;
                iInscBox_WF = iBoxesAnz - 1;
            }
            // ZUGFeRD and XRechnung share one box; if both are true, both icons are drawn there
            // and the XRechnung icon ends up on top.
            if (docLegend.ZUGFeRD.HasValue || docLegend.XRechnung.HasValue)
            {
                iBoxesAnz += 1;
                iInscBox_ZUGFeRD = iBoxesAnz - 1;
            }
            if (docLegend.ERAnno.HasValue)
            {
                iBoxesAnz += 1;
                iInscBox_ExRe = iBoxesAnz - 1;
            }
            // The error box gets no index because it is always the rightmost box, placed later
            // from the image width.
            if (docLegend.Error.HasValue)
                iBoxesAnz += 1;
            iBordWth = nBoxHight - _iTopBottomClearBorder * 2;
            // Document boxes are 13 wide, so 5 boxes give 13*5 + 6 = 71 pixels, and the height is
            // 15.
            iCaseWidth = iBordWth * iBoxesAnz + (iBoxesAnz + 1) * _iPenWidth;

            int iImgHgh = iBordWth + 2 * _iPenWidth;

            Image bmpRet = new Bitmap(iCaseWidth, iImgHgh);
            using (Graphics gr = Graphics.FromImage(bmpRet))
            {
                float fDpiX = gr.DpiX / 96;
                float fDpiY = gr.DpiY / 96;

                fDpiX = 1;
                fDpiY = 1;

                using (Pen p = new Pen(Brushes.LightGray, _iPenWidth))
                {
                    int iX, iY;
                    //lass beiden ränder gleich erstmal
                    iX = (int)Math.Round((bmpRet.Width - 1) * fDpiX);
                    iY = (int)Math.Round((bmpRet.Height - 1) * fDpiY);

                    // Zeichne die waage rechtena äußeren Umrandungen, in der jeweiligen Farbe
                    gr.DrawLine(p, new Point(0, 0), new Point(iX, 0));
                    gr.DrawLine(p, new Point(0, iY), new Point(iX, iY)); ;

                    //Zeichne trennstriche
                    for (int i = 0; i <= iBoxesAnz; i++)
                    {
                        // Separators every 14 pixels: 0, 14, ... 70 for five boxes.
                        int iPosX = (int)Math.Round((i * iBordWth + i * _iPenWidth) * fDpiX);
                        gr.DrawLine(p, new Point(iPosX, 0), new Point(iPosX, iY));
                    }

                    
                    #region Status Images zur bmpRet dazu Zeichnen
                    // Signal values 1 to 3 each pick an icon for box 0; any other value leaves the
                    // box empty.
                    switch (docLegend.nSignalState)
                    { 
                        case 1:
                            DrowImageOn(iImgPrefixWth,  iImgHgh, iBoxSignal, Properties.Resources.StatusRot2, gr);
                            break;
                        case 2:
                            DrowImageOn(iImgPrefixWth, iImgHgh, iBoxSignal, Properties.Resources.StatusGelb2, gr);
                            break;
                        case 3:
                            DrowImageOn(iImgPrefixWth, iImgHgh, iBoxSignal, Properties.Resources.StatusGruen3, gr);
                            break;
                    }

                    // Fixed, locked state and read-only all draw into box 1 in this order, so when
                    // several apply the later icon is painted over the earlier one.
                    if(docLegend.bFixed)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iBoxStatus, Properties.Resources.SecurityOrange13, gr);

                    switch (docLegend.nGesp)
                    {
                        case 1:
                            DrowImageOn(iImgPrefixWth, iImgHgh, iBoxStatus, Properties.Resources.Security13_2, gr);
                            break;
                        case 2:
                            DrowImageOn(iImgPrefixWth, iImgHgh, iBoxStatus, Properties.Resources.SecurityRO13, gr);
                            break;
                    }

                    if (docLegend.bReadOnly)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iBoxStatus, Properties.Resources.SecurityRO13, gr);

                    // Export state goes into box 2, the index named iInscBox_Gesp; values 1 and 3
                    // switch to another icon when bIsUC is set, 2 has a single icon, and other
                    // values draw nothing.
                    switch (docLegend.nExport)
                    { 
                        case 1 :
                            if (docLegend.bIsUC)
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Gesp, Properties.Resources.ExportFibuUC, gr);
                            else
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Gesp, Properties.Resources.ExportFibu13_4, gr);
                            break;
                        case 2 :
                            DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Gesp, Properties.Resources.ExportDms13_4, gr);
                            break;
                        case 3 :
                            if (docLegend.bIsUC)
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Gesp, Properties.Resources.ExporFibuDmsUC, gr);
                            else
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Gesp, Properties.Resources.ExporFibuDms13_4, gr);
                            break;
                    }
                            
                            
                    // Only archive state 1 draws an icon in box 3.
                    switch (docLegend.nArchiv)
                    { 
                        
                        case 1:
                            DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Archiv, Properties.Resources.Cabinet13_2, gr);
                            break;
                    }

                    // Sepa Legende
                    if (docLegend.Sepa.HasValue)
                    {
                        // Values 1 to 4 each have their own icon; any other value leaves the
                        // reserved box empty but still widens the image.
                        switch (docLegend.Sepa.Value)
                        {
                            case 1:
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Sepa, Properties.Resources.StatusSepaGelb, gr);
                                break;
                            case 2:
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Sepa, Properties.Resources.StatusSepaGruen, gr);
                                break;
                            case 3:
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Sepa, Properties.Resources.StatusSepaBlau, gr);
                                break;
                            case 4:
                                DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Sepa, Properties.Resources.StatusSepaRot, gr);
                                break;
                        }
                    }

                    // The chain icon uses box 4, the index named iInscBox_Export.
                    if (docLegend.bChain)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_Export, Properties.Resources.chainlink_13xLG_blau, gr);

                    // A false WF_Anmerkung still reserves an empty box, and so does a false
                    // ZUGFeRD, XRechnung or ERAnno.
                    if (docLegend.WF_Anmerkung.HasValue && docLegend.WF_Anmerkung.Value)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_WF, Properties.Resources.WFAnm12, gr);

                    if (docLegend.ZUGFeRD.HasValue && docLegend.ZUGFeRD.Value)
                    {
                        // Without a check result the plain icon is used; results 1 and 2 share one
                        // icon, 3 has another, and any other value falls back to the plain one.
                        if (!docLegend.KositCheck.HasValue)
                            DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.ZUDFeRDBlau13, gr);
                        else
                        {
                            switch (docLegend.KositCheck.Value)
                            { 
                                case 1:
                                case 2:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.ZUDFeRDGelb13, gr);
                                    break;
                                case 3:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.ZUDFeRDGruen13, gr);
                                    break;
                                default:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.ZUDFeRDBlau13, gr);
                                    break;
                            }

                        }
                    }

                    if (docLegend.XRechnung.HasValue && docLegend.XRechnung.Value)
                    {
                        if (!docLegend.KositCheck.HasValue)
                            DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.XRech13, gr);
                        else
                        {
                            // Unlike ZUGFeRD, results 1 and 2 have separate icons here.
                            switch (docLegend.KositCheck.Value)
                            {
                                case 1:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.XRechRot13, gr);
                                    break;
                                case 2:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.XRechGelb13, gr);
                                    break;
                                case 3:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.XRechGruen13, gr);
                                    break;
                                default:
                                    DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ZUGFeRD, Properties.Resources.XRech13, gr);
                                    break;
                            }
                        }
                    }
                    
                    
                    if (docLegend.ERAnno.HasValue && docLegend.ERAnno.Value)
                        DrowImageOn(iImgPrefixWth, iImgHgh, iInscBox_ExRe, Properties.Resources.Anno12_2, gr);
                        
                    #endregion

                    #region Error-Box zeichnen
                    // The red box at x = Width - 13 - 1 is the interior of the last box: 7 boxes
                    // give width 99 and x = 85 = 6*14 + 1. A false Error still adds an empty last
                    // box.
                    if (docLegend.Error.HasValue && docLegend.Error.Value)
                    {
                        // The copy is taken after all icons are drawn, so they carry over into the
                        // result.
                        Image imgRet = new Bitmap(bmpRet);
                        using (Graphics grError = Graphics.FromImage(imgRet))
                        { 
                            Rectangle rctWarn = new Rectangle(bmpRet.Width - iBordWth - _iPenWidth, _iPenWidth,iBordWth, iBordWth);
                            grError.FillRectangle(Brushes.Red, rctWarn);

                            Image errImg = SystemIcons.Warning.ToBitmap();
                            grError.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            grError.DrawImage(errImg, rctWarn, new Rectangle(new Point(0,0), errImg.Size), System.Drawing.GraphicsUnit.Pixel );

                            bmpRet = imgRet;
                        }
                    }
                    #endregion
                }
            }

            // Only the final image is stored, which is the copy when an error box was drawn.
            _DicDocLegendImages.Add(strKey, bmpRet);
            return bmpRet;
        }
        

        /// <summary>
        /// Draws imgInsert at its own size, unscaled, into box iBoxIndex. Callers pass the image
        /// height (inner side plus two pen widths) as iCaseWhth, which makes the step between boxes
        /// the inner side plus one pen width.
        /// </summary>
        private static void DrowImageOn(int nImgPrefixWidth, int iCaseWhth, int iBoxIndex, Image imgInsert, Graphics gr)
        {
            float fDpiX = gr.DpiX / 96;
            float fDpiY = gr.DpiY / 96;

            //auf x=0 der startlinie muss Prefix gesetzt werden...
            Point pt = new Point();
            // h*i - (i-1)*pen equals i*(inner+pen) + pen, the first pixel right of separator i: a
            // page height of 14 gives 1, 14 and 27 for boxes 0, 1 and 2, next to separators 0, 13
            // and 26.
            pt.X = iCaseWhth * iBoxIndex - ( (iBoxIndex - 1) * _iPenWidth );
            // This skips the prefix the page builder puts in front; document legends pass 0.
            pt.X += nImgPrefixWidth;
            // One pen width down places the icon just under the top line.
            pt.Y = _iPenWidth;

            gr.DrawImage(imgInsert, new Rectangle(pt, imgInsert.Size), new Rectangle(new Point(0, 0), imgInsert.Size),  System.Drawing.GraphicsUnit.Pixel );
        }

    }
}
