/*
 * Reads, sets and removes document locks through ODBC. Each operation has one overload that opens
 * and closes its own connection from a connection string and one that works on a connection passed
 * in by the caller. The string overloads of UnlockDocument and LockDocument turn any exception
 * into false, while GetLockState lets exceptions through. Locks are rows in SYS_ARC_DOC_LOCKS
 * whose integer mode comes from LOCK_TYPE. They are read back through V_DOC_LOCKS, and
 * LockDocument checks V_ASSOCIATED_DOC_LOCKS for conflicts in the same statement that inserts the
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Helpers;

namespace Dralalio.UACommon
{
    public class ArcDocLock
    {
        /// <summary>
        /// The numeric values are stored in LOCK_MODE and compared as numbers in LockDocument's
        /// SQL, so renumbering them changes the meaning of rows already stored.
        /// </summary>
        public enum LOCK_TYPE
        {
            MULTI = 0,
            EXCLUSIVE = 1,
            MULTI_ALL_VERSIONS = 2,
            EXCLUSIVE_ALL_VERSIONS = 3
        }

        public class LockState
        {
            public LOCK_TYPE LockType { get; set; }
            public string DocUID { get; set; }
            public string LockDocUID { get; set; }
            public string Kuerzel { get; set; }
            public string CheckOutPath { get; set; }
            public DateTime LockTime { get; set; }
        }

        /// <summary>
        /// Closes the connection in finally even when the query throws, but the exception itself
        /// still reaches the caller. The result is never null: when no rows match, the method
        /// returns an empty array.
        /// </summary>
        public static LockState[] GetLockState(string sDocUID, string sConnection, string sKuerzel = null)
        {
            LockState[] lockStates = null;
            using (OdbcConnection conn = new OdbcConnection(sConnection))
            {
                try
                {
                    conn.Open();
                    lockStates = GetLockState(sDocUID, conn, sKuerzel);
                }
                finally
                {
                    if (conn.State == System.Data.ConnectionState.Open) conn.Close();
                }
            }
            if (lockStates == null) return new LockState[0];
            return lockStates;
        }

        public static LockState[] GetLockState(string sDocUID, OdbcConnection conn, string sKuerzel = null)
        {
            // Opens the passed connection only if needed and leaves it open on return, so closing
            // it is up to the caller.
            if (conn.State != System.Data.ConnectionState.Open) conn.Open();

            List<LockState> lockStates = new List<LockState>();

            string sqlSelect = "SELECT * FROM V_DOC_LOCKS WHERE DOC_UID=?";
            // ODBC binds placeholders by position, not by name, so the Kuerzel filter and its
            // parameter must both come after DOC_UID.
            if (!string.IsNullOrEmpty(sKuerzel)) sqlSelect += " AND LOCKED_DOC_KUERZEL=?";

            using (OdbcCommand cmdSelect = new OdbcCommand(sqlSelect, conn))
            {
                cmdSelect.Parameters.AddWithValue("DOC_UID", sDocUID);
                if (!string.IsNullOrEmpty(sKuerzel)) cmdSelect.Parameters.AddWithValue("LOCKED_DOC_KUERZEL", sKuerzel);

                using (OdbcDataReader reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        LockState lockState = new LockState();
                        lockState.DocUID = reader["DOC_UID"].ToString();
                        lockState.LockDocUID = reader["LOCKED_DOC_UID"].ToString();
                        lockState.Kuerzel = reader["LOCKED_DOC_KUERZEL"].ToString();
                        // Unboxing to the enum works only if the driver returns a 32-bit integer;
                        // another numeric type or DBNull throws InvalidCastException. The same
                        // holds for LOCKED_DOC_LOCK_TIME, which must be a non-null DateTime.
                        lockState.LockType = (LOCK_TYPE)reader["LOCKED_DOC_LOCK_MODE"];
                        lockState.CheckOutPath = reader["LOCKED_DOC_CHECK_OUT_PATH"].ToString();
                        lockState.LockTime = (DateTime)reader["LOCKED_DOC_LOCK_TIME"];
                        lockStates.Add(lockState);
                    }
                }
            }

            return lockStates.ToArray();
        }

        /// <summary>
        /// The argument order differs from the connection overload: here the connection string
        /// comes second and Kuerzel third. Any failure, including a failed open, returns false.
        /// </summary>
        public static bool UnlockDocument(string sDocUID, string sConn, string sKuerzel)
        {
            using (OdbcConnection conn = new OdbcConnection(sConn))
            {
                try
                {
                    conn.Open();
                    return UnlockDocument(sDocUID, sKuerzel, conn);
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (conn.State == System.Data.ConnectionState.Open) conn.Close();
                }
            }
        }

        public static bool UnlockDocument(string sDocUID, string sKuerzel, OdbcConnection conn)
        {
            // This overload does not open the connection, so the caller must pass one that is
            // already open.
            using (OdbcCommand cmdDelete = new OdbcCommand("DELETE FROM SYS_ARC_DOC_LOCKS WHERE DOC_UID=? AND KUERZEL=?", conn))
            {
                cmdDelete.Parameters.AddWithValue("DOC_UID", sDocUID);
                cmdDelete.Parameters.AddWithValue("KUERZEL", sKuerzel);
                // Returns true only when exactly one row was deleted. If no lock exists for that
                // document and Kuerzel, the result is false. If several rows matched, all of them
                // are deleted and the result is still false.
                return cmdDelete.ExecuteNonQuery() == 1;
            }
        }

        public static bool LockDocument(string sDocUID, string sKuerzel, LOCK_TYPE lockType, string sCheckOutPath, DBType dbType, string sConnection)
        {
            using (OdbcConnection conn = new OdbcConnection(sConnection))
            {
                try
                {
                    conn.Open();
                    return LockDocument(sDocUID, sKuerzel, lockType, sCheckOutPath, dbType, conn);
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (conn.State == System.Data.ConnectionState.Open) conn.Close();
                }
            }
        }

        public static bool LockDocument(string sDocUID, string sKuerzel, LOCK_TYPE lockType, string sCheckOutPath, DBType dbType, OdbcConnection conn)
        {
            // The lock time comes from the database clock; if it cannot be read, no lock is
            // written.
            DateTime? dbTime = CDbFunctions.GetDBTime(dbType, conn);
            if (!dbTime.HasValue) return false;

            // The one-row derived table supplies the new values. The join to SYS_SUCHTAB yields no
            // row when the document is missing there, and the NOT EXISTS clause, closed further
            // down, yields no row when a conflicting lock is found.
            string sqlInsert = "\r\n    INSERT INTO SYS_ARC_DOC_LOCKS (DOC_UID, KUERZEL, LOCK_MODE, CHECK_OUT_PATH, LOCK_TIME)\r\n    SELECT NewRow.*\r\n    FROM (SELECT ? AS DOC_UID, ? AS KUERZEL, ? AS LOCK_MODE, ? AS CHECK_OUT_PATH, ? AS LOCK_TIME) AS NewRow\r\n    INNER JOIN SYS_SUCHTAB ON (SYS_SUCHTAB.UID_THIS = NewRow.DOC_UID)\r\n    WHERE NOT EXISTS (\r\n        SELECT LOCKED_DOC_UID FROM V_ASSOCIATED_DOC_LOCKS\r\n        WHERE DOC_UID = ?";

            string condition = "";
            // Chooses which existing locks conflict with the requested type. A direct lock is on
            // this document; an indirect one is on an associated document. Example: requesting
            // EXCLUSIVE while a MULTI lock exists on the same document matches [IS_DIRECT_DOC], so
            // nothing is inserted. MULTI conflicts only with exclusive locks, so several MULTI
            // locks can coexist.
            switch (lockType)
            {
                case LOCK_TYPE.MULTI:
                    condition = "([IS_INDIRECT_DOC] AND [IS_EXCLUSIVE_ALL_VERSIONS_LOCK]) OR ([IS_DIRECT_DOC] AND ([IS_EXCLUSIVE_LOCK] OR [IS_EXCLUSIVE_ALL_VERSIONS_LOCK]))";
                    break;
                case LOCK_TYPE.EXCLUSIVE:
                    condition = "([IS_INDIRECT_DOC] AND ([IS_EXCLUSIVE_ALL_VERSIONS_LOCK] OR [IS_MULTI_ALL_VERSIONS_LOCK])) OR [IS_DIRECT_DOC]";
                    break;
                case LOCK_TYPE.MULTI_ALL_VERSIONS:
                    condition = "([IS_EXCLUSIVE_ALL_VERSIONS_LOCK] OR [IS_EXCLUSIVE_LOCK])";
                    break;
                // No condition is added here, so any row the subquery finds for this document
                // blocks the lock.
                case LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS:
                    break;
            }

            // Placeholders are replaced with SQL that uses the enum's numbers; for example,
            // [IS_EXCLUSIVE_LOCK] becomes LOCKED_DOC_LOCK_MODE = 1.
            condition = condition.Replace("[IS_INDIRECT_DOC]", "DOC_UID != LOCKED_DOC_UID");
            condition = condition.Replace("[IS_DIRECT_DOC]", "DOC_UID = LOCKED_DOC_UID");
            condition = condition.Replace("[IS_EXCLUSIVE_LOCK]", "LOCKED_DOC_LOCK_MODE = " + ((int)LOCK_TYPE.EXCLUSIVE).ToString());
            condition = condition.Replace("[IS_EXCLUSIVE_ALL_VERSIONS_LOCK]", "LOCKED_DOC_LOCK_MODE = " + ((int)LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS).ToString());
            condition = condition.Replace("[IS_MULTI_ALL_VERSIONS_LOCK]", "LOCKED_DOC_LOCK_MODE = " + ((int)LOCK_TYPE.MULTI_ALL_VERSIONS).ToString());

            // Catches a placeholder that has no matching Replace. This throw is outside the try
            // below, so it reaches the caller of this overload.
            if (condition.Contains("[") || condition.Contains("]")) throw new Exception("Nicht alle Platzhalter wurden ersetzt!");

            if (!string.IsNullOrEmpty(condition)) sqlInsert += string.Format(" AND ({0})", condition);
            sqlInsert += ")";

            using (OdbcCommand cmdInsert = new OdbcCommand(sqlInsert, conn))
            {
                cmdInsert.Parameters.AddWithValue("DOC_UID", sDocUID);
                cmdInsert.Parameters.AddWithValue("KUERZEL", sKuerzel);
                cmdInsert.Parameters.AddWithValue("LOCK_MODE", (int)lockType);
                cmdInsert.Parameters.AddWithValue("CHECK_OUT_PATH", sCheckOutPath);
                cmdInsert.Parameters.AddWithValue("LOCK_TIME", dbTime.Value);
                // This sixth positional value feeds the DOC_UID inside the NOT EXISTS subquery, so
                // it must stay last.
                cmdInsert.Parameters.AddWithValue("DOC_UID_CHECK", sDocUID);

                try
                {
                    // A missing document and a conflicting lock both insert zero rows and give
                    // false, the same result as a database error.
                    return cmdInsert.ExecuteNonQuery() == 1;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
