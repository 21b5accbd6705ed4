// Added for the build: the typed DataSet DsWatchArc, whose designer code (.xsd/.Designer.cs) is not
// in the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsWatchArc : DataSet
    {
        public DsWatchArc()
        {
            DataSetName = "DsWatchArc";
            Tables.Add(new dtDefDataTable());
            Tables.Add(new dtInitDataTable());
        }

        public dtDefDataTable dtDef { get { return (dtDefDataTable)Tables["dtDef"]; } }
        public dtInitDataTable dtInit { get { return (dtInitDataTable)Tables["dtInit"]; } }

        public partial class dtDefDataTable : DbTable<dtDefRow>
        {
            public dtDefDataTable() : base("dtDef") { }

            protected override void InitColumns()
            {
                Col("TAG", typeof(string));
                Col("ART", typeof(string));
                Col("LAENGE", typeof(int));
                Col("FELDNAME", typeof(string));
            }

            public DataColumn TAGColumn { get { return Columns["TAG"]; } }
            public DataColumn ARTColumn { get { return Columns["ART"]; } }
            public DataColumn LAENGEColumn { get { return Columns["LAENGE"]; } }
            public DataColumn FELDNAMEColumn { get { return Columns["FELDNAME"]; } }

            public dtDefRow NewdtDefRow() { return (dtDefRow)NewRow(); }
            public void AdddtDefRow(dtDefRow row) { Rows.Add(row); }
            public void RemovedtDefRow(dtDefRow row) { Rows.Remove(row); }
            public dtDefRow AdddtDefRow(string TAG, string ART, int LAENGE, string FELDNAME)
            {
                dtDefRow row = NewdtDefRow();
                row["TAG"] = (object)TAG ?? System.DBNull.Value;
                row["ART"] = (object)ART ?? System.DBNull.Value;
                row["LAENGE"] = LAENGE;
                row["FELDNAME"] = (object)FELDNAME ?? System.DBNull.Value;
                Rows.Add(row);
                return row;
            }
        }

        public partial class dtDefRow : DbRow
        {
            internal dtDefRow(DataRowBuilder rb) : base(rb) { }

            public string TAG { get { return Get<string>("TAG"); } set { Set("TAG", value); } }
            public string ART { get { return Get<string>("ART"); } set { Set("ART", value); } }
            public int LAENGE { get { return Get<int>("LAENGE"); } set { Set("LAENGE", value); } }
            public string FELDNAME { get { return Get<string>("FELDNAME"); } set { Set("FELDNAME", value); } }

            public bool IsTAGNull() { return IsNull("TAG"); }
            public void SetTAGNull() { SetNull("TAG"); }
            public bool IsARTNull() { return IsNull("ART"); }
            public void SetARTNull() { SetNull("ART"); }
            public bool IsLAENGENull() { return IsNull("LAENGE"); }
            public void SetLAENGENull() { SetNull("LAENGE"); }
            public bool IsFELDNAMENull() { return IsNull("FELDNAME"); }
            public void SetFELDNAMENull() { SetNull("FELDNAME"); }
        }

        public partial class dtInitDataTable : DbTable<dtInitRow>
        {
            public dtInitDataTable() : base("dtInit") { }

            protected override void InitColumns()
            {
                Col("ARO", typeof(string));
            }

            public DataColumn AROColumn { get { return Columns["ARO"]; } }

            public dtInitRow NewdtInitRow() { return (dtInitRow)NewRow(); }
            public void AdddtInitRow(dtInitRow row) { Rows.Add(row); }
            public void RemovedtInitRow(dtInitRow row) { Rows.Remove(row); }
        }

        public partial class dtInitRow : DbRow
        {
            internal dtInitRow(DataRowBuilder rb) : base(rb) { }

            public string ARO { get { return Get<string>("ARO"); } set { Set("ARO", value); } }

            public bool IsARONull() { return IsNull("ARO"); }
            public void SetARONull() { SetNull("ARO"); }
        }

    }
}
