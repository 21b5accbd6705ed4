// Added for the build: CHelpers.GetAROs2FieldName, which UAView (038, MainView.TabsAndWndProc.cs) calls when an
// outside search request names an index field: like GetAROs2Volltext (CHelpers.Archive.cs), it gives the
// folders (ARO) of SYS_SUCHTAB whose documents carry the value in that field (index fields are
// columns of SYS_SUCHTAB), limited to the folders the user may read.
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Text.RegularExpressions;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <summary>
        /// The folders holding documents whose index field sFieldName has the value sValue. The field
        /// name becomes the column name and so must be a plain name (letters, digits, underscore);
        /// any other name, or an empty one, finds no folder.
        /// </summary>
        public static List<string> GetAROs2FieldName(string sFieldName, string sValue, string sKuerzel, OdbcConnection con)
        {
            List<string> lst = new List<string>();
            if (string.IsNullOrWhiteSpace(sFieldName) || !Regex.IsMatch(sFieldName.Trim(), @"^\w+$"))
                return lst;
            OpenIfClosed(con);
            using (OdbcCommand cmd = new OdbcCommand("SELECT DISTINCT ARO FROM SYS_SUCHTAB WHERE " + sFieldName.Trim() + " = ?", con))
            {
                cmd.Parameters.AddWithValue("", sValue ?? string.Empty);
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        if (!rd.IsDBNull(0))
                            lst.Add(rd.GetValue(0).ToString());
                    }
                }
            }
            Dictionary<string, string> readable;
            if (!string.IsNullOrEmpty(sKuerzel) && InitUserFolderFullNamesDic(con.ConnectionString, sKuerzel, out readable) && readable != null)
                lst = lst.Where(a => readable.ContainsKey(a)).ToList();
            return lst;
        }
    }
}
