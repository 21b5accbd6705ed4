/*
 * Serializable holder for a single field name, FeldName, which starts as an empty string and
 * serves as the lookup key in CSingleFields.
 */
using System;
using System.Runtime.Serialization;

namespace Types
{
    [Serializable()]
    [KnownType(typeof(CSingleField))]
    public class CSingleField
    {

        [DataMember]
        public string FeldName { get { return _sFeldName; } set { _sFeldName = value; } }

        string _sFeldName = string.Empty;

        #region NotDataMembers


        /// <summary>
        /// Ctor
        /// </summary>
        public CSingleField()
        {

        }
        #endregion
    }
}
