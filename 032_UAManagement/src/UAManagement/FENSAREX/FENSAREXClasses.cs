/*
 * Plain data holders: ARC_WFInfo carries ID, ARO and Name strings plus an error, and ARC_WFInfos
 * wraps an array of them with its own error.
 */
using System.Data.Odbc;
using Helper = UAManagement.Helpers;
using UAManagement.Helpers;

namespace UAManagement.FENSAREX
{
    public class ARC_WFInfo
    {
        public string ID { get; set; }
        public string ARO { get; set; }
        public string Name { get; set; }
        public CManageError Error { get; set; }
    }

    public class ARC_WFInfos
    {
        public ARC_WFInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }
}
