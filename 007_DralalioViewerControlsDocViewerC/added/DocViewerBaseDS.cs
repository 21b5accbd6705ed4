// Own class that the first commit lacks (its designer code .xsd/.Designer.cs is not in the tree):
// the typed DataSet DocViewerBaseDS with which DocViewerBase keeps the page list of a capture job
// in PAGES.XML beside the job (SavePages/LoadPages); it is no database table. One row per page in
// the order of the page bar: position, page file, full-text file, annotation file and thumbnail
// file, and four more text columns that SavePages fills with empty strings (AddJC_PAGESRow takes
// nine values). Built on the typed-table plumbing of common_cs (Dralalio.DB).
using System.Data;
using Dralalio.DB;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public partial class DocViewerBaseDS : DataSet
    {
        public DocViewerBaseDS()
        {
            DataSetName = "DocViewerBaseDS";
            Tables.Add(new JC_PAGESDataTable());
        }

        public JC_PAGESDataTable JC_PAGES { get { return (JC_PAGESDataTable)Tables["JC_PAGES"]; } }

        public partial class JC_PAGESDataTable : DbTable<JC_PAGESRow>
        {
            public JC_PAGESDataTable() : base("JC_PAGES") { }

            protected override void InitColumns()
            {
                Col("POS", typeof(int));
                Col("DOK", typeof(string));
                Col("TXT", typeof(string));
                Col("ANN", typeof(string));
                Col("THUMB", typeof(string));
                Col("EXT1", typeof(string));
                Col("EXT2", typeof(string));
                Col("EXT3", typeof(string));
                Col("EXT4", typeof(string));
            }

            public JC_PAGESRow AddJC_PAGESRow(int POS, string DOK, string TXT, string ANN, string THUMB,
                string EXT1, string EXT2, string EXT3, string EXT4)
            {
                return AddWith(new object[] { POS, DOK, TXT, ANN, THUMB, EXT1, EXT2, EXT3, EXT4 });
            }
        }

        public partial class JC_PAGESRow : DbRow
        {
            internal JC_PAGESRow(DataRowBuilder rb) : base(rb) { }

            public string DOK { get { return Get<string>("DOK"); } set { Set("DOK", value); } }
            public string THUMB { get { return Get<string>("THUMB"); } set { Set("THUMB", value); } }
        }
    }
}
