/*
 * Declares the WCF contract for the approval service, which extends IUniarchServiceBase. Its
 * operations cover starting and querying workflows, submitting approvals, locking, deleting jobs,
 * post-backs, data templates and fields, workflow pool revisions, escalations, and chunked
 * transfer, import and export. The ServiceKnownType list tells the data contract serializer which
 * concrete types may travel where a declared type is broader, such as object parameters,
 * Dictionary<string, object> values and arrays typed as the base EscalationAction. The enums at
 * the end supply the result and error codes these operations and their result types carry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

using Dralalio;
using Dralalio.Context;
using common_cs;
using Types;

using WELTADOR.ServiceBase;

namespace ApproveService
{
    [ServiceContract]
    [ServiceKnownType(typeof(ArchivGroup))]
    [ServiceKnownType(typeof(ArchivUser))]
    [ServiceKnownType(typeof(Dralalio.UAMember))]

    [ServiceKnownType(typeof(Types.CWFDataTemplate))]
    [ServiceKnownType(typeof(Types.CWFDataFieldCollection))]
    [ServiceKnownType(typeof(Types.CWFDataField))]

    [ServiceKnownType(typeof(Types.Escalation.EscalationAction))]
    [ServiceKnownType(typeof(Types.Escalation.NotifyEscalationAction))]
    [ServiceKnownType(typeof(Types.Escalation.NotifyEscalationData))]
    [ServiceKnownType(typeof(Types.Escalation.FetchBackEscalationAction))]
    [ServiceKnownType(typeof(Types.Escalation.FetchBackEscalationData))]
    [ServiceKnownType(typeof(UAManagement.Server.SMTPSettingsInfo))]
    [ServiceKnownType(typeof(UAManagement.FENSAREX.UserInfo))]

    [ServiceKnownType(typeof(Types.Escalation.EscalationActionCollection))]
    [ServiceKnownType(typeof(ExportPackageInfoError))]
    [ServiceKnownType(typeof(ImportWorkflowPackageError))]
    [ServiceKnownType(typeof(TemplateContainer))]
    [ServiceKnownType(typeof(FulltextSearchResult))]
    [ServiceKnownType(typeof(UAManagement.WorkflowManagment.WFPflichtfeldInfos))]
    [ServiceKnownType(typeof(UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo))]
    [ServiceKnownType(typeof(ImportWorkflowTemplateOption))]

    public partial interface IApproveService : IUniarchServiceBase
    {        
        /// <summary>
        /// Takes the instance id as a string and returns a BoolResult wrapper, not a bare bool.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult IsWEPruefungActivated(string sWFInstanceID);

        /// <summary>
        /// The same (nMandNr, nKanzlei) pair also scopes the three Delete operations that follow,
        /// so a client can test for workflows before deleting anything for that pair.
        /// </summary>
        [OperationContract]
        bool HasWorkflows(int nMandNr, int nKanzlei);

        [OperationContract]
        UAManagement.BoolResult DeleteWorkflowHistoryByMandantFromArc(int nMandNr, int nKanzlei);

        [OperationContract]
        UAManagement.BoolResult DeleteByMandant(int nMandNr, int nKanzlei);

        [OperationContract]
        UAManagement.BoolResult DeleteTrackingRecords(int nMandNr, int nKanzlei);
        
        /// <summary>
        /// Looks up one CJobInfo from a single deep-link id string, unlike GetInvitedJobInfo, which
        /// takes an id array plus sKuerzel.
        /// </summary>
        [OperationContract]
        CJobInfo GetInvitedJobInfoFromDeepLinkId(string sDeepLinkID);

        /// <summary>
        /// Its first nine parameters match StartWorkflowFromId in name and order, followed by three
        /// extern user fields. Unlike StartWorkflowFromId and StartWorkflowFromName, it declares no
        /// FaultContract.
        /// </summary>
        [OperationContract]
        StartWorkflowResult StartWorkflowFromIdWithExternUser(int nMandNr,
                                                   int nKanzlei,
                                                   int nBetriebNr,
                                                   int nSourceModul,
                                                   string sAbsender,
                                                   string sAbsenderEmail,
                                                   string sDocId,
                                                   string sWorkflowID,
                                                   string sAnmerkung,
                                                   string sExternUserID,
                                                   string sExternUsername,
                                                   string sExternEMail);

        [OperationContract]
        CWFInfo GetWorkflowFromInstanceId(string sInstanceID);

        /// <summary>
        /// This is a request-reply void operation with no IsOneWay setting, so the client still
        /// waits for the service's reply.
        /// </summary>
        [OperationContract]
        void Shutdown();

        [OperationContract]
        string[] GetFields();

        [OperationContract]
        string[] SearchFulltext(string sSearchString, FullTextSearch.SearchTypes type);

        /// <summary>
        /// Unlike SearchFulltext, it returns structured FulltextSearchResult items, a registered
        /// known type. validFrom and validTo are non-nullable DateTime values, so a caller must
        /// always pass explicit bounds.
        /// </summary>
        [OperationContract]
        FulltextSearchResult[] SearchFulltextExt(string sSearchString, string sKuerzel, FullTextSearch.SearchTypes type, DateTime validFrom, DateTime validTo);

        [OperationContract]
        UAManagement.StringResult AddHistoryEntry(string sWFInstanceId, string sKuerzel, string sText);

        /// <summary>
        /// The singular and array variants of create and delete all return one BoolResult. The
        /// array forms report a single combined outcome, not one result per workflow name.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult CreateGroupRightsForWorkflow(string sWorkflowName, string sGroupName);

        [OperationContract]
        UAManagement.BoolResult CreateGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName);

        [OperationContract]
        UAManagement.BoolResult DeleteGroupRightsForWorkflow(string sWorkflowName, string sGroupName);

        [OperationContract]
        UAManagement.BoolResult DeleteGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName);

        [OperationContract]
        UAManagement.FENSAREX.GRP_WFInfo[] GetWorkflowRightsByGroup(string sGroupName);

        [OperationContract]
        Dralalio.WFPoolItemInfo WFD_GetWorkflow(string sWFId);

        /// <summary>
        /// BeginChunk receives a string named sMD5 and returns the Chunk that TransferChunk and
        /// DeleteChunk then take. Each TransferChunk call carries its bytes inside the message, so
        /// the binding's maximum received message size limits one call.
        /// </summary>
        [OperationContract]
        Chunk BeginChunk(string sMD5);

        [OperationContract]
        bool TransferChunk(Chunk chunk, byte[] Bytes);

        [OperationContract]
        bool DeleteChunk(Chunk chunk);

        /// <summary>
        /// The package's failure codes use ImportWorkflowPackageError, and template handling uses
        /// ImportWorkflowTemplateOption. Both are registered as known types on this contract.
        /// </summary>
        [OperationContract]
        ImportWorkflowResult ImportWorkflowPackage(ImportWorkflowPackageInfo workflowPackage);

        [OperationContract]
        string GetFreeTemplateName(string sTemplateName);

        [OperationContract]
        UAManagement.BoolResult CompareTemplates(WorkflowDataTemplate template1, WorkflowDataTemplate template2);

        /// <summary>
        /// Export failures are expressed with ExportPackageInfoError, a flag-style enum declared
        /// below and registered as a known type.
        /// </summary>
        [OperationContract]
        WorkflowPackageInfo GetWorkflowExportPackage(ExportWorkflowPackageRequest packageRequest);

        [OperationContract]
        TemplatePackageInfo GetTemplateExportPackage(ExportTemplatePackageRequest packageRequest);

        [OperationContract]
        UAMember GetAlias(string sSubmitter, string sWFInstanceID);
        
        #region Verwaltung
        [OperationContract]
        UploadResult AddFile2Workflow(UploadFileInfo fileInfo);

        /// <summary>
        /// Identifies the file by three strings: the caller's sKuerzel, the workflow id and the
        /// page id.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult DeleteFile(string sKuerzel, string sWorkflowId, string sPageID);
        #endregion

        #region Genehmigung

        [OperationContract]
        CWFInfo[] GetAllWorkflows();

        /// <summary>
        /// Returns an array even though it takes a group and a name, so both no match and several
        /// matches can be represented.
        /// </summary>
        [OperationContract]
        CWFInfo[] GetStdWorkflowByGroupAndName(string sKuerzel, string sWF_Name);

        [OperationContract]
        CWFInfo[] GetAllWorkflowsByUserGroups(string sKuerzel);

        [OperationContract]
        CWFInfo GetWorkflow(string sWF_ID);

        /// <summary>
        /// Declares FaultException as a typed fault, so a client can catch
        /// FaultException&lt;FaultException&gt; for this call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultException))]
        StartWorkflowResult StartWorkflowFromId(int nMandNr,
                                                    int nKanzlei,
                                                    int nBetriebNr,
                                                    int nSourceModul,
                                                    string sAbsender,
                                                    string sAbsenderEmail,
                                                    string sDocId,
                                                    string sWorkflowID,
                                                    string sAnmerkung);

        /// <summary>
        /// Same contract as StartWorkflowFromId except that sWorkflowName replaces sWorkflowID in
        /// the same position.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultException))]
        StartWorkflowResult StartWorkflowFromName(int nMandNr,
                                                    int nKanzlei,
                                                    int nBetriebNr,
                                                    int nSourceModul,
                                                    string sAbsender,
                                                    string sAbsenderEmail,
                                                    string sDocId,
                                                    string sWorkflowName,
                                                    string sAnmerkung);

        /// <summary>
        /// Takes the same WFSubmit as SubmitApproval and SubmitApprovalExt, so one prepared object
        /// can be checked first and then submitted.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult CanSubmitApprovalToInstanceGuid(WFSubmit wfSubmit);

        /// <summary>
        /// This operation and IsInstanceWaitingForApproval type the instance id as Guid, while most
        /// other operations use a string. A caller holding a string id must parse it first.
        /// </summary>
        [OperationContract]
        DralalioTrackingRecord[] GetTrackingRecords(Guid instanceId);

        [OperationContract]
        bool IsInstanceWaitingForApproval(Guid instanceId);

        /// <summary>
        /// SetLockedState and GetLockedState share their first four parameters; only the setter
        /// adds bState. Both return LockedResult.
        /// </summary>
        [OperationContract]
        LockedResult SetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor, bool bState);

        [OperationContract]
        LockedResult GetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor);

        [OperationContract]
        bool JobDelete(string sJobID);

        [OperationContract]
        bool JobExists(string sJobID);

        [OperationContract]
        KillRunningInstanceResult KillRunningInstance(string sWF_ID, string sKuerzel);

        /// <summary>
        /// Returns a Dictionary keyed by string with one JobStoreResult per entry, in contrast to
        /// JobDelete's single bool. The serializer sends the dictionary as a list of key/value
        /// pairs.
        /// </summary>
        [OperationContract]
        Dictionary<string, common_cs.WFJobManagment.JobStoreResult> JobDeleteMulti(string[] sJobIDs);

        /// <summary>
        /// The values are typed object. Any non-primitive runtime type placed in the dictionary
        /// must be among the serializer's known types, or serialization of the message fails.
        /// </summary>
        [OperationContract]
        int UpdateJob(string sWorkflowId, Dictionary<string, object> dic);

        [OperationContract]
        UAManagement.BoolResult SubmitApproval(WFSubmit wfSubmit);

        [OperationContract]
        CWFInfo GetWorkflowInfoFromID(string sWF_ID);

        [OperationContract]
        UAManagement.BoolResult SubmitApprovalExt(WFSubmit wfSubmit);

        /// <summary>
        /// sApprovedReceiver and sUnApprovedUser are typed object, so the same known-type rule
        /// applies to them. BuildApproveWF below has the same shape using string arrays and
        /// strings, and it returns a plain int instead of IntResult.
        /// </summary>
        [OperationContract]
        UAManagement.IntResult BuildWFExt(UAMember[] MemberObjects,
                            string sName,
                            object sApprovedReceiver,
                            object sUnApprovedUser,
                            string sModul,
                            int nType,
                            bool bGenerateSplit);

        [OperationContract]
        int BuildApproveWF(string[] Users,
                            string sName,
                            string sApprovedReceiver,
                            string sUnApprovedUser,
                            string sModul,
                            int nType,
                            bool bGenerateSplit);


        #endregion

        [OperationContract]
        bool IsAlive();

        /// <summary>
        /// GetBackToGroup, GetBackTo and GetBackToSender differ only in their target: a group name,
        /// a user sKuerzel, or no target beyond the instance id.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult GetBackToGroup(string sWFInstanceID, string sGroupName);

        [OperationContract]
        UAManagement.BoolResult GetBackTo(string sWFInstanceID, string sKuerzel);

        [OperationContract]
        CJobInfo[] GetInvitedPostBackJobInfo(string[] sID, string sKuerzel);

        [OperationContract]
        WorkflowSearchResult GetInvitedPostBackJobsListWithFilter(string sKuerzel, int nModul, string sFilter);

        [OperationContract]
        UAManagement.BoolResult GetBackToSender(string sWFInstanceID);

        [OperationContract]
        HasKreditorResult HasKreditor(string sWFInstanceID, string sDocId);

        /// <summary>
        /// This operation is typed with WaWiTriggerType. The two DeletePostBackBy variants and
        /// PostBackWorkflow use WaWiPostBackType, and the two enums are not interchangeable at the
        /// contract level.
        /// </summary>
        [OperationContract]
        UAManagement.StringResult DeletePostBack(string sWFInstanceID, string sKuerzel, string sReason, UAManagement.WaWiTriggerType triggerTyp);
       
        [OperationContract]
        UAManagement.BoolResult DeletePostBackBy(string sTriggerkey, UAManagement.WaWiPostBackType triggerTyp);

        [OperationContract]
        UAManagement.BoolResult DeletePostBackByTriggerAndMand(int nMandNr, int nKanzlei, int nBetriebNr, string sTriggerKey, UAManagement.WaWiPostBackType _TriggerType);

        [OperationContract]
        UAManagement.BoolResult IsPostBack(string sWFInstanceID);

        [OperationContract]
        CJobInfo[] GetInvitedJobs(string sKuerzel, int nModul);

        /// <summary>
        /// dt is a non-nullable DateTime, so every post-back call sends a concrete date alongside
        /// the reason and trigger key.
        /// </summary>
        [OperationContract]
        UAManagement.StringResult PostBackWorkflow(string sWFInstanceId, string sKuerzel, UAManagement.WaWiPostBackType postbackType, DateTime dt, string sReason, string sTriggerKey);

        /// <summary>
        /// The invited-job operations that follow are all keyed by sKuerzel and nModul. They
        /// return, in turn, id strings, a filtered WorkflowSearchResult, a count, or CJobInfo
        /// objects limited by top.
        /// </summary>
        [OperationContract]
        string[] GetInvitedJobsList(string sKuerzel, int nModul);

        [OperationContract]
        WorkflowSearchResult GetInvitedJobsListWithFilter(string sKuerzel, int nModul, string sFilter);

        [OperationContract]
        int GetInvitedJobCount(string sKuerzel, int nModul);

        [OperationContract]
        CJobInfo[] GetInvitedJobRange(int top, string sKuerzel, int nModul);

        [OperationContract]
        ArchivUser[] GetArchivUser();

        [OperationContract]
        ArchivUser[] GetAvailableAliasArchivUser(string sWFInstanceId);

        [OperationContract]
        ArchivGroup[] GetArchivGroups();

        [OperationContract]
        ArchivGroup[] GetAvailableAliasArchivGroups(string sWFInstanceId);

        /// <summary>
        /// Takes a whole CJobInfo object, not a job id, together with the chosen UAMember, and
        /// returns a plain int.
        /// </summary>
        [OperationContract]
        int CreateInvitedUserAlias(CJobInfo jobInfo, string sKuerzel, UAMember seletedMember);

        #region Datenvorlagen
        [OperationContract]
        WorkflowDataTemplate WFD_AddDataTemplate(string sTemplateName, string sTemplateDescription);

        [OperationContract]
        UAManagement.BoolResult WFD_DataTemplateExists(string sName);

        /// <summary>
        /// The template is addressed by a string parameter named guid. The result type is
        /// CWFDataTemplateCollection.Result, not the CWFDataTemplate.Result used by the delete and
        /// insert-field operations.
        /// </summary>
        [OperationContract]
        CWFDataTemplateCollection.Result WFD_UpdateDataTemplate(string guid, string sTemplateName, string sTemplateDescription);

        /// <summary>
        /// The array elements are the nested WFPflichtFeldInfo type, which is registered separately
        /// from its container as a known type.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult WFD_UpdateDataTemplatePflichtFelder(string sTemplateId, UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] pflichtFelder);

        [OperationContract]
        bool WFD_TemplateBuilderUpdateDataTemplate(string sTemplateID);

        [OperationContract]
        UAManagement.BoolResult WFD_TemplateBuilder_UpdateFields(string sTemplateId, string[] fieldIds);

        [OperationContract]
        CJobInfo[] GetInvitedJobInfo(string[] sID, string sKuerzel);

        [OperationContract]
        WorkflowDataTemplate[] WFD_GetDataTemplates();
        
        [OperationContract]
        WorkflowDataTemplate WFD_GetDataTemplate(string sDataTemplateID);

        /// <summary>
        /// Takes both a source template id and a destination template id and returns a
        /// WorkflowDataTemplate.
        /// </summary>
        [OperationContract]
        WorkflowDataTemplate WFD_DataTemplate_Copy(string sDataTemplateSourceID, string sDataTemplateDestinationID);

        [OperationContract]
        CWFDataTemplate.Result WFD_DataTemplate_Delete(string sTemplateId);

        [OperationContract]
        bool WFD_DataTemplate_SwapField(string sTemplateId, string field1_Id, string field2_Id);

        [OperationContract]
        CWFDataTemplate.Result WFD_DataTemplate_InsertField(string sTemplateID,
                                                                                string sFieldId
                                                                                 );

        [OperationContract]
        WorkflowDataField[] WFD_DataTemplate_GetDataFields(string sTemplateID);

        /// <summary>
        /// Returns a BoolResult that a client can check before calling WFD_GlobalDataField_Delete,
        /// which takes the field key as sKey.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult WFD_GlobalDataField_CanDelete(string sFieldId);

        [OperationContract]
        WorkflowDataField[] WFD_GetGlobalDataFields();

        [OperationContract]
        CWFDataFieldCollection.Result WFD_GlobalDataField_Delete(string sKey);

        [OperationContract]
        CWFDataFieldCollection.Result WFD_GlobalDataField_Insert(string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId);

        /// <summary>
        /// Same parameters as WFD_GlobalDataField_Insert, with the field's sGuid added at the
        /// front.
        /// </summary>
        [OperationContract]
        CWFDataFieldCollection.Result WFD_GlobalDataField_Update(string sGuid, string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId);

        [OperationContract]
        bool WFD_GlobalDataField_Exists(string sName);

        [OperationContract]
        string[] WFD_ArcFields_Get(string sTypeString,
                                        string sArt);

        [OperationContract]
        int WFD_ArcFields_GetArt(string sArcFieldName);

        /// <summary>
        /// Each upload and download pair has a 470-suffixed counterpart using the Ext types
        /// (WorkflowFileInfoExt, WorkflowUploadResultExt, WFPoolItemInfoExt). A client must use the
        /// matching request and result types for each form.
        /// </summary>
        [OperationContract]
        WorkflowUploadResult WFD_UploadWorkflow(WorkflowFileInfo workflowfileInfo);

        [OperationContract]
        WorkflowFileInfo WFD_DownloadWorkflow(DownloadRequest workflowDownRequest);

        [OperationContract]
        TemplateFileInfo WFD_DownloadTemplate(DownloadRequest DownRequest);

        [OperationContract]
        WFPoolItemInfo[] WFD_GetAllWorkflows();

        [OperationContract]
        WFPoolItemInfoExt[] WFD_GetAllWorkflows470();

        [OperationContract]
        WFPoolItemInfoExt GetLastRevisionsFromName(string sWFName);

        /// <summary>
        /// Returns only the id string, while GetLastRevisionsFromName returns a full
        /// WFPoolItemInfoExt for the same name.
        /// </summary>
        [OperationContract]
        string GetLastRevisionIdFromName(string sWFName);

        [OperationContract]
        UAManagement.BoolResult WFD_IsSameOrigin(string sBaseId, string sFilename);

        [OperationContract]
        WorkflowUploadResultExt WFD_UploadWorkflow470(WorkflowFileInfoExt workflowfileInfo);

        /// <summary>
        /// This operation and the two after it address a workflow by name across its revisions.
        /// GetAllRevisions returns an array of WFPoolItemInfoExt.
        /// </summary>
        [OperationContract]
        UAManagement.IntResult WFD_GetVersionCount(string sWFName);

        [OperationContract]
        UAManagement.BoolResult HasWorkflowRunningRevisions(string sWFName);

        [OperationContract]
        WFPoolItemInfoExt[] GetAllRevisions(string sWFName);

        [OperationContract]
        bool WFD_WorkflowsExists(string sWorkflowName);

        [OperationContract]
        WFPoolItemInfo WFD_WorkflowPoolItem_Update(WFPoolItemInfo poolItem);

        /// <summary>
        /// Unlike Update, Delete also takes an sWinuser string along with the pool item.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult WFD_WorkflowPoolItem_Delete(string sWinuser, WFPoolItemInfo poolItem);

        /// <summary>
        /// Returns the same kind of count as GetKontoAssignments, but for a pool item object
        /// instead of a workflow name.
        /// </summary>
        [OperationContract]
        UAManagement.IntResult WFD_WorkflowPoolItem_GetKontoAssignments(WFPoolItemInfo poolItem);

        [OperationContract]
        UAManagement.IntResult GetKontoAssignments(string sWFName);

        [OperationContract]
        UAManagement.BoolResult IsStandardWorkflow(WFPoolItemInfo poolItem);

        [OperationContract]
        UAManagement.BoolResult IsWorkflowMarkedAsStandard(string sWFName);
        #endregion

        #region Eskalationen
        /// <summary>
        /// Returns base EscalationAction elements. Because NotifyEscalationAction and
        /// FetchBackEscalationAction are registered known types, array elements can arrive as those
        /// derived types.
        /// </summary>
        [OperationContract]
        Types.Escalation.EscalationAction[] WFD_Escalations_Get();

        [OperationContract]
        UAManagement.BoolResult WFD_Escalation_Delete(string sEscalationId, Types.Escalation.EscalationTypes type);

        [OperationContract]
        Types.Escalation.FetchBackEscalationAction WFD_EscalationFetchBack_Create(string sBeschreibung, Types.Escalation.FetchBackEscalationData data);

        /// <summary>
        /// The Ex variants add bIncludePostBackWF, but not always in the same position.
        /// FetchBack_UpdateEx places it before sBeschreibung, while Notify_UpdateEx places it
        /// after, so positional callers must follow each signature.
        /// </summary>
        [OperationContract]
        Types.Escalation.FetchBackEscalationAction WFD_EscalationFetchBack_CreateEx(string sBeschreibung, bool bIncludePostBackWF, Types.Escalation.FetchBackEscalationData data);

        
        [OperationContract]
        Types.Escalation.FetchBackEscalationAction WFD_EscalationFetchBack_Update(string sEscalationId, string sBeschreibung, Types.Escalation.FetchBackEscalationData data);

        [OperationContract]
        Types.Escalation.FetchBackEscalationAction WFD_EscalationFetchBack_UpdateEx(string sEscalationId, bool bIncludePostBackWF, string sBeschreibung, Types.Escalation.FetchBackEscalationData data);


        [OperationContract]
        Types.Escalation.NotifyEscalationAction WFD_EscalationNotify_Create(string sBeschreibung, Types.Escalation.NotifyEscalationData data);

        [OperationContract]
        Types.Escalation.NotifyEscalationAction WFD_EscalationNotify_CreateEx(string sBeschreibung, bool bIncludePostBackWF, Types.Escalation.NotifyEscalationData data);

        [OperationContract]
        Types.Escalation.NotifyEscalationAction WFD_EscalationNotify_Update(string sEscalationId, string sBeschreibung, Types.Escalation.NotifyEscalationData data);

        [OperationContract]
        Types.Escalation.NotifyEscalationAction WFD_EscalationNotify_UpdateEx(string sEscalationId, string sBeschreibung, bool bIncludePostBackWF, Types.Escalation.NotifyEscalationData data);


        [OperationContract]
        Types.Escalation.EscalationLevelCollection WFD_EscalationLevelCollection_Get(string sWorkflowId);

        /// <summary>
        /// Takes an EscalationAction array, so both derived action types can be mixed in one level
        /// through the known-type registrations.
        /// </summary>
        [OperationContract]
        Types.Escalation.Escalationlevel WFD_EscalationLevel_Add(Types.Escalation.EscalationlevelData lvlData, Types.Escalation.EscalationAction[] es);

        [OperationContract]
        UAManagement.BoolResult WFD_EscalationLevel_Edit(Types.Escalation.EscalationlevelData data, Types.Escalation.EscalationAction[] es);

        [OperationContract]
        UAManagement.BoolResult WFD_EscalationLevel_Delete(Types.Escalation.EscalationlevelData data);

        /// <summary>
        /// Addressed by workflow id and returns a plain int, with no result wrapper.
        /// </summary>
        [OperationContract]
        int WFD_EscalationLevel_GetNextEscalationLevel(string sWorkflowId);
        #endregion

        /// <summary>
        /// SMTPSettingsInfo is a registered known type, so it can be returned here.
        /// </summary>
        [OperationContract]
        UAManagement.Server.SMTPSettingsInfo GetSMTPSettingsInfo();

        [OperationContract]
        string GetSystemEmail();

        [OperationContract]
        string GetCombinedUserString(string sKuerzel);

        /// <summary>
        /// GetJobsListWithSV takes one UniarchModul, while GetJobsListWithStellvertreter takes an
        /// AblageTyp array. Both take a user and a FIBU value and return a single string.
        /// </summary>
        [OperationContract]
        string GetJobsListWithSV(string UserKuerzel, UniarchModul modul, FIBU fibu);

        [OperationContract]
        string GetJobsListWithStellvertreter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu);
    }

    #region Enums
    /// <summary>
    /// Every value is a distinct power of two, so a bitwise combination maps back uniquely. For
    /// example, Fehlgeschlagen | Fehlend = 4 | 8 = 12. No [Flags] attribute is declared.
    /// </summary>
    [DataContract]
    public enum ActionResult
    {
        [EnumMember] OK = 1,
        [EnumMember] Existiert = 2,
        [EnumMember] Fehlgeschlagen = 4,
        [EnumMember] Fehlend = 8,
        [EnumMember] Information = 16,
        [EnumMember] Archivfeld_Unterschied = 32,
    }

    [DataContract]
    public enum EntryType
    {
        [EnumMember] Info = 1,
        [EnumMember] Error = 2,
        [EnumMember] Success = 4,
    }

    /// <summary>
    /// NONE is 1, not 0, so default(ExportPackageInfoError), which is 0, matches no declared
    /// member. The other values are distinct bits, for example TEMPLATE_DATA | NO_FIELDS = 768.
    /// </summary>
    [DataContract]
    public enum ExportPackageInfoError
    {
        [EnumMember] NONE = 1,
        [EnumMember] COPY_TEMPLATE = 2,
        [EnumMember] COPY_WORKFLOW = 4,
        [EnumMember] CREATE_TMDIR = 8,
        [EnumMember] NO_GROUPS = 16,
        [EnumMember] NOT_SUPPORTED = 32,
        [EnumMember] CREATE_EXPORT_XML = 64,
        [EnumMember] PACKAGE_CREATION = 128,
        [EnumMember] TEMPLATE_DATA = 256,
        [EnumMember] NO_FIELDS = 512,
        [EnumMember] PACKAGE_TOO_BIG = 1024,
        [EnumMember] TEMPLATE_EMPTY = 2048
    }

    /// <summary>
    /// The values run sequentially from 0 to 15, so each value stands for exactly one code. Bitwise
    /// combination would collide: FIELD_MISMATCH | FIELD_ADD = 3, which is CREATE_TEMPLATE.
    /// </summary>
    [DataContract]
    public enum ImportWorkflowPackageError
    {
        [EnumMember] NONE = 0,
        [EnumMember] FIELD_MISMATCH = 1,
        [EnumMember] FIELD_ADD = 2,
        [EnumMember] CREATE_TEMPLATE = 3,
        [EnumMember] CREATE_DATA_OBJECT = 4,
        [EnumMember] CREATE_DATAFIELD = 5,
        [EnumMember] CREATE_ARC_FIELD = 6,
        [EnumMember] CREATE_GROUP = 7,
        [EnumMember] DB_INSERT_WF = 8,
        [EnumMember] DB_TEMPLATE_DATAFIELDS = 9,
        [EnumMember] UPDATE_TEMPLATE = 10,
        [EnumMember] COPY_WORKFLOW = 11,
        [EnumMember] FILE_TOO_BIG = 12,
        [EnumMember] WRITING_STREAM = 13,
        [EnumMember] UNZIP_PACKAGE = 14,
        [EnumMember] DB_TEMPLATE_PFLICHTFELDER = 15
    }

    /// <summary>
    /// NONE is 1, so a zero-initialized value is not a declared option. BUILD_NEW (2) and APPEND
    /// (4) occupy separate bits.
    /// </summary>
    [DataContract]
    public enum ImportWorkflowTemplateOption
    {
        [EnumMember] NONE = 1,
        [EnumMember] BUILD_NEW = 2,
        [EnumMember] APPEND = 4
    }

    /// <summary>
    /// Carries no DataContract or EnumMember attributes, unlike the enums above. OK is 2 and
    /// UNKNOWN is 1, so 0 is not a member, and the other codes are distinct bits up to 64.
    /// </summary>
    public enum KillRunningInstanceResult
    {
        UNKNOWN = 1,
        OK = 2,
        OPEN_DB_ERROR = 4,
        NO_WORKFLOW_ID = 8,
        GET_JOBINFO_ERROR = 16,
        WORKFLOWSERVER_NOT_ACCESSABLE = 32,
        ERROR_TERMINATE_INSTANCE = 64
    }

    /// <summary>
    /// Genehmigung is 0, so an unset WFDecisionType field defaults to it.
    /// </summary>
    public enum WFDecisionType
    {
        Genehmigung = 0,
        Kenntnisnahme = 1
    }
    #endregion
}
