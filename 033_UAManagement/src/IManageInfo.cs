/*
 * Requires implementers to expose a settable CManageError through the Error property.
 */
namespace UAManagement
{
    public interface IManageInfo
    {
        CManageError Error
        {
            get;
            set;
        }
    }
}
