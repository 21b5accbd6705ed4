/*
 * Holds the Dorrinex integration settings. Initialize loads five string keys with defaults through
 * the base class, and the properties then read and write them in _dicFibuCharProperties. Each
 * setter updates the dictionary first and then passes the value to SetProperty under its short
 * name. User is read-only, and Passwd decrypts the stored ADDSYSPWD value on first use and keeps
 * the result for later calls.
 */
using System.Collections.Generic;
using System.Linq;
using UAManagement.Context;
using UAManagement.Helpers;

namespace Dralalio.Context
{
    /// <summary>
    /// Dorrinex integration settings read by key from _dicFibuCharProperties. The keys combine the
    /// LongName and ShortName from Initialize, e.g. "DORRINEX" and "IMPORT" give "DORRINEX_IMPORT".
    /// </summary>
    public class CDorrinexContext : CBaseContext
    {
        /// <summary>
        /// Holds the decrypted password filled in by Passwd. It is never cleared, so once it is
        /// non-empty, later changes to DORRINEX_ADDSYSPWD in the dictionary are not seen.
        /// </summary>
        private string _sDorrinexDescryptedPwd = string.Empty;

        /// <summary>
        /// A missing key gives an empty string, not the default path from Initialize.
        /// </summary>
        public string Import
        {
            get
            {
                string retValue = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DORRINEX_IMPORT")) retValue = (string)_dicFibuCharProperties["DORRINEX_IMPORT"];
                return retValue;
            }
            set
            {
                _dicFibuCharProperties["DORRINEX_IMPORT"] = value;
                SetProperty("IMPORT", (string)_dicFibuCharProperties["DORRINEX_IMPORT"]);
            }
        }

        public string CFG
        {
            get
            {
                string retValue = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DORRINEX_CFG")) retValue = (string)_dicFibuCharProperties["DORRINEX_CFG"];
                return retValue;
            }
            set
            {
                _dicFibuCharProperties["DORRINEX_CFG"] = value;
                SetProperty("CFG", (string)_dicFibuCharProperties["DORRINEX_CFG"]);
            }
        }

        /// <summary>
        /// Read-only. It returns the stored ADDSYSUSER value as it is, with no decryption, unlike
        /// Passwd.
        /// </summary>
        public string User
        {
            get
            {
                string retValue = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DORRINEX_ADDSYSUSER")) retValue = (string)_dicFibuCharProperties["DORRINEX_ADDSYSUSER"];
                return retValue;
            }
        }

        /// <summary>
        /// Decrypts only while the cached value is empty, so if decryption yields an empty string
        /// it is tried again on every read. Unlike the other getters, it reads DORRINEX_ADDSYSPWD
        /// without a ContainsKey check, so it depends on Initialize having loaded that key.
        /// </summary>
        public string Passwd
        {
            get
            {
                if (string.IsNullOrEmpty(_sDorrinexDescryptedPwd))
                {
                    Blowfish oBlowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                    oBlowfish.DecryptStr((string)_dicFibuCharProperties["DORRINEX_ADDSYSPWD"], (string)_dicFibuCharProperties["DORRINEX_ADDSYSPWD"], ref _sDorrinexDescryptedPwd);
                }

                return _sDorrinexDescryptedPwd;
            }
        }

        public string MND_ABGL
        {
            get
            {
                string retValue = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("DORRINEX_MND_ABGL")) retValue = (string)_dicFibuCharProperties["DORRINEX_MND_ABGL"];
                return retValue;
            }
            set
            {
                _dicFibuCharProperties["DORRINEX_MND_ABGL"] = value;
                SetProperty("MND_ABGL", (string)_dicFibuCharProperties["DORRINEX_MND_ABGL"]);
            }
        }

        /// <summary>
        /// Initialize is virtual and is called from this constructor, so an override in a derived
        /// class runs before that class's own constructor body.
        /// </summary>
        public CDorrinexContext(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);
        }

        /// <summary>
        /// The base initialization has to run first, before the Dorrinex keys are loaded. Defaults
        /// apply to keys that are not already stored.
        /// </summary>
        public override void Initialize(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            base.Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);

            // The default paths point at fixed Windows locations, and ADDSYSUSER defaults to
            // ADMIN, which User returns when nothing else is stored.
            List<PropertyItem> propertys = new List<PropertyItem> {	new PropertyItem(LongName: "DORRINEX", ShortName: "IMPORT", Deffault: "C:\\Dralalio\\Dorrinex\\dorrinex.imp"),
                                                                    new PropertyItem(LongName: "DORRINEX", ShortName: "CFG", Deffault: "C:\\Programme\\DORRINEX\\Software\\BoExt\\easysoft.cfg"),
                                                                    new PropertyItem(LongName: "DORRINEX", ShortName: "MND_ABGL", Deffault: "C:\\Programme\\TORDALIO\\Dralalio\\Bin\\AddMnd2DB.exe"),
                                                                    new PropertyItem(LongName: "DORRINEX", ShortName: "ADDSYSUSER", Deffault: "ADMIN"),
                                                                    new PropertyItem(LongName: "DORRINEX", ShortName: "ADDSYSPWD", Deffault: "")
                                                                  };

            GetPropertys(propertys.ToArray());
        }

    }
}
