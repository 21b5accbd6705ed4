// Added for the build: the typed DataSet DsBenutzer, whose designer code (.xsd/.Designer.cs) is not
// in the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsBenutzer : DataSet
    {
        public DsBenutzer()
        {
            DataSetName = "DsBenutzer";
            Tables.Add(new BENUTZERDataTable());
        }

        public BENUTZERDataTable BENUTZER { get { return (BENUTZERDataTable)Tables["BENUTZER"]; } }

        public partial class BENUTZERDataTable : DbTable<BENUTZERRow>
        {
            public BENUTZERDataTable() : base("BENUTZER") { }

            protected override void InitColumns()
            {
                Col("FIBUPWD", typeof(string));
                Col("FIBUUSER", typeof(string));
            }

            public DataColumn FIBUPWDColumn { get { return Columns["FIBUPWD"]; } }
            public DataColumn FIBUUSERColumn { get { return Columns["FIBUUSER"]; } }

            public BENUTZERRow NewBENUTZERRow() { return (BENUTZERRow)NewRow(); }
            public void AddBENUTZERRow(BENUTZERRow row) { Rows.Add(row); }
            public void RemoveBENUTZERRow(BENUTZERRow row) { Rows.Remove(row); }
        }

        public partial class BENUTZERRow : DbRow
        {
            internal BENUTZERRow(DataRowBuilder rb) : base(rb) { }

            public string FIBUPWD { get { return Get<string>("FIBUPWD"); } set { Set("FIBUPWD", value); } }
            public string FIBUUSER { get { return Get<string>("FIBUUSER"); } set { Set("FIBUUSER", value); } }

            public bool IsFIBUPWDNull() { return IsNull("FIBUPWD"); }
            public void SetFIBUPWDNull() { SetNull("FIBUPWD"); }
            public bool IsFIBUUSERNull() { return IsNull("FIBUUSER"); }
            public void SetFIBUUSERNull() { SetNull("FIBUUSER"); }
        }

    }
}

namespace Dralalio.DB.DsBenutzerTableAdapters
{
    public partial class BENUTZERTableAdapter : DbTableAdapter
    {
        public BENUTZERTableAdapter() : base("BENUTZER") { }

        public virtual int FillByKuerzel(Dralalio.DB.DsBenutzer.BENUTZERDataTable dataTable, string kuerzel)
        {
            return FillWhere(dataTable, "KUERZEL = ?", kuerzel);
        }

    }
}

// Callers inside namespace Dralalio write DsBenutzerTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsBenutzerTableAdapters
{
    public class BENUTZERTableAdapter : Dralalio.DB.DsBenutzerTableAdapters.BENUTZERTableAdapter { }
}
