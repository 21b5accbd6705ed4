// Added for the build: shared plumbing for the typed DataSets (namespaces Dralalio.DB and
// UAServiceDS) whose designer code (.xsd/.Designer.cs) is not in the snapshot. Tables and rows
// build on UAManagement.DataSets.TypedTable/TypedRow; the table adapters fill and update one
// table through the ODBC connection their callers hand them, with the values as OdbcParameters
// and Update through an OdbcDataAdapter with an OdbcCommandBuilder.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using UAManagement.DataSets;

namespace Dralalio.DB
{
    public abstract class DbTable<TRow> : TypedTable<TRow> where TRow : DataRow
    {
        protected DbTable(string tableName) : base(tableName) { }

        public int Count
        {
            get { return Rows.Count; }
        }

        protected DataColumn Key(params string[] columns)
        {
            DataColumn[] key = new DataColumn[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                key[i] = Columns[columns[i]];
            }
            PrimaryKey = key;
            return key[0];
        }

        protected TRow AddWith(object[] values)
        {
            TRow row = (TRow)NewRow();
            for (int i = 0; i < values.Length && i < Columns.Count; i++)
            {
                row[i] = values[i] ?? DBNull.Value;
            }
            Rows.Add(row);
            return row;
        }

        protected TRow FindWith(params object[] key)
        {
            return (TRow)Rows.Find(key);
        }
    }

    public static class DbSchema
    {
        /// <summary>
        /// Nests child rows under their parent row in the XML, as a DataSet read from nested XML
        /// does: a hidden auto-numbered PARENT_Id column in the parent, the same hidden column in
        /// the child, and the relation PARENT_CHILD.
        /// </summary>
        public static void Nest(DataSet ds, string parent, string child)
        {
            DataColumn pid = ds.Tables[parent].Columns[parent + "_Id"];
            if (pid == null)
            {
                pid = ds.Tables[parent].Columns.Add(parent + "_Id", typeof(int));
                pid.AutoIncrement = true;
                pid.ColumnMapping = MappingType.Hidden;
            }
            DataColumn cid = ds.Tables[child].Columns.Add(parent + "_Id", typeof(int));
            cid.ColumnMapping = MappingType.Hidden;
            ds.Relations.Add(new DataRelation(parent + "_" + child, pid, cid, false) { Nested = true });
        }

        /// <summary>Relates two tables by a key column without a constraint.</summary>
        public static void Link(DataSet ds, string parent, string parentColumn, string child, string childColumn)
        {
            ds.Relations.Add(new DataRelation(parent + "_" + child, ds.Tables[parent].Columns[parentColumn], ds.Tables[child].Columns[childColumn], false));
        }
    }

    public abstract class DbRow : TypedRow
    {
        protected DbRow(DataRowBuilder rb) : base(rb) { }

        // A typed string column that holds DBNull reads as an error in generated code; the
        // callers guard such reads with IsXNull where they expect NULL.
        protected void SetNull(string column)
        {
            this[column] = DBNull.Value;
        }
    }

    /// <summary>Fills and updates one table of a typed DataSet over ODBC.</summary>
    public abstract class DbTableAdapter : Component
    {
        private readonly string _tableName;

        protected DbTableAdapter(string tableName)
        {
            _tableName = tableName;
            ClearBeforeFill = true;
        }

        public OdbcConnection Connection { get; set; }

        public bool ClearBeforeFill { get; set; }

        /// <summary>Opens the adapter on a new connection to the given ODBC connect string.</summary>
        public string OdbcConnectString
        {
            get { return Connection == null ? null : Connection.ConnectionString; }
            set { Connection = new OdbcConnection(value); }
        }

        protected string TableName
        {
            get { return _tableName; }
        }

        /// <summary>Runs "SELECT * FROM table [where]" with the values as parameters (one ? each).</summary>
        protected int FillWhere(DataTable table, string where, params object[] values)
        {
            string sql = "SELECT * FROM " + _tableName + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where);
            return FillSql(table, sql, values);
        }

        protected int FillSql(DataTable table, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, Connection))
            {
                foreach (object v in values)
                {
                    cmd.Parameters.AddWithValue("?", v ?? DBNull.Value);
                }
                using (OdbcDataAdapter da = new OdbcDataAdapter(cmd))
                {
                    if (ClearBeforeFill)
                    {
                        table.Clear();
                    }
                    return da.Fill(table);
                }
            }
        }

        protected DataTable GetWhere(DataTable table, string where, params object[] values)
        {
            FillWhere(table, where, values);
            return table;
        }

        public virtual int Update(DataTable table)
        {
            using (OdbcDataAdapter da = UpdateAdapter(table))
            using (OdbcCommandBuilder cb = new OdbcCommandBuilder(da))
            {
                da.TableMappings.Add("Table", table.TableName);
                return da.Update(table);
            }
        }

        public virtual int Update(DataSet dataSet)
        {
            return Update(dataSet.Tables[_tableName]);
        }

        public virtual int Update(params DataRow[] rows)
        {
            if (rows.Length == 0)
            {
                return 0;
            }
            using (OdbcDataAdapter da = UpdateAdapter(rows[0].Table))
            using (OdbcCommandBuilder cb = new OdbcCommandBuilder(da))
            {
                da.TableMappings.Add("Table", rows[0].Table.TableName);
                return da.Update(rows);
            }
        }

        /// <summary>
        /// The adapter whose commands the command builder derives: it selects the columns that the
        /// database table and the DataTable have in common, so a table that holds only some of the
        /// table's columns (or extra ones of its own) writes those it has.
        /// </summary>
        private OdbcDataAdapter UpdateAdapter(DataTable table)
        {
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>();
            bool open = Connection.State == ConnectionState.Open;
            if (!open)
            {
                Connection.Open();
            }
            try
            {
                using (OdbcCommand cmd = new OdbcCommand("SELECT * FROM " + _tableName + " WHERE 1 = 0", Connection))
                using (OdbcDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (table.Columns.Contains(reader.GetName(i)))
                        {
                            columns.Add(reader.GetName(i));
                        }
                    }
                }
            }
            finally
            {
                if (!open)
                {
                    Connection.Close();
                }
            }
            return new OdbcDataAdapter("SELECT " + string.Join(", ", columns.ToArray()) + " FROM " + _tableName, Connection);
        }
    }
}
