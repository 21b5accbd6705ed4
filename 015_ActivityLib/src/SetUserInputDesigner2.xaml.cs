/*
 * Designer for the set-user-input activity. RegisterMetadata attaches SetUserInputDesigner to the
 * SetUserInput type and hides two properties. Userlist reads the users from the member manager
 * service in the editing context. FullnameString shows the model item's Kuerzel as a full name,
 * caching the last Kuerzel so the service is queried only after a change.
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

namespace ActivityLib
{
    /// <summary>
    /// Interaction logic for SetUserInputDesigner2.xaml
    /// </summary>
    public partial class SetUserInputDesigner2
    {
        /// <summary>
        /// Obtained anew from the editing context on each lookup.
        /// </summary>
        DralalioMemberManager _mm;
        /// <summary>
        /// Null until Userlist has been read with a Context present.
        /// </summary>
        ArchivUser[] _userlist;
        /// <summary>
        /// With _sFullName, a one-entry cache. An empty Kuerzel matches the initial value, so no
        /// lookup happens and "" is returned.
        /// </summary>
        string _sKuerzel = string.Empty;
        string _sFullName = string.Empty;

        public SetUserInputDesigner2()
        {

            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(SetUserInputDesigner2_Loaded);
        }

        private void SetUserInputDesigner2_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Only StackId and Kuerzel of SetUserInput are hidden from the property grid.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(SetUserInput);
            builder.AddCustomAttributes(targetType, new DesignerAttribute(typeof(SetUserInputDesigner)));

            builder.AddCustomAttributes(targetType, targetType.GetProperty("StackId"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Kuerzel"), BrowsableAttribute.No);
        }

        public ArchivUser[] Userlist
        {
            get
            {
                // No Context returns the previous list or null instead of querying the service.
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
                    // Exact match only: "SYSTEMVAR.ABSENDER" shows the resource sender text, other
                    // spellings are looked up as users.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                       _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                       _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        // Updated even when Context is null, so the old name persists until
                        // Kuerzel changes again.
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
