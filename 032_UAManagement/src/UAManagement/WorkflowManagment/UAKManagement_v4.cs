/*
 * Reads and writes rows of the UAK_PROFILES table over an ODBC connection and maps each row to a
 * UAKDataInfo. Every UAKProfiles method first hands the caller's connection to
 * Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed, then builds one command whose values are
 * bound to positional "?" placeholders. The read methods map the same columns the same way: a NULL
 * MANDANT_DELETED or KANZLEI becomes 0, and ACTIVATED counts as true only when it reads as "1".
 * Create returns the new object or null, while the update and delete methods report their outcome
 * as a BoolResult carrying a CManageError. WorkflowSettingsDataInfo is a separate one-flag
 * settings holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;

namespace UAManagement.WorkflowManagment
{
    /// <summary>
    /// All members are static and take the connection from the caller; none of them closes it, so
    /// the connection's lifetime stays with the caller.
    /// </summary>
    public class UAKProfiles
    {
        /// <summary>
        /// Returns only rows whose APPLICATIONTYP equals the integer value of UDScanClient, or an
        /// empty array when none match. Unlike GetAll, exceptions from the reader or the casts are
        /// not caught and reach the caller.
        /// </summary>
        public static UAKDataInfo[] GetScanClientProfiles(OdbcConnection con)
        {
            List<UAKDataInfo> info = new List<UAKDataInfo>();
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            // ODBC binds parameters by position, not by name, so the empty names are harmless but
            // the order of AddWithValue calls must follow the order of the "?" marks.
            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "select * from UAK_PROFILES where APPLICATIONTYP=?";
            cmd.Parameters.AddWithValue("", (int)ApplicationType.UDScanClient);
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    UAKDataInfo i = new UAKDataInfo();
                    // Set from the enum rather than read from the column, because the WHERE clause
                    // already fixes the type.
                    i.AppType = ApplicationType.UDScanClient;
                    // A NULL UAK value arrives as DBNull, which this cast rejects with an
                    // InvalidCastException.
                    i.Data = (byte[])r["UAK"];
                    i.DESCRIPTION = r["DESCRIPTION"].ToString();
                    i.ID = r["ID"].ToString();
                    // ACTIVATED is compared as text: a stored 1 gives true, while 0, any other
                    // value, or NULL (DBNull.ToString() yields an empty string) gives false.
                    i.IsActivated = (r["ACTIVATED"].ToString() == "1" ? true : false);

                    i.UAK_USR = r["USERNAME"].ToString();
                    i.UAK_PASSWD = r["PASSWD"].ToString();

                    // NULL is read as 0, so a row never passed through DeactivateByMandantDeletion
                    // shows MandantDeleted 0. The unboxing cast needs the driver to return an
                    // Int32; any other numeric type throws.
                    if (r["MANDANT_DELETED"] == DBNull.Value) i.MandantDeleted = 0;
                    else i.MandantDeleted = (int)r["MANDANT_DELETED"];

                    if (r["KANZLEI"] == DBNull.Value) i.Kanzlei = 0;
                    else i.Kanzlei = (int)r["KANZLEI"];

                    info.Add(i);
                }
            }

            return info.ToArray();
        }

        /// <summary>
        /// Same mapping as GetScanClientProfiles, filtered on ApplicationType.Scanstation.
        /// </summary>
        public static UAKDataInfo[] GetScanstationProfiles(OdbcConnection con)
        {
            List<UAKDataInfo> info = new List<UAKDataInfo>();
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "select * from UAK_PROFILES where APPLICATIONTYP=?";
            cmd.Parameters.AddWithValue("", (int)ApplicationType.Scanstation);
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    UAKDataInfo i = new UAKDataInfo();
                    i.AppType = ApplicationType.Scanstation;
                    i.Data = (byte[])r["UAK"];
                    i.DESCRIPTION = r["DESCRIPTION"].ToString();
                    i.ID = r["ID"].ToString();
                    i.IsActivated = (r["ACTIVATED"].ToString() == "1" ? true : false);

                    i.UAK_USR = r["USERNAME"].ToString();
                    i.UAK_PASSWD = r["PASSWD"].ToString();

                    if (r["MANDANT_DELETED"] == DBNull.Value) i.MandantDeleted = 0;
                    else i.MandantDeleted = (int)r["MANDANT_DELETED"];

                    if (r["KANZLEI"] == DBNull.Value) i.Kanzlei = 0;
                    else i.Kanzlei = (int)r["KANZLEI"];

                    info.Add(i);
                }
            }

            return info.ToArray();
        }

        /// <summary>
        /// Same mapping as GetScanClientProfiles, filtered on ApplicationType.JobCharger.
        /// </summary>
        public static UAKDataInfo[] GetJobChargerProfiles(OdbcConnection con)
        {
            List<UAKDataInfo> info = new List<UAKDataInfo>();
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "select * from UAK_PROFILES where APPLICATIONTYP=?";
            cmd.Parameters.AddWithValue("", (int)ApplicationType.JobCharger);
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    UAKDataInfo i = new UAKDataInfo();
                    i.AppType = ApplicationType.JobCharger;
                    i.Data = (byte[])r["UAK"];
                    i.DESCRIPTION = r["DESCRIPTION"].ToString();
                    i.ID = r["ID"].ToString();
                    i.IsActivated = (r["ACTIVATED"].ToString() == "1" ? true : false);

                    i.UAK_USR = r["USERNAME"].ToString();
                    i.UAK_PASSWD = r["PASSWD"].ToString(); 

                    if (r["MANDANT_DELETED"] == DBNull.Value) i.MandantDeleted = 0;
                    else i.MandantDeleted = (int) r["MANDANT_DELETED"];

                    if (r["KANZLEI"] == DBNull.Value) i.Kanzlei = 0;
                    else i.Kanzlei = (int)r["KANZLEI"];

                    info.Add(i);
                }
            }

            return info.ToArray();
        }


        /// <summary>
        /// Inserts one row with ACTIVATED forced to 1. MANDANT_DELETED and KANZLEI are not in the
        /// column list, so the row takes whatever the table supplies for them, and the returned
        /// object leaves MandantDeleted and Kanzlei at their field defaults.
        /// </summary>
        public static UAKDataInfo Create(string sId, byte[] uakdata, string sDescription, ApplicationType appType, string sUsername, string sPasswd, OdbcConnection con)
        {
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            UAKDataInfo result = null;
            OdbcCommand cmd = new OdbcCommand("", con);
            // Seven placeholders, matched in order by the seven AddWithValue calls below.
            cmd.CommandText = "insert into UAK_PROFILES (ID,UAK,DESCRIPTION,APPLICATIONTYP,ACTIVATED,USERNAME,PASSWD) values (?,?,?,?,?,?,?)";
            cmd.Parameters.AddWithValue("", sId);
            cmd.Parameters.AddWithValue("", uakdata);
            cmd.Parameters.AddWithValue("", sDescription);
            cmd.Parameters.AddWithValue("", (int) appType);
            // This literal 1 corresponds to IsActivated = true on the returned object, so the two
            // agree without rereading the row.
            cmd.Parameters.AddWithValue("", 1);     // activated
            cmd.Parameters.AddWithValue("", sUsername);
            cmd.Parameters.AddWithValue("", sPasswd);

            try
            {
                // When the insert reports no rows, or the catch below sees any exception (for
                // example the table rejecting the ID), the caller gets null rather than an error
                // message.
                if (cmd.ExecuteNonQuery() == 0) return null;

                result = new UAKDataInfo();
                result.AppType = appType;
                result.Data = uakdata;
                result.DESCRIPTION = sDescription;
                result.ID = sId;
                result.IsActivated = true;
                result.UAK_USR = sUsername;
                result.UAK_PASSWD = sPasswd;
            }
            catch (Exception) { return null; }

            return result;
        }

        /// <summary>
        /// Writes 1 or 0 to ACTIVATED for the given ID. The result starts as success and becomes
        /// false with a German error message when no row matched or the command threw; in the
        /// latter case the exception text is appended.
        /// </summary>
        public static BoolResult SetActivated(string sId, bool bIsActivated, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "update UAK_PROFILES SET ACTIVATED =? where ID=?";
            cmd.Parameters.AddWithValue("", (bIsActivated ? 1 : 0));
            cmd.Parameters.AddWithValue("", sId);

            try
            {
                // Zero affected rows means no row has this ID.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new CManageError("Fehler beim Aktualisieren der UAK-Daten.");
                }
            }
            catch (Exception e)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Aktualisieren der UAK-Daten. Details: " + e.ToString());
            }

            return result;
        }

        /// <summary>
        /// Clears ACTIVATED and records nMandNr and nKanzlei in a single statement, so the three
        /// columns change together. Example: nMandNr 42 and nKanzlei 7 give ACTIVATED 0,
        /// MANDANT_DELETED 42 and KANZLEI 7, which the read methods then return as IsActivated
        /// false, MandantDeleted 42 and Kanzlei 7.
        /// </summary>
        public static BoolResult DeactivateByMandantDeletion(string sId, int nMandNr, int nKanzlei, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "update UAK_PROFILES SET ACTIVATED =?, MANDANT_DELETED=?, KANZLEI=? where ID=?";
            // ACTIVATED is always written as 0 here; SetActivated is the method that sets it back
            // to 1.
            cmd.Parameters.AddWithValue("", 0);
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", sId);

            try
            {
                if (cmd.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new CManageError("Fehler beim Aktualisieren der UAK-Daten.");
                }
            }
            catch (Exception e)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Aktualisieren der UAK-Daten. Details: " + e.ToString());
            }

            return result;
        }

        /// <summary>
        /// Removes the row with this ID. Result is false when nothing was deleted or the command
        /// threw.
        /// </summary>
        public static BoolResult Delete(string sId, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from UAK_PROFILES where ID=?";
            cmd.Parameters.AddWithValue("", sId);
            try
            {
                if (cmd.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new CManageError("Fehler beim Entfernen der UAK-Daten.");
                }

            }
            catch (Exception e)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Entfernen der UAK-Daten. Details: " + e.ToString());
            }

            return result;
        }

        /// <summary>
        /// Returns rows of every application type, taking AppType from the APPLICATIONTYP column.
        /// </summary>
        public static UAKDataInfo[] GetAll(OdbcConnection con)
        {
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            List<UAKDataInfo> infos = new List<UAKDataInfo>();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from UAK_PROFILES";

            try
            {
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        UAKDataInfo info = new UAKDataInfo();
                        // The value is unboxed to int before converting to the enum, so the column
                        // must come back as Int32; a number with no matching enum member still
                        // converts without error.
                        info.AppType = (ApplicationType)(int)r["APPLICATIONTYP"];
                        info.Data = (byte[])r["UAK"];
                        info.DESCRIPTION = r["DESCRIPTION"].ToString();
                        info.ID = r["ID"].ToString();
                        info.IsActivated = r["ACTIVATED"].ToString() == "1" ? true : false;
                        info.UAK_USR = r["USERNAME"].ToString();
                        info.UAK_PASSWD = r["PASSWD"].ToString();

                        if (r["MANDANT_DELETED"] == DBNull.Value) info.MandantDeleted = 0;
                        else info.MandantDeleted = (int)r["MANDANT_DELETED"];

                        if (r["KANZLEI"] == DBNull.Value) info.Kanzlei = 0;
                        else info.Kanzlei = (int)r["KANZLEI"];

                        infos.Add(info);
                    }
                }
            }
            catch (Exception)
            {
                // An exception while reading returns the rows collected so far instead of
                // throwing, so the array may hold only part of the table.
                return infos.ToArray();
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Looks up one profile by ID. Each row read overwrites info, so if several rows share the
        /// ID the last one read is returned.
        /// </summary>
        public static UAKDataInfo GetById(string sUAK_ID, OdbcConnection con)
        {
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            UAKDataInfo info = null;


            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from UAK_PROFILES where ID=?";
            cmd.Parameters.AddWithValue("", sUAK_ID);

            try
            {
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        info = new UAKDataInfo();
                        info.AppType = (ApplicationType)(int)r["APPLICATIONTYP"];
                        info.Data = (byte[])r["UAK"];
                        info.DESCRIPTION = r["DESCRIPTION"].ToString();
                        info.ID = r["ID"].ToString();
                        info.IsActivated = r["ACTIVATED"].ToString() == "1" ? true : false;
                        info.UAK_USR = r["USERNAME"].ToString();
                        info.UAK_PASSWD = r["PASSWD"].ToString();

                        if (r["MANDANT_DELETED"] == DBNull.Value) info.MandantDeleted = 0;
                        else info.MandantDeleted = (int)r["MANDANT_DELETED"];

                        if (r["KANZLEI"] == DBNull.Value) info.Kanzlei = 0;
                        else info.Kanzlei = (int)r["KANZLEI"];
                    }
                }
            }
            catch (Exception)
            {
                // Both "no row" and "query failed" come back as null.
                return null;
            }

            return info;

        }

        /// <summary>
        /// Same lookup keyed on DESCRIPTION; the last matching row wins, and null means either no
        /// match or an exception.
        /// </summary>
        public static UAKDataInfo GetByName(string sDescription, OdbcConnection con)
        {
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            UAKDataInfo info = null;


            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from UAK_PROFILES where DESCRIPTION=?";
            cmd.Parameters.AddWithValue("", sDescription);

            try
            {
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        info = new UAKDataInfo();
                        info.AppType = (ApplicationType)(int)r["APPLICATIONTYP"];
                        info.Data = (byte[])r["UAK"];
                        info.DESCRIPTION = r["DESCRIPTION"].ToString();
                        info.ID = r["ID"].ToString();
                        info.IsActivated = r["ACTIVATED"].ToString() == "1" ? true : false;
                        info.UAK_USR = r["USERNAME"].ToString();
                        info.UAK_PASSWD = r["PASSWD"].ToString();

                        if (r["MANDANT_DELETED"] == DBNull.Value) info.MandantDeleted = 0;
                        else info.MandantDeleted = (int)r["MANDANT_DELETED"];

                        if (r["KANZLEI"] == DBNull.Value) info.Kanzlei = 0;
                        else info.Kanzlei = (int)r["KANZLEI"];
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return info;


        }

        /// <summary>
        /// Writes every mapped column except ACTIVATED from info to the row with info.ID;
        /// activation is changed only through SetActivated or DeactivateByMandantDeletion.
        /// </summary>
        public static BoolResult Update(UAKDataInfo info, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);
            Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "update UAK_PROFILES set UAK=?, DESCRIPTION=?, APPLICATIONTYP=?, USERNAME=?, PASSWD=?, MANDANT_DELETED=?, KANZLEI=? where ID=?";
            // Eight values in placeholder order, with info.ID last because it fills the WHERE
            // clause.
            cmd.Parameters.AddWithValue("", info.Data);
            cmd.Parameters.AddWithValue("", info.DESCRIPTION);
            cmd.Parameters.AddWithValue("", (int)info.AppType);
            cmd.Parameters.AddWithValue("", info.UAK_USR);
            cmd.Parameters.AddWithValue("", info.UAK_PASSWD);
            cmd.Parameters.AddWithValue("", info.MandantDeleted);
            cmd.Parameters.AddWithValue("", info.Kanzlei);
            cmd.Parameters.AddWithValue("", info.ID);



            try
            {
                // The affected-row count is not checked here, so an ID with no row still yields
                // Result true; only an exception sets Result to false.
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Aktualisieren der UAK-Profildaten. Details: " + e.ToString());
            }

            return result;
        }
    }

    /// <summary>
    /// Settings holder with one auto-property, which defaults to false.
    /// </summary>
    public class WorkflowSettingsDataInfo
    {
        public bool PerusalWithoutNotice { get; set; }
    }
}
