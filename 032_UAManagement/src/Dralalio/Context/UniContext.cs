using System;

namespace Dralalio.Context
{
    /// <summary>
    /// Marked as flags, but DATEV is 0 and values such as 5, 6 and 7 overlap other bits, so WAC (6)
    /// equals ADATA | SIMBA.
    /// </summary>
    [Flags]
    public enum FIBU
    {
        DATEV = 0,
        DORRINEX = 1,
        ADATA = 2,
        SIMBA = 4,
        UNKNOW = 5,
        WAC = 6,
        INTEGRA = 7,
        /// <summary>
        /// OEM is 101 and has no FIBUState counterpart.
        /// </summary>
        OEM = 101
    }

    /// <summary>
    /// Starts at 1; NONE is 6, so default(DBType) is 0 and matches no member.
    /// </summary>
    public enum DBType:int
    {
        MYSQL=1,
        ORACLE=2,
        MSSQL=3,
        DB2=4,
        INFORMIX = 5,
        NONE=6
    }

    public enum LOContextStatus
    {
        /// <summary>
        /// LO-ID nicht Bestimmbar
        /// </summary>
        LO_ID_NOT_FOUND = 0,

        NONE
    }

    /// <summary>
    /// Failures are negative and OK is zero, so callers can test for a value below zero.
    /// </summary>
    public enum DirectoryContextStatus
    {
        UNIDES_INI_NOT_FOUND = -1,

        SN_INI_NOT_FOUND = -2,

        OK = 0,

        // the names the callers of the contexts use for OK
        NoError = OK,
        Ok = OK
    }
}
