/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
using UAManagement.Archiv;
using System.Data.Odbc;
using System.Management;
using System.Drawing.Imaging;

namespace UAManagement.Analyse
{
    public class FuzzySearch
    {
        public FuzzySearch()
        {
        }
    }
}
