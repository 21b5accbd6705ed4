namespace Dralalio.ApproveService {
    using System;
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ApproveServiceClient : System.ServiceModel.ClientBase<IApproveService>, IApproveService {
        
        public ApproveServiceClient() {
        }
        
        public ApproveServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ApproveServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApproveServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApproveServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        public System.Version GetInternalVersion() {
            return base.Channel.GetInternalVersion();
        }

        public int WFD_ArcFields_GetArt(string sArcFieldName) {
            return base.Channel.WFD_ArcFields_GetArt(sArcFieldName);
        }
        
        public UAManagement.IntResult GetAvailableErrorForWFInstance(string sWFInstanceID) {
            return base.Channel.GetAvailableErrorForWFInstance(sWFInstanceID);
        }
        
        public WorkflowConfigurableEMail GetConfigurableInquiryEMailData() {
            return base.Channel.GetConfigurableInquiryEMailData();
        }
        
        public UAManagement.BoolResult SaveConfigurableEMailData(string sSubject, string sMessage, bool bIsAnfrage) {
            return base.Channel.SaveConfigurableEMailData(sSubject, sMessage, bIsAnfrage);
        }
        
        public UAManagement.BoolResult ResetConfigurableEMailData(bool bIsAnfrage) {
            return base.Channel.ResetConfigurableEMailData(bIsAnfrage);
        }
        
        public WorkflowConfigurableEMail GetConfigurableRedirectEMailData() {
            return base.Channel.GetConfigurableRedirectEMailData();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WorkflowUploadResult Dralalio.ApproveService.IApproveService.WFD_UploadWorkflow(WorkflowFileInfo request) {
            return base.Channel.WFD_UploadWorkflow(request);
        }
        
        public bool WFD_UploadWorkflow(string FileName, string TemplateId, string WorkflowId, System.IO.Stream FileByteStream) {
            WorkflowFileInfo inValue = new WorkflowFileInfo();
            inValue.FileName = FileName;
            inValue.TemplateId = TemplateId;
            inValue.WorkflowId = WorkflowId;
            inValue.FileByteStream = FileByteStream;
            WorkflowUploadResult retVal = ((Dralalio.ApproveService.IApproveService)(this)).WFD_UploadWorkflow(inValue);
            return retVal.Result;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WorkflowFileInfo Dralalio.ApproveService.IApproveService.WFD_DownloadWorkflow(DownloadRequest request) {
            return base.Channel.WFD_DownloadWorkflow(request);
        }
        
        public string WFD_DownloadWorkflow(ref string FileName, out string WorkflowId, out System.IO.Stream FileByteStream) {
            DownloadRequest inValue = new DownloadRequest();
            inValue.FileName = FileName;
            WorkflowFileInfo retVal = ((Dralalio.ApproveService.IApproveService)(this)).WFD_DownloadWorkflow(inValue);
            FileName = retVal.FileName;
            WorkflowId = retVal.WorkflowId;
            FileByteStream = retVal.FileByteStream;
            return retVal.TemplateId;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TemplateFileInfo Dralalio.ApproveService.IApproveService.WFD_DownloadTemplate(DownloadRequest request) {
            return base.Channel.WFD_DownloadTemplate(request);
        }
        
        public System.IO.Stream WFD_DownloadTemplate(ref string FileName) {
            DownloadRequest inValue = new DownloadRequest();
            inValue.FileName = FileName;
            TemplateFileInfo retVal = ((Dralalio.ApproveService.IApproveService)(this)).WFD_DownloadTemplate(inValue);
            FileName = retVal.FileName;
            return retVal.FileByteStream;
        }

        public WFPoolItemInfo[] WFD_GetAllWorkflows() {
            return base.Channel.WFD_GetAllWorkflows();
        }
        
        public WFPoolItemInfoExt[] WFD_GetAllWorkflows470() {
            return base.Channel.WFD_GetAllWorkflows470();
        }
        
        public WFPoolItemInfoExtV2[] WFD_GetAllWorkflows510() {
            return base.Channel.WFD_GetAllWorkflows510();
        }
        
        public WFPoolItemInfoExt GetLastRevisionsFromName(string sWFName) {
            return base.Channel.GetLastRevisionsFromName(sWFName);
        }
        
        public string GetLastRevisionIdFromName(string sWFName) {
            return base.Channel.GetLastRevisionIdFromName(sWFName);
        }
        
        public UAManagement.BoolResult WFD_IsSameOrigin(string sBaseId, string sFilename) {
            return base.Channel.WFD_IsSameOrigin(sBaseId, sFilename);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WorkflowUploadResultExt Dralalio.ApproveService.IApproveService.WFD_UploadWorkflow470(WorkflowFileInfoExt request) {
            return base.Channel.WFD_UploadWorkflow470(request);
        }
        
        public int WFD_UploadWorkflow470(WFPoolItemInfoExt BaseItem, WFPoolItemInfoExt PoolItem, System.IO.Stream FileByteStream) {
            WorkflowFileInfoExt inValue = new WorkflowFileInfoExt();
            inValue.BaseItem = BaseItem;
            inValue.PoolItem = PoolItem;
            inValue.FileByteStream = FileByteStream;
            WorkflowUploadResultExt retVal = ((Dralalio.ApproveService.IApproveService)(this)).WFD_UploadWorkflow470(inValue);
            return retVal.ResultValue;
        }
        
        public UAManagement.IntResult WFD_GetVersionCount(string sWFName) {
            return base.Channel.WFD_GetVersionCount(sWFName);
        }
        
        public UAManagement.BoolResult HasWorkflowRunningRevisions(string sWFName) {
            return base.Channel.HasWorkflowRunningRevisions(sWFName);
        }
        
        public WFPoolItemInfoExt[] GetAllRevisions(string sWFName) {
            return base.Channel.GetAllRevisions(sWFName);
        }
        
        public bool WFD_WorkflowsExists(string sWorkflowName) {
            return base.Channel.WFD_WorkflowsExists(sWorkflowName);
        }

        public WFPoolItemInfo WFD_WorkflowPoolItem_Update(WFPoolItemInfo poolItem) {
            return base.Channel.WFD_WorkflowPoolItem_Update(poolItem);
        }
        
        public UAManagement.BoolResult WFD_WorkflowPoolItem_Delete(string sWinuser, WFPoolItemInfo poolItem) {
            return base.Channel.WFD_WorkflowPoolItem_Delete(sWinuser, poolItem);
        }
        
        public UAManagement.IntResult WFD_WorkflowPoolItem_GetKontoAssignments(WFPoolItemInfo poolItem) {
            return base.Channel.WFD_WorkflowPoolItem_GetKontoAssignments(poolItem);
        }
        
        public UAManagement.IntResult GetKontoAssignments(string sWFName) {
            return base.Channel.GetKontoAssignments(sWFName);
        }
        
        public UAManagement.BoolResult IsStandardWorkflow(WFPoolItemInfo poolItem) {
            return base.Channel.IsStandardWorkflow(poolItem);
        }
        
        public UAManagement.BoolResult IsWorkflowMarkedAsStandard(string sWFName) {
            return base.Channel.IsWorkflowMarkedAsStandard(sWFName);
        }
        
        public EscalationAction[] WFD_Escalations_Get() {
            return base.Channel.WFD_Escalations_Get();
        }
        
        public UAManagement.BoolResult WFD_Escalation_Delete(string sEscalationId, EscalationTypes type) {
            return base.Channel.WFD_Escalation_Delete(sEscalationId, type);
        }
        
        public FetchBackEscalationAction WFD_EscalationFetchBack_Create(string sBeschreibung, FetchBackEscalationData data) {
            return base.Channel.WFD_EscalationFetchBack_Create(sBeschreibung, data);
        }
        
        public FetchBackEscalationAction WFD_EscalationFetchBack_CreateEx(string sBeschreibung, bool bIncludePostBackWF, FetchBackEscalationData data) {
            return base.Channel.WFD_EscalationFetchBack_CreateEx(sBeschreibung, bIncludePostBackWF, data);
        }
        
        public FetchBackEscalationAction WFD_EscalationFetchBack_CreateEx2(string sBeschreibung, bool bIncludePostBackWF, FetchBackEscalationData data, bool bExecuteOnFinished) {
            return base.Channel.WFD_EscalationFetchBack_CreateEx2(sBeschreibung, bIncludePostBackWF, data, bExecuteOnFinished);
        }
        
        public FetchBackEscalationAction WFD_EscalationFetchBack_Update(string sEscalationId, string sBeschreibung, FetchBackEscalationData data) {
            return base.Channel.WFD_EscalationFetchBack_Update(sEscalationId, sBeschreibung, data);
        }
        
        public FetchBackEscalationAction WFD_EscalationFetchBack_UpdateEx(string sEscalationId, bool bIncludePostBackWF, string sBeschreibung, FetchBackEscalationData data) {
            return base.Channel.WFD_EscalationFetchBack_UpdateEx(sEscalationId, bIncludePostBackWF, sBeschreibung, data);
        }
        
        public FetchBackEscalationAction WFD_EscalationFetchBack_UpdateEx2(string sEscalationId, bool bIncludePostBackWF, string sBeschreibung, FetchBackEscalationData data, bool bExecuteOnFinished) {
            return base.Channel.WFD_EscalationFetchBack_UpdateEx2(sEscalationId, bIncludePostBackWF, sBeschreibung, data, bExecuteOnFinished);
        }
        
        public NotifyEscalationAction WFD_EscalationNotify_UpdateEx2(string sEscalationId, string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data, bool bExecuteOnFinished) {
            return base.Channel.WFD_EscalationNotify_UpdateEx2(sEscalationId, sBeschreibung, bIncludePostBackWF, data, bExecuteOnFinished);
        }
        
        public NotifyEscalationAction WFD_EscalationNotify_Create(string sBeschreibung, NotifyEscalationData data) {
            return base.Channel.WFD_EscalationNotify_Create(sBeschreibung, data);
        }
        
        public NotifyEscalationAction WFD_EscalationNotify_CreateEx(string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data) {
            return base.Channel.WFD_EscalationNotify_CreateEx(sBeschreibung, bIncludePostBackWF, data);
        }
        
        public NotifyEscalationAction WFD_EscalationNotify_CreateEx2(string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data, bool bExecuteOnFinished) {
            return base.Channel.WFD_EscalationNotify_CreateEx2(sBeschreibung, bIncludePostBackWF, data, bExecuteOnFinished);
        }
        
        public NotifyEscalationAction WFD_EscalationNotify_Update(string sEscalationId, string sBeschreibung, NotifyEscalationData data) {
            return base.Channel.WFD_EscalationNotify_Update(sEscalationId, sBeschreibung, data);
        }
        
        public NotifyEscalationAction WFD_EscalationNotify_UpdateEx(string sEscalationId, string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data) {
            return base.Channel.WFD_EscalationNotify_UpdateEx(sEscalationId, sBeschreibung, bIncludePostBackWF, data);
        }
        
        public EscalationLevelCollection WFD_EscalationLevelCollection_Get(string sWorkflowId) {
            return base.Channel.WFD_EscalationLevelCollection_Get(sWorkflowId);
        }
        
        public Escalationlevel WFD_EscalationLevel_Add(EscalationlevelData lvlData, EscalationAction[] es) {
            return base.Channel.WFD_EscalationLevel_Add(lvlData, es);
        }
        
        public UAManagement.BoolResult WFD_EscalationLevel_Edit(EscalationlevelData data, EscalationAction[] es) {
            return base.Channel.WFD_EscalationLevel_Edit(data, es);
        }
        
        public UAManagement.BoolResult WFD_EscalationLevel_Delete(EscalationlevelData data) {
            return base.Channel.WFD_EscalationLevel_Delete(data);
        }
        
        public int WFD_EscalationLevel_GetNextEscalationLevel(string sWorkflowId) {
            return base.Channel.WFD_EscalationLevel_GetNextEscalationLevel(sWorkflowId);
        }
        
        public UAManagement.Server.SMTPSettingsInfo GetSMTPSettingsInfo() {
            return base.Channel.GetSMTPSettingsInfo();
        }
        
        public string GetSystemEmail() {
            return base.Channel.GetSystemEmail();
        }
        
        public string GetCombinedUserString(string sKuerzel) {
            return base.Channel.GetCombinedUserString(sKuerzel);
        }
        
        public string GetJobsListWithSV(string UserKuerzel, common_cs.UniarchModul modul, Dralalio.Context.FIBU fibu) {
            return base.Channel.GetJobsListWithSV(UserKuerzel, modul, fibu);
        }
        
        public string GetJobsListWithStellvertreter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu) {
            return base.Channel.GetJobsListWithStellvertreter(UserKuerzel, ablageTypen, fibu);
        }
        
        public UAManagement.BoolResult DeleteMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr) {
            return base.Channel.DeleteMandantRightsForWorkflows(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }
        
        public UAManagement.FENSAREX.GRP_WFInfo[] GetWorkflowRightsByGroup(string sGroupName) {
            return base.Channel.GetWorkflowRightsByGroup(sGroupName);
        }
        
        public UAManagement.FENSAREX.Mand_WFInfo[] GetWorkflowRightsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr) {
            return base.Channel.GetWorkflowRightsByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }

        public WFPoolItemInfo WFD_GetWorkflow(string sWFId) {
            return base.Channel.WFD_GetWorkflow(sWFId);
        }

        public Chunk BeginChunk(string sMD5) {
            return base.Channel.BeginChunk(sMD5);
        }
        
        public bool TransferChunk(Chunk chunk, byte[] Bytes) {
            return base.Channel.TransferChunk(chunk, Bytes);
        }
        
        public bool DeleteChunk(Chunk chunk) {
            return base.Channel.DeleteChunk(chunk);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportWorkflowResult Dralalio.ApproveService.IApproveService.ImportWorkflowPackage(ImportWorkflowPackageInfo request) {
            return base.Channel.ImportWorkflowPackage(request);
        }
        
        public System.Nullable<ImportWorkflowPackageError> ImportWorkflowPackage(PacketInfo Error, string FileName, System.Nullable<ImportWorkflowTemplateOption> ImportTemplateOption, CWorkflowInfo[] WorkflowInfo, string[] WorkflowsToImport, System.IO.Stream FileByteStream, out string ErrorMessage, out CWorkflowInfo[] Infos, out ProcessedAction[] ProcessedActions, out bool Result) {
            ImportWorkflowPackageInfo inValue = new ImportWorkflowPackageInfo();
            inValue.Error = Error;
            inValue.FileName = FileName;
            inValue.ImportTemplateOption = ImportTemplateOption;
            inValue.WorkflowInfo = WorkflowInfo;
            inValue.WorkflowsToImport = WorkflowsToImport;
            inValue.FileByteStream = FileByteStream;
            ImportWorkflowResult retVal = ((Dralalio.ApproveService.IApproveService)(this)).ImportWorkflowPackage(inValue);
            ErrorMessage = retVal.ErrorMessage;
            Infos = retVal.Infos;
            ProcessedActions = retVal.ProcessedActions;
            Result = retVal.Result;
            return retVal.ErrorFlag;
        }
        
        public string GetFreeTemplateName(string sTemplateName) {
            return base.Channel.GetFreeTemplateName(sTemplateName);
        }
        
        public UAManagement.BoolResult CompareTemplates(WorkflowDataTemplate template1, WorkflowDataTemplate template2) {
            return base.Channel.CompareTemplates(template1, template2);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WorkflowPackageInfo Dralalio.ApproveService.IApproveService.GetWorkflowExportPackage(ExportWorkflowPackageRequest request) {
            return base.Channel.GetWorkflowExportPackage(request);
        }
        
        public PacketInfo GetWorkflowExportPackage(WFPoolItemInfo PoolItem, bool bIgnoreErrors, out string FileName, out CWorkflowInfo[] WorkflowInfo, out System.IO.Stream FileByteStream) {
            ExportWorkflowPackageRequest inValue = new ExportWorkflowPackageRequest();
            inValue.PoolItem = PoolItem;
            inValue.bIgnoreErrors = bIgnoreErrors;
            WorkflowPackageInfo retVal = ((Dralalio.ApproveService.IApproveService)(this)).GetWorkflowExportPackage(inValue);
            FileName = retVal.FileName;
            WorkflowInfo = retVal.WorkflowInfo;
            FileByteStream = retVal.FileByteStream;
            return retVal.Error;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TemplatePackageInfo Dralalio.ApproveService.IApproveService.GetTemplateExportPackage(ExportTemplatePackageRequest request) {
            return base.Channel.GetTemplateExportPackage(request);
        }
        
        public PacketInfo GetTemplateExportPackage(WorkflowDataTemplate DataTemplate, bool bIgnoreErrors, out string FileName, out int WorkflowCount, out int WorkflowErrorCount, out CWorkflowInfo[] WorkflowInfo, out System.IO.Stream FileByteStream) {
            ExportTemplatePackageRequest inValue = new ExportTemplatePackageRequest();
            inValue.DataTemplate = DataTemplate;
            inValue.bIgnoreErrors = bIgnoreErrors;
            TemplatePackageInfo retVal = ((Dralalio.ApproveService.IApproveService)(this)).GetTemplateExportPackage(inValue);
            FileName = retVal.FileName;
            WorkflowCount = retVal.WorkflowCount;
            WorkflowErrorCount = retVal.WorkflowErrorCount;
            WorkflowInfo = retVal.WorkflowInfo;
            FileByteStream = retVal.FileByteStream;
            return retVal.Error;
        }
        
        public UAMember GetAlias(string sSubmitter, string sWFInstanceID) {
            return base.Channel.GetAlias(sSubmitter, sWFInstanceID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadResult Dralalio.ApproveService.IApproveService.AddFile2Workflow(UploadFileInfo request) {
            return base.Channel.AddFile2Workflow(request);
        }
        
        public string AddFile2Workflow(string DocId, string FileName, string Kuerzel, string WorkflowId, System.IO.Stream FileByteStream, out bool Result) {
            UploadFileInfo inValue = new UploadFileInfo();
            inValue.DocId = DocId;
            inValue.FileName = FileName;
            inValue.Kuerzel = Kuerzel;
            inValue.WorkflowId = WorkflowId;
            inValue.FileByteStream = FileByteStream;
            UploadResult retVal = ((Dralalio.ApproveService.IApproveService)(this)).AddFile2Workflow(inValue);
            Result = retVal.Result;
            return retVal.PageId;
        }
        
        public UAManagement.BoolResult DeleteFile(string sKuerzel, string sWorkflowId, string sPageID) {
            return base.Channel.DeleteFile(sKuerzel, sWorkflowId, sPageID);
        }
        
        public CWFInfo[] GetAllWorkflows() {
            return base.Channel.GetAllWorkflows();
        }
        
        public CWFInfo[] GetStdWorkflowByGroupAndName(string sKuerzel, string sWF_Name) {
            return base.Channel.GetStdWorkflowByGroupAndName(sKuerzel, sWF_Name);
        }
        
        public CWFInfo[] GetStdWorkflowByMandantAndName(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_Name) {
            return base.Channel.GetStdWorkflowByMandantAndName(nMandNr, nKanzlei, nFiBu, nBetriebNr, sWF_Name);
        }
        
        public CWFInfo[] GetAllWorkflowsByUserGroups(string sKuerzel) {
            return base.Channel.GetAllWorkflowsByUserGroups(sKuerzel);
        }
        
        public CWFInfo[] GetAllWorkflowsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr) {
            return base.Channel.GetAllWorkflowsByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }
        
        public CWFInfo GetWorkflow(string sWF_ID) {
            return base.Channel.GetWorkflow(sWF_ID);
        }
        
        public StartWorkflowResult StartWorkflowFromId(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sGroupRole, string sSystemNote) {
            return base.Channel.StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, sGroupRole, sSystemNote);
        }
        
        public StartWorkflowResult StartWorkflowFromName(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowName, string sAnmerkung, string sGroupRole) {
            return base.Channel.StartWorkflowFromName(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowName, sAnmerkung, sGroupRole);
        }
        
        public UAManagement.BoolResult CanSubmitApprovalToInstanceGuid(WFSubmit wfSubmit) {
            return base.Channel.CanSubmitApprovalToInstanceGuid(wfSubmit);
        }
        
        public DralalioTrackingRecord[] GetTrackingRecords(System.Guid instanceId) {
            return base.Channel.GetTrackingRecords(instanceId);
        }
        
        public bool IsInstanceWaitingForApproval(System.Guid instanceId) {
            return base.Channel.IsInstanceWaitingForApproval(instanceId);
        }

        public LockedResult SetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor, bool bState, bool bUseDeputy, bool bWriteHistoryParallelWarning) {
            return base.Channel.SetLockedState(sWFInstanceID, sKennung, sHeader, sEditor, bState, bUseDeputy, bWriteHistoryParallelWarning);
        }
        
        public LockedResult GetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor) {
            return base.Channel.GetLockedState(sWFInstanceID, sKennung, sHeader, sEditor);
        }
        
        public bool JobDelete(string sJobID) {
            return base.Channel.JobDelete(sJobID);
        }
        
        public bool JobExists(string sJobID) {
            return base.Channel.JobExists(sJobID);
        }
        
        public KillRunningInstanceResult KillRunningInstance(string sWF_ID, string sKuerzel) {
            return base.Channel.KillRunningInstance(sWF_ID, sKuerzel);
        }
        
        public System.Collections.Generic.Dictionary<string, common_cs.WFJobManagment.JobStoreResult> JobDeleteMulti(string[] sJobIDs) {
            return base.Channel.JobDeleteMulti(sJobIDs);
        }
        
        public int UpdateJob(string sWorkflowId, System.Collections.Generic.Dictionary<string, object> dic) {
            return base.Channel.UpdateJob(sWorkflowId, dic);
        }

        public UAManagement.BoolResult SubmitApproval(WFSubmit wfSubmit) {
            return base.Channel.SubmitApproval(wfSubmit);
        }
        
        public CWFInfo GetWorkflowInfoFromID(string sWF_ID) {
            return base.Channel.GetWorkflowInfoFromID(sWF_ID);
        }
        
        public UAManagement.StringResult GetWorkflowInstanceIdFromDocId(string docUID) {
            return base.Channel.GetWorkflowInstanceIdFromDocId(docUID);
        }
        
        public UAManagement.BoolResult IsWorkflowMarkedAsGroupBased(string sWFInstanceId) {
            return base.Channel.IsWorkflowMarkedAsGroupBased(sWFInstanceId);
        }
        
        public UAManagement.BoolResult IsWorkflowMarkedAsGroupBasedFromDocId(string sDocId) {
            return base.Channel.IsWorkflowMarkedAsGroupBasedFromDocId(sDocId);
        }
        
        public UAManagement.BoolResult SubmitApprovalExt(WFSubmit wfSubmit) {
            return base.Channel.SubmitApprovalExt(wfSubmit);
        }
        
        public UAManagement.BoolResult SubmitApprovalExt2(WFSubmit wfSubmit) {
            return base.Channel.SubmitApprovalExt2(wfSubmit);
        }
        
        public UAManagement.IntResult BuildWFExt(UAMember[] MemberObjects, string sName, object sApprovedReceiver, object sUnApprovedUser, string sModul, int nType, bool bGenerateSplit) {
            return base.Channel.BuildWFExt(MemberObjects, sName, sApprovedReceiver, sUnApprovedUser, sModul, nType, bGenerateSplit);
        }
        
        public int BuildApproveWF(string[] Users, string sName, string sApprovedReceiver, string sUnApprovedUser, string sModul, int nType, bool bGenerateSplit) {
            return base.Channel.BuildApproveWF(Users, sName, sApprovedReceiver, sUnApprovedUser, sModul, nType, bGenerateSplit);
        }
        
        public bool IsAlive() {
            return base.Channel.IsAlive();
        }
        
        public UAManagement.BoolResult GetBackToSenderExt(string sWFInstanceID, bool bIsEscalation, string sEscalationDescription) {
            return base.Channel.GetBackToSenderExt(sWFInstanceID, bIsEscalation, sEscalationDescription);
        }
        
        public UAManagement.BoolResult GetBackToGroupExt(string sWFInstanceID, string sGroupName, bool bIsEscalation, string sEscalationDescription) {
            return base.Channel.GetBackToGroupExt(sWFInstanceID, sGroupName, bIsEscalation, sEscalationDescription);
        }
        
        public UAManagement.BoolResult GetBackToExt(string sWFInstanceID, string sKuerzel, bool bIsEscalation, string sEscalationDescription) {
            return base.Channel.GetBackToExt(sWFInstanceID, sKuerzel, bIsEscalation, sEscalationDescription);
        }
        
        public UAManagement.BoolResult GetBackToGroup(string sWFInstanceID, string sGroupName) {
            return base.Channel.GetBackToGroup(sWFInstanceID, sGroupName);
        }
        
        public UAManagement.BoolResult GetBackTo(string sWFInstanceID, string sKuerzel) {
            return base.Channel.GetBackTo(sWFInstanceID, sKuerzel);
        }

        public CJobInfo[] GetInvitedPostBackJobInfo(string[] sID, string sKuerzel) {
            return base.Channel.GetInvitedPostBackJobInfo(sID, sKuerzel);
        }
        
        public WorkflowSearchResult GetInvitedPostBackJobsListWithFilter(string sKuerzel, int nModul, string sFilter) {
            return base.Channel.GetInvitedPostBackJobsListWithFilter(sKuerzel, nModul, sFilter);
        }
        
        public UAManagement.BoolResult GetBackToSender(string sWFInstanceID) {
            return base.Channel.GetBackToSender(sWFInstanceID);
        }
        
        public HasKreditorResult HasKreditor(string sWFInstanceID, string sDocId) {
            return base.Channel.HasKreditor(sWFInstanceID, sDocId);
        }
        
        public UAManagement.StringResult DeletePostBack(string sWFInstanceID, string sKuerzel, string sReason, UAManagement.WaWiTriggerType triggerTyp) {
            return base.Channel.DeletePostBack(sWFInstanceID, sKuerzel, sReason, triggerTyp);
        }
        
        public UAManagement.BoolResult DeletePostBackBy(string sTriggerkey, UAManagement.WaWiPostBackType triggerTyp) {
            return base.Channel.DeletePostBackBy(sTriggerkey, triggerTyp);
        }
        
        public UAManagement.BoolResult DeletePostBackByTriggerAndMand(int nMandNr, int nKanzlei, int nBetriebNr, string sTriggerKey, UAManagement.WaWiPostBackType _TriggerType) {
            return base.Channel.DeletePostBackByTriggerAndMand(nMandNr, nKanzlei, nBetriebNr, sTriggerKey, _TriggerType);
        }
        
        public UAManagement.BoolResult IsPostBack(string sWFInstanceID) {
            return base.Channel.IsPostBack(sWFInstanceID);
        }
        
        public CJobInfo[] GetInvitedJobs(string sKuerzel, int nModul) {
            return base.Channel.GetInvitedJobs(sKuerzel, nModul);
        }
        
        public UAManagement.StringResult PostBackWorkflow(string sWFInstanceId, string sKuerzel, UAManagement.WaWiPostBackType postbackType, System.DateTime dt, string sReason, string sTriggerKey) {
            return base.Channel.PostBackWorkflow(sWFInstanceId, sKuerzel, postbackType, dt, sReason, sTriggerKey);
        }
        
        public string[] GetInvitedJobsList(string sKuerzel, int nModul) {
            return base.Channel.GetInvitedJobsList(sKuerzel, nModul);
        }
        
        public WorkflowSearchResult GetInvitedJobsListWithFilter(string sKuerzel, int nModul, string sFilter) {
            return base.Channel.GetInvitedJobsListWithFilter(sKuerzel, nModul, sFilter);
        }
        
        public int GetInvitedJobCount(string sKuerzel, int nModul) {
            return base.Channel.GetInvitedJobCount(sKuerzel, nModul);
        }
        
        public CJobInfo[] GetInvitedJobRange(int top, string sKuerzel, int nModul) {
            return base.Channel.GetInvitedJobRange(top, sKuerzel, nModul);
        }
        
        public ArchivUser[] GetArchivUser() {
            return base.Channel.GetArchivUser();
        }
        
        public ArchivUser[] GetAvailableAliasArchivUser(string sWFInstanceId) {
            return base.Channel.GetAvailableAliasArchivUser(sWFInstanceId);
        }
        
        public ArchivGroup[] GetArchivGroups() {
            return base.Channel.GetArchivGroups();
        }
        
        public ArchivGroup[] GetAvailableAliasArchivGroups(string sWFInstanceId) {
            return base.Channel.GetAvailableAliasArchivGroups(sWFInstanceId);
        }
        
        public int CreateInvitedUserAlias(CJobInfo jobInfo, string sKuerzel, UAMember seletedMember) {
            return base.Channel.CreateInvitedUserAlias(jobInfo, sKuerzel, seletedMember);
        }
        
        public WorkflowDataTemplate WFD_AddDataTemplate(string sTemplateName, string sTemplateDescription) {
            return base.Channel.WFD_AddDataTemplate(sTemplateName, sTemplateDescription);
        }
        
        public UAManagement.BoolResult WFD_DataTemplateExists(string sName) {
            return base.Channel.WFD_DataTemplateExists(sName);
        }
        
        public CWFDataTemplateCollectionResult WFD_UpdateDataTemplate(string guid, string sTemplateName, string sTemplateDescription) {
            return base.Channel.WFD_UpdateDataTemplate(guid, sTemplateName, sTemplateDescription);
        }

        public UAManagement.BoolResult WFD_UpdateDataTemplatePflichtFelder(string sTemplateId, UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] pflichtFelder) {
            return base.Channel.WFD_UpdateDataTemplatePflichtFelder(sTemplateId, pflichtFelder);
        }
        
        public bool WFD_TemplateBuilderUpdateDataTemplate(string sTemplateID) {
            return base.Channel.WFD_TemplateBuilderUpdateDataTemplate(sTemplateID);
        }
        
        public UAManagement.BoolResult WFD_TemplateBuilder_UpdateFields(string sTemplateId, string[] fieldIds) {
            return base.Channel.WFD_TemplateBuilder_UpdateFields(sTemplateId, fieldIds);
        }
        
        public CJobInfo[] GetInvitedJobInfo(string[] sID, string sKuerzel) {
            return base.Channel.GetInvitedJobInfo(sID, sKuerzel);
        }
        
        public WorkflowDataTemplate[] WFD_GetDataTemplates() {
            return base.Channel.WFD_GetDataTemplates();
        }
        
        public WorkflowDataTemplate WFD_GetDataTemplate(string sDataTemplateID) {
            return base.Channel.WFD_GetDataTemplate(sDataTemplateID);
        }
        
        public WorkflowDataTemplate WFD_DataTemplate_Copy(string sDataTemplateSourceID, string sDataTemplateDestinationID) {
            return base.Channel.WFD_DataTemplate_Copy(sDataTemplateSourceID, sDataTemplateDestinationID);
        }
        
        public CWFDataTemplate.Result WFD_DataTemplate_Delete(string sTemplateId) {
            return base.Channel.WFD_DataTemplate_Delete(sTemplateId);
        }
        
        public bool WFD_DataTemplate_SwapField(string sTemplateId, string field1_Id, string field2_Id) {
            return base.Channel.WFD_DataTemplate_SwapField(sTemplateId, field1_Id, field2_Id);
        }
        
        public CWFDataTemplate.Result WFD_DataTemplate_InsertField(string sTemplateID, string sFieldId) {
            return base.Channel.WFD_DataTemplate_InsertField(sTemplateID, sFieldId);
        }
        
        public CWFDataTemplate.Result WFD_DataTemplate_Add2Template(string sTemplateID, int nFieldArt) {
            return base.Channel.WFD_DataTemplate_Add2Template(sTemplateID, nFieldArt);
        }
        
        public WorkflowDataField[] WFD_DataTemplate_GetDataFields(string sTemplateID) {
            return base.Channel.WFD_DataTemplate_GetDataFields(sTemplateID);
        }
        
        public UAManagement.BoolResult WFD_GlobalDataField_CanDelete(string sFieldId) {
            return base.Channel.WFD_GlobalDataField_CanDelete(sFieldId);
        }
        
        public WorkflowDataField[] WFD_GetGlobalDataFields() {
            return base.Channel.WFD_GetGlobalDataFields();
        }
        
        public CWFDataFieldCollection.Result WFD_GlobalDataField_Delete(string sKey) {
            return base.Channel.WFD_GlobalDataField_Delete(sKey);
        }
        
        public CWFDataFieldCollection.Result WFD_GlobalDataField_Insert(string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId) {
            return base.Channel.WFD_GlobalDataField_Insert(sName, typ, sArcField, fieldtype, sLabel, sTemplateId);
        }
        
        public CWFDataFieldCollection.Result WFD_GlobalDataField_Update(string sGuid, string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId) {
            return base.Channel.WFD_GlobalDataField_Update(sGuid, sName, typ, sArcField, fieldtype, sLabel, sTemplateId);
        }
        
        public bool WFD_GlobalDataField_Exists(string sName) {
            return base.Channel.WFD_GlobalDataField_Exists(sName);
        }
        
        public string[] WFD_ArcFields_Get(string sTypeString, string sArt) {
            return base.Channel.WFD_ArcFields_Get(sTypeString, sArt);
        }
        
        public UAManagement.BoolResult DeleteWorkflow(string sInstanceId, string sKuerzel, int nUniarchModul) {
            return base.Channel.DeleteWorkflow(sInstanceId, sKuerzel, nUniarchModul);
        }
        
        public UAManagement.BoolResult AbortInstance(string sInstanceId, string sTerminateReason) {
            return base.Channel.AbortInstance(sInstanceId, sTerminateReason);
        }
        
        public UAManagement.BoolResult SubmitSystemJob(WFSubmit wfSubmit) {
            return base.Channel.SubmitSystemJob(wfSubmit);
        }
        
        public UAManagement.WorkflowManagment.CustomPostBackReason[] WFD_GetCustomPostBackReasons() {
            return base.Channel.WFD_GetCustomPostBackReasons();
        }
        
        public UAManagement.BoolResult WFD_WorkflowPoolItem_RemoveStandardWorkflow(string sWF_ID, string sKuerzel) {
            return base.Channel.WFD_WorkflowPoolItem_RemoveStandardWorkflow(sWF_ID, sKuerzel);
        }
        
        public UAManagement.BoolResult WFD_WorkflowPoolItem_RemoveKreditorWorkflow(string sWF_ID, string sKuerzel) {
            return base.Channel.WFD_WorkflowPoolItem_RemoveKreditorWorkflow(sWF_ID, sKuerzel);
        }
        
        public UAManagement.BoolResult WFD_WorkflowPoolItem_IsStandardWorkflow(string sWF_ID) {
            return base.Channel.WFD_WorkflowPoolItem_IsStandardWorkflow(sWF_ID);
        }
        
        public UAManagement.StringResult[] WFD_WorkflowPoolItem_IsKreditorWorkflow(string sWF_ID) {
            return base.Channel.WFD_WorkflowPoolItem_IsKreditorWorkflow(sWF_ID);
        }
        
        public UAManagement.WorkflowManagment.CustomPostBackReason WFD_AddCustomPostBackReason(string sReason) {
            return base.Channel.WFD_AddCustomPostBackReason(sReason);
        }
        
        public string GetJobsListWithStellvertreterWithFilter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu, string sIndexKey, string sIndexWert) {
            return base.Channel.GetJobsListWithStellvertreterWithFilter(UserKuerzel, ablageTypen, fibu, sIndexKey, sIndexWert);
        }
        
        public WFD_FieldInfo[] WFD_GetRechnungsErfassungMainMaskFields() {
            return base.Channel.WFD_GetRechnungsErfassungMainMaskFields();
        }
        
        public WFD_FieldInfo[] WFD_GetRechnungsErfassungSplitMaskFields() {
            return base.Channel.WFD_GetRechnungsErfassungSplitMaskFields();
        }
        
        public UAManagement.StringResult PostBackWorkflowExt(string sWFInstanceId, string sKuerzel, UAManagement.WaWiPostBackType postbackType, System.DateTime dt, string sReason, string sTriggerKey, string sPOSTBACK_CUSTOM_STRING) {
            return base.Channel.PostBackWorkflowExt(sWFInstanceId, sKuerzel, postbackType, dt, sReason, sTriggerKey, sPOSTBACK_CUSTOM_STRING);
        }
        
        public UAManagement.BoolResult WFD_GetPostBackReasonAnnotationEnabled() {
            return base.Channel.WFD_GetPostBackReasonAnnotationEnabled();
        }
        
        public UAManagement.BoolResult WFD_SetPostBackReasonAnnotationEnabled(bool state) {
            return base.Channel.WFD_SetPostBackReasonAnnotationEnabled(state);
        }
        
        public UAManagement.BoolResult WFD_DeleteCustomPostBackReason(string sId) {
            return base.Channel.WFD_DeleteCustomPostBackReason(sId);
        }
        
        public int CompleteRueckfrageExt(string sInstanceId, string sKuerzel, string sBackTOKuerzel, CJobInfo_ANG2 jobInfo_ANG2, bool bCanceld) {
            return base.Channel.CompleteRueckfrageExt(sInstanceId, sKuerzel, sBackTOKuerzel, jobInfo_ANG2, bCanceld);
        }
        
        public int CreateRueckfrageExt(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung, CJobInfo_ANG2 jobInfo_ANG2, System.DateTime dtElapsed) {
            return base.Channel.CreateRueckfrageExt(sInstanceId, sKuerzel, selectedMember, sAnmerkung, jobInfo_ANG2, dtElapsed);
        }
        
        public HasInquiryResult HasInquiryActiv(string sWFInstanceID) {
            return base.Channel.HasInquiryActiv(sWFInstanceID);
        }
        
        public UAManagement.BoolResult GetInquiryWithNotice() {
            return base.Channel.GetInquiryWithNotice();
        }
        
        public UAManagement.BoolResult SetInquiryWithNotice(bool data) {
            return base.Channel.SetInquiryWithNotice(data);
        }
        
        public string GetRueckfrageJobsCountCheckSum(string sKuerzel, int nModul, string sFilter, bool bOnlySended) {
            return base.Channel.GetRueckfrageJobsCountCheckSum(sKuerzel, nModul, sFilter, bOnlySended);
        }
        
        public CJobInfo_ANG2[] GetRueckfrageJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlySended) {
            return base.Channel.GetRueckfrageJobsWithFilterFromTo(sKuerzel, nModul, sFilter, start, end, bOnlySended);
        }
        
        public int GetInvitedRueckfrageJobsCountWithFilter(string sKuerzel, int nModul, string sFilter, bool bOnlySended) {
            return base.Channel.GetInvitedRueckfrageJobsCountWithFilter(sKuerzel, nModul, sFilter, bOnlySended);
        }
        
        public int CompleteRueckfrage(string sInstanceId, string sKuerzel, string sBackTOKuerzel, bool bCanceld) {
            return base.Channel.CompleteRueckfrage(sInstanceId, sKuerzel, sBackTOKuerzel, bCanceld);
        }
        
        public int CreateRueckfrage(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung) {
            return base.Channel.CreateRueckfrage(sInstanceId, sKuerzel, selectedMember, sAnmerkung);
        }
        
        public UAManagment.UserStatistics.CBenStatistic GetWorkflowStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel) {
            return base.Channel.GetWorkflowStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel);
        }
        
        public WorkflowStatistikInfos GetWorkflowStatistics(int MandNr, int nKanzlei, int nBetriebNr) {
            return base.Channel.GetWorkflowStatistics(MandNr, nKanzlei, nBetriebNr);
        }
        
        public UAManagement.BoolResult SaveHistoryEntry(string sWFInstanceId, string sKuerzel, string sAnmerkung) {
            return base.Channel.SaveHistoryEntry(sWFInstanceId, sKuerzel, sAnmerkung);
        }
        
        public UAManagement.Archiv.FeldInfo[] GetArcFieldInfos(string sKuerzel) {
            return base.Channel.GetArcFieldInfos(sKuerzel);
        }
        
        public WorkflowStatistikInfosSimple GetWorkflowStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr) {
            return base.Channel.GetWorkflowStatisticsSimple(MandNr, nKanzlei, nBetriebNr);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadBoolResult Dralalio.ApproveService.IApproveService.AddFile2WorkflowWithConvert(UploadModulFileInfo request) {
            return base.Channel.AddFile2WorkflowWithConvert(request);
        }
        
        public UAManagement.BoolResult AddFile2WorkflowWithConvert(string DocId, string FileName, string Kuerzel, int SourceModul, string WorkflowId, System.IO.Stream FileByteStream) {
            UploadModulFileInfo inValue = new UploadModulFileInfo();
            inValue.DocId = DocId;
            inValue.FileName = FileName;
            inValue.Kuerzel = Kuerzel;
            inValue.SourceModul = SourceModul;
            inValue.WorkflowId = WorkflowId;
            inValue.FileByteStream = FileByteStream;
            UploadBoolResult retVal = ((Dralalio.ApproveService.IApproveService)(this)).AddFile2WorkflowWithConvert(inValue);
            return retVal.Res;
        }
        
        public UAManagement.BoolResult GetRejectWithNotice() {
            return base.Channel.GetRejectWithNotice();
        }
        
        public UAManagement.BoolResult SetRejectWithNotice(bool data) {
            return base.Channel.SetRejectWithNotice(data);
        }
        
        public UAManagement.BoolResult SetRedirectOnlyGroups(bool data) {
            return base.Channel.SetRedirectOnlyGroups(data);
        }
        
        public UAManagement.BoolResult GetRedirectOnlyGroups() {
            return base.Channel.GetRedirectOnlyGroups();
        }
        
        public UAManagement.BoolResult SetSubmitWithNotice(bool data) {
            return base.Channel.SetSubmitWithNotice(data);
        }
        
        public UAManagement.BoolResult GetSubmitWithNotice() {
            return base.Channel.GetSubmitWithNotice();
        }
        
        public CWFCompletedInfo[] GetRunningWorkflows(string sAbsender) {
            return base.Channel.GetRunningWorkflows(sAbsender);
        }
        
        public CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds) {
            return base.Channel.GetCompletedWorkflowInfoFromIds(sWFInstanceIds);
        }
        
        public string GetInvitedJobsCountCheckSum(string sKuerzel, int nModul, string sFilter) {
            return base.Channel.GetInvitedJobsCountCheckSum(sKuerzel, nModul, sFilter);
        }
        
        public string GetInvitedPostBacksCountCheckSum(string sKuerzel, int nModul, string sFilter) {
            return base.Channel.GetInvitedPostBacksCountCheckSum(sKuerzel, nModul, sFilter);
        }
        
        public UAManagement.Archiv.WFFieldInfo[] GetIndexFieldDefinition(string sHeftId, string sKennung) {
            return base.Channel.GetIndexFieldDefinition(sHeftId, sKennung);
        }
        
        public int GetInvitedPostBackJobsCountWithFilter(string sKuerzel, int nModul, string sFilter) {
            return base.Channel.GetInvitedPostBackJobsCountWithFilter(sKuerzel, nModul, sFilter);
        }
        
        public int GetInvitedJobsCountFromFilter(string sKuerzel, int nModul, string sFilter) {
            return base.Channel.GetInvitedJobsCountFromFilter(sKuerzel, nModul, sFilter);
        }
        
        public int GetInvitedJobsCountFromFilterExt(string sKuerzel, int nModul, string sFilter, bool bOnlyAnfragen) {
            return base.Channel.GetInvitedJobsCountFromFilterExt(sKuerzel, nModul, sFilter, bOnlyAnfragen);
        }
        
        public CJobInfo_ANG2[] GetInvitedJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end, SortCondition sortCondition) {
            return base.Channel.GetInvitedJobsWithFilterFromTo(sKuerzel, nModul, sFilter, start, end, sortCondition);
        }
        
        public CJobInfo_ANG2[] GetInvitedJobsWithFilterFromToExt(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlyAnfragen) {
            return base.Channel.GetInvitedJobsWithFilterFromToExt(sKuerzel, nModul, sFilter, start, end, bOnlyAnfragen);
        }
        
        public CJobInfo_ANG2[] GetInvitedJobsWithFilterFromToExt2(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlyAnfragen, SortCondition sortCondition) {
            return base.Channel.GetInvitedJobsWithFilterFromToExt2(sKuerzel, nModul, sFilter, start, end, bOnlyAnfragen, sortCondition);
        }
        
        public CJobInfo_ANG2[] GetRueckfrageJobsWithFilterFromToExt(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlySended, SortCondition sortCondition) {
            return base.Channel.GetRueckfrageJobsWithFilterFromToExt(sKuerzel, nModul, sFilter, start, end, bOnlySended, sortCondition);
        }
        
        public CJobInfo_ANG2[] GetInvitedPostBackJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end) {
            return base.Channel.GetInvitedPostBackJobsWithFilterFromTo(sKuerzel, nModul, sFilter, start, end);
        }
        
        public CJobInfo_ANG2[] GetInvitedPostBackJobsWithFilterFromToExt(string sKuerzel, int nModul, string sFilter, int start, int end, SortCondition sortCondition) {
            return base.Channel.GetInvitedPostBackJobsWithFilterFromToExt(sKuerzel, nModul, sFilter, start, end, sortCondition);
        }
        
        public int CreateInvitedUserAliasFromId(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung) {
            return base.Channel.CreateInvitedUserAliasFromId(sInstanceId, sKuerzel, selectedMember, sAnmerkung);
        }
        
        public int CreateInvitedUserAliasExt(CJobInfo jobInfo, string sKuerzel, UAMember selectedMember, string sAnmerkung) {
            return base.Channel.CreateInvitedUserAliasExt(jobInfo, sKuerzel, selectedMember, sAnmerkung);
        }
        
        public WFIndexInfo[] GetIndexFieldDataByHeftId(int nMandNr, int nKanzlei, int nBetriebNr, string sDocUID, string sKennung) {
            return base.Channel.GetIndexFieldDataByHeftId(nMandNr, nKanzlei, nBetriebNr, sDocUID, sKennung);
        }
        
        public UAManagement.BoolResult CheckWorkflowRueckfrageIsCompleted(string sWF_ID) {
            return base.Channel.CheckWorkflowRueckfrageIsCompleted(sWF_ID);
        }
        
        public CWFCompletedInfo[] GetWaitForActionWorkflowInfoFromIds(string[] sWFInstanceIds) {
            return base.Channel.GetWaitForActionWorkflowInfoFromIds(sWFInstanceIds);
        }
        
        public CWFCompletedInfo[] GetWaitForPickUpWorkflowInfoFromIds(string[] sWFInstanceIds) {
            return base.Channel.GetWaitForPickUpWorkflowInfoFromIds(sWFInstanceIds);
        }
        
        public CWFCompletedInfo[] GetSendedWorkflowInfoFromIds(string[] sWFInstanceIds) {
            return base.Channel.GetSendedWorkflowInfoFromIds(sWFInstanceIds);
        }
        
        public bool GetDocAccessFromDocId(string sKuerzel, string sDocId, bool bCheck4SendedOrAdmin, bool bCheck4SendedAnfragen) {
            return base.Channel.GetDocAccessFromDocId(sKuerzel, sDocId, bCheck4SendedOrAdmin, bCheck4SendedAnfragen);
        }
        
        public UAManagement.BoolResult IsWEPruefungActivated(string sWFInstanceID) {
            return base.Channel.IsWEPruefungActivated(sWFInstanceID);
        }
        
        public bool HasWorkflows(int nMandNr, int nKanzlei) {
            return base.Channel.HasWorkflows(nMandNr, nKanzlei);
        }
        
        public UAManagement.BoolResult DeleteWorkflowHistoryByMandantFromArc(int nMandNr, int nKanzlei) {
            return base.Channel.DeleteWorkflowHistoryByMandantFromArc(nMandNr, nKanzlei);
        }
        
        public UAManagement.BoolResult DeleteByMandant(int nMandNr, int nKanzlei) {
            return base.Channel.DeleteByMandant(nMandNr, nKanzlei);
        }
        
        public UAManagement.BoolResult DeleteTrackingRecords(int nMandNr, int nKanzlei) {
            return base.Channel.DeleteTrackingRecords(nMandNr, nKanzlei);
        }
        
        public CJobInfo GetInvitedJobInfoFromDeepLinkId(string sDeepLinkID) {
            return base.Channel.GetInvitedJobInfoFromDeepLinkId(sDeepLinkID);
        }
        
        public int GetInvitedCountFromDeepLinkId(string sDeepLinkID) {
            return base.Channel.GetInvitedCountFromDeepLinkId(sDeepLinkID);
        }
        
        public CJobInfo_ANG2 GetInvitedJobFromDeepLinkId(string sDeepLinkID, int nModul) {
            return base.Channel.GetInvitedJobFromDeepLinkId(sDeepLinkID, nModul);
        }
        
        public StartWorkflowResult StartWorkflowFromIdWithExternUser(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sExternUserID, string sExternUsername, string sExternEMail, string sGroupRole) {
            return base.Channel.StartWorkflowFromIdWithExternUser(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, sExternUserID, sExternUsername, sExternEMail, sGroupRole);
        }

        public CWFInfo GetWorkflowFromInstanceId(string sInstanceID) {
            return base.Channel.GetWorkflowFromInstanceId(sInstanceID);
        }
        
        public void Shutdown() {
            base.Channel.Shutdown();
        }

        public string[] GetFields() {
            return base.Channel.GetFields();
        }
        
        public CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string sDocID) {
            return base.Channel.GetWFHistoryEntrysFromDocId(sDocID);
        }
        
        public CWFHistoryEntry GetLastWFHistoryEntryFromDocId(string sDocID, WorkflowProcessType[] processType) {
            return base.Channel.GetLastWFHistoryEntryFromDocId(sDocID, processType);
        }
        
        public string[] SearchFulltext(string sSearchString, FullTextSearchSearchTypes type) {
            return base.Channel.SearchFulltext(sSearchString, type);
        }
        
        public FulltextSearchResult[] SearchFulltextExt(string sSearchString, string sKuerzel, FullTextSearchSearchTypes type, System.DateTime validFrom, System.DateTime validTo) {
            return base.Channel.SearchFulltextExt(sSearchString, sKuerzel, type, validFrom, validTo);
        }
        
        public FulltextSearchResult[] SearchFulltextExt2(FullTextSearchQueryParams fulltextSearchQueryParams, string sKuerzel, FullTextSearchSearchTypes type, System.DateTime validFrom, System.DateTime validTo) {
            return base.Channel.SearchFulltextExt2(fulltextSearchQueryParams, sKuerzel, type, validFrom, validTo);
        }
        
        public UAManagement.StringResult AddHistoryEntry(string sWFInstanceId, string sKuerzel, string sText) {
            return base.Channel.AddHistoryEntry(sWFInstanceId, sKuerzel, sText);
        }
        
        public UAManagement.BoolResult CreateGroupRightsForWorkflow(string sWorkflowName, string sGroupName) {
            return base.Channel.CreateGroupRightsForWorkflow(sWorkflowName, sGroupName);
        }
        
        public UAManagement.BoolResult CreateMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr) {
            return base.Channel.CreateMandantRightsForWorkflow(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }
        
        public UAManagement.BoolResult CreateGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName) {
            return base.Channel.CreateGroupRightsForWorkflows(sWorkflowName, sGroupName);
        }
        
        public UAManagement.BoolResult CreateMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr) {
            return base.Channel.CreateMandantRightsForWorkflows(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }
        
        public UAManagement.BoolResult DeleteGroupRightsForWorkflow(string sWorkflowName, string sGroupName) {
            return base.Channel.DeleteGroupRightsForWorkflow(sWorkflowName, sGroupName);
        }
        
        public UAManagement.BoolResult DeleteMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr) {
            return base.Channel.DeleteMandantRightsForWorkflow(sWorkflowName, nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }
        
        public UAManagement.BoolResult DeleteGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName) {
            return base.Channel.DeleteGroupRightsForWorkflows(sWorkflowName, sGroupName);
        }
    }
}
