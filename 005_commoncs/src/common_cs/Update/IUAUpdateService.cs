/*
 * WCF contract for an update server: module version and setup size lookup, setup download and a
 * connection test.
 */
using System.ServiceModel;

namespace common_cs.Update
{
	[ServiceContract]
	public interface IUAUpdateService
	{
		[OperationContract]
		SetupFileInfo Download(DownloadRequest DownRequest);

		[OperationContract]
		string GetVersion(string modul);

		[OperationContract]
		long GetSetupFileSize(string modul);

		[OperationContract]
		bool ConnectionTest();
	}
}
