// Added for the build: the typed DataSet DsSYS_UEDIRS, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsSYS_UEDIRS : DataSet
    {
        public DsSYS_UEDIRS()
        {
            DataSetName = "DsSYS_UEDIRS";
            Tables.Add(new SYS_UEDIRSDataTable());
        }

        public SYS_UEDIRSDataTable SYS_UEDIRS { get { return (SYS_UEDIRSDataTable)Tables["SYS_UEDIRS"]; } }

        public partial class SYS_UEDIRSDataTable : DbTable<SYS_UEDIRSRow>
        {
            public SYS_UEDIRSDataTable() : base("SYS_UEDIRS") { }

            protected override void InitColumns()
            {
                Col("AUTOIMPORT", typeof(int));
                Col("BESCHREIBUNG", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("FIBU", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("KUERZEL", typeof(string));
                Col("MANDNR", typeof(int));
                Col("MODUL", typeof(int));
                Col("PATH", typeof(string));
            }

            public DataColumn AUTOIMPORTColumn { get { return Columns["AUTOIMPORT"]; } }
            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn FIBUColumn { get { return Columns["FIBU"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn MANDNRColumn { get { return Columns["MANDNR"]; } }
            public DataColumn MODULColumn { get { return Columns["MODUL"]; } }
            public DataColumn PATHColumn { get { return Columns["PATH"]; } }

            public SYS_UEDIRSRow NewSYS_UEDIRSRow() { return (SYS_UEDIRSRow)NewRow(); }
            public void AddSYS_UEDIRSRow(SYS_UEDIRSRow row) { Rows.Add(row); }
            public void RemoveSYS_UEDIRSRow(SYS_UEDIRSRow row) { Rows.Remove(row); }
        }

        public partial class SYS_UEDIRSRow : DbRow
        {
            internal SYS_UEDIRSRow(DataRowBuilder rb) : base(rb) { }

            public int AUTOIMPORT { get { return Get<int>("AUTOIMPORT"); } set { Set("AUTOIMPORT", value); } }
            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public int FIBU { get { return Get<int>("FIBU"); } set { Set("FIBU", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public int MANDNR { get { return Get<int>("MANDNR"); } set { Set("MANDNR", value); } }
            public int MODUL { get { return Get<int>("MODUL"); } set { Set("MODUL", value); } }
            public string PATH { get { return Get<string>("PATH"); } set { Set("PATH", value); } }

            public bool IsAUTOIMPORTNull() { return IsNull("AUTOIMPORT"); }
            public void SetAUTOIMPORTNull() { SetNull("AUTOIMPORT"); }
            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsFIBUNull() { return IsNull("FIBU"); }
            public void SetFIBUNull() { SetNull("FIBU"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsMANDNRNull() { return IsNull("MANDNR"); }
            public void SetMANDNRNull() { SetNull("MANDNR"); }
            public bool IsMODULNull() { return IsNull("MODUL"); }
            public void SetMODULNull() { SetNull("MODUL"); }
            public bool IsPATHNull() { return IsNull("PATH"); }
            public void SetPATHNull() { SetNull("PATH"); }
        }

    }
}

namespace Dralalio.DB.DsSYS_UEDIRSTableAdapters
{
    public partial class SYS_UEDIRSTableAdapter : DbTableAdapter
    {
        public SYS_UEDIRSTableAdapter() : base("SYS_UEDIRS") { }

        public virtual int Fill(Dralalio.DB.DsSYS_UEDIRS.SYS_UEDIRSDataTable dataTable)
        {
            return FillWhere(dataTable, "");
        }

    }
}

// Callers inside namespace Dralalio write DsSYS_UEDIRSTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsSYS_UEDIRSTableAdapters
{
    public class SYS_UEDIRSTableAdapter : Dralalio.DB.DsSYS_UEDIRSTableAdapters.SYS_UEDIRSTableAdapter { }
}
