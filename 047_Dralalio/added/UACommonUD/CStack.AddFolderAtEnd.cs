// CStack (rest): AddFolder in the one-argument form some callers use (Archive.IndexFieldsAndHistory.cs, UAThmbCtrl.DragDropAndAddPage.cs),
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
