/*
 * Two serializable data contracts report workflow statistics by state. One carries the
 * WorkflowInstanceInfo entries in four arrays (completed, running, error, interrupted), and the
 * other carries only a count for each of those states.
 */
using UAManagement;
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.IdentityModel.Selectors;
using System.Security.Claims;
using Newtonsoft.Json;
using System.ServiceProcess;

namespace Dralalio
{
    /// <summary>
    /// This is the detailed form, in which each array lists the instances currently in one state.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class WorkflowStatistikInfos : UAManagement.CManageError
    {
        [DataMember]
        public WorkflowInstanceInfo[] Completed { get; set; }

        [DataMember]
        public WorkflowInstanceInfo[] Runnings { get; set; }

        [DataMember]
        public WorkflowInstanceInfo[] Error { get; set; }

        [DataMember]
        public WorkflowInstanceInfo[] Interupted { get; set; }

        public WorkflowStatistikInfos()
        {
            // Empty arrays instead of null let callers read Length or loop without null checks.
            // This holds only for objects made with new, because DataContractSerializer does not
            // run constructors.
            this.Completed = new WorkflowInstanceInfo[0];
            this.Runnings = new WorkflowInstanceInfo[0];
            this.Error = new WorkflowInstanceInfo[0];
            this.Interupted = new WorkflowInstanceInfo[0];
        }
    }

    /// <summary>
    /// This is the compact form, which keeps only a count for each state.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class WorkflowStatistikInfosSimple : UAManagement.CManageError
    {
        [DataMember]
        public int Completed { get; set; }

        [DataMember]
        public int Runnings { get; set; }

        [DataMember]
        public int Error { get; set; }

        [DataMember]
        public int Interupted { get; set; }

        public WorkflowStatistikInfosSimple()
        {
            // Zero is already the int default, so these lines only make the empty starting counts
            // explicit.
            this.Completed = 0;
            this.Runnings = 0;
            this.Error = 0;
            this.Interupted = 0;
        }
    }
}
