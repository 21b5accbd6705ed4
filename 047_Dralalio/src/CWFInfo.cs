/*
 * Definition-level data for a workflow, meaning its id, name and XAML name, plus flags for its
 * content and type. Archivieren writes WF_ID into the archive row; it reads no other field here.
 */
namespace Dralalio
{
    public class CWFInfo
    {
        public string WF_ID { get; set; }

        public string Name { get; set; }

        public string XAMLName { get; set; }

        public bool ContainsUnides { get; set; }

        public bool ContainsExternUser { get; set; }

        public bool ContainsUnicapture { get; set; }

        public bool ContainsUndefined { get; set; }

        public bool ContainsREB { get; set;}

        public bool Inactiv { get; set; }

        public bool SystemWorkflow { get; set; }

        public bool WEPruefung { get; set; }

        public bool HAS_EXPIRE_ACTIVITY { get; set; }

        public int WFTYPE { get; set; }
    }
}
