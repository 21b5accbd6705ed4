// Added for the build: reads the workflow configuration of this machine for callers in Types
// (CWFDataHelper.CheckInstanceStoreConnectivity). The persistence store's connection string is
// built by CWFDataHelper.GetPersistenceConnStr from the workflow server settings
// (common_cs.DBWCFJobServerData, UAService.config).
using common_cs;
using UAManagement.Server;

namespace Types
{
    public class WorkflowConfigManager
    {
        private readonly DBWCFJobServerData _serverConfig;

        public WorkflowConfigManager()
        {
            _serverConfig = new DBWCFJobServerData(WCFServerType.WCFApproveServer);
        }

        /// <summary>SqlClient connection string of the workflow instance store; throws when the
        /// settings are incomplete.</summary>
        public string GetPersistenceConnectionString()
        {
            return CWFDataHelper.GetPersistenceConnStr(_serverConfig);
        }
    }
}
