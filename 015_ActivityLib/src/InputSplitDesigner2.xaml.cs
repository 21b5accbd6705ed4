/*
 * Designer for the split-entry activity. RegisterMetadata attaches InputSplitDesigner to the
 * InputSplit type and hides four properties. Userlist returns the users from the member manager
 * service in the designer's editing context. FullnameString turns the current Kuerzel of the model
 * item into a display name, asking the service again only after Kuerzel changes.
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
    /// Interaction logic for InputSplitDesigner2.xaml
    /// </summary>
    public partial class InputSplitDesigner2
    {
        /// <summary>
        /// Fetched again from the editing context on each lookup; not held across reads.
        /// </summary>
        DralalioMemberManager _mm;
        /// <summary>
        /// Null until Userlist is read with a Context available.
        /// </summary>
        ArchivUser[] _userlist;
        /// <summary>
        /// Last Kuerzel resolved. Starting empty means an empty Kuerzel returns the empty
        /// _sFullName without a service call.
        /// </summary>
        string _sKuerzel = string.Empty;
        string _sFullName = string.Empty;

        public InputSplitDesigner2()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(InputSplitDesigner2_Loaded);
        }

        private void InputSplitDesigner2_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hides StackId, Kuerzel, Description and ExecutionTyp on InputSplit from the property
        /// grid.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(InputSplit);
            builder.AddCustomAttributes(targetType, new DesignerAttribute(typeof(InputSplitDesigner)));

            builder.AddCustomAttributes(targetType, targetType.GetProperty("StackId"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Kuerzel"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Description"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("ExecutionTyp"), BrowsableAttribute.No);
        }

        public ArchivUser[] Userlist
        {
            get
            {
                // With no Context the last fetched list, or null, is returned.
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
                    // Only the exact upper-case SYSTEMVAR.ABSENDER maps to the resource sender
                    // text; other casings fall through to a service lookup.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                       _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                       _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        // Kuerzel is stored before the Context check. If Context is null, the old
                        // name stays in place until Kuerzel changes again.
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        // Resolve user full name by given Kuerzel
                        if (null != Context)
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
