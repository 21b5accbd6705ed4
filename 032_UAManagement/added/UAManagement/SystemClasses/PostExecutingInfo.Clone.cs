// Part of UAManagement.SystemClasses.PostExecutingInfo for common_cs (CAD2EDESettings keeps its
// own copy of the caller's object).
namespace UAManagement.SystemClasses
{
    public partial class PostExecutingInfo
    {
        /// <summary>A copy whose parameter array is its own, so changes to this object do not reach it.</summary>
        public PostExecutingInfo Clone()
        {
            PostExecutingInfo copy = (PostExecutingInfo)this.MemberwiseClone();
            copy.ApplicationParameter = this.ApplicationParameter != null ? (string[])this.ApplicationParameter.Clone() : null;
            return copy;
        }
    }
}
