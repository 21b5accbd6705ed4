/*
 * Static helpers for error logging on top of SysDtvConnectLogging, scoped by the Fibu, Mandant and
 * Kanzlei numbers. Write calls turn one or many messages into logged rows. Clear calls delete
 * every row for the scope. The Build methods read back only Error entries and join them into one
 * display text, swapping in a fixed notice once the count reaches 50.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;

namespace DatevConnectApiClient.Management.Logging
{
    public class DatevConnectLoggingHelper
    {
        /// <summary>
        /// Write error entry into DB
        /// </summary>
        public static void WriteErrorEntry(string sErrMsg, int nFibu, int nMandNr, int nKanzlei, DtvConnectMessageTypes messageType, DtvConnectRequestTypes requestType, OdbcConnection odbcCon)
        {
            // Wraps the single message in a one-element array so both write paths share one
            // implementation.
            WriteErrorEntries(new string[] { sErrMsg }, nFibu, nMandNr, nKanzlei, messageType, requestType, odbcCon);
        }

        /// <summary>
        /// Write error entries into DB
        /// </summary>
        public static void WriteErrorEntries(string[] arrErrMsg, int nFibu, int nMandNr, int nKanzlei, DtvConnectMessageTypes messageType, DtvConnectRequestTypes requestType, OdbcConnection odbcCon)
        {
            // The parameter order differs here: message and request type come before the three
            // numbers. The bool that WriteEntries returns is not passed on, so callers of this
            // method cannot tell whether rows were stored.
            SysDtvConnectLogging.WriteEntries(arrErrMsg, messageType, requestType, nFibu, nMandNr, nKanzlei, odbcCon);
        }

        /// <summary>
        /// Eintragsliste löschen
        /// </summary>
        public static void ClearErrorEntries(int nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon)
        {
            // ClearLogEntries takes the Mandant number first and then Fibu. It deletes rows of
            // every message and request type for the scope, not only errors.
            SysDtvConnectLogging.ClearLogEntries(nMandNr, nFibu, nKanzlei, odbcCon);
        }

        /// <summary>
        /// Baut die Fehlermeldung aus den Fehlereinträgen einer bestimmten DTV Komponente
        /// </summary>
        public static string BuildErrorMsgByErrEntries(DtvConnectRequestTypes requestType, int nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon)
        {
            string sErrMsg = string.Empty;

            // Only entries with message type Error are fetched. An empty array comes back both
            // when none exist and when the query failed before any row was read.
            SysDtvConnectLoggingInfo[] arr = GetActErrorEntries(requestType, nFibu, nMandNr, nKanzlei, odbcCon);
            if (arr.Length > 0)
            {
                // The threshold is on the count. For example, 3 entries give three lines, each
                // ending in CRLF, while 50 or more entries give the fixed notice instead of a
                // list.
                if (arr.Length < 50)
                {
                    string shMsg = "";
                    foreach (SysDtvConnectLoggingInfo err in arr)
                    {
                        shMsg += err.MESSAGE + "\r\n";
                    }
                    sErrMsg = shMsg;
                }
                else
                {
                    sErrMsg = "Es sind mehr als 50 Fehler aufgetreten!\r\nBitte prüfen Sie die Einträge in der Datenbank!";
                }
            }
            // Returns an empty string when no error entries were found.
            return sErrMsg;
        }

        /// <summary>
        /// Baut die Fehlermeldung aus den Fehlereinträgen mehrerer DTV Komponenten zusammen
        /// </summary>
        public static string BuildErrorMsgByErrEntriesForMulti(DtvConnectRequestTypes[] arrRequestTypes, int nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon)
        {
            List< SysDtvConnectLoggingInfo> allError = new List<SysDtvConnectLoggingInfo>();

            // Entries are collected in the order of arrRequestTypes. Within each request type,
            // they keep the order the query returned them in.
            foreach (DtvConnectRequestTypes type in arrRequestTypes)
            {
                allError.AddRange(GetActErrorEntries(type, nFibu, nMandNr, nKanzlei, odbcCon));
            }

            string sErrMsg = string.Empty;
            if (allError.Count > 0)
            {
                // The limit applies to the combined count. For example, 30 entries for each of two
                // request types give 60 entries, which produces the notice even though neither
                // type reaches 50 alone.
                if (allError.Count < 50)
                {
                    string shMsg = "";
                    foreach (SysDtvConnectLoggingInfo err in allError)
                    {
                        shMsg += err.MESSAGE + "\r\n";
                    }
                    sErrMsg = shMsg;
                }
                else
                {
                    sErrMsg = "Es sind mehr als 50 Fehler aufgetreten!\r\nBitte prüfen Sie die Einträge in der Datenbank!";
                }
            }
            return sErrMsg;
        }

        /// <summary>
        /// Fehlereinträge per REQUEST_TYPE holen und einfaches Array zurückgeben
        /// </summary>
        public static SysDtvConnectLoggingInfo[] GetActErrorEntries(DtvConnectRequestTypes requestType, int nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon)
        {
            return SysDtvConnectLogging.GetActLogEntries(DtvConnectMessageTypes.Error, requestType, nFibu, nMandNr, nKanzlei, odbcCon);
        }

    }
}
