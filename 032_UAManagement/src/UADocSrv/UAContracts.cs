/*
 * Defines two WCF service contracts for the document server. IUADocSrvBase carries identity,
 * version and shutdown-state queries, and IUADocSrvTransfer inherits them, so a client of the
 * transfer contract reaches both sets over one channel. The transfer contract moves files both
 * ways: uploads use a TransferChunk value that BeginChunk returns from an MD5 string and that
 * TransferChunk, AddChunkItem, AddGeneralChunkItem and DeleteChunk then take. Downloads request a
 * byte range at an offset. Most operations wrap their outcome in BoolResult, ByteResult or
 * StringArrayResult rather than returning bare values.
 */
using System;

using System.ServiceModel;
using System.Xml.Serialization;

using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;

using System.Data.SqlTypes;
using System.Drawing.Printing;

using UAManagement.CAbgleich;

namespace UADocSrv
{
    [ServiceContract]
    public interface IUADocSrvBase {
        [OperationContract]
        string GetVersion();

        [OperationContract]
        Version GetInternalVersion();

        [OperationContract]
        string GetServerId();

        [OperationContract]
        void PrepareShutDown();

        [OperationContract]
        bool IsShuttingDown();

        [OperationContract]
        bool Alive();

        [OperationContract]
        bool CanShutDown();
    }

    /// <summary>
    /// SN_INI_ENTRYS is registered as a known type so that the serializer accepts it as the return
    /// value of GetSNIniValues.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(SN_INI_ENTRYS))]
    public interface IUADocSrvTransfer : IUADocSrvBase
    {
        [OperationContract]
        ArcDocInfo GetArcDocContainerInfoAndPrepareForTransfer(string sArchivId, string sClientId);

        [OperationContract]
        ArcDocEntry PrepareForTransfer(string sUID_THIS, Int32 nSeite, string sClientId);

        [OperationContract]
        BoolResult ClearArcClientDirectory(string sClientId);

        [OperationContract]
        BoolResult DeleteArcTransferDoc(string sUID_THIS, string sClientId);

        [OperationContract]
        BoolResult DeleteVorlage(string sVorlagenName);

        [OperationContract]
        BoolResult RenameVorlage(string sVorlagenName, string sNeuerName);


        /*sPageId is a UUID, that identifies the Scanvorlage */
        [OperationContract]
        BoolResult AddVorlage(string sPageId, string sVorlagenName);

        [OperationContract]
        BoolResult RenameGeneralFileItem(string sNewFull, string sOldFull);

        [OperationContract]
        bool GeneralFileItemExists(string sRelPath);

        [OperationContract]
        StringArrayResult GetFileNamesRel2DataPath(string sRelPath, string sSearchPattern);

        [OperationContract]
        string[] GetJobList(Storagelocation modul);

        [OperationContract]
        BoolResult DeleteUAK(string sId);

        [OperationContract]
        BoolResult CopyUAK(string sId, string sFilename, byte[] byteContent);

        [OperationContract]
        StringArrayResult GetUserStamps();

        [OperationContract]
        ByteResult GetSNIniContent();

        [OperationContract]
        ByteResult TEstxxx();

        [OperationContract]
        int ArchivierenViaDocSrv(string heftId);

        [OperationContract]
        SN_INI_ENTRYS GetSNIniValues();

        [OperationContract]
        ServerStatistik GetServerStatistik();

        [OperationContract]
        BoolResult UpdateBinary(byte[] bytes, string sFileName, DOK_ART DokArt);

        [OperationContract]
        TransferChunk BeginChunk(string sMD5);

        [OperationContract]
        bool TransferChunk(TransferChunk chunk, byte[] Bytes);

        /// <summary>
        /// The FaultContract declares FaultException as a fault this operation may send, so a
        /// client receives it as a declared fault and not as a generic one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultException))]
        BoolResult AddChunkItem(TransferChunk chunk, string sFilename, DOK_ART DokArt);

        [OperationContract]
        BoolResult DeleteChunk(TransferChunk chunk);

        [OperationContract]
        BoolResult DeleteFileItem(string sFilename, DOK_ART DokArt, string sUserId);

        /// <summary>
        /// The offset is a long, so positions past Int32.MaxValue can be requested, while each call
        /// asks for at most an int count of bytes.
        /// </summary>
        [OperationContract]
        ByteResult GetFileItemFrom(string sFilename, DOK_ART DokArt, long offset, int nCountBytes);

        [OperationContract]
        ByteResult GetGeneralFileItemFrom(string sFilename, long offset, int nCountBytes);

        [OperationContract]
        BoolResult DeleteGeneralFileItem(string sFilename);

        /// <summary>
        /// Carries the same FaultContract as AddChunkItem, but it takes no DOK_ART, so the target
        /// is named by file name alone.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultException))]
        BoolResult AddGeneralChunkItem(TransferChunk chunk, string sFilename);

        [OperationContract]
        long GetFileLength(string sFilename, DOK_ART DokArt);

        [OperationContract]
        bool FileExists(string sFilename, DOK_ART DokArt);

        /// <summary>
        /// Unlike GetFileItemFrom, the offset here is an int, so requested positions end at
        /// Int32.MaxValue. The entry and the container type choose which part of the archived
        /// document is read.
        /// </summary>
        [OperationContract]
        ByteResult GetArchivEntryFrom(string sUID_THIS, string sClientId, ArcDocEntry Entry, ArcContainerType type, int offset, int nCountBytes);

        [OperationContract]
        BoolResult DeleteArcDocInfo(string UID_THIS, string sClientID);

        [OperationContract]
        SyncFileInfo[] GetSyncFileInfo();
    }
}
