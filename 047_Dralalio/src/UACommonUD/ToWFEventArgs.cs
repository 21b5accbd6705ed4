/*
 * Defines two event argument types for sending a document to a workflow. DocSendToWFEventArgs
 * carries the workflow ID, the document ID and a BoolResult with the outcome.
 * BeforeDocSendToWFEventArgs carries only the document ID and inherits the Cancel flag of
 * CancelEventArgs.
 */
using System;
using System.ComponentModel;
using UAManagement;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// wird an Client Side weitergegeben beim Drücken der Starttaste des WF in der WF-Struktur
    /// </summary>
    public class DocSendToWFEventArgs :EventArgs
    {
        # region member

        private string _sDocId=string.Empty;
        private string _sWfId = string.Empty;
        private BoolResult _Result;

        #endregion
        # region Properties

        public string DocId
        {
            get{return _sDocId;}
        }

        public string WorkflowID
        {
            get { return _sWfId; }
            set { _sWfId = value; }
        }
        #endregion
        #region construction / destruction

        /// <summary>
        /// The workflow ID comes before the document ID, and both are strings, so swapped arguments
        /// compile silently. The document ID stays read-only afterwards, while the workflow ID can
        /// still be changed.
        /// </summary>
        public DocSendToWFEventArgs(string sWfId, string sDocid, BoolResult operationResult)
        {
            _sDocId = sDocid;
            _sWfId = sWfId;
            _Result = operationResult;

        }


        #endregion

        public BoolResult OperationResult { get { return _Result; } }
    }

    public class BeforeDocSendToWFEventArgs : CancelEventArgs
    {
        #region member

        private string _sDocId = string.Empty;

        #endregion
        #region Properties

        public string DocId
        {
            get { return _sDocId; }
        }

        #endregion
        #region construction / destruction

        /// <summary>
        /// The base parameterless constructor leaves Cancel set to false.
        /// </summary>
        public BeforeDocSendToWFEventArgs(string sDocid)
        {
            _sDocId = sDocid;
        }
        #endregion
    }
}
