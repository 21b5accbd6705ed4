/*
 * Attaches a custom workflow designer to the Input activity and serves it data. The Kuerzel
 * property's display name and the user list both come from a member manager service that is
 * fetched from the designer's editing context. Whenever the data context changes, the root
 * workflow's argument names are rebuilt into a static list. Because that list is static, every
 * designer instance sees the most recent one. RegisterMetadata must run before the designer is
 * used, so that Input gets this designer and three of its properties are hidden.
 */
using System;
using System.Activities;
using System.Activities.Presentation.Metadata;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Types;
using Dralalio.ApproveService;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation;
using UAManagement.Logging;

namespace ActivityLib
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    public partial class InputFieldDesigner
    {
        /// <summary>
        /// Service reference, fetched again on each property read while Context is set.
        /// </summary>
        DralalioMemberManager _mm;
        ArchivUser[] _userlist;

        public ArchivUser[] Userlist
        {
            get
            {
                // Without a Context, the last fetched list is returned, which is null if none was
                // ever fetched.
                if (this.Context != null)
                {
                    _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                    _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }


        /// <summary>
        /// Remembers the last Kuerzel that was resolved, so the service is only queried when the
        /// value changes.
        /// </summary>
        string _sKuerzel = String.Empty;
        string _sFullName = String.Empty;
        public string FullnameString
        {
            get
            {
                if (this.ModelItem.Properties["Kuerzel"].Value != null)
                {
                    // This special value gets a fixed resource string instead of a service lookup.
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
                // If Kuerzel has no value, the last resolved name is returned, which is empty at
                // first.
                return _sFullName;
            }
        }

        public InputFieldDesigner()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(InputFieldDesigner_Loaded);
            this.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(InputFieldDesigner_DataContextChanged);
            this.LayoutUpdated += new EventHandler(InputFieldDesigner_LayoutUpdated);
        }

        void InputFieldDesigner_LayoutUpdated(object sender, EventArgs e)
        {

        }

        void InputFieldDesigner_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            ModelToObjectValueConverter d = new ModelToObjectValueConverter();
            // Converts the root model item to an ActivityBuilder so the workflow's declared
            // arguments can be read.
            ActivityBuilder test = (ActivityBuilder)d.Convert(this.ModelItem.Root, typeof(ActivityBuilder), null, null);

            // Assigns a new collection, so a collection returned earlier by GetFields is not
            // updated.
            lstFields = new ObservableCollection<string>();
            foreach (DynamicActivityProperty pro in test.Properties)
            {
                Console.WriteLine("Type : {0}", pro.Type);
                // For a generic type such as InArgument<string>, the first type argument is
                // checked; a non-generic type is checked as is.
                Type tTest = pro.Type.IsGenericType ? pro.Type.GetGenericArguments()[0] : pro.Type;
                Console.WriteLine("InArgument.Type : {0}", tTest);

                // Arguments of these three types are left out of the field list.
                if (!tTest.Equals(typeof(SplitField)) &&
                    !tTest.Equals(typeof(CustomSplitField)) &&
                    !tTest.Equals(typeof(CWFData)))
                {
                    Console.WriteLine("--> Name : {0}", pro.Name);
                    // Names are added only once, even if several arguments share them.
                    if (!lstFields.Contains(pro.Name))
                    {
                        lstFields.Add(pro.Name);
                    }
                }
            }
        }

        void InputFieldDesigner_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type type = typeof(ActivityLib.Input);
            builder.AddCustomAttributes(type, new DesignerAttribute(typeof(InputFieldDesigner)));
            
            // Hides these properties from the property grid.
            builder.AddCustomAttributes(type, type.GetProperty("ExecutionTyp"), BrowsableAttribute.No);
            builder.AddCustomAttributes(type, type.GetProperty("Kuerzel"), BrowsableAttribute.No);
            builder.AddCustomAttributes(type, type.GetProperty("FeldName"), BrowsableAttribute.No);
        }

        static ObservableCollection<string> lstFields = new ObservableCollection<string>();
        public ObservableCollection<string> GetFields()
        {
            return lstFields;
        }
    }
}
