using UAManagement;

namespace Dralalio
{
    /// <summary>
    /// Result wrapper for a list of instances. Result starts as an empty array and Error as null,
    /// so a default object means no instances and no error.
    /// </summary>
    public class CWFInstancesInfoResult
    {
        private CManageError _Error = null;

        private CWFInstanceInfo[] _Result = new CWFInstanceInfo[0];

        public CManageError Error
        {
            get { return _Error; }

            set { _Error = value; }
        }

        public CWFInstanceInfo[] Result
        {
            get { return _Result; }

            set { _Result = value; }
        }
    }
}
