/*
 * Serializable history entry for a workflow instance, marked with DataContract so each DataMember
 * property travels over WCF. It is a struct, so assigning or enumerating it works on copies.
 * Archivieren copies only entries whose WF_INSTANCE_ID matches the instance, and stores EntryType
 * and WF_ProcessType as their integer values.
 */
using System;
using System.Runtime.Serialization;
using Dralalio.ApproveService;

namespace Dralalio
{
    [DataContract]
    public struct CWFHistoryEntry
    {
        [DataMember]
        public string GUID { get; set; }

        [DataMember]
        public string DOC_ID { get; set; }

        [DataMember]
        public string KUERZEL { get; set; }

        [DataMember]
        public string Fullname { get; set; }

        [DataMember]
        public WFHistoryEntryType EntryType { get; set; }

        [DataMember]
        public WorkflowProcessType WF_ProcessType { get; set; }

        [DataMember]
        public String UserInfo { get; set; }

        [DataMember]
        public DateTime TIME_STAMP { get; set; }

        [DataMember]
        public string TEXT { get; set; }

        [DataMember]
        public string WF_INSTANCE_ID { get; set; }
    }
}
