/*
 * Returns all rows read by GetByFibu together with any error from the query.
 */
namespace UAManagement.Fibu
{
    public class MandantenRechteInfos : IManageInfo
    {
        // IManageInfo Member
        public CManageError Error { get; set; }

        public MandantenRechteInfo [] MandantenRechte { get; set; }
    }
}
