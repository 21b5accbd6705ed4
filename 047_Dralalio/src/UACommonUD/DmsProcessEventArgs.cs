/*
 * Four event-argument types that carry string identifiers through DMS processing events.
 * DmsProcessCreatedEventArgs bundles a stack UID with an array of DmsProcessEventArgs, each
 * pairing one document UID with one DMS UID. The before-insert and after-insert types carry the
 * same five values: an ID, a WCFServerType, a stack UID, a folder UID and the document IDs.
 * BeforeInsertDmsProcessEventArgs derives from CancelEventArgs, so a handler can set Cancel to
 * veto the insert. All values are fixed by the constructors, except ChangedDocuments, which also
 * has a setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UAManagement.Server;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// event args for the AfterDmsProcessCreated event
    /// </summary>
    public class DmsProcessCreatedEventArgs : EventArgs
    {
        #region ctor

        /// <summary>
        /// Stores both arguments as given, with no null check, so ChangedDocuments may be null and
        /// StrStackUID may be null.
        /// </summary>
        public DmsProcessCreatedEventArgs(string strStackUID, DmsProcessEventArgs[] args)
        {
            _strStackUID = strStackUID;
            _ChangedDocuments = args;
        }

        #endregion

        #region properties 

        public string StrStackUID
        {
            get { return _strStackUID; }
        }

        private DmsProcessEventArgs[] _ChangedDocuments; //gibt an welche Dokumente gespeichert wurden
        /// <summary>
        /// Returns the array the constructor received or the setter assigned, not a copy, so a
        /// handler that changes elements changes what every other handler sees.
        /// </summary>
        public DmsProcessEventArgs[] ChangedDocuments
        {
            get { return _ChangedDocuments; }
            set { _ChangedDocuments = value; }
        }

        private string _strStackUID = string.Empty; //Stack von dem aus der WorkThread aufgerufen wurde
        #endregion

    }

    /// <summary>
    /// event args for the AfterInsertDmsProcess event
    /// </summary>
    public class AfterInsertDmsProcessEventArgs : EventArgs
    {
        #region ctor

        /// <summary>
        /// sFolderID is exposed as FolderUID. sDocIds is kept as the same array reference, so later
        /// changes by the caller show through DocumentIDs.
        /// </summary>
        public AfterInsertDmsProcessEventArgs(string sID, WCFServerType serverTyp, string sStackUID, string sFolderID, string[] sDocIds)
        {
            _sID = sID;
            _serverTyp = serverTyp;
            _sStackUID = sStackUID;
            _sFolderUID = sFolderID;
            _documentIds = sDocIds;
        }

        #endregion

        #region properties 

        /// <summary>
        /// The NOT_SET default never survives, because both constructors assign serverTyp.
        /// </summary>
        private WCFServerType _serverTyp = WCFServerType.NOT_SET;
        public WCFServerType ServerTyp
        {
            get { return _serverTyp; }
        }

        private string _sID = string.Empty;
        /// <summary>
        /// Read-only, like every property of this class, so handlers cannot change what the insert
        /// reports.
        /// </summary>
        public string ID
        {
            get { return _sID; }
        }


        public string FolderUID
        {
            get { return _sFolderUID; }
        }

        public string StackUID
        {
            get { return _sStackUID; }
        }

        public string[] DocumentIDs
        {
            get { return _documentIds; }
        }
        #endregion

        #region private vars

        private string _sFolderUID = string.Empty;
        private string _sStackUID = string.Empty;
        private string[] _documentIds;

        #endregion
    }

    /// <summary>
    /// event args for the BeforeInsertDmsProcess event
    /// </summary>
    public class BeforeInsertDmsProcessEventArgs : CancelEventArgs
    {
        #region ctor

        /// <summary>
        /// Cancel starts as false from CancelEventArgs. The five values are stored exactly as they
        /// are passed to the constructor.
        /// </summary>
        public BeforeInsertDmsProcessEventArgs(string sID, WCFServerType serverTyp, string sStackUID, string sFolderID, string[] sDocIds)
        {
            _sID = sID;
            _serverTyp = serverTyp;
            _sStackUID = sStackUID;
            _sFolderUID = sFolderID;
            _documentIds = sDocIds;
        }

        #endregion

        #region properties 

        private string _sID = string.Empty;
        public string ID
        {
            get { return _sID; }
        }

        /// <summary>
        /// The NOT_SET initializer is always overwritten by the single constructor.
        /// </summary>
        private WCFServerType _serverTyp = WCFServerType.NOT_SET;
        public WCFServerType ServerTyp
        {
            get { return _serverTyp; }
        }


        public string FolderUID
        {
            get { return _sFolderUID; }
        }

        public string StackUID
        {
            get { return _sStackUID; }
        }

        /// <summary>
        /// Hands out the stored array itself, so a handler can change its elements before the
        /// insert goes ahead.
        /// </summary>
        public string[] DocumentIDs
        {
            get { return _documentIds; }
        }
        #endregion

        #region private vars

        private string _sFolderUID = string.Empty;
        private string _sStackUID = string.Empty;
        private string[] _documentIds;

        #endregion
    }

    /// <summary>
    /// One element of DmsProcessCreatedEventArgs.ChangedDocuments, linking a document UID to its
    /// DMS UID.
    /// </summary>
    public class DmsProcessEventArgs : EventArgs
    {
        #region ctor

        public DmsProcessEventArgs(string strDocumentUID, string strDMSUID)
        {          
            _strDocumentUID = strDocumentUID;
            _strDMSUID = strDMSUID;
        }

        #endregion

        #region properties

        public string StrDMSUID
        {
            get { return _strDMSUID; }
        }

        public string StrDocumentUID
        {
            get { return _strDocumentUID; }
        }

        #endregion


        #region private vars

        private string _strDocumentUID = string.Empty;
        private string _strDMSUID = string.Empty;

        #endregion

    }
}
