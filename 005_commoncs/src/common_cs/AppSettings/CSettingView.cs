using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Flattens settings objects into CustomProperty entries (held by the base collection) and
    /// keeps a parallel PropertySet list so each entry can be written back to its source instance
    /// via reflection.
    /// </summary>
    public class CSettingView : DataClassWrapper
    {
        #region Variablen
        private List<PropertySet> _lstProperties = new List<PropertySet>();
        /// <summary>
        /// Holds only the sets changed since the last load or abort; ApplyChanges walks this list,
        /// so duplicates are avoided when adding.
        /// </summary>
        private List<PropertySet> _lstEditedProperties = new List<PropertySet>();

        private object _Parent;

        #endregion

        #region Events
        public event EventHandler<EventArgs> ViewRefreshed;
        public event EventHandler<EventArgs> ParentChanged;
        public event EventHandler<PropertyProcessingEventArgs> BeforePropertyStandardValuesLoaded;
        public event EventHandler<PropertyProcessingEventArgs> BeforePropertyLoaded;
        public event EventHandler<PropertyProcessingEventArgs> BeforePropertyChanged;
        public event EventHandler<PropertyProcessingEventArgs> BeforePropertySaved;
        public event EventHandler<EventArgs> AfterApplyChanges;
        #endregion


        #region Properties

        public List<PropertySet> PropertySets
        {
            get
            {
                return _lstProperties;
            }
            set
            {
                _lstProperties = value;
            }
        }

        public object Parent
        {
            get { return _Parent; }
            // Setting Parent always raises ParentChanged, even when the same object is assigned
            // again.
            set
            {
                _Parent = value;
                this.OnParentChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Walks up through nested views and returns the first parent that is not a CSettingView,
        /// or null when the top view has none.
        /// </summary>
        public object RootParent
        {
            get
            {
                if (_Parent is CSettingView)
                    return ((CSettingView)_Parent).RootParent;
                return _Parent;
            }
        }

        #endregion

        #region Methoden / Funktionen
        /// <summary>
        /// Unhooks the handlers this view attached to its properties and child views before
        /// clearing the lists, so discarded children no longer raise events into this view.
        /// </summary>
        public override void Reset(bool bRecursive)
        {

            foreach (PropertySet oPropertySet in _lstProperties)
            {
                oPropertySet.CustomProperty.ValueChanged -= new EventHandler<EventArgs>(OnValueChanged);
                if (oPropertySet.CustomProperty.Value is CSettingView)
                {
                    CSettingView oChildView = (CSettingView)oPropertySet.CustomProperty.Value;
                    oChildView.ViewRefreshed -= new EventHandler<EventArgs>(OnPropertyDataUpdated);
                    oChildView.BeforePropertyChanged -= new EventHandler<PropertyProcessingEventArgs>(OnBeforeChildPropertyChanged);

                    if (bRecursive)
                        oChildView.Reset(bRecursive);
                }
            }


            _lstProperties.Clear();
            _lstEditedProperties.Clear();
            base.Reset(bRecursive);
        }

        /// <summary>
        /// Only forgets which properties were edited; values already shown in the grid and changes
        /// applied immediately are not rolled back.
        /// </summary>
        public void AbortChanges()
        {
            foreach (PropertySet oPropertySet in _lstProperties)
            {
                if (oPropertySet.CustomProperty.Value is CSettingView)
                    ((CSettingView)oPropertySet.CustomProperty.Value).AbortChanges();
            }

            _lstEditedProperties.Clear();
        }
        /// <summary>
        /// Fügt alle Eigenschaften einer Instanz hinzu
        /// </summary>
        /// <param name="oDataClass">Instanz, aus der die Eigenschaften hinzugefügt werden sollen</param>
        /// <param name="sCategoryName">Kategoriename, in dem die Eigenschaften angezeigt werden sollen</param>
        /// <param name="tCategoryType">Typ der Instanz (typeof(myClass))</param>
        /// <param name="sCategoryID">Kategorie-ID, die benutzt wird, wenn bInhiritProps=true ist, um doppelte Propertienamen zu vermeiden.</param>
        /// <param name="bInhiritProps">Wenn <c>true</c> werden bei hierarchischen Klassen fast alle Eigenschaften hinzugefügt, ansonsten nur die die im Typen definiert wurden.</param>
        /// <param name="bReadOnly">Wenn <c>true</c> Properties sind im Grid nur anzeigbar</param>
        /// <param name="bUpdatePropertyOnChange">Wenn <c>true</c> werden Änderungen sofort an die zugrunde liegende Instanz gereicht, ansonsten erst nach einem Aufruf von ApplyChanges()</param>

        public void AddClassProperties(object oDataClass, string sCategoryName, Type tCategoryType, bool bInhiritProps, string sCategoryID, bool bReadOnly, bool bUpdatePropertyOnChange)
        {
            // Only public properties are read; each one gets the ID "CategoryID:PropertyName",
            // e.g. "Options:Timeout", so equal names from different classes stay distinct.
            foreach (PropertyInfo pi in oDataClass.GetType().GetProperties())
            {
                // Non-short-circuit OR; with bInhiritProps true every property is taken, otherwise
                // only those declared directly on tCategoryType.
                if ((pi.DeclaringType == tCategoryType | bInhiritProps == true) && pi.GetIndexParameters().Length == 0)
                {
                    string sPropID = string.Format("{0}:{1}", sCategoryID, pi.Name);
                    AddProperty(oDataClass, sCategoryName, sPropID, pi, bReadOnly, bUpdatePropertyOnChange);
                }
            }
        }

        /// <summary>
        ///Sortiert die zuletzt hinzugefügten Kategorien unter die bereits vorhandenen.
        /// </summary>
        /// <example>
        /// foo
        /// bar
        /// first
        /// second
        /// 
        /// last items appended will be sorted under the rest
        /// </example>
        private void SortCategories()
        {
            //first: collect the categories in order of appearance
            Dictionary<string, string> dicTmp = new Dictionary<string, string>();

            foreach (CustomProperty p in this)
            {
                // Existing tabs are stripped first so repeated calls recompute prefixes instead of
                // stacking them.
                string sCat = p.Category.Replace("\t", "");
                if (!dicTmp.ContainsKey(sCat))
                {

                    //prefix the other categories
                    string[] arrKeys = new string[dicTmp.Keys.Count];
                    dicTmp.Keys.CopyTo(arrKeys, 0);
                    foreach (string s in arrKeys)
                    {
                        dicTmp[s] = "\t" + dicTmp[s];
                    }

                    //add last appended
                    dicTmp.Add(sCat, sCat);
                }
            }

            //rename category
            foreach (CustomProperty p in this)
            {
                string sCat = p.Category.Replace("\t", "");
                if (dicTmp.ContainsKey(sCat))
                {
                    p.Category = dicTmp[sCat];
                }
            }
        }

        public void AddClassProperties(object oDataClass, string sCategoryName, Type tCategoryType, string sCategoryID, bool bInheritProps)
        {
            AddClassProperties(oDataClass, sCategoryName, tCategoryType, bInheritProps, sCategoryID, false /*bReadonly*/, false /*bUpdatePropertyOnChange*/);
        }

        public void AddClassProperties(object oDataClass, string sCategoryName, Type tCategoryType)
        {
            AddClassProperties(oDataClass, sCategoryName, tCategoryType, tCategoryType.Name, false);
        }

        public void AddClassProperties(object oDataClass)
        {
            // Shortcut: takes every inherited property, with an empty category and the runtime
            // type name as the ID prefix.
            AddClassProperties(oDataClass, "", oDataClass.GetType(), oDataClass.GetType().Name, true);
        }

        public void AddProperty(CSettingView sv, string sPropID, string sDisplayedName, string sCategoryName, string sDiscription, bool bReadOnly, bool bVisible)
        {
            //Typ Null heißt natürlich, dass man gar keine ConverterAttribute oder TypeCastContainer braucht
            AddProperty(null, sv, sPropID, sDisplayedName, sCategoryName, sDiscription, null, bReadOnly, bVisible, null, false);
        }

        /// <summary>
        /// Wires a child view so its refresh, load, change and save events bubble up through this
        /// view's own events, then stores the view itself as the property value.
        /// </summary>
        public void AddProperty(object oDataClass, CSettingView value, string sPropID, string sDisplayedName, string sCategoryName, string sDiscription, Type type, bool bReadOnly, bool bVisible, PropertyInfo pi, bool bUpdatePropertyOnChange)
        {
            //This is the usual way to add a nested CSettingView
            Type tProp = type;
            if (tProp == null)
                tProp = typeof(NestedClass);

            value.ViewRefreshed += new EventHandler<EventArgs>(OnPropertyDataUpdated);
            value.BeforePropertyStandardValuesLoaded += new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyStandardValuesLoaded);
            value.BeforePropertyChanged += new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyChanged);
            value.BeforePropertySaved += new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertySaved);
            value.BeforePropertyLoaded += new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyLoaded);
            // A second handler on the same event additionally marks the child's own entry in this
            // view as edited, so ApplyChanges on the parent reaches nested changes.
            value.BeforePropertyChanged += new EventHandler<PropertyProcessingEventArgs>(OnBeforeChildPropertyChanged);

            value.ParentChanged += new EventHandler<EventArgs>(OnParentChanged);
            // Set after the handlers so this view's ParentChanged handler already runs for this
            // assignment.
            value.Parent = this;
            AddProperty(oDataClass, sPropID, value, value, sDisplayedName, sCategoryName, sDiscription, bReadOnly, bVisible, tProp, pi, bUpdatePropertyOnChange, null);
        }

        /// <summary>
        /// The sender is a child view; its entry is found by reference, and an unknown child yields
        /// null and a NullReferenceException.
        /// </summary>
        private void OnBeforeChildPropertyChanged(object sender, PropertyProcessingEventArgs e)
        {
            //REMARK: my try to get a property change in its completety, from objects in objects
            OnValueChanged(GetPropertySetByValue(sender).CustomProperty, new EventArgs());
        }

        /// <summary>
        /// Fügt eine Eigenschaft einer Instanz hinzu
        /// </summary>
        /// <param name="oDataClass">Instanz, aus der die Eigenschaft hinzugefügt werden soll</param>
        /// <param name="sCategoryName">Kategoriename, in dem die Eigenschaft angezeigt werden soll</param>
        /// <param name="sPropID">Eindeutige ID der Eigenschaft</param>
        /// <param name="pi">PropertyInfo der Eigenschaft</param>
        /// <param name="bReadOnly">Wenn <c>true</c> Properties sind im Grid nur anzeigbar</param>
        /// <param name="bUpdatePropertyOnChange">Wenn <c>true</c> werden Änderungen sofort an die zugrunde liegende Instanz gereicht, ansonsten erst nach einem Aufruf von ApplyChanges()</param>
        public void AddProperty(object oDataClass, string sCategoryName, string sPropID, PropertyInfo pi, bool bReadOnly, bool bUpdatePropertyOnChange)
        {
            string sProperty = pi.Name;
            string sCategory = sCategoryName;
            string sDiscription = sProperty;
            bool bVisible = true;

            #region Propertien aus Klasse holen
            // Maps CLR types to editor types: bool to GermanBoolean, any IList to a nested view,
            // string to DynDropDownList; attributes below can override this.
            Type tProp = pi.PropertyType;
            if (tProp == typeof(bool))
            {
                tProp = typeof(GermanBoolean);
            }
            else if (typeof(IList).IsAssignableFrom(tProp)) //ist es irgendeine Liste
            {
                tProp = typeof(NestedClass);
            }
            else if (tProp == typeof(string))
            {
                tProp = typeof(DynDropDownList);
            }

            // The current value also serves as the default unless a DefaultValueAttribute replaces
            // it.
            object oValue = pi.GetValue(oDataClass, null);
            object oDefValue = oValue;
            List<Attribute> aAttrList = new List<Attribute>();
            System.Attribute[] aaAttributs;

            foreach (object obj in pi.GetCustomAttributes(false))
            {
                // Matches attributes by full type name, so derived attribute classes fall to the
                // default branch and are passed through unchanged to the grid.
                switch (obj.GetType().ToString())
                {
                    case "System.ComponentModel.DisplayNameAttribute":
                        sProperty = ((DisplayNameAttribute)obj).DisplayName;
                        break;
                    case "System.ComponentModel.CategoryAttribute":
                        sCategory = ((CategoryAttribute)obj).Category;
                        break;
                    case "System.ComponentModel.DescriptionAttribute":
                        sDiscription = ((DescriptionAttribute)obj).Description;
                        break;
                    case "System.ComponentModel.BrowsableAttribute":
                        bVisible = ((BrowsableAttribute)obj).Browsable;
                        break;
                    case "System.ComponentModel.DefaultValueAttribute":
                        oDefValue = ((DefaultValueAttribute)obj).Value;
                        break;
                    case "common_cs.AppSettings.TypeCastContainer":
                        tProp = ((TypeCastContainer)obj).Type;
                        break;
                    case "common_cs.AppSettings.FileDialogOptions":
                        FileDialogOptions dlg_options = (FileDialogOptions)obj;
                        tProp = dlg_options.FileDialogType;
                        aAttrList.Add(dlg_options);
                        break;
                    case "System.ComponentModel.ReadOnlyAttribute":
                        bReadOnly = ((ReadOnlyAttribute)obj).IsReadOnly;
                        break;
                    case "common_cs.AppSettings.SubPropertyList":
                        tProp = typeof(SubPropertyListClass);
                        break;
                    default:
                        aAttrList.Add((Attribute)obj);
                        break;
                }
            }
            aaAttributs = new Attribute[aAttrList.Count];
            aAttrList.CopyTo(aaAttributs, 0);
            #endregion

            // A list of classes becomes a view with one nested view per item.
            if (tProp == typeof(SubPropertyListClass))
            {
                //Properties mit liste von klassen sind auch auf den Moment eine echte Seltenheit
                //darum erstmal die Sery unten mit'n paar Strings
                CSettingView view = new CSettingView();
                // Subscribed only while building so item load events can be vetoed by this view's
                // listeners, then removed again.
                view.BeforePropertyLoaded += new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyLoaded);
                CreateViewFromSubListProperty(sPropID, oValue, pi, ref view);
                view.BeforePropertyLoaded -= new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyLoaded);
                AddProperty(oDataClass, view, sPropID, sProperty, sCategory, sDiscription, tProp, bReadOnly, bVisible, pi, bUpdatePropertyOnChange);
            }
            else if (tProp == typeof(NestedClass))
            {
                // A nested class needs an existing instance; a null value cannot be reflected into
                // a sub-view.
                if (oValue == null)
                    throw new Exception(string.Format("Die Property '{0}' muss mit einem Standard-Wert initialisiert werden (object o=null --> object o=new object()).", pi.Name));

                CSettingView view = new CSettingView();
                view.BeforePropertyLoaded += new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyLoaded);
                view.AddClassProperties(oValue, "", oValue.GetType());
                view.BeforePropertyLoaded -= new EventHandler<PropertyProcessingEventArgs>(OnBeforePropertyLoaded);
                AddProperty(oDataClass, view, sPropID, sProperty, sCategory, sDiscription, tProp, bReadOnly, bVisible, pi, bUpdatePropertyOnChange);
            }
            else
            {
                AddProperty(oDataClass, sPropID, oValue, oDefValue, sProperty, sCategory, sDiscription, bReadOnly, bVisible, tProp, pi, bUpdatePropertyOnChange, aaAttributs);

            }
        }

        /// <summary>
        /// 'oValue' von IList wird aufgesplittet und in die CSettingView 'subItemsView' eingefügt.
        /// </summary>
        /// <param name="sPropID">CustomProperty-ID des übergeordneten Liste</param>
        /// <param name="oValue">IList-Instanz</param>
        /// <param name="pi">Property-Info um auf die Attribute zugreifen zu können</param>
        /// <param name="subItemsView">Wird von Funktion gefüllt</param>
        public static void CreateViewFromSubListProperty(string sPropID, object oValue, PropertyInfo pi, ref CSettingView subItemsView)
        {
            IList o = (IList)oValue;

            // Liste der Items durchlaufen um PropertySet für die CSettingView zu erstellen.
            for (int i = 0; i < o.Count; i++)
            {
                // Requires a SubPropertyList attribute on pi; the lookup runs again for every item
                // and an empty list skips it.
                string sListItemReprDBName = (pi.GetCustomAttributes(typeof(common_cs.AppSettings.SubPropertyList), false)[0] as common_cs.AppSettings.SubPropertyList).ReprSubPropertyName;
                AddNewIListItemToView(subItemsView, sPropID, sListItemReprDBName, i, o[i], oValue);
            }
        }

        /// <summary>
        /// Erstellt Custom-Property für ein den IList-Item und gibt die ID zurück
        /// </summary>
        /// <param name="sParentPropID">Übergeordnete PropertyID der IList</param>
        /// <param name="sListItemReprName">Repr. Name des IList-Items für CustomProperty</param>
        /// <param name="iListItemIndex">Index des Header-Items</param>
        /// <param name="oListItem">Header-Item</param>
        /// <param name="itemView">Vorhandene View für das Item</param>
        /// <param name="sIListItemPropID">Property-ID des IListItems innerhalb der Liste</param>
        /// <param name="sListItemPropName">Property-Name des IListItems innerhalb der Liste</param>
        public static bool CreateIListItem(string sParentPropID, string sListItemReprName, int iListItemIndex, object oListItem, ref CSettingView itemView, out string sIListItemPropID, out string sListItemPropName)
        {
            sListItemPropName = sListItemReprName;
            // Item IDs take the form "Parent[index]", e.g. "Cat:Items[2]".
            sIListItemPropID = string.Format("{0}[{1}]", sParentPropID, iListItemIndex.ToString());

            // An item that is already a view is used as is; otherwise its properties are reflected
            // into itemView.
            if (oListItem is CSettingView)
                itemView = (CSettingView)oListItem;
            else if (!CreateSubPropViewFromClass(sListItemReprName, oListItem, sParentPropID, out sListItemPropName, ref itemView))
                return false;

            return true;
        }

        public static void AddNewIListItemToView(CSettingView parentView, string sParentPropID, string sListItemName, int iListItemIndex, object oListItem, object oList)
        {
            CSettingView newViewForListItem = new CSettingView();
            newViewForListItem.BeforePropertyLoaded += new EventHandler<PropertyProcessingEventArgs>(parentView.OnBeforePropertyLoaded);

            string sListItemPropID;
            string sListItemPropName;
            CreateIListItem(sParentPropID, sListItemName, iListItemIndex, oListItem, ref newViewForListItem, out sListItemPropID, out sListItemPropName);

            newViewForListItem.BeforePropertyLoaded -= new EventHandler<PropertyProcessingEventArgs>(parentView.OnBeforePropertyLoaded);

            // The list itself is passed as the data class and pi is null, so applying the item
            // entry writes nothing back directly.
            parentView.AddProperty(oList, newViewForListItem, sListItemPropID, sListItemPropName, "", "", null, false, true, null, false);
        }

        /// <summary>
        /// Erstellt eine Sub-CSettingView anhand einer Sub-Property..
        /// </summary>
        /// <param name="sReprSubProperty">Property, die in der Sub-CSettingView vertreten sein soll. Diese Property muss immer ein String sein.</param>
        /// <param name="oDataClass">Instanz, aus der die Properties geholt werden sollen.</param>
        /// <param name="sCategoryID">Optionale Kategorie-ID, die verwendet wird, wenn sReprSubProperty keinen ByString-Wert liefert.</param>
        /// <param name="sName">Wird von der Funktion mit dem Wert der Repräsentativen SubProperty gefüllt oder 'sCategoryID..'</param>
        /// <param name="subPropView">Wird mit den Eigenschaften von oDataClass gefüllt</param>
        /// <returns><c>true</c>, wenn die Sub-CSettingView erstellt wurde</returns>

        public static bool CreateSubPropViewFromClass(string sReprSubProperty, object oDataClass, string sCategoryID, out string sName, ref CSettingView subPropView)
        {
            sName = "";
            string sRepreProperty = sReprSubProperty;

            PropertyInfo piProp = oDataClass.GetType().GetProperty(sRepreProperty);
            // The representative property must exist and be of type string, otherwise an exception
            // is thrown.
            if (piProp == null || piProp.PropertyType != typeof(string))
                throw new Exception(string.Format("Die Sub-Property '{0}' wurde nicht gefunden.", sRepreProperty));

            sName = (string)piProp.GetValue(oDataClass, null);
            // Null or empty names fall back to the category ID, so the entry still has a label.
            if (string.IsNullOrEmpty(sName))
                sName = sCategoryID;

            // Reflects all properties including inherited ones.
            subPropView.AddClassProperties(oDataClass, "", oDataClass.GetType(), true, sCategoryID, false, false);

            return true;
        }

        /// <summary>
        /// Erzeugt eine neue CustomProperty.
        /// </summary>
        /// <param name="oDataClass">Klasse, aus der die Eigenschaften kommen</param>
        /// <param name="sPropID">ID muss Eindeutig sein! (von einer Klasse zur Nächsten auch)</param>
        /// <param name="oValue">Mit diesem Wert wird <c>CustomProperty.Value</c> belegt.</param>
        /// <param name="oDefValue">Standardwert der Eigenschaft.</param>
        /// <param name="sDisplayedName">Wird in der ersten Spalte des Eigenschaftsbrowsers angezeigt</param>
        /// <param name="sCategory">Kategoriename</param>
        /// <param name="sDecription">Wird im Detailbereich angezeigt</param>
        /// <param name="bReadOnly">Wenn <c>true</c> ist die Eigenschaft unveränderbar.</param>
        /// <param name="type">Der Datentyp, einen <c>PropertyEditor</c> für die Eigenschaft bestimmt.</param>
        /// <param name="pi">PropertyInfo-Instanz bezüglich oDataClass, oder <c>null</c>, dann wird der Wert direkt verpackt (bsp. string und lose Klassen, die im Folgenden vorkommen)</param>

        public void AddProperty(object oDataClass, string sPropID, object oValue, object oDefValue, string sDisplayedName, string sCategory, string sDecription, bool bReadOnly, bool bVisible, Type type, PropertyInfo pi, bool bUpdatePropertyOnChange, Attribute[] attributs)
        {
            if (string.IsNullOrEmpty(sPropID))
                throw new Exception("Die Property-ID muss gesetzt werden!");

            CustomProperty propNew = new CustomProperty(sPropID,
                sDisplayedName,
                sCategory,
                sDecription,
                oValue,
                oDefValue,
                type,
                bReadOnly,
                bVisible,
                bUpdatePropertyOnChange,
                attributs);

            PropertySet propSet = new PropertySet(propNew, pi, oDataClass);

            PropertyProcessingEventArgs ppArgs = new PropertyProcessingEventArgs(propSet, this);
            // A BeforePropertyLoaded handler can set Handled to skip the property entirely;
            // nothing is added or wired then.
            OnBeforePropertyLoaded(this, ppArgs);
            if (ppArgs.Handled == true)
                return;


            propNew.ValueChanged += new EventHandler<EventArgs>(OnValueChanged);
            propNew.BeforeStandardValuesLoaded += new EventHandler<EventArgs>(OnBeforeStandardValuesLoaded);//inner event
            _lstProperties.Add(propSet);
            Add(propNew);

            // Re-sorts after every addition, so the cost grows with the number of properties.
            SortCategories();
        }

        public void OnPropertyDataUpdated(object sender, EventArgs e)
        {
            if (ViewRefreshed != null)
                ViewRefreshed(this, e);
        }
        #region CustomProperty-Events
        private void OnBeforeStandardValuesLoaded(object sender, EventArgs e)
        {
            CustomProperty propIndiv = (CustomProperty)sender;
            PropertyProcessingEventArgs ppArgs = new PropertyProcessingEventArgs(GetPropertySet(propIndiv.PropID), this);
            OnBeforePropertyStandardValuesLoaded(this, ppArgs);
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Eigenschaft vom Benutzer verändert wurde
        /// </summary>
        public void OnValueChanged(object sender, EventArgs e)
        {
            CustomProperty prop = (CustomProperty)sender;
            PropertySet propSet = GetPropertySet(prop.PropID);
            PropertyProcessingEventArgs ppArgs = new PropertyProcessingEventArgs(propSet, this);

            // A handler setting Handled suppresses both the immediate write and the edited mark.
            bool bWasEdited = _lstEditedProperties.Contains(propSet);
            if (!bWasEdited)
                _lstEditedProperties.Add(propSet);
            OnBeforePropertyChanged(this, ppArgs);
            if (ppArgs.Handled == true)
            {
                if (!bWasEdited)
                    _lstEditedProperties.Remove(propSet);
                return;
            }

            // Immediate mode writes the value through now; the set is still recorded and written
            // again on ApplyChanges.
            if (prop.UpdatePropertyOnChange)
                ApplyChanges(propSet);

            if (!_lstEditedProperties.Contains(propSet))
                _lstEditedProperties.Add(propSet);
        }
        #endregion

        /// <summary>
        /// Überträgt alle geänderten Eigenschaften an die zugrunde liegenden Instanzen.
        /// </summary>
        public void ApplyChanges()
        {
            // A handled BeforePropertySaved stops the whole loop: later sets are not saved and
            // AfterApplyChanges is not raised. The edited list is not cleared afterwards.
            foreach (PropertySet propSet in _lstEditedProperties)
            {
                PropertyProcessingEventArgs ppArgs = new PropertyProcessingEventArgs(propSet, this);
                OnBeforePropertySaved(this, ppArgs);
                if (ppArgs.Handled == true)
                    return;

                ApplyChanges(propSet);
            }
            if(AfterApplyChanges != null)
                AfterApplyChanges(this, new EventArgs());
        }

        /// <summary>
        /// Dispatches on the editor type name, not the CLR property type.
        /// </summary>
        public static void ApplyChanges(PropertySet ps)
        {
            switch (ps.CustomProperty.Type.ToString())
            {
                case "common_cs.AppSettings.NestedClass":
                    ((CSettingView)ps.CustomProperty.Value).ApplyChanges();
                    break;

                case "common_cs.AppSettings.SubPropertyListClass":
                    CSettingView cSettingView = (CSettingView)ps.CustomProperty.Value;
                    cSettingView.ApplyChanges();

                    // Rebuilds the list as a new instance, so the property type needs a
                    // parameterless constructor; each item view contributes the data class of its
                    // first property set.
                    IList oValue = (IList)Activator.CreateInstance(ps.PropertyInfo.PropertyType);

                    foreach (CustomProperty custP in cSettingView)
                    {
                        CSettingView view = (CSettingView)custP.Value;
                        if (view.PropertySets.Count > 0)
                            oValue.Add(view.PropertySets[0].DataClass);
                    }
                    ps.PropertyInfo.SetValue(ps.DataClass, oValue, null);
                    break;
                default:
                    if (ps.PropertyInfo != null && ps.PropertyInfo.CanWrite)
                        ps.PropertyInfo.SetValue(ps.DataClass, ps.CustomProperty.Value, null);
                    break;
            }
        }

        public PropertySet GetPropertySet(string propID)
        {
            return _lstProperties.Find(delegate(PropertySet p) { return p.CustomProperty.PropID == propID; });
        }

        /// <summary>
        /// Übergebener Parameter wird mit den CustomProperty-Values verglichen.
        /// Wird es gefunden, wird das zugehörige PropertySet zurückgegeben.
        /// </summary>
        /// <param name="value">Der nach zu suchende Wert.</param>
        /// <returns></returns>
        public PropertySet GetPropertySetByValue(object value)
        {
            // Compares by reference, so only the exact object stored as a value matches.
            return _lstProperties.Find(delegate(PropertySet p) { return p.CustomProperty.Value == value; });
        }


        public void SetProperty(string propID, object value)
        {
            PropertySet prop = GetPropertySet(propID);
            // Reference inequality: assigning an equal boxed value still counts as a change. The
            // Value setter already raises ValueChanged, so OnValueChanged may run twice here.
            if (prop != null && prop.CustomProperty.Value != value)
            {
                prop.CustomProperty.Value = value;
                if (ViewRefreshed != null)
                    ViewRefreshed(this, new EventArgs());
                OnValueChanged(prop.CustomProperty, new EventArgs());
            }
        }

        #region EventHandlers

        public void OnBeforePropertyStandardValuesLoaded(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertyStandardValuesLoaded != null)
                BeforePropertyStandardValuesLoaded(this, e);
        }
        public void OnBeforePropertySaved(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertySaved != null)
                BeforePropertySaved(this, e);
        }
        public void OnBeforePropertyChanged(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertyChanged != null)
                BeforePropertyChanged(this, e);
        }
        public void OnBeforePropertyLoaded(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertyLoaded != null)
                BeforePropertyLoaded(this, e);
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Eigenschaft der Vater-Ansicht geändert wurde
        /// </summary>
        public void OnParentChanged(object sender, EventArgs e)
        {
            if (ParentChanged != null)
                ParentChanged(sender, e);
        }

        #endregion
        #endregion
    }
}
