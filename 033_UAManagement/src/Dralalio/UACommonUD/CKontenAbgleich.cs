/*
 * Stores per-client account-sync settings in SYS_MAND_PREF and writes personal and general ledger
 * accounts into LIEFERANTEN and KONTEN over ODBC. The settings helpers are static and open a
 * short-lived connection from a DSN on each call. The account methods share one instance
 * connection, which Open must have created and opened first. The constructor takes the connection
 * string from a base system context, and Login reads it again. Personal accounts arrive as
 * CKAPersonenkonto, whose Data dictionary supplies both the key values and the column values, and
 * AddPersonenKonto turns that into an UPDATE or an INSERT depending on whether a row with that key
 * already exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement.CAbgleich;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public class CKontenAbgleich
    {
        /// <summary>
        /// ODBC connection string, set by the constructor and by Login; passed to every settings
        /// call and used by Open when it creates the shared connection.
        /// </summary>
        private string _DSN = null;
        /// <summary>
        /// Shared connection, null until Open first runs; Close closes it but keeps the object, so
        /// a later Open reopens the same instance.
        /// </summary>
        private OdbcConnection _ODBCConnection = null;
        /// <summary>
        /// Supplies the connection string and, in the problem flag methods, the FIBU value bound
        /// into the WHERE clause.
        /// </summary>
        UAManagement.Context.CBaseSystemContext _baseContext = null;

        /// <summary>
        /// Overload that stores an empty XML_SETTINGS alongside the value.
        /// </summary>
        private static bool SaveMandSetting(int MandNr, int nKanzlei, string Key, string Value, string strDSN)
        {
            return SaveMandSetting(MandNr, nKanzlei, Key, Value, null, strDSN);
        }


        /// <summary>
        /// Replaces a setting by deleting any rows for client, office and key, then inserting one
        /// new row. Returns false if any step throws. The two statements are not in a transaction,
        /// so if the insert fails after the delete succeeded, the key is left with no row.
        /// </summary>
        private static bool SaveMandSetting(int MandNr, int nKanzlei, string Key, string Value, string textValue, string strDSN)
        {
            // Null values are stored as empty strings, so a later load cannot tell null from
            // empty.
            if (Value == null)
            {
                Value = String.Empty;
            }
            if (textValue == null)
            {
                textValue = String.Empty;
            }
            OdbcConnection iDBConnectionMand = new OdbcConnection(strDSN);
            try
            {
                iDBConnectionMand.Open();
                string commandString = "DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;";

                OdbcCommand iMandCommandTMP = new OdbcCommand(commandString, iDBConnectionMand);
                iMandCommandTMP.Parameters.AddWithValue("", MandNr.ToString());
                iMandCommandTMP.Parameters.AddWithValue("", nKanzlei);
                iMandCommandTMP.Parameters.AddWithValue("", Key ?? String.Empty);
                iMandCommandTMP.ExecuteNonQuery();


                // Column order here must match the five positional parameters bound below.
                commandString = "INSERT INTO SYS_MAND_PREF (MANDANT,KANZLEI,SCHLUESSEL,WERT,XML_SETTINGS) VALUES (?,?,?,?,?);";
                iMandCommandTMP = new OdbcCommand(commandString, iDBConnectionMand);
                iMandCommandTMP.Parameters.AddWithValue("", MandNr);
                iMandCommandTMP.Parameters.AddWithValue("", nKanzlei);
                iMandCommandTMP.Parameters.AddWithValue("", Key);
                iMandCommandTMP.Parameters.AddWithValue("", Value);
                iMandCommandTMP.Parameters.AddWithValue("", textValue);
                iMandCommandTMP.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // The connection is closed on both the failure and the success path before the
                // method returns.
                iDBConnectionMand.Close();
                return false;
            }
            iDBConnectionMand.Close();
            return true;
        }


        /// <summary>
        /// Returns only WERT and drops the success flag of the overload. A missing key or a failed
        /// read both give "", which the Get...ImportSetting methods read as false.
        /// </summary>
        public static string LoadMandSetting(int MandNr, int nKanzlei, string Key, string strDSN)
        {
            String result = "";
            String textValue = "";
            LoadMandSetting(MandNr, nKanzlei, Key, out result, out textValue, strDSN);

            return result;
        }

        /// <summary>
        /// Opens its own connection and reads every matching row; if several rows match, the last
        /// one read wins. Returns false only on an exception. It returns true even when no row
        /// matched, and then both outputs stay "".
        /// </summary>
        public static bool LoadMandSetting(int MandNr, int nKanzlei, string Key, out string sValue, out string textValue, string strDSN)
        {
            textValue = "";
            sValue = "";
            OdbcConnection iDBConnectionMand = new OdbcConnection(strDSN);
            try
            {
                iDBConnectionMand.Open();
                string commandString = "SELECT WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;";
                OdbcCommand iMandCommandTMP = new OdbcCommand(commandString, iDBConnectionMand);
                iMandCommandTMP.Parameters.AddWithValue("", MandNr.ToString());
                iMandCommandTMP.Parameters.AddWithValue("", nKanzlei);
                iMandCommandTMP.Parameters.AddWithValue("", Key ?? String.Empty);

                OdbcDataReader reader = iMandCommandTMP.ExecuteReader();

                while (reader.Read())
                {
                    sValue = reader["WERT"].ToString();
                    textValue = reader["XML_SETTINGS"].ToString();
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                return false;
            }
            iDBConnectionMand.Close();
            return true;

        }

        /// <summary>
        /// Builds the context with null arguments and copies its connection string; no connection
        /// is opened here.
        /// </summary>
        public CKontenAbgleich()
        {
            _baseContext = new UAManagement.Context.CBaseSystemContext(null, null);
            _DSN = _baseContext.ConContext.UnidesConnectionString;
        }

        /// <summary>
        /// Auto Kontenabgleich setzen keine Kanzlei vorhanden.
        /// </summary>
        public void SetAutoKontenAbgleich(int nMandNr,
                                          bool bAutoKreditorenAbgleich,
                                          bool bAutoDebitorenAbgleich,
                                          bool bAutoSachkontenAbgleich)
        {
            // Booleans are stored as the text "1" or "0", because the getters treat only "1" as
            // true.
            int nDebitor = bAutoDebitorenAbgleich == true ? 1 : 0;
            int nKreditor = bAutoKreditorenAbgleich == true ? 1 : 0;
            int nSachkonto = bAutoSachkontenAbgleich == true ? 1 : 0;

            // Office 0 stands for "no office", which matches the getters that take only a client
            // number.
            SaveMandSetting(nMandNr, 0, "UD_KontenImportDebitoren", nDebitor.ToString(), _DSN);
            SaveMandSetting(nMandNr, 0, "UD_KontenImportKreditoren", nKreditor.ToString(), _DSN);
            SaveMandSetting(nMandNr, 0, "UD_KontenImportSachkonten", nSachkonto.ToString(), _DSN);
        }

        /// <summary>
        /// Auto Kontenabgleich setzen
        /// </summary>
        public void SetAutoKontenAbgleich(int nMandNr,
                                          int nKanzlei,
                                          bool bAutoKreditorenAbgleich,
                                          bool bAutoDebitorenAbgleich,
                                          bool bAutoSachkontenAbgleich)
        {
            int nDebitor = bAutoDebitorenAbgleich == true ? 1 : 0;
            int nKreditor = bAutoKreditorenAbgleich == true ? 1 : 0;
            int nSachkonto = bAutoSachkontenAbgleich == true ? 1 : 0;

            // Three independent saves whose bool results are ignored, so a failed write is not
            // reported to the caller and can leave the three flags inconsistent.
            SaveMandSetting(nMandNr, nKanzlei, "UD_KontenImportDebitoren", nDebitor.ToString(), _DSN);
            SaveMandSetting(nMandNr, nKanzlei, "UD_KontenImportKreditoren", nKreditor.ToString(), _DSN);
            SaveMandSetting(nMandNr, nKanzlei, "UD_KontenImportSachkonten", nSachkonto.ToString(), _DSN);
        }

        /// <summary>
        /// Creates and opens the shared connection if it does not exist yet; the read itself goes
        /// through LoadMandSetting's own connection built from _DSN.
        /// </summary>
        public bool GetAutoKreditorenImportSetting(int nMandNr)
        {
            if (_ODBCConnection == null)
                Open();

            String value = LoadMandSetting(nMandNr, 0, "UD_KontenImportKreditoren", _DSN);

            // "1" gives true; "0", an empty value or a missing row all give false.
            return value.Equals("1");
        }

        public bool GetAutoKreditorenImportSetting(int nMandNr, int nKanzlei)
        {
            if (_ODBCConnection == null)
                Open();

            String value = LoadMandSetting(nMandNr, nKanzlei, "UD_KontenImportKreditoren",  _DSN);

            return value.Equals("1");
        }

        public bool GetAutoDebitorenImportSetting(int nMandNr)
        {
            if (_ODBCConnection == null)
                Open();

            String value = LoadMandSetting(nMandNr, 0, "UD_KontenImportDebitoren",  _DSN);

            return value.Equals("1");
        }

        public bool GetAutoDebitorenImportSetting(int nMandNr, int nKanzlei)
        {
            if (_ODBCConnection == null)
                Open();

            String value = LoadMandSetting(nMandNr, nKanzlei, "UD_KontenImportDebitoren", _DSN);

            return value.Equals("1");
        }

        public bool GetAutoSachkontenImportSetting(int nMandNr)
        {
            if (_ODBCConnection == null)
                Open();

            String value = LoadMandSetting(nMandNr, 0, "UD_KontenImportSachkonten",  _DSN);

            return value.Equals("1");
        }

        public bool GetAutoSachkontenImportSetting(int nMandNr, int nKanzlei)
        {
            if (_ODBCConnection == null)
                Open();

            String value = LoadMandSetting(nMandNr, nKanzlei, "UD_KontenImportSachkonten", _DSN);

            return value.Equals("1");
        }

        /// <summary>
        /// Copies the connection string from the context into _DSN again. The constructor always
        /// sets the context, so false is only reached if it becomes null.
        /// </summary>
        public bool Login(String herstellerID)
        {
            if (_baseContext != null)
            {
                _DSN = _baseContext.ConContext.UnidesConnectionString;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the shared connection only once from the current _DSN, so a later change of _DSN
        /// through Login does not affect an existing connection object. Returns false on an
        /// OdbcException; any other exception propagates.
        /// </summary>
        public bool Open()
        {
            try
            {
                if (_ODBCConnection == null)
                    _ODBCConnection = new OdbcConnection(_DSN);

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
        /// Returns true only when it actually closed an open connection; it returns false if the
        /// connection was never created or is not open.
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
        /// Inserts or updates a personal account in LIEFERANTEN, keyed by MANDNR, KANZLEI, FIBU,
        /// BETRIEBNR, NR and SA taken from k.Data. Returns true when the write touched at least one
        /// row. It requires the shared connection to be open, and exceptions from the commands
        /// propagate.
        /// </summary>
        public bool AddPersonenKonto(CKAPersonenkonto k)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT MANDNR FROM LIEFERANTEN WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA=?", _ODBCConnection);

            SetPrimaryKeyParameters(k, cmd);

            int rowsaffected = 0;
            OdbcDataReader reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                // DO UPDATE

                reader.Close();

                // Builds the SET list from non-null entries only. The placeholders are positional,
                // so the next loop walks the same unchanged dictionary in the same order. Example:
                // Data {NAME:"X", PLZ:null, KONTO:4711} gives "NAME=?,KONTO=?".
                String cols = "";
                foreach (string key in k.Data.Keys)
                {
                    if (k.Data[key] != null)
                        cols += String.Format("{0}=?,", key);
                }
                cols = cols.TrimEnd(',');

                string sql = string.Format("UPDATE LIEFERANTEN SET {0} WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA=?", cols);

                cmd = new OdbcCommand(sql, _ODBCConnection);

                foreach (string key in k.Data.Keys)
                {
                    object val = k.Data[key];
                    if (val != null)
                    {
                        // Any value that is not a string is unboxed as int, so a value of another
                        // type throws InvalidCastException. Key columns present in Data are also
                        // written back with their own values.
                        if (val is String)
                            cmd.Parameters.AddWithValue("", (string)val);
                        else
                            cmd.Parameters.AddWithValue("", (int)val);
                    }
                }
                // The key parameters go after the SET values so they match the WHERE placeholders
                // that follow them in the SQL.
                SetPrimaryKeyParameters(k, cmd);
            }
            else
            {
                reader.Close();

                // DO INSERT

                // NULL erlaubte Felder zwingend mit einfügen
                Dictionary<String, Object> colsdata = new Dictionary<string,object>(k.Data);
                // Works on a copy so the added defaults do not change k.Data. Only missing keys
                // get a default; keys that are present but hold null stay null and are left out of
                // the insert.
                SetIntColumnsToNull(colsdata);

                String cols = "";
                int colcount = 0;
                foreach (string key in colsdata.Keys)
                {
                    if (colsdata[key] != null )
                    {
                        cols += String.Format("{0},", key);
                        colcount++;
                    }
                }
                cols = cols.TrimEnd(',');


                String cols2 = "";
                // One placeholder per non-null column counted above. Example: three columns give
                // "?,?,?".
                for (int z = 0; z < colcount; z++)
                {
                    cols2 += "?,";
                }
                cols2 = cols2.TrimEnd(',');

                string sql = string.Format("INSERT INTO LIEFERANTEN ({0}) VALUES ({1})", cols, cols2);

                cmd = new OdbcCommand(sql, _ODBCConnection);
                foreach (string key in colsdata.Keys)
                {
                    object val = colsdata[key];
                    if (val != null)
                    {
                        if (val is String)
                            cmd.Parameters.AddWithValue("", (string)val);
                        else
                            cmd.Parameters.AddWithValue("", (int)val);
                    }
                }
            }

            // Runs whichever command the branch built, UPDATE or INSERT.
            rowsaffected = cmd.ExecuteNonQuery();

            return rowsaffected > 0;
        }

        /// <summary>
        /// Removes the default booking suggestion from the account found by the key in k.Data.
        /// Returns 1 when the suggestion was removed and saved. Returns 0 when the account is
        /// missing, has no suggestion, or the update fails.
        /// </summary>
        public int DeleteStandardKontierung(CKAPersonenkonto k)
        {
            UAManagement.Fibu.PersonenKontoInfo p = UAManagement.Fibu.PersonenKonto.GetById(
                (int)k.Data["MANDNR"],
                (int)k.Data["KANZLEI"],
                (int)k.Data["FIBU"],
                (int)k.Data["BETRIEBNR"],
                (int)k.Data["NR"],
                (int)k.Data["SA"],
                _ODBCConnection,
                true);

            if (p == null)
                return 0;

            // A suggestion whose UID is empty counts as no suggestion, so nothing is saved.
            if (p.KontenVorschlag == null || String.IsNullOrEmpty(p.KontenVorschlag.UID))
                return 0;

            p.KontenVorschlag = null;


            BoolResult ret = UAManagement.Fibu.PersonenKonto.Update(p, _ODBCConnection);

            if (ret == null || ret.Error != null || ret.Result == false)
                return 0;

            return 1;
        }


        /// <summary>
        /// Creates the suggestion if the account has none, assigns a UID if it is empty, then sets
        /// the counter account and BU code and saves. Returns true only when Update reports success
        /// without an error.
        /// </summary>
        public bool AddStandardKontierung(CKAPersonenkonto k, int nGegenkonto, int nBU)
        {
            UAManagement.Fibu.PersonenKontoInfo p = UAManagement.Fibu.PersonenKonto.GetById(
                (int)k.Data["MANDNR"],
                (int)k.Data["KANZLEI"],
                (int)k.Data["FIBU"],
                (int)k.Data["BETRIEBNR"],
                (int)k.Data["NR"],
                (int)k.Data["SA"],
                _ODBCConnection,
                true);

            if (p == null)
                return false;

            if (p.KontenVorschlag == null)
                p.KontenVorschlag = new UAManagement.Fibu.Sys_Konten_VorschlagInfo();

            // A new UID is 32 uppercase hex digits without dashes; an existing UID is kept.
            if (String.IsNullOrEmpty(p.KontenVorschlag.UID))
                p.KontenVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();

            p.KontenVorschlag.KONTO = nGegenkonto;
            p.KontenVorschlag.BU = nBU;

            BoolResult ret = UAManagement.Fibu.PersonenKonto.Update(p, _ODBCConnection);

            return (ret != null) && (ret.Error == null) && ret.Result;
        }


        /// <summary>
        /// Inserts or updates a general ledger account in KONTEN, always with BETRIEBNR 0. Errors
        /// from the final write are swallowed and give false, but errors from the lookup propagate.
        /// </summary>
        public bool AddSachkonto(int nMandNr, int nFibu, int nKanzlei, int nNr, string strDescription)
        {
            string sqlSachkonto = "SELECT MANDNR FROM KONTEN WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=?";

            OdbcCommand cmd = new OdbcCommand(sqlSachkonto, _ODBCConnection);

            // Checked after the command is built but before it runs. If Open was never called, the
            // connection is null and this line throws NullReferenceException instead of this
            // message.
            if (_ODBCConnection.State == ConnectionState.Closed)
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");

            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nFibu);
            cmd.Parameters.AddWithValue("", 0);
            cmd.Parameters.AddWithValue("", nNr);

            OdbcDataReader reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                reader.Close();

                // NR is set to the same value used in the WHERE clause, so in effect only
                // BESCHREIBUNG changes.
                cmd.CommandText = String.Format("UPDATE KONTEN SET NR=?, BESCHREIBUNG=? WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=?");

                // The command is reused, so the lookup's five parameters must be cleared or they
                // would come before the new ones.
                cmd.Parameters.Clear();
                
                cmd.Parameters.AddWithValue("", nNr);
                cmd.Parameters.AddWithValue("", strDescription);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", 0);
                cmd.Parameters.AddWithValue("", nNr);
            }
            else
            {
                reader.Close();

                cmd.CommandText = String.Format("INSERT INTO KONTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG) VALUES (?,?,?,?,?,?)");

                cmd.Parameters.Clear();

                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", 0);
                cmd.Parameters.AddWithValue("", nNr);
                cmd.Parameters.AddWithValue("", strDescription);
            }

            int rowsaffected = 0;
            try
            {
                rowsaffected = cmd.ExecuteNonQuery();
            }
            catch (Exception) { }

            return rowsaffected > 0;
        }

        /// <summary>
        /// Adds 0 for each listed column that is missing from the dictionary, so the insert
        /// supplies these columns explicitly. It writes 0, not null, and leaves keys that already
        /// exist unchanged, even when their value is null.
        /// </summary>
        private static void SetIntColumnsToNull(Dictionary<string, object> rsData)
        {
            if (!rsData.ContainsKey("KONTO"))
                rsData["KONTO"] = 0;
            if (!rsData.ContainsKey("NZT"))
                rsData["NZT"] = 0;
            if (!rsData.ContainsKey("ZKZ"))
                rsData["ZKZ"] = 0;
            if (!rsData.ContainsKey("ST"))
                rsData["ST"] = 0;
            if (!rsData.ContainsKey("MKZ"))
                rsData["MKZ"] = 0;
            if (!rsData.ContainsKey("PLZ"))
                rsData["PLZ"] = 0;
            if (!rsData.ContainsKey("MND_PLZ"))
                rsData["MND_PLZ"] = 0;
            if (!rsData.ContainsKey("MND_13B"))
                rsData["MND_13B"] = 0;
            if (!rsData.ContainsKey("MND_EU"))
                rsData["MND_EU"] = 0;

           
        }
        /// <summary>
        /// Appends the six key values in the order of every WHERE clause in this class. Each key
        /// must be present in Data and hold an int, otherwise the call throws KeyNotFoundException
        /// or InvalidCastException.
        /// </summary>
        private static void SetPrimaryKeyParameters(CKAPersonenkonto p, OdbcCommand cmd)
        {
            cmd.Parameters.AddWithValue("", (int)p.Data["MANDNR"]);
            cmd.Parameters.AddWithValue("", (int)p.Data["KANZLEI"]);
            cmd.Parameters.AddWithValue("", (int)p.Data["FIBU"]);
            cmd.Parameters.AddWithValue("", (int)p.Data["BETRIEBNR"]);
            cmd.Parameters.AddWithValue("", (int)p.Data["NR"]);
            cmd.Parameters.AddWithValue("", (int)p.Data["SA"]);
        }

        /// <summary>
        /// FIBU and BETRIEBNR from k.Data are not passed on; the overload uses the context's Fibu
        /// and 0 instead.
        /// </summary>
        public int SetProblemLieferantFlag(CKAPersonenkonto k, bool bFlag)
        {
            return SetProblemLieferantFlag((int)k.Data["MANDNR"],
                                           (int)k.Data["KANZLEI"],
                                           (int)k.Data["NR"],
                                           (KontoTyp)k.Data["SA"],
                                           bFlag);
        }
        /// <summary>
        /// Setzt das Problem-Flag
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nNr"></param>
        /// <param name="typ"></param>
        /// <returns>Anzahl der betroffenen Zeilen</returns>
        public int SetProblemLieferantFlag(int nMandNr, int nKanzleiNr, int nNr, KontoTyp typ, bool bFlag)
        {
            // Holds the count of updated rows, which is 0 when no account matches.
            int rowsaffected = 0;
            string sqlSachkonto = "UPDATE LIEFERANTEN SET PROBLEMFLAG = ? WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA = ?";

            OdbcCommand cmd = new OdbcCommand(sqlSachkonto, _ODBCConnection);

            if (_ODBCConnection.State == ConnectionState.Closed)
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");


            // Stored as 1 or 0; GetProblemLieferantFlag treats only "1" as set.
            int nFlag = bFlag == true ? 1 : 0;

            cmd.Parameters.AddWithValue("", nFlag);
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzleiNr);
            cmd.Parameters.AddWithValue("", (int)_baseContext.ConContext.Fibu);
            cmd.Parameters.AddWithValue("", 0);
            cmd.Parameters.AddWithValue("", nNr);
            cmd.Parameters.AddWithValue("", (int)typ);

             rowsaffected = cmd.ExecuteNonQuery();

            return rowsaffected;
        }

        /// <summary>
        /// Returns true only when a matching row exists and its PROBLEMFLAG reads as "1". It needs
        /// the shared connection to be open.
        /// </summary>
        public bool GetProblemLieferantFlag(int nMandNr, int nKanzleiNr, int nNr, KontoTyp typ)
        {
            bool flag = false;

            string sqlSachkonto = "SELECT PROBLEMFLAG FROM LIEFERANTEN  WHERE MANDNR=? AND KANZLEI=? AND FIBU=?  AND BETRIEBNR=? AND NR=? AND SA = ?";

            OdbcCommand cmd = new OdbcCommand(sqlSachkonto, _ODBCConnection);

            if (_ODBCConnection.State == ConnectionState.Closed)
                throw new Exception("Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CKontenAbgleich.Open()\" durch.");

            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzleiNr);
            cmd.Parameters.AddWithValue("", (int)_baseContext.ConContext.Fibu);
            cmd.Parameters.AddWithValue("", 0);
            cmd.Parameters.AddWithValue("", nNr);
            cmd.Parameters.AddWithValue("", (int)typ);

            OdbcDataReader reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                  flag = reader["PROBLEMFLAG"].ToString().Equals("1");
            }

            reader.Close();

            return flag;
        }

        /// <summary>
        /// Builds the key the same way as the CKAPersonenkonto overload of SetProblemLieferantFlag.
        /// </summary>
        public bool GetProblemLieferantFlag(CKAPersonenkonto k)
        {
            return GetProblemLieferantFlag((int)k.Data["MANDNR"],
                                           (int)k.Data["KANZLEI"],
                                           (int)k.Data["NR"],
                                           (KontoTyp)k.Data["SA"]);
        }
    }
}
