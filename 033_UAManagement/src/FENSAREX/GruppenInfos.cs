/*
 * Groups returned by a query, together with any error.
 */
namespace UAManagement.FENSAREX
{
    public class GruppenInfos : IManageInfo
    {

        public GruppenInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }
}
