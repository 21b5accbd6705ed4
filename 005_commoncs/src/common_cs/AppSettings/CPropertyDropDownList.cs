/*
 * Provides marker types that only attach a converter, and DescribedEnumConverter, which shows enum
 * members in a PropertyGrid by their Description attribute text instead of their names. ConvertTo
 * maps an enum value or a member name to its description, and ConvertFrom maps text back through
 * GetEnumValue. Both share the enum type kept in myVal, which the constructor sets and any enum
 * value passing through refreshes. The drop-down list is built from the enum type of the
 * property's DefaultValue.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace common_cs.AppSettings
{
    [TypeConverterAttribute(typeof(GermanBooleanConverter))]
    public class GermanBoolean
    {

        public GermanBoolean()
            : base()
        {            
        }
    }


    [TypeConverterAttribute(typeof(DescribedEnumConverter))]
    public class DescribedEnum
    {

        public DescribedEnum()
            : base()
        {
        }
    }

    /// <summary>
    /// Converter für Enum's mit Beschreibung
    /// </summary>
    public class DescribedEnumConverter : EnumConverter
    {
        /// <summary>
        /// Enum type used by the string-based conversions; it is overwritten with the runtime type
        /// of the last enum value converted, so later string lookups search that type.
        /// </summary>
        protected Type myVal;
        
        public DescribedEnumConverter(Type type)
            : base(type.GetType())
        {
            myVal = type;            
        }

        public static string GetEnumDescription(Enum value)
        {
            // Finds the field named by the value and reads its DescriptionAttribute; for example,
            // a member Red marked [Description("Rot")] gives "Rot", while a member without the
            // attribute gives "Red".
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length == 0)
                return value.ToString();
            else
                return attributes[0].Description;
        }

        public static string GetEnumDescription(Type value, string name)
        {
            // Same lookup by member name on a given enum type, for when only the name string is
            // known.
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])value.GetField(name).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length == 0)
                return name;
            else
                return attributes[0].Description;
        }

        public static object GetEnumValue(Type value, string description)
        {            
            
            // Fields are checked in declaration order, each first by description and then by name;
            // the first field that matches either way wins.
            foreach (System.Reflection.FieldInfo fi in value.GetFields())
            {   System.ComponentModel.DescriptionAttribute[] attributes =
                    (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                if ((attributes.Length > 0) && (attributes[0].Description == description))
                    return fi.GetValue(fi.Name);
                else if (fi.Name == description) //ersatzweise normalen Namen als Treffer prüfen
                    return fi.GetValue(fi.Name);
            }
            // When nothing matches, the text itself is returned unchanged instead of an enum
            // value.
            return description;
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, 
            System.Globalization.CultureInfo culture, object value, 
            Type destinationType)
        {
            // An enum value is shown as its description, and its type is remembered so that the
            // reverse conversion knows which enum to search.
            if ((value is Enum) && (destinationType == typeof(string)))
            {
                myVal = value.GetType();
                return GetEnumDescription((Enum)value);
                                                      
            }
            else
                if ((value is string) && (destinationType == typeof(string)))
                    return GetEnumDescription(myVal, (string)value);
                else
                    return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
           CultureInfo culture, object value)
        {
            // Text typed or picked in the grid is mapped back to a member of the enum held in
            // myVal.
            if (value is string)
                return GetEnumValue(myVal, (string)value);
            else
                if (value is Enum)
                {
                    // An incoming enum value becomes its description string, not an enum value.
                    myVal = value.GetType();
                    return GetEnumDescription((Enum)value);
                }
                else
                    return base.ConvertFrom(context, culture, value);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            CustomPropertyDescriptor prodesc = (CustomPropertyDescriptor)context.PropertyDescriptor;
            // The enum type comes from the property's DefaultValue, so that default must be set
            // and be an enum value for Enum.GetValues to succeed.
            Type propType = prodesc.CustomProperty.DefaultValue.GetType();
            
            Array values = Enum.GetValues(propType);
            object[] valArray = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // ChangeType to the enum type keeps every entry typed as the enum, so the list
                // entries pass through ConvertTo when they are displayed.
                valArray[i] = Convert.ChangeType(values.GetValue(i), propType); 
            }
            return new StandardValuesCollection(valArray);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Not exclusive, so the grid also accepts typed text, which ConvertFrom resolves by
            // description or by name.
            return false;
        }


    }
}
