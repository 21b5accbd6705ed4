/*
 * Carries the data of one job as a plain set of auto-properties implementing IManageInfo, with no
 * logic of its own; callers fill and read the values. Unset string properties stay null, int
 * properties 0, Erstellt DateTime.MinValue, and SERVERTYP the enum's default value.
 */
using System;
using System.Xml.Serialization;
using System.Data.Odbc;

using UAManagement.Database;
using UAManagement.Server;
using UAManagement.Internal;
using UAManagement.Logging;

namespace UAManagement.Jobs
{
    public class JSJobInfo : IManageInfo
    {
        public string ID 
        { 
            get;
            set;
        }

        public int MandNr
        { 
            get;
            set;
        }

        public int Kanzlei
        { 
            get;
            set;
        }

        public int BetriebNr
        { 
            get;
            set;
        }

        public string FolderID
        {
            get;
            set;
        }

        public string CompanyId
        {
            get;
            set;
        }

        public int WfModul
        {
            get;
            set;
        }

        public string ZielARO
        { 
            get;
            set;
        }

        /// <summary>
        /// A plain int with no range check here, so the values it holds are whatever the setting
        /// code assigns.
        /// </summary>
        public int Status
        {
            get;
            set;
        }

        public string Info
        {
            get;
            set;
        }

        public string UserId
        {
            get;
            set;
        }

        public string An
        {
            get;
            set;
        }

        public int EmpfaengerArt
        {
            get;
            set;
        }


        public DateTime Erstellt
        {
            get;
            set;
        }

        public string Betreff
        { 
            get;
            set;
        }

        public string SECURITYTOKEN
        {
            get;
            set;
        }

        public string EXTMETADATA
        {
            get;
            set;
        }

        public string NEXTWORKFLOW
        {
            get;
            set;
        }

        public WCFServerType SERVERTYP
        {
            get;
            set;
        }

        public string SERVER_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Holds a CManageError object alongside the job data; it stays null until a caller assigns
        /// one.
        /// </summary>
        public CManageError Error
        {
            get;
            set;
        }
    }
}
