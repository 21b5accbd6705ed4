/*
 * Holds the value and display metadata of one entry in the property grid, and reports two moments
 * through events. Every assignment to Value raises ValueChanged, and every read of StandardValues
 * first raises BeforeStandardValuesLoaded, so subscribers can react to edits and refill the choice
 * list just before it is used. The constructor fixes the ID and the initial metadata. The
 * standard-value flags, the file dialog filter and the warning icon flag stay at their defaults
 * until set through their properties. CSettingView creates these objects and subscribes to both
 * events, and CustomPropertyDescriptor exposes them to the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Wird vom CustomPropertyDescriptor benutzt. Die Anwendung kann diese Klasse nutzten um eigene
    /// Propertien im CustomPropertyGrid anzuzeigen.
    /// </summary>
    public class CustomProperty
    {
        private bool bReadOnly;
        private string sName = string.Empty;
        private string sDiscription = string.Empty;
        private string sCategory = string.Empty;
        private object objValue;
        private object objDefaultValue;
        private string sPropID;
        private bool bVisible = true;
        private bool bStandardValuesSupported;
        private bool bStandardValuesExclusive;
        private bool bUpdatePropertyOnChange;
        private Attribute[] aaAttributs;
        private string sFileDialogFilter;
        private System.Type type;
        private bool _ShowWarningIcon;
        /// <summary>
        /// This array is the one the single-argument CustomPropertyDescriptor constructor hands to
        /// its base class, so it becomes the descriptor's attribute set. CSettingView passes null
        /// for nested views.
        /// </summary>
        public System.Attribute[] UnhandledAttributs
        {
            get { return aaAttributs; }
            set { aaAttributs = value; }
        }

        #region Events
        /// <summary>
        /// Wird ausgelöst, wenn die Eigenschaft vom Benutzer verändert wurde
        /// </summary>
        public event EventHandler<EventArgs> ValueChanged;
        /// <summary>
        /// Wird ausgelöst, kurz bevor die standard-Werten Liste angezeigt wird.
        /// </summary>
        public event EventHandler<EventArgs> BeforeStandardValuesLoaded;
        #endregion

        #region Settings
        //erlaubte (definierte) Werte anbieten
        private IList loStandardValues = new System.Collections.Generic.List<object>();
        #endregion

        #region Properties

        /// <summary>
        /// The ID can only be set here, because PropID has no setter. This constructor does not
        /// check it for null or empty. CSettingView's AddProperty throws on an empty ID before it
        /// calls this constructor.
        /// </summary>
        public CustomProperty(string sPropID, string sName, string sCategory, string sDiscription, object value, object defaultValue, System.Type type, bool bReadOnly, bool bVisible, bool bUpdatePropertyOnChange, System.Attribute[] attributs)
        {
            this.sPropID = sPropID;
            this.sName = sName;
            this.objValue = value;
            this.type = type;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
            this.sCategory = sCategory;
            this.sDiscription = sDiscription;
            this.objDefaultValue = defaultValue;
            this.bUpdatePropertyOnChange = bUpdatePropertyOnChange;

            this.aaAttributs = attributs;
        }

        public bool StandardValuesSupported
        {
            set
            {
                bStandardValuesSupported = value;
            }
            get
            {
                return bStandardValuesSupported;
            }
        }

        public IList StandardValues
        {
            set
            {
                // Replacing the list raises no event. Only reads through the getter notify
                // subscribers.
                loStandardValues = value;
            }
            get
            {
                // This fires on every read, before the list is returned, so a handler can clear or
                // fill loStandardValues in place. CSettingView turns it into its own
                // BeforePropertyStandardValuesLoaded event, carrying the matching PropertySet.
                if (BeforeStandardValuesLoaded != null)
                    BeforeStandardValuesLoaded(this, new EventArgs());

                return loStandardValues;
            }
        }

        public bool StandardValuesExclusive
        {
            set
            {
                bStandardValuesExclusive = value;
            }
            get
            {
                return bStandardValuesExclusive;
            }
        }

        public System.Type Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// CSettingView's GetPropertySet finds entries by comparing this string, so two properties
        /// in one view with the same ID resolve to the first one added.
        /// </summary>
        public string PropID
        {
            get { return sPropID; }
        }

        public bool ReadOnly
        {
            get
            {
                return bReadOnly;
            }
            set
            {
                bReadOnly = value;
            }
        }

        public string Name
        {
            get
            {
                return sName;
            }
            set
            {
                sName = value;
            }
        }

        public string Discription
        {
            get
            {
                return sDiscription;
            }
            set
            {
                sDiscription = value;
            }
        }

        /// <summary>
        /// CSettingView.SortCategories rewrites this with leading tab characters to order the
        /// categories. The stored text can therefore differ from the name given at construction by
        /// a tab prefix.
        /// </summary>
        public string Category
        {
            get
            {
                return sCategory;
            }
            set
            {
                sCategory = value;
            }
        }

        public bool Visible
        {
            get
            {
                return bVisible;
            }
            set
            {
                bVisible = value;
            }
        }

        public object Value
        {
            get
            {
                return objValue;
            }
            set
            {
                objValue = value;
                // The event is raised even when the new value equals the old one.
                // CSettingView.SetProperty compares the values by reference before it assigns.
                // CSettingView.OnValueChanged then either writes the value through at once or
                // records the property as edited.
                if (ValueChanged != null)
                    ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Wenn <c>true</c>, dann werden Änderungen sofort an die Instanz
        /// reichen, ansonsten werden alle Änderungen nach einem Aufruf von ApplyChanges(xxx) an
        /// die Instanz gereicht.
        /// </summary>
        public bool UpdatePropertyOnChange
        {
            // CSettingView.OnValueChanged reads this on each change. When true, it writes the
            // value to the data class at once. When false, it waits for ApplyChanges().
            get
            {
                return bUpdatePropertyOnChange;
            }
            set
            {
                bUpdatePropertyOnChange = value;
            }
        }

        /// <summary>
        /// Standardwert der Eigenschaft
        /// </summary>
        public object DefaultValue
        {
            // CustomPropertyDescriptor.ShouldSerializeValue compares this with Value by reference.
            get
            {
                return objDefaultValue;
            }
            set
            {
                objDefaultValue = value;
            }
        }
        #endregion

        /// <summary>
        /// When true, CustomPropertyDescriptor.GetEditor swaps in its ValidateStateUITypeEditor
        /// unless the editor already is one.
        /// </summary>
        public bool ShowWarningIcon
        {
            get { return _ShowWarningIcon; }
            set { _ShowWarningIcon = value; }
        }
        #region File-Dialog-Properties
        public string FileDialogFilter
        {
            get
            { return sFileDialogFilter; }
            set
            { sFileDialogFilter = value; }
        }
        #endregion
    }
}
