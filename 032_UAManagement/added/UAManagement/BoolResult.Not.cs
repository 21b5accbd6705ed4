// Added for the build: callers in Dralalio's XML exports test a BoolResult with '!' (e.g.
// "if (!res)"); the operator gives the negated Result, a missing result counting as failure.
namespace UAManagement
{
    public partial class BoolResult
    {
        public static bool operator !(BoolResult br)
        {
            return br == null || !br.Result;
        }
    }
}
