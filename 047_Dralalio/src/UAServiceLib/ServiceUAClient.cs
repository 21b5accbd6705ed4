namespace Dralalio.UAServiceLib
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using UAManagement;
    using UAManagement.Fibu;
    using UAManagement.Jobs;
    using UAManagement.DownloadableContent;
    using UAManagment.UserStatistics;
    using common_cs.WFItemManager;


    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [SerializableAttribute()]
    [DataContractAttribute(Name="SplitData_VALLERA", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SplitData_VALLERA : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BELEGFELD2Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double BRUTTOField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BUCHFLAGField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BUTEXTField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long GKONTOField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HEFT_IDField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KOST1Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KOST2Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KOSTMENGEField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MWSTField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double NETTOField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SL_BUField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SPLITNRField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BELEGFELD2 {
            get {
                return this.BELEGFELD2Field;
            }
            set {
                if ((object.ReferenceEquals(this.BELEGFELD2Field, value) != true)) {
                    this.BELEGFELD2Field = value;
                    this.RaisePropertyChanged("BELEGFELD2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double BRUTTO {
            get {
                return this.BRUTTOField;
            }
            set {
                if ((this.BRUTTOField.Equals(value) != true)) {
                    this.BRUTTOField = value;
                    this.RaisePropertyChanged("BRUTTO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BUCHFLAG {
            get {
                return this.BUCHFLAGField;
            }
            set {
                if ((this.BUCHFLAGField.Equals(value) != true)) {
                    this.BUCHFLAGField = value;
                    this.RaisePropertyChanged("BUCHFLAG");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BUTEXT {
            get {
                return this.BUTEXTField;
            }
            set {
                if ((object.ReferenceEquals(this.BUTEXTField, value) != true)) {
                    this.BUTEXTField = value;
                    this.RaisePropertyChanged("BUTEXT");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long GKONTO {
            get {
                return this.GKONTOField;
            }
            set {
                if ((this.GKONTOField.Equals(value) != true)) {
                    this.GKONTOField = value;
                    this.RaisePropertyChanged("GKONTO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HEFT_ID {
            get {
                return this.HEFT_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.HEFT_IDField, value) != true)) {
                    this.HEFT_IDField = value;
                    this.RaisePropertyChanged("HEFT_ID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOST1 {
            get {
                return this.KOST1Field;
            }
            set {
                if ((object.ReferenceEquals(this.KOST1Field, value) != true)) {
                    this.KOST1Field = value;
                    this.RaisePropertyChanged("KOST1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOST2 {
            get {
                return this.KOST2Field;
            }
            set {
                if ((object.ReferenceEquals(this.KOST2Field, value) != true)) {
                    this.KOST2Field = value;
                    this.RaisePropertyChanged("KOST2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KOSTMENGE {
            get {
                return this.KOSTMENGEField;
            }
            set {
                if ((object.ReferenceEquals(this.KOSTMENGEField, value) != true)) {
                    this.KOSTMENGEField = value;
                    this.RaisePropertyChanged("KOSTMENGE");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MWST {
            get {
                return this.MWSTField;
            }
            set {
                if ((this.MWSTField.Equals(value) != true)) {
                    this.MWSTField = value;
                    this.RaisePropertyChanged("MWST");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NETTO {
            get {
                return this.NETTOField;
            }
            set {
                if ((this.NETTOField.Equals(value) != true)) {
                    this.NETTOField = value;
                    this.RaisePropertyChanged("NETTO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SL_BU {
            get {
                return this.SL_BUField;
            }
            set {
                if ((object.ReferenceEquals(this.SL_BUField, value) != true)) {
                    this.SL_BUField = value;
                    this.RaisePropertyChanged("SL_BU");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SPLITNR {
            get {
                return this.SPLITNRField;
            }
            set {
                if ((this.SPLITNRField.Equals(value) != true)) {
                    this.SPLITNRField = value;
                    this.RaisePropertyChanged("SPLITNR");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
  
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [SerializableAttribute()]
    [DataContractAttribute(Name="UDIndexData_VALLERA_Ext", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UDIndexData_VALLERA_Ext : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> MainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UAManagement.Fibu.SysBuSplitInfo[] SplitEntrysField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Main
        {
            get
            {
                return this.MainField;
            }
            set
            {
                if ((object.ReferenceEquals(this.MainField, value) != true))
                {
                    this.MainField = value;
                    this.RaisePropertyChanged("Main");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UAManagement.Fibu.SysBuSplitInfo[] SplitEntrys
        {
            get
            {
                return this.SplitEntrysField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SplitEntrysField, value) != true))
                {
                    this.SplitEntrysField = value;
                    this.RaisePropertyChanged("SplitEntrys");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
 
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [SerializableAttribute()]
    [DataContractAttribute(Name = "DownloadableContentFileRequestInfo", Namespace="http://schemas.datacontract.org/2004/07/Dralalio")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DownloadableContentFileRequestInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {       
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FolderReferenceIDField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName
        {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true))
                {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderReferenceID
        {
            get {
                return this.FolderReferenceIDField;
            }
            set {
                if ((object.ReferenceEquals(this.FolderReferenceIDField, value) != true))
                {
                    this.FolderReferenceIDField = value;
                    this.RaisePropertyChanged("FolderReferenceID");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [SerializableAttribute()]
    [DataContractAttribute(Name="Chunk", Namespace="http://schemas.datacontract.org/2004/07/UAServiceLib")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Chunk : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IDField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MD5Field;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.IDField;
            }
            set {
                if ((object.ReferenceEquals(this.IDField, value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MD5 {
            get {
                return this.MD5Field;
            }
            set {
                if ((object.ReferenceEquals(this.MD5Field, value) != true)) {
                    this.MD5Field = value;
                    this.RaisePropertyChanged("MD5");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceUAClient : System.ServiceModel.ClientBase<IServiceUA>, IServiceUA {
        public ServiceUAClient() {
        }

        public ServiceUAClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public ServiceUAClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceUAClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceUAClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.DateTime GetServerDateTime() {
            return base.Channel.GetServerDateTime();
        }
        
        public LoadBalancing GetBalancing() {
            return base.Channel.GetBalancing();
        }
        
        public JobOverviewInfos GetJobOverview() {
            return base.Channel.GetJobOverview();
        }
        
        public StringResult AddZUGFeRDFile(JobData jobby, string sZUGFeRDFile) {
            return base.Channel.AddZUGFeRDFile(jobby, sZUGFeRDFile);
        }
        
        public string GetServerId() {
            return base.Channel.GetServerId();
        }
        
        public BoolResult AbortJobInstanceExt(string sJobInstance, string sKuerzel) {
            return base.Channel.AbortJobInstanceExt(sJobInstance, sKuerzel);
        }
        
        public bool AbortJobInstance(string sJobInstance, string sKuerzel) {
            return base.Channel.AbortJobInstance(sJobInstance, sKuerzel);
        }
        
        public bool IsJobInstanceCanceld(string sJobInstance) {
            return base.Channel.IsJobInstanceCanceld(sJobInstance);
        }
        
        public bool SetJobStatus(string sJobId, common_cs.JobStatus status) {
            return base.Channel.SetJobStatus(sJobId, status);
        }
        
        public CBenStatistic GetJobStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel) {
            return base.Channel.GetJobStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel);
        }
        
        public BoolResult EditConfig(int nParallelOCR) {
            return base.Channel.EditConfig(nParallelOCR);
        }
        
        public OCRConfigSettings GetConfigParallel() {
            return base.Channel.GetConfigParallel();
        }
        
        public BoolResult SetErrorAndAddInfo(string sInstanzId, string sFolderId, string sMessage) {
            return base.Channel.SetErrorAndAddInfo(sInstanzId, sFolderId, sMessage);
        }
        
        public BoolResult BuildFolderContainer(JobData jobby, string sFolderName, string sInfo) {
            return base.Channel.BuildFolderContainer(jobby, sFolderName, sInfo);
        }
        
        public JobInstanceInfos GetJobInstanceInfoByFolderId(string sFolderId) {
            return base.Channel.GetJobInstanceInfoByFolderId(sFolderId);
        }
        
        public bool HasJobs(int nMandNr, int nKanzlei) {
            return base.Channel.HasJobs(nMandNr, nKanzlei);
        }
        
        public BoolResult DeleteJobsByMandant(int nMandNr, int nKanzlei) {
            return base.Channel.DeleteJobsByMandant(nMandNr, nKanzlei);
        }
        
        public FibuInfo GetFibuInfo() {
            return base.Channel.GetFibuInfo();
        }
        
        public BoolResult SetServerClientCredentials(string sPasswd, bool bValidateCert) {
            return base.Channel.SetServerClientCredentials(sPasswd, bValidateCert);
        }
        
        public bool SetTrueFalse(string sInstanceID, bool bValue) {
            return base.Channel.SetTrueFalse(sInstanceID, bValue);
        }
        
        public bool ResumeJobs() {
            return base.Channel.ResumeJobs();
        }
        
        public int GetTempPathLength() {
            return base.Channel.GetTempPathLength();
        }
        
        public string DoJob(JobData jobby) {
            return base.Channel.DoJob(jobby);
        }
        
        public string DoJobSS500(JobData jobby) {
            return base.Channel.DoJobSS500(jobby);
        }
        
        public string DoJobJCharger(JobData jobby) {
            return base.Channel.DoJobJCharger(jobby);
        }
        
        public BoolResult SetDocMetaDataUC(string sHeftID, string sZielARO, System.Collections.Generic.Dictionary<string, string> indexData) {
            return base.Channel.SetDocMetaDataUC(sHeftID, sZielARO, indexData);
        }
        
        public BoolResult SetDocMetaDataUD(string sHeftID, int nMandNr, System.Collections.Generic.Dictionary<string, string> indexData) {
            return base.Channel.SetDocMetaDataUD(sHeftID, nMandNr, indexData);
        }
        
        public BoolResult SetDocMetaDataUDExt(string sHeftID, int nMandNr, UDIndexData index) {
            return base.Channel.SetDocMetaDataUDExt(sHeftID, nMandNr, index);
        }
        
        public BoolResult SetDocMetaDataUDExt_VALLERA(string sHeftID, int nMandNr, UDIndexData_VALLERA index) {
            return base.Channel.SetDocMetaDataUDExt_VALLERA(sHeftID, nMandNr, index);
        }
        
        public BoolResult SetDocMetaDataUDExt4_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA_Ext index) {
            return base.Channel.SetDocMetaDataUDExt4_VALLERA(sHeftID, nMandNr, nKanzlei, index);
        }

        public BoolResult SetDocMetaDataUDExt2(string sHeftID, int nMandNr, int nKanzlei, System.Collections.Generic.Dictionary<string, string> indexData) {
            return base.Channel.SetDocMetaDataUDExt2(sHeftID, nMandNr, nKanzlei, indexData);
        }
        
        public BoolResult ResetUnseenFlagsForUser(string sUserKuerzel) {
            return base.Channel.ResetUnseenFlagsForUser(sUserKuerzel);
        }
        
        public BoolResult CreateDownloadableContentDatabaseEntry(DownloadableContentInfo downloadableContentInfo) {
            return base.Channel.CreateDownloadableContentDatabaseEntry(downloadableContentInfo);
        }
        
        public StringResult CreateDownloadableContentFolder() {
            return base.Channel.CreateDownloadableContentFolder();
        }
        
        public int GetAmountDownloadableContentEntriesForUser(string sUserKuerzel) {
            return base.Channel.GetAmountDownloadableContentEntriesForUser(sUserKuerzel);
        }
        
        public int GetAmountUnseenDownloadableContentEntriesForUser(string sUserKuerzel) {
            return base.Channel.GetAmountUnseenDownloadableContentEntriesForUser(sUserKuerzel);
        }
        
        public DownloadableContentInfos GetDownloadableContentEntriesForUser(string sUserKuerzel) {
            return base.Channel.GetDownloadableContentEntriesForUser(sUserKuerzel);
        }
        
        public DownloadableContentInfo FindDownloadableContentByJobID(string sWorkingJobID) {
            return base.Channel.FindDownloadableContentByJobID(sWorkingJobID);
        }
        
        public System.IO.Stream GetDownloadableContent(DownloadableContentFileRequestInfo requestInfo) {
            return base.Channel.GetDownloadableContent(requestInfo);
        }
        
        public BoolResult DeleteDownloadableContentEntry(DownloadableContentInfo downloadableContentInfo) {
            return base.Channel.DeleteDownloadableContentEntry(downloadableContentInfo);
        }
        
        public BoolResult SetDocMetaDataUDExt3(string sHeftID, int nMandNr, int nKanzlei, UDIndexData index) {
            return base.Channel.SetDocMetaDataUDExt3(sHeftID, nMandNr, nKanzlei, index);
        }

        public BoolResult SetDocMetaDataUDExt3_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA index) {
            return base.Channel.SetDocMetaDataUDExt3_VALLERA(sHeftID, nMandNr, nKanzlei, index);
        }

        public BoolResult Delete(string sFolderID, common_cs.UniarchModul modul) {
            return base.Channel.Delete(sFolderID, modul);
        }

        public BoolResult DeleteJob(string sJobID, string sKuerzel, common_cs.UniarchModul modul) {
            return base.Channel.DeleteJob(sJobID, sKuerzel, modul);
        }

        public string UADataInPool(byte[] DataBytes, string strFileName) {
            return base.Channel.UADataInPool(DataBytes, strFileName);
        }
        
        public string UAGuidDataInPool(byte[] DataBytes, string strFullFileName) {
            return base.Channel.UAGuidDataInPool(DataBytes, strFullFileName);
        }
        
        public string UAGuidDataInPoolFromDokArt(byte[] DataBytes, string strFullFileName, DOK_ART dokArt) {
            return base.Channel.UAGuidDataInPoolFromDokArt(DataBytes, strFullFileName, dokArt);
        }
        
        public byte[] UAGuidDataAusPool(string strFileID, string strExtension, string strDSN) {
            return base.Channel.UAGuidDataAusPool(strFileID, strExtension, strDSN);
        }
        
        public int UAGuidDeleteDataAusPool(string strFileID, string strExtension, string strDSN) {
            return base.Channel.UAGuidDeleteDataAusPool(strFileID, strExtension, strDSN);
        }
        
        public bool UAConnectTest() {
            return base.Channel.UAConnectTest();
        }
        
        public UAManagement.Fibu.MandatBasisInfos GetMandantenByJobSrvLic(Dralalio.Context.FIBU fibu) {
            return base.Channel.GetMandantenByJobSrvLic(fibu);
        }
        
        public IntResult GetJobSrvLicMandLimit() {
            return base.Channel.GetJobSrvLicMandLimit();
        }
        
        public BoolResult CanMandantSendJobs(int nMandNr, int nKanzlei) {
            return base.Channel.CanMandantSendJobs(nMandNr, nKanzlei);
        }
        
        public bool CanShutDown() {
            return base.Channel.CanShutDown();
        }
        
        public bool PrepareShutDown() {
            return base.Channel.PrepareShutDown();
        }
        
        public bool IsShuttingDown() {
            return base.Channel.IsShuttingDown();
        }
        
        public byte[] UADataAusPool(string strFileID) {
            return base.Channel.UADataAusPool(strFileID);
        }
        
        public byte[] UATxtDataAusPool(string strFileID) {
            return base.Channel.UATxtDataAusPool(strFileID);
        }
        
        public bool SendOcrData(string Dateiname, string strID, byte[] Data) {
            return base.Channel.SendOcrData(Dateiname, strID, Data);
        }
        
        public string DoOcr(string[] Input, string[] Output) {
            return base.Channel.DoOcr(Input, Output);
        }
        
        public string GetWorkFlows(string strArt) {
            return base.Channel.GetWorkFlows(strArt);
        }
        
        public string GetWorkflowsByModul(common_cs.WF_MODUL modul, string strArt) {
            return base.Channel.GetWorkflowsByModul(modul, strArt);
        }
        
        public string GetWorkflowsByModulExt(common_cs.WF_MODUL modul, string strArt, bool IgnoreGuiVisibility) {
            return base.Channel.GetWorkflowsByModulExt(modul, strArt, IgnoreGuiVisibility);
        }
        
        public common_cs.WFItemManager.CWFItemManager GetWFItemManagerByModul(common_cs.WF_MODUL modul) {
            return base.Channel.GetWFItemManagerByModul(modul);
        }
        
        public common_cs.WFItemManager.CWFItemManager GetWFItemManagerByModulExt(common_cs.WF_MODUL modul, bool IgnoreGuiVisibility) {
            return base.Channel.GetWFItemManagerByModulExt(modul, IgnoreGuiVisibility);
        }
        
        public JobData GetOcrData(JobData OcrJob) {
            return base.Channel.GetOcrData(OcrJob);
        }
        
        public string GetJobsList(string UserKuerzel) {
            return base.Channel.GetJobsList(UserKuerzel);
        }
        
        public string GetJobsList2() {
            return base.Channel.GetJobsList2();
        }
        
        public string GetJobsListWithSV(string UserKuerzel, common_cs.UniarchModul modul, Dralalio.Context.FIBU fibu) {
            return base.Channel.GetJobsListWithSV(UserKuerzel, modul, fibu);
        }

        public string GetJobsListWithStellvertreter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu) { 
            return base.Channel.GetJobsListWithStellvertreter(UserKuerzel, ablageTypen, fibu);
        }

        public string GetJobsListWithStellvertreterWithFilter(string UserKuerzel, common_cs.AblageTyp[] ablageTypen, Dralalio.Context.FIBU fibu, string sIndexKey, string sIndexWert) {
            return base.Channel.GetJobsListWithStellvertreterWithFilter(UserKuerzel, ablageTypen, fibu, sIndexKey, sIndexWert);
        }

        public bool JobDelete(string strJobID) {
            return base.Channel.JobDelete(strJobID);
        }
        
        public System.Collections.Generic.Dictionary<string, common_cs.WFJobManagment.JobStoreResult> JobDeleteMulti(string[] sJobIDs) {
            return base.Channel.JobDeleteMulti(sJobIDs);
        }
        
        public bool JobExists(string sJobID) {
            return base.Channel.JobExists(sJobID);
        }
        
        public bool JobDeleteAll(string sJobID) {
            return base.Channel.JobDeleteAll(sJobID);
        }
        
        public int ChangeRecipient(string sJobId, string sGroupOrUser) {
            return base.Channel.ChangeRecipient(sJobId, sGroupOrUser);
        }
        
        public bool FileExists(string strGuid, DOK_ART dokArt, string strDSN) {
            return base.Channel.FileExists(strGuid, dokArt, strDSN);
        }

        public string GetVersion() {
            return base.Channel.GetVersion();
        }

        public System.Version GetInternalVersion() {
            return base.Channel.GetInternalVersion();
        }

        public string BuildDocumentContainer(JobData jobby) {
            return base.Channel.BuildDocumentContainer(jobby);
        }
        
        public string BuildDocumentContainerByDocId(JobData jobby, string sHeftId) {
            return base.Channel.BuildDocumentContainerByDocId(jobby, sHeftId);
        }
        
        public BoolResult SetArchivId(string sDocId, string sArchivId) {
            return base.Channel.SetArchivId(sDocId, sArchivId);
        }

        public string AddPage(string sHefttID, int nPos) {
            return base.Channel.AddPage(sHefttID, nPos);
        }
        
        public BoolResult AddFileItemEx(string sPageId, DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller) {
            return base.Channel.AddFileItemEx(sPageId, dokArt, DataBytes, sFullFilename, sErsteller);
        }
        
        public bool AddFileItem(string sPageId, DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller) {
            return base.Channel.AddFileItem(sPageId, dokArt, DataBytes, sFullFilename, sErsteller);
        }

        public JobInstanceInfo GetJobInstanceInfo(string sJobId) {
            return base.Channel.GetJobInstanceInfo(sJobId);
        }

        public JobStatistikInfos GetJobStatistics(int MandNr, int nKanzlei, int nBetriebNr) {
            return base.Channel.GetJobStatistics(MandNr, nKanzlei, nBetriebNr);
        }

        public JobStatistikInfosSimple GetJobStatisticsSimple(int MandNr, int nKanzlei, int nBetriebNr) {
            return base.Channel.GetJobStatisticsSimple(MandNr, nKanzlei, nBetriebNr);
        }

        public UAManagement.Jobs.JSJobArcInfo GetJobArchivInfo(string sJobId) {
            return base.Channel.GetJobArchivInfo(sJobId);
        }

        public JobInstanceInfos GetJobInstanceInfos() {
            return base.Channel.GetJobInstanceInfos();
        }

        public Chunk BeginChunk(string sMD5) {
            return base.Channel.BeginChunk(sMD5);
        }

        public BoolResult TransferChunk(Chunk chunk, byte[] Bytes) {
            return base.Channel.TransferChunk(chunk, Bytes);
        }

        public BoolResult AddChunkFileItem(string sPageId, DOK_ART dokArt, Chunk chunk, string sFullFilename, string sErsteller) {
            return base.Channel.AddChunkFileItem(sPageId, dokArt, chunk, sFullFilename, sErsteller);
        }

        public BoolResult DeleteChunk(Chunk chunk) {
            return base.Channel.DeleteChunk(chunk);
        }

        public BoolResult SetDocFixFlag(string sDocID, bool bDocFix) {
            return base.Channel.SetDocFixFlag(sDocID, bDocFix);
        }
    }
}
