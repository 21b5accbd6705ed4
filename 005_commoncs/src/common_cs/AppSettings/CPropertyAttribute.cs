/*
 * Provides an attribute and PropertyGrid helpers that read settings for each property from a
 * CustomPropertyDescriptor. StorageTarget tags a property with a StorageType.
 * ValidateStateUITypeEditor paints an error icon when the described property's ShowWarningIcon
 * flag is set. DynDropDownList and its converter turn a property's own StandardValues into a
 * drop-down list. Each helper reaches its data through context.PropertyDescriptor, so it relies on
 * the property being exposed through a CustomPropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Attribut fuer das Speicher-Ziel einer Property in der Settings-Datei
    /// (Punkt im Setting schließt "\" ein, bei Arrays muss ein Index angegeben werden)
    /// </summary>
    public class StorageTarget : Attribute
    {
        /// <summary>
        /// Storage type given to the constructor; the public setter can replace it later.
        /// </summary>
        private StorageType _StorageType;

        public StorageType StorageType
        {
            get { return _StorageType; }
            set { _StorageType = value; }
        }

        public StorageTarget(StorageType storageType)
        {
            this._StorageType = storageType;
        }
    }    

    

    public class ValidateStateUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Anzeigen des Warnsymbols
        /// </summary>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The icon is painted only when the described CustomProperty sets ShowWarningIcon,
            // because the grid calls PaintValue only after this returns true.
            CustomPropertyDescriptor descriptor = (context.PropertyDescriptor as CustomPropertyDescriptor);
            return descriptor.CustomProperty.ShowWarningIcon;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            CustomPropertyDescriptor descriptor = (CustomPropertyDescriptor)e.Context.PropertyDescriptor;

            // The value box is cleared to white first so the icon sits on a clean background; the
            // 13x13 icon is inset 3 pixels from the left edge.
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            e.Graphics.DrawImage(SystemIcons.Error.ToBitmap(), new Rectangle(e.Bounds.X + 3, e.Bounds.Y, 13, 13));
        }
    }

    /// <summary>
    /// The class holds no data; the TypeConverter attribute is what matters, giving any property of
    /// this type a drop-down that is filled per property.
    /// </summary>
    [TypeConverter(typeof(DynDropDownListConverter))]
    public class DynDropDownList
    {
        public DynDropDownList()
            : base()
        {            
        }
    }


    public class DynDropDownListConverter : StringConverter
    {        
        public DynDropDownListConverter()
        {                        
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {            
            CustomPropertyDescriptor descriptor = (context.PropertyDescriptor as CustomPropertyDescriptor);
            // Wraps the property's own StandardValues, so each property shows its own list rather
            // than one fixed list per type.
            System.ComponentModel.TypeConverter.StandardValuesCollection StdValues = new System.ComponentModel.TypeConverter.StandardValuesCollection(descriptor.CustomProperty.StandardValues);
            return StdValues;
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // A drop-down appears only for a CustomPropertyDescriptor whose property enables
            // standard values; otherwise the row is plain text.
            return ((context.PropertyDescriptor is CustomPropertyDescriptor)) &&
                   ((context.PropertyDescriptor as CustomPropertyDescriptor).CustomProperty.StandardValuesSupported);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            // True limits input to the listed values; false lets the user also type any other
            // string.
            return (((context.PropertyDescriptor is CustomPropertyDescriptor)) &&
                    ((context.PropertyDescriptor as CustomPropertyDescriptor).CustomProperty.StandardValuesExclusive));
        }

    }

    
}
