using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using common_cs.AppSettings.SubListSettings;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Property bag for the property grid: a list of CustomProperty items that the grid shows as
    /// the properties of this object (ICustomTypeDescriptor).
    /// </summary>
    public class DataClassWrapper : CollectionBase, ICustomTypeDescriptor
    {
        public void Add(CustomProperty value) { List.Add(value); }
        public void Remove(string sName)
        {
            foreach (CustomProperty p in List)
                if (p.Name == sName) { List.Remove(p); return; }
        }
        public CustomProperty this[int index] { get { return (CustomProperty)List[index]; } set { List[index] = value; } }

        /// <summary>Removes all properties (bRecursive is for views that hold sub-views).</summary>
        public virtual void Reset(bool bRecursive) { Clear(); }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        public PropertyDescriptorCollection GetProperties() { return GetProperties(new Attribute[0]); }

        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (CustomProperty p in List)
            {
                CustomProperty cp = p;
                props.Add(new CustomPropertyDescriptor(ref cp, attributes));
            }
            return new PropertyDescriptorCollection(props.ToArray());
        }
    }

    /// <summary>
    /// Settings control: a property grid that shows the settings view (MainSettingView) built by
    /// a CPropertiesViewBuilder.
    /// </summary>
    public class AppSettingsCtrl : UserControl
    {
        private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public AppSettingsCtrl()
        {
            Controls.Add(_grid);
        }

        public CPropertiesViewBuilder PropertyViewBuilder { get; set; }

        public CSettingView MainSettingView
        {
            get { return _grid.SelectedObject as CSettingView; }
            set { _grid.SelectedObject = value; }
        }

        /// <summary>Builds and shows the view of the builder already set in PropertyViewBuilder.</summary>
        public void LoadPropertyViewBuilder() { LoadPropertyViewBuilder(PropertyViewBuilder); }

        /// <summary>Builds the view of the builder's class properties and shows it.</summary>
        public void LoadPropertyViewBuilder(CPropertiesViewBuilder builder)
        {
            PropertyViewBuilder = builder;
            if (builder == null)
            {
                MainSettingView = null;
                return;
            }
            builder.BindAppSettingCtrl(this);
            MainSettingView = builder.BuildSettingsView();
        }

        public override void Refresh()
        {
            _grid.Refresh();
            base.Refresh();
        }

        public void ExpandAllGridItems() { _grid.ExpandAllGridItems(); }
        public void CollapseAllGridItems() { _grid.CollapseAllGridItems(); }
    }

    /// <summary>Shows booleans as "Ja"/"Nein" in the property grid.</summary>
    public class GermanBooleanConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return (bool)value ? "Ja" : "Nein";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s != null)
            {
                if (s.Equals("Ja", StringComparison.OrdinalIgnoreCase)) return true;
                if (s.Equals("Nein", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new object[] { true, false });
        }
    }

    /// <summary>Folder chosen in a folder dialog.</summary>
    public class FolderBrowseUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                string s = value as string;
                if (!string.IsNullOrEmpty(s) && Directory.Exists(s))
                    dlg.SelectedPath = s;
                if (dlg.ShowDialog() == DialogResult.OK)
                    value = dlg.SelectedPath;
            }
            return value;
        }
    }

    /// <summary>File chosen in an open dialog; the filter comes from a FileDialogOptions attribute.</summary>
    public class OpenFilePathEditorUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { RestoreDirectory = true })
            {
                CustomPropertyDescriptor descriptor = context?.PropertyDescriptor as CustomPropertyDescriptor;
                if (descriptor != null && descriptor.CustomProperty.UnhandledAttributs != null)
                    foreach (Attribute a in descriptor.CustomProperty.UnhandledAttributs)
                        if (a is FileDialogOptions)
                            dlg.Filter = ((FileDialogOptions)a).Filter;
                string fileName = value as string;
                if (!string.IsNullOrEmpty(fileName) && Path.IsPathRooted(fileName) && Directory.Exists(Path.GetDirectoryName(fileName)))
                    dlg.InitialDirectory = Path.GetDirectoryName(fileName);
                if (dlg.ShowDialog() == DialogResult.OK)
                    value = dlg.FileName;
            }
            return value;
        }
    }

    /// <summary>An enum value chosen with a track bar (one step per member) in the drop-down.</summary>
    public class TrackBarUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null || value == null || !value.GetType().IsEnum)
                return value;
            Array values = Enum.GetValues(value.GetType());
            TrackBar tb = new TrackBar { Minimum = 0, Maximum = values.Length - 1, Width = 200, TickStyle = TickStyle.BottomRight };
            tb.Value = Math.Max(0, Array.IndexOf(values, value));
            svc.DropDownControl(tb);
            return values.GetValue(tb.Value);
        }
    }

    namespace SubListSettings
    {
        /// <summary>
        /// Dialog that offers the superset of sub-items for choosing (derived dialogs show them);
        /// this base lists them by name with check boxes.
        /// </summary>
        public class SubItemFactoryForm : Form
        {
            private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            private List<SubItem> _superSet = new List<SubItem>();

            public SubItemFactoryForm()
            {
                Text = "Auswahl";
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new System.Drawing.Size(320, 360);
                Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 150, Top = 6 };
                Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Left = 235, Top = 6 };
                buttons.Controls.Add(ok);
                buttons.Controls.Add(cancel);
                Controls.Add(_list);
                Controls.Add(buttons);
                AcceptButton = ok;
                CancelButton = cancel;
            }

            public virtual void LoadSuperSetItems(List<SubItem> superSetItems)
            {
                _superSet = superSetItems ?? new List<SubItem>();
                _list.Items.Clear();
                foreach (SubItem si in _superSet)
                    _list.Items.Add(si.sName ?? "");
            }

            public virtual void SetSelectedSuperSetItems(List<SubItem> selected)
            {
                for (int i = 0; i < _superSet.Count; i++)
                    _list.SetItemChecked(i, selected != null && selected.Exists(s => s.sName == _superSet[i].sName));
            }

            public virtual List<SubItem> GetSelectedSuperSetItems()
            {
                List<SubItem> ret = new List<SubItem>();
                foreach (int i in _list.CheckedIndices)
                    ret.Add(_superSet[i]);
                return ret;
            }
        }
    }
}
