/*
 * Stores a flat set of typed key/value settings (string, int and date tables of an IniData
 * DataSet) and moves them to and from DES-encrypted XML, either in a file, a stream or a string.
 * Reading decrypts the source into the DataSet once, in the constructor; the GetData* methods then
 * look values up by name and SetData inserts or updates them. The static ReadKeyData and
 * KeyData2CryptedString methods convert between the DataSet and the KEY_DATA_SS500 record, with
 * the N_TYP value choosing which database block is read or written. Read errors are mostly
 * swallowed, so a failed read leaves an empty DataSet and the getters fall back to their defaults.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;

namespace common_cs
{
    using UAManagement.Server;

    /// <summary>
    /// Einlesen und Zurückschreiben von INI-Dateien, die mit der 
    /// Klasse CryptIni.cs verschlüsselt wurden.
    /// Die strukturierten Daten über die Benutzer werden in 
    /// einem DataSet gehalten.
    /// </summary>
    public class CryptIni
    {
        //=========================================================================
        // Variablen und statische Definitionen
        //=========================================================================
        public class KEY_DATA_SS500
        {
            /// <summary>
            /// Only ever read from the VALIDATECERT key (default 0); KeyData2CryptedString does not
            /// write it back.
            /// </summary>
            public int ValidateCert;
            public int nMandNr = 0;
            public string sUserName = string.Empty;
            public string sUserId = string.Empty;
            public string sPassWd = string.Empty;
            public int nNetDir = 0;
            public string sNetDir = string.Empty;
            public string sNetDirUser = string.Empty;
            public string sNetDirPassWd = string.Empty;
            public int nOcrServer = 0;
            public string sOcrServer = string.Empty;
            public int nOcrServerPort = 0;
            public int nUsbStick = 0;
            public string sUsbStickDir = string.Empty;
            public string sUAK_ID = "";         // GUID des Administrator-Kontingents (nur gesetzt bei Mandanten 000 "Alle")
            public string sUAK_USR = "";
            public string sUAK_PWD = "";
            public string sUAK_DESCRIPTION = string.Empty;
            public string sKuerzel = string.Empty;
            public string sEmailFrom = string.Empty;
            public string sEmailTo = string.Empty;
            public string sEmpfaenger = string.Empty;
            public string sEmpfaengerFullname = string.Empty;
            public string sMandFullname = string.Empty;
            /// <summary>
            /// Starts at -1, but CryptIni2KeyData sets it from N_EMPFAENGER_ART with a default of
            /// 0, so a read record never keeps -1 when the key is missing.
            /// </summary>
            public int nArt = -1;
            public string sEmailServer = string.Empty;
            /// <summary>
            /// Same default as the read path uses for N_EMAIL_PORT, so a missing key and a fresh
            /// record agree.
            /// </summary>
            public int nEmailPort = 25;
            public string sEmailUsername = string.Empty;
            public string sEmailPwd = string.Empty;
            public int nEmailSSL = 0;
            public int nEmailSPA = 0;
            // Daten für nTyp == 0 ==> MANDAUSW
            public int nMandAusw = 0;
            /// <summary>
            /// Database type default 3 is also the read default for N_MANDAUSW_DBTYP and
            /// N_KANZLEIAUSW_DBTYP.
            /// </summary>
            public int nMandAuswDBTyp = 3;
            public string sMandAuswDBServer = string.Empty;
            public string sMandAuswDB = string.Empty;
            public string sMandAuswDBUser = string.Empty;
            public string sMandAuswDBPassWd = string.Empty;
            // Daten für nTyp == 1 ==> KANZLEIAUSW
            public int nKanzleiNr = 0;
            public int nKanzleiAusw = 0;
            public int nKanzleiAuswDBTyp = 3;
            public string sKanzleiAuswDBServer = string.Empty;
            public string sKanzleiAuswDB = string.Empty;
            public string sKanzleiAuswDBUser = string.Empty;
            public string sKanzleiAuswDBPassWd = string.Empty;
            /// <summary>
            /// A fresh record holds NOT_SET, while CryptIni2KeyData casts a missing WCFServerTyp
            /// key to the enum value 1, so the two defaults differ.
            /// </summary>
            public UAManagement.Server.WCFServerType WCFServerTyp = WCFServerType.NOT_SET;
            public string sVPNUser = string.Empty;
            public string sVPNPassWd = string.Empty;
            public string sUnternehmenId = string.Empty;
            public string sSecurityToken = string.Empty;
            public string sExtMetaData = string.Empty;
            public int nVPN = 0;
            /// <summary>
            /// Only 0 and 1 are accepted by both conversion methods; the initial -1 makes
            /// KeyData2CryptedString throw until the caller sets a supported type.
            /// </summary>
            public int nTyp = -1;
            public string sWorkflow = string.Empty;
            public string sCNAME = string.Empty;
            public string sUpdateURL = string.Empty;
            public string sUpdateUsername = string.Empty;
            public string sUpdatePassword = string.Empty;
            public string sUpdateServer = string.Empty;
            public int nUpdatePort = 8080;
            public int nAnwendungstyp = 1;
            public int nBetriebNr = 0;
            /// <summary>
            /// Has no initializer, so it stays null unless filled by CryptIni2KeyData from
            /// S_OCR_SERVER_HOST (which yields "" when missing).
            /// </summary>
            public string sOriginalOcrServer;
            public int nOcrServerSecured;

        }
        /// <summary>
        /// Path used by the parameterless WriteCryptedIni overloads; it stays null for instances
        /// built from a stream.
        /// </summary>
        private string sDateiName = null;
        /// <summary>
        /// Holds every value of this instance, split by type into the IniStr, IniInt and IniDate
        /// tables; a key's type decides which table it lives in.
        /// </summary>
        private IniData ds = null;

        /// <summary>
        /// Einlesen und verschlüsselten Inhalt in IniData-DataSet stellen.
        /// </summary>
        /// <param name="sPath"></param>
        public CryptIni(string sPath)
        {
            // Kept so that WriteCryptedIni() can later write back to the same file.
            this.sDateiName = sPath;

            // Daten im Datenset halten
            ds = ReadCryptedIni(this.sDateiName, "CHANGEME");
        }

        /// <summary>
        /// Einlesen des verschlüsselten Inhaltes (Stream) in IniData-DataSet stellen.
        /// </summary>
        /// <param name="stream"></param>
        public CryptIni(Stream stream)
        {
            // A null stream gives an empty DataSet, which KeyData2CryptedString uses to start a
            // new set of values from scratch.
            if (stream != null)
                this.ds = ReadCryptedIni(stream, "CHANGEME");
            else
                this.ds = new IniData();
        }

        /// <summary>
        /// Decrypts a stream into a record; any exception, including an unsupported N_TYP, is
        /// turned into a null return, so callers must check for null.
        /// </summary>
        public static KEY_DATA_SS500 ReadKeyData(Stream stream)
        {
            // This initial record is always replaced or discarded, since the method either returns
            // the converted one or null.
            KEY_DATA_SS500 keyData = new KEY_DATA_SS500();

            try
            {
                keyData = CryptIni2KeyData(new CryptIni(stream));
                return keyData;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// File-based twin of the stream overload; a missing or undecryptable file does not return
        /// null but yields an empty DataSet, which converts to a type-0 record full of defaults.
        /// </summary>
        public static KEY_DATA_SS500 ReadKeyData(string sDateiName)
        {
            KEY_DATA_SS500 keyData = new KEY_DATA_SS500();

            try
            {
                keyData = CryptIni2KeyData(new CryptIni(sDateiName));
                return keyData;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new DataSet from the record and returns it encrypted as a string. Because
        /// SetData decides the table by the runtime type, int fields land in IniInt and string
        /// fields in IniStr; a null string field makes SetData throw on obj.GetType(). A record
        /// whose nTyp is not 0 or 1 throws before any string is produced.
        /// </summary>
        public static string KeyData2CryptedString(KEY_DATA_SS500 keydata)
        {
            // The cast selects the stream constructor, whose null branch gives an empty DataSet
            // without touching any file.
            CryptIni c = new CryptIni((System.IO.Stream)null);

            c.SetData("UAK_DESCRIPTION", keydata.sUAK_DESCRIPTION);
            c.SetData("UAK_ID"         , keydata.sUAK_ID);
            c.SetData("UAK_USR"        , keydata.sUAK_USR);
            c.SetData("UAK_PWD",         keydata.sUAK_PWD);

            // Numeric flags are passed as int, so they are stored in IniInt and must be read back
            // with GetDataInt32, not GetDataStr.
            c.SetData("N_USBSTICK", keydata.nUsbStick);
            c.SetData("N_NETZLW", keydata.nNetDir);
            c.SetData("N_OCRSERVER", keydata.nOcrServer);

            c.SetData("S_NETZLW", keydata.sNetDir);
            c.SetData("S_NETZLW_USER", keydata.sNetDirUser);
            c.SetData("S_NETZLW_PASSWD", keydata.sNetDirPassWd);
            c.SetData("S_OCRSERVER_NAME", keydata.sOcrServer);
            c.SetData("N_OCRSERVER_PORT", keydata.nOcrServerPort);
            c.SetData("S_PASSWORT", keydata.sPassWd);
            c.SetData("USERNAME", keydata.sUserName);
            c.SetData("USERID", keydata.sUserId);
            c.SetData("MANDNR", keydata.nMandNr);

            c.SetData("CNAME", keydata.sCNAME);

            if (string.IsNullOrEmpty(keydata.sCNAME))
                c.SetData("CNAME", "Dralalio");
            else
                c.SetData("CNAME", keydata.sCNAME);

            c.SetData("N_TYP", keydata.nTyp);
            // Only the database block matching the type is written; the other block's fields are
            // not stored at all.
            switch (keydata.nTyp)
            {
                case 0:
                    c.SetData("N_MANDAUSW", keydata.nMandAusw);
                    c.SetData("N_MANDAUSW_DBTYP", keydata.nMandAuswDBTyp);
                    c.SetData("S_MANDAUSW_DBSERVER", keydata.sMandAuswDBServer);
                    c.SetData("S_MANDAUSW_DB", keydata.sMandAuswDB);
                    c.SetData("S_MANDAUSW_DBUSER", keydata.sMandAuswDBUser);
                    c.SetData("S_MANDAUSW_DBPASSWD", keydata.sMandAuswDBPassWd);
                    c.SetData("S_OCRSERVER_WF", keydata.sWorkflow);
                    break;
                case 1:
                    c.SetData("KANZLEINR", keydata.nKanzleiNr);
                    c.SetData("N_KANZLEIAUSW", keydata.nKanzleiAusw);
                    c.SetData("N_KANZLEIAUSW_DBTYP", keydata.nKanzleiAuswDBTyp);
                    c.SetData("S_KANZLEIAUSW_DBSERVER", keydata.sKanzleiAuswDBServer);
                    c.SetData("S_KANZLEIAUSW_DB", keydata.sKanzleiAuswDB);
                    c.SetData("S_KANZLEIAUSW_DBUSER", keydata.sKanzleiAuswDBUser);
                    c.SetData("S_KANZLEIAUSW_DBPASSWD", keydata.sKanzleiAuswDBPassWd);
                    c.SetData("S_OCRSERVER_WF", keydata.sWorkflow);
                    break;
                default:
                    // Thrown after the common keys above have already been set, but the
                    // half-filled instance is local and discarded.
                    throw new System.Exception(string.Format("Der Typ {0} wird nicht unterstützt.", keydata.nTyp));
            }

            c.SetData("N_VPN", keydata.nVPN);
            c.SetData("S_VPN_USER", keydata.sVPNUser);
            c.SetData("S_VPN_PASSWD", keydata.sVPNPassWd);

            c.SetData("CNAME", keydata.sCNAME);

            c.SetData("S_EMAIL_FROM", keydata.sEmailFrom);
            c.SetData("S_EMAIL_SERVER", keydata.sEmailServer);
            c.SetData("N_EMAIL_PORT", keydata.nEmailPort);
            c.SetData("S_EMAIL_USERNAME", keydata.sEmailUsername);
            c.SetData("S_EMAIL_PWD", keydata.sEmailPwd);

            c.SetData("CNAME", keydata.sCNAME);

            c.SetData("N_EMAIL_SSL", keydata.nEmailSSL);

            c.SetData("S_ZIEL_EMPFAENGER", keydata.sEmpfaenger);
            c.SetData("N_EMPFAENGER_ART", keydata.nArt);

            // The enum is cast to int so SetData stores it in the int table; without the cast its
            // type name would hit SetData's unsupported-type exception.
            c.SetData("WCFServerTyp" , (int)keydata.WCFServerTyp);
            c.SetData("S_UNTERNEHMEN_ID", keydata.sUnternehmenId);
            c.SetData("S_SECURITYTOKEN", keydata.sSecurityToken);
            c.SetData("S_EXTMETADATA", keydata.sExtMetaData);
            
            c.SetData("S_UPDATE_URL", keydata.sUpdateURL);
            c.SetData("S_UPDATE_USERNAME", keydata.sUpdateUsername);
            c.SetData("S_UPDATE_PWD", keydata.sUpdatePassword);
            c.SetData("S_UPDATE_SERVER", keydata.sUpdateServer);
            c.SetData("N_UPDATE_PORT", keydata.nUpdatePort);
            c.SetData("N_APPLICATIONTYPE", keydata.nAnwendungstyp);

            c.SetData("S_ZIEL_EMPFAENGER_FULLNAME", keydata.sEmpfaengerFullname);
            c.SetData("S_MAND_FULLNAME", keydata.sMandFullname);
            c.SetData("BETRIEBNR", keydata.nBetriebNr);

            c.SetData("UAK_ID", keydata.sUAK_ID);
            c.SetData("UAK_DESCRIPTION", keydata.sUAK_DESCRIPTION);

            // Uses the fixed default key, the same one ReadKeyData uses when decrypting.
            return c.GetCryptedIniString();
        }

        /// <summary>
        /// Maps every known key into a fresh record, using GetDataStr ("" when missing) and
        /// GetDataInt32 with a per-key default. Missing keys never throw here; only an N_TYP other
        /// than 0 or 1 does.
        /// </summary>
        private static KEY_DATA_SS500 CryptIni2KeyData(CryptIni ci)
        {
            KEY_DATA_SS500 keydata = new KEY_DATA_SS500();
            keydata.sUAK_DESCRIPTION = ci.GetDataStr("UAK_DESCRIPTION");
            keydata.sUAK_ID          = ci.GetDataStr("UAK_ID");
            // VALIDATECERT, S_OCR_SERVER_HOST, S_OCRSERVER_SECURED, S_EMAIL_TO and N_EMAIL_SPA are
            // read here but not written by KeyData2CryptedString, so a round trip through that
            // method drops them.
            keydata.ValidateCert     = ci.GetDataInt32("VALIDATECERT", 0);
            keydata.sUAK_USR         = ci.GetDataStr("UAK_USR");
            keydata.sUAK_PWD         = ci.GetDataStr("UAK_PWD");

            keydata.nUsbStick = ci.GetDataInt32("N_USBSTICK", 0);
            keydata.nNetDir = ci.GetDataInt32("N_NETZLW", 0);
            keydata.nOcrServer = ci.GetDataInt32("N_OCRSERVER", 0);
            keydata.sOriginalOcrServer = ci.GetDataStr("S_OCR_SERVER_HOST");
            // Read as an int although the key carries an S_ prefix; it must have been stored via
            // the int table to be found.
            keydata.nOcrServerSecured = ci.GetDataInt32("S_OCRSERVER_SECURED", 0);
            keydata.sNetDir = ci.GetDataStr("S_NETZLW");
            keydata.sNetDirUser = ci.GetDataStr("S_NETZLW_USER");
            keydata.sNetDirPassWd = ci.GetDataStr("S_NETZLW_PASSWD");
            keydata.sOcrServer = ci.GetDataStr("S_OCRSERVER_NAME");
            keydata.nOcrServerPort = ci.GetDataInt32("N_OCRSERVER_PORT", 0);
            keydata.sPassWd = ci.GetDataStr("S_PASSWORT");
            keydata.sUserName = ci.GetDataStr("USERNAME");
            keydata.sUserId = ci.GetDataStr("USERID");
            keydata.nMandNr = ci.GetDataInt32("MANDNR", 0);

            keydata.sCNAME = ci.GetDataStr("CNAME");

            // An empty or missing CNAME is replaced by a fixed default name so later code always
            // gets a non-empty value.
            if (string.IsNullOrEmpty(keydata.sCNAME))
                keydata.sCNAME = "Dralalio";

            // Missing N_TYP defaults to 0; for example an empty DataSet from a failed file read
            // takes the case-0 branch, giving nMandAusw = -1 and nMandAuswDBTyp = 3.
            int nTyp = ci.GetDataInt32("N_TYP", 0);
            switch (nTyp)
            {
                case 0:
                    keydata.nTyp = 0;
                    keydata.nMandAusw = ci.GetDataInt32("N_MANDAUSW", -1);
                    keydata.nMandAuswDBTyp = ci.GetDataInt32("N_MANDAUSW_DBTYP", 3);
                    keydata.sMandAuswDBServer = ci.GetDataStr("S_MANDAUSW_DBSERVER");
                    keydata.sMandAuswDB = ci.GetDataStr("S_MANDAUSW_DB");
                    keydata.sMandAuswDBUser = ci.GetDataStr("S_MANDAUSW_DBUSER");
                    keydata.sMandAuswDBPassWd = ci.GetDataStr("S_MANDAUSW_DBPASSWD");
                    keydata.sWorkflow = ci.GetDataStr("S_OCRSERVER_WF");
                    break;
                case 1:
                    keydata.nTyp = 1;
                    // Type 1 explicitly marks the Mandant selection as unset with -1, matching the
                    // missing-key default of the type-0 branch.
                    keydata.nMandAusw = -1;
                    keydata.nKanzleiNr = ci.GetDataInt32("KANZLEINR", 0);
                    keydata.nKanzleiAusw = ci.GetDataInt32("N_KANZLEIAUSW", 0);
                    keydata.nKanzleiAuswDBTyp = ci.GetDataInt32("N_KANZLEIAUSW_DBTYP", 3);
                    keydata.sKanzleiAuswDBServer = ci.GetDataStr("S_KANZLEIAUSW_DBSERVER");
                    keydata.sKanzleiAuswDB = ci.GetDataStr("S_KANZLEIAUSW_DB");
                    keydata.sKanzleiAuswDBUser = ci.GetDataStr("S_KANZLEIAUSW_DBUSER");
                    keydata.sKanzleiAuswDBPassWd = ci.GetDataStr("S_KANZLEIAUSW_DBPASSWD");
                    keydata.sWorkflow = ci.GetDataStr("S_OCRSERVER_WF");
                    break;
                default:
                    // The exception propagates to ReadKeyData, which turns it into a null result.
                    throw new System.Exception(string.Format("Der Typ {0} wird nicht unterstützt.", nTyp));
            }

            keydata.nVPN = ci.GetDataInt32("N_VPN", 0);
            keydata.sVPNUser = ci.GetDataStr("S_VPN_USER");
            keydata.sVPNPassWd = ci.GetDataStr("S_VPN_PASSWD");

            keydata.sEmailFrom = ci.GetDataStr("S_EMAIL_FROM");
            keydata.sEmailTo = ci.GetDataStr("S_EMAIL_TO");
            keydata.sEmailServer = ci.GetDataStr("S_EMAIL_SERVER");
            keydata.nEmailPort = ci.GetDataInt32("N_EMAIL_PORT", 25);
            keydata.sEmailUsername = ci.GetDataStr("S_EMAIL_USERNAME");
            keydata.sEmailPwd = ci.GetDataStr("S_EMAIL_PWD");
            keydata.nEmailSSL = ci.GetDataInt32("N_EMAIL_SSL", 0);
            keydata.nEmailSPA = ci.GetDataInt32("N_EMAIL_SPA", 0);

            keydata.sEmpfaenger = ci.GetDataStr("S_ZIEL_EMPFAENGER");
            keydata.nArt = ci.GetDataInt32("N_EMPFAENGER_ART", 0);

            // The stored int is cast straight to the enum, so a value without a matching member
            // still produces an enum value without error.
            keydata.WCFServerTyp    = (WCFServerType)ci.GetDataInt32("WCFServerTyp", 1);
            keydata.sUnternehmenId  = ci.GetDataStr("S_UNTERNEHMEN_ID");
            keydata.sSecurityToken  = ci.GetDataStr("S_SECURITYTOKEN");
            keydata.sExtMetaData    = ci.GetDataStr("S_EXTMETADATA");

            keydata.sUpdateURL = ci.GetDataStr("S_UPDATE_URL");
            keydata.sUpdateUsername = ci.GetDataStr("S_UPDATE_USERNAME");
            keydata.sUpdatePassword = ci.GetDataStr("S_UPDATE_PWD");
            keydata.sUpdateServer = ci.GetDataStr("S_UPDATE_SERVER");
            keydata.nUpdatePort = ci.GetDataInt32("N_UPDATE_PORT", 8080);
            keydata.nAnwendungstyp = ci.GetDataInt32("N_APPLICATIONTYPE", 1);
            keydata.sEmpfaengerFullname = ci.GetDataStr("S_ZIEL_EMPFAENGER_FULLNAME");
            keydata.sMandFullname = ci.GetDataStr("S_MAND_FULLNAME");
            keydata.nBetriebNr = ci.GetDataInt32("BETRIEBNR", 0);
            keydata.sUAK_ID = ci.GetDataStr("UAK_ID");
            keydata.sUAK_DESCRIPTION = ci.GetDataStr("UAK_DESCRIPTION");

            return keydata;
        }

        /// <summary>
        /// Rückgabe der Zeichenkette zu einem Schlüssel.
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public string GetDataStr(string sKey)
        {
            // Single quotes in the key are doubled for the DataTable filter syntax, e.g. key O'X
            // gives the filter Name = 'O''X'; a null key yields Name = ''.
            string sFilter = string.Format("Name = '{0}'", sKey?.Replace("'", "''"));
            try
            {
                // A value is returned only when exactly one row matches; zero or several matches,
                // or any exception, give "". Select runs twice on a hit, once for the count and
                // once for the value.
                if (((IniData.IniStrRow[])ds.IniStr.Select(sFilter)).Length == 1)
                    return ((IniData.IniStrRow[])ds.IniStr.Select(sFilter))[0].Wert;
                else
                    return "";
            }
            catch(Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Rückgabe der Ganzzahl zu einem Schlüssel.
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="nDefault"></param>
        /// <returns></returns>
        public int GetDataInt32(string sKey, int nDefault)
        {
            // Searches only the int table, so a key stored as a string is not found and yields
            // nDefault.
            string sFilter = string.Format("Name = '{0}'", sKey?.Replace("'", "''"));
            try
            {
                if (((IniData.IniIntRow[])ds.IniInt.Select(sFilter)).Length == 1)
                    return ((IniData.IniIntRow[])ds.IniInt.Select(sFilter))[0].Wert;
                else
                    return nDefault;
            }
            catch
            {
                return nDefault;
            }
        }

        /// <summary>
        /// Rückgabe des Datums zu einem Schlüssel.
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="dtDefault"></param>
        /// <returns></returns>
        public DateTime GetDataDateTime(string sKey, DateTime dtDefault)
        {
            string sFilter = string.Format("Name = '{0}'", sKey?.Replace("'", "''"));

            DateTime dt = DateTime.MinValue;

            try
            {
                // Same exactly-one-row rule as the other getters, applied to the date table;
                // otherwise dtDefault is returned.
                if (((IniData.IniDateRow[])ds.IniDate.Select(sFilter)).Length == 1)
                    return ((IniData.IniDateRow[])ds.IniDate.Select(sFilter))[0].Wert;
                else
                    return dtDefault;
            }
            catch
            {
                return dtDefault;
            }
        }

        /// <summary>
        /// Einfügen von Schlüssel und Daten, wenn der Schlüssel noch nicht vorhanden;
        /// der Wert des Schlüssels wird aktualisiert.
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="obj"></param>
        public void SetData(string sKey, object obj)
        {
            IniData.IniStrRow[] StrRow = null;
            IniData.IniIntRow[] IntRow = null;
            IniData.IniDateRow[] DateRow = null;

            string sFilter = string.Format("Name = '{0}'", sKey?.Replace("'", "''"));
            // The decision uses the short CLR type name, so "Int32", "DateTime" and "String" are
            // the cases that actually match; a null obj throws here before any row is touched.
            string sObjType = obj.GetType().Name;

            switch (sObjType)
            {
                case "System.Int32":
                case "Int32":
                    // If exactly one row has this name its value is overwritten; otherwise, with
                    // no match or several, a new row is appended.
                    IntRow = (IniData.IniIntRow[])ds.IniInt.Select(sFilter);
                    if (IntRow != null && IntRow.Length == 1)
                    {
                        IntRow[0].Wert = (int)obj;
                    }
                    else
                    {
                        ds.IniInt.AddIniIntRow(sKey, (int)obj);
                    }
                    break;
                case "System.DateTime":
                case "DateTime":
                    DateRow = (IniData.IniDateRow[])ds.IniDate.Select(sFilter);
                    if (DateRow != null && DateRow.Length == 1)
                    {
                        DateRow[0].Wert = (DateTime)obj;
                    }
                    else
                    {
                        ds.IniDate.AddIniDateRow(sKey, (DateTime)obj);
                    }
                    break;
                case "System.string":
                case "System.String":
                case "String":
                case "string":
                    StrRow = (IniData.IniStrRow[])ds.IniStr.Select(sFilter);
                    if (StrRow != null && StrRow.Length == 1)
                    {
                        StrRow[0].Wert = (string)obj;
                    }
                    else
                    {
                        ds.IniStr.AddIniStrRow(sKey, (string)obj);
                    }
                    break;
                default:
                    // Any other type, such as long, bool or an enum not cast to int, is rejected;
                    // sDateiName is null in the message for stream-based instances.
                    throw new System.Exception(string.Format("Nicht unterstützter Datentyp {0} beim Schreiben des Wertes für Key {1} Datei {2}", obj.GetType().Name, sKey, sDateiName));
            }
        }

        /// <summary>
        /// Decrypts a DES-encrypted XML stream into a new DataSet. Any exception is swallowed and
        /// the DataSet is returned as built so far, so callers cannot tell a failed read from an
        /// empty file.
        /// </summary>
        private static IniData ReadCryptedIni(System.IO.Stream stream, string sKey)
        {
            IniData DsIniData = new IniData();

            try
            {
                // Key and IV come from the same ASCII string; DES needs exactly 8 bytes for each,
                // so the key string must be 8 ASCII characters or the setter throws and the empty
                // DataSet is returned.
                var csp = new DESCryptoServiceProvider
                {
                    Key = Encoding.ASCII.GetBytes(sKey),
                    IV = Encoding.ASCII.GetBytes(sKey)
                };

                    // Disposing the CryptoStream also closes the caller's stream, which the method
                    // closes again below; the passed stream cannot be reused afterwards.
                    using (CryptoStream cs = new CryptoStream(stream, csp.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (StreamReader sr = new StreamReader(cs))
                        {
                            DsIniData.ReadXml(sr);
                            sr.Close();
                        }
                        cs.Close();
                    }
                    stream.Close();
                    // Dereferenzierung des Streams und anschließend GC auslösen
                    stream = null;
                    GC.Collect();
            }
            catch (System.Exception exception)
            {
                exception.Message.ToString();
            }

            return DsIniData;
        }

        /// <summary>
        /// File variant of the reader. Failures while opening or reading (for example a missing
        /// file or invalid XML) are swallowed and give an empty DataSet; only an exception while
        /// closing one of the three streams sets the flag that triggers a message box and deletion
        /// of the file.
        /// </summary>
        private static IniData ReadCryptedIni(string sPath, string sKey)
        {
            IniData DsIniData = new IniData();
            CryptoStream cs = null;
            StreamReader sr = null;
            FileStream fs = null;
            // Merker für Problem mit Entschlüsselung
            bool bExceptionOnDecrypt = false;

            try
            {
                // A missing file throws here, before fs is assigned, so nothing is closed or
                // deleted and the empty DataSet is returned.
                fs = new FileStream(sPath, FileMode.Open, FileAccess.Read);
                var csp = new DESCryptoServiceProvider
                {
                    Key = Encoding.ASCII.GetBytes(sKey),
                    IV = Encoding.ASCII.GetBytes(sKey)
                };

                cs = new CryptoStream(fs, csp.CreateDecryptor(), CryptoStreamMode.Read);

                sr = new StreamReader(cs);

                DsIniData.ReadXml(sr);
                csp.Dispose();
                csp = null;
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                }
                catch
                {
                    // Each close sits in its own try so a failure in one does not skip closing the
                    // others.
                    bExceptionOnDecrypt = true;
                }

                try
                {
                    if (cs != null)
                        cs.Close();
                }
                catch
                {
                    bExceptionOnDecrypt = true;
                }

                try
                {
                    if (fs != null)
                        fs.Close();
                }
                catch
                {
                    bExceptionOnDecrypt = true;
                }


                // Runs in finally, so the message box appears and the file is deleted whether or
                // not reading itself succeeded; a failing delete only shows a second message box.
                if (bExceptionOnDecrypt)
                {
                    MessageBox.Show("Reorganisation der Benutzerdaten nötig.");
                    try
                    {
                        System.IO.File.Delete(sPath);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show("Es ist ein Problem beim Anlegen des Benutzers aufgetreten.");
                    }
                }

                cs = null;
                fs = null;
                sr = null;

                GC.Collect();
            }
            return DsIniData;
        }

        public bool WriteCryptedIni(string sKey)
        {
            // Writes the current DataSet back to the path given at construction; for a
            // stream-based instance that path is null and the write returns false.
            return WriteCryptedIni(sDateiName, sKey, ds);
        }

        public bool WriteCryptedIni()
        {
            // Uses the same fixed key as the constructors, so the written file can be read back by
            // new CryptIni(path).
            return WriteCryptedIni(sDateiName, "CHANGEME", ds);
        }

        /// <summary>
        /// Encrypts the current DataSet with the default key and returns the ciphertext as a
        /// string.
        /// </summary>
        public string GetCryptedIniString()
        {
            return GetCryptedIniString("CHANGEME");
        }
        private string GetCryptedIniString(string sKey)
        {
            string sRetVal = string.Empty;

            // GetXml yields the DataSet's data as XML without schema; that text is what gets
            // encrypted.
            string sXml = ds.GetXml();
            byte[] rgbBytes_1 = Encoding.Default.GetBytes(sXml);
            DESCryptoServiceProvider objDes = new DESCryptoServiceProvider();
            objDes.Key = Encoding.ASCII.GetBytes(sKey);
            objDes.IV = Encoding.ASCII.GetBytes(sKey);

            MemoryStream objMemoryStreamRead = new MemoryStream(rgbBytes_1);
            MemoryStream objMemoryStreamWrite = new MemoryStream();

            CryptoStream csEnc = new CryptoStream(objMemoryStreamWrite, objDes.CreateEncryptor(), CryptoStreamMode.Write);

            StreamWriter srw = new StreamWriter(csEnc);

            // WriteLine appends a line break after the XML, so the encrypted text is the XML plus
            // a newline; closing the writer and CryptoStream flushes the final padded block before
            // ToArray.
            srw.WriteLine(sXml);
            srw.Close();
            csEnc.Close();

            byte[] result = objMemoryStreamWrite.ToArray();
            objMemoryStreamWrite.Close();

            // The raw cipher bytes are mapped to characters with the system default code page.
            return Encoding.Default.GetString(result);
        }

        public static MemoryStream WriteCryptedIni2Stream(string sKey, IniData DsIniData)
        {
            MemoryStream stream = null;

            try
            {
                DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
                csp.Key = Encoding.ASCII.GetBytes(sKey);
                csp.IV = Encoding.ASCII.GetBytes(sKey);
                CryptoStream cs = new CryptoStream(stream, csp.CreateEncryptor(), CryptoStreamMode.Write);

                return stream;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces the file at sPath with the DES-encrypted XML of the given DataSet, returning
        /// true on success and false on any exception.
        /// </summary>
        public static bool WriteCryptedIni(string sPath, string sKey, IniData DsIniData)
        {
            try
            {
                // Deletion errors, such as a missing file, are ignored; the following OpenOrCreate
                // then creates a fresh file.
                System.IO.File.Delete(sPath);
            }
            catch (Exception ex)
            {
            }
            try
            {
                FileStream fs = new FileStream(sPath, FileMode.OpenOrCreate, FileAccess.Write);
                DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
                csp.Key = Encoding.ASCII.GetBytes(sKey);
                csp.IV = Encoding.ASCII.GetBytes(sKey);
                CryptoStream cs = new CryptoStream(fs, csp.CreateEncryptor(), CryptoStreamMode.Write);
                StreamWriter sw = new StreamWriter(cs);

                // Closing writer, CryptoStream and file in this order flushes the final padded
                // block into the file; skipping a close could leave the file truncated.
                DsIniData.WriteXml(sw);
                sw.Close();
                cs.Close();
                fs.Close();

                sw = null;

                GC.Collect();

                return true;

            }
            catch
            {
                // Any failure during creation or writing only shows up as false; streams opened
                // before the failure are not closed here.
                return false;
            }
        }
    }
}
