/*
 * Wraps a CConnectionContext whose connection strings, DB type and credentials are exposed
 * read-only. It also offers a static helper that builds an ODBC connection string from the ini
 * files. The properties read from ConnectionContext, which is only set by Initialize, so
 * Initialize must be called first.
 */
using System;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Managers;

namespace Dralalio.Context
{
    //===========================================================================
    public class CDBContext
    {
        private CConnectionContext ConnectionContext;
        public string ConnStrUD { get { return ConnectionContext.BririvanConnectionString; } }
        public string ConnStrUADMS { get { return ConnectionContext.UADMSConnectionString; } }
        public DBType DbType { get { return ConnectionContext.DbType; } }

        public string UID { get { return ConnectionContext.UID; } }
        public string PWD { get { return ConnectionContext.PWD; } }
        public string UIDUADMS { get { return ConnectionContext.UIDUADMS; } }
        public string PWDUADMS { get { return ConnectionContext.PWDUADMS; } }
        
        //-----------------------------------------------------------------------
        public UAManagement.Status Initialize(String sBririvanINIPath, String sSNINIPath)
        {
            // The two path arguments are not used. Init receives null for both DSNs.
            ConnectionContext = new CConnectionContext();
            Status status = ConnectionContext.Init(null, null);

            return status;
        }
        
        //-----------------------------------------------------------------------
        // Liefert den OdbcConnection String
        public static string GetBririvanConnStr(String sBririvanINIPath, String sSNINIPath)
        {
            string sConnStr = string.Empty;
            // The DSN defaults to "bririvan". UID and PWD are decrypted from the SN ini, with
            // "NULL" as their default.
            string dsn = CHelpFunctions.GetValueFromBririvanIni("LOGIN", "DSN", "bririvan", sBririvanINIPath);
            var UID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL", sSNINIPath);
            var PWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL", sSNINIPath);
                       
            // A DSN already in "ODBC;DSN=..." form is used as the prefix unchanged. A plain name
            // such as "bririvan" becomes "DSN=bririvan;UID=...;PWD=...;LANGUAGE=us_english;".
            if (dsn.StartsWith("ODBC;DSN="))
            {
                sConnStr = (string.Format("{0};UID={1};PWD={2};LANGUAGE=us_english;", dsn, UID, PWD));
            }
            else
            {
                sConnStr = (string.Format("DSN={0};UID={1};PWD={2};LANGUAGE=us_english;", dsn, UID, PWD));
            }
            
            return sConnStr;
        }
    }
    //===========================================================================
}
