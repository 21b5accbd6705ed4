// Parts of UAManagement.BoolResult and ByteResult in the forms common_cs calls them: ToBool() on
// the result itself and a ByteResult built from the bytes alone (no error).
namespace UAManagement
{
    public partial class BoolResult
    {
        /// <summary>True when Result is true; the instance form of ToBool(BoolResult).</summary>
        public bool ToBool()
        {
            return ToBool(this);
        }
    }

    public partial class ByteResult
    {
        public ByteResult(byte[] result) : this(result, null)
        {
        }
    }
}
