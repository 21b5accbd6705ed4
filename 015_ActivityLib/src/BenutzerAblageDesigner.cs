/*
 * WPF designer for the BenutzerAblage activity. It gives its XAML view the archive user list and a
 * display name for the current Kuerzel, both fetched from a DralalioMemberManager service found in
 * the editing context. The full name is cached against the last Kuerzel seen, so the service is
 * asked again only when the value changes. RegisterMetadata, when called with an attribute table
 * builder, shows Kuerzel in the property grid and hides Modul and WFStatusCode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Toolbox;
using System.Activities.Presentation.View;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.Metadata;
using UAManagement;
using Types;
using Dralalio;
using Dralalio.ApproveService;

namespace ActivityLib
{
    public partial class BenutzerAblageDesigner : ActivityDesigner
    {
        /// <summary>
        /// Member manager service, fetched again from the context on every list or name lookup.
        /// </summary>
        private DralalioMemberManager _mm;

        #region ComboList
        private ArchivUser[] _userlist;
        public ArchivUser[] Userlist
        {
            // Each read asks the service afresh when Context is set; without a context it returns
            // the last list, which is null before any successful read.
            get
            {
                if (Context != null)
                {
                    _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }
        #endregion
        
        #region Fullname from Kuerzel
        private string _sKuerzel = string.Empty;
        private string _sFullName = string.Empty;
        public string FullnameString 
        { 
            get 
            {
                if (ModelItem.Properties["Kuerzel"].Value != null)
                {
                    // This is an exact, case-sensitive match, unlike the activity's ToUpper
                    // comparison; for the placeholder a fixed resource text is shown instead of a
                    // looked-up name.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        // Only a changed Kuerzel triggers a lookup: going from "ABC" to "XYZ"
                        // calls GetCombinedUserString("XYZ"), while a second read with "XYZ"
                        // returns the cached text. Without a Context the new Kuerzel is remembered
                        // but the previous name is returned.
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        if (Context != null)
                        {
                            _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                            _sFullName = _mm.GetCombinedUserString(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                        }
                    }
                }
                return _sFullName; 
            } 
        }
        #endregion

        public BenutzerAblageDesigner()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(BenutzerAblageDesigner_Loaded);
        }
         
        void BenutzerAblageDesigner_Loaded(object sender, RoutedEventArgs e)
        {           
        }

        /// <summary>
        /// These attributes apply to BenutzerAblage only and override the Browsable(false) on its
        /// Kuerzel property, so it appears in the property grid.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type MyType = typeof(BenutzerAblage);
            builder.AddCustomAttributes(MyType, MyType.GetProperty("Kuerzel"),
              new Attribute[] { BrowsableAttribute.Yes });

            builder.AddCustomAttributes(MyType, MyType.GetProperty("Modul"),
             new Attribute[] { BrowsableAttribute.No });
            builder.AddCustomAttributes(MyType, MyType.GetProperty("WFStatusCode"),
             new Attribute[] { BrowsableAttribute.No });
        }
    } //public partial class BenutzerAblageDesigner
} //namespace
