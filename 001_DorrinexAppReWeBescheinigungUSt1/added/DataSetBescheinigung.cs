// Added for the build: the typed DataSet "DataSetBescheinigung" of this app (its .xsd and generated code are
// not in the snapshot), written from its callers (BescheinigungBO.cs, Main.cs, Main.Designer.cs). Column order
// as Main.cs reads the rows: 0 Kontonummer, 1 Name, 2 Bauleistungen, 3 Gebäudereinigungsleistungen,
// 4 Steuernummer, 5 UStID, 6 Gültigkeit, 7 Dateiverknüpfung, 8 ID.
using System;
using System.Data;

namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    public class DataSetBescheinigung : DataSet
    {
        public DataSetBescheinigung()
        {
            DataSetName = "DataSetBescheinigung";
            DataTableBescheinigung = new DataTableBescheinigungDataTable();
            Tables.Add(DataTableBescheinigung);
        }

        public DataTableBescheinigungDataTable DataTableBescheinigung { get; }

        public class DataTableBescheinigungDataTable : DataTable
        {
            public DataTableBescheinigungDataTable() : base("DataTableBescheinigung")
            {
                Columns.Add("Kontonummer", typeof(ulong));
                Columns.Add("Name", typeof(string));
                Columns.Add("Bauleistungen", typeof(bool));
                Columns.Add("Gebäudereinigungsleistungen", typeof(bool));
                Columns.Add("Steuernummer", typeof(string));
                Columns.Add("UStID", typeof(string));
                Columns.Add("Gültigkeit", typeof(DateTime));
                Columns.Add("Dateiverknüpfung", typeof(string));
                Columns.Add("ID", typeof(string));
            }

            protected override Type GetRowType() => typeof(DataTableBescheinigungRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataTableBescheinigungRow(builder);
            protected override DataTable CreateInstance() => new DataTableBescheinigungDataTable();

            public DataTableBescheinigungRow NewDataTableBescheinigungRow() => (DataTableBescheinigungRow)NewRow();
            public void AddDataTableBescheinigungRow(DataTableBescheinigungRow row) => Rows.Add(row);
        }

        public class DataTableBescheinigungRow : DataRow
        {
            internal DataTableBescheinigungRow(DataRowBuilder builder) : base(builder) { }

            public ulong Kontonummer { get => (ulong)this["Kontonummer"]; set => this["Kontonummer"] = value; }
            public string Name { get => (string)this["Name"]; set => this["Name"] = value; }
            public bool Bauleistungen { get => (bool)this["Bauleistungen"]; set => this["Bauleistungen"] = value; }
            public bool Gebäudereinigungsleistungen { get => (bool)this["Gebäudereinigungsleistungen"]; set => this["Gebäudereinigungsleistungen"] = value; }
            public string Steuernummer { get => (string)this["Steuernummer"]; set => this["Steuernummer"] = value; }
            public string UStID { get => (string)this["UStID"]; set => this["UStID"] = value; }
            public DateTime Gültigkeit { get => (DateTime)this["Gültigkeit"]; set => this["Gültigkeit"] = value; }
            public string Dateiverknüpfung { get => (string)this["Dateiverknüpfung"]; set => this["Dateiverknüpfung"] = value; }
            public string ID { get => (string)this["ID"]; set => this["ID"] = value; }
        }
    }
}
