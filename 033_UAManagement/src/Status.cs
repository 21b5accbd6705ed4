/*
 * Startup status codes: 0 means OK, and each failure has a distinct negative value from -1 to -7.
 */
namespace UAManagement
{
  public enum Status
  {
    UNIDES_INI_NOT_FOUND = -1,
    SN_INI_NOT_FOUND = -2,
    DB_CONNECTION_ERROR = -3,
    DBTYPE_SN_INI_INITIALIZE_ERROR = -4,
    DB_BASETABLE_CREATION_ERROR = -5,
    UNIDES_INI_FIBU_ERROR = -6,
    SN_INI_DBTYP_ERROR = -7,
    OK = 0,
  }
}
