/*
 * Declares database, FIBU and directory-status enums; DBType starts at MYSQL = 1, so zero names no
 * DBType member.
 */
using System;

namespace Dralalio.Context
{
  public enum DBType
  {
    MYSQL = 1,
    ORACLE,
    MSSQL,
    DB2,
    INFORMIX,
    NONE,
  }

  [Flags]
  public enum FIBU
  {
    DATEV,
    DORRINEX,
    ADATA,
    SIMBA = 4,
    UNKNOW = 5,
    WAC,
    INTEGRA,
  }

  public enum DirectoryContextStatus
  {
    OK,
    UNIDES_INI_NOT_FOUND = -1,
    SN_INI_NOT_FOUND = -2,
  }

}
