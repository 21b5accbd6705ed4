/*
 * Designer for SetUserInput, built like FreigabeDesigner. RegisterMetadata attaches the designer
 * and marks StackId and Kuerzel as not browsable. Userlist reads the available users from the
 * member manager service in the designer context. FullnameString maps the current Kuerzel to a
 * display name, reusing the cached name while Kuerzel is unchanged. Unlike FreigabeDesigner, no
 * Loaded handler is attached.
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
    /// Interaction logic for Setuserinputdesigner.xaml
    /// </summary>
    public partial class SetUserInputDesigner :ActivityDesigner
    {
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(SetUserInput);
            builder.AddCustomAttributes(targetType, new DesignerAttribute(typeof(SetUserInputDesigner)));
            // Both properties are looked up by name with reflection on SetUserInput.
            builder.AddCustomAttributes(targetType, targetType.GetProperty("StackId"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Kuerzel"), new BrowsableAttribute(false));
        }
        public SetUserInputDesigner()
        {
            InitializeComponent();
        }
        DralalioMemberManager _mm;
        /// <summary>
        /// Re-reads the user list from the DralalioMemberManager service on every get while a
        /// designer context exists; without a context the last fetched array, or null, is returned.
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
        /// These two fields cache the last Kuerzel shown and its display name, so repeated gets do
        /// not query the service.
        /// </summary>
        string _sKuerzel = string.Empty;
        string _sFullName = string.Empty;
        public string FullnameString
        {
            get {
                if (this.ModelItem.Properties["Kuerzel"].Value != null)
                {
                    // The exact, case-sensitive text SYSTEMVAR.ABSENDER gets the sender label from
                    // resources without a service call.
                    if (this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        _sKuerzel = this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        // Without a context, _sKuerzel is already updated, so the earlier name
                        // stays until Kuerzel changes again.
                        if (Context != null)
                        {
                            _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                            _sFullName = _mm.GetCombinedUserString(this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                        }
                    }
                }
                // This returns an empty string when Kuerzel has no value and nothing was cached
                // before.
                return _sFullName;
            }
        }
        ArchivUser[] _userlist;
    }
}
