/*
 * Designer for Freigabe. RegisterMetadata attaches this designer and marks the StackId and Kuerzel
 * properties as not browsable. Userlist fetches the user list from the member manager service
 * found in the designer context. FullnameString turns the activity's Kuerzel into a display name,
 * caching the last Kuerzel so the service is asked again only when the value changes.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.Activities.Statements;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using Types;
using Dralalio.ApproveService;


namespace ActivityLib
{
    /// <summary>
    /// Interaction logic for FreigabeDesigner.xaml
    /// </summary>
    public partial class FreigabeDesigner : ActivityDesigner
    {
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(Freigabe);

            builder.AddCustomAttributes(targetType, new DesignerAttribute(typeof(FreigabeDesigner)));
            builder.AddCustomAttributes(targetType, targetType.GetProperty("StackId"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Kuerzel"), new BrowsableAttribute(false));
        }
        public FreigabeDesigner()
        {
            InitializeComponent();
            // The Loaded handler is attached but its body is empty.
            this.Loaded += new RoutedEventHandler(FreigabeDesigner_Loaded);
        }
        private void FreigabeDesigner_Loaded(object sender, RoutedEventArgs e)
        {
          
        }
        DralalioMemberManager _mm;
        /// <summary>
        /// While a designer context exists, every get calls the member manager again; otherwise the
        /// last array, or null, is returned.
        /// </summary>
        public ArchivUser[] Userlist
        {
            get {
                if (Context != null)
                {
                    _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }
        /// <summary>
        /// These two fields remember the last Kuerzel looked up and its display name between gets.
        /// </summary>
        string _sKuerzel = string.Empty;
        string _sFullName = string.Empty;
        public string FullnameString
        {
            get {

                if (this.ModelItem.Properties["Kuerzel"].Value != null)
                {
                    // This comparison is case-sensitive; an exact SYSTEMVAR.ABSENDER shows the
                    // sender label from resources without querying the service.
                    if (this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        _sKuerzel = this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        if (Context != null)
                        {
                            _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                            _sFullName = _mm.GetCombinedUserString(this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                        }
                    }

                }

            
                // This is an empty string until a lookup or the sender case has set it.
                return _sFullName;
            }
        }
        ArchivUser[] _userlist;
    }
}
