/*
 * Hosts a Windows Workflow Foundation designer inside a user control. The constructor creates the
 * WorkflowDesigner, configures its features, publishes the member manager and a validation error
 * service built on the caller's error list, and places the designer view in DesignerBorder. Each
 * designer model change sets IsDirty and is re-raised as this control's ModelChanged event. Load
 * feeds a pool item's XAML to the designer and, from the workflow's arguments, builds
 * TreeViewItems describing each argument type's properties and enum values, which callers read
 * through SystemVarItems.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.View;
using System.Activities.Presentation.Validation;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Types;
using Dralalio.ApproveService;

namespace WF4Designer
{
    /// <summary>
    /// Interaktionslogik für WFDView.xaml
    /// </summary>
    public partial class WFDView : UserControl
    {
        #region Klassenvariablen
        private WorkflowDesigner _wfd;
        /// <summary>
        /// Set by every designer model change; nothing here resets it, so clearing it after a save
        /// is up to whoever holds IsDirty.
        /// </summary>
        private bool _bIsDirty;
        private string _sTemplateId;
        /// <summary>
        /// Filled by Load and never cleared here, so a second Load appends a second set of items.
        /// </summary>
        private List<TreeViewItem> _lstSystemVarItems = new List<TreeViewItem>();
        /// <summary>
        /// The item last passed to Load, or whatever was assigned through WfItem.
        /// </summary>
        private WFPoolItemInfoExt _wfItem;
        #endregion

        #region properties
        public WorkflowDesigner WfDesigner
        {
            get { return _wfd; }
            set { _wfd = value; }
        }

        public bool IsDirty
        {
            get { return _bIsDirty; }
            set { _bIsDirty = value; }
        } 

        /// <summary>
        /// Border in der der WorkflowDesigner platziert wurde
        /// </summary>
        public Border DesignBorder
        {
            get { return DesignerBorder; }
        }

        public string TemplateId
        {
            get { return _sTemplateId; }
            set { _sTemplateId = value; }
        }
        #endregion

        #region events
        /// <summary>
        /// Modell des Designers geändert
        /// </summary>
        public event EventHandler<EventArgs> ModelChanged;
        /// <summary>
        /// Ignores its arguments and always raises ModelChanged with this control as sender and
        /// fresh EventArgs; the null check skips the call when nobody has subscribed.
        /// </summary>
        protected void OnModelChanged(object sender, EventArgs e)
        {
            if (ModelChanged != null)
            {
                ModelChanged(this, new EventArgs());
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public WFDView(IList lbErrors, DralalioMemberManager memberManager)
        {
            InitializeComponent();

            this._wfd = new WorkflowDesigner();

            // config 
            DesignerConfigurationService config = this._wfd.Context.Services.GetRequiredService<DesignerConfigurationService>();
            config.AnnotationEnabled = true;
            // Targets .NET Framework 4.5, which sets the framework the designer works against.
            config.TargetFrameworkName = new FrameworkName(".NET Framework", new Version(4, 5));
            config.AutoSplitEnabled = true;
            config.AutoSurroundWithSequenceEnabled = true;
            // With background validation on, the designer reports results through the
            // IValidationErrorService published below.
            config.BackgroundValidationEnabled = true;
            config.MultipleItemsContextMenuEnabled = true;
            config.MultipleItemsDragDropEnabled = true;
            config.NamespaceConversionEnabled = true;
            config.PanModeEnabled = true;
            config.RubberBandSelectionEnabled = true;

            // Registered under its own type so designer components can look it up from
            // Context.Services.
            this._wfd.Context.Services.Publish(typeof(DralalioMemberManager), memberManager);

            AutoResetEvent resetEvent = new AutoResetEvent(false);
            ValidationErrorService veService = new ValidationErrorService(lbErrors, resetEvent);
            // The validation service wraps lbErrors, so validation results land in the list the
            // caller passed in.
            this._wfd.Context.Services.Publish<IValidationErrorService>(veService);

            // The designer view becomes the border's only child and is stretched to fill it.
            DesignBorder.Child = this._wfd.View;
            DesignBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            DesignBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            // Subscribed once here; every designer model change then passes through
            // _wfd_ModelChanged.
            this._wfd.ModelChanged += _wfd_ModelChanged;
        }
        #endregion

        #region event handler
        /// <summary>
        /// Modell des Designers geändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _wfd_ModelChanged(object sender, EventArgs e)
        {
            // Marks unsaved changes before notifying listeners, so a ModelChanged handler already
            // sees IsDirty true.
            this._bIsDirty = true;
            this.OnModelChanged(this, new EventArgs());
        } 
        #endregion

        #region public methods

        public List<TreeViewItem> SystemVarItems
        {
            get
            {
                return _lstSystemVarItems;
            }
        }

        public WFPoolItemInfoExt WfItem
        {
            get { return _wfItem; }
            set { _wfItem = value; }
        }

        public void Load(WFPoolItemInfoExt wfItem)
        {
            _wfItem = wfItem;
            // The item's XAML becomes the designer's model; the tree built below is derived from
            // that loaded model, not from the item directly.
            this._wfd.Load(wfItem.XAML);
            ModelService modelService = this.WfDesigner.Context.Services.GetService<ModelService>();
            ModelToObjectValueConverter converter = new ModelToObjectValueConverter();

            // finally in .NET 4.5 a method for getting all the argument variable and properties, enum values etc. of a xaml document
            if (modelService != null)
            {
                // Turns the model root back into an ActivityBuilder, whose Properties are the
                // workflow's declared arguments; the cast assumes the loaded root converts to an
                // ActivityBuilder.
                ActivityBuilder ab = (ActivityBuilder)converter.Convert(modelService.Root, typeof(ActivityBuilder), null, null);
                foreach (DynamicActivityProperty p in ab.Properties)
                {
                    Console.WriteLine("Type : {0}", p.Type);
                    // For a generic argument type such as InArgument<T> the type argument is used; a
                    // non-generic type is used as it is.
                    Type tt = p.Type.IsGenericType ? p.Type.GetGenericArguments()[0] : p.Type;
                    Console.WriteLine("InArgument.Type : {0}", tt);
                    // One top-level node per argument, headed by the argument name; for example an
                    // InArgument<Order> named order gives tt = Order and a node "order" describing
                    // Order.
                    TreeViewItem item = new TreeViewItem();
                    item.Header = p.Name;

                    // The tooltip comes from a Description attribute on the argument's type,
                    // inherited ones included; without one the node has no tooltip.
                    DescriptionAttribute[] descrCustomAttrs = (DescriptionAttribute[])tt.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (descrCustomAttrs.Count() > 0) 
                    {
                        item.ToolTip = descrCustomAttrs[0].Description;
                    }

                    // Each public property of the type becomes a child node of the argument node.
                    foreach (PropertyInfo propertyInfo in tt.GetProperties())
                    {
                        TreeViewItem subitem = new TreeViewItem();
                        subitem.Header = propertyInfo.Name;
                        object[] attributes = propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                        // Together with the IsPublic and IsEnum checks below, only public enum
                        // property types get further children; class types pass this first test
                        // but add nothing.
                        if (propertyInfo.PropertyType.IsEnum || propertyInfo.PropertyType.IsClass)
                        {
                            if (propertyInfo.PropertyType.IsPublic)
                            {
                                if (propertyInfo.PropertyType.IsEnum)
                                {
                                    // The public static fields of an enum are its named values, so
                                    // each value becomes a grandchild, with a tooltip from its own
                                    // Description attribute, inherited ones excluded.
                                    foreach (FieldInfo fInfo in propertyInfo.PropertyType.GetFields(BindingFlags.Static | BindingFlags.Public))
                                    {
                                        Console.WriteLine("fInfo.Name : {0}", fInfo.Name);
                                        DescriptionAttribute[] myCustomAttr =
                                             (DescriptionAttribute[])fInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

                                        TreeViewItem enumSubItem = new TreeViewItem();
                                        enumSubItem.Header = fInfo.Name;
                                        if (myCustomAttr.Count() > 0)
                                        {
                                            enumSubItem.ToolTip = myCustomAttr[0].Description;
                                        }
                                        subitem.Items.Add(enumSubItem);
                                    }
                                }
                            }
                        }
                        // The property's tooltip is set only when exactly one Description
                        // attribute was found.
                        if (attributes.Length == 1)
                        {
                            subitem.ToolTip = ((DescriptionAttribute)attributes[0]).Description.ToString();
                        }
                        item.Items.Add(subitem);
                    }
                    _lstSystemVarItems.Add(item);
                }
            }

            //Alle Ribbonitems bei der Bearbeitung zulassen
            DesignerView designerView = this._wfd.Context.Services.GetService<DesignerView>();
            // Without a DesignerView service the shell bar is left unchanged.
            if (designerView != null)
            {
                // Shows the variables, imports, zoom and mini map items in the designer's shell
                // bar; items outside this flag set are hidden.
                designerView.WorkflowShellBarItemVisibility = ShellBarItemVisibility.Variables | ShellBarItemVisibility.Imports | ShellBarItemVisibility.Zoom | ShellBarItemVisibility.MiniMap;
            }

        } 
        #endregion

    }
}
