/*
 * Activity that writes the text of its Ausgabe argument to the console in yellow.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Markup;

namespace ActivityLib
{
    [ToolboxBitmap(typeof(KonsolenAusgabe), "ua30w_klein.bmp")]
    [Designer(typeof(KonsolenAusgabeDesigner))]
    public class KonsolenAusgabe : CodeActivity
    {
        public InArgument<string> Ausgabe { get; set; }

        public KonsolenAusgabe()
        {
            // Default caption shown for the activity in the designer.
            DisplayName = "Konsolen Ausgabe";
        }

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
        }
        #region Execute
        protected override void Execute(CodeActivityContext context)
        {
            string sText = Ausgabe.Get(context);
            // The previous color is saved and restored after writing, so later console output
            // keeps its color.
            ConsoleColor cOrg = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(sText);
            Console.ForegroundColor = cOrg;
        }
        #endregion
    }
}
