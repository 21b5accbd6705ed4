/*
 * Declares database logging: open a connection from a string, write CDBLogEntry records, close it.
 */
using System;

namespace UAManagement.Logging
{
    public interface IDBLogger
    {
        void InitNewConnectionAndOpen(String sConnString);

        void WriteDBLogEntry(CDBLogEntry dble);

        void CloseConnection();
    }
}
