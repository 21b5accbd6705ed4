/*
 * Exposes the WAC settings of the current Fibu, read from the character dictionary of the base
 * context under keys with a "WAC_" prefix. Initialize runs the base initialization and requests
 * five WAC properties with defaults. It then builds the ODBC connection string from the loaded DSN
 * plus a user id and password. Those credentials come decrypted from sn.ini, or from the document
 * server when unides.ini names a DOCSERVER URI. The password property decrypts its stored value on
 * the first read and caches the result in a field.
 */
using System;

using UAManagement.Context;
using UAManagement.Helpers;

namespace Dralalio.Context
{
    /// <summary>
    /// Context class for WAC Settings
    /// </summary>
    public class CWacContext : CBaseContext
    {
        /// <summary>
        /// Cache for Passwd; while it stays empty, every read decrypts again.
        /// </summary>
        String _sWACDescryptedPwd = string.Empty;
        #region public properties
        public string InstallPath
        {
            get
            {
                string retValue = string.Empty;
                if(this._dicFibuCharProperties.ContainsKey("WAC_INSTALLPATH"))
                    retValue = this._dicFibuCharProperties["WAC_INSTALLPATH"];
                return retValue;
            }
            // Unlike the DATEV setters, this internal setter adds the key when it is missing, and
            // it passes the unprefixed name INSTALLPATH to SetProperty.
            internal set
            {
                this._dicFibuCharProperties["WAC_INSTALLPATH"] = value;
                this.SetProperty("INSTALLPATH", this._dicFibuCharProperties["WAC_INSTALLPATH"]);
            }
        }

        public string DSN
        {
            get
            {
                string retValue = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("WAC_DSN"))
                    retValue = this._dicFibuCharProperties["WAC_DSN"];
                return retValue;
            }
        }

        /// <summary>
        /// Filled only at the end of Initialize and not by GetPropertys; before that it reads as
        /// empty.
        /// </summary>
        public string ConnStr
        {
            get
            {
                string retValue = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("WAC_CONNSTR"))
                    retValue = this._dicFibuCharProperties["WAC_CONNSTR"];
                return retValue;
            }
        }

        public string Username
        {
            get
            {
                string retValue = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("WAC_WACSYSUSER"))
                    retValue = this._dicFibuCharProperties["WAC_WACSYSUSER"];
                return retValue;
            }
        }

        public string Passwd
        {
            get
            {
                // Reads WAC_WACSYSPWD through the indexer, so a missing key throws
                // KeyNotFoundException; an empty decrypted result is not cached and is decrypted
                // again on the next read.
                if (string.IsNullOrEmpty(this._sWACDescryptedPwd))
                    new Blowfish("<BLOWFISH-KEY>").DecryptStr(_dicFibuCharProperties["WAC_WACSYSPWD"], _dicFibuCharProperties["WAC_WACSYSPWD"], ref _sWACDescryptedPwd);
                return _sWACDescryptedPwd;
            }
        }

        public string MND_ABGL
        {
            get
            {
                string retValue = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("WAC_MND_ABGL"))
                    retValue = this._dicFibuCharProperties["WAC_MND_ABGL"];
                return retValue;
            }
            // Like InstallPath, this setter creates the key when needed and passes MND_ABGL to
            // SetProperty.
            internal set
            {
                this._dicFibuCharProperties["WAC_MND_ABGL"] = value;
                this.SetProperty("MND_ABGL", this._dicFibuCharProperties["WAC_MND_ABGL"]);
            }
        }
        #endregion


        /// <summary>
        /// Erzeugt eine WacContext-Instanz
        /// </summary>
        /// <param name="sUnidesIniPath">Path to unides.ini</param>
        /// <param name="sSNIniPath">Path to sn.ini</param>
        /// <param name="sUnidesConstr">Connection string aus der Unides.ini</param>
        public CWacContext(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);
        }


        /// <summary>
        /// Initialisiert den WacContext
        /// </summary>
        /// <param name="sUnidesIniPath">PATH String to unides.ini</param>
        /// <param name="sSNIniPath">PATH String to sn.ini</param>
        public override void Initialize(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            base.Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);

            //Initialisiere WACProperties
            var WACPropsToGet = new System.Collections.Generic.List<PropertyItem>
            {
                new PropertyItem("WAC", "INSTALLPATH", @"C:\Programme\Wago-Curadata\10it"),
                new PropertyItem("WAC", "DSN", "TSENITBDV"),
                new PropertyItem("WAC", "WACSYSUSER", "Lizenznehmer"),
                new PropertyItem("WAC", "MND_ABGL", @"C:\Programme\TORDALIO\Dralalio\Bin\AddMnd2DB.exe"),
                new PropertyItem("WAC", "WACSYSPWD", ""),
            };
            // Each item gives a section, a name and a default; DSN defaults to TSENITBDV, which
            // ends up in the connection string below unless it is configured otherwise.
            GetPropertys(WACPropsToGet.ToArray());

            String DocServerURI = CHelpFunctions.GetValueFromUnidesIni("DOCSERVER", "URI", "", "");
            // A blank or whitespace-only URI selects the sn.ini route, and any other value
            // switches to the document server; a malformed URI makes the Uri constructor throw a
            // UriFormatException.
            Boolean bUseSvr4Nt = !string.IsNullOrWhiteSpace(DocServerURI);

            String connUid=string.Empty, connPwd = string.Empty, connectionString;
            if (!bUseSvr4Nt)
            {
                // Both values are read from sn.ini at the given path and decrypted there, with
                // "NULL" passed as the default.
                connUid = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "UIDWAC", "NULL", sSNIniPath);
                connPwd = CHelpFunctions.GetAndDecryptValueSNIni("LOGIN", "PWDWAC", "NULL", sSNIniPath);
            }
            else
            {
                var SvrUri = new Uri(DocServerURI);
                var docMngr = new UADocSrv.DocServerManager(SvrUri);
                //Read from server
                var sni = docMngr.GetSNIniValues();
                // Values from the server arrive encrypted and are decrypted here; an empty value
                // leaves that credential empty.
                var blowFish = new Blowfish(@"<BLOWFISH-KEY>");
                if (!string.IsNullOrEmpty(sni.UIDWAC)) connUid = blowFish.Decrypt(sni.UIDWAC);
                if (!string.IsNullOrEmpty(sni.PWDWAC)) connPwd = blowFish.Decrypt(sni.PWDWAC);
            }

            // With the default DSN this gives "DSN=TSENITBDV" followed by the UID and PWD parts.
            // The result is written straight into the dictionary, which is what ConnStr returns.
            connectionString = $"DSN={DSN};UID={connUid};PWD={connPwd}";
            this._dicFibuCharProperties["WAC_CONNSTR"] = connectionString;
        }
    }
}
