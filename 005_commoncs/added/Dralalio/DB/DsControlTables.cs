// Added for the build: the typed DataSet DsControlTables, whose designer code (.xsd/.Designer.cs)
// is not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsControlTables : DataSet
    {
        public DsControlTables()
        {
            DataSetName = "DsControlTables";
            Tables.Add(new ProjekteDataTable());
        }

        public ProjekteDataTable Projekte { get { return (ProjekteDataTable)Tables["Projekte"]; } }

        public partial class ProjekteDataTable : DbTable<ProjekteRow>
        {
            public ProjekteDataTable() : base("Projekte") { }

            protected override void InitColumns()
            {
                Col("Bezeichnung", typeof(string));
                Col("Nr", typeof(string));
                Col("Nr_Beschr", typeof(string));
            }

            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }
            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn Nr_BeschrColumn { get { return Columns["Nr_Beschr"]; } }

            public ProjekteRow NewProjekteRow() { return (ProjekteRow)NewRow(); }
            public void AddProjekteRow(ProjekteRow row) { Rows.Add(row); }
            public void RemoveProjekteRow(ProjekteRow row) { Rows.Remove(row); }
        }

        public partial class ProjekteRow : DbRow
        {
            internal ProjekteRow(DataRowBuilder rb) : base(rb) { }

            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }
            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Nr_Beschr { get { return Get<string>("Nr_Beschr"); } set { Set("Nr_Beschr", value); } }

            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsNr_BeschrNull() { return IsNull("Nr_Beschr"); }
            public void SetNr_BeschrNull() { SetNull("Nr_Beschr"); }
        }

    }
}
