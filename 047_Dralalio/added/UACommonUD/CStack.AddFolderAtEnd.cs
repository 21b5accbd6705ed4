// CStack (rest): AddFolder in the one-argument form some callers use (Archive.9, UAThmbCtrl.DragDropAndAddPage),
// appending the folder at the end as AddFolder(folder, -1) does.
namespace Dralalio.UACommonUD
{
    public partial class CStack
    {
        public int AddFolder(CFolder mappe)
        {
            return AddFolder(mappe, -1);
        }
    }
}
