/*
 * Designer code-behind for KonsolenAusgabe; RegisterMetadata attaches it to the activity and hides
 * Ausgabe from the property grid, so the text is set through the designer.
 */
using System;
using System.Activities;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;

namespace ActivityLib
{

    public partial class KonsolenAusgabeDesigner
    {
        public KonsolenAusgabeDesigner()
        {
            InitializeComponent();
        }

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type type = typeof(KonsolenAusgabe);
            builder.AddCustomAttributes(type, new DesignerAttribute(typeof(KonsolenAusgabeDesigner)));

            builder.AddCustomAttributes(type, type.GetProperty("Ausgabe"), BrowsableAttribute.No);
        }
    }
}
