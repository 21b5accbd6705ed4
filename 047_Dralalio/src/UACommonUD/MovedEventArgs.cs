/*
 * Carries the details of one object moved from a position in a source document to a position in a
 * destination document, handed to event handlers as EventArgs.
 */
using System;

namespace Dralalio.UACommonUD
{
    #region DocumentMovedEventArgs

    public class MovedEventArgs : EventArgs
    {
        /// <summary>
        /// Stores all six values as given without checks, so null strings or negative positions
        /// pass straight through to handlers.
        /// </summary>
        public MovedEventArgs(ObjectType objType, string strSourceDocument, string strDestinationDocument, string strMovedObjUID, int nFromPos, int nToPos)
        {
            _strSourceDocument = strSourceDocument;
            _strDestinationDocument = strDestinationDocument;
            _strMovedObjUID = strMovedObjUID;
            _nFromPosition = nFromPos;
            _nToPosition = nToPos;
            _ObjectType = objType;
        }

        #region Member

        /// <summary>
        /// These defaults (empty strings, -1 positions, UNDEFINED) are always overwritten, because
        /// the only way to create an instance is the constructor above.
        /// </summary>
        private string _strSourceDocument = string.Empty;
        private string _strDestinationDocument = string.Empty;
        private string _strMovedObjUID = string.Empty;
        private int _nFromPosition = -1;
        private int _nToPosition = -1;
        private ObjectType _ObjectType = ObjectType.UNDEFINED;

        #endregion

        #region Properties

		public string SourceDocument
		{
			get { return _strSourceDocument; }
		}

		public string DestinationDocument
		{
			get { return _strDestinationDocument; }
		}

		public string MovedObjUID
		{
			get { return _strMovedObjUID; }
		}

		public int FromPosition
		{
			get { return _nFromPosition; }
		}

		public int ToPosition
		{
			get { return _nToPosition; }
		}

        /// <summary>
        /// Unlike the read-only public properties, the object type can be changed after
        /// construction, but only by code in this assembly.
        /// </summary>
        internal ObjectType ObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }
        #endregion
    }

    #endregion
}
