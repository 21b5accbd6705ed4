/*
 * Holds the data of one deep link as plain properties over private fields: the issue type, the
 * document id and its source, the issuing and receiving user, a validity window, a host name and a
 * publish id. No property checks or derives anything; each getter and setter reads or writes only
 * its own field.
 */
using System;

namespace UAManagement.Viewer
{
    public class DeepLinkInfo
    {
        ISSUE_TYPE _issueTyp;
        string _DocUID;
        DL_DOC_SOURCE _Source;
        string _User;
        DateTime _From;
        /// <summary>
        /// ValidTo starts at 1 January 1900, while ValidFrom keeps DateTime.MinValue until a caller
        /// sets it.
        /// </summary>
        DateTime _To = new DateTime(1900, 01, 01);
        string _UserTo;
        string _Hostname;
        string _PublishUID;


        #region Properties

        public ISSUE_TYPE IssueType
        {
            get { return _issueTyp; }
            set { _issueTyp = value; }
        }

        public string DocUID
        {
            get { return _DocUID; }
            set { _DocUID = value; }
        }

        public DL_DOC_SOURCE Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        /// <summary>
        /// IssuedFrom is backed by _User; the receiving side, IssuedTo, uses _UserTo.
        /// </summary>
        public string IssuedFrom
        {
            get { return _User; }
            set { _User = value; }
        }

        public DateTime ValidFrom
        {
            get { return _From; }
            set { _From = value; }
        }

        public DateTime ValidTo
        {
            get { return _To; }
            set { _To = value; }
        }

        public string IssuedTo
        {
            get { return _UserTo; }
            set { _UserTo = value; }
        }

        public string Hostname
        {
            get { return _Hostname; }
            set { _Hostname = value; }
        }

        public string PublishUID
        {
            get { return _PublishUID; }
            set { _PublishUID = value; }
        }

        #endregion
    }
}
