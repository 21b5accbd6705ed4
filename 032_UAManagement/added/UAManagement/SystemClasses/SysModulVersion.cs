// Added for the build: records which version of a program module runs against the database, in the
// table SYS_MODUL_VERSIONS that the database updater creates (Create_SYS_MODUL_VERSIONS). Written
// from its callers (approval service, escalation service, UAView), which pass their assembly
// version at start and only log a warning when Error is set. One row per module: MODUL (the
// UniarchModulInternal number), VERSION (the version string), GEAENDERT (the database's time of
// the last write, hence the database type).
using System;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Helpers;

namespace UAManagement.SystemClasses
{
    public static class SysModulVersion
    {
        public static BoolResult InsertOrUpdate(UniarchModulInternal modul, Version version, DBType dbType, OdbcConnection con)
        {
            BoolResult bResult = new BoolResult(true, (string)null);
            try
            {
                CDbFunctions.OpenDatabaseConnectionIfClosed(con);
                string sNow = CDbFunctions.GetDBTimeFunctionAsString(dbType);
                string sVersion = version == null ? string.Empty : version.ToString();

                int iRows;
                using (OdbcCommand cmd = new OdbcCommand("update SYS_MODUL_VERSIONS set VERSION=?, GEAENDERT=" + sNow + " where MODUL=?", con))
                {
                    cmd.Parameters.AddWithValue("", sVersion);
                    cmd.Parameters.AddWithValue("", (int)modul);
                    iRows = cmd.ExecuteNonQuery();
                }
                if (iRows == 0)
                {
                    using (OdbcCommand cmd = new OdbcCommand("insert into SYS_MODUL_VERSIONS(MODUL, VERSION, GEAENDERT) values (?,?," + sNow + ")", con))
                    {
                        cmd.Parameters.AddWithValue("", (int)modul);
                        cmd.Parameters.AddWithValue("", sVersion);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(string.Format("Fehler beim Schreiben der Modulversion in SYS_MODUL_VERSIONS. Details: {0}", ex));
            }
            return bResult;
        }
    }
}
