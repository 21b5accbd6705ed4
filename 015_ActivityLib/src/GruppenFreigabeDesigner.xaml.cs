/*
 * Designer code-behind that offers the archive groups from the member manager service for
 * selection. When the designer is expanded, it preselects in the combo box the group stored in the
 * activity's Gruppe property. RegisterMetadata attaches FreigabeDesigner to the Freigabe activity
 * and hides its StackId and Gruppe properties from the property grid.
 */
using System;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Types;
using Dralalio.ApproveService;

namespace ActivityLib
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    public partial class GruppenFreigabeDesigner
    {
        DralalioMemberManager _mm;
        ArchivGroup[] _grouplist;

        /// <summary>
        /// Each read asks the member manager service again while the designer has a context;
        /// without one it returns the last fetched array, which is null before any fetch.
        /// </summary>
        public ArchivGroup[] Grouplist
        {
            get
            {
                if (this.Context != null)
                {
                    _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                    _grouplist = _mm.GetGroups();
                }
                return _grouplist;
            }
        }



        public GruppenFreigabeDesigner()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GruppenFreigabeDesigner_Loaded);
        }

        void GruppenFreigabeDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            // Applying the template first makes the template's named parts available to the
            // FindName call below.
            this.ApplyTemplate();

            if (this.ShowExpanded)
            {
                Object objName = null;
                ComboBox _comboBox = this.MainContentPresenter.ContentTemplate.FindName("cbKuerzel", this.MainContentPresenter) as ComboBox;

                // A null Gruppe value leaves the combo box selection untouched.
                if (this.ModelItem.Properties["Gruppe"].Value != null)
                {
                    objName = this.ModelItem.Properties["Gruppe"].Value.GetCurrentValue();
                    // Names are compared in upper case, so a stored "abc" selects the group named
                    // "ABC"; the first match wins, and no match leaves the selection unchanged.
                    foreach (ArchivGroup ag in _comboBox.Items)
                    {
                        if (ag.Name.ToUpper() == objName.ToString().ToUpper())
                        {
                            _comboBox.SelectedItem = ag;
                            break;
                        }
                    }
                }
            }
        }

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type type = typeof(ActivityLib.Freigabe);
            builder.AddCustomAttributes(type, new DesignerAttribute(typeof(FreigabeDesigner)));

            builder.AddCustomAttributes(type, type.GetProperty("StackId"), BrowsableAttribute.No);
            builder.AddCustomAttributes(type, type.GetProperty("Gruppe"), BrowsableAttribute.No);
        }
    }
}
