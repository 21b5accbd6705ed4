/*
 * Lets result objects report a failure through one shared Error property.
 */
namespace Dralalio.L1
{
    public interface L1IManageInfo
    {
        L1CManageError Error { get; set; }

    }
}
