/*
 * Designer code-behind for InputSplit. It lists the users from the member manager service and
 * shows the full name of the selected Kuerzel, using a cache so the service is asked only when
 * Kuerzel changes. RegisterMetadata attaches the designer to InputSplit and hides properties from
 * the property grid, so Kuerzel, Description and ExecutionTyp are edited only in the designer.
 */
using System;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using Types;
using Dralalio.ApproveService;

namespace ActivityLib
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    public partial class InputSplitDesigner
    {
        DralalioMemberManager _mm;
        ArchivUser[] _userlist;

        #region Properties

        /// <summary>
        /// Re-queried on each read while a context is present; otherwise the previous array is
        /// returned, initially null.
        /// </summary>
        public ArchivUser[] Userlist
        {
            get
            {
                if (this.Context != null)
                {
                    _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                    _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }


        /// <summary>
        /// Last Kuerzel looked up and the name returned for it; both start empty, so the first
        /// non-empty Kuerzel always triggers a lookup.
        /// </summary>
        string _sKuerzel = String.Empty;
        string _sFullName = String.Empty;
        /// <summary>
        /// Example: choosing "ABC" and then "XYZ" causes two lookups; reading again with "XYZ"
        /// reuses the cached name. SYSTEMVAR.ABSENDER in exact case yields the sender resource text
        /// without a lookup. Without a context, a changed Kuerzel is stored but the previous name
        /// is returned.
        /// </summary>
        public string FullnameString
        {
            get
            {
                if (this.ModelItem.Properties["Kuerzel"].Value != null)
                {
                    if (this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Activities.Properties.Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        _sKuerzel = this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();

                        if (this.Context != null)
                        {
                            _mm = (Types.DralalioMemberManager)this.Context.Services.GetService(typeof(Types.DralalioMemberManager));
                            _sFullName = _mm.GetCombinedUserString(this.ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                        }
                    }
                }
                return _sFullName;
            }
        }

        #endregion

        public InputSplitDesigner()
        {
            this.InitializeComponent();
        }

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type type = typeof(InputSplit);
            builder.AddCustomAttributes(type, new DesignerAttribute(typeof(InputSplitDesigner)));

            builder.AddCustomAttributes(type, type.GetProperty("StackId"), BrowsableAttribute.No);
            builder.AddCustomAttributes(type, type.GetProperty("Kuerzel"), BrowsableAttribute.No);
            builder.AddCustomAttributes(type, type.GetProperty("Description"), BrowsableAttribute.No);
            builder.AddCustomAttributes(type, type.GetProperty("ExecutionTyp"), BrowsableAttribute.No);
        }
    }
}
