using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Jobs;
using UAManagement.Server;
using Dralalio.Context;
using System.Data;
using UAServiceDS;
using System.Data.SqlClient;
using UAManagement.Helpers;
using UAManagement.Logging;
using common_cs.WFItemManager;
using JobsRow = UAServiceDS.JobDB.JobsRow;

namespace common_cs.WFJobManagment
{
    /// <summary>
    /// Job store of the job server: adds, reads, updates and deletes the jobs (each operation with
    /// its own connection or on a connection the caller holds). DBJobStore keeps them in the
    /// database.
    /// </summary>
    public abstract partial class DBJobStoreBase
    {
        protected CSystemContext _SystemContext;

        protected DBJobStoreBase(CSystemContext systemContext)
        {
            _SystemContext = systemContext;
        }

        public abstract JobStoreResult AddJob(JSJobInfo jobRow, WCFServerType srvTyp);
        public abstract JobStoreResult AddJob(JSJobInfo jobRow, WCFServerType srvTyp, OdbcConnection con);
        public abstract JobStoreResult UpdateJobStatus(string sID, JobStatus status);
        public abstract JobStoreResult UpdateJobStatus(string sID, JobStatus status, OdbcConnection con);
        public abstract JobStoreResult DeleteJob(string sID);
        public abstract JobStoreResult DeleteJob(string sID, OdbcConnection con);
        public abstract JobsRow[] GetUncompletedJobs(string sServerId, out JobStoreResult result);
        public abstract JobsRow[] GetJobsWithTimeLine(string sServerId, out JobStoreResult result, OdbcConnection con);
        public abstract JobsRow[] GetUncompletedJobs(string sServerId, out JobStoreResult result, OdbcConnection con);
        public abstract JobStoreResult UpdateJob(string sID, Dictionary<string, object> data);
        public abstract JobStoreResult UpdateJob(string sID, Dictionary<string, object> data, OdbcConnection con);
        public abstract JSJobInfo GetJobInfo(string sID);
        public abstract JSJobInfo GetJobInfo(string sID, OdbcConnection con);
        public abstract JSJobInfo UpdateJob(JSJobInfo jobInfo);
        public abstract JSJobInfo UpdateJob(JSJobInfo jobInfo, OdbcConnection con);
        public abstract JSJobInfo GetJobInfoByFolderId(string sID);
        public abstract JSJobInfo GetJobInfoByFolderId(string sID, OdbcConnection con);
        public abstract JobsRow[] GetJobsWithTimeLine(string sServerId, out JobStoreResult result);
        public abstract JobsRow[] GetJobsWithUnfinishedTryCount(string sServerId, OdbcConnection con);
        public abstract JobsRow[] GetJobsWithUnfinishedTryCount(string sServerId);
        public abstract JobStoreResult AddWorkflow(JSJobInfo jobinfo);
        public abstract JobStoreResult AddWorkflow(JSJobInfo jobRow, OdbcConnection con);
    }
}
