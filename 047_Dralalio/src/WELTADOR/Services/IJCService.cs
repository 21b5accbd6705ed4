/*
 * WCF service contract for the job server, built on IUniarchServiceBase. It declares operations
 * for the minimum file age, the server-side conversion flag, notifications about changed entries,
 * job counts for a monitored path, the list of available importers, a ping, and shutdown and
 * manager-info handling. The ServiceKnownType attributes let JCDataEntry and IMetaDataImport
 * instances pass through messages.
 */
using System;
using System.ServiceModel;
using UAManagement;
using Dralalio;

namespace WELTADOR.Services
{
    [ServiceContract]
    [ServiceKnownType(typeof(JCDataEntry))]
    [ServiceKnownType(typeof(IMetaDataImport))]
    public interface IJCService : WELTADOR.ServiceBase.IUniarchServiceBase
    {
        /// <summary>
        /// The value is given in minutes, as the parameter name states.
        /// </summary>
        [OperationContract]
        BoolResult SetMinimumAgeForFiles(Int32 nMinutes);
        [OperationContract]
        Int32 GetMinimumAgeForFiles();

        [OperationContract]
        bool GetConvertOnServer();

        [OperationContract]
        bool BeginEdit(JCDataEntry entry);

        [OperationContract]
        UAManagement.BoolResult SetConvertOnServer(bool bConvertOnServer);

        [OperationContract]
		UAManagement.BoolResult IniDataChanged(JCDataEntry dataEntry, DataAction action);

        [OperationContract]
        MonitoringDirInfo GetJobCountFromPath(String sPath, bool bSubDirIsMandant, bool bSubDirsAsARO);

        /// <summary>
        /// oldDir is sent with the changed entry, so the directory it had before the edit goes
        /// along with it.
        /// </summary>
        [OperationContract]
        UAManagement.BoolResult IniDataEditChanged(JCDataEntry dataEntry, string oldDir);

        [OperationContract]
        bool Ping();

        [OperationContract]
        MetaDataInfo[] GetAvailableImporter();

        #region ServiceManagement Interface

        [OperationContract]
        bool CanShutDown();

        [OperationContract]
        bool PrepareShutDown();

        [OperationContract]
        bool IsShuttingDown();

        [OperationContract]
        ManagerInfo GetServerManagerInfo();

        [OperationContract]
		BoolResult SetServerManagerInfo(ManagerInfo info);

        #endregion

    }
}
