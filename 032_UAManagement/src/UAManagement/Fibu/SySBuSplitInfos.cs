/*
 * Holds an array of SysBuSplitInfo results plus an optional CManageError, as an IManageInfo
 * result.
 */
using System.ServiceModel;

namespace UAManagement.Fibu
{
    public class SysBuSplitInfos : IManageInfo
    {
        public SysBuSplitInfo[] Result
        {
            get;
            set;
        }

        public CManageError Error
        {
            get;
            set;
        }
    }     
}
