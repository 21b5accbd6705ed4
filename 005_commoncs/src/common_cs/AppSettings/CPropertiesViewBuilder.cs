/*
 * Persists the public properties of a settings object through reflection and connects them to a
 * settings view. In single mode each selected property becomes its own stored value, keyed by its
 * name, with nested objects adding a "Parent_" prefix. In compound mode the whole object is
 * XML-serialized into one value stored under the compound name. GLOBAL storage goes through the
 * system context's parameter calls, while USER_BASED and MAND_BASED read and write the
 * SYS_USER_PREF and SYS_MAND_PREF tables over ODBC. FirePropertyChanged saves after each change
 * unless change events are suspended, and the single-mode load suspends them while it assigns
 * values.
 */
using System;
using System.Data.Odbc;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Drawing;
using Dralalio.Context;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Klassen Hilfen für die Einstellungsverwaltung.
    /// <para>Ableitung bietet die Möglichkeit, die Properties der Klasse via Reflection in einem Kontrol anzuzeigen.</para>
    /// </summary>
    public class CPropertiesViewBuilder : CNestedPropertyClass
    {
        /// <summary>
        /// Only assigned by BindAppSettingCtrl.
        /// </summary>
        protected AppSettingsCtrl _SettingsCtrl;
        /// <summary>
        /// The view from the latest AppendToSettingsView call; a later call replaces it.
        /// </summary>
        private CSettingView _MainSettingView;

        private StorageType _storageType;
        private bool _bSaveAsSingle;
        /// <summary>
        /// Key under which the compound XML is stored; only the compound constructor, its
        /// SetAutoSaveCapability overload or CompoundName assign it.
        /// </summary>
        private string _sCompoundName;

        /// <summary>
        /// Shared by all instances and guarded by lock, keyed by type plus the set of ignored
        /// properties (see GetSerializer).
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> _serializerCache = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// Contexts used by the instance load and save methods; the static overloads take them as
        /// arguments instead. XmlSerializer handles only public members, so these fields never
        /// reach the XML and LoadAsCompoundFromXML sets them after deserializing.
        /// </summary>
        protected CUserContextData _UserContext;
        protected CMandantContextData _MandantenContext;
        protected CSystemContextData _SystemContext;

        [XmlIgnore]
        [Browsable(false)]
        protected CSettingView MainSettingView
        {
            get { return _MainSettingView; }
            set { _MainSettingView = value; }
        }

        /// <summary>
        /// SingleIgnore keeps it out of single-mode storage, but it is still written into the
        /// compound XML and copied back by Clone when a compound is loaded, together with
        /// SaveAsSingle and CompoundName.
        /// </summary>
        [Browsable(false)]
        [SingleIgnore]
        public StorageType StorageType
        {
            get { return _storageType; }
            set { _storageType = value; }
        }

        /// <summary>
        /// True means one stored value per property; false means one XML document under
        /// CompoundName.
        /// </summary>
        [Browsable(false)]
        [SingleIgnore]
        public bool SaveAsSingle
        {
            get { return _bSaveAsSingle; }
            set { _bSaveAsSingle = value; }
        }

        [Browsable(false)]
        [SingleIgnore]
        public string CompoundName
        {
            get { return _sCompoundName; }
            set { _sCompoundName = value; }
        }

        /// <summary>
        /// Konstruktor mit Angabe der Storage Parameter
        /// </summary>
        /// <param name="systemContext"></param>
        /// <param name="userContext"></param>
        /// <param name="mandantenContext"></param>
        /// <param name="st">Art der Datenhaltung</param>
        /// <param name="sCompoundName">AppSettingname if compound</param>
        public CPropertiesViewBuilder(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, StorageType st, string sCompoundName)
        {
            // Compound mode: the whole object is stored as XML under sCompoundName.
            SetAutoSaveCapability(systemContext, userContext, mandantenContext, st, sCompoundName);
        }

        public CPropertiesViewBuilder(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, StorageType st)
        {
            // Single mode: each property is stored under its own key.
            SetAutoSaveCapability(systemContext, userContext, mandantenContext, st);
        }

        public CPropertiesViewBuilder()
        {
            // With NO_STORAGE every load and save method returns at once. XmlSerializer also needs
            // this parameterless constructor to create instances when deserializing.
            _storageType = StorageType.NO_STORAGE;
            _bSaveAsSingle = false;
        }

        /// <summary>
        /// Set Storage Parameter
        /// </summary>
        /// <param name="systemContext"></param>
        /// <param name="userContext"></param>
        /// <param name="mandantenContext"></param>
        /// <param name="st">storage type - global, user based, Mandant Based</param>
        public void SetAutoSaveCapability(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, StorageType st)
        {
            // Switches to single mode and leaves any earlier compound name in place.
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantenContext = mandantenContext;
            _bSaveAsSingle = true;
            _storageType = st;
        }

        public void SetAutoSaveCapability(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, StorageType st, string sCompoundName)
        {
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantenContext = mandantenContext;
            _bSaveAsSingle = false;
            _storageType = st;
            this._sCompoundName = sCompoundName;
        }


        public override void FirePropertyChanged(string sPropertyName)
        {
            // The base notification runs first. Unless _bSuspendChangeEvent is set, each change is
            // written at once: in single mode only the properties recorded as changed, in compound
            // mode the whole XML.
            base.FirePropertyChanged(sPropertyName);
            if (!_bSuspendChangeEvent)
                SaveToDB();
        }

        /// <summary>
        /// Bind es control für das rendern anhand der ausgewerteten Klassenproperties
        /// </summary>
        /// <param name="ctrl"></param>
        public void BindAppSettingCtrl(AppSettingsCtrl ctrl)
        {
            this._SettingsCtrl = ctrl;
        }


        #region Events
        /// <summary>
        /// Erstellt aus den Properties der Klasse ein neues SettingsView
        /// </summary>
        public CSettingView BuildSettingsView()
        {
            // Starts from an empty view; wiring and filling happen in AppendToSettingsView.
            CSettingView sv = new CSettingView();
            return AppendToSettingsView(sv);
        }


        public CSettingView AppendToSettingsView(CSettingView sv)
        {
            // Handlers are added on every call, so appending to the same view twice delivers each
            // of its events here twice.
            sv.BeforePropertyLoaded +=
                    SettingsCtrl_BeforePropertyLoaded;
            sv.BeforePropertyChanged +=
                    SettingsCtrl_BeforePropertyChanged;
            sv.BeforePropertySaved +=
                    SettingsCtrl_BeforePropertySaved;
            sv.BeforePropertyStandardValuesLoaded +=
                    BeforePropertyStandardValuesLoaded;
            
            sv.AfterApplyChanges += OnAfterApplyChanges;

            this.CreateMainView(sv);
            // Remembered as the main view; a later call replaces it.
            this._MainSettingView = sv;
            return sv;
        }

        private void OnAfterApplyChanges(object sender, EventArgs e)
        {
            // Re-raised with this object as sender and a fresh EventArgs, whereas the Before
            // handlers pass the view's sender and arguments through unchanged.
            if (AfterApplyChanges != null)
                AfterApplyChanges(this, new EventArgs());
        }

        protected virtual void CreateMainView(CSettingView sv)
        {
            // Subclasses override this to build a different layout; the default adds this object's
            // properties to the view.
            sv.AddClassProperties(this);
        }

        protected virtual void SettingsCtrl_BeforePropertySaved(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertySaved != null)
                BeforePropertySaved(sender, e);
        }

        protected virtual void SettingsCtrl_BeforePropertyChanged(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertyChanged != null)
                BeforePropertyChanged(sender, e);
        }

        protected virtual void SettingsCtrl_BeforePropertyLoaded(object sender, PropertyProcessingEventArgs e)
        {
            if (BeforePropertyLoaded != null)
                BeforePropertyLoaded(sender, e);
        }

        /// <summary>
        /// Empty hook for subclasses; unlike the other Before handlers, no public event forwards
        /// it.
        /// </summary>
        protected virtual void BeforePropertyStandardValuesLoaded(object sender, PropertyProcessingEventArgs e)
        {
            
        }


        #endregion
        
        #region Public Events

        public event EventHandler<PropertyProcessingEventArgs> BeforePropertyLoaded;
        public event EventHandler<PropertyProcessingEventArgs> BeforePropertyChanged;
        public event EventHandler<PropertyProcessingEventArgs> BeforePropertySaved;


        public event EventHandler<EventArgs> AfterApplyChanges;

        #endregion

        #region Public User API

        public bool LoadFromDB()
        {
            // _bSaveAsSingle chooses the mode; the result is true whatever happens during loading.
            if (_bSaveAsSingle)
                LoadAsSingle();
            else
                LoadAsCompound();
            return true;
        }

        public virtual void LoadAsSingle()
        {
            // An empty parent name means top-level properties use their bare names as keys.
            LoadAsSingle(_SystemContext, _UserContext, _MandantenContext, "", _storageType, this);
        }

        public static void LoadAsSingle(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, string sParentName, StorageType storageType, object targetObject)
        {
            // NO_STORAGE returns before the change-event flag is touched.
            if (storageType == StorageType.NO_STORAGE) return;
            Type propType = targetObject.GetType();
            string strValue = "";
            // intValue and strValue are reused across iterations; only the GLOBAL branch reads
            // intValue.
            int? intValue = null;
            object propValue = null;
            // Single mode leaves out SingleIgnore properties such as StorageType, SaveAsSingle and
            // CompoundName.
            List<PropertyInfo> listProps = GetProperties(propType, storageType, true);

            CNestedPropertyClass targetCNestedPropertyClass = targetObject as CNestedPropertyClass;
            // Change events are suspended while the loaded values are assigned. At the end the
            // flag is set to false, not restored to its earlier value.
            if (targetCNestedPropertyClass != null) targetCNestedPropertyClass.SuspendChangeEvent = true;

            switch (storageType)
            {
                case StorageType.USER_BASED:
                    foreach (PropertyInfo prop in listProps)
                    {
                        object oPropValue = prop.GetValue(targetObject, null);
                        Attribute[] tcc = (Attribute[])prop.GetCustomAttributes(typeof(TypeCastContainer), true);
                        // A property marked with a TypeCastContainer of NestedClass that holds an
                        // object is loaded recursively into that object with a prefixed key. For
                        // example, child RowHeight of property Grid is read from key
                        // Grid_RowHeight. A null nested value goes down the plain-value path
                        // below.
                        if ((tcc.Length != 0) && ((tcc[0] as TypeCastContainer).Type == typeof(NestedClass)) && (oPropValue != null))
                        {
                            LoadAsSingle(systemContext, userContext, mandantenContext, sParentName + prop.Name + "_", storageType, oPropValue);
                            continue;
                        }

                        string sTextValue = "";
                        LoadUserSetting(systemContext, userContext, mandantenContext, sParentName + prop.Name, out strValue, out sTextValue);
                        // A missing row gives an empty string, which converts to null for Boolean
                        // and Int32, so such properties keep their current value; String
                        // properties become empty.
                        propValue = ConvertToPropertyValue(userContext.SystemContext, prop.PropertyType, strValue);
                        if (propValue != null)
                            prop.SetValue(targetObject, propValue, null);
                    }
                    break;
                case StorageType.MAND_BASED:
                    foreach (PropertyInfo prop in listProps)
                    {
                        if (targetObject is CNestedPropertyClass)
                            ((CNestedPropertyClass)targetObject).SuspendChangeEvent = true;

                        object oPropValue = prop.GetValue(targetObject, null);
                        Attribute[] tcc = (Attribute[])prop.GetCustomAttributes(typeof(TypeCastContainer), true);
                        if ((tcc.Length != 0) && ((tcc[0] as TypeCastContainer).Type == typeof(NestedClass)) && (oPropValue != null))
                        {
                            LoadAsSingle(systemContext, userContext, mandantenContext, sParentName + prop.Name + "_", storageType, oPropValue);
                            continue;
                        }

                        string sTextValue = "";
                        LoadMandSetting(systemContext, userContext, mandantenContext, sParentName + prop.Name, out strValue, out sTextValue);
                        propValue = ConvertToPropertyValue(userContext.SystemContext, prop.PropertyType, strValue);
                        if (propValue != null)
                            prop.SetValue(targetObject, propValue, null);
                    }
                    break;
                case StorageType.GLOBAL:
                    foreach (PropertyInfo prop in listProps)
                    {
                        object oPropValue = prop.GetValue(targetObject, null);
                        Attribute[] tcc = (Attribute[])prop.GetCustomAttributes(typeof(TypeCastContainer), true);
                        if ((tcc.Length != 0) && ((tcc[0] as TypeCastContainer).Type == typeof(NestedClass)) && (oPropValue != null))
                        {
                            LoadAsSingle(systemContext, userContext, mandantenContext, sParentName + prop.Name + "_", storageType, oPropValue);
                            continue;
                        }

                        // Global values come back as an int and a string; Int32 and enum
                        // properties use only the int.
                        systemContext.LoadSysPara(sParentName + prop.Name, ref intValue, ref strValue);
                        // userContext must be non-null even for GLOBAL storage, because the
                        // conversion takes its SystemContext for error messages.
                        propValue = ConvertToPropertyValue(userContext.SystemContext, prop.PropertyType, strValue, intValue);
                        if (propValue != null)
                            prop.SetValue(targetObject, propValue, null);
                    }
                    break;
            }

            if (targetObject is CNestedPropertyClass) ((CNestedPropertyClass)targetObject).SuspendChangeEvent = false;
        }

        public virtual void LoadAsCompound()
        {
            if (_storageType == StorageType.NO_STORAGE) return;
            string strValue = null, tTextValue = null;
            int? intValue = null;
            // Compound mode keeps SingleIgnore properties, so the storage settings travel inside
            // the XML.
            List<PropertyInfo> props = GetProperties(this.GetType(), _storageType, false);

            switch (_storageType)
            {
                case StorageType.GLOBAL:
                    // The XML arrives in the fourth argument, the one SaveAsCompoundToDB fills.
                    _SystemContext.LoadSysPara(_sCompoundName, ref intValue, ref tTextValue, ref strValue);
                    break;
                case StorageType.USER_BASED:
                    // The private helper returns WERT in its second argument and XML_SETTINGS in
                    // its third, so strValue receives the XML_SETTINGS column, where
                    // SaveAsCompoundToDB writes the XML.
                    LoadUserSetting(_sCompoundName, out tTextValue, out strValue);
                    break;
                case StorageType.MAND_BASED:
                    LoadMandSetting(_sCompoundName, out tTextValue, out strValue);
                    break;
            }

            // Without stored XML the object keeps its current values.
            if (!string.IsNullOrEmpty(strValue))
                SetObjectByXML(strValue, props);
        }

        public virtual void LoadAsCompoundFromFile(string sFileName)
        {
            // Uses Encoding.Default, the same encoding SaveAsCompoundToFile writes with.
            StreamReader myRead = new StreamReader(sFileName, Encoding.Default);
            SetObjectByXML(myRead.ReadToEnd(), GetProperties(this.GetType(), _storageType, false));
            myRead.Close();
        }

        public static CPropertiesViewBuilder LoadAsCompoundFromFile(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandContext, string sFileName, Type type)
        {
            StreamReader myRead = new StreamReader(sFileName, Encoding.Default);
            string xmlString = myRead.ReadToEnd();
            myRead.Close();
            // Filters with NO_STORAGE, so any property whose StorageTarget names another storage
            // type is left out of the XML.
            return LoadAsCompoundFromXML(systemContext, userContext, mandContext, type, xmlString, GetProperties(type, StorageType.NO_STORAGE, false));
        }

        public static CPropertiesViewBuilder LoadAsCompoundFromXML(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandContext, Type type, string sXMLData, List<PropertyInfo> props)
        {
            StringReader myRead = new StringReader(sXMLData);
            // If no serializer could be built this is null and Deserialize throws inside the try,
            // so the method returns null then as well.
            XmlSerializer xmlSerializer = GetSerializer(type, props);
            CPropertiesViewBuilder newObject;
            try
            {
                newObject = (CPropertiesViewBuilder)xmlSerializer.Deserialize(myRead);
            }
            catch (Exception)
            {
                // Any deserialization error yields null, and SetObjectByXML then leaves the
                // current object untouched.
                return null;
            }
            // The contexts are fields outside the XML, so the caller's contexts are copied in.
            newObject._SystemContext = systemContext;
            newObject._UserContext = userContext;
            newObject._MandantenContext = mandContext;
            return newObject;
        }

        protected void SetObjectByXML(string tValue, List<PropertyInfo> props)
        {
            CPropertiesViewBuilder newObject = LoadAsCompoundFromXML(this._SystemContext, this._UserContext, this._MandantenContext, this.GetType(), tValue, props);
            // Values are copied onto this instance instead of replacing it, so existing references
            // to this object keep seeing the loaded settings.
            if (newObject != null)
                this.Clone(newObject);
        }

        public virtual bool SaveToDB()
        {
            // Same mode choice as LoadFromDB; the result is always true.
            if (_bSaveAsSingle)
                SaveAsSingleToDB();
            else
                SaveAsCompoundToDB();
            return true;
        }

        public virtual void SaveAsSingleToDB()
        {
            SaveAsSingleToDB(_SystemContext, _UserContext, _MandantenContext, "", _storageType, this);
        }

        public static void SaveAsSingleToDB(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, string sParentName, StorageType st, object targetObject)
        {
            if (st == StorageType.NO_STORAGE) return;
            List<PropertyInfo> listProps;

            // For CNestedPropertyClass targets only the properties recorded as changed are
            // written, without the attribute filter of GetProperties, and the changed-name list is
            // cleared afterwards. Other objects write every property that GetProperties selects.
            if (targetObject is CNestedPropertyClass)
            {
                CNestedPropertyClass cNestedPropertyClass = (CNestedPropertyClass)targetObject;
                Type propType = cNestedPropertyClass.GetType();
                listProps = new List<PropertyInfo>();
                foreach (string sPropName in cNestedPropertyClass.GetChangedProperyNames())
                    listProps.Add(propType.GetProperty(sPropName));
                cNestedPropertyClass.GetChangedProperyNames().Clear();
            }
            else
                listProps = GetProperties(targetObject.GetType(), st, true);

            int? intValue = null;
            string sSrcValue = "";
            
            switch (st)
            {
                case StorageType.GLOBAL:
                    foreach (PropertyInfo prop in listProps)
                    {
                        object oPropValue = prop.GetValue(targetObject, null);
                        Attribute[] tcc = (Attribute[])prop.GetCustomAttributes(typeof(TypeCastContainer), true);
                        // Nested objects recurse with the same "Parent_" key prefix that
                        // LoadAsSingle uses, so saved keys match loaded keys.
                        if ((tcc.Length != 0) && ((tcc[0] as TypeCastContainer).Type == typeof(NestedClass)) && (oPropValue != null))
                        {
                            SaveAsSingleToDB(systemContext, userContext, mandantenContext, sParentName + prop.Name + "_", st, oPropValue);
                            continue;
                        }

                        // GLOBAL keeps ints and enums in the int argument and everything else as a
                        // string, which is the split the four-argument ConvertToPropertyValue
                        // expects on load.
                        ConvertFromPropertyValue(userContext.SystemContext, oPropValue, out sSrcValue, out intValue);
                        systemContext.SaveSysPara(sParentName + prop.Name, intValue, sSrcValue);
                    }
                    break;
                case StorageType.USER_BASED:
                    foreach (PropertyInfo prop in listProps)
                    {
                        object oPropValue = prop.GetValue(targetObject, null);
                        Attribute[] tcc = (Attribute[])prop.GetCustomAttributes(typeof(TypeCastContainer), true);
                        if ((tcc.Length != 0) && ((tcc[0] as TypeCastContainer).Type == typeof(NestedClass)) && (oPropValue != null))
                        {
                            SaveAsSingleToDB(systemContext, userContext, mandantenContext, sParentName + prop.Name + "_", st, oPropValue);
                            continue;
                        }

                        // User rows hold every value as text in WERT; the null text value is
                        // stored as an empty XML_SETTINGS.
                        ConvertFromPropertyValue(userContext.SystemContext, oPropValue, out sSrcValue);
                        SaveUserSetting(systemContext, userContext, mandantenContext, sParentName + prop.Name, sSrcValue, null);
                    }
                    break;
                case StorageType.MAND_BASED:
                    foreach (PropertyInfo prop in listProps)
                    {
                        object oPropValue = prop.GetValue(targetObject, null);
                        Attribute[] tcc = (Attribute[])prop.GetCustomAttributes(typeof(TypeCastContainer), true);
                        if ((tcc.Length != 0) && ((tcc[0] as TypeCastContainer).Type == typeof(NestedClass)) && (oPropValue != null))
                        {
                            SaveAsSingleToDB(systemContext, userContext, mandantenContext, sParentName + prop.Name + "_", st, oPropValue);
                            continue;
                        }

                        ConvertFromPropertyValue(userContext.SystemContext, oPropValue, out sSrcValue);
                        SaveMandSetting(systemContext, userContext, mandantenContext, sParentName + prop.Name, sSrcValue, null);
                    }
                    break;
            }

        }

        public virtual void SaveAsCompoundToDB()
        {
            if (_storageType == StorageType.NO_STORAGE) return;
            Type objectType = this.GetType();
            StringWriter sw = new StringWriter();
            // Public properties outside the compound selection are marked XmlIgnore for this
            // serializer.
            XmlSerializer xmlSerializer = GetSerializer(objectType, GetProperties(objectType, _storageType, false));
            // Null means the serializer could not be built; GetSerializer has already shown the
            // error.
            if (xmlSerializer == null) return;

            xmlSerializer.Serialize(sw, this);
            string sXMLData = sw.ToString();

            switch (_storageType)
            {
                case StorageType.GLOBAL:
                    // The XML goes into the fourth argument, and the int and first string are
                    // passed as null.
                    _SystemContext.SaveSysPara(_sCompoundName, null, null, sXMLData);
                    break;
                case StorageType.USER_BASED:
                    // WERT is stored empty and the XML goes into XML_SETTINGS.
                    SaveUserSetting(_sCompoundName, null, sXMLData);
                    break;
                case StorageType.MAND_BASED:
                    SaveMandSetting(_sCompoundName, null, sXMLData);
                    break;
            }
        }

        public virtual void SaveAsCompoundToFile(string sFileName)
        {
            // Open document
            StreamWriter myWrite = new StreamWriter(sFileName, false, System.Text.Encoding.Default);
            // Same selection as SaveAsCompoundToDB, so the instance LoadAsCompoundFromFile can
            // read the file back.
            List<PropertyInfo> props = GetProperties(this.GetType(), _storageType, false);
            XmlSerializer xmlSerializer = GetSerializer(this.GetType(), props);

            xmlSerializer.Serialize(myWrite, this);
            myWrite.Flush();
            myWrite.Close();
        }

        public CPropertiesViewBuilder Clone()
        {
            // Shallow copy: reference-type properties and the context objects are shared with the
            // original.
            return (CPropertiesViewBuilder)this.MemberwiseClone();
        }

        public void Clone(CPropertiesViewBuilder source)
        {
            Type sourceType = source.GetType();
            // Properties come from the source type but are filtered by this object's mode, so in
            // compound mode the storage settings are copied as well. Properties that cannot be
            // set, such as read-only ones, throw, and the catch skips them.
            foreach (PropertyInfo pi in GetProperties(sourceType, _storageType, _bSaveAsSingle))
            {
                try
                {
                    // SetValue with the source type's PropertyInfo needs this object to be of that
                    // type or a subclass of it; otherwise the call throws and the property is
                    // skipped.
                    sourceType.GetProperty(pi.Name).SetValue(this, pi.GetValue(source, null), null);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region Static Helpers

        /// <summary>
        /// Die für Logik relevanten Properties
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<PropertyInfo> GetProperties(Type type, StorageType storeType, bool bSaveAsSingle)
        {
            List<PropertyInfo> returnValue = new List<PropertyInfo>();
            // type.GetProperties() returns only public properties, so protected ones such as
            // MainSettingView are never selected.
            foreach (PropertyInfo prop in type.GetProperties())
            {
                object[] propAtts = (prop.GetCustomAttributes(typeof(StorageTarget), true));
                bool bVisibleStore = true;
                // Exactly one StorageTarget limits the property to that storage type; without one
                // the property belongs to every storage type. A StorageTarget naming USER_BASED
                // keeps the property for USER_BASED and drops it for GLOBAL.
                if (propAtts.Length == 1)
                    bVisibleStore = ((StorageTarget)propAtts[0]).StorageType == storeType;

                propAtts = (prop.GetCustomAttributes(typeof(XmlIgnoreAttribute), true));
                // XmlIgnore excludes the property in both modes.
                bool bInvisibleXML = propAtts.Length != 0;

                propAtts = (prop.GetCustomAttributes(typeof(SingleIgnore), true));
                bool bInvisibleSingle = propAtts.Length != 0;

                // SingleIgnore excludes the property only when bSaveAsSingle is true.
                if ((bVisibleStore) && (!bInvisibleXML) && !((bInvisibleSingle) && (bSaveAsSingle)))
                    returnValue.Add(prop);
            }
            return returnValue;
        }

        protected static XmlSerializer GetSerializer(Type type, List<PropertyInfo> visibleProps)
        {
            XmlAttributeOverrides xmlAttributeOverride = new XmlAttributeOverrides();
            XmlAttributes xmlIgnore = new XmlAttributes();
            xmlIgnore.XmlIgnore = true;
            Type objectType = type;
            // The key is the assembly-qualified type name plus each ignored property, so each
            // distinct selection gets its own serializer. The cache matters because the framework
            // does not reuse serializers built with XmlAttributeOverrides and generates a new
            // assembly for each one.
            StringBuilder cacheKey = new StringBuilder(objectType.AssemblyQualifiedName);
            foreach (PropertyInfo prop in objectType.GetProperties())
            {
                if (!visibleProps.Contains(prop))
                {
                    // Registered on the declaring type so inherited properties are matched.
                    xmlAttributeOverride.Add(prop.DeclaringType, prop.Name, xmlIgnore);
                    cacheKey.Append('|').Append(prop.DeclaringType.FullName).Append('.').Append(prop.Name);
                }
            }

            XmlSerializer xmlSerializer = null;
            // The lookup happens under the lock but the build happens outside it, so two threads
            // may build the same serializer, and the later one is stored.
            lock (_serializerCache)
            {
                if (_serializerCache.TryGetValue(cacheKey.ToString(), out xmlSerializer))
                    return xmlSerializer;
            }
            try
            {
                xmlSerializer = new XmlSerializer(objectType, xmlAttributeOverride);
                lock (_serializerCache)
                {
                    _serializerCache[cacheKey.ToString()] = xmlSerializer;
                }
            }
            catch (Exception e)
            {
                // On failure the message is shown and null is returned without being cached, so
                // the next call tries again.
                MessageBox.Show(string.Format("Fehler bei der Konvertierung der Einstellungsdaten.\n{0}\nEs konnten nicht alle Properties serialisiert werden.", e.Message));
            }

            return xmlSerializer;
        }

        public static object ConvertToPropertyValue(CSystemContext context, Type tTargetType, string sSrcValue, int? iSrcValue)
        {
            object oReturn = null;
            // Enums and Int32 take only the int, and a null int returns null, so the property is
            // not set.
            if (tTargetType.BaseType == typeof(Enum))
            {
                if (iSrcValue != null)
                    oReturn = iSrcValue;
                return oReturn;
            }

            if (tTargetType.ToString() == "System.Int32")
                oReturn = iSrcValue;
            else
                oReturn = ConvertToPropertyValue(context, tTargetType, sSrcValue);

            return oReturn;
        }

        public static object ConvertToPropertyValue(CSystemContext system, Type tTargetType, string sSrcValue)
        {
            object oReturn = null;
            try
            {
                // Enums are stored as their integer text, and an empty string returns null.
                if (tTargetType.BaseType == typeof(Enum))
                {
                    if (sSrcValue != "")
                        oReturn = Convert.ToInt32(sSrcValue);
                    return oReturn;
                }

                switch (tTargetType.ToString())
                {
                    case "System.Boolean":
                        if (string.IsNullOrEmpty(sSrcValue))
                            return null;
                        // Any non-empty value other than "1" reads as false.
                        oReturn = (sSrcValue == "1");
                        break;
                    case "System.Int32":
                        if (string.IsNullOrEmpty(sSrcValue))
                            return null;
                        oReturn = Convert.ToInt32(sSrcValue);
                        break;
                    case "System.String":
                        // An empty string is kept as a value; only null means no value.
                        if (sSrcValue == null) return null;
                        oReturn = sSrcValue;
                        break;
                    case "System.Drawing.Color":
                        if (string.IsNullOrEmpty(sSrcValue))
                        {
                            oReturn = System.Drawing.Color.Empty;
                            break;
                        }
                        int color;
                        // 0 and unparsable text give Color.Empty. For example, "-16777216" is
                        // 0xFF000000, which is opaque black. Color.Empty saves as 0, so it
                        // round-trips.
                        if (int.TryParse(sSrcValue, out color) && color != 0)
                        {
                            oReturn = System.Drawing.Color.FromArgb(color);
                            break;
                        }
                        oReturn = System.Drawing.Color.Empty;
                        break;
                    default:
                        // Unsupported types show an error and return null, so the property is left
                        // unchanged.
                        system.Resources.MessageBox.ShowError(string.Format("Fehler bei der Konvertierung der Einstellungsdaten.\nDer Property-Typ:'{0}' wird nicht unterstützt!", tTargetType), "");
                        break;
                }
            }
            catch (FormatException)
            {
                // oReturn is still null here because the failing conversion never assigned it.
                system.Resources.MessageBox.ShowError(string.Format("Fehler bei der Konvertierung der Einstellungsdaten.\nWert:'{0}'\nZieldatentyp:'{1}'", sSrcValue, tTargetType), "");
            }
            return oReturn;
        }

        public static void ConvertFromPropertyValue(CSystemContext system, object oPropValue, out string sSrcValue, out int? iSrcValue)
        {
            sSrcValue = null;
            iSrcValue = null;

            // This mirrors the four-argument ConvertToPropertyValue: ints and enums go to
            // iSrcValue and sSrcValue stays null.
            if (oPropValue is Enum)
            {
                iSrcValue = (int)oPropValue;
                return;
            }

            if (oPropValue is int)
            {
                iSrcValue = (int)oPropValue;
                return;
            }

            ConvertFromPropertyValue(system, oPropValue, out sSrcValue);
        }

        public static void ConvertFromPropertyValue(CSystemContext system, object oPropValue, out string sSrcValue)
        {
            sSrcValue = null;

            if (oPropValue is Enum)
            {
                int value = (int)oPropValue;
                sSrcValue = value.ToString();
                return;
            }

            // Null is saved as an empty string. Loading it back gives null for Boolean and Int32
            // and an empty string for String.
            if (oPropValue == null)
            {
                sSrcValue = "";
                return;
            }

            switch (oPropValue.GetType().ToString())
            {
                case "System.Boolean":
                    sSrcValue = (bool)oPropValue == false ? "0" : "1";
                    break;
                case "System.Int32":
                    sSrcValue = oPropValue.ToString();
                    break;
                case "System.String":
                    sSrcValue = oPropValue.ToString();
                    if (sSrcValue == null)
                        sSrcValue = "";
                    break;
                case "System.Drawing.Color":
                    Color color = (Color)oPropValue;
                    int value = color.ToArgb();
                    sSrcValue = value.ToString();
                    if (sSrcValue == null)
                        sSrcValue = "";
                    break;
                default:
                    // Unsupported types leave sSrcValue null, which the save helpers turn into an
                    // empty string.
                    system.Resources.MessageBox.ShowError(string.Format("Fehler bei der Konvertierung der Einstellungsdaten.\nDer Property-Typ:'{0}' wird nicht unterstützt!", oPropValue.GetType().ToString()), "");
                    break;
            }
        }
        #endregion


        private void LoadMandSetting(string Key, out string sValue, out string textValue)
        {
            LoadMandSetting(_SystemContext, _UserContext, _MandantenContext, Key, out sValue, out textValue);
        }

        private static void LoadMandSetting(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, string Key, out string sValue, out string textValue)
        {
            textValue = "";
            sValue = "";
            // Each call opens its own connection from ConnStrUD.
            OdbcConnection myODBCCon = new OdbcConnection(systemContext.DBContext.ConnStrUD);
            try
            {
                myODBCCon.Open();
                // ODBC parameters are positional, so the names are blank and the AddWithValue
                // order must follow the question marks.
                OdbcCommand command = new OdbcCommand("SELECT WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?;", myODBCCon);
                command.Parameters.AddWithValue("", mandantenContext.MandantNr);
                command.Parameters.AddWithValue("", mandantenContext.Kanzlei);
                command.Parameters.AddWithValue("", Key);
                OdbcDataReader reader = command.ExecuteReader();
                // With several matching rows the last one read wins; with none, both outputs stay
                // empty.
                while (reader.Read())
                {
                    sValue = reader["WERT"].ToString();
                    textValue = reader["XML_SETTINGS"].ToString();
                }
                reader.Close();
            }
            catch (Exception e)
            {
                // Errors are shown in a message box and swallowed, and the outputs keep whatever
                // was read before the error.
                MessageBox.Show(string.Format("CMandantContextData.LoadMandSetting({0},\"{1}\")", mandantenContext.MandantNr, Key) + "\r\n\r\n" + e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            myODBCCon.Close();
        }

        private bool SaveMandSetting(string sKey, string sValue, string sTextValue)
        {
            return SaveMandSetting(_SystemContext, _UserContext, _MandantenContext, sKey, sValue, sTextValue);
        }

        private static bool SaveMandSetting(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, string sKey, string sValue, string sTextValue)
        {
            if (sValue == null)
                sValue = string.Empty;

            if (sTextValue == null)
                sTextValue = string.Empty;

            OdbcConnection myODBCCon = new OdbcConnection(systemContext.DBContext.ConnStrUD);
            try
            {
                myODBCCon.Open();
                // Any existing row for the key is deleted before the insert, so each key holds one
                // row per Mandant and Kanzlei.
                OdbcCommand command = new OdbcCommand("DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?;", myODBCCon);
                command.Parameters.AddWithValue("", mandantenContext.MandantNr);
                command.Parameters.AddWithValue("", mandantenContext.Kanzlei);
                command.Parameters.AddWithValue("", sKey);
                command.ExecuteNonQuery();

                OdbcCommand command2 = new OdbcCommand("INSERT INTO SYS_MAND_PREF (MANDANT,KANZLEI,SCHLUESSEL,WERT,XML_SETTINGS) VALUES (?,?,?,?,?);", myODBCCon);
                command2.Parameters.AddWithValue("", mandantenContext.MandantNr);
                command2.Parameters.AddWithValue("", mandantenContext.Kanzlei);
                command2.Parameters.AddWithValue("", sKey);
                command2.Parameters.AddWithValue("", sValue);
                command2.Parameters.AddWithValue("", sTextValue);
                command2.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("CMandantContextData.SaveMandSetting({0},\"{1}\",\"{2}\")", mandantenContext.MandantNr, sKey, sValue) + "\r\n\r\n" + e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                myODBCCon.Close();
                // False only when a database call throws.
                return false;
            }

            myODBCCon.Close();
            return true;
        }

        private bool SaveUserSetting(string Key, string Value, string textValue)
        {
            return SaveUserSetting(_SystemContext, _UserContext, _MandantenContext, Key, Value, textValue);
        }

        private static bool SaveUserSetting(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, string Key, string Value, string textValue)
        {
            if (Value == null)
                Value = string.Empty;

            if (textValue == null)
                textValue = string.Empty;

            // Stays true in every case; failures are reported only through the message box.
            bool _bSuccess = true;
            try
            {
                OdbcConnection myODBCCon = new OdbcConnection(systemContext.DBContext.ConnStrUD);
                myODBCCon.Open();

                OdbcCommand command = new OdbcCommand("DELETE FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?;", myODBCCon);
                command.Parameters.AddWithValue("", userContext.StrKuerzel);
                command.Parameters.AddWithValue("", Key);
                command.ExecuteNonQuery();

                OdbcCommand command2 = new OdbcCommand("INSERT INTO SYS_USER_PREF (KUERZEL,SCHLUESSEL,WERT, XML_SETTINGS) VALUES (?,?,?,?);", myODBCCon);
                command2.Parameters.AddWithValue("", userContext.StrKuerzel);
                command2.Parameters.AddWithValue("", Key);
                command2.Parameters.AddWithValue("", Value);
                command2.Parameters.AddWithValue("", textValue);
                command2.ExecuteNonQuery();
                myODBCCon.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("ComVar.SaveUserSetting(\"{0}\",\"{1}\",\"{2}\")", userContext.StrKuerzel, Key, Value) + "\r\n\r\n" + e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return _bSuccess;
        }

        private void LoadUserSetting(string Key, out string sValue, out string textValue)
        {
            LoadUserSetting(_SystemContext, _UserContext, _MandantenContext, Key, out sValue, out textValue);
        }

        private static void LoadUserSetting(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, string Key, out string sValue, out string textValue)
        {
            sValue = "";
            textValue = "";
            // Any error is ignored and the outputs stay empty, so a failed read behaves like a
            // missing setting.
            try
            {
                OdbcConnection myODBCCon = new OdbcConnection(systemContext.DBContext.ConnStrUD);
                myODBCCon.Open();
                // Same positional-parameter rule as the Mandant query; with several rows the last
                // one wins.
                OdbcCommand command = new OdbcCommand("SELECT WERT, XML_SETTINGS FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?;", myODBCCon);
                command.Parameters.AddWithValue("", userContext.StrKuerzel);
                command.Parameters.AddWithValue("", Key);
                OdbcDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    sValue = reader["WERT"].ToString();
                    textValue = reader["XML_SETTINGS"].ToString();
                }
                reader.Close();
                myODBCCon.Close();
            }
            catch (Exception)
            { }
        }
    }
}
