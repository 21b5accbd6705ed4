// Added for the build: the typed DataSet DSCustom_BW, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DSCustom_BW : DataSet
    {
        public DSCustom_BW()
        {
            DataSetName = "DSCustom_BW";
            Tables.Add(new SYS_BU_MAINDataTable());
            Tables.Add(new SYS_BU_SPLITDataTable());
        }

        public SYS_BU_MAINDataTable SYS_BU_MAIN { get { return (SYS_BU_MAINDataTable)Tables["SYS_BU_MAIN"]; } }
        public SYS_BU_SPLITDataTable SYS_BU_SPLIT { get { return (SYS_BU_SPLITDataTable)Tables["SYS_BU_SPLIT"]; } }

        public partial class SYS_BU_MAINDataTable : DbTable<SYS_BU_MAINRow>
        {
            public SYS_BU_MAINDataTable() : base("SYS_BU_MAIN") { }

            protected override void InitColumns()
            {
                Col("BELEGDATUM", typeof(System.DateTime));
                Col("BELEGFELD1", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BUTEXT", typeof(string));
                Col("GKONTO", typeof(long));
                Col("HEFT_ID", typeof(string));
                Col("KONTO", typeof(long));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("SL_BU", typeof(string));
                Col("WKZ", typeof(string));
            }

            public DataColumn BELEGDATUMColumn { get { return Columns["BELEGDATUM"]; } }
            public DataColumn BELEGFELD1Column { get { return Columns["BELEGFELD1"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KONTOColumn { get { return Columns["KONTO"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }

            public SYS_BU_MAINRow NewSYS_BU_MAINRow() { return (SYS_BU_MAINRow)NewRow(); }
            public void AddSYS_BU_MAINRow(SYS_BU_MAINRow row) { Rows.Add(row); }
            public void RemoveSYS_BU_MAINRow(SYS_BU_MAINRow row) { Rows.Remove(row); }
        }

        public partial class SYS_BU_MAINRow : DbRow
        {
            internal SYS_BU_MAINRow(DataRowBuilder rb) : base(rb) { }

            public System.DateTime BELEGDATUM { get { return Get<System.DateTime>("BELEGDATUM"); } set { Set("BELEGDATUM", value); } }
            public string BELEGFELD1 { get { return Get<string>("BELEGFELD1"); } set { Set("BELEGFELD1", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public long KONTO { get { return Get<long>("KONTO"); } set { Set("KONTO", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }

            public bool IsBELEGDATUMNull() { return IsNull("BELEGDATUM"); }
            public void SetBELEGDATUMNull() { SetNull("BELEGDATUM"); }
            public bool IsBELEGFELD1Null() { return IsNull("BELEGFELD1"); }
            public void SetBELEGFELD1Null() { SetNull("BELEGFELD1"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKONTONull() { return IsNull("KONTO"); }
            public void SetKONTONull() { SetNull("KONTO"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
        }

        public partial class SYS_BU_SPLITDataTable : DbTable<SYS_BU_SPLITRow>
        {
            public SYS_BU_SPLITDataTable() : base("SYS_BU_SPLIT") { }

            protected override void InitColumns()
            {
                Col("BRUTTO", typeof(double));
                Col("BUTEXT", typeof(string));
                Col("GKONTO", typeof(long));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("NETTO", typeof(double));
                Col("SL_BU", typeof(string));
            }

            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }

            public SYS_BU_SPLITRow NewSYS_BU_SPLITRow() { return (SYS_BU_SPLITRow)NewRow(); }
            public void AddSYS_BU_SPLITRow(SYS_BU_SPLITRow row) { Rows.Add(row); }
            public void RemoveSYS_BU_SPLITRow(SYS_BU_SPLITRow row) { Rows.Remove(row); }
        }

        public partial class SYS_BU_SPLITRow : DbRow
        {
            internal SYS_BU_SPLITRow(DataRowBuilder rb) : base(rb) { }

            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }

            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
        }

    }
}
