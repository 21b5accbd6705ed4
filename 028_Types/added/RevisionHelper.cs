// Added for the build: the revision suffix of workflow files, written from its callers. The
// approval service stores a new revision of a workflow "Name.xaml" as "Name(1).xaml",
// "Name(2).xaml", ... (ApproveService.GetFreeWorkflowName builds name + "(" + revision + ").xaml"
// from these two methods); the job activities and the service show the bare workflow name.
using System.IO;
using System.Text.RegularExpressions;

namespace Types
{
    public static class RevisionHelper
    {
        private static readonly Regex _revSuffix = new Regex(@"^(?<name>.*)\((?<rev>\d+)\)$");

        /// <summary>The revision in the file name's "(n)" suffix; 0 when it has none.</summary>
        public static int GetRevision(string sFile)
        {
            Match m = _revSuffix.Match(Path.GetFileNameWithoutExtension(sFile ?? string.Empty));
            int nRev;
            if (m.Success && int.TryParse(m.Groups["rev"].Value, out nRev))
                return nRev;
            return 0;
        }

        /// <summary>The file name without folder, extension and "(n)" suffix.</summary>
        public static string GetFileNameWithoutRev(string sFile)
        {
            string sName = Path.GetFileNameWithoutExtension(sFile ?? string.Empty);
            Match m = _revSuffix.Match(sName);
            return m.Success ? m.Groups["name"].Value : sName;
        }
    }
}
