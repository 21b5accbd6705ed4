// Added for the build: the typed DataSet DsCSVProfile, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsCSVProfile : DataSet
    {
        public DsCSVProfile()
        {
            DataSetName = "DsCSVProfile";
            Tables.Add(new SYS_CSV_PROFILESDataTable());
        }

        public SYS_CSV_PROFILESDataTable SYS_CSV_PROFILES { get { return (SYS_CSV_PROFILESDataTable)Tables["SYS_CSV_PROFILES"]; } }

        public partial class SYS_CSV_PROFILESDataTable : DbTable<SYS_CSV_PROFILESRow>
        {
            public SYS_CSV_PROFILESDataTable() : base("SYS_CSV_PROFILES") { }

            protected override void InitColumns()
            {
                Col("BESCHREIBUNG", typeof(string));
                Col("KANZLEI_NR", typeof(int));
                Col("KUERZEL", typeof(string));
                Col("MAND_NR", typeof(int));
                Col("NAME", typeof(string));
                Col("TYPE", typeof(int));
                Col("XML_SETTINGS", typeof(string));
            }

            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn KANZLEI_NRColumn { get { return Columns["KANZLEI_NR"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn MAND_NRColumn { get { return Columns["MAND_NR"]; } }
            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
            public DataColumn TYPEColumn { get { return Columns["TYPE"]; } }
            public DataColumn XML_SETTINGSColumn { get { return Columns["XML_SETTINGS"]; } }

            public SYS_CSV_PROFILESRow NewSYS_CSV_PROFILESRow() { return (SYS_CSV_PROFILESRow)NewRow(); }
            public void AddSYS_CSV_PROFILESRow(SYS_CSV_PROFILESRow row) { Rows.Add(row); }
            public void RemoveSYS_CSV_PROFILESRow(SYS_CSV_PROFILESRow row) { Rows.Remove(row); }
        }

        public partial class SYS_CSV_PROFILESRow : DbRow
        {
            internal SYS_CSV_PROFILESRow(DataRowBuilder rb) : base(rb) { }

            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public int KANZLEI_NR { get { return Get<int>("KANZLEI_NR"); } set { Set("KANZLEI_NR", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public int MAND_NR { get { return Get<int>("MAND_NR"); } set { Set("MAND_NR", value); } }
            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
            public int TYPE { get { return Get<int>("TYPE"); } set { Set("TYPE", value); } }
            public string XML_SETTINGS { get { return Get<string>("XML_SETTINGS"); } set { Set("XML_SETTINGS", value); } }

            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsKANZLEI_NRNull() { return IsNull("KANZLEI_NR"); }
            public void SetKANZLEI_NRNull() { SetNull("KANZLEI_NR"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsMAND_NRNull() { return IsNull("MAND_NR"); }
            public void SetMAND_NRNull() { SetNull("MAND_NR"); }
            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
            public bool IsTYPENull() { return IsNull("TYPE"); }
            public void SetTYPENull() { SetNull("TYPE"); }
            public bool IsXML_SETTINGSNull() { return IsNull("XML_SETTINGS"); }
            public void SetXML_SETTINGSNull() { SetNull("XML_SETTINGS"); }
        }

    }
}

namespace Dralalio.DB.DsCSVProfileTableAdapters
{
    public partial class SYS_CSV_PROFILESTableAdapter : DbTableAdapter
    {
        public SYS_CSV_PROFILESTableAdapter() : base("SYS_CSV_PROFILES") { }

        public virtual int FillByPK(Dralalio.DB.DsCSVProfile.SYS_CSV_PROFILESDataTable dataTable, string name, string kuerzel, int type)
        {
            return FillWhere(dataTable, "NAME = ? AND KUERZEL = ? AND TYPE = ?", name, kuerzel, type);
        }

    }
}

// Callers inside namespace Dralalio write DsCSVProfileTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsCSVProfileTableAdapters
{
    public class SYS_CSV_PROFILESTableAdapter : Dralalio.DB.DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter { }
}
