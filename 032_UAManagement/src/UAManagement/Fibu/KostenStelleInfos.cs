/*
 * Bundles a KostenStelleInfo array in Result with one CManageError that covers the whole set.
 */
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class KostenStelleInfos : IManageInfo
    {
        #region IManageInfos Members

        public KostenStelleInfo[] Result { get; set; }

        #endregion

        #region IManageInfo Members

                public CManageError Error { get; set; }

        #endregion
    }
}
