// Added for the build: the typed DataSet DsScanConfig (scanner settings kept in an XML file), whose
// designer code (.xsd/.Designer.cs) is not in the snapshot. Tables, columns (with the types their
// values need), keys, relations and table adapters are the ones the callers use; the adapters read
// and write through the ODBC connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;
using Dralalio.DB;

namespace Dralalio.DB.ScannerConfig
{
    public partial class DsScanConfig : DataSet
    {
        public DsScanConfig()
        {
            DataSetName = "DsScanConfig";
            Tables.Add(new SYS_ScanConfigDataTable());
        }

        public SYS_ScanConfigDataTable SYS_ScanConfig { get { return (SYS_ScanConfigDataTable)Tables["SYS_ScanConfig"]; } }

        public partial class SYS_ScanConfigDataTable : DbTable<SYS_ScanConfigRow>
        {
            public SYS_ScanConfigDataTable() : base("SYS_ScanConfig") { }

            protected override void InitColumns()
            {
                Col("SCHLUESSEL", typeof(string));
                Col("WERT", typeof(string));
                Key("SCHLUESSEL");
            }

            public DataColumn SCHLUESSELColumn { get { return Columns["SCHLUESSEL"]; } }
            public DataColumn WERTColumn { get { return Columns["WERT"]; } }

            public SYS_ScanConfigRow NewSYS_ScanConfigRow() { return (SYS_ScanConfigRow)NewRow(); }
            public void AddSYS_ScanConfigRow(SYS_ScanConfigRow row) { Rows.Add(row); }
            public void RemoveSYS_ScanConfigRow(SYS_ScanConfigRow row) { Rows.Remove(row); }
            public SYS_ScanConfigRow FindBySCHLUESSEL(string SCHLUESSEL) { return FindWith(SCHLUESSEL); }
        }

        public partial class SYS_ScanConfigRow : DbRow
        {
            internal SYS_ScanConfigRow(DataRowBuilder rb) : base(rb) { }

            public string SCHLUESSEL { get { return Get<string>("SCHLUESSEL"); } set { Set("SCHLUESSEL", value); } }
            public string WERT { get { return Get<string>("WERT"); } set { Set("WERT", value); } }

            public bool IsSCHLUESSELNull() { return IsNull("SCHLUESSEL"); }
            public void SetSCHLUESSELNull() { SetNull("SCHLUESSEL"); }
            public bool IsWERTNull() { return IsNull("WERT"); }
            public void SetWERTNull() { SetNull("WERT"); }
        }

    }
}
