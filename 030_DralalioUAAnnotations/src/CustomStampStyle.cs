/*
 * Holds the default look of a custom stamp: border style and pen width, colours for border,
 * background and text, and the text font.
 */
using System.Drawing;

namespace Dralalio.UAAnnotations
{
    public class CustomStampStyle
    {
        public BorderStyle BorderStyle;
         public  Color BorderPanColor = Color.FromArgb(255, 89, 161, 64);

         public int BorderPanSize = 5;
        public  Color BackgroundColor = Color.FromArgb(255, 205, 218, 167);
        public  Color TextColor = Color.FromArgb(255, 89, 161, 64);

         public  Font TextFont = new Font("Arial", 80F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
    }
}
