// Added for the build: the typed DataSet DsPgmIni, whose designer code (.xsd/.Designer.cs) is not
// in the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsPgmIni : DataSet
    {
        public DsPgmIni()
        {
            DataSetName = "DsPgmIni";
            Tables.Add(new SYSPARA_DataTable());
        }

        public SYSPARA_DataTable SYSPARA_ { get { return (SYSPARA_DataTable)Tables["SYSPARA_"]; } }

        public partial class SYSPARA_DataTable : DbTable<SYSPARA_Row>
        {
            public SYSPARA_DataTable() : base("SYSPARA_") { }

            protected override void InitColumns()
            {
                Col("INT_WERT", typeof(int));
                Col("NAME", typeof(string));
            }

            public DataColumn INT_WERTColumn { get { return Columns["INT_WERT"]; } }
            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }

            public SYSPARA_Row NewSYSPARA_Row() { return (SYSPARA_Row)NewRow(); }
            public void AddSYSPARA_Row(SYSPARA_Row row) { Rows.Add(row); }
            public void RemoveSYSPARA_Row(SYSPARA_Row row) { Rows.Remove(row); }
        }

        public partial class SYSPARA_Row : DbRow
        {
            internal SYSPARA_Row(DataRowBuilder rb) : base(rb) { }

            public int INT_WERT { get { return Get<int>("INT_WERT"); } set { Set("INT_WERT", value); } }
            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }

            public bool IsINT_WERTNull() { return IsNull("INT_WERT"); }
            public void SetINT_WERTNull() { SetNull("INT_WERT"); }
            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
        }

    }
}

namespace Dralalio.DB.DsPgmIniTableAdapters
{
    public partial class SYSPARA_TableAdapter : DbTableAdapter
    {
        public SYSPARA_TableAdapter() : base("SYSPARA_") { }

        public virtual int Fill(Dralalio.DB.DsPgmIni.SYSPARA_DataTable dataTable)
        {
            return FillWhere(dataTable, "");
        }

    }
}

// Callers inside namespace Dralalio write DsPgmIniTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsPgmIniTableAdapters
{
    public class SYSPARA_TableAdapter : Dralalio.DB.DsPgmIniTableAdapters.SYSPARA_TableAdapter { }
}
