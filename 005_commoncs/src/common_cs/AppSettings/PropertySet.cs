using System.Reflection;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Eine Verbindung von Property eines Objektes mit dessen Eigenschaftsbeschreibung
    /// bei zusätzlichem hinterlegung der Instanz des Objektes.
    /// </summary>
    public class PropertySet
    {
        private CustomProperty _CustomProperty;
        private PropertyInfo _PropertyInfo;
        /// <summary>
        /// The object instance whose property PropertyInfo refers to, needed to read or write the
        /// value through reflection.
        /// </summary>
        private object _oDataClass;

        /// <summary>
        /// No argument is checked; any of the three may be null and is stored as given.
        /// </summary>
        public PropertySet(CustomProperty cp, PropertyInfo pi, object tc)
        {
            _CustomProperty = cp;
            _PropertyInfo = pi;
            _oDataClass = tc;
        }

        /// <summary>
        /// Settable after construction, so a set may be pointed at another description or instance
        /// without creating a new one.
        /// </summary>
        public CustomProperty CustomProperty
        {
            get
            {
                return _CustomProperty;
            }
            set
            {
                _CustomProperty = value;
            }
        }

        public PropertyInfo PropertyInfo
        {
            get
            {
                return _PropertyInfo;
            }
            set
            {
                _PropertyInfo = value;
            }
        }

        /// <summary>
        /// Die Instanz des Objektes zu dem die Property gehört.
        /// </summary>
        public object DataClass
        {
            get
            {
                return _oDataClass;
            }
            set
            {
                _oDataClass = value;
            }
        }
    }
}
