/*
 * Stores per-client settings in SYS_MAND_PREF and keeps account rows in LIEFERANTEN, KONTEN and
 * related Fibu records in step, all over ODBC. The static setting helpers open and close their own
 * connection from a DSN string on every call. The instance methods share _ODBCConnection, which
 * Open() must have opened first: several of them throw when it is closed, and AddPersonenKonto
 * uses it without checking. The three auto-import flags are saved as "1" or "0" under fixed keys
 * and read back as true only for "1". Account writes first look the row up by its key and then run
 * either an UPDATE or an INSERT.
 */
using System; 
using System.Collections.Generic; 
using System.Data;
using System.Data.Odbc; 
using UAManagement; 

using UAManagement.CAbgleich;
using UAManagement.Context;

namespace Dralalio.UACommonUD
{
    public class CKontenAbgleich
    {
        /// <summary>
        /// Connection string taken from the base context. It feeds both the per-call connections of
        /// the setting helpers and the shared connection built by Open.
        /// </summary>
        private string _DSN;
        /// <summary>
        /// Shared connection. It stays null until the first Open(), which creates it; afterwards it
        /// is reused, and Close() only closes it without discarding it.
        /// </summary>
        private OdbcConnection _ODBCConnection = null;
        private CBaseSystemContext _baseContext;

        /// <summary>
        /// Same as the full overload, but XML_SETTINGS is stored as an empty string.
        /// </summary>
        private static bool SaveMandSetting(int MandNr, int nKanzlei, string Key, string Value,  string strDSN)
        { return SaveMandSetting(MandNr, nKanzlei, Key, Value, null, strDSN); }
        /// <summary>
        /// Replaces a setting by deleting any row for this client, office and key and then
        /// inserting a new one, on a connection opened and closed inside the call. Returns false if
        /// opening, the delete or the insert throws.
        /// </summary>
        private static bool SaveMandSetting(int MandNr, int nKanzlei, string Key, string Value, string textValue, string strDSN)
        {
            // Null values are stored as empty strings, so a later load cannot tell null from "".
            if(Value == null) Value = string.Empty;
            if(textValue == null) textValue = string.Empty;
            // The delete runs first so that the insert does not sit beside an older row for the
            // same client, office and key.
            string sSql = "DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?;";
            OdbcConnection cn = new OdbcConnection(strDSN);
            try
            {
                cn.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, cn);
                // MANDANT is bound as a string here but as an int in the insert below.
                cmd.Parameters.AddWithValue("", MandNr.ToString());
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", Key);
                cmd.ExecuteNonQuery();
                // Parameters are bound in the order of this column list (MANDANT, SCHLUESSEL,
                // WERT, XML_SETTINGS, KANZLEI), which differs from the order of the delete above.
                sSql = $"INSERT INTO SYS_MAND_PREF (MANDANT,SCHLUESSEL,WERT,XML_SETTINGS,KANZLEI) VALUES (?,?,?,?,?);";
                cmd = new OdbcCommand(sSql, cn);
                cmd.Parameters.AddWithValue("", MandNr);
                cmd.Parameters.AddWithValue("", Key);
                cmd.Parameters.AddWithValue("", Value);
                cmd.Parameters.AddWithValue("", textValue);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                cn.Close();
                return false;
            }
            cn.Close();
            return true;
        }
        /// <summary>
        /// Returns only WERT. The bool result of the inner call is ignored, so a missing row and a
        /// failed query both give "".
        /// </summary>
        public static string LoadMandSetting(int MandNr, int nKanzlei, string Key, string strDSN)
        {
            string sValue = "";
            string textValue = "";
            LoadMandSetting(MandNr, nKanzlei, Key, out sValue, out textValue, strDSN);
            return sValue;
        }
        /// <summary>
        /// Returns true when the query ran, even if no row matched, and false only when an
        /// exception was thrown; in both of those cases the out values stay "". If several rows
        /// match, the loop keeps the values of the last one read.
        /// </summary>
        public static bool LoadMandSetting(int MandNr, int nKanzlei, string Key, out string sValue, out string textValue, string strDSN)
        {
            textValue = "";
            sValue = "";
            OdbcConnection cn = new OdbcConnection(strDSN);
            string sSql = "SELECT WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?;";
            try
            {
                cn.Open();
                OdbcCommand cmd = new OdbcCommand(sSql, cn);
                cmd.Parameters.AddWithValue("", MandNr.ToString());
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", Key);
                OdbcDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // DBNull.ToString() yields "", so NULL columns read as empty strings.
                    sValue = dr["WERT"].ToString();
                    textValue = dr["XML_SETTINGS"].ToString();
                }
                dr.Close();
            }
            catch (Exception)
            {
                return false;
            }
            cn.Close();
            return true;
        }
        /// <summary>
        /// Builds the base context with two null arguments and takes the DSN from its
        /// UnidesConnectionString. The shared connection is not created or opened here.
        /// </summary>
        public CKontenAbgleich()
        {
            _baseContext = new CBaseSystemContext(null, null);
            _DSN = _baseContext.ConContext.UnidesConnectionString;
        }
        /// <summary>
        /// Writes the three flags for office 0. In the signature the creditor flag comes before the
        /// debtor flag, but the debtor key is written first. The SaveMandSetting results are
        /// ignored, so a failed write goes unreported.
        /// </summary>
        public void SetAutoKontenAbgleich(int nMandNr, bool bAutoKreditorenAbgleich, bool bAutoDebitorenAbgleich, bool bAutoSachkontenAbgleich)
        {
            int iVal = bAutoDebitorenAbgleich ? 1 : 0;
            int iVal2 = bAutoKreditorenAbgleich ? 1 : 0;
            int iVal3 = bAutoSachkontenAbgleich ? 1 : 0;
            SaveMandSetting(nMandNr, 0, "UD_KontenImportDebitoren", iVal.ToString(), _DSN);
            SaveMandSetting(nMandNr, 0, "UD_KontenImportKreditoren", iVal2.ToString(), _DSN);
            SaveMandSetting(nMandNr, 0, "UD_KontenImportSachkonten", iVal3.ToString(), _DSN);
        }
        /// <summary>
        /// Same as the overload above, but for the given office number instead of office 0.
        /// </summary>
        public void SetAutoKontenAbgleich(int nMandNr, int nKanzlei, bool bAutoKreditorenAbgleich, bool bAutoDebitorenAbgleich, bool bAutoSachkontenAbgleich)
        {

            int iVal = bAutoDebitorenAbgleich ? 1 : 0;
            int iVal2 = bAutoKreditorenAbgleich ? 1 : 0;
            int iVal3 = bAutoSachkontenAbgleich ? 1 : 0;
            SaveMandSetting(nMandNr, nKanzlei, "UD_KontenImportDebitoren", iVal.ToString(), _DSN);
            SaveMandSetting(nMandNr, nKanzlei, "UD_KontenImportKreditoren", iVal2.ToString(), _DSN);
            SaveMandSetting(nMandNr, nKanzlei, "UD_KontenImportSachkonten", iVal3.ToString(), _DSN);
        }
        /// <summary>
        /// Open() only prepares the shared connection. The value itself is read by LoadMandSetting
        /// on its own connection from _DSN. The result is true only when WERT is exactly "1", so a
        /// missing row or a failed load gives false.
        /// </summary>
        public bool GetAutoKreditorenImportSetting(int nMandNr)
        {
            if (_ODBCConnection == null)
                Open();
            return LoadMandSetting(nMandNr, 0, "UD_KontenImportKreditoren", _DSN).Equals("1");
        }
        /// <summary>
        /// Same lookup as above, for the given office.
        /// </summary>
        public bool GetAutoKreditorenImportSetting(int nMandNr, int nKanzlei)
        {
            if (_ODBCConnection == null)
                Open();
            return LoadMandSetting(nMandNr, nKanzlei, "UD_KontenImportKreditoren", _DSN).Equals("1");
        }
        /// <summary>
        /// Office-0 lookup of the debtor flag, with the same rules as the creditor lookup.
        /// </summary>
        public bool GetAutoDebitorenImportSetting(int nMandNr)
        {
            if (_ODBCConnection == null)
                Open();
            return LoadMandSetting(nMandNr, 0, "UD_KontenImportDebitoren", _DSN).Equals("1");
        }
        /// <summary>
        /// Same lookup as above, for the given office.
        /// </summary>
        public bool GetAutoDebitorenImportSetting(int nMandNr, int nKanzlei)
        {
            if (_ODBCConnection == null)
                Open();
            return LoadMandSetting(nMandNr, nKanzlei, "UD_KontenImportDebitoren", _DSN).Equals("1");
        }
        /// <summary>
        /// Office-0 lookup of the Sachkonten flag, with the same rules as the creditor lookup.
        /// </summary>
        public bool GetAutoSachkontenImportSetting(int nMandNr)
        {
            if (_ODBCConnection == null)
                Open();
            return LoadMandSetting(nMandNr, 0, "UD_KontenImportSachkonten", _DSN).Equals("1");
        }
        /// <summary>
        /// Same lookup as above, for the given office.
        /// </summary>
        public bool GetAutoSachkontenImportSetting(int nMandNr, int nKanzlei)
        {
            if (_ODBCConnection == null)
                Open();
            return LoadMandSetting(nMandNr, nKanzlei, "UD_KontenImportSachkonten", _DSN).Equals("1");
        }
        /// <summary>
        /// herstellerID is not used. The method returns false only when _baseContext is null and
        /// otherwise reloads _DSN from the context. A connection that Open already built keeps its
        /// old connection string, because Open only creates one while the field is null.
        /// </summary>
        public bool Login(string herstellerID)
        {
            if (_baseContext == null)
            {                
                return false;
            }

            _DSN = _baseContext.ConContext.UnidesConnectionString;

            return true;
        }

        /// <summary>
        /// Creates the shared connection on the first call and opens it whenever its state is
        /// Closed. Repeated calls reuse the same object. Only an OdbcException turns into false;
        /// other exceptions reach the caller.
        /// </summary>
        public bool Open()
        {
            try
            {
                if (_ODBCConnection == null)
                {
                    _ODBCConnection = new OdbcConnection(_DSN);
                }

                if (_ODBCConnection.State == ConnectionState.Closed)
                    _ODBCConnection.Open();
            }
            catch (OdbcException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when it actually closed an open connection. The object is kept, so a
        /// later Open() reopens it.
        /// </summary>
        public bool Close()
        {
            if (_ODBCConnection != null)
            {
                if (_ODBCConnection.State == ConnectionState.Open)
                {
                    _ODBCConnection.Close();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        ///  Adds a Debitor account or update it if it already exists 
        /// </summary>
        /// <param name="k">CKAPersonenkonto class with the personal account data</param>
        /// <returns>true if successfull</returns>
        public bool AddPersonenKonto(CKAPersonenkonto k)
        {
            // Looks the account up by its six key columns MANDNR, KANZLEI, FIBU, BETRIEBNR, NR and
            // SA, all read from k.Data. The shared connection is used as it is, so Open() must
            // have succeeded before this call.
            OdbcCommand cmd = new OdbcCommand(@"SELECT MANDNR FROM LIEFERANTEN WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA=?", _ODBCConnection);
            SetPrimaryKeyParameters(k, cmd);
            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                dr.Close();
                string strColumns = "";
                // Only non-null entries become SET clauses. Binding below uses the same filter
                // over the same dictionary, so placeholders and parameters line up. For example,
                // Data {NAME="X", ORT=null, PLZ=12345} gives "NAME=?,PLZ=?". Key columns present
                // in Data are set as well.
                foreach (KeyValuePair<string, object> v in k.Data)
                {
                    if (v.Value != null)
                        strColumns += $"{v.Key}=?,";
                }
                strColumns = strColumns.TrimEnd(',');
                cmd = new OdbcCommand($"UPDATE LIEFERANTEN SET {strColumns} WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA=?", _ODBCConnection);

                foreach (KeyValuePair<string, object> v in k.Data)
                {
                    if (v.Value != null)
                        cmd.Parameters.AddWithValue(null, v.Value);
                }

                // The key parameters are appended after the SET values, to match the placeholders
                // of the WHERE clause.
                SetPrimaryKeyParameters(k, cmd);
            }
            else
            {
                dr.Close();
                
                // Works on a copy, so the defaults added next do not change k.Data.
                Dictionary<string, object> fields = new Dictionary<string, object>(k.Data);
                // Only the insert path fills defaults; an update leaves columns missing from Data
                // untouched.
                SetIntColumnsToNull(fields);
                
                string strColumns = "";
                // n counts the non-null values, and each one gets a placeholder. For example, 4
                // non-null fields give "?,?,?,?".
                int n = 0;
                foreach (KeyValuePair<string, object> v in fields)
                {
                    if (v.Value != null)
                    {
                        strColumns += $"{v.Key},";
                        n++;
                    }
                }

                strColumns = strColumns.TrimEnd(',');
                string strValues = "";
                for (int i = 0; i < n; i++)
                {
                    strValues += "?,";
                }

                strValues = strValues.TrimEnd(',');
                cmd = new OdbcCommand($"INSERT INTO LIEFERANTEN ({strColumns}) VALUES ({strValues})", _ODBCConnection);
                foreach (var v in fields)
                {
                    if (v.Value != null)
                        cmd.Parameters.AddWithValue(null, v.Value);
                }
            }

            // True when the UPDATE or INSERT touched at least one row.
            return cmd.ExecuteNonQuery() > 0;
        }

        /// <summary>
        /// Loads the account through PersonenKonto.GetById and clears both suggestion objects. It
        /// returns 0 when there is no account, when neither object has a UID, or when the update
        /// fails, and 1 otherwise. NR is unboxed as long and the other keys as int, so a value
        /// boxed as another type throws InvalidCastException.
        /// </summary>
        public int DeleteStandardKontierung(CKAPersonenkonto k)
        {
            UAManagement.Fibu.PersonenKontoInfo p = UAManagement.Fibu.PersonenKonto.GetById((int)k.Data["MANDNR"], (int)k.Data["KANZLEI"], (int)k.Data["FIBU"], (int)k.Data["BETRIEBNR"], (long)k.Data["NR"], (int)k.Data["SA"], _ODBCConnection, true);
            if (p == null) return 0;
            // Returns without an update only when both objects lack a UID.
            if (p.KontenVorschlag == null || string.IsNullOrEmpty(p.KontenVorschlag.UID))
            {
                if (p.KontenVorschlaege == null || string.IsNullOrEmpty(p.KontenVorschlaege.UID))
                    return 0;
            }
            p.KontenVorschlag = null;
            p.KontenVorschlaege = null;

            BoolResult r = UAManagement.Fibu.PersonenKonto.Update(p, _ODBCConnection);
            if(r == null || r.Error != null || r.Result == false) return 0;
            return 1;
        }

        /// <summary>
        /// Passes -1 as UKNR when the caller gives none.
        /// </summary>
        public bool AddStandardKontierung(CKAPersonenkonto k, int nGegenkonto, int nBU)
        {
            return AddStandardKontierung(k, nGegenkonto, nBU, -1);
        }
        /// <summary>
        /// The int Gegenkonto is widened to long for the call below.
        /// </summary>
        public bool AddStandardKontierung(CKAPersonenkonto k, int nGegenkonto, int nBU, int iUKNR)
        {
            return AddStandardKontierungVALLERA(k, nGegenkonto, nBU, iUKNR); 
        }

        /// <summary>
        /// Fills or creates KontenVorschlag on the loaded account. A missing UID is taken from
        /// KontenVorschlaege if that has one, otherwise it is a new GUID in "N" format (32 hex
        /// digits, no hyphens) in upper case. KONTO, BU and UKNR are then overwritten and the
        /// account is saved.
        /// </summary>
        public bool AddStandardKontierungVALLERA(CKAPersonenkonto k, long nGegenkonto, int nBU, int nUKNR = -1)
        {
            UAManagement.Fibu.PersonenKontoInfo p = UAManagement.Fibu.PersonenKonto.GetById((int)k.Data["MANDNR"], (int)k.Data["KANZLEI"], (int)k.Data["FIBU"], (int)k.Data["BETRIEBNR"], (long)k.Data["NR"], (int)k.Data["SA"], _ODBCConnection, true);
            if (p == null) return false;
            if (p.KontenVorschlag == null) p.KontenVorschlag = new UAManagement.Fibu.Sys_Konten_VorschlagInfo();
            if (string.IsNullOrEmpty(p.KontenVorschlag.UID))
            {
                if (p.KontenVorschlaege == null || string.IsNullOrEmpty(p.KontenVorschlaege.UID))
                    p.KontenVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();
                else
                    p.KontenVorschlag.UID = p.KontenVorschlaege.UID;
            }

            p.KontenVorschlag.KONTO = nGegenkonto;
            p.KontenVorschlag.BU = nBU;
            p.KontenVorschlag.UKNR = nUKNR;
            
            BoolResult r = UAManagement.Fibu.PersonenKonto.Update(p, _ODBCConnection);
            return r != null && r.Error == null && r.Result;
        }

        /// <summary>
        /// Uses BETRIEBNR 0.
        /// </summary>
        public bool AddSachkonto(int nMandNr, int nFibu, int nKanzlei, int nNr, string strDescription)
        {
            return AddSachkonto(nMandNr, nFibu, nKanzlei, 0, nNr, strDescription); 
        }

        public bool AddSachkonto(int nMandNr, int nFibu, int nKanzlei, int nBetriebsNr, int nNr, string strDescription)
        {
            return AddSachkontoVALLERA(nMandNr, nFibu, nKanzlei, nBetriebsNr, nNr, strDescription); 
        }

        /// <summary>
        /// The state check comes after the command is built but before it runs. If the shared
        /// connection is closed, it throws with the German message telling the caller to run Open()
        /// first.
        /// </summary>
        public bool AddSachkontoVALLERA(int nMandNr, int nFibu, int nKanzlei, int nBetriebsNr, long nNr, string strDescription)
        {
            OdbcCommand cmd = new OdbcCommand(@"SELECT MANDNR FROM KONTEN WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=?", _ODBCConnection);
            if (_ODBCConnection.State == ConnectionState.Closed)
            {
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");
            }

            cmd.Parameters.AddWithValue(null, nMandNr);
            cmd.Parameters.AddWithValue(null, nKanzlei);
            cmd.Parameters.AddWithValue(null, nFibu);
            cmd.Parameters.AddWithValue(null, nBetriebsNr);
            cmd.Parameters.AddWithValue(null, nNr);

            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                dr.Close();
                // NR is set to the same value the WHERE clause matches, so in effect only
                // BESCHREIBUNG changes.
                cmd.CommandText = $"UPDATE KONTEN SET NR=?, BESCHREIBUNG=? WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=?";
                // The command is reused, so its five lookup parameters must be cleared, or they
                // would come before the new ones.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue(null, nNr );
                cmd.Parameters.AddWithValue(null, strDescription);
                cmd.Parameters.AddWithValue(null, nMandNr);
                cmd.Parameters.AddWithValue(null,  nKanzlei);
                cmd.Parameters.AddWithValue(null, nFibu);
                cmd.Parameters.AddWithValue(null,  nBetriebsNr );
                cmd.Parameters.AddWithValue(null,  nNr );
            }
            else
            {
                dr.Close();
                cmd.CommandText = $"INSERT INTO KONTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG) VALUES (?,?,?,?,?,?)";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue(null , nMandNr);
                cmd.Parameters.AddWithValue(null ,  nKanzlei);
                cmd.Parameters.AddWithValue(null ,  nFibu);
                cmd.Parameters.AddWithValue(null ,  nBetriebsNr);
                cmd.Parameters.AddWithValue(null ,  nNr );
                cmd.Parameters.AddWithValue(null ,  strDescription);
            }

            // Exceptions from the UPDATE or INSERT are swallowed and give false. Errors from the
            // lookup above are not caught.
            int result = 0; 
            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception ) 
            { 
                
            }
            return result > 0;
        }
        /// <summary>
        /// Sets each of the nine listed columns to 0 when its key is absent. Keys that are present,
        /// even with a null value, are left alone, and a null value is then dropped from the
        /// insert's column list.
        /// </summary>
        private static void SetIntColumnsToNull(Dictionary<string, object> rsData)
        {
            if (!rsData.ContainsKey("KONTO")) rsData["KONTO"] = 0;
            if (!rsData.ContainsKey("NZT")) rsData["NZT"] = 0;
            if (!rsData.ContainsKey("ZKZ")) rsData["ZKZ"] = 0;
            if (!rsData.ContainsKey("ST")) rsData["ST"] = 0;
            if (!rsData.ContainsKey("MKZ")) rsData["MKZ"] = 0;
            if (!rsData.ContainsKey("PLZ")) rsData["PLZ"] = 0;
            if (!rsData.ContainsKey("MND_PLZ")) rsData["MND_PLZ"] = 0;
            if (!rsData.ContainsKey("MND_13B")) rsData["MND_13B"] = 0;
            if (!rsData.ContainsKey("MND_EU")) rsData["MND_EU"] = 0;
        }
        /// <summary>
        /// The order must match every WHERE clause that uses it: MANDNR, KANZLEI, FIBU, BETRIEBNR,
        /// NR, SA.
        /// </summary>
        private static void SetPrimaryKeyParameters(CKAPersonenkonto p, OdbcCommand cmd)
        {
            cmd.Parameters.AddWithValue(null, p.Data["MANDNR"]);
            cmd.Parameters.AddWithValue(null, p.Data["KANZLEI"]);
            cmd.Parameters.AddWithValue(null, p.Data["FIBU"]);
            cmd.Parameters.AddWithValue(null, p.Data["BETRIEBNR"]);
            cmd.Parameters.AddWithValue(null, p.Data["NR"]);
            cmd.Parameters.AddWithValue(null, p.Data["SA"]);
        }
        /// <summary>
        /// Marks a problem debitor. A problem debitor is a debitor without a mandatory field
        /// e.g. no branch or group assigned
        /// </summary>
        /// <param name="k">CKAPersonenkonto class with the personal account data</param>
        /// <param name="bFlag">if true the debitor is marked as a problem debitor</param>
        /// <returns>number of changed rows</returns>
        public int SetProblemLieferantFlag(CKAPersonenkonto k, bool bFlag)
        {   
            // SA is cast to KontoTyp and NR to long, as in GetProblemLieferantFlag. FIBU and
            // BETRIEBNR from k are ignored here.
            return SetProblemLieferantFlagVALLERA((int)k.Data["MANDNR"], (int)k.Data["KANZLEI"], (long)k.Data["NR"], (KontoTyp)k.Data["SA"], bFlag); 
        }


        /// <summary>
        /// Marks a problem debitor. A problem debitor is a debitor without a mandatory field
        /// e.g. no branch or group assigned
        /// </summary>
        /// <param name="nMandNr">Client number</param>
        /// <param name="nNr">Debitor account number</param>
        /// <param name="typ">Debitor (Kreditor or Debitor)</param>
        /// <param name="bFlag">if true the debitor is marked as a problem debitor</param>
        /// <returns>number of changed rows</returns>
        public int SetProblemLieferantFlag(int nMandNr, int nKanzleiNr, int nNr, KontoTyp typ, bool bFlag)
        {
            // The int account number is widened to long.
            return SetProblemLieferantFlagVALLERA(nMandNr, nKanzleiNr, nNr, typ, bFlag); 
        }

        /// <summary>
        /// FIBU comes from the context's ConContext.Fibu and BETRIEBNR is fixed at 0, not taken
        /// from the caller. The flag is written as 1 or 0. The result is the number of affected
        /// rows, so 0 means no row matched.
        /// </summary>
        public int SetProblemLieferantFlagVALLERA(int nMandNr, int nKanzleiNr, long nNr, KontoTyp typ, bool bFlag)
        {
            OdbcCommand cmd = new OdbcCommand(@"UPDATE LIEFERANTEN SET PROBLEMFLAG = ? WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA = ?", _ODBCConnection);
            if (_ODBCConnection.State == ConnectionState.Closed)
            {
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");
            }

            int nFlag = bFlag == true ? 1 : 0;
            cmd.Parameters.AddWithValue(null , nFlag);
            cmd.Parameters.AddWithValue(null ,  nMandNr);
            cmd.Parameters.AddWithValue(null ,  nKanzleiNr);
            cmd.Parameters.AddWithValue(null ,  _baseContext.ConContext.Fibu);
            cmd.Parameters.AddWithValue(null ,  0);
            cmd.Parameters.AddWithValue(null ,  nNr);
            cmd.Parameters.AddWithValue(null ,  typ);
            return cmd.ExecuteNonQuery();
        }
        public bool GetProblemLieferantFlag(int nMandNr, int nKanzleiNr, int nNr, KontoTyp typ)
        {
            return GetProblemLieferantFlagVALLERA(nMandNr, nKanzleiNr, nNr, typ); 
        }
        /// <summary>
        /// Matches the same key as the setter, FIBU from the context and BETRIEBNR 0. The result is
        /// true only when PROBLEMFLAG reads as the text "1"; when no row exists it is false.
        /// </summary>
        public bool GetProblemLieferantFlagVALLERA(int nMandNr, int nKanzleiNr, long nNr, KontoTyp typ)
        {
            bool bFlag = false;
            OdbcCommand cmd = new OdbcCommand(@"SELECT PROBLEMFLAG FROM LIEFERANTEN  WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA = ?", _ODBCConnection);
            if (_ODBCConnection.State == ConnectionState.Closed)
            {
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");
            }

            cmd.Parameters.AddWithValue(null , nMandNr);
            cmd.Parameters.AddWithValue(null ,  nKanzleiNr);
            cmd.Parameters.AddWithValue(null ,  _baseContext.ConContext.Fibu);
            cmd.Parameters.AddWithValue(null ,  0);
            cmd.Parameters.AddWithValue(null ,  nNr);
            cmd.Parameters.AddWithValue(null ,  typ);


            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                bFlag = dr["PROBLEMFLAG"].ToString().Equals("1");
            }
            dr.Close();
            return bFlag;
        }
        /// <summary>
        /// Casts NR to long and SA to KontoTyp, the same as the setter taking k.
        /// </summary>
        public bool GetProblemLieferantFlag(CKAPersonenkonto k)
        {
            return GetProblemLieferantFlagVALLERA((int)k.Data["MANDNR"], (int)k.Data["KANZLEI"], (long)k.Data["NR"], (KontoTyp)k.Data["SA"]); 
        }

        /// <summary>
        /// Checks with UKNR.Exists, then updates the record or creates it. Returns false when
        /// Exists gives null or an error, when Update gives Result false, or when Create gives null
        /// or an error.
        /// </summary>
        public bool AddUnterkonto(CUnterkonto unterkonto)
        {
            if (_ODBCConnection.State == ConnectionState.Closed)
            {
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");
            }

            BoolResult r = UAManagement.Fibu.UKNR.Exists(unterkonto.MANDNR, unterkonto.KANZLEI, unterkonto.BETRIEBNR, unterkonto.FIBU, unterkonto.SK_NR, unterkonto.UKNR, _ODBCConnection);
            if(r == null || r.Error != null) return false;                
            if (r.Result)
            {
                r = UAManagement.Fibu.UKNR.Update(unterkonto, _ODBCConnection);
                if (r.Result == false)
                    return false;
            }
            else
            {
                UAManagement.Fibu.UKNRInfo nr = UAManagement.Fibu.UKNR.Create(unterkonto.MANDNR, unterkonto.KANZLEI, unterkonto.BETRIEBNR, unterkonto.FIBU, unterkonto.SK_NR, unterkonto.UKNR, unterkonto.BEZEICHNUNG, _ODBCConnection);
                if(nr == null || nr.Error != null)
                    return false;
            }
            return true;
        }


    }
}
