// Added for the build: members of Dralalio.UACommonUD.CStackManager (declared in added/UACommonUD)
// that the capture instances (031 UCInstance, UDInstance) use.
using System.Linq;
using Dralalio.UACommon;

namespace Dralalio.UACommonUD
{
    public partial class CStackManager
    {
        /// <summary>The manager has the contexts of a signed-in user and client to work in.</summary>
        public bool SuccessfullRegistered
        {
            get { return _SystemContext != null && _UserContext != null && _MandantContext != null; }
        }

        /// <summary>The watcher of the user's monitored import directories (set by the instance).</summary>
        public UADirWatcher Watcher { get; set; }

        private bool _bAutoAnalyse;

        /// <summary>Automatic analysis of new documents; setting it applies it to every stack held.</summary>
        public bool AutoAnalyse
        {
            get { return _bAutoAnalyse; }
            set
            {
                _bAutoAnalyse = value;
                foreach (CStack stack in _collection.OfType<CStack>())
                    stack.AutoAnalyse = value;
            }
        }

        /// <summary>The document of the loaded stacks that was archived under sArchivID, or null.</summary>
        public CCapUDDocument GetDocumentFromArchivID(string sArchivID)
        {
            if (string.IsNullOrEmpty(sArchivID))
                return null;
            foreach (CStack stack in _collection.OfType<CStack>())
            {
                foreach (IStackItem item in stack.ItemCollection)
                {
                    if (!item.IsFolder)
                    {
                        if ((item as CCapUDDocument)?.ArchivID == sArchivID)
                            return (CCapUDDocument)item;
                        continue;
                    }
                    foreach (IStackItem doc in item.ItemCollection)
                        if ((doc as CCapUDDocument)?.ArchivID == sArchivID)
                            return (CCapUDDocument)doc;
                }
            }
            return null;
        }

        /// <summary>Required-field check of the current stack (CStack.PruefePflichtfelder); -1 without a current stack.</summary>
        public int PruefePflichtfelderCurrentStack()
        {
            CStack stack = GetCurrentStack();
            return stack == null ? -1 : stack.PruefePflichtfelder();
        }
    }
}
