/*
 * Holds the appearance settings for the active element: whether its font is bold, its foreground
 * color and its background color. Each property is a plain get/set over a backing field. The
 * System.ComponentModel attributes give each property the German category, label and help text
 * that a property grid displays. Passing StorageType.USER_BASED to the CPropertiesViewBuilder base
 * ties storage of these values to the given user context.
 */
using System.Drawing;
using Dralalio.Context;
using common_cs.AppSettings;

namespace UACommonDlg
{
    public class DocManSelectionLayout : CPropertiesViewBuilder
    {
        /// <summary>
        /// These are the values until a setter assigns new ones: bold on, a transparent foreground
        /// and a black background.
        /// </summary>
        private bool _bSelectionFontBold = true;
        private Color _ForeColor = Color.Transparent;
        private Color _BackGroundColor = Color.Black;

        [System.ComponentModel.Category("Documentmanger einstellungen"),
            System.ComponentModel.DisplayName("Vordergrundfarbe des aktiven Elements"),
            System.ComponentModel.Description("Legt fest die Vordergrundfarbe des aktiven Elements.")]
        public Color ForeColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }

        /// <summary>
        /// All three properties use the same Category string, so a property grid lists them
        /// together in one group.
        /// </summary>
        [System.ComponentModel.Category("Documentmanger einstellungen"),
            System.ComponentModel.DisplayName("Active Element Fettschrift"),
            System.ComponentModel.Description("Legt fest, ob die Schrift des aktiven Elements die Fettschrift sein soll.")]
        public bool SelectionFontBold
        {
            get { return _bSelectionFontBold; }
            set { _bSelectionFontBold = value; }
        }
        
        [System.ComponentModel.Category("Documentmanger einstellungen"),
            System.ComponentModel.DisplayName("Hintergrundfarbe des aktiven Elements"),
            System.ComponentModel.Description("Legt fest die Hintergrundfarbe des aktiven Elements.")]
        public Color BackGroundColor
        {
            get { return _BackGroundColor; }
            set { _BackGroundColor = value; }
        }


        /// <summary>
        /// StorageType.USER_BASED keeps these values separately for each user of the given context.
        /// </summary>
        public DocManSelectionLayout(CUserContextData userContext)
            : base(null, userContext, null, StorageType.USER_BASED)
        { 
        
        }



    }

}
