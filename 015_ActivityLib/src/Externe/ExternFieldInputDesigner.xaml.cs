/*
 * Designer for the ExternFieldInput activity. It hides two of the activity's properties from the
 * property grid and collects the names of the root workflow's properties into a list that
 * GetFields returns. The list is rebuilt whenever the designer's data context changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Activities;


namespace ActivityLib.Externe
{
    /// <summary>
    /// Interaction logic for ExternFieldInputDesigner.xaml
    /// </summary>
    public partial class ExternFieldInputDesigner     
    {
       /// <summary>
       /// Static, so every designer instance shares it; the latest data-context change in any
       /// instance decides what GetFields returns.
       /// </summary>
       static ObservableCollection<string> lstFields = new ObservableCollection<string>();
        /// <summary>
        /// Marks ExecutionTyp and FeldName as non-browsable, which hides them from the property
        /// grid.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type targetType = typeof(ExternFieldInput);

            builder.AddCustomAttributes(targetType, targetType.GetProperty("ExecutionTyp"), new BrowsableAttribute(false));
            builder.AddCustomAttributes(targetType, targetType.GetProperty("FeldName"), new BrowsableAttribute(false));

        }
        void ExternFieldInputDesigner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            System.Activities.Presentation.Converters.ModelToObjectValueConverter conv = new System.Activities.Presentation.Converters.ModelToObjectValueConverter();
            // Converts the root model item to the ActivityBuilder of the whole workflow, whose
            // Properties are the declared arguments and variables.
            ActivityBuilder builder = (ActivityBuilder)conv.Convert(this.ModelItem.Root, typeof(ActivityBuilder), null, null);

            // A new collection is assigned rather than cleared, so a collection obtained earlier
            // from GetFields keeps its old names.
            lstFields = new ObservableCollection<string>();

            foreach (DynamicActivityProperty prop in builder.Properties)
            {
                Console.WriteLine("Type : {0}", prop.Type);
                // For a generic argument type such as InArgument<T> the type argument is used; a
                // non-generic type is used as it is.
                Type t = prop.Type.IsGenericType ? prop.Type.GetGenericArguments()[0] : prop.Type;
                Console.WriteLine("InArgument.Type : {0}", t);
                // Properties whose type, or first type argument, is SplitField, CustomSplitField
                // or CWFData are skipped; every other property adds its name.
                if ((t.Equals(typeof(Types.SplitField))) ||
                    (t.Equals(typeof(Types.CustomSplitField))) ||
                    (t.Equals(typeof(Types.CWFData))))
                {
                    
                }
                else
                {
                    Console.WriteLine("--> Name : {0}", prop.Name);

                    // Keeps each name at most once.
                    if (!lstFields.Contains(prop.Name))
                    {
                        lstFields.Add(prop.Name);
                    }
                }
            }            
        }
        public ObservableCollection<string> GetFields()
        {
            return lstFields;
        }
        public string FullnameString
        {
            get
            {
                // A fixed string, independent of the model.
                return "ExternenBenutzer";
            }
        }
        public ExternFieldInputDesigner()
        {
            InitializeComponent();
            // The handler fills lstFields once a ModelItem is available.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ExternFieldInputDesigner_DataContextChanged);
        }
    }
}
