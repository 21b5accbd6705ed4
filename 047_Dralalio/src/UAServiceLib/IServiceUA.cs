namespace Dralalio.UAServiceLib
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UAServiceLib.IServiceUA")]
    public interface IServiceUA
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetTempPathLength", ReplyAction="http://tempuri.org/IServiceUA/GetTempPathLengthResponse")]
        int GetTempPathLength();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetServerDateTime", ReplyAction="http://tempuri.org/IServiceUA/GetServerDateTimeResponse")]
        System.DateTime GetServerDateTime();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetBalancing", ReplyAction="http://tempuri.org/IServiceUA/GetBalancingResponse")]
        LoadBalancing GetBalancing();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetServerId", ReplyAction="http://tempuri.org/IServiceUA/GetServerIdResponse")]
        string GetServerId();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AbortJobInstanceExt", ReplyAction="http://tempuri.org/IServiceUA/AbortJobInstanceExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult AbortJobInstanceExt(string sJobInstance, string sKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AbortJobInstance", ReplyAction="http://tempuri.org/IServiceUA/AbortJobInstanceResponse")]
        bool AbortJobInstance(string sJobInstance, string sKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/IsJobInstanceCanceld", ReplyAction="http://tempuri.org/IServiceUA/IsJobInstanceCanceldResponse")]
        bool IsJobInstanceCanceld(string sJobInstance);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetJobStatus", ReplyAction="http://tempuri.org/IServiceUA/SetJobStatusResponse")]
        bool SetJobStatus(string sJobId, common_cs.JobStatus status);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobStatisticsByUser", ReplyAction="http://tempuri.org/IServiceUA/GetJobStatisticsByUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagment.UserStatistics.CBenStatistic GetJobStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/EditConfig", ReplyAction="http://tempuri.org/IServiceUA/EditConfigResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult EditConfig(int nParallelOCR);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetConfigParallel", ReplyAction="http://tempuri.org/IServiceUA/GetConfigParallelResponse")]
        OCRConfigSettings GetConfigParallel();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetErrorAndAddInfo", ReplyAction="http://tempuri.org/IServiceUA/SetErrorAndAddInfoResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetErrorAndAddInfo(string sInstanzId, string sFolderId, string sMessage);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/BuildFolderContainer", ReplyAction="http://tempuri.org/IServiceUA/BuildFolderContainerResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult BuildFolderContainer(JobData jobby, string sFolderName, string sInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobInstanceInfoByFolderId", ReplyAction="http://tempuri.org/IServiceUA/GetJobInstanceInfoByFolderIdResponse")]
        JobInstanceInfos GetJobInstanceInfoByFolderId(string sFolderId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/HasJobs", ReplyAction="http://tempuri.org/IServiceUA/HasJobsResponse")]
        bool HasJobs(int nMandNr, int nKanzlei);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DeleteJobsByMandant", ReplyAction="http://tempuri.org/IServiceUA/DeleteJobsByMandantResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult DeleteJobsByMandant(int nMandNr, int nKanzlei);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetFibuInfo", ReplyAction="http://tempuri.org/IServiceUA/GetFibuInfoResponse")]
        FibuInfo GetFibuInfo();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetServerClientCredentials", ReplyAction="http://tempuri.org/IServiceUA/SetServerClientCredentialsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetServerClientCredentials(string sPasswd, bool bValidateCert);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetTrueFalse", ReplyAction="http://tempuri.org/IServiceUA/SetTrueFalseResponse")]
        bool SetTrueFalse(string sInstanceID, bool bValue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/ResumeJobs", ReplyAction="http://tempuri.org/IServiceUA/ResumeJobsResponse")]
        bool ResumeJobs();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DoJob", ReplyAction="http://tempuri.org/IServiceUA/DoJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/DoJobXMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/DoJobDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string DoJob(JobData jobby);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DoJobSS500", ReplyAction="http://tempuri.org/IServiceUA/DoJobSS500Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/DoJobSS500XMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/DoJobSS500DatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string DoJobSS500(JobData jobby);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DoJobJCharger", ReplyAction="http://tempuri.org/IServiceUA/DoJobJChargerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/DoJobJChargerXMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/DoJobJChargerDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string DoJobJCharger(JobData jobby);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUC", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUCResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUC(string sHeftID, string sZielARO, System.Collections.Generic.Dictionary<string, string> indexData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUD", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUD(string sHeftID, int nMandNr, System.Collections.Generic.Dictionary<string, string> indexData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, UDIndexData index);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt_VALLERA", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt_VALLERAResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUDExt_VALLERA(string sHeftID, int nMandNr, UDIndexData_VALLERA index);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt4_VALLERA", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt4_VALLERAResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUDExt4_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA_Ext index);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt2", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt2Response")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUDExt2(string sHeftID, int nMandNr, int nKanzlei, System.Collections.Generic.Dictionary<string, string> indexData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/ResetUnseenFlagsForUser", ReplyAction="http://tempuri.org/IServiceUA/ResetUnseenFlagsForUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult ResetUnseenFlagsForUser(string sUserKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/CreateDownloadableContentDatabaseEntry", ReplyAction="http://tempuri.org/IServiceUA/CreateDownloadableContentDatabaseEntryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult CreateDownloadableContentDatabaseEntry(UAManagement.DownloadableContent.DownloadableContentInfo downloadableContentInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/CreateDownloadableContentFolder", ReplyAction="http://tempuri.org/IServiceUA/CreateDownloadableContentFolderResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.StringResult CreateDownloadableContentFolder();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetAmountDownloadableContentEntriesForUser", ReplyAction="http://tempuri.org/IServiceUA/GetAmountDownloadableContentEntriesForUserResponse")]
        int GetAmountDownloadableContentEntriesForUser(string sUserKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetAmountUnseenDownloadableContentEntriesForUser", ReplyAction="http://tempuri.org/IServiceUA/GetAmountUnseenDownloadableContentEntriesForUserResponse")]
        int GetAmountUnseenDownloadableContentEntriesForUser(string sUserKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetDownloadableContentEntriesForUser", ReplyAction="http://tempuri.org/IServiceUA/GetDownloadableContentEntriesForUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.DownloadableContent.DownloadableContentInfos GetDownloadableContentEntriesForUser(string sUserKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/FindDownloadableContentByJobID", ReplyAction="http://tempuri.org/IServiceUA/FindDownloadableContentByJobIDResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.DownloadableContent.DownloadableContentInfo FindDownloadableContentByJobID(string sWorkingJobID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetDownloadableContent", ReplyAction="http://tempuri.org/IServiceUA/GetDownloadableContentResponse")]
        System.IO.Stream GetDownloadableContent(DownloadableContentFileRequestInfo requestInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DeleteDownloadableContentEntry", ReplyAction="http://tempuri.org/IServiceUA/DeleteDownloadableContentEntryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult DeleteDownloadableContentEntry(UAManagement.DownloadableContent.DownloadableContentInfo downloadableContentInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt3", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt3Response")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUDExt3(string sHeftID, int nMandNr, int nKanzlei, UDIndexData index);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt3_VALLERA", ReplyAction="http://tempuri.org/IServiceUA/SetDocMetaDataUDExt3_VALLERAResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocMetaDataUDExt3_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA index);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/Delete", ReplyAction="http://tempuri.org/IServiceUA/DeleteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult Delete(string sFolderID, common_cs.UniarchModul modul);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DeleteJob", ReplyAction="http://tempuri.org/IServiceUA/DeleteJobResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult DeleteJob(string sJobID, string sKuerzel, common_cs.UniarchModul modul);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UADataInPool", ReplyAction="http://tempuri.org/IServiceUA/UADataInPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UADataInPoolFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string UADataInPool(byte[] DataBytes, string strFileName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UAGuidDataInPool", ReplyAction="http://tempuri.org/IServiceUA/UAGuidDataInPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UAGuidDataInPoolFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/UAGuidDataInPoolDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string UAGuidDataInPool(byte[] DataBytes, string strFullFileName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UAGuidDataInPoolFromDokArt", ReplyAction="http://tempuri.org/IServiceUA/UAGuidDataInPoolFromDokArtResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UAGuidDataInPoolFromDokArtFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/UAGuidDataInPoolFromDokArtDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string UAGuidDataInPoolFromDokArt(byte[] DataBytes, string strFullFileName, UAManagement.DOK_ART dokArt);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UAGuidDataAusPool", ReplyAction="http://tempuri.org/IServiceUA/UAGuidDataAusPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UAGuidDataAusPoolFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/UAGuidDataAusPoolDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        byte[] UAGuidDataAusPool(string strFileID, string strExtension, string strDSN);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UAGuidDeleteDataAusPool", ReplyAction="http://tempuri.org/IServiceUA/UAGuidDeleteDataAusPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UAGuidDeleteDataAusPoolFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/UAGuidDeleteDataAusPoolDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        int UAGuidDeleteDataAusPool(string strFileID, string strExtension, string strDSN);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UAConnectTest", ReplyAction="http://tempuri.org/IServiceUA/UAConnectTestResponse")]
        bool UAConnectTest();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetMandantenByJobSrvLic", ReplyAction="http://tempuri.org/IServiceUA/GetMandantenByJobSrvLicResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.Fibu.MandatBasisInfos GetMandantenByJobSrvLic(Dralalio.Context.FIBU fibu);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobSrvLicMandLimit", ReplyAction="http://tempuri.org/IServiceUA/GetJobSrvLicMandLimitResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.IntResult GetJobSrvLicMandLimit();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/CanMandantSendJobs", ReplyAction="http://tempuri.org/IServiceUA/CanMandantSendJobsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult CanMandantSendJobs(int nMandNr, int nKanzlei);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/CanShutDown", ReplyAction="http://tempuri.org/IServiceUA/CanShutDownResponse")]
        bool CanShutDown();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/PrepareShutDown", ReplyAction="http://tempuri.org/IServiceUA/PrepareShutDownResponse")]
        bool PrepareShutDown();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/IsShuttingDown", ReplyAction="http://tempuri.org/IServiceUA/IsShuttingDownResponse")]
        bool IsShuttingDown();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UADataAusPool", ReplyAction="http://tempuri.org/IServiceUA/UADataAusPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UADataAusPoolFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        byte[] UADataAusPool(string strFileID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/UATxtDataAusPool", ReplyAction="http://tempuri.org/IServiceUA/UATxtDataAusPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/UATxtDataAusPoolFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        byte[] UATxtDataAusPool(string strFileID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SendOcrData", ReplyAction="http://tempuri.org/IServiceUA/SendOcrDataResponse")]
        bool SendOcrData(string Dateiname, string strID, byte[] Data);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DoOcr", ReplyAction="http://tempuri.org/IServiceUA/DoOcrResponse")]
        string DoOcr(string[] Input, string[] Output);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetWorkFlows", ReplyAction="http://tempuri.org/IServiceUA/GetWorkFlowsResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="UAWorkflowList")]
        string GetWorkFlows(string strArt);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetWorkflowsByModul", ReplyAction="http://tempuri.org/IServiceUA/GetWorkflowsByModulResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="UAWorkflowList")]
        string GetWorkflowsByModul(common_cs.WF_MODUL modul, string strArt);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetWorkflowsByModulExt", ReplyAction="http://tempuri.org/IServiceUA/GetWorkflowsByModulExtResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="UAWorkflowList")]
        string GetWorkflowsByModulExt(common_cs.WF_MODUL modul, string strArt, bool IgnoreGuiVisibility);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetWFItemManagerByModul", ReplyAction="http://tempuri.org/IServiceUA/GetWFItemManagerByModulResponse")]
        common_cs.WFItemManager.CWFItemManager GetWFItemManagerByModul(common_cs.WF_MODUL modul);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetWFItemManagerByModulExt", ReplyAction="http://tempuri.org/IServiceUA/GetWFItemManagerByModulExtResponse")]
        common_cs.WFItemManager.CWFItemManager GetWFItemManagerByModulExt(common_cs.WF_MODUL modul, bool IgnoreGuiVisibility);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetOcrData", ReplyAction="http://tempuri.org/IServiceUA/GetOcrDataResponse")]
        JobData GetOcrData(JobData OcrJob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobsList", ReplyAction="http://tempuri.org/IServiceUA/GetJobsListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/GetJobsListXMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string GetJobsList(string UserKuerzel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobsList2", ReplyAction="http://tempuri.org/IServiceUA/GetJobsList2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/GetJobsList2XMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        string GetJobsList2();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobsListWithSV", ReplyAction="http://tempuri.org/IServiceUA/GetJobsListWithSVResponse")]
        string GetJobsListWithSV(string UserKuerzel, common_cs.UniarchModul modul, Dralalio.Context.FIBU fibu);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobsListWithStellvertreter", ReplyAction="http://tempuri.org/IServiceUA/GetJobsListWithStellvertreterResponse")]
        string GetJobsListWithStellvertreter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobsListWithStellvertreterWithFilter", ReplyAction="http://tempuri.org/IServiceUA/GetJobsListWithStellvertreterWithFilterResponse")]
        string GetJobsListWithStellvertreterWithFilter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu, string sIndexKey, string sIndexWert);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/JobDelete", ReplyAction="http://tempuri.org/IServiceUA/JobDeleteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/JobDeleteXMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        bool JobDelete(string strJobID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/JobDeleteMulti", ReplyAction="http://tempuri.org/IServiceUA/JobDeleteMultiResponse")]
        System.Collections.Generic.Dictionary<string, common_cs.WFJobManagment.JobStoreResult> JobDeleteMulti(string[] sJobIDs);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/JobExists", ReplyAction="http://tempuri.org/IServiceUA/JobExistsResponse")]
        bool JobExists(string sJobID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/JobDeleteAll", ReplyAction="http://tempuri.org/IServiceUA/JobDeleteAllResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/JobDeleteAllXMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/JobDeleteAllDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        bool JobDeleteAll(string sJobID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/ChangeRecipient", ReplyAction="http://tempuri.org/IServiceUA/ChangeRecipientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.XMLFault), Action="http://tempuri.org/IServiceUA/ChangeRecipientXMLFaultFault", Name="XMLFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        int ChangeRecipient(string sJobId, string sGroupOrUser);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/FileExists", ReplyAction="http://tempuri.org/IServiceUA/FileExistsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.DatabaseFault), Action="http://tempuri.org/IServiceUA/FileExistsDatabaseFaultFault", Name="DatabaseFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/FileExistsFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        bool FileExists(string strGuid, UAManagement.DOK_ART dokArt, string strDSN);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetVersion", ReplyAction="http://tempuri.org/IServiceUA/GetVersionResponse")]
        string GetVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetInternalVersion", ReplyAction="http://tempuri.org/IServiceUA/GetInternalVersionResponse")]
        System.Version GetInternalVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/BuildDocumentContainer", ReplyAction="http://tempuri.org/IServiceUA/BuildDocumentContainerResponse")]
        string BuildDocumentContainer(JobData jobby);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/BuildDocumentContainerByDocId", ReplyAction="http://tempuri.org/IServiceUA/BuildDocumentContainerByDocIdResponse")]
        string BuildDocumentContainerByDocId(JobData jobby, string sHeftId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetArchivId", ReplyAction="http://tempuri.org/IServiceUA/SetArchivIdResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetArchivId(string sDocId, string sArchivId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AddPage", ReplyAction="http://tempuri.org/IServiceUA/AddPageResponse")]
        string AddPage(string sHefttID, int nPos);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AddFileItemEx", ReplyAction="http://tempuri.org/IServiceUA/AddFileItemExResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult AddFileItemEx(string sPageId, UAManagement.DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AddFileItem", ReplyAction="http://tempuri.org/IServiceUA/AddFileItemResponse")]
        bool AddFileItem(string sPageId, UAManagement.DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobInstanceInfo", ReplyAction="http://tempuri.org/IServiceUA/GetJobInstanceInfoResponse")]
        JobInstanceInfo GetJobInstanceInfo(string sJobId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobStatistics", ReplyAction="http://tempuri.org/IServiceUA/GetJobStatisticsResponse")]
        JobStatistikInfos GetJobStatistics(int MandNr, int nKanzlei, int nBetriebNr);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobStatisticsSimple", ReplyAction="http://tempuri.org/IServiceUA/GetJobStatisticsSimpleResponse")]
        JobStatistikInfosSimple GetJobStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobArchivInfo", ReplyAction="http://tempuri.org/IServiceUA/GetJobArchivInfoResponse")]
        UAManagement.Jobs.JSJobArcInfo GetJobArchivInfo(string sJobId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobInstanceInfos", ReplyAction="http://tempuri.org/IServiceUA/GetJobInstanceInfosResponse")]
        JobInstanceInfos GetJobInstanceInfos();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/GetJobOverview", ReplyAction="http://tempuri.org/IServiceUA/GetJobOverviewResponse")]
        JobOverviewInfos GetJobOverview();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AddZUGFeRDFile", ReplyAction="http://tempuri.org/IServiceUA/AddZUGFeRDFileResponse")]
        UAManagement.StringResult AddZUGFeRDFile(JobData jobby, string sZUGFeRDFile);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/BeginChunk", ReplyAction="http://tempuri.org/IServiceUA/BeginChunkResponse")]
        Chunk BeginChunk(string sMD5);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/TransferChunk", ReplyAction="http://tempuri.org/IServiceUA/TransferChunkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(common_cs.WFFaults.FileOperationFault), Action="http://tempuri.org/IServiceUA/TransferChunkFileOperationFaultFault", Name="FileOperationFault", Namespace="http://schemas.datacontract.org/2004/07/common_cs.WFFaults")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult TransferChunk(Chunk chunk, byte[] Bytes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/AddChunkFileItem", ReplyAction="http://tempuri.org/IServiceUA/AddChunkFileItemResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult AddChunkFileItem(string sPageId, UAManagement.DOK_ART dokArt, Chunk chunk, string sFullFilename, string sErsteller);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/DeleteChunk", ReplyAction="http://tempuri.org/IServiceUA/DeleteChunkResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult DeleteChunk(Chunk chunk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceUA/SetDocFixFlag", ReplyAction="http://tempuri.org/IServiceUA/SetDocFixFlagResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JobStatistikInfosSimple))]
        UAManagement.BoolResult SetDocFixFlag(string sDocID, bool bDocFix);
    }
}
