// Part of UAManagement.Helpers.CHelpFunctions for the thumbnail control (037 UAThmbCtrl.PdfPortfolio) and the
// document viewer (007 DocViewerBase): a file name that does not yet exist in a folder.
using System.IO;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        /// <summary>
        /// <paramref name="sFileName"/> (a name, not a path) if no file of that name exists in
        /// <paramref name="sDirectory"/>, else the first free "name_1.ext", "name_2.ext", ...
        /// Returns the name only; callers combine it with the folder.
        /// </summary>
        public static string GetFreeFileName(string sDirectory, string sFileName)
        {
            string name = Path.GetFileName(sFileName);
            if (!File.Exists(Path.Combine(sDirectory, name)))
                return name;

            string main = Path.GetFileNameWithoutExtension(name);
            string ext = Path.GetExtension(name);
            for (int i = 1; ; i++)
            {
                string candidate = main + "_" + i + ext;
                if (!File.Exists(Path.Combine(sDirectory, candidate)))
                    return candidate;
            }
        }
    }
}
