// SystemLock: a lock shared by all workstations on one name (kind + key, e.g. the client "12_3_4"),
// with which the capture archiving and the exports serialise the assignment of voucher numbers. The
// source uses it but does not declare it; written from its callers (CCapUDDocument, CExportXMLAll,
// CExportAdataBW). It takes the database's named lock on the caller's connection (MySQL/MariaDB
// GET_LOCK, SQL Server sp_getapplock with session owner), so a lock also ends with its connection.
using System;
using System.Data.Odbc;
using System.Threading;
using Dralalio.Context;

namespace UAManagement.SystemClasses
{
    public class SystemLock
    {
        public enum LockTypes
        {
            System,
            MANDANT_LOCK,
            OUT_EXPORT
        }

        /// <summary>Result of WaitForAccess; Success, LOCK and Locked all mean the lock is held.</summary>
        public enum LockResult
        {
            Success = 0,
            LOCK = Success,
            Locked = Success,
            Timeout = 1,
            Error = 2
        }

        private readonly string _sLockName;
        private readonly string _sKuerzel;
        private readonly int _nRetryIntervalMs;
        private readonly DBType _dbType;

        public SystemLock(LockTypes type, string sKey, string sKuerzel, DBType dbType)
            : this(type, sKey, sKuerzel, 0, 0, dbType)
        {
        }

        /// <param name="nMaxLockMinutes">kept for the callers; a named lock ends with its connection, so it needs no lifetime</param>
        /// <param name="nRetryIntervalMs">pause between two attempts while waiting (default 100 ms)</param>
        public SystemLock(LockTypes type, string sKey, string sKuerzel, int nMaxLockMinutes, int nRetryIntervalMs, DBType dbType)
        {
            string sName = "UA_" + type + "_" + (sKey ?? string.Empty);
            _sLockName = sName.Length > 64 ? sName.Substring(0, 64) : sName;
            _sKuerzel = sKuerzel;
            _nRetryIntervalMs = nRetryIntervalMs > 0 ? nRetryIntervalMs : 100;
            _dbType = dbType;
        }

        /// <summary>The user who asked for the lock.</summary>
        public string Kuerzel
        {
            get { return _sKuerzel; }
        }

        /// <summary>Waits at most timeout for the lock on the connection con.</summary>
        public LockResult WaitForAccess(TimeSpan timeout, OdbcConnection con)
        {
            DateTime end = DateTime.Now + timeout;
            try
            {
                while (true)
                {
                    if (TryLock(con))
                        return LockResult.Success;
                    if (DateTime.Now >= end)
                        return LockResult.Timeout;
                    Thread.Sleep(_nRetryIntervalMs);
                }
            }
            catch (OdbcException)
            {
                return LockResult.Error;
            }
        }

        /// <summary>Gives the lock taken on con free.</summary>
        public void ReleaseLock(OdbcConnection con)
        {
            string sql = _dbType == DBType.MSSQL
                ? "EXEC sp_releaseapplock @Resource = ?, @LockOwner = 'Session'"
                : "SELECT RELEASE_LOCK(?)";
            using (var cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", _sLockName);
                cmd.ExecuteNonQuery();
            }
        }

        private bool TryLock(OdbcConnection con)
        {
            string sql = _dbType == DBType.MSSQL
                ? "DECLARE @r INT; EXEC @r = sp_getapplock @Resource = ?, @LockMode = 'Exclusive', @LockOwner = 'Session', @LockTimeout = 0; SELECT @r"
                : "SELECT GET_LOCK(?, 0)";
            using (var cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", _sLockName);
                object result = cmd.ExecuteScalar();
                if (result == null || result == DBNull.Value)
                    return false;
                int n = Convert.ToInt32(result);
                return _dbType == DBType.MSSQL ? n >= 0 : n == 1;
            }
        }
    }
}
