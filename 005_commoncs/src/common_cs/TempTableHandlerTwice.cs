/*
 * Temp-table handler that can also make a second copy of its own table, named with a "_dup"
 * suffix, on the same connection. The copy is created on first access to DuplicatedTempTable.
 * Dispose drops the main table first and then the copy, if one was made.
 */
using Dralalio.Context;

namespace common_cs;

public class TempTableHandlerTwice: TempTableHandler
{
    private DBType _dbType;
    TempTableHandler _DuplicatedTempTable = null;
    public TempTableHandler DuplicatedTempTable
    {
        get
        {
            // The first access runs the create SQL. Later accesses return the same handler, so the
            // copy is made at most once.
            if (_DuplicatedTempTable == null)
            {
                var sTempTableName = TableName + "_dup";
            string sCreateCommand;
            string sDropCommand;
            BuildCreateDropFromView(_dbType, sTempTableName, TableName, out sCreateCommand, out sDropCommand);
            _DuplicatedTempTable = new TempTableHandler(sTempTableName, sCreateCommand, sDropCommand, _conn);
            }
            return _DuplicatedTempTable;
        }
    }


    public TempTableHandlerTwice(DBType dbType, string sTempTableName, string sCreateCommand, string sDropCommand, System.Data.Odbc.OdbcConnection conn) : base(sTempTableName, sCreateCommand,sDropCommand,conn)
    {
        _dbType = dbType;
    }
    
    public override void Dispose()
    {
        base.Dispose();
        // The null check covers the case where the copy was never requested.
        _DuplicatedTempTable?.Dispose();
    }
}
