/*
 * Lets the user edit a list of sub-settings in a modal dialog opened from a PropertyGrid row.
 * SubItem pairs a CSettingView with its name and its position in the full set. The editor reads
 * the SubPropertyList attribute of the edited property to find the dialog and factory types. It
 * builds one SubItem per standard value as the full set, builds the currently assigned items from
 * the CSettingView value, and hands both lists to the dialog. On OK the current view is reset and
 * refilled in the dialog's order. Views created here but not kept are detached and unhooked from
 * the owner's events, and the owner is told its data changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Dralalio.UACommonUD.CSVConnector;
using common_cs.AppSettings.SubListSettings;

namespace common_cs.AppSettings
{
    namespace SubListSettings
    {
        public class SubItem
        {
            public int iTargetPos;
            /// <summary>
            /// Index in the full set built from StandardValues; an assigned item takes the index of
            /// the full-set entry with the same name.
            /// </summary>
            public int iSourcePos;
            public string sName;
            public CSettingView svProperty;
        }                
    }

    [TypeConverterAttribute(typeof(NestedClassConverter))]
    [Editor(typeof(SubPropertyListUITypeEditor), typeof(UITypeEditor))]
    class SubPropertyListClass
    {
    }

    public class SubPropertyListUITypeEditor : ValidateStateUITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            CustomPropertyDescriptor descriptor = (CustomPropertyDescriptor)context.PropertyDescriptor;

            CSettingView sv = (CSettingView)context.Instance;
            PropertySet pSetForValue = sv.GetPropertySetByValue(descriptor.CustomProperty.Value);
            // Uses the first SubPropertyList attribute of the property found by its current value;
            // the attribute must be present, or indexing [0] fails.
            SubPropertyList subPList = (SubPropertyList)(pSetForValue.PropertyInfo.GetCustomAttributes(typeof(SubPropertyList), false))[0];
            // Without a dialog type the row offers no editor button; with one, the grid shows the
            // ellipsis that opens EditValue.
            if (subPList.DlgSubPropertyType == null)
                return System.Drawing.Design.UITypeEditorEditStyle.None;
            else
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null value is returned as is, and no dialog opens.
            if (value == null)
                return value;

            string sName;
            CustomPropertyDescriptor descriptor = (CustomPropertyDescriptor)context.PropertyDescriptor;            
            
            CSettingView sv = (CSettingView)context.Instance;
            PropertySet pSetForValue = sv.GetPropertySetByValue(descriptor.CustomProperty.Value);

            // Collects every view created here, so views not kept after the dialog can be unhooked
            // at the end.
            List<CSettingView> listAddedSubsettings = new List<CSettingView>();

            SubPropertyList subPList = (SubPropertyList)(pSetForValue.PropertyInfo.GetCustomAttributes(typeof(SubPropertyList), false))[0];
            
            // Dialog and factory are created by reflection from the attribute's types, so these
            // types need parameterless constructors and must be a DlgSubListSettings and a
            // SubItemFactoryForm.
            DlgSubListSettings subListSettings = (DlgSubListSettings)System.Activator.CreateInstance(subPList.DlgSubPropertyType);
            SubItemFactoryForm subItemFactory = (SubItemFactoryForm)System.Activator.CreateInstance(subPList.DlgSubItemFactoryType);

            //Obermenge aufbauen
            List<SubItem> superList = new List<SubItem>();
            for (int i = 0; i < descriptor.CustomProperty.StandardValues.Count; i++)
            {
                SubItem item = new SubItem();
                // Each standard value is cloned, so editing in the dialog leaves the shared
                // standard value untouched; the values must implement ICloneable.
                object obj = ((ICloneable)descriptor.CustomProperty.StandardValues[i]).Clone();
                item.svProperty = new CSettingView();
                // The new view forwards its events to the owning view, so the owner's handlers
                // also run for sub-items.
                RegisterSubItem(sv, item.svProperty);
                listAddedSubsettings.Add(item.svProperty);
                // Full-set items are parented to the factory form, while assigned items below are
                // parented to the dialog.
                item.svProperty.Parent = subItemFactory;
                CSettingView.CreateIListItem(descriptor.CustomProperty.PropID, subPList.ReprSubPropertyName,
                                                i, obj, ref item.svProperty, out sName, out item.sName);
                item.iSourcePos = i;
                superList.Add(item);
            }
            //Liste der bereits zugeordneten Untereinstellungen bestimmen (anhander von SettingViews, 
            //wobei die Werte zusammengefasst werden muessen  (aus den einzelnen Sichten)
            List<SubItem> subList = new List<SubItem>();
            CSettingView csvCurrentValue = (CSettingView)descriptor.CustomProperty.Value;

            //Vorinitialisieren der Objektinstanzen
            for(int i = 0; i < csvCurrentValue.PropertySets.Count; i++)
            {
                SubItem item = new SubItem();
                CSettingView svSetForProp = (CSettingView)csvCurrentValue.PropertySets[i].CustomProperty.Value;
                object obj = null;
                // The sets are merged into one clone of the first set's data object, applied in
                // turn so that later sets override earlier ones; an empty view leaves obj null.
                if (svSetForProp.PropertySets.Count > 0)
                {
                    //Nachrangige als letztes anwenden
                    obj = ((ICloneable)svSetForProp.PropertySets[0].DataClass).Clone();

                    foreach (PropertySet ps in svSetForProp.PropertySets)
                    {
                        CSettingView.ApplyChanges(new PropertySet(ps.CustomProperty, ps.PropertyInfo, obj));
                    }
                }
                item.svProperty = new CSettingView();
                RegisterSubItem(sv, item.svProperty);
                listAddedSubsettings.Add(item.svProperty);
                item.svProperty.Parent = subListSettings;
                CSettingView.CreateIListItem(descriptor.CustomProperty.PropID, subPList.ReprSubPropertyName,
                                                i, obj, ref item.svProperty, out sName, out item.sName);
                //sourcePos anhand der Obermenge bestimmen
                SubItem superItem = DlgSubListSettings.GetSubItem(item.sName, superList);
                // An assigned item whose name is missing from the full set is reported and
                // skipped; its view stays in listAddedSubsettings and is unhooked at the end if
                // the dialog does not return it.
                if (superItem == null)
                {
                    MessageBox.Show(string.Format("Das Sub-Element '{0}' ist nicht in der angegebenen Obermenge enthalten.", item.sName));
                    continue;
                }

                // For example, an assigned item named like the full-set entry at index 2 gets
                // iSourcePos 2.
                item.iSourcePos = superItem.iSourcePos;
                
                subList.Add(item);
            }


            subListSettings.Text = subPList.DlgTitel;
            subListSettings.ListCaption = subPList.DlgListTitel;
            subListSettings.PropertyCaption = subPList.DlgPropertyTitel;

            subListSettings.Initialize(subList, superList, subItemFactory);

            List<CSettingView> finalSubSettingList = new List<CSettingView>();

            if (subListSettings.ShowDialog() == DialogResult.OK)
            {
                // The current entries are cleared first, then rebuilt in the order of SubSetItems,
                // so item i gets index i.
                csvCurrentValue.Reset(false);
                for (int i = 0; i < subListSettings.SubSetItems.Count; i++)
                {
                    SubItem si = subListSettings.SubSetItems[i];
                    finalSubSettingList.Add(si.svProperty);
                    si.svProperty.Parent = csvCurrentValue;
                    //Property hinzufuegen
                    CSettingView.AddNewIListItemToView(csvCurrentValue, descriptor.CustomProperty.PropID,
                                                        si.sName, i, si.svProperty, null);
                    //und den Wert dazubiegen
                    PropertySet pSet = csvCurrentValue.GetPropertySetByValue(si.svProperty);
                    // The new property set's value is pointed at the sub-view, so the grid shows
                    // the edited sub-settings.
                    pSet.CustomProperty.Value = si.svProperty;
                }
            }

            // Written back even after a cancel, in that case with the unchanged view.
            descriptor.CustomProperty.Value = csvCurrentValue;
            foreach (CSettingView newSubsetting in listAddedSubsettings)
            {
                // Views created here but not kept are detached and unhooked, so the owner stops
                // receiving their events.
                if (!finalSubSettingList.Contains(newSubsetting))
                {
                    newSubsetting.Parent = null;
                    UnregisterSubItem(sv, newSubsetting);
                }                                
            }

            //OnPropertyDataUpdated, um den Wert zu übernehmen, ohne die gesamte SettingView neu laden zu müssen
            csvCurrentValue.OnPropertyDataUpdated(this, new EventArgs());

            // The original value object is returned; the change travels through csvCurrentValue,
            // which was updated in place.
            return value;
        }

        static void RegisterSubItem(CSettingView svInstance, CSettingView subView)
        {
            // Hooks four events of the sub-view to the owning view's handlers; UnregisterSubItem
            // removes the same four.
            subView.ParentChanged += new EventHandler<EventArgs>(svInstance.OnParentChanged);
            subView.BeforePropertyStandardValuesLoaded += new EventHandler<PropertyProcessingEventArgs>(svInstance.OnBeforePropertyStandardValuesLoaded);
            subView.BeforePropertyLoaded += new EventHandler<PropertyProcessingEventArgs>(svInstance.OnBeforePropertyLoaded);
            subView.BeforePropertyChanged += new EventHandler<PropertyProcessingEventArgs>(svInstance.OnBeforePropertyChanged);
        }

        static void UnregisterSubItem(CSettingView svInstance, CSettingView subView)
        {
            // Removing with a new delegate works because delegates for the same method on the same
            // object compare equal.
            subView.ParentChanged -= new EventHandler<EventArgs>(svInstance.OnParentChanged);
            subView.BeforePropertyStandardValuesLoaded -= new EventHandler<PropertyProcessingEventArgs>(svInstance.OnBeforePropertyStandardValuesLoaded);
            subView.BeforePropertyLoaded -= new EventHandler<PropertyProcessingEventArgs>(svInstance.OnBeforePropertyLoaded);
            subView.BeforePropertyChanged -= new EventHandler<PropertyProcessingEventArgs>(svInstance.OnBeforePropertyChanged);
        }
    }
}
