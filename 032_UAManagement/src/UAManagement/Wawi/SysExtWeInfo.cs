/*
 * Plain data holder that adds LIEF_HEFT_ID, EXT_WE_ID and an int PROCESSED_BY_WFSERVER to the
 * fields inherited from SysExtWeInfoBase.
 */
using UAManagement.Helpers;
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    public class SysExtWeInfo : SysExtWeInfoBase
    {
        public string LIEF_HEFT_ID { get; set; }
        public string EXT_WE_ID { get; set; }
        public int PROCESSED_BY_WFSERVER { get; set; }
    }
}
