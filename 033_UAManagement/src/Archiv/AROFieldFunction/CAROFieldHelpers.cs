/*
 * Reads field definitions for an archive from the FELDER table over ODBC, fills derived field
 * values, and looks up client descriptions in MANDANTEN. The public getters build a SELECT with
 * quote-escaped literals and pass it to setFildsDescriptionList, which turns each row into a
 * Feldbeschreibung. For database-lookup fields it also prepares a raw query, a connection string
 * and the DependentOn names from INFO; for date fields it records the field the date is based on.
 * A caller then passes a dictionary of the document's values, keyed by field name, to
 * GetDateFieldValue or GetDBFieldValue. Both write the computed text to feld.Value.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text;
using System.Text.RegularExpressions;

using Exception = System.Exception;
using System.Linq;
using UAManagement.Helpers;

namespace UAManagement.Archiv.AROFieldFunction
{
    public partial class CAROFieldHelpers
    {
        /// <summary>
        /// Selects which rows the field queries return by APPENDED_FLAG. Several names are aliases
        /// of the first three values. The switch in GetFildsDescriptionListSorted handles only
        /// WHITHOUT_APPENDED, APPENDED and ALL, so values 3 to 7 add no APPENDED_FLAG condition and
        /// act like ALL.
        /// </summary>
        public enum FieldSelectType
        {
            WHITHOUT_APPENDED,
            APPENDED,
            ALL,
            // Added for callers that use these names.
            SELECT_ORDER = 3,
            FSTDocument = 4,
            ForNormaleMask = 5,
            ForCaptureMask = 6,
            CustomFields = 7,
            SELECT_APPENDED = APPENDED,
            APPENDED_FIELDS = APPENDED,
            StandardAndAppended = ALL,
            OwnFieldsFirst = WHITHOUT_APPENDED,
            All = ALL
        }

        /// <summary>
        /// Values of the FELDER.ART column. Only ARC_FELD_DB and ARC_FELD_DATUM make
        /// setFildsDescriptionList parse INFO.
        /// </summary>
        public const int ARC_FELD_INPLACE_DATUM = 1;
        public const int ARC_FELD_INPLACE_TIME = 2;
        public const int ARC_FELD_INPLACE_NAME = 3;
        public const int ARC_FELD_STRING = 4;
        public const int ARC_FELD_FLOAT = 5;
        public const int ARC_FELD_NUM = 6;
        public const int ARC_FELD_DATUM_ALT = 7;
        public const int ARC_FELD_VT_TXT = 8;
        public const int ARC_FELD_COMBO_FIX = 9;
        public const int ARC_FELD_COMBO_AUS = 10;
        public const int ARC_FELD_MULTI_STRING = 11;
        public const int ARC_FELD_STATIC_TEXT = 12;
        public const int ARC_FELD_DB = 13;
        public const int ARC_FELD_DATUM = 14;
        public const int ARC_FELD_TREE = 15;

        public const int CAP_FELD_PROJKTZUORDNUNG = 20;

        /// <summary>
        /// These DEF_ codes reuse the ART numbers, e.g. DEF_SINGLE_EDIT and ARC_FELD_STRING are
        /// both 4, and DEF_DB_INP and ARC_FELD_DB are both 13.
        /// </summary>
        public const int DEF_SINGLE_EDIT = 4;
        public const int DEF_MULTI_EDIT = 11;
        public const int DEF_COMBO_ALLOW_CHANGE = 9;
        public const int DEF_COMBO_DENIE_CHANGE = 10;
        public const int DEF_ARC_DATUM = 14;
        public const int DEF_STATIC_TEXT = 12;
        public const int DEF_DB_INP = 13;
        public const string DEF_SINGLE_EDIT_STR = "Einzeiliges Eingabefeld";
        public const string DEF_MULTI_EDIT_STR = "Mehrzeiliges Eingabefeld";
        public const string DEF_COMBO_ALLOW_CHANGE_STR = "Auswahlliste (änderbar)";
        public const string DEF_COMBO_DENIE_CHANGE_STR = "Auswahlliste (fix)";
        public const string DEF_DATUM_STR = "Datum";
        public const string DEF_STATIC_TEXT_STR = "Textfeld";

        public const string TABLE_FIELDSDEPENDING = "FIELDSDEPENDING";
        public const string COL_DEPENDANT = "DEPENDANT";
        public const string COL_DEPENDENT_ON = "DEPENDANT_ON";


        /// <summary>
        /// Leaves out the system fields and returns only rows with APPENDED_FLAG 0. Returns null if
        /// the connection cannot be opened.
        /// </summary>
        public static List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO, string UAConnString)
        {
            return GetFildsDescriptionListSorted(sARO, UAConnString, false);
        }

        /// <summary>
        /// Opens its own connection and closes it after the read. If creating or opening the
        /// connection fails, it returns null and no query is run.
        /// </summary>
        public static List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO, string UAConnString,
            bool bWithSysFields)
        {
            OdbcConnection conn = null;

            try
            {
                conn = new OdbcConnection(UAConnString);
                conn.Open();
            }
            catch
            {
                return null;
            }


            var felder = GetFildsDescriptionListSorted(sARO, conn, bWithSysFields, FieldSelectType.WHITHOUT_APPENDED);
            conn.Close();

            return felder;
        }

        /// <summary>
        /// Same as the overload above, but the caller chooses the APPENDED_FLAG filter.
        /// </summary>
        public static List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO, string UAConnString,
            bool bWithSysFields, FieldSelectType enAppendedFlag = FieldSelectType.WHITHOUT_APPENDED)
        {
            OdbcConnection conn = null;

            try
            {
                conn = new OdbcConnection(UAConnString);
                conn.Open();
            }
            catch
            {
                return null;
            }


            var felder = GetFildsDescriptionListSorted(sARO, conn, bWithSysFields, enAppendedFlag);
            conn.Close();

            return felder;
        }

        /// <summary>
        /// The caller owns conn, and it must already be open. Placeholder {2} (the APPENDED_FLAG
        /// clause) comes before {1} (the system-field exclusions) in the query text. For example,
        /// ARO "X", no system fields and WHITHOUT_APPENDED gives "... ARO = 'X' and APPENDED_FLAG =
        /// 0  and FELDER.NAME &lt;&gt; 'A_ZEIT' ...".
        /// </summary>
        public static List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO, OdbcConnection conn,
            bool bWithSysFields, FieldSelectType enAppendedFlag = FieldSelectType.WHITHOUT_APPENDED)
        {
            string strWhereSysFields = string.Empty;
            if (!bWithSysFields)
            {
                strWhereSysFields =
                    " and FELDER.NAME <> 'A_ZEIT' and FELDER.NAME <> 'A_DATUM' and FELDER.NAME <> 'A_NAME' and FELDER.NAME <> 'VOLLTEXT'";
            }
            string strWhereAppended = "";
            switch (enAppendedFlag)
            {
                case FieldSelectType.WHITHOUT_APPENDED:
                    strWhereAppended = " and APPENDED_FLAG = 0";
                    break;
                case FieldSelectType.APPENDED:
                    strWhereAppended = " and APPENDED_FLAG = 1";
                    break;
                case FieldSelectType.ALL:
                    break;
            }

            var strQry = string.Format("select * from FELDER where FELDER.ARO = '{0}'{2} {1}", EscapeSqlLiteral(sARO),
                strWhereSysFields, strWhereAppended);
            var felder = setFildsDescriptionList(sARO, conn, strQry);

            // The rows come back in database order, so FelderSorter sets the order callers see.
            felder.Sort(new FelderSorter());

            return felder;
        }

        /// <summary>
        /// Uses the caller's open connection. Returns the first matching row, or null if none
        /// match.
        /// </summary>
        public static Feldbeschreibung GetFildDescription(string sARO, string sFieldName, OdbcConnection con)
        {
            string strQry = string.Format("select * from FELDER where FELDER.ARO = '{0}' AND NAME='{1}'", EscapeSqlLiteral(sARO),
                EscapeSqlLiteral(sFieldName));
            var felder = setFildsDescriptionList(sARO, con, strQry);

            Feldbeschreibung fldREt = null;

            if (felder.Count > 0)
            {
                fldREt = felder[0];
            }

            return fldREt;
        }


        /// <summary>
        /// Opens its own connection through the string overload. Returns a field only when exactly
        /// one row matches; no match, duplicates or a failed connection all give null.
        /// </summary>
        public static Feldbeschreibung GetFildsDescription(string sARO, string sUAConnString, string sFeldName)
        {
            string strQry = string.Format("select * from FELDER where FELDER.ARO = '{0}' and FELDER.NAME = '{1}'", EscapeSqlLiteral(sARO),
                EscapeSqlLiteral(sFeldName));
            var felder = setFildsDescriptionList(sARO, sUAConnString, strQry);
            if (felder == null)
            {
                return null;
            }
            felder.Sort(new FelderSorter());

            if (felder.Count == 1)
            {
                return felder[0];
            }

            return null;
        }

        /// <summary>
        /// Doubles each single quote so the value stays one SQL string literal, e.g. O'Brien
        /// becomes O''Brien. A null value stays null, and string.Format then inserts nothing.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Scans the query one character at a time and replaces each %NAME% whose NAME is in
        /// feld.DependentOn. Inside single quotes the value is pasted in, escaped. Outside quotes
        /// it becomes a positional '?', and the value is appended to lstParams in order of
        /// appearance. Every DependentOn name must be a key of dicDocFields, otherwise the lookup
        /// throws. For example, "NR = %KDNR% AND N = '%NAME%'" with KDNR=7 and NAME=O'Hara gives
        /// "NR = ? AND N = 'O''Hara'" and params ["7"].
        /// </summary>
        private static string BindFieldValues(string sQryRaw, Feldbeschreibung feld,
            Dictionary<string, string> dicDocFields, List<string> lstParams)
        {
            var sb = new StringBuilder();
            bool bInQuotes = false;
            int i = 0;
            while (i < sQryRaw.Length)
            {
                if (sQryRaw[i] == '%')
                {
                    int iEnd = sQryRaw.IndexOf('%', i + 1);
                    // An empty %% or a name not in DependentOn falls through. Only its first '%'
                    // is copied, and scanning resumes on the next character.
                    if (iEnd > i + 1)
                    {
                        string strField = sQryRaw.Substring(i + 1, iEnd - i - 1);
                        if (feld.DependentOn.Contains(strField))
                        {
                            if (bInQuotes)
                            {
                                sb.Append(EscapeSqlLiteral(dicDocFields[strField]));
                            }
                            else
                            {
                                sb.Append('?');
                                lstParams.Add(dicDocFields[strField]);
                            }
                            i = iEnd + 1;
                            continue;
                        }
                    }
                }
                else if (sQryRaw[i] == '\'')
                {
                    // Each quote flips the state, so a doubled quote '' flips twice and leaves it
                    // unchanged.
                    bInQuotes = !bInQuotes;
                }
                sb.Append(sQryRaw[i]);
                i++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads every row the query returns into a new list. An exception stops the reading, and
        /// the rows already added are still returned.
        /// </summary>
        private static List<Feldbeschreibung> setFildsDescriptionList(string sARO, OdbcConnection conn, string sQry)
        {
            var strQry = sQry;
            // Decrypts the stored DBUSER and DBPWD of database-lookup fields.
            var blowFish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
            var felder = new List<Feldbeschreibung>();

            OdbcCommand qryFields = new OdbcCommand(strQry, conn);
            OdbcDataReader rdrFields = null;

            try
            {
                rdrFields = qryFields.ExecuteReader();

                Feldbeschreibung newFeld;
                while (rdrFields.Read())
                {
                    newFeld = new Feldbeschreibung();
                    newFeld.szName = rdrFields["NAME"].ToString();
                    newFeld.xa = (int)rdrFields["XA"];
                    newFeld.ya = (int)rdrFields["YA"];
                    newFeld.xe = (int)rdrFields["XE"];
                    newFeld.ye = (int)rdrFields["YE"];
                    newFeld.art = (int)rdrFields["ART"];
                    newFeld.szInfo = rdrFields["INFO"].ToString();
                    newFeld.szBeschreibung = rdrFields["BESCHREIBUNG"].ToString();
                    newFeld.szDBUser = rdrFields["DBUSER"].ToString();
                    newFeld.szDBpwd = rdrFields["DBPWD"].ToString();
                    newFeld.szIndexBez = rdrFields["INDEX_BEZ"].ToString();
                    newFeld.Appended_Flag = (int)rdrFields["APPENDED_FLAG"];

                    // TAB is a bit set: 0x4 means mandatory, 0x1 means bOhneNullen and 0x2 means
                    // numeric. For example, TAB 5 sets bPflichtFeld and bOhneNullen but not
                    // bNumWert.
                    int nTabFlag = (int)rdrFields["TAB"];
                    newFeld.bPflichtFeld = (nTabFlag & 0x4) != 0;
                    newFeld.bOhneNullen = (nTabFlag & 0x1) != 0;
                    newFeld.bNumWert = (nTabFlag & 0x2) != 0;

                    // The decrypted credentials and the DependentOn names are set only when INFO
                    // is not empty. Otherwise the raw column text stays in szDBUser and szDBpwd.
                    if (!string.IsNullOrEmpty(newFeld.szInfo))
                    {
                        if (newFeld.art == ARC_FELD_DB)
                        {
                            if (!string.IsNullOrEmpty(rdrFields["DBUSER"].ToString()))
                            {
                                newFeld.szDBUser = blowFish.Decrypt(rdrFields["DBUSER"].ToString());
                            }

                            if (!string.IsNullOrEmpty(rdrFields["DBPWD"].ToString()))
                            {
                                newFeld.szDBpwd = blowFish.Decrypt(rdrFields["DBPWD"].ToString());
                            }

                            if (!string.IsNullOrEmpty(newFeld.szInfo))
                            {
                                // INFO is laid out as DSN;columns;table;condition. Fewer than four
                                // parts leaves the query and connection string unset, so
                                // GetDBFieldValue returns an empty string. Parts after the fourth
                                // are ignored. For example, "KD;NAME;KUNDEN;NR=%KDNR%" gives
                                // "SELECT NAME FROM KUNDEN WHERE NR=%KDNR%", DSN KD and
                                // DependentOn [KDNR].
                                string[] data = newFeld.szInfo.Split(';');
                                if (data.Length >= 4)
                                {
                                    newFeld.szDBFieldQryRaw = string.Format("SELECT {0} FROM {1} WHERE {2}",
                                        data[1],
                                        data[2], data[3]);
                                    newFeld.szDBFieldConnStr = string.Format("DSN={0};Uid={1};Pwd={2};", data[0],
                                        newFeld.szDBUser, newFeld.szDBpwd);

                                    //get fields
                                    Regex regexField = new Regex("(?<All>%(?<Wert>.+?)%)");
                                    // The lazy .+? makes "%A%=%B%" match A and B separately
                                    // instead of one span from the first % to the last.
                                    if (regexField.IsMatch(data[3]))
                                    {
                                        var m = regexField.Matches(data[3]);
                                        foreach (Match ma in m)
                                        {
                                            if (!string.IsNullOrEmpty(ma.Groups["Wert"].Value))
                                            {
                                                newFeld.DependentOn.Add(ma.Groups["Wert"].Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (newFeld.art == ARC_FELD_DATUM)
                        {
                            // INFO has the form [Art];[Tage]. An Art other than NOW or FILE names
                            // the document field the date comes from, so it becomes a dependency.
                            var matches = Regex.Match(newFeld.szInfo, @"\[(?<Art>.+)\];\[(?<Tage>.+)\]");

                            if (matches.Success)
                            {
                                string strArt = matches.Groups["Art"].Value;

                                switch (strArt)
                                {
                                    case "NOW":
                                    case "FILE":
                                        break;
                                    default:
                                        newFeld.DependentOn.Add(strArt);
                                        break;
                                }
                            }
                        }
                    }

                    felder.Add(newFeld);
                }
            }
            catch (Exception ex)
            {
                string szErr = "setFildsDescriptionList" + "\r\n\r\n" + ex.Message;

                if (ex.InnerException != null)
                {
                    szErr += "\r\n\r\n" + ex.InnerException.Message;
                }
            }

            finally
            {
                if (rdrFields != null)
                {
                    rdrFields.Close();
                    rdrFields.Dispose();
                }

                qryFields.Cancel();
                qryFields.Dispose();
            }

            return felder;
        }

        /// <summary>
        /// Opens and disposes its own connection. Returns null when opening the connection fails.
        /// </summary>
        private static List<Feldbeschreibung> setFildsDescriptionList(string sARO, string UAConnString, string sQry)
        {
            OdbcConnection conn = new OdbcConnection(UAConnString);
            List<Feldbeschreibung> felder = null;

            try
            {
                //lade Feldbeschreibung

                conn.Open();
                felder = setFildsDescriptionList(sARO, conn, sQry);
            }
            catch
            {
                return null;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }


            return felder;
        }


        /// <summary>
        /// Builds a date from INFO, "[Art];[Tage]". Art is NOW, FILE (docCreationTime) or a
        /// document field whose value DateTime.TryParse can read, and Tage is an integer day
        /// offset. Returns the result as yyyy-MM-dd and also stores it in feld.Value. Any missing
        /// or unparsable part returns an empty string and leaves feld.Value unchanged.
        /// </summary>
        public static string GetDateFieldValue(Feldbeschreibung feld, Dictionary<string, string> dicDocFields,
            DateTime? docCreationTime)
        {
            DateTime myDate = DateTime.MinValue;

            if (string.IsNullOrEmpty(feld.szInfo))
            {
                return "";
            }

            var matches = Regex.Match(feld.szInfo, @"\[(?<Art>.+)\];\[(?<Tage>.+)\]");

            if (!matches.Success)
            {
                return "";
            }

            string strArt = matches.Groups["Art"].Value;

            switch (strArt)
            {
                case "NOW":
                    myDate = DateTime.Now;
                    break;
                case "FILE":
                    if (!docCreationTime.HasValue)
                    {
                        return "";
                    }

                    myDate = docCreationTime.Value;
                    break;
                default:
                    if (!dicDocFields.ContainsKey(strArt) || string.IsNullOrEmpty(dicDocFields[strArt]))
                    {
                        return "";
                    }

                    if (!DateTime.TryParse(dicDocFields[strArt], out myDate))
                    {
                        return "";
                    }

                    break;
            }

            // A base date parsed as DateTime.MinValue is treated the same as no date.
            if (myDate == DateTime.MinValue)
            {
                return "";
            }

            string strTage = matches.Groups["Tage"].Value;

            int iDays;
            if (!int.TryParse(strTage, out iDays))
            {
                return "";
            }

            // The magnitude and the sign are applied separately. For example, Tage -3 builds a
            // 3-day span and subtracts it. Tage 0 goes to the subtract branch, which leaves the
            // date unchanged.
            TimeSpan dt = new TimeSpan(Math.Abs(iDays), 0, 0, 0);
            if (iDays > 0)
            {
                myDate += dt;
            }
            else
            {
                myDate -= dt;
            }

            feld.Value = myDate.ToString("yyyy-MM-dd");

            return feld.Value;
        }


        /// <summary>
        /// Runs the field's lookup query against its own DSN and returns the first column of the
        /// first row as text. A NULL value, no rows or any failure gives an empty string.
        /// feld.Value is set only once the query step is reached; the early returns leave it
        /// unchanged.
        /// </summary>
        public static string GetDBFieldValue(Feldbeschreibung feld, Dictionary<string, string> dicDocFields)
        {
            string szResult = "";

            // Prüfung ob das Feld für die DB Abfrage der Daten existiert
            if (string.IsNullOrEmpty(feld.szInfo))
            {
                return "";
            }

            if (string.IsNullOrEmpty(feld.szDBFieldConnStr))
            {
                return "";
            }

            if (string.IsNullOrEmpty(feld.szDBFieldQryRaw))
            {
                return "";
            }

            string strQry = feld.szDBFieldQryRaw;

            // Every dependency must have a non-empty value before binding. This also ensures the
            // dictionary lookups in BindFieldValues find their keys.
            foreach (var strField in feld.DependentOn)
            {
                if (!dicDocFields.ContainsKey(strField) || string.IsNullOrEmpty(dicDocFields[strField]))
                {
                    return "";
                }
            }

            var lstParams = new List<string>();
            strQry = BindFieldValues(strQry, feld, dicDocFields, lstParams);

            string strConn = feld.szDBFieldConnStr;

            OdbcConnection conn = null;
            OdbcCommand cmdQry = null;

            try
            {
                conn = new OdbcConnection(strConn);
                cmdQry = new OdbcCommand(strQry, conn);
                // ODBC binds '?' markers by position and not by name. The order of lstParams,
                // taken from the placeholder order, is what matches values to markers.
                for (int n = 0; n < lstParams.Count; n++)
                {
                    cmdQry.Parameters.AddWithValue("@p" + n, lstParams[n]);
                }

                conn.Open();

                OdbcDataReader rdr = cmdQry.ExecuteReader();

                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                    {
                        szResult = rdr.GetValue(0).ToString();
                    }
                }

                rdr.Close();
            }
            catch
            {
            }

            finally
            {
                if (cmdQry != null)
                {
                    cmdQry.Cancel();
                    cmdQry.Dispose();
                }

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            feld.Value = szResult;
            return szResult;
        }

        /// <summary>
        /// Liest aus dem String(Aro/m_strAktAro) alle Informationen betreffend des Mandanten herraus
        /// </summary>
        /// <param name="m_strAktAro">Der AroString (Darf nicht leer sein)</param>
        /// <param name="sARO_MandNr">Die zurück gegebene Mandanten Nr (leer falls nicht vorhanden)</param>
        /// <param name="sARO_MandBeschreibung">Die zurück gegebene Mandanten Beschreibung (leer falls nicht vorhanden)</param>		
        public static void GetMandInfo(string m_strAktAro, out string sARO_MandNr, out string sARO_MandBeschreibung,
            int nFibu, OdbcConnection conn)
        {
            sARO_MandNr = "";
            sARO_MandBeschreibung = "";

            if (string.IsNullOrEmpty(m_strAktAro))
            {
                return;
            }

            //Split den String auf, es müssen 3 Bestandteile vorhanden sein
            //und der erste Bestandteil muss 'Mandanten' sein
            var strSplitted = m_strAktAro.Split(':');
            if (strSplitted.Length == 3 && string.Equals("MANDANTEN", strSplitted[0].ToUpper()))
            {
                int mandNr = -1;
                sARO_MandBeschreibung = "";

                try
                {
                    mandNr = System.Convert.ToInt32(strSplitted[1]);
                }
                catch (Exception)
                {
                    return;
                }

                sARO_MandNr = mandNr.ToString();
                string strQry = "";
                OdbcCommand cmd = null;
                // a connection the caller opened stays open for the caller
                bool bOpenedHere = conn.State != System.Data.ConnectionState.Open;

                try
                {
                    strQry = string.Format(
                        "select BESCHR from MANDANTEN where MANDANTENNR = {0} and FIBU = {1} and KANZLEI = 0", mandNr,
                        nFibu);

                    cmd = new OdbcCommand(strQry, conn);
                    // The connection is opened only when it was not already open, and then it is
                    // closed and disposed in finally. A connection that arrived open stays open
                    // for the caller.
                    if (bOpenedHere)
                        conn.Open();

                    object o = cmd.ExecuteScalar();
                    if (o != null)
                    {
                        sARO_MandBeschreibung = o.ToString();
                    }
                    else
                    {
                        sARO_MandNr = "";
                        sARO_MandBeschreibung = "";
                    }
                }
                catch (Exception)
                {
                }

                finally
                {
                    if (cmd != null)
                    {
                        cmd.Cancel();
                        cmd.Dispose();
                    }

                    if (conn != null && bOpenedHere)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }
        }
    }
}
