// Missing own members: Archive.GetListFieldEntries, GetTreeFieldEntries and GetIndexFields on a
// connection string, which the public overloads of Archive (Archive.IndexFieldsAndHistory.cs) call with the UD
// connection. They read the archive field definitions through UAManagement.Archiv.Feld: the
// entries of a list field (table CMB_<field>), of a tree field (table TRE_<field>) and the index
// fields of a folder (FELDER, without system fields, with their list and tree entries), and hand
// them out as the SDK's own types (List, Dralalio.Common.TreeItem, IndexFieldInfo).
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Archiv;

namespace Dralalio.Common
{
    public partial class Archive
    {
        /// <summary>The entries of a list field; null when the database cannot be opened.</summary>
        private static List<string> GetListFieldEntries(string connStr, string fieldName)
        {
            string[] entries = Feld.GetListFieldEntries(connStr, fieldName);
            return entries == null ? null : entries.ToList();
        }

        /// <summary>The entries of a tree field; null when the database cannot be opened.</summary>
        private static List<TreeItem> GetTreeFieldEntries(string connStr, string fieldName)
        {
            UAManagement.Archiv.TreeItem[] entries = Feld.GetTreeFieldEntries(connStr, fieldName);
            return entries == null ? null : entries.Select(ToTreeItem).ToList();
        }

        /// <summary>The index fields of a folder; null when they cannot be read.</summary>
        private static List<IndexFieldInfo> GetIndexFields(string connStr, string folderNameIntern)
        {
            using (OdbcConnection conn = new OdbcConnection(connStr))
            {
                conn.Open();
                FeldInfo[] fields = Feld.GetByOrdner(folderNameIntern, conn, false);
                return fields == null ? null : fields.Select(ToIndexFieldInfo).ToList();
            }
        }

        /// <summary>
        /// The index fields of several folders, each field name once (the first folder that has
        /// it gives its definition); folders whose fields cannot be read add none.
        /// </summary>
        private static List<IndexFieldInfo> GetIndexFields(string connStr, List<string> internFolderNames)
        {
            List<IndexFieldInfo> result = new List<IndexFieldInfo>();
            foreach (string folder in internFolderNames)
            {
                List<IndexFieldInfo> fields = GetIndexFields(connStr, folder);
                if (fields == null)
                    continue;
                result.AddRange(fields.Where(f => !result.Any(r => r.Name == f.Name)));
            }
            return result;
        }

        private static TreeItem ToTreeItem(UAManagement.Archiv.TreeItem item)
        {
            return new TreeItem { NodeIndex = item.NodeIndex, Entry = item.Entry };
        }

        private static IndexFieldInfo ToIndexFieldInfo(FeldInfo fi)
        {
            return new IndexFieldInfo
            {
                Name = fi.Name,
                Art = fi.ART,
                Xa = fi.XA,
                Ya = fi.YA,
                Xe = fi.XE,
                Ye = fi.YE,
                ListItems = fi.LIST_ENTRIES == null ? null : fi.LIST_ENTRIES.ToList(),
                TreeItems = fi.TREE_ENTRIES == null ? null : fi.TREE_ENTRIES.Select(ToTreeItem).ToList()
            };
        }
    }
}
