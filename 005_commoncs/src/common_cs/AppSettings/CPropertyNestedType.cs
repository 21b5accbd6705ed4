/*
 * Controls how grouped settings expand in a PropertyGrid. SortedClassConverter makes an object
 * expandable and orders its child properties. NestedClassConverter is attached through the
 * NestedClass marker and expects its value to be a DataClassWrapper. It buckets that wrapper's
 * CustomPropertyDescriptors by Category. When more than one category exists, it replaces the flat
 * list with one expandable NestedClass node per category, each holding a new DataClassWrapper of
 * that category's properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Dralalio.UACommonUD.CSVConnector;
using common_cs.AppSettings;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Konverter fur Einstellungsgruppen (Nested) zum sortieren der Properties
    /// </summary>
    public class SortedClassConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Punkt in Properties-Browser zur Expansion anzeigen
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Always true, so the grid shows the expand marker for the group.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
            //
            // Nach Anzeigename(DisplayName) sortieren (aufsteigend, alphabetisch)
            //
            PropertyDescriptorCollection Props = TypeDescriptor.GetProperties(value, attributes);
            // The order array is built from the collection's current descriptors;
            // PropertyDescriptorCollection.Sort then applies it.
            string[] sortOrder = SortProps(Props);
            return Props.Sort(sortOrder); 
        }

        /// <summary>
        /// Sortier-Helfer für Properties-Browser
        /// </summary>
        protected static string[] SortProps(PropertyDescriptorCollection newPDColl)
        {
            // One entry per descriptor, at the same index it has in the collection; the array
            // itself is not sorted here.
            string[] sortOrder = new string[newPDColl.Count];
            for (int i = 0; i < newPDColl.Count; i++)
            {
                PropertyDescriptor pDesc = newPDColl[i];
                sortOrder[i] = pDesc.DisplayName;
            }
            return sortOrder;
        }        
    }

    /// <summary>
    /// Marker-Attribut für "Nested-Properties" (Gruppierung von Properties)
    /// </summary>
    [TypeConverterAttribute(typeof(NestedClassConverter))]    
    public class NestedClass
    {
        public NestedClass()
            : base()
        {
        }
    }

    /// <summary>
    /// Klasse für "Nested-Properties" (Anzeige von Konfigurations-Gruppen im PropertyGrid)
    /// </summary>
    public class NestedClassConverter : SortedClassConverter
    {        
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // The group value cannot be typed back as text, so the row stays non-editable.
            return false;
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Every conversion yields an empty string, so a group row shows a blank value and only
            // its children carry data.
            return "";
        }

        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            //
            // Eigenschaften sortieren und kategorisieren
            //
            PropertyDescriptorCollection Props = (value as DataClassWrapper).GetProperties(attributes);
            string[] sortOrder = SortProps(Props);
            Dictionary<string, DataClassWrapper> cColl = new Dictionary<string, DataClassWrapper>();
            // Each descriptor is cast to CustomPropertyDescriptor; for example, A and B in
            // category "Net" with C in "Log" give two buckets, Net holding A and B, and Log
            // holding C.
            foreach (CustomPropertyDescriptor cpd in Props)
            {
                if (!cColl.ContainsKey(cpd.Category))
                {
                    cColl[cpd.Category] = new DataClassWrapper();                         
                }
                cColl[cpd.Category].Add(cpd.CustomProperty);
            }
            //
            // Gruppen fuer kategorisierte Eigenschaften einfuegen
            //
            if (cColl.Count > 1)
            {
                PropertyDescriptor[] catProps = new PropertyDescriptor[cColl.Count];
                int iCounter = 0;
                foreach (string category in cColl.Keys)
                {
                    // The new property carries the category name and that bucket's wrapper and is
                    // typed NestedClass, so expanding it runs this converter again on the bucket.
                    CustomProperty newProp = new CustomProperty("", category, "", "", cColl[category],
                        null, typeof(NestedClass), false,
                        true, false, null);
                    catProps[iCounter] = new CustomPropertyDescriptor(ref newProp, attributes);
                    iCounter++;
                }
                Props = new PropertyDescriptorCollection(catProps);
            }

            // sortOrder was built from the ungrouped properties before grouping.
            return Props.Sort(sortOrder);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

    }
}
