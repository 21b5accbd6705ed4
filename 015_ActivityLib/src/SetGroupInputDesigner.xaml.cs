/*
 * Workflow designer surface for picking a group from a combo box. Grouplist reads the groups from
 * a member manager service found in the designer context. The Loaded handler selects the combo box
 * entry whose name matches the stored Gruppe value. RegisterMetadata attaches this designer to the
 * Input activity type and hides three of its properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Activities;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Activities.Presentation.Model;
using Types;
using Dralalio.ApproveService;

namespace ActivityLib
{
    public partial class SetGroupInputDesigner : System.Activities.Presentation.ActivityDesigner
    {
        private DralalioMemberManager _mm;
        private ArchivGroup[] _grouplist = null;

        public ArchivGroup[] Grouplist
        {
            get
            {
                // With a context, each read re-queries the service and replaces the cached array;
                // without one, the last array is returned, which is null until the first fetch.
                if (Context != null)
                {
                    _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    _grouplist = _mm.GetGroups();
                }
                return _grouplist;
            }
        }
        public SetGroupInputDesigner()
        {
            InitializeComponent();
            Loaded += this.SetGroupInputDesigner_Loaded;
        }

        void SetGroupInputDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            this.ApplyTemplate(); // if we don't call ApplyTemplate, the FindName will return null.
            if (ShowExpanded)
            {
                object prevbenutzer = null;
                ComboBox comboBox = null;
                comboBox = MainContentPresenter.ContentTemplate.FindName("cbKuerzel", MainContentPresenter) as ComboBox;


                if (ModelItem.Properties["Gruppe"].Value != null)
                {
                    prevbenutzer = ModelItem.Properties["Gruppe"].Value.GetCurrentValue();
                    // Matching ignores case through ToUpper and takes the first hit, e.g. a stored
                    // "BUCHHALTUNG" selects "Buchhaltung"; without a match the selection is left
                    // as it is.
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
            Type type = typeof(Input);

            builder.AddCustomAttributes(type, new DesignerAttribute(typeof(SetGroupInputDesigner)));
            // ExecutionTyp, Gruppe and FeldName are hidden from the property grid, so they are
            // edited only through this designer.
            builder.AddCustomAttributes(type, type.GetProperty("ExecutionTyp"), new Attribute[] { new BrowsableAttribute(false) });
            builder.AddCustomAttributes(type, type.GetProperty("Gruppe"), new Attribute[] { new BrowsableAttribute(false) });
            builder.AddCustomAttributes(type, type.GetProperty("FeldName"), new Attribute[] { new BrowsableAttribute(false) });

        }
    }
}
