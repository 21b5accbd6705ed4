/*
 * Declares the WCF service contract that clients call on this service. Its operations run and
 * delete jobs, set index metadata on documents, move file bytes into and out of a pool, handle
 * chunked uploads, look up workflows, coordinate shutdown and report server information. The
 * ServiceKnownType attributes register UniarchModul and JobInstanceInfo with the serializer so
 * that those types can be carried in messages. Each FaultContract attribute names a typed fault
 * that an operation may return, and a client can catch that typed FaultException only where it is
 * declared. Renaming an operation or changing its parameters changes the contract that existing
 * clients were generated against.
 */
using System.ServiceModel;
using Dralalio;
using common_cs;
using UAManagement;
using UAManagement.Messaging;
using UDIndexData = Dralalio.UAServiceLib.UDIndexData;
using UAManagement.Fibu;
using System.Collections.Generic;
using common_cs.WFItemManager;
using common_cs.WFFaults;


namespace UAServiceLib
{
	[ServiceContract]
	[ServiceKnownType(typeof(UniarchModul))]
    [ServiceKnownType(typeof(JobInstanceInfo))]
	public partial interface IServiceUA
	{
		/// <summary>
		/// HasJobs and DeleteJobsByMandant are keyed by the pair nMandNr and nKanzlei, the same
		/// pair that CanMandantSendJobs takes.
		/// </summary>
		[OperationContract]
		bool HasJobs(int nMandNr, int nKanzlei);
		[OperationContract]
        BoolResult DeleteJobsByMandant(int nMandNr, int nKanzlei);
		[OperationContract]
		       BoolResult SetServerClientCredentials(string sPasswd, bool bValidateCert);
        [OperationContract]
        bool SetTrueFalse(string sInstanceID, bool bValue);
        [OperationContract]
        bool ResumeJobs();
        /// <summary>
        /// The three DoJob variants take the same JobData and declare the same two faults,
        /// differing only in the operation name clients call.
        /// </summary>
        [OperationContract]
		[FaultContract(typeof(XMLFault))]
		[FaultContract(typeof(DatabaseFault))]
		string DoJob(JobData jobby);
        [OperationContract]
        [FaultContract(typeof(XMLFault))]
        [FaultContract(typeof(DatabaseFault))]
        string DoJobSS500(JobData jobby);
        [OperationContract]
        [FaultContract(typeof(XMLFault))]
        [FaultContract(typeof(DatabaseFault))]
        string DoJobJCharger(JobData jobby);

		/// <summary>
		/// The SetDocMetaData variants differ by key (sZielARO, nMandNr, or nMandNr with nKanzlei)
		/// and by index shape: a string dictionary, UDIndexData, or one of the UDIndexData_VALLERA
		/// types. Operation names must be unique within a WCF contract unless a Name is set, which
		/// is why each variant carries its own suffix instead of being an overload.
		/// </summary>
		[OperationContract]
		BoolResult SetDocMetaDataUC(string sHeftID, string sZielARO, Dictionary<string, string> indexData);
		[OperationContract]
		BoolResult SetDocMetaDataUD(string sHeftID, int nMandNr, Dictionary<string, string> indexData);
		[OperationContract]
		BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, UDIndexData index);
        [OperationContract]
        BoolResult SetDocMetaDataUDExt_VALLERA(string sHeftID, int nMandNr, UDIndexData_VALLERA index);
        [OperationContract]
        BoolResult SetDocMetaDataUDExt4_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA_Ext index);
        [OperationContract]
        BoolResult SetDocMetaDataUDExt2(string sHeftID, int nMandNr, int nKanzlei, Dictionary<string, string> indexData);
		[OperationContract]
		BoolResult SetDocMetaDataUDExt3(string sHeftID, int nMandNr, int nKanzlei, UDIndexData index);
        [OperationContract]
        BoolResult SetDocMetaDataUDExt3_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA index);

		[OperationContract]
		BoolResult Delete(string sFolderID, common_cs.UniarchModul modul);
		[OperationContract]
		BoolResult DeleteJob(string sJobID, string sKuerzel, common_cs.UniarchModul modul);

		/// <summary>
		/// All pool operations declare FileOperationFault, and the Guid variants also declare
		/// DatabaseFault.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		string UADataInPool(byte[] DataBytes, string strFileName);

		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		[FaultContract(typeof(DatabaseFault))]
		string UAGuidDataInPool(byte[] DataBytes, string strFullFileName);

		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		[FaultContract(typeof(DatabaseFault))]
		string UAGuidDataInPoolFromDokArt(byte[] DataBytes, string strFullFileName, DOK_ART dokArt);

		/// <summary>
		/// Reads and deletes take the file ID, extension and strDSN as separate arguments, and
		/// UAGuidDeleteDataAusPool reports its result as an int rather than a bool.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		[FaultContract(typeof(DatabaseFault))]
        byte[] UAGuidDataAusPool(string strFileID, string strExtension, string strDSN);

        [OperationContract]
        [FaultContract(typeof(FileOperationFault))]
        [FaultContract(typeof(DatabaseFault))]
        int UAGuidDeleteDataAusPool(string strFileID, string strExtension, string strDSN);

        [OperationContract]
        bool UAConnectTest();

		[OperationContract]
		MandatBasisInfos GetMandantenByJobSrvLic(Dralalio.Context.FIBU fibu);
        [OperationContract]
		IntResult GetJobSrvLicMandLimit();
		[OperationContract]
        BoolResult CanMandantSendJobs(int nMandNr, int nKanzlei);
		/// <summary>
		/// CanShutDown, PrepareShutDown and IsShuttingDown are separate request-reply calls, so a
		/// caller sees the state only as of each reply, not as one combined step.
		/// </summary>
		[OperationContract]
		bool CanShutDown();
		[OperationContract]
		bool PrepareShutDown();
		[OperationContract]
		bool IsShuttingDown();
		
		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		byte[] UADataAusPool(string strFileID);

		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		byte[] UATxtDataAusPool(string strFileID);

		[OperationContract]
		bool SendOcrData(string Dateiname, string strID, byte[] Data);
		
		[OperationContract]
		string DoOcr(string[] Input, string[] Output);

		/// <summary>
		/// A void return with an out parameter is still request-reply in WCF, and the out value
		/// travels back in the response message.
		/// </summary>
		[OperationContract]
		void GetWorkFlows(string strArt, out string UAWorkflowList);
		[OperationContract]
		void GetWorkflowsByModul(WF_MODUL modul, string strArt, out string UAWorkflowList);

		[OperationContract]
		CWFItemManager GetWFItemManagerByModul(WF_MODUL modul);

		[OperationContract]
		JobData GetOcrData(JobData OcrJob);

		[OperationContract]
		[FaultContract(typeof(XMLFault))]
		string GetJobsList(string UserKuerzel);

		[OperationContract]
		[FaultContract(typeof(XMLFault))]
		string GetJobsList2();

		[OperationContract]
        string GetJobsListWithSV(string UserKuerzel, UniarchModul modul, Dralalio.Context.FIBU fibu);

        [OperationContract]
        string GetJobsListWithStellvertreter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu);

		/// <summary>
		/// JobDelete returns a single bool, while JobDeleteMulti returns a JobStoreResult per
		/// dictionary key, so one batch can report mixed outcomes.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(XMLFault))]
		bool JobDelete(string strJobID);

        [OperationContract]
        Dictionary<string, common_cs.WFJobManagment.JobStoreResult> JobDeleteMulti(string[] sJobIDs);

		[OperationContract]
		bool JobExists(string sJobID);

		[OperationContract]
		[FaultContract(typeof(XMLFault))]
		[FaultContract(typeof(DatabaseFault))]
		bool JobDeleteAll(string sJobID);

        [OperationContract]
        [FaultContract(typeof(XMLFault))]
        int ChangeRecipient(string sJobId, string sGroupOrUser);

        /// <summary>
        /// FileExists declares both DatabaseFault and FileOperationFault, so callers should handle
        /// either fault as well as a false result.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DatabaseFault))]
        [FaultContract(typeof(FileOperationFault))]
        bool FileExists(string strGuid, DOK_ART dokArt, string strDSN);

		[OperationContract]
		string GetVersion();
		[OperationContract]
		System.Version GetInternalVersion();

		[OperationContract]
		string BuildDocumentContainer(JobData jobby);
		
		[OperationContract]
		string BuildDocumentContainerByDocId(JobData jobby, string sHeftId);
		
		[OperationContract]
		BoolResult SetArchivId(string sDocId, string sArchivId);

		[OperationContract]
		string AddPage(string sHefttID, int nPos);

		[OperationContract]
		BoolResult AddFileItemEx(string sPageId, DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller);

		[OperationContract]
		bool AddFileItem(string sPageId, DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller);
        [OperationContract]
        Dralalio.JobInstanceInfo GetJobInstanceInfo(string sJobId);
        [OperationContract]
        Dralalio.JobInstanceInfos GetJobInstanceInfos();

		/// <summary>
		/// BeginChunk takes an MD5 string and returns the Chunk type that TransferChunk,
		/// AddChunkFileItem and DeleteChunk take, so a client obtains one before sending bytes.
		/// </summary>
		[OperationContract]
		Chunk BeginChunk(string sMD5);

		[OperationContract]
		[FaultContract(typeof(FileOperationFault))]
		BoolResult TransferChunk(Chunk chunk, byte[] Bytes);

		/// <summary>
		/// AddChunkFileItem mirrors AddFileItemEx but takes a Chunk in place of DataBytes, so a
		/// file can arrive over several TransferChunk calls instead of one message.
		/// </summary>
		[OperationContract]
		BoolResult AddChunkFileItem(string sPageId, DOK_ART dokArt, Chunk chunk, string sFullFilename, string sErsteller);

		[OperationContract]
		BoolResult DeleteChunk(Chunk chunk);

		[OperationContract]
		BoolResult SetDocFixFlag(string sDocID, bool bDocFix);

        [OperationContract]
        System.DateTime GetServerDateTime();

        [OperationContract]
        LoadBalancing GetBalancing();

        [OperationContract]
        string GetServerId();

        /// <summary>
        /// AbortJobInstance and IsJobInstanceCanceld take a job instance string, whereas
        /// SetJobStatus and GetJobInstanceInfo take a job ID.
        /// </summary>
        [OperationContract]
        bool AbortJobInstance(string sJobInstance, string sKuerzel);
        [OperationContract]
        bool IsJobInstanceCanceld(string sJobInstance);
        [OperationContract]
        bool SetJobStatus(string sJobId, common_cs.JobStatus status);
	}
}
