/*
 * Sets up the directory context and then the connection context for the two given data source
 * names. The first failure is recorded in Error as its status text.
 */
using UAManagement.Managers;
using Dralalio.Context;

namespace UAManagement.Context
{
    //==============================================================================
    public class CBaseSystemContext : IManageInfo
    {
        private Dralalio.Context.Dirs _dirs = null;
        private CConnectionContext _conContext = null;
        private CManageError _manageError = null;

        public Dralalio.Context.Dirs Dirs
        {
            get { return _dirs; }
        }

        public CConnectionContext ConContext
        {
            get { return _conContext; }
        }

        public CManageError Error
        {
            get { return _manageError; }
            set { _manageError = value; }
        }
        public CBaseSystemContext(string sBririvanDSN = null, string sUADMSDSN = null)
        {
            // If directory setup fails, the method returns early, so ConContext stays null.
            // Callers must check Error first.
            this._dirs = new Dralalio.Context.Dirs();
            DirectoryContextStatus dirStatus = this._dirs.Initialize();
            if (dirStatus != DirectoryContextStatus.OK)
            {
                this._manageError = new CManageError(dirStatus.ToString());
                return;
            }

            this._conContext = new CConnectionContext();
            // Both data source names may be null. Init receives them as given.
            Status conStatus = this._conContext.Init(sBririvanDSN, sUADMSDSN);
            if (conStatus != Status.NoError)
            {
                this._manageError = new CManageError(conStatus.ToString());
            }           
        }
    }

    //*****************************************************************************
}
