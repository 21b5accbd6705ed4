using System;
using System.Data.SqlTypes;

namespace UAManagement.Server
{
    /// <summary>
    /// Roles are bits, so one host can carry several: WCFJobServer | UADocSrv is 9.
    /// </summary>
    [Flags]
    public enum WCFServerType : int
    {
        WCFJobServer = 1,

        ScanClientWeb = 2,

        WCFApproveServer = 4,

        UADocSrv = 8,
        // Added for callers that use these names.
        NOT_SET = 0,
        ARCHIVE = 16,
        UNI_ARCHIV_LOCAL_JOB = 32,
        WCFServerType_Management = 64,
        JobServer4CpdfAnonymize = 128,
        SETUP = 256,
        VISWorkflowServer = 512,
        LocalServer = 1024,
        ApproveWizardService = 2048,
        RMIE = 4096,
        DralaLio = 8192,
        WCF_SERVER_SERVER = 32768,
        LPL = 65536,
        WFC = 131072,
        UAService = 262144,
        UD = 524288,
        JobManagementService = 1048576,
        UNIFLOW = 2097152,
        JobServer = WCFJobServer,
        JOB = WCFJobServer,
        Job = WCFJobServer,
        Jobserver = WCFJobServer,
        JOB_SERVER = WCFJobServer,
        JobSrv = WCFJobServer,
        WCFST_JOB = WCFJobServer,
        JSServer = WCFJobServer,
        UAJobService = WCFJobServer,
        UA_JOB_SERVER = WCFJobServer,
        JOBSERVER = WCFJobServer,
        Workflow = WCFApproveServer,
        WorkflowService = WCFApproveServer,
        ApproveService = WCFApproveServer,
        WorkflowServer = WCFApproveServer,
        WorkflowApproveService = WCFApproveServer,
        EWorkflowServer = WCFApproveServer,
        WF_SERVER = WCFApproveServer,
        WORKFLOW = WCFApproveServer,
        WFService = WCFApproveServer,
        WorkFlowSrv = WCFApproveServer,
        UAWorkflow = WCFApproveServer,
        UAApproveService = WCFApproveServer,
        ApprovalServer = WCFApproveServer,
        approve = WCFApproveServer,
        APPROVESERVICE = WCFApproveServer,
        eApproveService = WCFApproveServer,
        DocSrv = UADocSrv,
        DOC_SERVER = UADocSrv,
        UADOCSERVER = UADocSrv,
        None = NOT_SET,
        Archiving = ARCHIVE
    }
}
