/*
 * Uses reflection on the non-public Connection and CommandCollection properties of a table adapter
 * to attach an ODBC transaction to all of its commands. BeginTransaction opens the adapter's
 * connection when it is closed, starts a transaction on it and hands it to SetTransaction. An
 * adapter lacking those properties makes GetProperty return null, and the calls then fail with a
 * NullReferenceException.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Reflection;

namespace common_cs
{
    public class TableAdapterHelper
    {
        public static OdbcTransaction BeginTransaction(object tableAdapter)
        {
            // The default isolation level is ReadUncommitted.
            return BeginTransaction(tableAdapter, IsolationLevel.ReadUncommitted);
        }

        public static OdbcTransaction BeginTransaction(object tableAdapter, IsolationLevel isolationLevel)
        {
            var type = tableAdapter.GetType();

            var connection = GetConnection(tableAdapter);
            // The connection is opened only when it is Closed; the caller commits or rolls back
            // the transaction and closes the connection.
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            var transaction = connection.BeginTransaction(isolationLevel);
            SetTransaction(tableAdapter, transaction);

            return transaction;
        }

        private static OdbcConnection GetConnection(object tableAdapter)
        {
            var getConnectionMethod = tableAdapter
                .GetType()
                .GetProperty("Connection",
                    BindingFlags.Instance | BindingFlags.NonPublic);
            return (OdbcConnection) getConnectionMethod.GetValue(tableAdapter, null);
        }

        private static void SetConnection(object tableAdapter, OdbcConnection connection)
        {
            var getConnectionMethod = tableAdapter
                .GetType()
                .GetProperty("Connection",
                    BindingFlags.Instance | BindingFlags.NonPublic);
            getConnectionMethod.SetValue(tableAdapter, connection, null);

        }

        public static void SetTransaction(object tableAdapter, OdbcTransaction transaction)
        {
            foreach (var command in (OdbcCommand[]) tableAdapter.GetType()
                .GetProperty("CommandCollection",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tableAdapter, null))
            {
                command.Transaction = transaction;
            }

            // Setting the transaction's connection lets other adapters join the same transaction
            // through SetTransaction.
            SetConnection(tableAdapter, transaction.Connection);
        }

        public static string FastDateInput(string sDate, int? nDefaultMonth, int? nDefaultYear)
        {
            // Null, empty or whitespace-only input gives null.
            if(string.IsNullOrWhiteSpace(sDate))
                return null;

            switch (sDate.Replace('/', '.').Replace(',', '.').Split().Length)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }

            return string.Empty;
        }


    }
}
