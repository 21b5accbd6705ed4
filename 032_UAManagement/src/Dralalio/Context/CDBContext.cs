/*
 * Wraps a UAManagement.CConnectionContext and passes its connection strings, database type and two
 * credential pairs through read-only properties. One of the two Initialize methods must run first,
 * because each property getter dereferences ConnectionContext, which is null until then. A static
 * helper also builds an ODBC connection string from two INI files without needing an instance.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Xml.Serialization;


using UAManagement.CapManage;
using UAManagement.Helpers;
using System.ServiceModel;

namespace Dralalio.Context
{
    public class CDBContext
    {
        #region Properties

        private UAManagement.CConnectionContext ConnectionContext;
        public string ConnStrUD
        {
            get { return ConnectionContext.UnidesConnectionString; }
        }

        public string ConnStrUADMS
        {
            get { return ConnectionContext.UADMSConnectionString; }
        }

        public DBType DbType
        {
            get { return ConnectionContext.DbType; }
        }

        public string UID
        {
            get { return ConnectionContext.UID; }
        }

        public string PWD
        {
            get { return ConnectionContext.PWD; }
        }

        public string UIDUADMS
        {
            get { return ConnectionContext.UIDUADMS; }
        }

        public string PWDUADMS
        {
            get { return ConnectionContext.PWDUADMS; }
        }

        #endregion //Properties

        #region Init

        /// <summary>
        /// Keeps the caller's context and returns the Status of its Init call, with both arguments
        /// passed as null.
        /// </summary>
        public UAManagement.Status Initialize(UAManagement.CConnectionContext conContext)
        {
            ConnectionContext = conContext;
            // Reports the result of Init.
            return ConnectionContext.Init(null, null);
        }

        /// <summary>
        /// Replaces any earlier context with a new one and initialises it against the given
        /// document server manager.
        /// </summary>
        public UAManagement.Status InitializeWithDocServer(UADocSrv.DocServerManager srvMan)
        {
            ConnectionContext = new UAManagement.CConnectionContext();

            return ConnectionContext.InitClientWithDocServer(null, null, srvMan);
        }
        #endregion //Init

        /// <summary>
        /// Takes the DSN from the first INI (default "unides") and the decrypted UID and PWD from
        /// the second (default "NULL" each), then appends them with LANGUAGE=us_english. For
        /// example, a DSN value of "unides" gives "DSN=unides;UID=…;PWD=…;LANGUAGE=us_english;".
        /// </summary>
        public static string GetUnidesConnStr(string sUnidesINIPath, string sSNINIPath)
        {
            string sConnStr = string.Empty;
            //Connectionstring zusammen bauen
            string sDSNName = CHelpFunctions.GetValueFromUnidesIni("LOGIN", "DSN", "unides", sUnidesINIPath);
            string sUID = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UID", "NULL", sSNINIPath);
            string sPWD = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWD", "NULL", sSNINIPath);

            // A value that already carries the "ODBC;DSN=" prefix is used as is, so "DSN=" is not
            // written twice.
            if (sDSNName.StartsWith("ODBC;DSN="))
                sConnStr = string.Format("{0};UID={1};PWD={2};LANGUAGE=us_english;", sDSNName, sUID, sPWD);
            else
                sConnStr = string.Format("DSN={0};UID={1};PWD={2};LANGUAGE=us_english;", sDSNName, sUID, sPWD);

            return sConnStr;
        }
    }
}
