// Added: the operations of the clients' approval server contract (047
// Dralalio.ApproveService.IApproveService) that the server contract lacked, so that every call of
// them ended in ActionNotSupported. Only the operations some caller in the tree calls (031, 040,
// 041, 043, 047, 049); the parameter names are those of the client contract, which the messages
// carry. The data and message contracts below are the server twins of the client's types of the
// same contract name and namespace (047 added/ApproveService/ProxyDataContracts.cs,
// src/ApproveService/Reference.FieldsAndMembers.cs).
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using Dralalio;
using UAManagement;

namespace ApproveService
{
    public partial interface IApproveService
    {
        #region workflow monitor and the clients' workflow lists

        [OperationContract]
        CWFCompletedInfo[] GetRunningWorkflows(string sAbsender);

        [OperationContract]
        CWFCompletedInfo[] GetCompletedWorkflowInfoFromIds(string[] sWFInstanceIds);

        [OperationContract]
        CWFCompletedInfo[] GetWaitForActionWorkflowInfoFromIds(string[] sWFInstanceIds);

        [OperationContract]
        CWFCompletedInfo[] GetWaitForPickUpWorkflowInfoFromIds(string[] sWFInstanceIds);

        [OperationContract]
        CWFCompletedInfo[] GetSendedWorkflowInfoFromIds(string[] sWFInstanceIds);

        [OperationContract]
        FulltextSearchResult[] SearchFulltextExt2(FullTextSearchQueryParams fulltextSearchQueryParams, string sKuerzel, FullTextSearch.SearchTypes type, DateTime validFrom, DateTime validTo);

        [OperationContract]
        WorkflowStatistikInfos GetWorkflowStatistics(int MandNr, int nKanzlei, int nBetriebNr);

        [OperationContract]
        WorkflowStatistikInfosSimple GetWorkflowStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr);

        [OperationContract]
        UAManagment.UserStatistics.CBenStatistic GetWorkflowStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel);

        [OperationContract]
        IntResult GetAvailableErrorForWFInstance(string sWFInstanceID);

        [OperationContract]
        CWFHistoryEntry[] GetWFHistoryEntrysFromDocId(string sDocID);

        [OperationContract]
        CWFHistoryEntry GetLastWFHistoryEntryFromDocId(string sDocID, WorkflowProcessType[] processType);

        [OperationContract]
        BoolResult SaveHistoryEntry(string sWFInstanceId, string sKuerzel, string sAnmerkung);

        [OperationContract]
        BoolResult CheckWorkflowRueckfrageIsCompleted(string sWF_ID);

        #endregion

        #region task lists of the web client

        [OperationContract]
        CJobInfo_ANG2[] GetInvitedJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end, SortCondition sortCondition);

        [OperationContract]
        int GetInvitedJobsCountFromFilter(string sKuerzel, int nModul, string sFilter);

        [OperationContract]
        string GetInvitedJobsCountCheckSum(string sKuerzel, int nModul, string sFilter);

        [OperationContract]
        CJobInfo_ANG2[] GetInvitedPostBackJobsWithFilterFromTo(string sKuerzel, int nModul, string sFilter, int start, int end);

        [OperationContract]
        int GetInvitedPostBackJobsCountWithFilter(string sKuerzel, int nModul, string sFilter);

        [OperationContract]
        string GetInvitedPostBacksCountCheckSum(string sKuerzel, int nModul, string sFilter);

        [OperationContract]
        int CreateInvitedUserAliasFromId(string sInstanceId, string sKuerzel, UAMember selectedMember, string sAnmerkung);

        [OperationContract]
        bool GetDocAccessFromDocId(string sKuerzel, string sDocId, bool bCheck4SendedOrAdmin, bool bCheck4SendedAnfragen);

        #endregion

        #region running instances

        [OperationContract]
        BoolResult SubmitApprovalExt2(WFSubmit wfSubmit);

        [OperationContract]
        BoolResult SubmitSystemJob(WFSubmit wfSubmit);

        [OperationContract]
        BoolResult AbortInstance(string sInstanceId, string sTerminateReason);

        [OperationContract]
        BoolResult GetBackToSenderExt(string sWFInstanceID, bool bIsEscalation, string sEscalationDescription);

        [OperationContract]
        BoolResult GetBackToGroupExt(string sWFInstanceID, string sGroupName, bool bIsEscalation, string sEscalationDescription);

        [OperationContract]
        BoolResult GetBackToExt(string sWFInstanceID, string sKuerzel, bool bIsEscalation, string sEscalationDescription);

        [OperationContract]
        UploadBoolResult AddFile2WorkflowWithConvert(UploadModulFileInfo request);

        [OperationContract]
        StringResult GetWorkflowInstanceIdFromDocId(string docUID);

        [OperationContract]
        BoolResult IsWorkflowMarkedAsGroupBased(string sWFInstanceId);

        [OperationContract]
        BoolResult IsWorkflowMarkedAsGroupBasedFromDocId(string sDocId);

        [OperationContract]
        WFIndexInfo[] GetIndexFieldDataByHeftId(int nMandNr, int nKanzlei, int nBetriebNr, string sDocUID, string sKennung);

        #endregion

        #region workflows per client (Mandant) and settings

        [OperationContract]
        BoolResult CreateMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);

        [OperationContract]
        BoolResult CreateMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);

        [OperationContract]
        BoolResult DeleteMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);

        [OperationContract]
        BoolResult DeleteMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);

        [OperationContract]
        UAManagement.FENSAREX.Mand_WFInfo[] GetWorkflowRightsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);

        [OperationContract]
        CWFInfo[] GetAllWorkflowsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr);

        [OperationContract]
        CWFInfo[] GetStdWorkflowByMandantAndName(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_Name);

        [OperationContract]
        BoolResult GetRejectWithNotice();

        [OperationContract]
        BoolResult SetRejectWithNotice(bool data);

        [OperationContract]
        BoolResult GetSubmitWithNotice();

        [OperationContract]
        BoolResult SetSubmitWithNotice(bool data);

        [OperationContract]
        BoolResult GetInquiryWithNotice();

        [OperationContract]
        BoolResult SetInquiryWithNotice(bool data);

        [OperationContract]
        BoolResult GetRedirectOnlyGroups();

        [OperationContract]
        BoolResult SetRedirectOnlyGroups(bool data);

        [OperationContract]
        WorkflowConfigurableEMail GetConfigurableRedirectEMailData();

        [OperationContract]
        WorkflowConfigurableEMail GetConfigurableInquiryEMailData();

        [OperationContract]
        BoolResult SaveConfigurableEMailData(string sSubject, string sMessage, bool bIsAnfrage);

        [OperationContract]
        BoolResult ResetConfigurableEMailData(bool bIsAnfrage);

        [OperationContract]
        WFD_FieldInfo[] WFD_GetRechnungsErfassungMainMaskFields();

        [OperationContract]
        WFD_FieldInfo[] WFD_GetRechnungsErfassungSplitMaskFields();

        [OperationContract]
        UAManagement.Archiv.FeldInfo[] GetArcFieldInfos(string sKuerzel);

        #endregion
    }

    /// <summary>Subject and text of the e-mail sent on a redirect or an inquiry; IsStandardText
    /// when no text of one's own is stored.</summary>
    public class WorkflowConfigurableEMail
    {
        public string Subject { get; set; }

        public string Message { get; set; }

        public CManageError Error { get; set; }

        public bool IsStandardText { get; set; }
    }

    /// <summary>One field of the invoice capture mask as the workflow view layout lists it
    /// (WorkflowManager.GetViewManagerFieldsFromString).</summary>
    public class WFD_FieldInfo
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public bool HideValue { get; set; }

        public bool ReadOnly { get; set; }

        public int EXT_ART { get; set; }

        public bool ShowDialog { get; set; }

        public bool ShowAdd { get; set; }

        public bool ShowEdit { get; set; }

        public bool ShowDel { get; set; }
    }

    /// <summary>Sort order of the paged task lists. The one caller hands none (null): the list
    /// keeps the order of the invitations.</summary>
    public class SortCondition
    {
    }

    /// <summary>One index value of a workflow document.</summary>
    public class WFIndexInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    /// <summary>Search of the workflow monitor: full text and index values (the web client's
    /// UAWebCommon.Models types).</summary>
    [DataContract(Name = "FullTextSearchQueryParams", Namespace = "http://schemas.datacontract.org/2004/07/UAWebCommon.Models")]
    public class FullTextSearchQueryParams
    {
        [DataMember] public bool IsFulltextSearch { get; set; }

        [DataMember] public string FullTextSearchString { get; set; }

        [DataMember] public FullTextSearchParam[] FullTextSearchParams { get; set; }
    }

    [DataContract(Name = "FullTextSearchParam", Namespace = "http://schemas.datacontract.org/2004/07/UAWebCommon.Models")]
    public class FullTextSearchParam
    {
        [DataMember] public string IndexField { get; set; }

        [DataMember] public string IndexFieldValue { get; set; }

        [DataMember] public int IndexFieldArt { get; set; }
    }

    [MessageContract]
    public class UploadBoolResult
    {
        [MessageHeader(MustUnderstand = true)] public BoolResult Res;
    }

    /// <summary>A file added to a workflow document, with the module the workflow was sent from.</summary>
    [MessageContract]
    public class UploadModulFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)] public string FileName;

        [MessageBodyMember(Order = 1)] public Stream FileByteStream;

        [MessageHeader(MustUnderstand = true)] public string WorkflowId;

        [MessageHeader(MustUnderstand = true)] public string DocId;

        [MessageHeader(MustUnderstand = true)] public string Kuerzel;

        [MessageHeader(MustUnderstand = true)] public int SourceModul;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }
}
