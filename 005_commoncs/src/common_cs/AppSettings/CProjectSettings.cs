using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Mit diesem Attribut kann angegeben werden ob eine Änderung des Wertes einer
    /// Eigenschaft direkt gespeichert wird und somit für die anderen Arbeitsplätze
    /// sofort sichtbar ist. Falls nicht muss von dem jeweiligen Anweder explizit der Prozess
    /// 'Speichern' angestoßen werden. Standardmässing wird jede Änderung eines Wertes gespeichert.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SavePropertyOnChange : Attribute
    {
        bool _bSave;
        /// <summary>
        /// Ist diese Eigenschaft auf true gesetzt, wird das Speicher betätigt
        /// sobald sich die Eigenschaft ändert.
        /// </summary>
        public bool Save
        {
            get
            {
                return _bSave;
            }
            set
            {
                _bSave = value;
            }
        }

        /// <summary>
        /// Passing false means a change is kept until the user saves explicitly.
        /// </summary>
        public SavePropertyOnChange(bool bSave)
        {
            _bSave = bSave;
        }
    }

    /// <summary>
    /// Dieses Attribut legt fest ob die Eigenschaft traditionell angezeigt
    /// wird oder ob ein Button betätigt werden muss um den 'FileDialog'  
    /// anzuzeigen.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class FileDialogOptions : Attribute
    {
        Type _fileDialogType;
        string _sInitialFileName;
        string _sFilter;

        public Type FileDialogType
        {
            get { return _fileDialogType; }
            set { _fileDialogType = value; }
        }
        public string InitialFileName
        {
            get
            {
                return _sInitialFileName;
            }
            set
            {
                _sInitialFileName = value;
            }
        }
        public string Filter
        {
            get
            {
                return _sFilter;
            }
            set
            {
                _sFilter = value;
            }
        }

        /// <summary>
        /// All three values are stored as given; null filter or file name is not replaced.
        /// </summary>
        public FileDialogOptions(Type fileDialogType, string sInitialFileName, string sFilter)
        {
            _sInitialFileName = sInitialFileName;
            _sFilter = sFilter;
            _fileDialogType = fileDialogType;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class SubPropertyList : Attribute
    {
        string _sReprSubPropertyName;
        string _sDlgTitel;
        string _sDlgListTitel;
        string _sDlgPropertyTitel;
        Type _DlgSubPropertyType;
        Type _DlgSubItemFactoryType;

        public string ReprSubPropertyName
        {
            get
            {
                return _sReprSubPropertyName;
            }
            set
            {
                _sReprSubPropertyName = value;
            }
        }
        public string DlgTitel
        {
            get
            {
                return _sDlgTitel;
            }
            set
            {
                _sDlgTitel = value;
            }
        }
        public string DlgListTitel
        {
            get
            {
                return _sDlgListTitel;
            }
            set
            {
                _sDlgListTitel = value;
            }
        }
        public string DlgPropertyTitel
        {
            get
            {
                return _sDlgPropertyTitel;
            }
            set
            {
                _sDlgPropertyTitel = value;
            }
        }
        public Type DlgSubPropertyType
        {
            get
            {
                return _DlgSubPropertyType;
            }
            set
            {
                _DlgSubPropertyType = value;
            }
        }
        public Type DlgSubItemFactoryType
        {
            get
            {
                return _DlgSubItemFactoryType;
            }
            set
            {
                _DlgSubItemFactoryType = value;
            }
        }

        /// <summary>
        /// The dialog titles and both types remain null with this constructor.
        /// </summary>
        public SubPropertyList(string sReprSubPropertyName)
        {
            _sReprSubPropertyName = sReprSubPropertyName;
        }

        public SubPropertyList(string sReprSubPropertyName, string dlgTitel, string dlgListTitel, string dlgPropertyTitel, Type
            dlgSubPropertyType, Type dlgSubItemFactoryType)
        {
            _sReprSubPropertyName = sReprSubPropertyName;
            _sDlgTitel = dlgTitel;
            _sDlgListTitel = dlgListTitel;
            _sDlgPropertyTitel = dlgPropertyTitel;
            _DlgSubPropertyType = dlgSubPropertyType;
            _DlgSubItemFactoryType = dlgSubItemFactoryType;
        }
    }

    /// <summary>
    /// Dieses Attribut kann gesetzt werden um anzugeben dass eine Eigenschaft
    /// nicht im Beschreibungsfenster angezeigt werden soll.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SingleIgnore : Attribute
    {
        public SingleIgnore()
        {
        }
    }

    /// <summary>
    /// Commonclasse, die alle Klassen des jeweiligen Programmes verbindet,
    /// und die Propertychanged-Event an das jeweilige, übergeordnete Konfigurationsobjekt
    /// weitergibt.
    /// </summary>
    public class CNestedPropertyClass
    {
        /// <summary>
        /// Keyed by object, so lookup uses the nested object's Equals and GetHashCode.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<object, string> _NestedProperties = new Dictionary<object,string>();
        List<string> _ChangedProperyNames = new List<string>();
        /// <summary>
        /// Starts true, so no change is recorded or raised until a caller clears it, for example
        /// after loading values.
        /// </summary>
        protected bool _bSuspendChangeEvent = true; 
        public CNestedPropertyClass()
        {
            //Das muss hier mit Reflection gemacht werden, weil die statischen
            // Konstruktoren der abgeleiteten Klasse erst danach (warum auch immer
            // aufgerufen/zugewiesen werden).
            System.Reflection.PropertyInfo[] propInfos = GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo pi in propInfos)
            {
                // Only properties whose direct base type is CNestedPropertyClass are registered; a
                // class two levels down the hierarchy is skipped.
                if (pi.PropertyType.BaseType == typeof(CNestedPropertyClass))                                
                    RegisterNestedProperty(pi.Name, (CNestedPropertyClass)pi.GetValue(this,null));                
            }                        
        }

        public void RegisterNestedProperty(string sPropName, CNestedPropertyClass oPropValue)
        {            
            // A null nested object would give no events and cannot be used as a dictionary key, so
            // it is rejected at once.
            if (oPropValue == null)
                throw new Exception("Eine Property vom Typ CNestedPropertyClass darf nicht null sein.");                        
           
            oPropValue.PropertyChanged += new EventHandler<EventArgs>(OnPropertyChanged);
                        
            // The nested object itself is the key; registering the same instance twice makes Add
            // throw, after the handler has already been attached a second time.
            _NestedProperties.Add(oPropValue, sPropName);
        }

        public event EventHandler<EventArgs> PropertyChanged;

        public List<string> GetChangedProperyNames()
        {
            // Returns the live list, so a caller can clear it to let names be reported again.
            return _ChangedProperyNames;
        }

        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool SuspendChangeEvent
        {
            get
            {
                return _bSuspendChangeEvent;
            }
            set
            {
                _bSuspendChangeEvent = value;                
            }
        }

        public virtual void FirePropertyChanged(string sPropertyName)
        {
            // Each property name is reported only once until the list is cleared; later changes to
            // the same name raise no further event.
            if (!_bSuspendChangeEvent && !_ChangedProperyNames.Contains(sPropertyName))
            {
                _ChangedProperyNames.Add(sPropertyName);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new EventArgs());
                }
            }
        }

        public virtual void OnPropertyChanged(object sender, EventArgs args)
        {
            // Maps the sending nested object back to the property name it was registered under, so
            // the parent records e.g. "UserSettings" rather than the child's inner property.
            if (_NestedProperties.ContainsKey(sender))
            {
                FirePropertyChanged(_NestedProperties[sender]);
            }
        }
    }

    /// <summary>
    /// Ein spezielles Event-Klasse die eine Eigenschaft übergibt und festlegt ob
    /// eine Änderung dieser Eigenschaft auch von dem Eigenschaftsverzeichnis wahrgenommen
    /// wird oder nicht.
    /// </summary>
    public class PropertyProcessingEventArgs : EventArgs
    {
        PropertySet _psProcessingProperty;
        /// <summary>
        /// False by default; a handler sets it to signal that it has processed the property.
        /// </summary>
        bool _Handled;
        CSettingView _Owner;

        public PropertyProcessingEventArgs(PropertySet ps, CSettingView owner) :
            base()
        {
            _psProcessingProperty = ps;
            _Owner = owner;
        }

        public PropertySet ProcessingProperty
        {
            get
            {
                return _psProcessingProperty;
            }
            set
            {
                _psProcessingProperty = value;
            }
        }

        public bool Handled
        {
            get
            {
                return _Handled;
            }
            set
            {
                _Handled = value;
            }
        }

        public CSettingView ParentSettingsView
        {
            get
            {
                return _Owner;
            }
            set
            {
                _Owner = value;
            }
        }
    }
}
