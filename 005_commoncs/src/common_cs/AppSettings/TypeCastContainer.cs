using System;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Dieses Attribut muss an der jeweiligen Eigenschaft gesetzt werden, die ein
    /// Zwischenobjekt in sich trägt.
    /// 
    /// Beispiel:
    ///  [TypeCastContainer(typeof(CUserSettings))]   -> hängt an der Eigenschaft.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TypeCastContainer : Attribute
    {
        System.Type _Type;
        /// <summary>
        /// Rückgabe des Typen des in der Eigenschaft enthaltenen Objektes.
        /// </summary>
        public System.Type Type
        {
            get
            {
                return _Type;
            }
        }

        /// <summary>
        /// The type is only stored; nothing here checks that it matches the type of the property
        /// carrying the attribute.
        /// </summary>
        public TypeCastContainer(Type type)
        {
            _Type = type;
        }

    }
}
