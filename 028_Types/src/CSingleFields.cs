/*
 * Keeps CSingleField objects in a dictionary keyed by their FeldName and looks them up by name;
 * ObjArray is a separate string array that is only stored and returned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Zusammenstellung der SingleFields.
/// </summary>
namespace Types
{
    [Serializable()]
    [KnownType(typeof(CSingleFields))]
    public class CSingleFields
    {
        Dictionary<string, CSingleField> _fields;
        string[] _sArray;
        public Dictionary<string, CSingleField> Fields { get { return _fields; } set { _fields = value; } }
        public string[] ObjArray { get { return _sArray; } set { _sArray = value; } }
        #region NotDataMembers


        /// <summary>
        /// Ctor
        /// </summary>
        public CSingleFields()
        {
            _fields = new Dictionary<string, CSingleField>();
        }

        /// <summary>
        /// Dictionary.Add throws on a FeldName that is already present and on a null name, so names
        /// must be unique and set before adding.
        /// </summary>
        public void Add(CSingleField field)
        {
            _fields.Add(field.FeldName, field);
        }

        /// <summary>
        /// Returns null instead of throwing when no field has the given name.
        /// </summary>
        public CSingleField GetFieldValue(string sKey)
        {
            if (_fields.ContainsKey(sKey))
            {
                return _fields[sKey];
            }

            return null;
        }


        #endregion
    }
}
