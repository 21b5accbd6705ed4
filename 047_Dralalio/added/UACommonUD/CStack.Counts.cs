// Part of CStack for the thumbnail control (037 UAThmbCtrl.DefsJobsAndProperties shows them in the stack properties):
// the numbers of folders, documents and pages the loaded stack holds.
using System.Linq;

namespace Dralalio.UACommonUD
{
    public partial class CStack
    {
        /// <summary>Folders of the stack.</summary>
        public int CountFolder
        {
            get { return _collection.OfType<CFolder>().Count(); }
        }

        /// <summary>Documents in all folders of the stack.</summary>
        public int CountDocuments
        {
            get { return _collection.OfType<CFolder>().Sum(f => f.ItemCollection.OfType<CCapUDDocument>().Count()); }
        }

        /// <summary>Pages of all documents of the stack.</summary>
        public int CountPages
        {
            get
            {
                return _collection.OfType<CFolder>()
                    .SelectMany(f => f.ItemCollection.OfType<CCapUDDocument>())
                    .Sum(d => d.ItemCollection.OfType<CPage>().Count());
            }
        }
    }
}
