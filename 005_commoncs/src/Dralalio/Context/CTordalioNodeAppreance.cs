/*
 * Holds one node's appearance: a foreground colour, a bold flag and a background colour. Each
 * property raises FirePropertyChanged with its own name when set. The defaults are Empty colours
 * with bold on.
 */
using System.Drawing;
using System.ComponentModel;
using common_cs.AppSettings;

namespace Dralalio.Context
{
    public class CTordalioNodeAppreance : CNestedPropertyClass
    {
        private Color _ForeColor = Color.Empty;
        [DisplayName("Vordergrundfarbe"), Description("Legt fest die Vordergrundfarbe des aktiven Elements.")]
        public Color ForeColor_DMAE
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
                // The name passed here must match the property name exactly, so renaming the
                // property means changing this string as well.
                FirePropertyChanged("ForeColor_DMAE");
            }
        }

        private bool _bFontBold = true;
        [DisplayName("Fettschrift"), Description("Legt fest, ob die Schrift des aktiven Elements die Fettschrift sein soll.")]
        public bool FontBold_DMAE
        {
            get
            {
                return _bFontBold;
            }
            set
            {
                _bFontBold = value;
                FirePropertyChanged("FontBold_DMAE");
            }
        }

        private Color _BackGroundColor = Color.Empty;
        [DisplayName("Hintergrundfarbe"), Description("Legt fest die Hintergrundfarbe des aktiven Elements.")]
        public Color BackGroundColor_DMAE
        {
            get
            {
                return _BackGroundColor;
            }
            set
            {
                _BackGroundColor = value;
                FirePropertyChanged("BackGroundColor_DMAE");
            }
        }

        public CTordalioNodeAppreance() : base()
        {
        }

        /// <summary>
        /// Writes the fields directly rather than through the setters, so no change notification
        /// fires during construction.
        /// </summary>
        public CTordalioNodeAppreance(Color ForeColor, bool bFontBold, Color BackGroundColor)
        {
            _ForeColor = ForeColor;
            _bFontBold = bFontBold;
            _BackGroundColor = BackGroundColor;
        }
    }
}
