// Added for the build: the typed DataSet "DataSetFreistellung" of this app (its .xsd and generated code are
// not in the snapshot), written from its callers (FreistellungBO.cs, Main.cs). Column order as Main.cs reads
// the rows: 0 Kontonummer, 1 Kurzbezeichnung, 2 GueltigVon, 3 GueltigBis, 4 Sicherheitsnummer, 5 Projekt,
// 6 Dateiverknüpfung, 7 ID.
using System;
using System.Data;

namespace Dorrinex.App.ReWe.FreistellungBauabzugsteuer
{
    public class DataSetFreistellung : DataSet
    {
        public DataSetFreistellung()
        {
            DataSetName = "DataSetFreistellung";
            DataTableFreistellung = new DataTableFreistellungDataTable();
            Tables.Add(DataTableFreistellung);
        }

        public DataTableFreistellungDataTable DataTableFreistellung { get; }

        public class DataTableFreistellungDataTable : DataTable
        {
            public DataTableFreistellungDataTable() : base("DataTableFreistellung")
            {
                Columns.Add("Kontonummer", typeof(ulong));
                Columns.Add("Kurzbezeichnung", typeof(string));
                Columns.Add("GueltigVon", typeof(DateTime));
                Columns.Add("GueltigBis", typeof(DateTime));
                Columns.Add("Sicherheitsnummer", typeof(string));
                Columns.Add("Projekt", typeof(string));
                Columns.Add("Dateiverknüpfung", typeof(string));
                Columns.Add("ID", typeof(string));
            }

            protected override Type GetRowType() => typeof(DataTableFreistellungRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataTableFreistellungRow(builder);
            protected override DataTable CreateInstance() => new DataTableFreistellungDataTable();

            public DataTableFreistellungRow NewDataTableFreistellungRow() => (DataTableFreistellungRow)NewRow();
            public void AddDataTableFreistellungRow(DataTableFreistellungRow row) => Rows.Add(row);
        }

        public class DataTableFreistellungRow : DataRow
        {
            internal DataTableFreistellungRow(DataRowBuilder builder) : base(builder) { }

            public ulong Kontonummer { get => (ulong)this["Kontonummer"]; set => this["Kontonummer"] = value; }
            public string Kurzbezeichnung { get => (string)this["Kurzbezeichnung"]; set => this["Kurzbezeichnung"] = value; }
            public DateTime GueltigVon { get => (DateTime)this["GueltigVon"]; set => this["GueltigVon"] = value; }
            public DateTime GueltigBis { get => (DateTime)this["GueltigBis"]; set => this["GueltigBis"] = value; }
            public string Sicherheitsnummer { get => (string)this["Sicherheitsnummer"]; set => this["Sicherheitsnummer"] = value; }
            public string Projekt { get => (string)this["Projekt"]; set => this["Projekt"] = value; }
            public string Dateiverknüpfung { get => (string)this["Dateiverknüpfung"]; set => this["Dateiverknüpfung"] = value; }
            public string ID { get => (string)this["ID"]; set => this["ID"] = value; }
        }
    }
}
