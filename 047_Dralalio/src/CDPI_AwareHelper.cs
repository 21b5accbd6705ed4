/*
 * Picks button icons sized for the screen's DPI scaling and applies them to WinForms and
 * Infragistics controls. GetDPIFactor turns the horizontal DPI of a control, or of the first open
 * form, into a factor relative to 96 DPI. Callers pass that factor to SetIcon, SetIconByToolButton
 * or GetHelpButtonImage2ThemeKeyByFactor. Both image lookups sort the factor into three bands: 1.0
 * to 1.25, above 1.25 to 1.5, and above 1.5. Each band picks one resource per key. A factor below
 * 1.0 matches no band and yields null, which the setters treat as nothing to do.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio
{
    public static class CDPI_AwareHelper
    {
        /// <summary>
        /// Logical icon names; GetButtonImage2KeyByFactor maps each of these keys to a resource in
        /// every one of its three bands.
        /// </summary>
        public enum IconKey
        {
            Edit,
            Save,
            Search,
            Calc,
            Add,
            Delete,
            FolderUp,
            Copy,
            FilterDel,
            FilterBlue,
            FilterRed,
            Scanner,
            ArrowRight,
            ArrowLinks,
            ToolTip,
            JumpTo,
            PageAppend,
            FolderDown,
            FolderSearch,
            Trash
        }

        /// <summary>
        /// Returns the DPI scaling factor. It falls back to 1.0 when no control is given and no
        /// form is open, or when creating the Graphics or reading DpiX throws.
        /// </summary>
        public static float GetDPIFactor(Control ctrl = null)
        {
            try
            {
                // Without an explicit control, the form at index 0 of Application.OpenForms is the
                // one measured.
                if (ctrl == null && Application.OpenForms.Count > 0)
                    ctrl = Application.OpenForms[0];

                if (ctrl == null)
                    return 1.0f;

                // The using block disposes the Graphics; only the horizontal DPI is read, and the
                // vertical DPI is not consulted.
                using (Graphics graphics = ctrl.CreateGraphics())
                {
                    float f = graphics.DpiX;
                    // 96 DPI is the 100 % baseline: 120 DPI gives 1.25, 144 DPI gives 1.5 and 192
                    // DPI gives 2.0.
                    return f / 96.0f;
                }
            }
            catch
            {
                // Any failure while measuring is reported as the baseline factor instead of being
                // passed to the caller.
                return 1.0f;
            }
        }

        /// <summary>
        /// Scales both dimensions and rounds each to the nearest integer. Math.Round without a mode
        /// rounds halves to even, so 16×16 at 1.25 gives 20×20, while a width of 18 at 1.25 is 22.5
        /// and becomes 22.
        /// </summary>
        public static Size GetNewSizeByFactor(Size oldSize, float fFactor)
        {
            return new Size((int)Math.Round((double)(oldSize.Width * fFactor)), (int)Math.Round((double)(oldSize.Height * fFactor)));
        }

        /// <summary>
        /// Looks up the icon for key at the given factor and puts it on a standard Button or an
        /// Infragistics UltraButton. With no image, or with any other control type, the control is
        /// left unchanged. Both branches centre the image when imageAlign is null.
        /// </summary>
        public static void SetIcon(float fDPIScallingFactor, Control ctrl, 
                                   CDPI_AwareHelper.IconKey key, 
                                   ContentAlignment? imageAlign = null)
        {
            Image img = GetButtonImage2KeyByFactor(key, fDPIScallingFactor);
            if (img == null)
                return;

            if (ctrl is Button)
            {
                Button btn = ctrl as Button;
                btn.Image = img;
                // Without an explicit alignment the image is centred, overwriting any alignment
                // set on the button before.
                if (imageAlign != null)
                    btn.ImageAlign = imageAlign.Value;
                else
                    btn.ImageAlign = ContentAlignment.MiddleCenter;
            }
            else if (ctrl is UltraButton)
            {
                UltraButton uBtn = ctrl as UltraButton;
                // The button gets a fresh Appearance carrying only the image and its alignment,
                // rather than an edited copy of its existing one.
                Infragistics.Win.Appearance ap = new Infragistics.Win.Appearance();
                ap.Image = img;
                if (imageAlign == null)
                {
                    ap.ImageHAlign = Infragistics.Win.HAlign.Center;
                    ap.ImageVAlign = Infragistics.Win.VAlign.Middle;
                }
                else
                {
                    // Translates each of the nine ContentAlignment values into a vertical and a
                    // horizontal Infragistics alignment; for example, BottomRight becomes
                    // VAlign.Bottom with HAlign.Right.
                    switch (imageAlign.Value)
                    {
                        case ContentAlignment.TopLeft:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Top;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Left;
                            break;
                        case ContentAlignment.TopCenter:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Top;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Center;
                            break;
                        case ContentAlignment.TopRight:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Top;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Right;
                            break;
                        case ContentAlignment.MiddleLeft:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Middle;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Left;
                            break;
                        case ContentAlignment.MiddleCenter:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Middle;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Center;
                            break;
                        case ContentAlignment.MiddleRight:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Middle;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Right;
                            break;
                        case ContentAlignment.BottomLeft:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Bottom;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Left;
                            break;
                        case ContentAlignment.BottomCenter:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Bottom;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Center;
                            break;
                        case ContentAlignment.BottomRight:
                            ap.ImageVAlign = Infragistics.Win.VAlign.Bottom;
                            ap.ImageHAlign = Infragistics.Win.HAlign.Right;
                            break;
                    }
                }
                uBtn.Appearance = ap;
                // ImageSize is taken from the chosen image's own pixel size, so it follows
                // whichever resource the band picked rather than a fixed value.
                uBtn.ImageSize = new Size(img.Width, img.Height);
            }
        }
        /// <summary>
        /// Performs the same lookup as SetIcon for a ToolStripItem; when no image matches, the item
        /// keeps its current image.
        /// </summary>
        public static void SetIconByToolButton(float fDPIScallingFactor, ToolStripItem toolButton, CDPI_AwareHelper.IconKey key)
        {
            Image img = GetButtonImage2KeyByFactor(key, fDPIScallingFactor);
            if (img == null)
                return;

            // The image is assigned exactly as returned by the lookup, with no further scaling.
            toolButton.Image = img;
        }
        /// <summary>
        /// Maps a key and a factor to a resource image. The three bands leave no gap from 1.0
        /// upward: exactly 1.25 falls in the first band and exactly 1.5 in the second. All twenty
        /// keys have a case in each band. Null therefore comes back only for a factor below 1.0, or
        /// for one that fails every comparison, such as NaN.
        /// </summary>
        private static Image GetButtonImage2KeyByFactor(CDPI_AwareHelper.IconKey key, float fDPIScallingFactor)
        {
            Image img = null;

            if (fDPIScallingFactor >= 1.0 && fDPIScallingFactor <= 1.25)
            {
                switch (key)
                {
                    case IconKey.Edit:
                        img = Properties.Resources._126_Edit_16x16_72;
                        break;
                    case IconKey.Save:
                        img = Properties.Resources.Save16;
                        break;
                    case IconKey.Search:
                        img = Properties.Resources.icon31;
                        break;
                    case IconKey.Calc:
                        img = Properties.Resources.CalculatorHS;
                        break;
                    case IconKey.Add:
                        img = Properties.Resources.Hinzuladen;
                        break;
                    case IconKey.Delete:
                        img = Properties.Resources.Delete16;
                        break;
                    case IconKey.FolderUp:
                        img = Properties.Resources.FoldeArrow16Up;
                        break;
                    case IconKey.FolderDown:
                        img = Properties.Resources.FoldeArrowDown16;
                        break;
                    case IconKey.Trash:
                        img = Properties.Resources.Trash_Blue16;
                        break;
                    case IconKey.Copy:
                        img = Properties.Resources.Copy16;
                        break;
                    case IconKey.FilterDel:
                        // In the first band, keys with both a 16 and a 20 resource choose by exact
                        // equality. A factor of exactly 1.0 (96 DPI) gets the 16 variant, and any
                        // other factor up to 1.25, such as 1.25 at 120 DPI, gets the 20 variant.
                        // FilterBlue, FilterRed, Scanner and ToolTip use the same test.
                        if (fDPIScallingFactor == 1.0)
                            img = Properties.Resources.FilterDel16;
                        else
                            img = Properties.Resources.FilterDel20;
                        break;
                    case IconKey.FilterBlue:
                        if (fDPIScallingFactor == 1.0)
                            img = Properties.Resources.TrichterBlau16;
                        else
                            img = Properties.Resources.TrichterBlau20;
                        break;
                    case IconKey.FilterRed:
                        if (fDPIScallingFactor == 1.0)
                            img = Properties.Resources.TrichterRot16;
                        else
                            img = Properties.Resources.TrichterRot20;
                        break;
                    case IconKey.Scanner:
                        if (fDPIScallingFactor == 1.0)
                            img = Properties.Resources.Scanner2_16;
                        else
                            img = Properties.Resources.Scanner2_20;
                        break;
                    case IconKey.ArrowRight:
                        img = Properties.Resources.CollapseAll;
                        break;
                    case IconKey.ArrowLinks:
                        img = Properties.Resources.ExpandAll;
                        break;
                    case CDPI_AwareHelper.IconKey.ToolTip:
                        if (fDPIScallingFactor == 1.0)
                            img = Properties.Resources.ansicht_blau1;
                        else
                            img = Properties.Resources.ansicht_blau1_20;
                        break;
                    case CDPI_AwareHelper.IconKey.JumpTo:
                        img = Properties.Resources.JumpTo_Blue16x16;
                        break;
                    case CDPI_AwareHelper.IconKey.PageAppend:
                        img = Properties.Resources.AppendPages16;
                        break;
                    case CDPI_AwareHelper.IconKey.FolderSearch:
                        img = Properties.Resources.ueberwachungsstapel;
                        break;
                }
            }
            else if (fDPIScallingFactor > 1.25 && fDPIScallingFactor <= 1.5)
            {
                switch (key)
                {
                    case IconKey.Edit:
                        img = Properties.Resources._126_Edit_24x24;
                        break;
                    case IconKey.Save:
                        img = Properties.Resources.Save24;
                        break;
                    case IconKey.Search:
                        img = Properties.Resources.Zoom24x24;
                        break;
                    case IconKey.Calc:
                        img = Properties.Resources.CalculatorHS24;
                        break;
                    case IconKey.Add:
                        img = Properties.Resources.New_Add24;
                        break;
                    case IconKey.Delete:
                        img = Properties.Resources.Delete24;
                        break;
                    case IconKey.FolderUp:
                        img = Properties.Resources.FoldeArrow24Up;
                        break;
                    case IconKey.FolderDown:
                        img = Properties.Resources.FoldeArrowDown24;
                        break;
                    case IconKey.Trash:
                        img = Properties.Resources.Trash_Blue24;
                        break;
                    case IconKey.Copy:
                        img = Properties.Resources.Copy24;
                        break;
                    case IconKey.FilterDel:
                        img = Properties.Resources.FilterDel24;
                        break;
                    case IconKey.FilterBlue:
                        img = Properties.Resources.TrichterBlau24;
                        break;
                    case IconKey.FilterRed:
                        img = Properties.Resources.TrichterRot24;
                        break;
                    case IconKey.Scanner:
                        img = Properties.Resources.Scanner2_24;
                        break;
                    case IconKey.ArrowRight:
                        img = Properties.Resources.CollapseAll24;
                        break;
                    case IconKey.ArrowLinks:
                        img = Properties.Resources.ExpandAll24;
                        break;
                    case CDPI_AwareHelper.IconKey.ToolTip:
                        img = Properties.Resources.ansicht_blau1_24;
                        break;
                    case CDPI_AwareHelper.IconKey.JumpTo:
                        img = Properties.Resources.JumpTo_Blue24;
                        break;
                    case CDPI_AwareHelper.IconKey.PageAppend:
                        img = Properties.Resources.AppendPages24;
                        break;
                    case CDPI_AwareHelper.IconKey.FolderSearch:
                        img = Properties.Resources.Ueberwachungsstapel24;
                        break;
                }
            }
            else if (fDPIScallingFactor > 1.5)
            {
                switch (key)
                {
                    case IconKey.Edit:
                        img = Properties.Resources._126_Edit_24x24;
                        break;
                    case IconKey.Save:
                        img = Properties.Resources.Save24;
                        break;
                    case IconKey.Search:
                        img = Properties.Resources.Zoom24x24;
                        break;
                    case IconKey.Calc:
                        img = Properties.Resources.CalculatorHS24;
                        break;
                    case IconKey.Add:
                        img = Properties.Resources.New_Add24;
                        break;
                    case IconKey.Delete:
                        img = Properties.Resources.Delete24;
                        break;
                    case IconKey.FolderUp:
                        img = Properties.Resources.FoldeArrow24Up;
                        break;
                    case IconKey.FolderDown:
                        img = Properties.Resources.FoldeArrowDown24;
                        break;
                    case IconKey.Trash:
                        img = Properties.Resources.Trash_Blue24;
                        break;
                    case IconKey.Copy:
                        img = Properties.Resources.Copy24;
                        break;
                    case IconKey.FilterDel:
                        img = Properties.Resources.FilterDel28;
                        break;
                    case IconKey.FilterBlue:
                        img = Properties.Resources.TrichterBlau28;
                        break;
                    case IconKey.FilterRed:
                        img = Properties.Resources.TrichterRot28;
                        break;
                    case IconKey.Scanner:
                        img = Properties.Resources.Scanner2_28;
                        break;
                    case IconKey.ArrowRight:
                        img = Properties.Resources.Move_Next__Arrow__Green32;
                        break;
                    case IconKey.ArrowLinks:
                        img = Properties.Resources.Move_Previous__Arrow__Green32;
                        break;
                    case CDPI_AwareHelper.IconKey.ToolTip:
                        img = Properties.Resources.ansicht_blau1_28;
                        break;
                    case CDPI_AwareHelper.IconKey.JumpTo:
                        img = Properties.Resources.JumpTo_Blue28;
                        break;
                    case CDPI_AwareHelper.IconKey.PageAppend:
                        img = Properties.Resources.AppendPages24;
                        break;
                    case CDPI_AwareHelper.IconKey.FolderSearch:
                        img = Properties.Resources.Ueberwachungsstapel24;
                        break;
                }

            }

            // Still null here only when the factor fell into none of the three bands.
            return img;
        }

        /// <summary>
        /// Returns the help-button image for an Office 2007 colour scheme at the given factor,
        /// using the same three bands as the icon lookup. In the first band only Default, Blue,
        /// Black and Silver have a case, so any other scheme returns null. The two upper bands fall
        /// back to Help18 for other schemes and pick identical images, so factors above 1.5 get no
        /// larger variant. A factor below 1.0 returns null.
        /// </summary>
        public static Image GetHelpButtonImage2ThemeKeyByFactor(Infragistics.Win.Office2007ColorScheme themeKey, float fDPIScallingFactor)
        {
            Image img = null;
            if (fDPIScallingFactor >= 1.0 && fDPIScallingFactor <= 1.25)
            {
                switch (themeKey)
                {
                    case Office2007ColorScheme.Default:
                        img = Properties.Resources.hilfe3;
                        break;
                    case Office2007ColorScheme.Blue:
                        img = Properties.Resources.hilfe3_blue;
                        break;
                    case Office2007ColorScheme.Black:
                        img = Properties.Resources.hilfe3_black;
                        break;
                    case Office2007ColorScheme.Silver:
                        img = Properties.Resources.hilfe3_silver;
                        break; 
                }
            }
            else if (fDPIScallingFactor > 1.25 && fDPIScallingFactor <= 1.5)
            {
                switch (themeKey)
                {
                    case Office2007ColorScheme.Default:
                        img = Properties.Resources.Help18;
                        break;
                    case Office2007ColorScheme.Blue:
                        img = Properties.Resources.Help18_blue;
                        break;
                    case Office2007ColorScheme.Black:
                        img = Properties.Resources.Help18_black;
                        break;
                    case Office2007ColorScheme.Silver:
                        img = Properties.Resources.Help18_silver;
                        break;
                    default:
                        img = Properties.Resources.Help18;
                        break;
                }
            }
            else if (fDPIScallingFactor > 1.5)
            {
                switch (themeKey)
                {
                    case Office2007ColorScheme.Default:
                        img = Properties.Resources.Help18;
                        break;
                    case Office2007ColorScheme.Blue:
                        img = Properties.Resources.Help18_blue;
                        break;
                    case Office2007ColorScheme.Black:
                        img = Properties.Resources.Help18_black;
                        break;
                    case Office2007ColorScheme.Silver:
                        img = Properties.Resources.Help18_silver;
                        break;
                    default:
                        img = Properties.Resources.Help18;
                        break;
                }
            }

            return img;
        }
    }


}
