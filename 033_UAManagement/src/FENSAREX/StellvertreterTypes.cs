/*
 * Numbers BENUTZER 0, GRUPPE 2 and NONE -1, leaving 1 without a member.
 */
using System.Data.Odbc;

namespace UAManagement.FENSAREX
{
  public enum StellvertreterTypes
  {
    BENUTZER = 0,
    NONE = -1,
    GRUPPE = 2,
  }
}
