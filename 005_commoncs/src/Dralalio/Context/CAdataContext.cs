/*
 * Holds the ADATA connection settings and builds an ODBC-style connection string from them.
 * Initialize loads the keys through the base class into _dicFibuCharProperties and
 * _dicFibuIntProperties, and the properties read those dictionaries. SaveAdataDsn writes new
 * values back through SetProperty, storing user and password Blowfish-encrypted. GetUsername and
 * GetAdataPWD decrypt those two values into SecureStrings, and GetConnStr turns them back into
 * plain strings to format the connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using System.Security;
using System.Runtime.InteropServices;

namespace Dralalio.Context
{
    public sealed class CAdataContext : CBaseContext
    {
        /// <summary>
        /// Reads from the integer store, not the string one: any nonzero stored value gives true,
        /// and a missing key gives false. The setter stores 1 or 0 and passes that to SetProperty
        /// under the short name CHECK_ADATA_DSN.
        /// </summary>
        public bool CheckAdataDSN
        {
            get
            {
                bool retValue = false;
                if (_dicFibuIntProperties.ContainsKey("SYSTEM_CHECK_ADATA_DSN")) retValue = Convert.ToBoolean(_dicFibuIntProperties["SYSTEM_CHECK_ADATA_DSN"]);
                return retValue;
            }
            set
            {
                _dicFibuIntProperties["SYSTEM_CHECK_ADATA_DSN"] = Convert.ToInt32(value.Equals(true));
                SetProperty("CHECK_ADATA_DSN", Convert.ToInt32(_dicFibuIntProperties["SYSTEM_CHECK_ADATA_DSN"]));
            }
        }

        /// <summary>
        /// A missing key gives an empty string rather than the ADATABDV default; SaveAdataDsn is
        /// what changes this value.
        /// </summary>
        public string DSN
        {
            get
            {
                string retValue = string.Empty;
                if (_dicFibuCharProperties.ContainsKey("ADATA_DSN")) retValue = (string)_dicFibuCharProperties["ADATA_DSN"];
                return retValue;
            }
        }

        /// <summary>
        /// Decrypts the stored ADATASYSPWD value with the same Blowfish key that SaveAdataDsn
        /// encrypts with, then copies it char by char into a new SecureString. A missing or empty
        /// stored value gives an empty SecureString, not null.
        /// </summary>
        public SecureString GetAdataPWD()
        {
            String Passwd = string.Empty;
            if (_dicFibuCharProperties.ContainsKey("ADATA_ADATASYSPWD") && !String.IsNullOrEmpty((string)_dicFibuCharProperties["ADATA_ADATASYSPWD"]))
            {
                Blowfish oBlowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");             
                Passwd = oBlowfish.Decrypt((string)_dicFibuCharProperties["ADATA_ADATASYSPWD"]);
            }
            SecureString SecurePwd = new SecureString();
            for (int i = 0; i < Passwd.Length; i++)
            {
                SecurePwd.AppendChar(Passwd[i]);
            }

            return SecurePwd;
        }
        /// <summary>
        /// All loading happens in Initialize, so the properties can be used as soon as the
        /// constructor returns.
        /// </summary>
        public CAdataContext(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);
        }

        /// <summary>
        /// Example: with DSN "ADATABDV", user "u" and password "p" stored, the result holds
        /// "DSN=ADATABDV;UID=u;PWD=p". User and password are decrypted even when the global DSN is
        /// off.
        /// </summary>
        public SecureString GetConnStr()
        {
            String User = GetStringFromSecureString(GetUsername());
            String PWD = GetStringFromSecureString(GetAdataPWD());
            string Connstr = "";
            // When the global DSN is off, Connstr stays empty, so an empty string is cached under
            // ADATA_CONNSTR and an empty SecureString is returned.
            if(GlobalDSN_IsActiv)
            Connstr = String.Format("DSN={0};UID={1};PWD={2}", DSN, User, PWD);
            // Only the in-memory dictionary is updated here; there is no SetProperty call.
            _dicFibuCharProperties["ADATA_CONNSTR"] = Connstr;
            SecureString SecurePwd = new SecureString();
            for (int i = 0; i < Connstr.Length; i++)
            {
                SecurePwd.AppendChar(Connstr[i]);
            }

            return SecurePwd;
        }

        /// <summary>
        /// Same pattern as GetAdataPWD, applied to the encrypted ADATAUSER value.
        /// </summary>
        public SecureString GetUsername()
        {
            String Usename = string.Empty;
            if (_dicFibuCharProperties.ContainsKey("ADATA_ADATAUSER") && !String.IsNullOrEmpty((string)_dicFibuCharProperties["ADATA_ADATAUSER"]))
                Usename = new Blowfish("BLOWFISH_KEY_PLACEHOLDER").Decrypt((string)_dicFibuCharProperties["ADATA_ADATAUSER"]);
            SecureString SecurePwd = new SecureString();
            for (int i = 0; i < Usename.Length; i++)
            {
                SecurePwd.AppendChar(Usename[i]);
            }
            return SecurePwd;
        }

        /// <summary>
        /// Only the exact string "1" counts as active; "0", any other text or a missing key all
        /// give false. The setter is internal and is used by SaveAdataDsn.
        /// </summary>
        public bool GlobalDSN_IsActiv
        {
            get
            {
                string retValue = string.Empty;

                if (_dicFibuCharProperties.ContainsKey("ADATA_GlobalDSN_IsActiv")) retValue = (string)_dicFibuCharProperties["ADATA_GlobalDSN_IsActiv"];


                return retValue == "1" ? true : false;
            }
            internal set
            {
                _dicFibuCharProperties["ADATA_GlobalDSN_IsActiv"] = value == true ? "1" : "0";
                SetProperty("GlobalDSN_IsActiv", (string)_dicFibuCharProperties["ADATA_GlobalDSN_IsActiv"]);
            }
        }
        /// <summary>
        /// Runs base initialization first, then requests the five SYSTEM and ADATA keys with their
        /// defaults in one GetPropertys call.
        /// </summary>
        public override void Initialize(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            base.Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);

            List<PropertyItem> propertys = new List<PropertyItem> { new PropertyItem(LongName: "SYSTEM", ShortName: "CHECK_ADATA_DSN", Deffault: "1"),
                                                                    new PropertyItem(LongName: "ADATA", ShortName: "DSN", Deffault: "ADATABDV"),
                                                                    new PropertyItem(LongName: "ADATA", ShortName: "ADATAUSER", Deffault: ""),
                                                                    new PropertyItem(LongName: "ADATA", ShortName: "ADATASYSPWD", Deffault: ""),
                                                                    new PropertyItem(LongName: "ADATA", ShortName: "GlobalDSN_IsActiv", Deffault: "0")
                                                                  };

            GetPropertys(propertys.ToArray());
        }

        /// <summary>
        /// Writes each value to the dictionary and then to SetProperty, in the order flag, DSN,
        /// password, user. The result is always true with no error. A null sUsr throws at ToString
        /// after the flag, DSN and password have already been written.
        /// </summary>
        public BoolResult SaveAdataDsn(bool bGlobalDSN_IsActiv, String sDSN, String sUsr, SecureString ssPwd)
        {
            BoolResult oReturn = new BoolResult();
            oReturn.Result = true;
            oReturn.Error = null;
            GlobalDSN_IsActiv = bGlobalDSN_IsActiv;
            _dicFibuCharProperties["ADATA_DSN"] = sDSN;
            SetProperty("DSN", (string)_dicFibuCharProperties["ADATA_DSN"]);
            Blowfish oBlowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
            _dicFibuCharProperties["ADATA_ADATASYSPWD"] = oBlowfish.Encrypt(GetStringFromSecureString(ssPwd));
            SetProperty("ADATASYSPWD", (string)_dicFibuCharProperties["ADATA_ADATASYSPWD"]);
            _dicFibuCharProperties["ADATA_ADATAUSER"] = oBlowfish.Encrypt(sUsr.ToString());
            SetProperty("ADATAUSER", (string)_dicFibuCharProperties["ADATA_ADATAUSER"]);
            return oReturn;

        }
        /// <summary>
        /// Copies the secret into an unmanaged Unicode buffer and reads it back as an ordinary
        /// managed string. The finally block zeroes and frees the buffer even if reading fails, but
        /// the returned string has none of the SecureString protection.
        /// </summary>
        public static string GetStringFromSecureString(SecureString ss)
        {
            IntPtr pString = IntPtr.Zero;
            try
            {
                pString = Marshal.SecureStringToGlobalAllocUnicode(ss);
                return Marshal.PtrToStringUni(pString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pString);
            }
        }


    }
}
