// Added for the build: shared plumbing for the typed DataSets of UAManagement whose designer code
// (.xsd/.Designer.cs) is not in the snapshot. A generated typed DataSet gives each table a class
// derived from TypedTableBase<TRow> and each row a DataRow subclass with typed properties and
// IsXNull/SetXNull methods; these bases do the same with less code.
using System;
using System.Data;
using System.Reflection;

namespace UAManagement.DataSets
{
    public abstract class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedTable(string tableName)
        {
            TableName = tableName;
            BeginInit();
            InitColumns();
            EndInit();
        }

        protected abstract void InitColumns();

        protected DataColumn Col(string name, Type type)
        {
            DataColumn c = new DataColumn(name, type, null, MappingType.Element);
            Columns.Add(c);
            return c;
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }

        protected override DataTable CreateInstance()
        {
            return (DataTable)Activator.CreateInstance(GetType());
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }
    }

    public abstract class TypedRow : DataRow
    {
        protected TypedRow(DataRowBuilder rb) : base(rb)
        {
        }

        protected T Get<T>(string column)
        {
            object o = this[column];
            if (o == DBNull.Value)
            {
                throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
            }
            return (T)o;
        }

        protected void Set(string column, object value)
        {
            this[column] = value ?? DBNull.Value;
        }
    }
}
