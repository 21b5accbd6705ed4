/*
 * Plain data holder that adds a long KONTENVORSCHLAG to the goods-receipt fields inherited from
 * WareneingangInfoBase.
 */
using UAManagement.Helpers;

namespace UAManagement.Wawi
{
    public class SysExtWeInfoBase : WareneingangInfoBase
    {
        public long KONTENVORSCHLAG { get; set; }
    }
}
