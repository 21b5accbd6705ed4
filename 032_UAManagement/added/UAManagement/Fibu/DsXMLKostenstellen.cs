// Added for the build: the typed DataSets DsXMLKostenstellen and DsXMLKostenstellen2 (cost centre
// XML import/export of CKostenStelle and DlgKostenStellen), whose designer code is not in the
// snapshot. Tables and columns are the ones the callers use; DsXMLKostenstellen2 keeps the
// keywords of each cost centre in SCHLAGWOERTER, linked by KOSTENSTELLE.
using System;
using System.Data;
using UAManagement.DataSets;

namespace UAManagement.Fibu
{
    public class DsXMLKostenstellen : DataSet
    {
        public DsXMLKostenstellen()
        {
            DataSetName = "DsXMLKostenstellen";
            Kostenstellen = new KostenstellenDataTable();
            Tables.Add(Kostenstellen);
        }

        public KostenstellenDataTable Kostenstellen { get; private set; }

        public class KostenstellenDataTable : TypedTable<KostenstellenRow>
        {
            public KostenstellenDataTable() : base("Kostenstellen") { }

            protected override void InitColumns()
            {
                Col("KOSTENSTELLE", typeof(string));
                Col("BEZEICHNUNG", typeof(string));
            }

            public KostenstellenRow NewKostenstellenRow() { return (KostenstellenRow)NewRow(); }
        }

        public class KostenstellenRow : TypedRow
        {
            internal KostenstellenRow(DataRowBuilder rb) : base(rb) { }

            public string KOSTENSTELLE { get { return Get<string>("KOSTENSTELLE"); } set { Set("KOSTENSTELLE", value); } }
            public string BEZEICHNUNG { get { return Get<string>("BEZEICHNUNG"); } set { Set("BEZEICHNUNG", value); } }
        }
    }

    public class DsXMLKostenstellen2 : DataSet
    {
        public DsXMLKostenstellen2()
        {
            DataSetName = "DsXMLKostenstellen2";
            KOSTENSTELLEN = new KOSTENSTELLENDataTable();
            SCHLAGWOERTER = new SCHLAGWOERTERDataTable();
            Tables.Add(KOSTENSTELLEN);
            Tables.Add(SCHLAGWOERTER);
            Relations.Add(new DataRelation("KOSTENSTELLEN_SCHLAGWOERTER",
                KOSTENSTELLEN.Columns["KOSTENSTELLE"], SCHLAGWOERTER.Columns["KOSTENSTELLE"], false));
        }

        public KOSTENSTELLENDataTable KOSTENSTELLEN { get; private set; }
        public SCHLAGWOERTERDataTable SCHLAGWOERTER { get; private set; }

        public class KOSTENSTELLENDataTable : TypedTable<KOSTENSTELLENRow>
        {
            public KOSTENSTELLENDataTable() : base("KOSTENSTELLEN") { }

            protected override void InitColumns()
            {
                Col("KOSTENSTELLE", typeof(string));
                Col("BEZEICHNUNG", typeof(string));
            }

            public KOSTENSTELLENRow NewKOSTENSTELLENRow() { return (KOSTENSTELLENRow)NewRow(); }
        }

        public class KOSTENSTELLENRow : TypedRow
        {
            internal KOSTENSTELLENRow(DataRowBuilder rb) : base(rb) { }

            public string KOSTENSTELLE { get { return Get<string>("KOSTENSTELLE"); } set { Set("KOSTENSTELLE", value); } }
            public string BEZEICHNUNG { get { return Get<string>("BEZEICHNUNG"); } set { Set("BEZEICHNUNG", value); } }
        }

        public class SCHLAGWOERTERDataTable : TypedTable<SCHLAGWOERTERRow>
        {
            public SCHLAGWOERTERDataTable() : base("SCHLAGWOERTER") { }

            protected override void InitColumns()
            {
                Col("ID", typeof(string));
                Col("SCHLAGWORT", typeof(string));
                Col("KOSTENSTELLE", typeof(string));
            }

            public SCHLAGWOERTERRow NewSCHLAGWOERTERRow() { return (SCHLAGWOERTERRow)NewRow(); }

            public SCHLAGWOERTERRow AddSCHLAGWOERTERRow(string ID, string SCHLAGWORT, KOSTENSTELLENRow parentKOSTENSTELLENRow)
            {
                SCHLAGWOERTERRow row = NewSCHLAGWOERTERRow();
                row.ID = ID;
                row.SCHLAGWORT = SCHLAGWORT;
                if (parentKOSTENSTELLENRow != null)
                {
                    row.KOSTENSTELLE = parentKOSTENSTELLENRow.KOSTENSTELLE;
                }
                Rows.Add(row);
                return row;
            }
        }

        public class SCHLAGWOERTERRow : TypedRow
        {
            internal SCHLAGWOERTERRow(DataRowBuilder rb) : base(rb) { }

            public string ID { get { return Get<string>("ID"); } set { Set("ID", value); } }
            public string SCHLAGWORT { get { return Get<string>("SCHLAGWORT"); } set { Set("SCHLAGWORT", value); } }
            public string KOSTENSTELLE { get { return Get<string>("KOSTENSTELLE"); } set { Set("KOSTENSTELLE", value); } }
        }
    }
}
