// Missing own type: BUCHFLAG, the booking state of a split (SYS_BU_SPLIT.BUCHFLAG, an int
// column, SplitInfo.BUCHFLAG). CapIndexCollection sums the splits that are not booked yet, those with
// UNVERARBEITET (0, the column's value for a new split). Constants, since the column is read as int.
namespace Dralalio
{
    public static class BUCHFLAG
    {
        public const int UNVERARBEITET = 0;
    }
}
