// Added for the build: the typed DataSet DSAdataErfassung (ADATA lookup lists of the input masks,
// filled by CAdata_Func), whose designer code (.xsd/.Designer.cs) is not in the snapshot. Tables,
// columns (with the types their values need), keys, relations and table adapters are the ones the
// callers use; the adapters read and write through the ODBC connection the callers hand them
// (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DSAdataErfassung : DataSet
    {
        public DSAdataErfassung()
        {
            DataSetName = "DSAdataErfassung";
            Tables.Add(new BKZDataTable());
            Tables.Add(new KSTDataTable());
            Tables.Add(new KTRDataTable());
            Tables.Add(new MWDataTable());
            Tables.Add(new RADataTable());
            Tables.Add(new SADataTable());
            Tables.Add(new WKZDataTable());
            Tables.Add(new ZKZDataTable());
        }

        public BKZDataTable BKZ { get { return (BKZDataTable)Tables["BKZ"]; } }
        public KSTDataTable KST { get { return (KSTDataTable)Tables["KST"]; } }
        public KTRDataTable KTR { get { return (KTRDataTable)Tables["KTR"]; } }
        public MWDataTable MW { get { return (MWDataTable)Tables["MW"]; } }
        public RADataTable RA { get { return (RADataTable)Tables["RA"]; } }
        public SADataTable SA { get { return (SADataTable)Tables["SA"]; } }
        public WKZDataTable WKZ { get { return (WKZDataTable)Tables["WKZ"]; } }
        public ZKZDataTable ZKZ { get { return (ZKZDataTable)Tables["ZKZ"]; } }

        public partial class BKZDataTable : DbTable<BKZRow>
        {
            public BKZDataTable() : base("BKZ") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Value", typeof(string));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }

            public BKZRow NewBKZRow() { return (BKZRow)NewRow(); }
            public void AddBKZRow(BKZRow row) { Rows.Add(row); }
            public void RemoveBKZRow(BKZRow row) { Rows.Remove(row); }
        }

        public partial class BKZRow : DbRow
        {
            internal BKZRow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
        }

        public partial class KSTDataTable : DbTable<KSTRow>
        {
            public KSTDataTable() : base("KST") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Bezeichnung", typeof(string));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }

            public KSTRow NewKSTRow() { return (KSTRow)NewRow(); }
            public void AddKSTRow(KSTRow row) { Rows.Add(row); }
            public void RemoveKSTRow(KSTRow row) { Rows.Remove(row); }
        }

        public partial class KSTRow : DbRow
        {
            internal KSTRow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
        }

        public partial class KTRDataTable : DbTable<KTRRow>
        {
            public KTRDataTable() : base("KTR") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Bezeichnung", typeof(string));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }

            public KTRRow NewKTRRow() { return (KTRRow)NewRow(); }
            public void AddKTRRow(KTRRow row) { Rows.Add(row); }
            public void RemoveKTRRow(KTRRow row) { Rows.Remove(row); }
        }

        public partial class KTRRow : DbRow
        {
            internal KTRRow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
        }

        public partial class MWDataTable : DbTable<MWRow>
        {
            public MWDataTable() : base("MW") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Bezeichnung", typeof(string));
                Col("Percent", typeof(double));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }
            public DataColumn PercentColumn { get { return Columns["Percent"]; } }

            public MWRow NewMWRow() { return (MWRow)NewRow(); }
            public void AddMWRow(MWRow row) { Rows.Add(row); }
            public void RemoveMWRow(MWRow row) { Rows.Remove(row); }
        }

        public partial class MWRow : DbRow
        {
            internal MWRow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }
            public double Percent { get { return Get<double>("Percent"); } set { Set("Percent", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
            public bool IsPercentNull() { return IsNull("Percent"); }
            public void SetPercentNull() { SetNull("Percent"); }
        }

        public partial class RADataTable : DbTable<RARow>
        {
            public RADataTable() : base("RA") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Value", typeof(string));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }

            public RARow NewRARow() { return (RARow)NewRow(); }
            public void AddRARow(RARow row) { Rows.Add(row); }
            public void RemoveRARow(RARow row) { Rows.Remove(row); }
        }

        public partial class RARow : DbRow
        {
            internal RARow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
        }

        public partial class SADataTable : DbTable<SARow>
        {
            public SADataTable() : base("SA") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Value", typeof(string));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }

            public SARow NewSARow() { return (SARow)NewRow(); }
            public void AddSARow(SARow row) { Rows.Add(row); }
            public void RemoveSARow(SARow row) { Rows.Remove(row); }
        }

        public partial class SARow : DbRow
        {
            internal SARow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
        }

        public partial class WKZDataTable : DbTable<WKZRow>
        {
            public WKZDataTable() : base("WKZ") { }

            protected override void InitColumns()
            {
                Col("Kuerzel", typeof(string));
                Col("Bezeichnung", typeof(string));
            }

            public DataColumn KuerzelColumn { get { return Columns["Kuerzel"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }

            public WKZRow NewWKZRow() { return (WKZRow)NewRow(); }
            public void AddWKZRow(WKZRow row) { Rows.Add(row); }
            public void RemoveWKZRow(WKZRow row) { Rows.Remove(row); }
        }

        public partial class WKZRow : DbRow
        {
            internal WKZRow(DataRowBuilder rb) : base(rb) { }

            public string Kuerzel { get { return Get<string>("Kuerzel"); } set { Set("Kuerzel", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }

            public bool IsKuerzelNull() { return IsNull("Kuerzel"); }
            public void SetKuerzelNull() { SetNull("Kuerzel"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
        }

        public partial class ZKZDataTable : DbTable<ZKZRow>
        {
            public ZKZDataTable() : base("ZKZ") { }

            protected override void InitColumns()
            {
                Col("Nr", typeof(string));
                Col("Value", typeof(string));
            }

            public DataColumn NrColumn { get { return Columns["Nr"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }

            public ZKZRow NewZKZRow() { return (ZKZRow)NewRow(); }
            public void AddZKZRow(ZKZRow row) { Rows.Add(row); }
            public void RemoveZKZRow(ZKZRow row) { Rows.Remove(row); }
        }

        public partial class ZKZRow : DbRow
        {
            internal ZKZRow(DataRowBuilder rb) : base(rb) { }

            public string Nr { get { return Get<string>("Nr"); } set { Set("Nr", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }

            public bool IsNrNull() { return IsNull("Nr"); }
            public void SetNrNull() { SetNull("Nr"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
        }

    }
}
