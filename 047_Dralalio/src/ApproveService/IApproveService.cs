namespace Dralalio.ApproveService {
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ApproveService.IApproveService")]
    public interface IApproveService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUniarchServiceBase/GetVersion", ReplyAction="http://tempuri.org/IUniarchServiceBase/GetVersionResponse")]
        string GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUniarchServiceBase/GetInternalVersion", ReplyAction="http://tempuri.org/IUniarchServiceBase/GetInternalVersionResponse")]
        System.Version GetInternalVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_ArcFields_GetArt", ReplyAction="http://tempuri.org/IApproveService/WFD_ArcFields_GetArtResponse")]
        int WFD_ArcFields_GetArt(string sArcFieldName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_UploadWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_UploadWorkflowResponse")]
        WorkflowUploadResult WFD_UploadWorkflow(WorkflowFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DownloadWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_DownloadWorkflowResponse")]
        WorkflowFileInfo WFD_DownloadWorkflow(DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DownloadTemplate", ReplyAction="http://tempuri.org/IApproveService/WFD_DownloadTemplateResponse")]
        TemplateFileInfo WFD_DownloadTemplate(DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetAllWorkflows", ReplyAction="http://tempuri.org/IApproveService/WFD_GetAllWorkflowsResponse")]
        WFPoolItemInfo[] WFD_GetAllWorkflows();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetAllWorkflows470", ReplyAction="http://tempuri.org/IApproveService/WFD_GetAllWorkflows470Response")]
        WFPoolItemInfoExt[] WFD_GetAllWorkflows470();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetAllWorkflows510", ReplyAction="http://tempuri.org/IApproveService/WFD_GetAllWorkflows510Response")]
        WFPoolItemInfoExtV2[] WFD_GetAllWorkflows510();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetLastRevisionsFromName", ReplyAction="http://tempuri.org/IApproveService/GetLastRevisionsFromNameResponse")]
        WFPoolItemInfoExt GetLastRevisionsFromName(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetLastRevisionIdFromName", ReplyAction="http://tempuri.org/IApproveService/GetLastRevisionIdFromNameResponse")]
        string GetLastRevisionIdFromName(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_IsSameOrigin", ReplyAction="http://tempuri.org/IApproveService/WFD_IsSameOriginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_IsSameOrigin(string sBaseId, string sFilename);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_UploadWorkflow470", ReplyAction="http://tempuri.org/IApproveService/WFD_UploadWorkflow470Response")]
        WorkflowUploadResultExt WFD_UploadWorkflow470(WorkflowFileInfoExt request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetVersionCount", ReplyAction="http://tempuri.org/IApproveService/WFD_GetVersionCountResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.IntResult WFD_GetVersionCount(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/HasWorkflowRunningRevisions", ReplyAction="http://tempuri.org/IApproveService/HasWorkflowRunningRevisionsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult HasWorkflowRunningRevisions(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAllRevisions", ReplyAction="http://tempuri.org/IApproveService/GetAllRevisionsResponse")]
        WFPoolItemInfoExt[] GetAllRevisions(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowsExists", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowsExistsResponse")]
        bool WFD_WorkflowsExists(string sWorkflowName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_Update", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_UpdateResponse")]
        WFPoolItemInfo WFD_WorkflowPoolItem_Update(WFPoolItemInfo poolItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_Delete", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_DeleteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_WorkflowPoolItem_Delete(string sWinuser, WFPoolItemInfo poolItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_GetKontoAssignments", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_GetKontoAssignmentsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.IntResult WFD_WorkflowPoolItem_GetKontoAssignments(WFPoolItemInfo poolItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetKontoAssignments", ReplyAction="http://tempuri.org/IApproveService/GetKontoAssignmentsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.IntResult GetKontoAssignments(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsStandardWorkflow", ReplyAction="http://tempuri.org/IApproveService/IsStandardWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult IsStandardWorkflow(WFPoolItemInfo poolItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsWorkflowMarkedAsStandard", ReplyAction="http://tempuri.org/IApproveService/IsWorkflowMarkedAsStandardResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult IsWorkflowMarkedAsStandard(string sWFName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_Escalations_Get", ReplyAction="http://tempuri.org/IApproveService/WFD_Escalations_GetResponse")]
        EscalationAction[] WFD_Escalations_Get();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_Escalation_Delete", ReplyAction="http://tempuri.org/IApproveService/WFD_Escalation_DeleteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_Escalation_Delete(string sEscalationId, EscalationTypes type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_Create", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_CreateResponse")]
        FetchBackEscalationAction WFD_EscalationFetchBack_Create(string sBeschreibung, FetchBackEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_CreateEx", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_CreateExResponse")]
        FetchBackEscalationAction WFD_EscalationFetchBack_CreateEx(string sBeschreibung, bool bIncludePostBackWF, FetchBackEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_CreateEx2", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_CreateEx2Response")]
        FetchBackEscalationAction WFD_EscalationFetchBack_CreateEx2(string sBeschreibung, bool bIncludePostBackWF, FetchBackEscalationData data, bool bExecuteOnFinished);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_Update", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_UpdateResponse")]
        FetchBackEscalationAction WFD_EscalationFetchBack_Update(string sEscalationId, string sBeschreibung, FetchBackEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_UpdateEx", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_UpdateExResponse")]
        FetchBackEscalationAction WFD_EscalationFetchBack_UpdateEx(string sEscalationId, bool bIncludePostBackWF, string sBeschreibung, FetchBackEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_UpdateEx2", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationFetchBack_UpdateEx2Response")]
        FetchBackEscalationAction WFD_EscalationFetchBack_UpdateEx2(string sEscalationId, bool bIncludePostBackWF, string sBeschreibung, FetchBackEscalationData data, bool bExecuteOnFinished);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationNotify_UpdateEx2", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationNotify_UpdateEx2Response")]
        NotifyEscalationAction WFD_EscalationNotify_UpdateEx2(string sEscalationId, string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data, bool bExecuteOnFinished);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationNotify_Create", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationNotify_CreateResponse")]
        NotifyEscalationAction WFD_EscalationNotify_Create(string sBeschreibung, NotifyEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationNotify_CreateEx", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationNotify_CreateExResponse")]
        NotifyEscalationAction WFD_EscalationNotify_CreateEx(string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationNotify_CreateEx2", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationNotify_CreateEx2Response")]
        NotifyEscalationAction WFD_EscalationNotify_CreateEx2(string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data, bool bExecuteOnFinished);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationNotify_Update", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationNotify_UpdateResponse")]
        NotifyEscalationAction WFD_EscalationNotify_Update(string sEscalationId, string sBeschreibung, NotifyEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationNotify_UpdateEx", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationNotify_UpdateExResponse")]
        NotifyEscalationAction WFD_EscalationNotify_UpdateEx(string sEscalationId, string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationLevelCollection_Get", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationLevelCollection_GetResponse")]
        EscalationLevelCollection WFD_EscalationLevelCollection_Get(string sWorkflowId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationLevel_Add", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationLevel_AddResponse")]
        Escalationlevel WFD_EscalationLevel_Add(EscalationlevelData lvlData, EscalationAction[] es);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationLevel_Edit", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationLevel_EditResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_EscalationLevel_Edit(EscalationlevelData data, EscalationAction[] es);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationLevel_Delete", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationLevel_DeleteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_EscalationLevel_Delete(EscalationlevelData data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_EscalationLevel_GetNextEscalationLevel", ReplyAction="http://tempuri.org/IApproveService/WFD_EscalationLevel_GetNextEscalationLevelResponse")]
        int WFD_EscalationLevel_GetNextEscalationLevel(string sWorkflowId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetSMTPSettingsInfo", ReplyAction="http://tempuri.org/IApproveService/GetSMTPSettingsInfoResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.Server.SMTPSettingsInfo GetSMTPSettingsInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetSystemEmail", ReplyAction="http://tempuri.org/IApproveService/GetSystemEmailResponse")]
        string GetSystemEmail();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetCombinedUserString", ReplyAction="http://tempuri.org/IApproveService/GetCombinedUserStringResponse")]
        string GetCombinedUserString(string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetJobsListWithSV", ReplyAction="http://tempuri.org/IApproveService/GetJobsListWithSVResponse")]
        string GetJobsListWithSV(string UserKuerzel, common_cs.UniarchModul modul, Dralalio.Context.FIBU fibu);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetJobsListWithStellvertreter", ReplyAction="http://tempuri.org/IApproveService/GetJobsListWithStellvertreterResponse")]
        string GetJobsListWithStellvertreter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteMandantRightsForWorkflows", ReplyAction="http://tempuri.org/IApproveService/DeleteMandantRightsForWorkflowsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowRightsByGroup", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowRightsByGroupResponse")]
        UAManagement.FENSAREX.GRP_WFInfo[] GetWorkflowRightsByGroup(string sGroupName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowRightsByMandant", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowRightsByMandantResponse")]
        UAManagement.FENSAREX.Mand_WFInfo[] GetWorkflowRightsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_GetWorkflowResponse")]
        WFPoolItemInfo WFD_GetWorkflow(string sWFId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/BeginChunk", ReplyAction="http://tempuri.org/IApproveService/BeginChunkResponse")]
        Chunk BeginChunk(string sMD5);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/TransferChunk", ReplyAction="http://tempuri.org/IApproveService/TransferChunkResponse")]
        bool TransferChunk(Chunk chunk, byte[] Bytes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteChunk", ReplyAction="http://tempuri.org/IApproveService/DeleteChunkResponse")]
        bool DeleteChunk(Chunk chunk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/ImportWorkflowPackage", ReplyAction="http://tempuri.org/IApproveService/ImportWorkflowPackageResponse")]
        ImportWorkflowResult ImportWorkflowPackage(ImportWorkflowPackageInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetFreeTemplateName", ReplyAction="http://tempuri.org/IApproveService/GetFreeTemplateNameResponse")]
        string GetFreeTemplateName(string sTemplateName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CompareTemplates", ReplyAction="http://tempuri.org/IApproveService/CompareTemplatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CompareTemplates(WorkflowDataTemplate template1, WorkflowDataTemplate template2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowExportPackage", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowExportPackageResponse")]
        WorkflowPackageInfo GetWorkflowExportPackage(ExportWorkflowPackageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetTemplateExportPackage", ReplyAction="http://tempuri.org/IApproveService/GetTemplateExportPackageResponse")]
        TemplatePackageInfo GetTemplateExportPackage(ExportTemplatePackageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAlias", ReplyAction="http://tempuri.org/IApproveService/GetAliasResponse")]
        UAMember GetAlias(string sSubmitter, string sWFInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/AddFile2Workflow", ReplyAction="http://tempuri.org/IApproveService/AddFile2WorkflowResponse")]
        UploadResult AddFile2Workflow(UploadFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteFile", ReplyAction="http://tempuri.org/IApproveService/DeleteFileResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteFile(string sKuerzel, string sWorkflowId, string sPageID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAllWorkflows", ReplyAction="http://tempuri.org/IApproveService/GetAllWorkflowsResponse")]
        CWFInfo[] GetAllWorkflows();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetStdWorkflowByGroupAndName", ReplyAction="http://tempuri.org/IApproveService/GetStdWorkflowByGroupAndNameResponse")]
        CWFInfo[] GetStdWorkflowByGroupAndName(string sKuerzel, string sWF_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetStdWorkflowByMandantAndName", ReplyAction="http://tempuri.org/IApproveService/GetStdWorkflowByMandantAndNameResponse")]
        CWFInfo[] GetStdWorkflowByMandantAndName(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAllWorkflowsByUserGroups", ReplyAction="http://tempuri.org/IApproveService/GetAllWorkflowsByUserGroupsResponse")]
        CWFInfo[] GetAllWorkflowsByUserGroups(string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAllWorkflowsByMandant", ReplyAction="http://tempuri.org/IApproveService/GetAllWorkflowsByMandantResponse")]
        CWFInfo[] GetAllWorkflowsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflow", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowResponse")]
        CWFInfo GetWorkflow(string sWF_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/StartWorkflowFromId", ReplyAction="http://tempuri.org/IApproveService/StartWorkflowFromIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IApproveService/StartWorkflowFromIdFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        StartWorkflowResult StartWorkflowFromId(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sGroupRole, string sSystemNote);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/StartWorkflowFromName", ReplyAction="http://tempuri.org/IApproveService/StartWorkflowFromNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IApproveService/StartWorkflowFromNameFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        StartWorkflowResult StartWorkflowFromName(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowName, string sAnmerkung, string sGroupRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CanSubmitApprovalToInstanceGuid", ReplyAction="http://tempuri.org/IApproveService/CanSubmitApprovalToInstanceGuidResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CanSubmitApprovalToInstanceGuid(WFSubmit wfSubmit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetTrackingRecords", ReplyAction="http://tempuri.org/IApproveService/GetTrackingRecordsResponse")]
        DralalioTrackingRecord[] GetTrackingRecords(System.Guid instanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsInstanceWaitingForApproval", ReplyAction="http://tempuri.org/IApproveService/IsInstanceWaitingForApprovalResponse")]
        bool IsInstanceWaitingForApproval(System.Guid instanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SetLockedState", ReplyAction="http://tempuri.org/IApproveService/SetLockedStateResponse")]
        LockedResult SetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor, bool bState, bool bUseDeputy, bool bWriteHistoryParallelWarning);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetLockedState", ReplyAction="http://tempuri.org/IApproveService/GetLockedStateResponse")]
        LockedResult GetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/JobDelete", ReplyAction="http://tempuri.org/IApproveService/JobDeleteResponse")]
        bool JobDelete(string sJobID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/JobExists", ReplyAction="http://tempuri.org/IApproveService/JobExistsResponse")]
        bool JobExists(string sJobID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/KillRunningInstance", ReplyAction="http://tempuri.org/IApproveService/KillRunningInstanceResponse")]
        KillRunningInstanceResult KillRunningInstance(string sWF_ID, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/JobDeleteMulti", ReplyAction="http://tempuri.org/IApproveService/JobDeleteMultiResponse")]
        System.Collections.Generic.Dictionary<string, common_cs.WFJobManagment.JobStoreResult> JobDeleteMulti(string[] sJobIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/UpdateJob", ReplyAction="http://tempuri.org/IApproveService/UpdateJobResponse")]
        int UpdateJob(string sWorkflowId, System.Collections.Generic.Dictionary<string, object> dic);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SubmitApproval", ReplyAction="http://tempuri.org/IApproveService/SubmitApprovalResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SubmitApproval(WFSubmit wfSubmit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowInfoFromID", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowInfoFromIDResponse")]
        CWFInfo GetWorkflowInfoFromID(string sWF_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowInstanceIdFromDocId", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowInstanceIdFromDocIdResponse")]
        UAManagement.StringResult GetWorkflowInstanceIdFromDocId(string docUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsWorkflowMarkedAsGroupBased", ReplyAction="http://tempuri.org/IApproveService/IsWorkflowMarkedAsGroupBasedResponse")]
        UAManagement.BoolResult IsWorkflowMarkedAsGroupBased(string sWFInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsWorkflowMarkedAsGroupBasedFromDocId", ReplyAction="http://tempuri.org/IApproveService/IsWorkflowMarkedAsGroupBasedFromDocIdResponse")]
        UAManagement.BoolResult IsWorkflowMarkedAsGroupBasedFromDocId(string sDocId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SubmitApprovalExt", ReplyAction="http://tempuri.org/IApproveService/SubmitApprovalExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SubmitApprovalExt(WFSubmit wfSubmit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SubmitApprovalExt2", ReplyAction="http://tempuri.org/IApproveService/SubmitApprovalExt2Response")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SubmitApprovalExt2(WFSubmit wfSubmit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/BuildWFExt", ReplyAction="http://tempuri.org/IApproveService/BuildWFExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ArchivGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ArchivUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExportPackageInfoError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImportWorkflowPackageError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TemplateContainer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowDataTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowDataField[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowDataField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FieldData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FieldData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowContainer[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowContainer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GroupInfos[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GroupInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FulltextSearchResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImportWorkflowTemplateOption))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Chunk))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PacketInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWorkflowInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWorkflowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProcessedAction[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProcessedAction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActionResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StartWorkflowResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StartWorkflowResult.WorkflowError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFSubmit))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFDecisionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DralalioTrackingRecord[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DralalioTrackingRecord))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrackingRecordValue[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrackingRecordValue))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LockedResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LockedResult.LockStates))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KillRunningInstanceResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowSearchResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HasKreditorResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ArchivUser[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ArchivGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowDataTemplate[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFD_FieldInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFD_FieldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HasInquiryResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SortCondition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SortFields))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FullTextSearchSearchTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FulltextSearchResult[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FullTextSearchQueryParams))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FullTextSearchParam[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FullTextSearchParam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAMember))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAMember.ICON_TYPE))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFPoolItemInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowInstanceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFCompletedInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFInstanceInfoBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFInvitedUser[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFInvitedUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityExpireInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowInstanceInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFHistoryEntry))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFHistoryEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowProcessType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFPoolItemInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFPoolItemInfoExt[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFPoolItemInfoExt))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFPoolItemInfoExtV2[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFPoolItemInfoExtV2))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityExpireInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAMember[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CJobInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CJobInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CJobInfo_ANG2))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowExtraInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowExtraInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CNextExpireInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CJobInfo_ANG2[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFCompletedInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFHistoryEntry[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowProcessType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataField[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataField.FieldTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExecutionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataFieldCollection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EmailAdressingFormatAdressingTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataTemplateCollectionResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataTemplate.Result))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CWFDataFieldCollection.Result))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Helpers.enumMaskenElemente))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Helpers.ReceiverType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Helpers.ReceiverTypeSimple))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Helpers.StringKeyValuePaarInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Helpers.StringKeyValuePaarInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Type))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Version))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Reflection.MemberInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Dralalio.ApproveService.CWFDataField>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, common_cs.WFJobManagment.JobStoreResult>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(common_cs.UniarchModul))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(common_cs.WF_MODUL))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(common_cs.JobStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(common_cs.AblageTyp[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(common_cs.AblageTyp))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EscalationAction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EscalationTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotifyEscalationAction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotifyEscalationData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FetchBackEscalationAction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FetchBackEscalationData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EscalationAction[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EscalationLevelCollection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Escalationlevel[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Escalationlevel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EscalationlevelData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.CManageError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(global::UAManagement.AUTH_TYPE))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.CManageInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(global::UAManagement.BoolResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(global::UAManagement.IntResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(global::UAManagement.WaWiTriggerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.StringResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(global::UAManagement.WaWiPostBackType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.StringResult[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Server.SMTPSettingsInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Server.WCFServerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.UserInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.UserBasicInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.RechteInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.RechteInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.GlobaleRechteInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.GRP_WFInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.GRP_WFInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.Mand_WFInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.FENSAREX.Mand_WFInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.WorkflowManagment.WFPflichtfeldInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.WorkflowManagment.CustomPostBackReason[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.WorkflowManagment.CustomPostBackReason))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Dralalio.Context.FIBU))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.FaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.CommunicationException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(common_cs.WFJobManagment.JobStoreResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagment.UserStatistics.CBenStatistic))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagment.MandantStatistics.CMandStatistic[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagment.MandantStatistics.CMandStatistic))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.FeldInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.FeldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.DescriptionListItem[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.DescriptionListItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.EXT_ART_INFO[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.EXT_ART_INFO))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.TreeItem[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.TreeItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.WFFieldInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UAManagement.Archiv.WFFieldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFIndexInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WFIndexInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        UAManagement.IntResult BuildWFExt(UAMember[] MemberObjects, string sName, object sApprovedReceiver, object sUnApprovedUser, string sModul, int nType, bool bGenerateSplit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/BuildApproveWF", ReplyAction="http://tempuri.org/IApproveService/BuildApproveWFResponse")]
        int BuildApproveWF(string[] Users, string sName, string sApprovedReceiver, string sUnApprovedUser, string sModul, int nType, bool bGenerateSplit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAvailableErrorForWFInstance", ReplyAction="http://tempuri.org/IApproveService/GetAvailableErrorForWFInstanceResponse")]
        UAManagement.IntResult GetAvailableErrorForWFInstance(string sWFInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetConfigurableRedirectEMailData", ReplyAction="http://tempuri.org/IApproveService/GetConfigurableRedirectEMailDataResponse")]
        WorkflowConfigurableEMail GetConfigurableRedirectEMailData();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetConfigurableInquiryEMailData", ReplyAction="http://tempuri.org/IApproveService/GetConfigurableInquiryEMailDataResponse")]
        WorkflowConfigurableEMail GetConfigurableInquiryEMailData();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SaveConfigurableEMailData", ReplyAction="http://tempuri.org/IApproveService/SaveConfigurableEMailDataResponse")]
        UAManagement.BoolResult SaveConfigurableEMailData(string sSubject, string sMessage, bool bIsAnfrage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/ResetConfigurableEMailData", ReplyAction="http://tempuri.org/IApproveService/ResetConfigurableEMailDataResponse")]
        UAManagement.BoolResult ResetConfigurableEMailData(bool bIsAnfrage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsAlive", ReplyAction="http://tempuri.org/IApproveService/IsAliveResponse")]
        bool IsAlive();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetBackToSenderExt", ReplyAction="http://tempuri.org/IApproveService/GetBackToSenderExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetBackToSenderExt(string sWFInstanceID, bool bIsEscalation, string sEscalationDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetBackToGroupExt", ReplyAction="http://tempuri.org/IApproveService/GetBackToGroupExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetBackToGroupExt(string sWFInstanceID, string sGroupName, bool bIsEscalation, string sEscalationDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetBackToExt", ReplyAction="http://tempuri.org/IApproveService/GetBackToExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetBackToExt(string sWFInstanceID, string sKuerzel, bool bIsEscalation, string sEscalationDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetBackToGroup", ReplyAction="http://tempuri.org/IApproveService/GetBackToGroupResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetBackToGroup(string sWFInstanceID, string sGroupName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetBackTo", ReplyAction="http://tempuri.org/IApproveService/GetBackToResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetBackTo(string sWFInstanceID, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedPostBackJobInfo", ReplyAction="http://tempuri.org/IApproveService/GetInvitedPostBackJobInfoResponse")]
        CJobInfo[] GetInvitedPostBackJobInfo(string[] sID, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedPostBackJobsListWithFilter", ReplyAction="http://tempuri.org/IApproveService/GetInvitedPostBackJobsListWithFilterResponse")]
        WorkflowSearchResult GetInvitedPostBackJobsListWithFilter(string sKuerzel, int nModul, string sFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetBackToSender", ReplyAction="http://tempuri.org/IApproveService/GetBackToSenderResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetBackToSender(string sWFInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/HasKreditor", ReplyAction="http://tempuri.org/IApproveService/HasKreditorResponse")]
        HasKreditorResult HasKreditor(string sWFInstanceID, string sDocId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeletePostBack", ReplyAction="http://tempuri.org/IApproveService/DeletePostBackResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.StringResult DeletePostBack(string sWFInstanceID, string sKuerzel, string sReason, UAManagement.WaWiTriggerType triggerTyp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeletePostBackBy", ReplyAction="http://tempuri.org/IApproveService/DeletePostBackByResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeletePostBackBy(string sTriggerkey, UAManagement.WaWiPostBackType triggerTyp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeletePostBackByTriggerAndMand", ReplyAction="http://tempuri.org/IApproveService/DeletePostBackByTriggerAndMandResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeletePostBackByTriggerAndMand(int nMandNr, int nKanzlei, int nBetriebNr, string sTriggerKey, UAManagement.WaWiPostBackType _TriggerType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsPostBack", ReplyAction="http://tempuri.org/IApproveService/IsPostBackResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult IsPostBack(string sWFInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobs", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsResponse")]
        CJobInfo[] GetInvitedJobs(string sKuerzel, int nModul);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/PostBackWorkflow", ReplyAction="http://tempuri.org/IApproveService/PostBackWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.StringResult PostBackWorkflow(string sWFInstanceId, string sKuerzel, UAManagement.WaWiPostBackType postbackType, System.DateTime dt, string sReason, string sTriggerKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsList", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsListResponse")]
        string[] GetInvitedJobsList(string sKuerzel, int nModul);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsListWithFilter", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsListWithFilterResponse")]
        WorkflowSearchResult GetInvitedJobsListWithFilter(string sKuerzel, int nModul, string sFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobCount", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobCountResponse")]
        int GetInvitedJobCount(string sKuerzel, int nModul);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobRange", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobRangeResponse")]
        CJobInfo[] GetInvitedJobRange(int top, string sKuerzel, int nModul);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetArchivUser", ReplyAction="http://tempuri.org/IApproveService/GetArchivUserResponse")]
        ArchivUser[] GetArchivUser();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAvailableAliasArchivUser", ReplyAction="http://tempuri.org/IApproveService/GetAvailableAliasArchivUserResponse")]
        ArchivUser[] GetAvailableAliasArchivUser(string sWFInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetArchivGroups", ReplyAction="http://tempuri.org/IApproveService/GetArchivGroupsResponse")]
        ArchivGroup[] GetArchivGroups();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetAvailableAliasArchivGroups", ReplyAction="http://tempuri.org/IApproveService/GetAvailableAliasArchivGroupsResponse")]
        ArchivGroup[] GetAvailableAliasArchivGroups(string sWFInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateInvitedUserAlias", ReplyAction="http://tempuri.org/IApproveService/CreateInvitedUserAliasResponse")]
        int CreateInvitedUserAlias(CJobInfo jobInfo, string sKuerzel, UAMember seletedMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_AddDataTemplate", ReplyAction="http://tempuri.org/IApproveService/WFD_AddDataTemplateResponse")]
        WorkflowDataTemplate WFD_AddDataTemplate(string sTemplateName, string sTemplateDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplateExists", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplateExistsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_DataTemplateExists(string sName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_UpdateDataTemplate", ReplyAction="http://tempuri.org/IApproveService/WFD_UpdateDataTemplateResponse")]
        CWFDataTemplateCollectionResult WFD_UpdateDataTemplate(string guid, string sTemplateName, string sTemplateDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_UpdateDataTemplatePflichtFelder", ReplyAction="http://tempuri.org/IApproveService/WFD_UpdateDataTemplatePflichtFelderResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_UpdateDataTemplatePflichtFelder(string sTemplateId, UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] pflichtFelder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_TemplateBuilderUpdateDataTemplate", ReplyAction="http://tempuri.org/IApproveService/WFD_TemplateBuilderUpdateDataTemplateResponse")]
        bool WFD_TemplateBuilderUpdateDataTemplate(string sTemplateID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_TemplateBuilder_UpdateFields", ReplyAction="http://tempuri.org/IApproveService/WFD_TemplateBuilder_UpdateFieldsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_TemplateBuilder_UpdateFields(string sTemplateId, string[] fieldIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobInfo", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobInfoResponse")]
        CJobInfo[] GetInvitedJobInfo(string[] sID, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetDataTemplates", ReplyAction="http://tempuri.org/IApproveService/WFD_GetDataTemplatesResponse")]
        WorkflowDataTemplate[] WFD_GetDataTemplates();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetDataTemplate", ReplyAction="http://tempuri.org/IApproveService/WFD_GetDataTemplateResponse")]
        WorkflowDataTemplate WFD_GetDataTemplate(string sDataTemplateID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplate_Copy", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplate_CopyResponse")]
        WorkflowDataTemplate WFD_DataTemplate_Copy(string sDataTemplateSourceID, string sDataTemplateDestinationID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplate_Delete", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplate_DeleteResponse")]
        CWFDataTemplate.Result WFD_DataTemplate_Delete(string sTemplateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplate_SwapField", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplate_SwapFieldResponse")]
        bool WFD_DataTemplate_SwapField(string sTemplateId, string field1_Id, string field2_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplate_InsertField", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplate_InsertFieldResponse")]
        CWFDataTemplate.Result WFD_DataTemplate_InsertField(string sTemplateID, string sFieldId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplate_Add2Template", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplate_Add2TemplateResponse")]
        CWFDataTemplate.Result WFD_DataTemplate_Add2Template(string sTemplateID, int nFieldArt);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DataTemplate_GetDataFields", ReplyAction="http://tempuri.org/IApproveService/WFD_DataTemplate_GetDataFieldsResponse")]
        WorkflowDataField[] WFD_DataTemplate_GetDataFields(string sTemplateID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GlobalDataField_CanDelete", ReplyAction="http://tempuri.org/IApproveService/WFD_GlobalDataField_CanDeleteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_GlobalDataField_CanDelete(string sFieldId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetGlobalDataFields", ReplyAction="http://tempuri.org/IApproveService/WFD_GetGlobalDataFieldsResponse")]
        WorkflowDataField[] WFD_GetGlobalDataFields();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GlobalDataField_Delete", ReplyAction="http://tempuri.org/IApproveService/WFD_GlobalDataField_DeleteResponse")]
        CWFDataFieldCollection.Result WFD_GlobalDataField_Delete(string sKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GlobalDataField_Insert", ReplyAction="http://tempuri.org/IApproveService/WFD_GlobalDataField_InsertResponse")]
        CWFDataFieldCollection.Result WFD_GlobalDataField_Insert(string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GlobalDataField_Update", ReplyAction="http://tempuri.org/IApproveService/WFD_GlobalDataField_UpdateResponse")]
        CWFDataFieldCollection.Result WFD_GlobalDataField_Update(string sGuid, string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GlobalDataField_Exists", ReplyAction="http://tempuri.org/IApproveService/WFD_GlobalDataField_ExistsResponse")]
        bool WFD_GlobalDataField_Exists(string sName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_ArcFields_Get", ReplyAction="http://tempuri.org/IApproveService/WFD_ArcFields_GetResponse")]
        string[] WFD_ArcFields_Get(string sTypeString, string sArt);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteWorkflow", ReplyAction="http://tempuri.org/IApproveService/DeleteWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteWorkflow(string sInstanceId, string sKuerzel, int nUniarchModul);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/AbortInstance", ReplyAction="http://tempuri.org/IApproveService/AbortInstanceResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult AbortInstance(string sInstanceId, string sTerminateReason);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SubmitSystemJob", ReplyAction="http://tempuri.org/IApproveService/SubmitSystemJobResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SubmitSystemJob(WFSubmit wfSubmit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetCustomPostBackReasons", ReplyAction="http://tempuri.org/IApproveService/WFD_GetCustomPostBackReasonsResponse")]
        UAManagement.WorkflowManagment.CustomPostBackReason[] WFD_GetCustomPostBackReasons();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_RemoveStandardWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_RemoveStandardWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_WorkflowPoolItem_RemoveStandardWorkflow(string sWF_ID, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_RemoveKreditorWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_RemoveKreditorWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_WorkflowPoolItem_RemoveKreditorWorkflow(string sWF_ID, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_IsStandardWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_IsStandardWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_WorkflowPoolItem_IsStandardWorkflow(string sWF_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_IsKreditorWorkflow", ReplyAction="http://tempuri.org/IApproveService/WFD_WorkflowPoolItem_IsKreditorWorkflowResponse")]
        UAManagement.StringResult[] WFD_WorkflowPoolItem_IsKreditorWorkflow(string sWF_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_AddCustomPostBackReason", ReplyAction="http://tempuri.org/IApproveService/WFD_AddCustomPostBackReasonResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.WorkflowManagment.CustomPostBackReason WFD_AddCustomPostBackReason(string sReason);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetJobsListWithStellvertreterWithFilter", ReplyAction="http://tempuri.org/IApproveService/GetJobsListWithStellvertreterWithFilterResponse")]
        string GetJobsListWithStellvertreterWithFilter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu, string sIndexKey, string sIndexWert);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetRechnungsErfassungMainMaskFields", ReplyAction="http://tempuri.org/IApproveService/WFD_GetRechnungsErfassungMainMaskFieldsResponse")]
        WFD_FieldInfo[] WFD_GetRechnungsErfassungMainMaskFields();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetRechnungsErfassungSplitMaskFields", ReplyAction="http://tempuri.org/IApproveService/WFD_GetRechnungsErfassungSplitMaskFieldsResponse")]
        WFD_FieldInfo[] WFD_GetRechnungsErfassungSplitMaskFields();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/PostBackWorkflowExt", ReplyAction="http://tempuri.org/IApproveService/PostBackWorkflowExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.StringResult PostBackWorkflowExt(string sWFInstanceId, string sKuerzel, UAManagement.WaWiPostBackType postbackType, System.DateTime dt, string sReason, string sTriggerKey, string sPOSTBACK_CUSTOM_STRING);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_GetPostBackReasonAnnotationEnabled", ReplyAction="http://tempuri.org/IApproveService/WFD_GetPostBackReasonAnnotationEnabledResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_GetPostBackReasonAnnotationEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_SetPostBackReasonAnnotationEnabled", ReplyAction="http://tempuri.org/IApproveService/WFD_SetPostBackReasonAnnotationEnabledResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_SetPostBackReasonAnnotationEnabled(bool state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/WFD_DeleteCustomPostBackReason", ReplyAction="http://tempuri.org/IApproveService/WFD_DeleteCustomPostBackReasonResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult WFD_DeleteCustomPostBackReason(string sId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CompleteRueckfrageExt", ReplyAction="http://tempuri.org/IApproveService/CompleteRueckfrageExtResponse")]
        int CompleteRueckfrageExt(string sInstanceId, string sKuerzel, string sBackTOKuerzel, CJobInfo_ANG2 jobInfo_ANG2, bool bCanceld);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateRueckfrageExt", ReplyAction="http://tempuri.org/IApproveService/CreateRueckfrageExtResponse")]
        int CreateRueckfrageExt(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung, CJobInfo_ANG2 jobInfo_ANG2, System.DateTime dtElapsed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/HasInquiryActiv", ReplyAction="http://tempuri.org/IApproveService/HasInquiryActivResponse")]
        HasInquiryResult HasInquiryActiv(string sWFInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInquiryWithNotice", ReplyAction="http://tempuri.org/IApproveService/GetInquiryWithNoticeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetInquiryWithNotice();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SetInquiryWithNotice", ReplyAction="http://tempuri.org/IApproveService/SetInquiryWithNoticeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SetInquiryWithNotice(bool data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetRueckfrageJobsCountCheckSum", ReplyAction="http://tempuri.org/IApproveService/GetRueckfrageJobsCountCheckSumResponse")]
        string GetRueckfrageJobsCountCheckSum(string sKuerzel, int nModul, string sFilter, bool bOnlySended);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetRueckfrageJobsWithFilterFromTo", ReplyAction="http://tempuri.org/IApproveService/GetRueckfrageJobsWithFilterFromToResponse")]
        CJobInfo_ANG2[] GetRueckfrageJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlySended);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedRueckfrageJobsCountWithFilter", ReplyAction="http://tempuri.org/IApproveService/GetInvitedRueckfrageJobsCountWithFilterResponse")]
        int GetInvitedRueckfrageJobsCountWithFilter(string sKuerzel, int nModul, string sFilter, bool bOnlySended);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CompleteRueckfrage", ReplyAction="http://tempuri.org/IApproveService/CompleteRueckfrageResponse")]
        int CompleteRueckfrage(string sInstanceId, string sKuerzel, string sBackTOKuerzel, bool bCanceld);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateRueckfrage", ReplyAction="http://tempuri.org/IApproveService/CreateRueckfrageResponse")]
        int CreateRueckfrage(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowStatisticsByUser", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowStatisticsByUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagment.UserStatistics.CBenStatistic GetWorkflowStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowStatistics", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowStatisticsResponse")]
        WorkflowStatistikInfos GetWorkflowStatistics(int MandNr, int nKanzlei, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SaveHistoryEntry", ReplyAction="http://tempuri.org/IApproveService/SaveHistoryEntryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SaveHistoryEntry(string sWFInstanceId, string sKuerzel, string sAnmerkung);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetArcFieldInfos", ReplyAction="http://tempuri.org/IApproveService/GetArcFieldInfosResponse")]
        UAManagement.Archiv.FeldInfo[] GetArcFieldInfos(string sKuerzel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowStatisticsSimple", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowStatisticsSimpleResponse")]
        WorkflowStatistikInfosSimple GetWorkflowStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/AddFile2WorkflowWithConvert", ReplyAction="http://tempuri.org/IApproveService/AddFile2WorkflowWithConvertResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UploadBoolResult AddFile2WorkflowWithConvert(UploadModulFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetRejectWithNotice", ReplyAction="http://tempuri.org/IApproveService/GetRejectWithNoticeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetRejectWithNotice();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SetRejectWithNotice", ReplyAction="http://tempuri.org/IApproveService/SetRejectWithNoticeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SetRejectWithNotice(bool data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SetRedirectOnlyGroups", ReplyAction="http://tempuri.org/IApproveService/SetRedirectOnlyGroupsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SetRedirectOnlyGroups(bool data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetRedirectOnlyGroups", ReplyAction="http://tempuri.org/IApproveService/GetRedirectOnlyGroupsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetRedirectOnlyGroups();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SetSubmitWithNotice", ReplyAction="http://tempuri.org/IApproveService/SetSubmitWithNoticeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult SetSubmitWithNotice(bool data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetSubmitWithNotice", ReplyAction="http://tempuri.org/IApproveService/GetSubmitWithNoticeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult GetSubmitWithNotice();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetRunningWorkflows", ReplyAction="http://tempuri.org/IApproveService/GetRunningWorkflowsResponse")]
        CWFCompletedInfo[] GetRunningWorkflows(string sAbsender);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetCompletedWorkflowInfoFromIds", ReplyAction="http://tempuri.org/IApproveService/GetCompletedWorkflowInfoFromIdsResponse")]
        CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsCountCheckSum", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsCountCheckSumResponse")]
        string GetInvitedJobsCountCheckSum(string sKuerzel, int nModul, string sFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedPostBacksCountCheckSum", ReplyAction="http://tempuri.org/IApproveService/GetInvitedPostBacksCountCheckSumResponse")]
        string GetInvitedPostBacksCountCheckSum(string sKuerzel, int nModul, string sFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetIndexFieldDefinition", ReplyAction="http://tempuri.org/IApproveService/GetIndexFieldDefinitionResponse")]
        UAManagement.Archiv.WFFieldInfo[] GetIndexFieldDefinition(string sHeftId, string sKennung);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedPostBackJobsCountWithFilter", ReplyAction="http://tempuri.org/IApproveService/GetInvitedPostBackJobsCountWithFilterResponse")]
        int GetInvitedPostBackJobsCountWithFilter(string sKuerzel, int nModul, string sFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsCountFromFilter", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsCountFromFilterResponse")]
        int GetInvitedJobsCountFromFilter(string sKuerzel, int nModul, string sFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsCountFromFilterExt", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsCountFromFilterExtResponse")]
        int GetInvitedJobsCountFromFilterExt(string sKuerzel, int nModul, string sFilter, bool bOnlyAnfragen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsWithFilterFromTo", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsWithFilterFromToResponse")]
        CJobInfo_ANG2[] GetInvitedJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end, SortCondition sortCondition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsWithFilterFromToExt", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsWithFilterFromToExtResponse")]
        CJobInfo_ANG2[] GetInvitedJobsWithFilterFromToExt(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlyAnfragen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobsWithFilterFromToExt2", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobsWithFilterFromToExt2Response")]
        CJobInfo_ANG2[] GetInvitedJobsWithFilterFromToExt2(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlyAnfragen, SortCondition sortCondition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetRueckfrageJobsWithFilterFromToExt", ReplyAction="http://tempuri.org/IApproveService/GetRueckfrageJobsWithFilterFromToExtResponse")]
        CJobInfo_ANG2[] GetRueckfrageJobsWithFilterFromToExt(string sKuerzel, int nModul, string sFilter, int start, int end, bool bOnlySended, SortCondition sortCondition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedPostBackJobsWithFilterFromTo", ReplyAction="http://tempuri.org/IApproveService/GetInvitedPostBackJobsWithFilterFromToResponse")]
        CJobInfo_ANG2[] GetInvitedPostBackJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedPostBackJobsWithFilterFromToExt", ReplyAction="http://tempuri.org/IApproveService/GetInvitedPostBackJobsWithFilterFromToExtResponse")]
        CJobInfo_ANG2[] GetInvitedPostBackJobsWithFilterFromToExt(string sKuerzel, int nModul, string sFilter, int start, int end, SortCondition sortCondition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateInvitedUserAliasFromId", ReplyAction="http://tempuri.org/IApproveService/CreateInvitedUserAliasFromIdResponse")]
        int CreateInvitedUserAliasFromId(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateInvitedUserAliasExt", ReplyAction="http://tempuri.org/IApproveService/CreateInvitedUserAliasExtResponse")]
        int CreateInvitedUserAliasExt(CJobInfo jobInfo, string sKuerzel, UAMember selectedMember, string sAnmerkung);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetIndexFieldDataByHeftId", ReplyAction="http://tempuri.org/IApproveService/GetIndexFieldDataByHeftIdResponse")]
        Dralalio.ApproveService.WFIndexInfo[] GetIndexFieldDataByHeftId(int nMandNr, int nKanzlei, int nBetriebNr, string sDocUID, string sKennung);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CheckWorkflowRueckfrageIsCompleted", ReplyAction="http://tempuri.org/IApproveService/CheckWorkflowRueckfrageIsCompletedResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CheckWorkflowRueckfrageIsCompleted(string sWF_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWaitForActionWorkflowInfoFromIds", ReplyAction="http://tempuri.org/IApproveService/GetWaitForActionWorkflowInfoFromIdsResponse")]
        CWFCompletedInfo[] GetWaitForActionWorkflowInfoFromIds(string[] sWFInstanceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWaitForPickUpWorkflowInfoFromIds", ReplyAction="http://tempuri.org/IApproveService/GetWaitForPickUpWorkflowInfoFromIdsResponse")]
        CWFCompletedInfo[] GetWaitForPickUpWorkflowInfoFromIds(string[] sWFInstanceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetSendedWorkflowInfoFromIds", ReplyAction="http://tempuri.org/IApproveService/GetSendedWorkflowInfoFromIdsResponse")]
        CWFCompletedInfo[] GetSendedWorkflowInfoFromIds(string[] sWFInstanceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetDocAccessFromDocId", ReplyAction="http://tempuri.org/IApproveService/GetDocAccessFromDocIdResponse")]
        bool GetDocAccessFromDocId(string sKuerzel, string sDocId, bool bCheck4SendedOrAdmin, bool bCheck4SendedAnfragen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/IsWEPruefungActivated", ReplyAction="http://tempuri.org/IApproveService/IsWEPruefungActivatedResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult IsWEPruefungActivated(string sWFInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/HasWorkflows", ReplyAction="http://tempuri.org/IApproveService/HasWorkflowsResponse")]
        bool HasWorkflows(int nMandNr, int nKanzlei);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteWorkflowHistoryByMandantFromArc", ReplyAction="http://tempuri.org/IApproveService/DeleteWorkflowHistoryByMandantFromArcResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteWorkflowHistoryByMandantFromArc(int nMandNr, int nKanzlei);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteByMandant", ReplyAction="http://tempuri.org/IApproveService/DeleteByMandantResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteByMandant(int nMandNr, int nKanzlei);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteTrackingRecords", ReplyAction="http://tempuri.org/IApproveService/DeleteTrackingRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteTrackingRecords(int nMandNr, int nKanzlei);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobInfoFromDeepLinkId", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobInfoFromDeepLinkIdResponse")]
        CJobInfo GetInvitedJobInfoFromDeepLinkId(string sDeepLinkID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedCountFromDeepLinkId", ReplyAction="http://tempuri.org/IApproveService/GetInvitedCountFromDeepLinkIdResponse")]
        int GetInvitedCountFromDeepLinkId(string sDeepLinkID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetInvitedJobFromDeepLinkId", ReplyAction="http://tempuri.org/IApproveService/GetInvitedJobFromDeepLinkIdResponse")]
        CJobInfo_ANG2 GetInvitedJobFromDeepLinkId(string sDeepLinkID, int nModul);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/StartWorkflowFromIdWithExternUser", ReplyAction="http://tempuri.org/IApproveService/StartWorkflowFromIdWithExternUserResponse")]
        StartWorkflowResult StartWorkflowFromIdWithExternUser(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sExternUserID, string sExternUsername, string sExternEMail, string sGroupRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWorkflowFromInstanceId", ReplyAction="http://tempuri.org/IApproveService/GetWorkflowFromInstanceIdResponse")]
        CWFInfo GetWorkflowFromInstanceId(string sInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/Shutdown", ReplyAction="http://tempuri.org/IApproveService/ShutdownResponse")]
        void Shutdown();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetFields", ReplyAction="http://tempuri.org/IApproveService/GetFieldsResponse")]
        string[] GetFields();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetWFHistoryEntrysFromDocId", ReplyAction="http://tempuri.org/IApproveService/GetWFHistoryEntrysFromDocIdResponse")]
        CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string sDocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/GetLastWFHistoryEntryFromDocId", ReplyAction="http://tempuri.org/IApproveService/GetLastWFHistoryEntryFromDocIdResponse")]
        CWFHistoryEntry GetLastWFHistoryEntryFromDocId(string sDocID, WorkflowProcessType[] processType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SearchFulltext", ReplyAction="http://tempuri.org/IApproveService/SearchFulltextResponse")]
        string[] SearchFulltext(string sSearchString, FullTextSearchSearchTypes type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SearchFulltextExt", ReplyAction="http://tempuri.org/IApproveService/SearchFulltextExtResponse")]
        FulltextSearchResult[] SearchFulltextExt(string sSearchString, string sKuerzel, FullTextSearchSearchTypes type, System.DateTime validFrom, System.DateTime validTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/SearchFulltextExt2", ReplyAction="http://tempuri.org/IApproveService/SearchFulltextExt2Response")]
        FulltextSearchResult[] SearchFulltextExt2(FullTextSearchQueryParams fulltextSearchQueryParams, string sKuerzel, FullTextSearchSearchTypes type, System.DateTime validFrom, System.DateTime validTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/AddHistoryEntry", ReplyAction="http://tempuri.org/IApproveService/AddHistoryEntryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.StringResult AddHistoryEntry(string sWFInstanceId, string sKuerzel, string sText);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateGroupRightsForWorkflow", ReplyAction="http://tempuri.org/IApproveService/CreateGroupRightsForWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CreateGroupRightsForWorkflow(string sWorkflowName, string sGroupName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateMandantRightsForWorkflow", ReplyAction="http://tempuri.org/IApproveService/CreateMandantRightsForWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CreateMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateGroupRightsForWorkflows", ReplyAction="http://tempuri.org/IApproveService/CreateGroupRightsForWorkflowsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CreateGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/CreateMandantRightsForWorkflows", ReplyAction="http://tempuri.org/IApproveService/CreateMandantRightsForWorkflowsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult CreateMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteGroupRightsForWorkflow", ReplyAction="http://tempuri.org/IApproveService/DeleteGroupRightsForWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteGroupRightsForWorkflow(string sWorkflowName, string sGroupName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteMandantRightsForWorkflow", ReplyAction="http://tempuri.org/IApproveService/DeleteMandantRightsForWorkflowResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApproveService/DeleteGroupRightsForWorkflows", ReplyAction="http://tempuri.org/IApproveService/DeleteGroupRightsForWorkflowsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkflowStatistikInfosSimple))]
        UAManagement.BoolResult DeleteGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName);
    }
}
