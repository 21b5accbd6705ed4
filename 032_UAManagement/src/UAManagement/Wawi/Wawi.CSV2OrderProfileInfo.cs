/*
 * Holds a profile's ID and PROFILENAME; the CSV2OrderProfiles readers leave WE_INTERVAL at 0.
 */
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    public class CSV2OrderProfileInfo
    {
        public string ID { get; set; }
        public string PROFILENAME { get; set; }
        public int WE_INTERVAL { get; set; }
    }
}
