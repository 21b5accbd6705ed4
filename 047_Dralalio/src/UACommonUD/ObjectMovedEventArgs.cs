/*
 * Describes an object moved between a source UID and a destination UID inside a stack that has its
 * own UID, together with the source and destination positions. Every value can be replaced later
 * through a public setter. Because one instance is passed to every handler of a multicast event, a
 * change made by one handler is seen by the handlers that run after it.
 */
using System;
using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Details zum Vertauschen eines Dokumentes zwischen zwei Stack-Objekten
    /// </summary>
    public class ObjectMovedEventArgs : EventArgs
    {

        #region Konstruktoren

        /// <summary>
        /// The stack UID comes first in the parameter list but is assigned last. Four of the
        /// parameters are strings and two are ints, so arguments passed in the wrong order still
        /// compile and are stored unnoticed.
        /// </summary>
        public ObjectMovedEventArgs(string strStackUID, string strUIDSource, string strUIDDestination, string strMovedObjectUID, int nSourcePos, int nDestinationPos)
        {
            _strUIDSource = strUIDSource;
            _strUIDDestination = strUIDDestination;
            _strMovedObjectUID = strMovedObjectUID;
            _nSourcePos = nSourcePos;
            _nDestinationPos = nDestinationPos;
            _strStackUID = strStackUID;
        }

        #endregion
        #region Members

        /// <summary>
        /// The -1 and empty-string defaults apply only until the constructor runs, and the
        /// constructor is the only way to create an instance.
        /// </summary>
        private string _strStackUID = string.Empty;
        private string _strUIDSource = string.Empty;
        private string _strUIDDestination = string.Empty;
        private string _strMovedObjectUID = string.Empty;
        private int _nSourcePos = -1;
        private int _nDestinationPos = -1;

        #endregion
        #region Properties

        public string StrStackUID
        {
            get { return _strStackUID; }
            set { _strStackUID = value; }
        }

        public string StrUIDSource
        {
            get { return _strUIDSource; }
            set { _strUIDSource = value; }
        }

        public string StrUIDDestination
        {
            get { return _strUIDDestination; }
            set { _strUIDDestination = value; }
        }

        public string StrMovedObjectUID
        {
            get { return _strMovedObjectUID; }
            set { _strMovedObjectUID = value; }
        }

        public int SourcePos
        {
            get { return _nSourcePos; }
            set { _nSourcePos = value; }
        }

        public int DestinationPos
        {
            get { return _nDestinationPos; }
            set { _nDestinationPos = value; }
        }

        #endregion

    }
}
