/*
 * Creates a temporary table on an ODBC connection when constructed and drops it again on Dispose.
 * The static factories build SQL for the given database type. For MSSQL the name gets a '#' prefix
 * and SELECT INTO is used; for other types CREATE TEMPORARY TABLE is used. A GUID suffix gives
 * each instance its own table name. The folder-view factory returns the TempTableHandlerTwice
 * subclass for MySQL. The connection must stay open until Dispose, because the drop only runs on
 * an open connection.
 */
using System;
using Dralalio.Context;

namespace common_cs;

public class TempTableHandler : IDisposable
{
    protected string _sTempTableName;
    protected string _dropTableCommand;
    protected System.Data.Odbc.OdbcConnection _conn;

    public TempTableHandler(string sTempTableName, string sCreateCommand, string sDropCommand, System.Data.Odbc.OdbcConnection conn)
    {
        _sTempTableName = sTempTableName;
        _dropTableCommand = sDropCommand;
        _conn = conn;
        // The create statement runs right here. If it throws, no handler object exists, so nothing
        // will try to drop the table later.
        new System.Data.Odbc.OdbcCommand(sCreateCommand, _conn).ExecuteNonQuery();
    }

    public string TableName { get { return _sTempTableName; } }

    #region Helpers
    
    public static TempTableHandler Create_TAB_V_KUERZEL_ORDNER_EXT(DBType dbType, string sKuerzel, System.Data.Odbc.OdbcConnection conn)
    {
        // Keeps only letters, digits and underscores, because the value is pasted into both the
        // table name and the view name.
        sKuerzel = SanitizeIdentifierPart(sKuerzel);
        // The "N" format gives 32 hex digits with no hyphens, so the name stays a plain
        // identifier.
        var sTempTableName1 = $"TAB_V_{sKuerzel}_ORDNER_EXT_{Guid.NewGuid().ToString("N")}";
        var sTempTableName = sTempTableName1;
        string sCreateCommand;
        // This holds the source view the table copies, not a drop statement. For StrKuerzel "ab"
        // it is V_ab_ORDNER_EXT. The real drop statement comes back as sDropCommand2.
        var sDropCommand = $"V_{sKuerzel}_ORDNER_EXT";
        if (dbType == DBType.MSSQL) 
            sTempTableName = "#" + sTempTableName1;

        BuildCreateDropFromView(dbType, sTempTableName, sDropCommand, out sCreateCommand, out var sDropCommand2);
        if (dbType == DBType.MySQL)
            return new TempTableHandlerTwice(dbType, sTempTableName, sCreateCommand, sDropCommand2, conn);
        return new TempTableHandler(sTempTableName, sCreateCommand, sDropCommand2, conn);
    }

    private static string SanitizeIdentifierPart(string sPart)
    {
        // A null or empty input is returned unchanged. An input such as "a-b 1" becomes "ab1".
        if (string.IsNullOrEmpty(sPart))
            return sPart;
        var sb = new System.Text.StringBuilder(sPart.Length);
        foreach (var ch in sPart)
        {
            if (char.IsLetterOrDigit(ch) || ch == '_')
                sb.Append(ch);
        }
        return sb.ToString();
    }
    
    protected static void BuildCreateDropFromView(DBType dbType, string tmpTableName, string sSrcTabOrView,
        out string createCommand, out string dropCommand)
    {
        // SELECT INTO creates and fills the table in one statement. The other branch uses the same
        // create-from-select pattern.
        if (dbType == DBType.MSSQL)
            createCommand = $"SELECT * INTO {tmpTableName} FROM {sSrcTabOrView}";
        else
            createCommand = $"CREATE TEMPORARY TABLE {tmpTableName} SELECT * FROM {sSrcTabOrView}";


            // The drop statement is the same for every database type.
            dropCommand = "drop table " + tmpTableName;
    }

    /// <summary>
    /// Copies the rows of SYS_SUCHTAB whose folder has AUTO_OCR=1 and which have no OCR record. The
    /// left join and the "DOC_UID is null" test pick out the rows without a match. FT holds only
    /// the first five characters of VOLLTEXT.
    /// </summary>
    public static TempTableHandler Create_TAB_NO_OCR_DOCS(DBType dbType, System.Data.Odbc.OdbcConnection conn)
    {
        var sTempTableName = $"TAB_V_NO_OCR_DOCS_{Guid.NewGuid().ToString("N")}";
        string sCreateCommand;
        switch (dbType)
        {
            case DBType.MSSQL:
                sTempTableName = "#" + sTempTableName;
                sCreateCommand = "SELECT * INTO " + sTempTableName + " from (\r\n" +
                                 "select SYS_SUCHTAB.UID_HEFT, SYS_SUCHTAB.UID_THIS, CAST(SYS_SUCHTAB.VOLLTEXT as VARCHAR(5))  as FT, SYS_SUCHTAB.ARO \r\n" +
                                 "from SYS_SUCHTAB \r\n" +
                                 "left join SYS_ARC_DOC_OCR on SYS_SUCHTAB.UID_THIS=SYS_ARC_DOC_OCR.DOC_UID \r\n" +
                                 "inner join ORDNER on SYS_SUCHTAB.ARO=ORDNER.ARO  \r\n" +
                                 "where AUTO_OCR=1 and SYS_ARC_DOC_OCR.DOC_UID is null) as t";
                break;
            default:
                sCreateCommand = "create temporary table " + sTempTableName + " as (\r\n" +
                                 "select SYS_SUCHTAB.UID_HEFT, SYS_SUCHTAB.UID_THIS, CAST(LEFT(SYS_SUCHTAB.VOLLTEXT,5) as char(5))  as FT, SYS_SUCHTAB.ARO from SYS_SUCHTAB \r\n" +
                                 "left join SYS_ARC_DOC_OCR on SYS_SUCHTAB.UID_THIS=SYS_ARC_DOC_OCR.DOC_UID \r\n" +
                                 "inner join ORDNER on SYS_SUCHTAB.ARO=ORDNER.ARO  \r\n" +
                                 "where AUTO_OCR=1 and SYS_ARC_DOC_OCR.DOC_UID is null)";
                break;
        }

        var sDropCommand = "drop table " + sTempTableName;
        return new TempTableHandler(sTempTableName, sCreateCommand, sDropCommand, conn);
    }
    
    public virtual void Dispose()
    {
        // Dropping needs both a command and an open connection. Afterwards both fields are
        // cleared, so a second Dispose does nothing. If the connection is closed, nothing is
        // dropped and the fields are kept.
        if (string.IsNullOrEmpty(_dropTableCommand) == false && _conn is { State: System.Data.ConnectionState.Open })
        {
            new System.Data.Odbc.OdbcCommand(_dropTableCommand, _conn).ExecuteNonQuery();
            _dropTableCommand = null;
            _conn = null;
        }
    }


    #endregion Helpers
}
