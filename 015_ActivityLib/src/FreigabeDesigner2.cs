/*
 * Designer used by Freigabe2 that shows the chosen user's full name and offers the user list from
 * the member manager service in the editing context. Like the BenutzerAblage designer, it caches
 * the last abbreviation and its full name, so FullnameString calls the service only when Kuerzel
 * changes. SYSTEMVAR.ABSENDER maps to the localized sender label. RegisterMetadata works on the
 * Freigabe type: it pairs it with FreigabeDesigner and hides StackId, Kuerzel and Description.
 */
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using Dralalio;
using Dralalio.ApproveService;
using System.Activities.Presentation.Services;
using Types;
using System.Windows.Controls;
using System.Activities;
using System.Windows;
using System.Reflection;

namespace ActivityLib
{
    // Interaction logic for FreigabeDesigner2.xaml
    public partial class FreigabeDesigner2 : ActivityDesigner
    {
        /// <summary>
        /// This is the cache key for _sFullName and is compared with the current Kuerzel on every
        /// read of FullnameString.
        /// </summary>
        private string _sKuerzel = string.Empty;
        private string _sFullName = string.Empty;
        private Dralalio.ApproveService.ArchivUser[] _userlist;
        private DralalioMemberManager _mm;


        /// <summary>
        /// Userlist
        /// </summary>
        public Dralalio.ApproveService.ArchivUser[] Userlist
        {
            get
            {
                // Every read with a Context queries the service again. With no Context, the last
                // fetched array, or null, is returned.
                if (this.Context != null)
                {
                    _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                    _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }


        public string FullnameString
        {
            get
            {
                if (ModelItem.Properties["Kuerzel"].Value != null)
                {
                    // This branch uses the resource label rather than fixed text. It matches the
                    // Fullname of the placeholder entry that WFServerBase.PrepareUserList appends.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else
                    {
                        // For example, after "ABC" is resolved, another read with "ABC" returns
                        // the cached name, while a change to "XYZ" triggers exactly one new
                        // lookup.
                        if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                        {
                            _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                            if (this.Context != null)
                            {

                                _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                                _sFullName = _mm.GetCombinedUserString(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                            }
                        }
                    }
                }
                return _sFullName;
            }
        }

        public FreigabeDesigner2()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FreigabeDesigner2_Loaded);
        }

        private void FreigabeDesigner2_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Helps to define the metadata for your activity
        /// This metadata is stored in a hosting .dll file
        /// </summary>
        /// <param name="builder" />
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            // The attributes go on the Freigabe type. Freigabe2 gets FreigabeDesigner2 through its
            // own Designer attribute.
            Type activityType = typeof(Freigabe);
            builder.AddCustomAttributes(activityType, new DesignerAttribute(typeof(FreigabeDesigner)));

            builder.AddCustomAttributes(activityType, activityType.GetProperty("StackId"), new Attribute[] { BrowsableAttribute.No });
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Kuerzel"), new Attribute[] { BrowsableAttribute.No });
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Description"), new Attribute[] { BrowsableAttribute.No });
        }
    }
}
