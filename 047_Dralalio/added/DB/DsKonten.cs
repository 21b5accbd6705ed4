// Added for the build: the typed DataSet DsKonten, whose designer code (.xsd/.Designer.cs) is not
// in the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsKonten : DataSet
    {
        public DsKonten()
        {
            DataSetName = "DsKonten";
            Tables.Add(new KONTENDataTable());
        }

        public KONTENDataTable KONTEN { get { return (KONTENDataTable)Tables["KONTEN"]; } }

        public partial class KONTENDataTable : DbTable<KONTENRow>
        {
            public KONTENDataTable() : base("KONTEN") { }

            protected override void InitColumns()
            {
                Col("BESCHREIBUNG", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("FIBU", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("MANDNR", typeof(int));
                Col("NR", typeof(long));
            }

            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn FIBUColumn { get { return Columns["FIBU"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn MANDNRColumn { get { return Columns["MANDNR"]; } }
            public DataColumn NRColumn { get { return Columns["NR"]; } }

            public KONTENRow NewKONTENRow() { return (KONTENRow)NewRow(); }
            public void AddKONTENRow(KONTENRow row) { Rows.Add(row); }
            public void RemoveKONTENRow(KONTENRow row) { Rows.Remove(row); }
        }

        public partial class KONTENRow : DbRow
        {
            internal KONTENRow(DataRowBuilder rb) : base(rb) { }

            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public int FIBU { get { return Get<int>("FIBU"); } set { Set("FIBU", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public int MANDNR { get { return Get<int>("MANDNR"); } set { Set("MANDNR", value); } }
            public long NR { get { return Get<long>("NR"); } set { Set("NR", value); } }

            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsFIBUNull() { return IsNull("FIBU"); }
            public void SetFIBUNull() { SetNull("FIBU"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsMANDNRNull() { return IsNull("MANDNR"); }
            public void SetMANDNRNull() { SetNull("MANDNR"); }
            public bool IsNRNull() { return IsNull("NR"); }
            public void SetNRNull() { SetNull("NR"); }
        }

    }
}

namespace Dralalio.DB.DsKontenTableAdapters
{
    public partial class KONTENTableAdapter : DbTableAdapter
    {
        public KONTENTableAdapter() : base("KONTEN") { }

        public virtual int FillByMandNrKanzleiModus(Dralalio.DB.DsKonten.KONTENDataTable dataTable, int mandNr)
        {
            return FillWhere(dataTable, "MANDNR = ?", mandNr);
        }

        public virtual int FillByMandKanzleiBetriebNr(Dralalio.DB.DsKonten.KONTENDataTable dataTable, int mandNr, int kanzlei, int betriebNr)
        {
            return FillWhere(dataTable, "MANDNR = ? AND KANZLEI = ? AND BETRIEBNR = ?", mandNr, kanzlei, betriebNr);
        }

    }
}
