// Added for the build: CleanPath and NormElementNameVorSql as extensions of a string, the form in
// which the hit list of UAView (026 SearchReport) calls them; they do what the static forms do
// (CHelpers.CleanPath, CDbFunctions.NormElementNameVorSql).
namespace common_cs
{
    public static class CHelpersStringExtensions
    {
        public static string CleanPath(this string strPath)
        {
            return CHelpers.CleanPath(strPath);
        }

        public static string NormElementNameVorSql(this string sNoNormedName)
        {
            return UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sNoNormedName);
        }
    }
}
