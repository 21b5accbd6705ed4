using System;
using System.Data;

namespace common_cs
{
    /// <summary>
    /// Typed DataSet of the encrypted ini files (CryptIni): three tables of name/value pairs for
    /// strings, integers and dates. Own generated code that the snapshot lacks, written in the
    /// shape CryptIni uses (tables IniStr/IniInt/IniDate, columns Name and Wert).
    /// </summary>
    [Serializable]
    public class IniData : DataSet
    {
        public IniStrDataTable IniStr { get; private set; }
        public IniIntDataTable IniInt { get; private set; }
        public IniDateDataTable IniDate { get; private set; }

        public IniData()
        {
            DataSetName = "IniData";
            IniStr = new IniStrDataTable();
            IniInt = new IniIntDataTable();
            IniDate = new IniDateDataTable();
            Tables.Add(IniStr);
            Tables.Add(IniInt);
            Tables.Add(IniDate);
        }

        public abstract class IniTable<TRow, TValue> : DataTable where TRow : DataRow
        {
            protected IniTable(string name)
            {
                TableName = name;
                Columns.Add("Name", typeof(string));
                Columns.Add("Wert", typeof(TValue));
                PrimaryKey = new[] { Columns["Name"] };
            }

            protected TRow AddRow(string sName, TValue value)
            {
                DataRow r = NewRow();
                r["Name"] = sName;
                r["Wert"] = value;
                Rows.Add(r);
                return (TRow)r;
            }

            protected override Type GetRowType() { return typeof(TRow); }
        }

        public class IniStrRow : DataRow
        {
            internal IniStrRow(DataRowBuilder rb) : base(rb) { }
            public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }
            public string Wert { get { return this["Wert"] as string; } set { this["Wert"] = value; } }
        }

        public class IniIntRow : DataRow
        {
            internal IniIntRow(DataRowBuilder rb) : base(rb) { }
            public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }
            public int Wert { get { return (int)this["Wert"]; } set { this["Wert"] = value; } }
        }

        public class IniDateRow : DataRow
        {
            internal IniDateRow(DataRowBuilder rb) : base(rb) { }
            public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }
            public DateTime Wert { get { return (DateTime)this["Wert"]; } set { this["Wert"] = value; } }
        }

        public class IniStrDataTable : IniTable<IniStrRow, string>
        {
            public IniStrDataTable() : base("IniStr") { }
            public IniStrRow AddIniStrRow(string sName, string sWert) { return AddRow(sName, sWert); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new IniStrRow(builder); }
            protected override DataTable CreateInstance() { return new IniStrDataTable(); }
        }

        public class IniIntDataTable : IniTable<IniIntRow, int>
        {
            public IniIntDataTable() : base("IniInt") { }
            public IniIntRow AddIniIntRow(string sName, int nWert) { return AddRow(sName, nWert); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new IniIntRow(builder); }
            protected override DataTable CreateInstance() { return new IniIntDataTable(); }
        }

        public class IniDateDataTable : IniTable<IniDateRow, DateTime>
        {
            public IniDateDataTable() : base("IniDate") { }
            public IniDateRow AddIniDateRow(string sName, DateTime dtWert) { return AddRow(sName, dtWert); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new IniDateRow(builder); }
            protected override DataTable CreateInstance() { return new IniDateDataTable(); }
        }
    }
}
