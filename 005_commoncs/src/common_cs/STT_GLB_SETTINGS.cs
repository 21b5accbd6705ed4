/*
 * Holds flat database and search settings for one user. FromUserContext copies the connection
 * string, database type, Fibu, the field-rights flag, ShowFibuDeleted, StrKuerzel and the two view
 * and search flags out of the user and system context.
 */
namespace common_cs;

public class STT_GLB_SETTINGS
{
    public bool UA_VIEW_LAST_YEAR_LIMIT { get; set; }
    public bool UV_SEARCH_LIKE_HINT { get; set; }

    public string ConnStrUD { get; set; }
    public Dralalio.Context.DBType DbType { get; set; }
    public Dralalio.Context.FIBU Fibu { get; set; }
    public bool FieldRightEnabled { get; set; }
    public string StrKuerzel { get; set; }
    public bool ShowFibuDeleted { get; set; }
    /// <summary>
    /// FromUserContext never sets this token or UVStandardFieldSettings, so they stay at their
    /// defaults (CancellationToken.None and null) until a caller assigns them.
    /// </summary>
    public System.Threading.CancellationToken SearchRequestCancellationToken { get; set; }

    public System.Nullable<UAManagement.Archiv.UV_SYSFIELDS> UVStandardFieldSettings { get; set; }

    public static STT_GLB_SETTINGS FromUserContext(Dralalio.Context.CUserContext userContext)
    {
        return new STT_GLB_SETTINGS
        {
            ConnStrUD = userContext.Data.SystemContext.Data.DBContext.ConnStrUD,
            DbType = userContext.Data.SystemContext.Data.DBContext.DbType,
            FieldRightEnabled = userContext.Data.SystemContext.Data.FieldRightEnabled,
            ShowFibuDeleted = userContext.Data.ShowFibuDeleted,
            StrKuerzel = userContext.Data.StrKuerzel,
            UA_VIEW_LAST_YEAR_LIMIT = userContext.Data.SystemContext.Data.UA_VIEW_LAST_YEAR_LIMIT,
            UV_SEARCH_LIKE_HINT = userContext.Data.SystemContext.Data.UV_SEARCH_LIKE_HINT,
            Fibu = userContext.Data.SystemContext.Data.Fibu
        };
    }
}
