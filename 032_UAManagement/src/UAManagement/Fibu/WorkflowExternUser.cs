/*
 * Reads and writes external workflow users in the EXTERN_WORKFLOW_USER table and their links to
 * workflow instances and publish IDs in LINKED_EXTERN_USER_TO_WORKFLOW, which has an archive twin
 * with the _ARC suffix. Every method is static and runs its SQL on an OdbcConnection the caller
 * owns; most first call CheckConnection, which opens the connection if it is not already open.
 * Outcomes come back as BoolResult or StringResult carrying a CManageError, as a
 * WorkflowExternUserInfo with Error set, or as null or an empty array. Create checks for a
 * duplicate before inserting, and Delete and Update look the record up by ID first. A link row is
 * written by LinkDeepLink2WorkflowExternUser, read by the lookup methods, and moved by
 * ArchiveDeepLinkData, after which CanEditDelete and GetExternUserDataFromDeepLinkID still find it
 * in the archive table.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.ServiceModel;
using Dralalio.Context;

namespace UAManagement.Fibu
{
    /// <summary>
    /// In-memory copy of one EXTERN_WORKFLOW_USER row, plus an Error slot that the methods below
    /// fill in when an operation fails.
    /// </summary>
    public class WorkflowExternUserInfo : IManageInfo, IEquatable<WorkflowExternUserInfo>
    {
        /// <summary>
        /// Copies all nine data properties but not Error, so the copy starts with a null Error.
        /// </summary>
        public WorkflowExternUserInfo(WorkflowExternUserInfo extUserObj)
        {
            this.BETRIEBNR = extUserObj.BETRIEBNR;
            this.EXT_EMAIL = extUserObj.EXT_EMAIL;
            this.EXT_SCOPE_TYPE = extUserObj.EXT_SCOPE_TYPE;
            this.EXT_USERNAME = extUserObj.EXT_USERNAME;
            this.FIBU = extUserObj.FIBU;
            this.ID = extUserObj.ID;
            this.KANZLEI = extUserObj.KANZLEI;
            this.KUERZEL = extUserObj.KUERZEL;
            this.MANDNR = extUserObj.MANDNR;
            this.EXT_SCOPE_TYPE = extUserObj.EXT_SCOPE_TYPE;
        }

        /// <summary>
        /// Gives each new instance its own ID right away, so a record that is never saved still
        /// carries a unique-looking value.
        /// </summary>
        public WorkflowExternUserInfo()
        {
            // The "N" format yields 32 hex digits with no hyphens; after ToUpper the letters are
            // A–F, the same shape Create stores in the ID column.
            this.ID = Guid.NewGuid().ToString("N").ToUpper();
        }

        public string ID { get; set; }

        public int MANDNR { get; set; }

        public int KANZLEI { get; set; }

        public int BETRIEBNR { get; set; }

        public int FIBU { get; set; }

        public string KUERZEL { get; set; }

        public string EXT_USERNAME { get; set; }

        public string EXT_EMAIL { get; set; }
        /// <summary>
        /// Stored in the database as the enum's int value and cast back when read.
        /// </summary>
        public SCOPE_TYPE EXT_SCOPE_TYPE { get; set; }

        /// <summary>
        /// Not part of the table; Create and Update set it to report failures, and Equals does not
        /// compare it.
        /// </summary>
        public CManageError Error { get; set; }

        /// <summary>
        /// Compares all nine data properties, ID included, so two records with identical data but
        /// different IDs are not equal. Strings use ordinal ==, so letter case matters and two
        /// nulls count as equal.
        /// </summary>
        public bool Equals(WorkflowExternUserInfo other)
        {
            if (this.BETRIEBNR == other.BETRIEBNR &&
                this.EXT_EMAIL == other.EXT_EMAIL &&
                this.EXT_SCOPE_TYPE == other.EXT_SCOPE_TYPE &&
                this.EXT_USERNAME == other.EXT_USERNAME &&
                this.FIBU == other.FIBU &&
                this.ID == other.ID &&
                this.KANZLEI == other.KANZLEI &&
                this.KUERZEL == other.KUERZEL &&
                this.MANDNR == other.MANDNR)
                return true;

            return false;
        }
    }



    /// <summary>
    /// Static data access for external users and their workflow links. It holds no state of its
    /// own; every call works only through the connection passed in.
    /// </summary>
    public class WorkflowExternUser
    {
        /// <summary>
        /// Returns true if the connection is open or could be opened. The cause of a failed Open is
        /// discarded, which is why callers can only report a generic connection error.
        /// </summary>
        private static bool CheckConnection(OdbcConnection con)
        {
            // Any state other than Open, such as Closed or Broken, leads to an Open attempt.
            if (con.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {

                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Reports whether the external user has at least one link row in the active table.
        /// Archived links are not checked here; CanEditDelete also looks at the archive.
        /// </summary>
        public static BoolResult IsInUse(string sExternUserId, OdbcConnection con)
        {
            // Result stays false unless a row is found; on any failure Error is set and Result is
            // false, so a false Result alone does not prove the user is unused.
            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            try
            {
                OdbcCommand cmd;

                // The column name is put in through Format, while the user ID goes in as the
                // positional ? parameter.
                string sQuery = string.Format(@"select * from LINKED_EXTERN_USER_TO_WORKFLOW where {0}=?", "EXTERN_WORKFLOW_USER_ID");

                cmd = new OdbcCommand("", con);
                cmd.CommandText = sQuery;
                // ODBC parameters are matched by position, not by name, so the empty name is
                // enough here.
                cmd.Parameters.AddWithValue("", sExternUserId);

                // One row is enough: the reader is closed as soon as the first row is found and
                // the method returns.
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        result.Result = true;
                        return result;
                    }
                }

            }
            catch (Exception e)
            {
                // The full exception text, stack trace included, is appended to the message.
                result.Error = new CManageError("Fehler bei der Datenbankabfrage. " + e.ToString());
                result.Result = false;
                return result;
            }

            return result;
        }

        /// <summary>
        /// The starting value of Result is false, and only a found row or an exception changes it.
        /// Callers should treat Result together with Error.
        /// </summary>
        public static BoolResult IsInUseFromWorkflowId(string sWorkflowId, OdbcConnection con)
        {
            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            try
            {
                OdbcCommand cmd;

                // Same lookup as IsInUse but keyed on WORKFLOW_ID, so it answers whether any
                // external user is linked to that workflow.
                string sQuery = string.Format(@"select * from LINKED_EXTERN_USER_TO_WORKFLOW where {0}=?", "WORKFLOW_ID");

                cmd = new OdbcCommand("", con);
                cmd.CommandText = sQuery;
                cmd.Parameters.AddWithValue("", sWorkflowId);

                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        result.Result = true;
                        return result;
                    }
                }

            }
            catch (Exception e)
            {
                result.Error = new CManageError("Fehler bei der Datenbankabfrage. " + e.ToString());
                result.Result = false;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Returns Result true only if the user has no link rows in either the active or the
        /// archive table. Query errors are not caught here and reach the caller as exceptions.
        /// </summary>
        public static BoolResult CanEditDelete(string sExternUserId, OdbcConnection con)
        {
            // Starts as true, so a connection failure returns Result true together with Error;
            // callers must check Error before acting on Result.
            BoolResult result = new BoolResult(true, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            OdbcCommand cmd;

            // The active table is checked first, and a hit returns false without running the
            // archive query.
            string sQuery = string.Format(@"select * from LINKED_EXTERN_USER_TO_WORKFLOW where {0}=?", "EXTERN_WORKFLOW_USER_ID");

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            cmd.Parameters.AddWithValue("", sExternUserId);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    result.Result = false;
                    return result;
                }
            }

            // Archived links also block editing or deleting, so a user who was ever linked to a
            // workflow that has since been archived still gets false.
            sQuery = string.Format(@"select * from LINKED_EXTERN_USER_TO_WORKFLOW_ARC where {0}=?", "EXTERN_WORKFLOW_USER_ID");

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            cmd.Parameters.AddWithValue("", sExternUserId);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    result.Result = false;
                    return result;
                }
            }

            return result;
        }


        /// <summary>
        /// Looks for a row whose eight data fields all match; ID is not part of the match. Does not
        /// open the connection itself, so Create calls it only after CheckConnection.
        /// </summary>
        public static BoolResult WorkflowExternUserInfoExist(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sKuerzel, string sEXT_USERNAME, string sEXT_EMAIL, SCOPE_TYPE scopeType, OdbcConnection con)
        {
            BoolResult result = new BoolResult(false, null);

            OdbcCommand cmd;

            // The column order here is MANDNR, KANZLEI, FIBU, BETRIEBNR, which differs from the
            // method signature, and the parameters below follow the query's order.
            string sQuery = @"select "
                + "ID"
                + " from "
                + @"EXTERN_WORKFLOW_USER"
                + @" where "
                + "MANDNR"
                + "=? and "
                + "KANZLEI"
                + "=? and "
                + "FIBU"
                + "=? and "
                + "BETRIEBNR"
                + "=? and "
                + "EXT_USERNAME"
                + "=? and "
                + "EXT_EMAIL"
                + "=? and "
                + "EXT_SCOPE_TYPE"
                + "=? and "
                + "KUERZEL"
                + "=?";

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            // Eight parameters fill eight placeholders by position; adding or reordering a
            // condition requires the same change to this list.
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nFibu);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", sEXT_USERNAME);
            cmd.Parameters.AddWithValue("", sEXT_EMAIL);
            // The enum is passed as its int value, matching how Create stores it.
            cmd.Parameters.AddWithValue("", (int)scopeType);
            cmd.Parameters.AddWithValue("", sKuerzel);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    result.Result = true;

                    // Error is filled even on a match, because a match is the duplicate case;
                    // Create reads only Result and sets its own message.
                    result.Error = new CManageError("Der angegebene Externe-Benutzer existiert bereits.");

                    return result;
                }
            }

            result.Result = false;

            return result;
        }

        /// <summary>
        /// Existence check by ID alone, used by Delete and Update. Result is true when the row
        /// exists and false otherwise; the "already exists" Error set on a hit is not read by
        /// either caller.
        /// </summary>
        private static BoolResult WorkflowExternUserInfoExist(string sID, OdbcConnection con)
        {
            BoolResult result = new BoolResult(true, null);

            OdbcCommand cmd;

            string sQuery = @"select "
                + "ID"
                + " from "
                + @"EXTERN_WORKFLOW_USER"
                + @" where "
                + "ID"
                + "=?";

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            cmd.Parameters.AddWithValue("", sID);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    result.Result = true;

                    result.Error = new CManageError("Der angegebene Externe-Benutzer existiert bereits.");

                    return result;
                }
            }

            result.Result = false;

            return result;
        }

        /// <summary>
        /// Inserts a new external user and returns it. Failures are not thrown but returned as an
        /// object whose Error is set and whose data properties are still empty, apart from the
        /// random ID from the constructor.
        /// </summary>
        public static WorkflowExternUserInfo Create(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sKuerzel, string sEXT_USERNAME, string sEXT_EMAIL, SCOPE_TYPE scopeType, OdbcConnection con)
        {
            WorkflowExternUserInfo result = new WorkflowExternUserInfo();

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            // The duplicate check runs before the length checks, so an over-long duplicate is
            // reported as a duplicate.
            if(WorkflowExternUserInfoExist(nMandNr, nKanzlei, nBetriebNr, nFibu, sKuerzel, sEXT_USERNAME, sEXT_EMAIL, scopeType, con).Result)
            {
                result.Error = new CManageError("Der angegebene Externe-Benutzer existiert bereits.");
                return result;
            }

            // The test is >= 255, so at most 254 characters pass; a 255-character name is
            // rejected.
            if (sEXT_USERNAME.Length >= 255)
            {
                result.Error = new CManageError("Der angegebene Externe Benutzername überschreitet die maximale Zeichenlänge von 255.");
                return result;
            }

            if (sEXT_EMAIL.Length >= 255)
            {
                result.Error = new CManageError("Die angegebene Externe Benutzername EMail überschreitet die maximale Zeichenlänge von 255.");
                return result;
            }

            // A fresh ID is generated for the row; it replaces the one the constructor put on
            // result, but only after the insert succeeds.
            string id = Guid.NewGuid().ToString("N").ToUpper();

            

            // The column list fixes the order of the nine parameters below: ID, MANDNR, KANZLEI,
            // BETRIEBNR, FIBU, KUERZEL, EXT_USERNAME, EXT_EMAIL, EXT_SCOPE_TYPE.
            string sQuery = @"insert into "
                + @" EXTERN_WORKFLOW_USER"
                + @" (ID, MANDNR, KANZLEI, BETRIEBNR, FIBU, KUERZEL, EXT_USERNAME, EXT_EMAIL, EXT_SCOPE_TYPE) values (?,?,?,?,?,?,?,?,?)";

            try
            {
                OdbcCommand cmd;

                cmd = new OdbcCommand("", con);
                cmd.CommandText = sQuery;
                cmd.Parameters.AddWithValue("", id);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sEXT_USERNAME);
                cmd.Parameters.AddWithValue("", sEXT_EMAIL);
                cmd.Parameters.AddWithValue("", (int)scopeType);

                // Zero affected rows is treated as a failed insert, the same as an exception.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    result.Error = new CManageError("Fehler beim Hinzufügen der Externen Benutzer Info.");

                    return result;
                }

            }
            catch (Exception ex)
            {
                result.Error = new CManageError("Fehler beim Hinzufügen der Externen Benutzer Info.\n" + ex.ToString());

                return result;
            }

            // The properties are filled only after a successful insert, so a populated object with
            // a null Error means the row exists.
            result.BETRIEBNR = nBetriebNr;
            result.EXT_EMAIL = sEXT_EMAIL;
            result.EXT_SCOPE_TYPE = scopeType;
            result.EXT_USERNAME = sEXT_USERNAME;
            result.FIBU = nFibu;
            result.ID = id;
            result.KANZLEI = nKanzlei;
            result.KUERZEL = sKuerzel;
            result.MANDNR = nMandNr;


            return result;
        }
        /// <summary>
        /// Deletes every external user of one MANDNR, KANZLEI and FIBU combination whose scope type
        /// is 8 or 16, across all BETRIEBNR values. Opens the connection through CDbFunctions
        /// instead of CheckConnection.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
        {
            UAManagement.Helpers.CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                // Scope values 8 and 16 are the same values that GetById uses for its
                // ONLY_USER_MANDANT and ONLY_MANDANT_ALL_USER clauses, so users with scope 2 or 4
                // are kept.
                string sQuery = string.Format(@"DELETE FROM EXTERN_WORKFLOW_USER where MANDNR=? and KANZLEI=? and FIBU=? and (EXT_SCOPE_TYPE=8 or EXT_SCOPE_TYPE=16)");

                OdbcCommand cmd;

                cmd = new OdbcCommand(sQuery, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                // The FIBU enum is cast to its int value before binding.
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Any exception turns into Result false with the exception text; deleting zero
                // rows still counts as success.
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Externen Benutzer.\nDetails: " + e.ToString());
            }

            return new BoolResult(true, null);
        }
        /// <summary>
        /// Deletes one external user by ID. Returns Result true when the row was removed or did not
        /// exist, and false with Error when the delete affected no rows.
        /// </summary>
        public static BoolResult Delete(string sID, OdbcConnection con)
        {

            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            // A missing ID is treated as already deleted, which makes repeated calls harmless.
            if (!WorkflowExternUserInfoExist(sID, con).Result)
            {
                result.Result = true;
                return result;
            }

            string sQuery = @"delete from "
                + @" EXTERN_WORKFLOW_USER"
                + @" where "
                + "ID"
                + "=?";

            OdbcCommand cmd;

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            cmd.Parameters.AddWithValue("", sID);

            // Zero affected rows after the existence check means the row disappeared or the delete
            // failed, and either is reported as an error.
            if (cmd.ExecuteNonQuery() == 0)
            {
                result.Error = new CManageError("Fehler beim Löschen der Externen Benutzer Info.");

                return result;
            }

            result.Result = true;

            return result;

        }

        /// <summary>
        /// Updates only EXT_USERNAME, EXT_EMAIL and EXT_SCOPE_TYPE of an existing user; MANDNR,
        /// KANZLEI, BETRIEBNR, FIBU and KUERZEL are left unchanged.
        /// </summary>
        public static BoolResult Update(WorkflowExternUserInfo info, OdbcConnection con)
        {

            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            // The not-found and length failures below are written to info.Error, while
            // result.Error stays null and Result stays false; callers must check both objects.
            if (!WorkflowExternUserInfoExist(info.ID, con).Result)
            {
                info.Error = new CManageError("Der angegebene Externe-Benutzer existiert nicht.");
                return result;
            }

            // Same limit as Create: a length of 254 passes and 255 fails.
            if (info.EXT_USERNAME.Length >= 255)
            {
                info.Error = new CManageError("Der angegebene Externe Benutzername überschreitet die maximale Zeichenlänge von 255.");
                return result;
            }

            if (info.EXT_EMAIL.Length >= 255)
            {
                info.Error = new CManageError("Die angegebene Externe Benutzername EMail überschreitet die maximale Zeichenlänge von 255.");
                return result;
            }

            

            string sQuery = @"update "
                + @" EXTERN_WORKFLOW_USER"
                + @" set "
                + "EXT_USERNAME"
                + "=?, "
                + "EXT_EMAIL"
                + "=?, "
                + "EXT_SCOPE_TYPE"
                + "=?"
                + @" where "
                + "ID"
                + "=?";

            OdbcCommand cmd;

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            // Three SET values come first and the ID for WHERE comes last, matching the
            // placeholder order in the statement.
            cmd.Parameters.AddWithValue("", info.EXT_USERNAME);
            cmd.Parameters.AddWithValue("", info.EXT_EMAIL);
            cmd.Parameters.AddWithValue("", (int)info.EXT_SCOPE_TYPE);
            
            cmd.Parameters.AddWithValue("", info.ID);

            // Zero affected rows is the only failure reported on result.Error itself.
            if (cmd.ExecuteNonQuery() == 0)
            {
                result.Error = new CManageError("Fehler beim Aktualisieren der Externen Benutzer Info.");

                return result;
            }

            result.Result = true;

            return result;
        }

        /// <summary>
        /// Collects the external users visible for a scope combination: each flag set in type adds
        /// one clause, and the clauses are joined with OR. It does not open the connection, and
        /// query errors reach the caller.
        /// </summary>
        public static WorkflowExternUserInfo[] GetById(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sKuerzel, SCOPE_TYPE type, OdbcConnection con)
        {
            List<WorkflowExternUserInfo> _info = new List<WorkflowExternUserInfo>();

            OdbcCommand cmd = new OdbcCommand("", con);

            List<string> queryPart = new List<string>();

            // At least one of the four flags must be set; with none, queryPart stays empty and the
            // WHERE clause has no condition.
            if (type.HasFlag(SCOPE_TYPE.GLOBAL))
            {
                queryPart.Add("(EXT_SCOPE_TYPE=4 )");
            }

            if (type.HasFlag(SCOPE_TYPE.ALL_MANDANT_ONLY_USER))
            {
                // Each clause's parameters are added right after the clause, so the order of
                // placeholders in the joined SQL matches the parameter list.
                queryPart.Add("(EXT_SCOPE_TYPE=2 and KUERZEL=?)");
                cmd.Parameters.AddWithValue("", sKuerzel);
            }

            if (type.HasFlag(SCOPE_TYPE.ONLY_USER_MANDANT))
            {
                // Example: with ONLY_USER_MANDANT alone, the SQL is "select * from
                // EXTERN_WORKFLOW_USER where (MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=?
                // and KUERZEL=? and EXT_SCOPE_TYPE=8)" with five parameters in that order.
                queryPart.Add("(MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? and KUERZEL=? and EXT_SCOPE_TYPE=8)");
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", sKuerzel);
            }

            if (type.HasFlag(SCOPE_TYPE.ONLY_MANDANT_ALL_USER))
            {
                queryPart.Add("(MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? and EXT_SCOPE_TYPE=16)");
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
            }

            // Example: GLOBAL | ALL_MANDANT_ONLY_USER gives "where (EXT_SCOPE_TYPE=4 ) or
            // (EXT_SCOPE_TYPE=2 and KUERZEL=?)" with sKuerzel as its only parameter.
            cmd.CommandText = $"select * from EXTERN_WORKFLOW_USER where {string.Join(" or ", queryPart.ToArray())}";

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    // The (int) casts require the number columns to come back as 32-bit integers
                    // and not DBNull, or the cast throws; string columns use ToString, so DBNull
                    // becomes an empty string.
                    _info.Add(new WorkflowExternUserInfo()
                    {
                        BETRIEBNR = (int)rdr["BETRIEBNR"],
                        EXT_EMAIL = rdr["EXT_EMAIL"].ToString(),
                        EXT_SCOPE_TYPE = (SCOPE_TYPE)(int)rdr["EXT_SCOPE_TYPE"],
                        EXT_USERNAME = rdr["EXT_USERNAME"].ToString(),
                        FIBU = (int)rdr["FIBU"],
                        ID = rdr["ID"].ToString(),
                        KANZLEI = (int)rdr["KANZLEI"],
                        KUERZEL = rdr["KUERZEL"].ToString(),
                        MANDNR = (int)rdr["MANDNR"]
                    });

                }
            }

            return _info.ToArray();
        }

        /// <summary>
        /// Maps each of the four single scope values to a German display label; combined flags or
        /// any other value fall through to the default.
        /// </summary>
        public static string GetScopeTypeDescription(SCOPE_TYPE enumValue)
        {
            switch (enumValue)
            {
                case SCOPE_TYPE.ALL_MANDANT_ONLY_USER:
                    return "Mandantenübergreifend Benutzeranhängig";
                case SCOPE_TYPE.GLOBAL:
                    return "Benutzer/Mandantenübergreifend ";
                case SCOPE_TYPE.ONLY_USER_MANDANT:
                    return "Benutzer/Mandantabhängig";
                case SCOPE_TYPE.ONLY_MANDANT_ALL_USER:
                    return "Benutzerunabhängig";

            }
            // Returned for any value that matches none of the four cases above.
            return "Undefiniert.";

        }

        /// <summary>
        /// Inserts one link row that ties an external user to a workflow instance and a publish ID,
        /// together with a copy of the user's name and email at the time of linking.
        /// </summary>
        public static BoolResult LinkDeepLink2WorkflowExternUser(string sIDWorkflowExternUser, string sWorkflowExternUser, string sWorkflowExternUserEMail, string sWorkflowInstanceID, string sDeepLinkID, OdbcConnection con)
        {
            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            OdbcCommand cmd;

            // Parameters follow the column list, not the method signature: user ID, workflow
            // instance ID, deep link ID, then name and email.
            string sQuery = string.Format(@"insert into LINKED_EXTERN_USER_TO_WORKFLOW(EXTERN_WORKFLOW_USER_ID,WORKFLOW_ID,PUBLISH_ID, EXT_USERNAME, EXT_EMAIL) values (?,?,?,?,?)", "");

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            cmd.Parameters.AddWithValue("", sIDWorkflowExternUser);
            cmd.Parameters.AddWithValue("", sWorkflowInstanceID);
            cmd.Parameters.AddWithValue("", sDeepLinkID);
            cmd.Parameters.AddWithValue("", sWorkflowExternUser);
            cmd.Parameters.AddWithValue("", sWorkflowExternUserEMail);

            // An insert error is not caught and reaches the caller; only zero affected rows is
            // reported through Error.
            if (cmd.ExecuteNonQuery() == 0)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Einfügen des externen Links zum Workflow.");
                return result;
            }

            result.Result = true;

            return result;
        }

        /// <summary>
        /// Loads one external user by ID. Returns null when the connection cannot be opened, when
        /// no row matches, or when reading throws, so null does not say which case happened.
        /// </summary>
        public static WorkflowExternUserInfo GetById(string sExternUserID, OdbcConnection con)
        {
            WorkflowExternUserInfo _info = null;
            if (!CheckConnection(con))
            {
                return null;
            }

            OdbcCommand cmd = new OdbcCommand("", con);


            cmd.CommandText =  "select * from EXTERN_WORKFLOW_USER where ID=?";
            cmd.Parameters.AddWithValue("", sExternUserID);

            try
            {
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    // If several rows had the same ID, each one overwrites _info and the last row
                    // read is returned.
                    while (rdr.Read())
                    {
                        _info = new WorkflowExternUserInfo()
                        {
                            BETRIEBNR = (int)rdr["BETRIEBNR"],
                            EXT_EMAIL = rdr["EXT_EMAIL"].ToString(),
                            EXT_SCOPE_TYPE = (SCOPE_TYPE)(int)rdr["EXT_SCOPE_TYPE"],
                            EXT_USERNAME = rdr["EXT_USERNAME"].ToString(),
                            FIBU = (int)rdr["FIBU"],
                            ID = rdr["ID"].ToString(),
                            KANZLEI = (int)rdr["KANZLEI"],
                            KUERZEL = rdr["KUERZEL"].ToString(),
                            MANDNR = (int)rdr["MANDNR"]
                        };

                    }
                }
            }
            catch(Exception)
            {
                return null;
            }


            return _info;
        }

        /// <summary>
        /// Returns the publish IDs of every link for the workflow, as an empty array when there are
        /// none and as null only when the connection fails.
        /// </summary>
        public static string[] GetDeepLinkIDsFromWorkflowId(string sWorkflowId, OdbcConnection con)
        {
            List<string> _ids = new List<string>();
            if (!CheckConnection(con))
            {
                return null;
            }

            OdbcCommand cmd = new OdbcCommand("", con);


            cmd.CommandText = "select PUBLISH_ID from LINKED_EXTERN_USER_TO_WORKFLOW where WORKFLOW_ID=?";
            cmd.Parameters.AddWithValue("", sWorkflowId);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    _ids.Add(rdr["PUBLISH_ID"].ToString());
                }
            }

            return _ids.ToArray();
        }

        /// <summary>
        /// Returns the WORKFLOW_ID of the first link row with this publish ID, or null when none
        /// matches or the connection fails.
        /// </summary>
        public static string GetWorkflowIdFromDeepLinkID(string sPublishID, OdbcConnection con)
        {
            string ret = null;
            if (!CheckConnection(con))
            {
                return null;
            }

            OdbcCommand cmd = new OdbcCommand("", con);


            cmd.CommandText = "select WORKFLOW_ID from LINKED_EXTERN_USER_TO_WORKFLOW where PUBLISH_ID=?";
            cmd.Parameters.AddWithValue("", sPublishID);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    ret = rdr["WORKFLOW_ID"].ToString();
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Removes the link rows for one publish ID from the active table only. Deleting a publish
        /// ID that has no row returns Result false with Error.
        /// </summary>
        public static BoolResult DeleteDeepLinkID2Workflow(string sDeepLinkID, OdbcConnection con)
        {
            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            
            
            OdbcCommand cmd;

            string sQuery = string.Format(@"delete from LINKED_EXTERN_USER_TO_WORKFLOW where PUBLISH_ID=?");

            cmd = new OdbcCommand("", con);
            cmd.CommandText = sQuery;
            cmd.Parameters.AddWithValue("", sDeepLinkID);

            if (cmd.ExecuteNonQuery() == 0)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Zuordnung von PublishId zur WorkflowID.");
                return result;
            }

            result.Result = true;

            return result;
        }
        
        /// <summary>
        /// Returns [EXT_USERNAME, EXT_EMAIL, EXTERN_WORKFLOW_USER_ID] from the first link row for
        /// the publish ID, or an empty array when none is found or the connection fails.
        /// </summary>
        public static string[] GetExternUserDataFromDeepLinkID(string sDeepLinkID, OdbcConnection con)
        {
            if (!CheckConnection(con))
            {
                return new string[] { };
            }
            List<string> data = new List<string>();

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "select * from LINKED_EXTERN_USER_TO_WORKFLOW where PUBLISH_ID=?";

            cmd.Parameters.AddWithValue("", sDeepLinkID);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    data.Add(rdr["EXT_USERNAME"].ToString());
                    data.Add(rdr["EXT_EMAIL"].ToString());
                    data.Add(rdr["EXTERN_WORKFLOW_USER_ID"].ToString());
                }
            }

            // The archive table is read only when the active table had no row, so archived links
            // still resolve after ArchiveDeepLinkData has run.
            if (data.Count == 0)
            {
                OdbcCommand cmdarc = new OdbcCommand("", con);

                cmdarc.CommandText = "select * from LINKED_EXTERN_USER_TO_WORKFLOW_ARC where PUBLISH_ID=?";

                cmdarc.Parameters.AddWithValue("", sDeepLinkID);

                using (OdbcDataReader rdr = cmdarc.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        data.Add(rdr["EXT_USERNAME"].ToString());
                        data.Add(rdr["EXT_EMAIL"].ToString());
                        data.Add(rdr["EXTERN_WORKFLOW_USER_ID"].ToString());
                    }
                }
            }


            // The array has either three elements in the order above or none; callers index it by
            // position.
            return data.ToArray();
        }
        
        /// <summary>
        /// The order matters: rows are copied to the archive first, then the publish IDs are read
        /// from the still-existing active rows, and only then are the links removed. Reversing these
        /// steps would leave nothing to copy or look up.
        /// </summary>
        public static BoolResult ArchiveDeepLinkData(string sInstanceId, OdbcConnection con)
        {
            // Result stays false with Error set if the connection fails or no row is copied;
            // otherwise it becomes true after the loop.
            BoolResult result = new BoolResult(false, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            string sPublishId = string.Empty;

            OdbcCommand cmd = new OdbcCommand("", con);


            // "insert ... select *" copies the columns by position, so the archive table must have
            // the same columns in the same order as the active table.
            cmd.CommandText = "insert into LINKED_EXTERN_USER_TO_WORKFLOW_ARC\r\n" +
                                "select * from LINKED_EXTERN_USER_TO_WORKFLOW where LINKED_EXTERN_USER_TO_WORKFLOW.WORKFLOW_ID=?";

            cmd.Parameters.AddWithValue("", sInstanceId);

            // A workflow with no link rows copies nothing and stops here with an error, before any
            // lookup or delete.
            if (cmd.ExecuteNonQuery() == 0)
            {
                result.Error = new CManageError("Fehler beim Hinzufügen des LINKED_EXTERN_USER_TO_WORKFLOW_ARC Datensatzes.");
                return result;
            }

            // The command is reused, so the old parameter must be cleared; otherwise the next
            // query would get two parameters for one placeholder.
            cmd.Parameters.Clear();
            cmd.CommandText = "select PUBLISH_ID from LINKED_EXTERN_USER_TO_WORKFLOW where WORKFLOW_ID=?";

            cmd.Parameters.AddWithValue("", sInstanceId);

            List<string> publishIds = new List<string>();

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                // Every row's publish ID is read.
                while (rdr.Read())
                {
                    publishIds.Add(rdr["PUBLISH_ID"].ToString());
                }
            }

            // The IDs are collected into a list first because the reader must be closed before
            // these deletes run on the same connection.
            foreach (string sId in publishIds)
            {
                sPublishId = sId;

                // Each publish ID is first passed to Viewer.DeepLinkMng.DeleteDeepLink and then
                // its link row is removed by DeleteDeepLinkID2Workflow; the results of both calls
                // are not inspected.
                Viewer.DeepLinkMng.DeleteDeepLink(sPublishId, con);

                DeleteDeepLinkID2Workflow(sPublishId, con);
            }

            result.Result = true;

            return result;
        }

        /// <summary>
        /// Finds the publish ID for one external user within one workflow instance. Result is an
        /// empty string when no row matches or the connection fails, and only the connection
        /// failure sets Error.
        /// </summary>
        public static StringResult GetDeepLinkIDFromExternUserId(string sExternUserId, string sWorkflowInstanceID, OdbcConnection con)
        {
            StringResult result = new StringResult(string.Empty, null);

            if (!CheckConnection(con))
            {
                result.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                return result;
            }

            OdbcCommand cmd = new OdbcCommand("", con);


            cmd.CommandText = "select PUBLISH_ID from LINKED_EXTERN_USER_TO_WORKFLOW where WORKFLOW_ID=? and EXTERN_WORKFLOW_USER_ID=?";

            cmd.Parameters.AddWithValue("", sWorkflowInstanceID);
            cmd.Parameters.AddWithValue("", sExternUserId);


            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                // Only the first matching row is used if several links exist for the same user and
                // workflow.
                if (rdr.Read())
                {
                    result.Result = rdr["PUBLISH_ID"].ToString();
                }
            }

            return result;
        }
    }
}
