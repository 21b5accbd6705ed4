/*
 * Designer for the acknowledgment activity. RegisterMetadata attaches KenntnisnahmeDesigner to the
 * Kenntnisnahme type and hides three of its properties. Userlist reads the user list from the
 * member manager service in the editing context. FullnameString maps the model item's Kuerzel to a
 * display name, calling the service again only when Kuerzel differs from the one last resolved.
 */
using System;
using System.Activities.Presentation;
using Types;
using System.Windows;
using UAManagement;
using System.Activities.Presentation.Metadata;
using System.Reflection;
using System.Xml.Serialization;
using System.ComponentModel;
using Dralalio.ApproveService;
using System.Activities.Presentation.Converters;

namespace ActivityLib
{
    /// <summary>
    /// Interaction logic for KenntnisnahmeDesigner2.xaml
    /// </summary>
    public partial class KenntnisnahmeDesigner2
    {
        /// <summary>
        /// Re-fetched from Context.Services on every lookup.
        /// </summary>
        DralalioMemberManager _mm;
        /// <summary>
        /// Remains null until Userlist is read with a non-null Context.
        /// </summary>
        ArchivUser[] _userlist;
        /// <summary>
        /// Last Kuerzel resolved; its empty start value means an empty Kuerzel returns the empty
        /// name with no lookup.
        /// </summary>
        string _sKuerzel = string.Empty;
        string _sFullName = string.Empty;

        public KenntnisnahmeDesigner2()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(KenntnisnahmeDesigner2_Loaded);
        }

        private void KenntnisnahmeDesigner2_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hides StackId, Kuerzel and Description of Kenntnisnahme from the property grid.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(Kenntnisnahme);
            builder.AddCustomAttributes(targetType, new DesignerAttribute(typeof(KenntnisnahmeDesigner)));

            builder.AddCustomAttributes(targetType, targetType.GetProperty("StackId"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Kuerzel"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Description"), BrowsableAttribute.No);
        }

        public ArchivUser[] Userlist
        {
            get
            {
                // Without a Context, the list from an earlier read, or null, is returned.
                if (null != this.Context)
                {
                   _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                   _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }
        
        public String FullnameString
        {
            get
            {
                if (null != ModelItem.Properties["Kuerzel"].Value)
                {
                    // Case-sensitive: only "SYSTEMVAR.ABSENDER" gives the resource sender text,
                    // and a lower-case variant is sent to the service as a user.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        // Stored before Context is checked, so a lookup skipped for lack of a
                        // Context is not retried until Kuerzel changes.
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                       // Resolve user full name by given Kuerzel
                        if (null != this.Context)
                        {
                            _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                            _sFullName = _mm.GetCombinedUserString(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                        }
                    }
                }
                return _sFullName;
            }
        }
    }
}
