/*
 * Key and record types for a POP3 polling definition. The constructor creates the nested job
 * definition and POP3 account objects, so callers can set their members straight away.
 */
using System.Data.Odbc;
using UAManagement.Jobs;

namespace UAManagement.Email
{
    #region CUAMCmpECMPop3PollRecordset

    public class Pop3PollKey : IDBRecordKey
    {
        /// <summary>
        /// A public field, not a property, that holds the polling row identifier.
        /// </summary>
        public string ID;
    }

    public class Pop3PollInfo : IDBRecord<Pop3PollKey>
    {
        #region Internal Properties
        public JobDefInfo JobDef { get; set; }
        public CPop3AccInfo Pop3Acc { get; set; }

        public int POLL_TIME { get; set; }
        public string BESCHREIBUNG { get; set; }
        public int RUN_AS_SERVICE { get; set; }
        public int DOCFIX { get; set; }

        public int ConvertOnJobServer { get; set; }

        #endregion Internal Properties

        #region Constructor

        public Pop3PollInfo()
        {
            JobDef = new JobDefInfo();
            Pop3Acc = new CPop3AccInfo();
        }

        #endregion Constructor
    }
    #endregion CUAMCmpECMPop3PollRecordset
}
