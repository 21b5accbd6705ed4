/*
 * Adds the row ID and LIEF_HEFT_ID, which Wareneingang sets itself before mapping the base fields.
 */
using UAManagement.Helpers;

namespace UAManagement.Wawi
{
    public class WareneingangInfo : WareneingangInfoBase
    {
        public string LIEF_HEFT_ID { get; set; }
        public string WK_ID { get; set; }
    }
}
