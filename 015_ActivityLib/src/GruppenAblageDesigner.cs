using System;
using System.Activities;
using System.ComponentModel;
using System.Linq;
using System.Activities.Presentation.Model;
using System.Activities.Statements;
using Types;
using System.Drawing.Design;
using System.Reflection;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Presentation.Metadata;
using System.Windows;
using System.Windows.Controls;
using System.Data.Odbc;

namespace ActivityLib
{
    #region Custom Activity-Designer for WorkflowDesigner
    public partial class GruppenAblageDesigner : System.Activities.Presentation.ActivityDesigner
    {
        /// <summary>
        /// Designer for GruppenAblage that lets the author pick the group. The XAML binding writes
        /// the chosen group's Name into Gruppe.
        /// </summary>
        private ComboBox cbKuerzel;
        private Types.DralalioMemberManager _mm;
        private Dralalio.ApproveService.ArchivGroup[] _grouplist;

        /// <summary>
        /// Get groups
        /// </summary>
        public Dralalio.ApproveService.ArchivGroup[] Grouplist
        { 
            get
            {
                // Without a designer context, no lookup is made and the last fetched list, or
                // null, is returned.
                if(this.Context != null)
                {
                    this._mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    this._grouplist = _mm.GetGroups();
                }
                return this._grouplist;
            }
        }

        /// <summary>
        /// COnstructor.
        /// </summary>
        public GruppenAblageDesigner()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GruppenAblageDesigner_Loaded);
        }

        /// <summary>
        /// OnLoaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GruppenAblageDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            // The template is applied first so the combo box exists before FindName.
            this.ApplyTemplate();
            if (this.ShowExpanded)
            {
                //Get selected ArchivGroup
                object agroup = null;
                ComboBox myComboBox = null;
                myComboBox = MainContentPresenter.ContentTemplate.FindName("cbKuerzel", MainContentPresenter) as ComboBox;
                if (this.ModelItem.Properties["Gruppe"].Value != null)
                {
                    agroup = this.ModelItem.Properties["Gruppe"].Value.GetCurrentValue();
                    foreach (Dralalio.ApproveService.ArchivGroup item in myComboBox.Items)
                    {
                        // Names match in any letter case, and the first match becomes the
                        // selection.
                        if (item.Name.ToUpper() == agroup.ToString().ToUpper())
                        {
                            myComboBox.SelectedItem = item;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OnSelectionChanged event from UI-Designer ComboBox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbKuerzel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes to Gruppe only when the field is set and a value is selected, so clearing the
            // selection leaves Gruppe unchanged.
            if (this.cbKuerzel != null && cbKuerzel.SelectedValue != null)
            {
                this.ModelItem.Properties["Gruppe"].SetValue(this.cbKuerzel.SelectedValue);
            }
        }

  

        /// <summary>
        /// The element name of the Arguments in XAML is typically the name of the argument followed by 
        /// a “.”(Period).  Everything else explained in the designer up until this point is unnecessary as far as the block activity 
        /// is concern, except for the fact they are all arguments and must come before the period.  The next step is registering 
        /// the metadata.  The AddCustomAttributes function is overloaded here we are going to use 
        /// the one that takes: the Type of the block activity, the MemberInfo that represents the Model Item being Browsable and 
        /// an array of Attribute which is only BrowsableAttribute.No 
        /// </summary>
        /// <param name="builder"></param>
        public static void RegisterMetadata(System.Activities.Presentation.Metadata.AttributeTableBuilder builder)
        {
            // Hides Gruppe, Modul and WFStatusCode of GruppenAblage from the property grid.
            Type t = typeof(GruppenAblage);
            builder.AddCustomAttributes(t, t.GetProperty("Gruppe"), BrowsableAttribute.No);
            builder.AddCustomAttributes(t, t.GetProperty("Modul"), BrowsableAttribute.No);
            builder.AddCustomAttributes(t, t.GetProperty("WFStatusCode"), BrowsableAttribute.No);

        }
  



    }
    #endregion
}
