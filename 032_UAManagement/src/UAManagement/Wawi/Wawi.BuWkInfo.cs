/*
 * Adds a RECH_HEFT_ID string to the fields inherited from BuWkInfoBase.
 */
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    public class BuWkInfo : BuWkInfoBase
    {
        public string RECH_HEFT_ID { get; set; }
    }
}
