/*
 * Workflow designer surface that lets a group be picked from a combo box. The Grouplist property
 * supplies the groups from a member manager service held in the designer context. The Loaded
 * handler preselects the combo box entry that matches the Gruppe value already stored on the model
 * item. RegisterMetadata attaches this designer to the Kenntnisnahme activity type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Activities.Presentation.Model;
using Dralalio.ApproveService;
using Types;

namespace ActivityLib
{
    public partial class GruppenKenntnisnahmeDesigner : System.Activities.Presentation.ActivityDesigner
    {
        private DralalioMemberManager _mm;
        private ArchivGroup[] _grouplist = null;

        public ArchivGroup[] Grouplist
        {
            get
            {
                // Each read made while a context exists re-queries the service, so the list is
                // refreshed every time; without a context, the last fetched array is returned,
                // which is null until the first fetch.
                if (Context != null)
                {
                    _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    _grouplist = _mm.GetGroups();
                }
                return _grouplist;
            }
        }

        public GruppenKenntnisnahmeDesigner()
        {
            InitializeComponent();
            Loaded += this.GruppenKenntnisnahmeDesigner_Loaded;
        }

        void GruppenKenntnisnahmeDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            this.ApplyTemplate(); // if we don't call ApplyTemplate, the FindName will return null.
            if (ShowExpanded)
            {
                object prevbenutzer = null;
                ComboBox comboBox = null;
                comboBox = MainContentPresenter.ContentTemplate.FindName("cbKuerzel", MainContentPresenter) as ComboBox;


                // Preselection compares names case-insensitively via ToUpper and stops at the
                // first hit, e.g. a stored "einkauf" selects an item named "Einkauf"; when nothing
                // matches, the selection stays unchanged.
                if (ModelItem.Properties["Gruppe"].Value != null)
                {
                    prevbenutzer = ModelItem.Properties["Gruppe"].Value.GetCurrentValue();
                    foreach (ArchivGroup oi in comboBox.Items)
                    {
                        if (oi.Name.ToUpper() == prevbenutzer.ToString().ToUpper())
                        {
                            comboBox.SelectedItem = oi;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Register our designer with WF designer.
        /// </summary>
        /// <param name="builder"></param>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type type = typeof(Kenntnisnahme);
            builder.AddCustomAttributes(type, new DesignerAttribute(typeof(GruppenKenntnisnahmeDesigner)));
            // Hides Gruppe from the property grid, leaving the combo box as the way to set it.
            builder.AddCustomAttributes(type, type.GetProperty("Gruppe"), new Attribute[] { new BrowsableAttribute(false) });
        }
    }
}
