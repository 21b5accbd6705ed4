/*
 * Provides static create, read, rename and delete operations for rows of the ARC_WF table, each
 * identified by an ARO value plus a Name, over a connection the caller supplies. Each method opens
 * the connection if it is not open, runs parameterized SQL and leaves the connection open.
 * Exceptions raised inside the method bodies are caught and returned as a CManageError on the
 * result object, so callers must inspect Error instead of catching. Update reuses the same
 * ARO/Name lookup as GetById to refuse a rename onto a name that already exists.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;

namespace UAManagement.FENSAREX
{
    public class ARC_WF
    {

        /// <summary>
        /// Inserts one row and returns an ARC_WFInfo whose ID, ARO and Name are left unset; only
        /// Error is filled, and only on failure.
        /// </summary>
        public static ARC_WFInfo Create(string ARO, string WF_NAME, OdbcConnection con)
        {
            ARC_WFInfo info = new ARC_WFInfo();
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                OdbcCommand command = new OdbcCommand("INSERT INTO ARC_WF (ID, ARO, Name) VALUES (?, ?, ?)", con);

                // ODBC binds "?" markers by position, so the order of these AddWithValue calls
                // must match the column list and the empty names are ignored. The "N" format gives
                // a 32-digit hex GUID without hyphens.
                command.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                command.Parameters.AddWithValue("", ARO);
                command.Parameters.AddWithValue("", WF_NAME);
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                info.Error = new CManageError(string.Format("Fehler beim Anlegen des ARC_WF Eintrags. Details: {0}", ex));
            }

            return info;
        }

        /// <summary>
        /// Removes every row matching ARO and Name; Result stays true when nothing matches, because
        /// the affected-row count is not checked.
        /// </summary>
        public static BoolResult Delete(string ARO, string WF_NAME, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                OdbcCommand command = new OdbcCommand("DELETE FROM ARC_WF WHERE ARO = ? AND Name = ?", con);

                command.Parameters.AddWithValue("", ARO);
                command.Parameters.AddWithValue("", WF_NAME);
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(string.Format("Fehler beim Löschen des ARC_WF Eintrags. Details: {0}", ex));
            }
            return result;
        }


        /// <summary>
        /// Renames the entry for info.ARO from info.Name to WF_NAME and writes the new name back
        /// into the caller's info through the ref parameter.
        /// </summary>
        public static BoolResult Update(ref ARC_WFInfo info, string WF_NAME, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);

            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                OdbcCommand command = new OdbcCommand("select * FROM ARC_WF WHERE ARO = ? AND Name = ?", con);
                command.Parameters.AddWithValue("", info.ARO);
                command.Parameters.AddWithValue("", WF_NAME);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    // Any row already holding the target name blocks the rename. When WF_NAME
                    // equals info.Name, the method therefore reports that the entry already
                    // exists.
                    if (reader.Read())
                    {
                        result.Result = false;
                        result.Error = new CManageError("Der Eintrag ist schon vorhanden.");
                        return result;
                    }
                }
                
                OdbcCommand command2 = new OdbcCommand("update ARC_WF set Name=? WHERE ARO = ? AND Name = ?", con);

                command2.Parameters.AddWithValue("", WF_NAME);
                command2.Parameters.AddWithValue("", info.ARO);
                command2.Parameters.AddWithValue("", info.Name);

                // Zero affected rows means no row had the old name, so Result becomes false;
                // execution still reaches the assignment below.
                if (command2.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new CManageError("Der Eintrag konnte nicht aktualisert werden.");

                }
                info.Name = WF_NAME;

            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(string.Format("Fehler beim Aktualisieren des ARC_WF Eintrags. Details: {0}", ex));

            }

            return result;

        }


        /// <summary>
        /// Returns null when no row matches, so callers must null-check. On an exception it returns
        /// a non-null info that carries only Error.
        /// </summary>
        public static ARC_WFInfo GetById(string ARO, string WF_NAME, OdbcConnection con)
        {
            ARC_WFInfo info = null;

            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                OdbcCommand command = new OdbcCommand("select * FROM ARC_WF WHERE ARO = ? AND Name = ?", con);
                command.Parameters.AddWithValue("", ARO);
                command.Parameters.AddWithValue("", WF_NAME);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    // Only the first matching row is read; any further rows with the same ARO and
                    // Name are ignored.
                    if (reader.Read())
                    {
                        info = new ARC_WFInfo();
                        info.ID = reader["ID"].ToString();
                        info.ARO = reader["ARO"].ToString();
                        info.Name = reader["Name"].ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                // info is still null if the failure happened before a row was read; otherwise the
                // partly filled object receives the error.
                if (info == null)
                    info = new ARC_WFInfo();
                info.Error = new CManageError(string.Format("Fehler beim Ermitteln des ARC_WF Eintrags. Details: {0}", ex));
            }

            return info;
        }

        /// <summary>
        /// Overload that returns every workflow row for one ARO, wrapped in ARC_WFInfos.
        /// </summary>
        public static ARC_WFInfos GetById(string ARO, OdbcConnection con)
        {
            ARC_WFInfos infos = new ARC_WFInfos();
            List<ARC_WFInfo> list = new List<ARC_WFInfo>();
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                OdbcCommand command = new OdbcCommand("select * FROM ARC_WF WHERE ARO = ? ", con);
                command.Parameters.AddWithValue("", ARO);

                using (OdbcDataReader reader = command.ExecuteReader())
                {

                    while (reader.Read())
                    {
                        // ToString turns a database NULL (DBNull) into an empty string, so these
                        // fields are never null.
                        list.Add(new ARC_WFInfo()
                        {
                            ID = reader["ID"].ToString(),
                            ARO = reader["ARO"].ToString(),
                            Name = reader["Name"].ToString()
                        });
                    }

                }

                // Yields an empty array, not null, when no rows match.
                infos.Result = list.ToArray();

            }
            catch (Exception ex)
            {
                // On failure Result is replaced with an empty array, discarding any rows already
                // read, so callers can iterate without a null check.
                infos.Result = new ARC_WFInfo[0];
                infos.Error = new CManageError(string.Format("Fehler beim Ermitteln der ARC_WF Einträge. Details: {0}", ex));
            }

            return infos;
        }

        /// <summary>
        /// Same pattern as the ARO overload, but without a WHERE clause, so every row in the table
        /// is loaded into memory.
        /// </summary>
        public static ARC_WFInfos GetAll(OdbcConnection con)
        {
            ARC_WFInfos infos = new ARC_WFInfos();
            List<ARC_WFInfo> list = new List<ARC_WFInfo>();

            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                OdbcCommand command = new OdbcCommand("select * FROM ARC_WF ", con);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new ARC_WFInfo()
                        {
                            ID = reader["ID"].ToString(),
                            ARO = reader["ARO"].ToString(),
                            Name = reader["Name"].ToString()
                        });
                    }

                }

                infos.Result = list.ToArray();

            }
            catch (Exception ex)
            {
                // As with the ARO overload, a failure yields an empty array plus Error instead of
                // a partial list.
                infos.Result = new ARC_WFInfo[0];
                infos.Error = new CManageError(string.Format("Fehler beim Ermitteln der ARC_WFInfo Einträge. Details: {0}", ex));
            }

            return infos;
        }
    }
}
