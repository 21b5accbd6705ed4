// Client-side data contracts of the approval service proxy (Dralalio.ApproveService) whose members
// use common_cs / UAManagement.Helpers types: workflow instance infos (server twins in 047,
// namespace Dralalio) and the workflow system variables CWFData (server twin 028, namespace Types).
// Same contract names, namespaces and member names as the server twins.
namespace Dralalio.ApproveService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Name = "CWFInstanceInfoBase", Namespace = ContractNs.Dralalio)]
    [KnownType(typeof(CWFCompletedInfo))]
    [KnownType(typeof(WorkflowInstanceInfo))]
    public partial class CWFInstanceInfoBase : IExtensibleDataObject
    {
        [DataMember] public string Workflowname { get; set; }
        [DataMember] public string WF_ID { get; set; }
        [DataMember] public string Absender { get; set; }
        [DataMember] public string AbsenderFullname { get; set; }
        [DataMember] public string WFPOOL_ID { get; set; }
        [DataMember] public string AN { get; set; }
        [DataMember] public int EmpfaengerArt { get; set; }
        [DataMember] public string EmpfaengerArtString { get; set; }
        [DataMember] public string Fullname { get; set; }
        [DataMember] public int MandNr { get; set; }
        [DataMember] public string MandDescription { get; set; }
        [DataMember] public int Kanzlei { get; set; }
        [DataMember] public int BetriebNr { get; set; }
        [DataMember] public int Modul { get; set; }
        [DataMember] public common_cs.JobStatus ExecutionState { get; set; }
        [DataMember] public string ExecutionStateString { get; set; }
        [DataMember] public UAManagement.Server.WCFServerType ServerTyp { get; set; }
        [DataMember] public string AblageStatus { get; set; }
        [DataMember] public DateTime Erstellt { get; set; }
        [DataMember] public string ErstelltString { get; set; }
        [DataMember] public int SOURCEMODUL { get; set; }
        [DataMember] public int ContainsExternUser { get; set; }
        [DataMember] public string ContainsExternUserString { get; set; }
        [DataMember] public string DocUID { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "CWFCompletedInfo", Namespace = ContractNs.Dralalio)]
    public partial class CWFCompletedInfo : CWFInstanceInfoBase
    {
        [DataMember] public string FolderID { get; set; }
        [DataMember] public Dralalio.CWFInvitedUser[] InvitedUsers { get; set; }
        [DataMember] public string InvitedUserString { get; set; }
        [DataMember] public UAManagement.Helpers.StringKeyValuePaarInfo[] DocIndex { get; set; }
        [DataMember] public DateTime? dtMinExpireDate { get; set; }
    }

    [DataContract(Name = "WorkflowInstanceInfo", Namespace = ContractNs.Dralalio)]
    public partial class WorkflowInstanceInfo : CWFCompletedInfo
    {
    }

    [DataContract(Name = "CWFData", Namespace = ContractNs.Types)]
    public partial class CWFData : IExtensibleDataObject
    {
        [DataMember] public int Fibu { get; set; }
        [DataMember] public string WebServerHostName { get; set; }
        [DataMember] public string LastApprover { get; set; }
        [DataMember] public string Absender { get; set; }
        [DataMember] public string AbsenderFullname { get; set; }
        [DataMember] public string Workflowname { get; set; }
        [DataMember] public string AbsenderEmail { get; set; }
        [DataMember] public string DocumentGuid { get; set; }
        [DataMember] public string InstanceID { get; set; }
        [DataMember] public string TemplateID { get; set; }
        [DataMember] public int Kanzlei { get; set; }
        [DataMember] public int BetriebNr { get; set; }
        [DataMember] public int MandNr { get; set; }
        [DataMember] public string UnidesConnStr { get; set; }
        [DataMember] public string FolderID { get; set; }
        [DataMember] public Dictionary<string, CWFDataField> DataFields { get; set; }
        [DataMember] public common_cs.WF_MODUL WfModul { get; set; }
        [DataMember] public DateTime Erstellt { get; set; }
        [DataMember] public common_cs.UniarchModul Modul { get; set; }
        [DataMember] public ExecutionType ExecutionTyp { get; set; }
        [DataMember] public string ExternUserID { get; set; }
        [DataMember] public string ExternUser { get; set; }
        [DataMember] public string ExternUserEMail { get; set; }
        [DataMember] public string LastComment { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
