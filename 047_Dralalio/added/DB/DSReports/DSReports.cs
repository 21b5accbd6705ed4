// Added for the build: the report table Pruefbericht of the typed DataSet DSReports (CRPMessages,
// CReportPruef), whose designer code (.xsd/.Designer.cs) is not in the snapshot. Tables, columns
// (with the types their values need), keys, relations and table adapters are the ones the callers
// use; the adapters read and write through the ODBC connection the callers hand them (DbSupport.cs
// in common_cs).
using System;
using System.Data;
using Dralalio.DB;

namespace Dralalio.DB.DSReports
{
    public partial class PruefberichtDataTable : DbTable<PruefberichtRow>
    {
        public PruefberichtDataTable() : base("Pruefbericht") { }

        protected override void InitColumns()
        {
            Col("Belegnr", typeof(string));
            Col("Betrag", typeof(string));
            Col("Datum", typeof(System.DateTime));
            Col("Ergebnis", typeof(string));
            Col("Konto", typeof(long));
            Col("Lieferant", typeof(string));
        }

        public DataColumn BelegnrColumn { get { return Columns["Belegnr"]; } }
        public DataColumn BetragColumn { get { return Columns["Betrag"]; } }
        public DataColumn DatumColumn { get { return Columns["Datum"]; } }
        public DataColumn ErgebnisColumn { get { return Columns["Ergebnis"]; } }
        public DataColumn KontoColumn { get { return Columns["Konto"]; } }
        public DataColumn LieferantColumn { get { return Columns["Lieferant"]; } }

        public PruefberichtRow NewPruefberichtRow() { return (PruefberichtRow)NewRow(); }
        public void AddPruefberichtRow(PruefberichtRow row) { Rows.Add(row); }
        public void RemovePruefberichtRow(PruefberichtRow row) { Rows.Remove(row); }
    }

    public partial class PruefberichtRow : DbRow
    {
        internal PruefberichtRow(DataRowBuilder rb) : base(rb) { }

        public string Belegnr { get { return Get<string>("Belegnr"); } set { Set("Belegnr", value); } }
        public string Betrag { get { return Get<string>("Betrag"); } set { Set("Betrag", value); } }
        public System.DateTime Datum { get { return Get<System.DateTime>("Datum"); } set { Set("Datum", value); } }
        public string Ergebnis { get { return Get<string>("Ergebnis"); } set { Set("Ergebnis", value); } }
        public long Konto { get { return Get<long>("Konto"); } set { Set("Konto", value); } }
        public string Lieferant { get { return Get<string>("Lieferant"); } set { Set("Lieferant", value); } }

        public bool IsBelegnrNull() { return IsNull("Belegnr"); }
        public void SetBelegnrNull() { SetNull("Belegnr"); }
        public bool IsBetragNull() { return IsNull("Betrag"); }
        public void SetBetragNull() { SetNull("Betrag"); }
        public bool IsDatumNull() { return IsNull("Datum"); }
        public void SetDatumNull() { SetNull("Datum"); }
        public bool IsErgebnisNull() { return IsNull("Ergebnis"); }
        public void SetErgebnisNull() { SetNull("Ergebnis"); }
        public bool IsKontoNull() { return IsNull("Konto"); }
        public void SetKontoNull() { SetNull("Konto"); }
        public bool IsLieferantNull() { return IsNull("Lieferant"); }
        public void SetLieferantNull() { SetNull("Lieferant"); }
    }
}
