/*
 * Backs the workflow designer view for the Input activity. When the data context changes, it reads
 * the root ActivityBuilder's arguments and collects the names of those whose type is not
 * SplitField, CustomSplitField or CWFData into a static list, which GetFields returns and which
 * every designer instance shares. Userlist and FullnameString query the DralalioMemberManager
 * service from the designer context. FullnameString caches the last Kuerzel and its name so that
 * the service is called again only when the value changes. RegisterMetadata registers a designer
 * type for Input and hides four of its properties.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using Types;
using System.Windows;
using UAManagement;
using System.Activities.Presentation.Metadata;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Activities.Presentation.Converters;
using System.Xml.Serialization;
using System.ComponentModel;
using Dralalio.ApproveService;

namespace ActivityLib
{
    /// <summary>
    /// Interaction logic for InputFieldDesigner2.xaml
    /// </summary>
    public partial class InputFieldDesigner2
    {
        DralalioMemberManager _mm;
        ArchivUser[] _userlist;
        /// <summary>
        /// Last Kuerzel resolved by FullnameString. If the model's value differs from this, a new
        /// lookup runs.
        /// </summary>
        string _sKuerzel = string.Empty;
        string _sFullName = string.Empty;

        public InputFieldDesigner2()
        {

            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(InputFieldDesigner_Loaded);
            DataContextChanged += new DependencyPropertyChangedEventHandler(InputFieldDesigner_DataContextChanged);
            this.LayoutUpdated += new EventHandler(InputFieldDesigner_LayoutUpdated);
        }

        private void InputFieldDesigner_LayoutUpdated(object sender, EventArgs e)
        {
        }

        private void InputFieldDesigner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ModelToObjectValueConverter itemConverter = new ModelToObjectValueConverter();
            // The root of the model tree is the workflow being edited. The cast throws if the
            // converter yields something that is not an ActivityBuilder.
            ActivityBuilder builder = (ActivityBuilder)itemConverter.Convert(this.ModelItem.Root, typeof(ActivityBuilder), null, null);

            // This replaces the shared list rather than clearing it, so a caller still holding the
            // collection from an earlier GetFields call keeps the old contents.
            lstFields = new ObservableCollection<String>();

            foreach (System.Activities.DynamicActivityProperty prop in builder.Properties)
            {
                Console.WriteLine("Type : {0}", prop.Type);
                // For a generic property type such as InArgument<T> the type argument is used; a
                // non-generic type is used as it is.
                Type t = prop.Type.IsGenericType ? prop.Type.GetGenericArguments()[0] : prop.Type;
                Console.WriteLine("InArgument.Type : {0}", t);

                // Arguments typed as SplitField, CustomSplitField or CWFData, or wrapping one of
                // them, such as InArgument<SplitField>, are left out of the field list.
                if (!t.Equals(typeof(SplitField)) && !t.Equals(typeof(CustomSplitField)) && !t.Equals(typeof(CWFData)))
                {
                    Console.WriteLine("--> Name : {0}", prop.Name);
                    // A name already in the list is not added a second time.
                    if (!lstFields.Contains(prop.Name))
                        lstFields.Add(prop.Name);
                }

            }
        }

        private void InputFieldDesigner_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Static, so the most recent DataContextChanged on any instance decides what every
        /// instance's GetFields returns.
        /// </summary>
        private static ObservableCollection<String> lstFields = new ObservableCollection<string>();

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(Input);
            builder.AddCustomAttributes(targetType, new DesignerAttribute(typeof(InputFieldDesigner)));

            // BrowsableAttribute.No keeps these properties out of the designer's property grid.
            builder.AddCustomAttributes(targetType, targetType.GetProperty("ExecutionTyp"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Kuerzel"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("FeldName"), BrowsableAttribute.No);
            builder.AddCustomAttributes(targetType, targetType.GetProperty("Description"), BrowsableAttribute.No);
        }

        public ObservableCollection<String> GetFields()
        {
            return lstFields;
        }

        public ArchivUser[] Userlist
        {
            get
            {
                // Without a context the array cached by an earlier call is returned, or null if
                // none was fetched.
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
                    // The SYSTEMVAR.ABSENDER marker maps to a fixed resource text with no service
                    // call.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = Resource.RS_FullnameAbsender;
                    }
                    else if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                    {
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        // Resolve user full name by given Kuerzel
                        if (null != Context)
                        {
                            _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                            _sFullName = _mm.GetCombinedUserString(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                        }
                    }
                }
                // When Kuerzel is null, the previously resolved name is returned unchanged.
                return _sFullName;
            }
        }
    }
}
