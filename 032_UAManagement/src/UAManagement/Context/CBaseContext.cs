/*
 * Loads and stores configuration values kept in the SYSPARA_ table, where each row is a NAME with
 * an integer, a string and an XML text column. Derived contexts call Initialize first to supply
 * the ini path and ODBC connection string that every other member uses. GetPropertys opens one
 * connection and passes it to GetProperty for each item. GetProperty caches each value in one of
 * three dictionaries by its column type, and falls back to the ini file when the table gives
 * nothing. The SetProperty overloads and SaveSysPara write values back by deleting and reinserting
 * the row.
 */
using System;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Dralalio.Context;
using UAManagement.Helpers;

namespace UAManagement.Context
{
    public partial class CBaseContext
    {
            #region protected Attribute

        /// <summary>
        /// Each of the three caches is keyed by "Section_Property", and a value goes into whichever
        /// SYSPARA_ columns held data, so one key can appear in more than one dictionary.
        /// </summary>
        protected Dictionary<string, string> _dicFibuCharProperties = new Dictionary<string, string>();
        protected Dictionary<string, int> _dicFibuIntProperties = new Dictionary<string, int>();
        protected Dictionary<string, string> _dicFibuXmlProperties = new Dictionary<string, string>();
        protected string cd = String.Empty;
        protected string ce = String.Empty;
        /// <summary>
        /// ODBC connection string used by every method here that opens its own connection; it stays
        /// empty until Initialize runs.
        /// </summary>
        protected string _sBririvanConnStr = String.Empty;
        /// <summary>
        /// UNDEFINED acts as the "not loaded yet" marker for the lazy read in OcrMode.
        /// </summary>
        private OCR_Mode _OcrMode = OCR_Mode.UNDEFINED;
        #endregion

        #region Public Methods
        /// <summary>
        /// Must run before any member that reads _sBririvanConnStr or cd, since both start empty.
        /// </summary>
        public virtual void Initialize(string sBririvanIniPath, string sSNIniPath, string sBririvanConnStr)
        {
            // cd is later passed as the ini path for the fallback lookup in GetProperty.
            this.cd = sBririvanIniPath;
            this.ce = sSNIniPath;
            this._sBririvanConnStr = sBririvanConnStr;
        }


        /// <summary>
        /// Reads OCR_MODE from SYSPARA_ once and keeps it in _OcrMode; later gets return the cached
        /// value until the setter changes it.
        /// </summary>
        public OCR_Mode OcrMode
        {
            get
            {

                if (this._OcrMode == OCR_Mode.UNDEFINED)
                {
				System.Nullable<int> intWert = null;
                    using (OdbcConnection con = new OdbcConnection(this._sBririvanConnStr))
                    {
                        con.Open();
                        string charWert = string.Empty;
                        string sTextValue = string.Empty;
                        // The string and text results are discarded; only INT_WERT decides the
                        // mode.
                        LoadSysPara("OCR_MODE", ref intWert, ref charWert,ref sTextValue, con);
                    }

                    if (intWert.HasValue)
                    {
                        // The stored integer is cast straight to the enum, so a value such as 2
                        // becomes whichever OCR_Mode member has that number.
                        this._OcrMode = (OCR_Mode) intWert.Value;
                    }
                    else
                    {
                        // With no INT_WERT the mode defaults to P2TA, so the getter returns
                        // UNDEFINED only if the setter stored it, and that also makes the next get
                        // query the table again.
                        this._OcrMode = OCR_Mode.P2TA;
                    }
                }
                return this._OcrMode;
            }
            // Setting UNDEFINED makes the next get read the table again.
            set { this._OcrMode = value; }
        }
        /// <summary>
        /// Ist das externe OCR oder das feste Pegasus2TA?
        /// </summary>
        public bool IsOcrExtern
        {
            get
            {
                // True for UNDEFINED, P2TB, P2TC and P2TD; P2TA and any other mode give false.
                return ((this.OcrMode == OCR_Mode.UNDEFINED) ||
                        (this.OcrMode == OCR_Mode.P2TB) ||
                        (this.OcrMode == OCR_Mode.P2TC) ||
                        (this.OcrMode == OCR_Mode.P2TD));
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Laedt die Propertys in den Cache.
        /// </summary>
        /// <param name="propertys"></param>
        protected void GetPropertys(PropertyItem[] propertys)
        {
            // One connection is shared by all items so the loop does not open a connection per
            // property.
            using (OdbcConnection con = new OdbcConnection(_sBririvanConnStr))
            {
                con.Open();

                foreach (PropertyItem propertyItem in propertys)
                {
                    GetProperty(propertyItem.Section, propertyItem.Property, propertyItem.Default, con);
                }
            }
        }

        /// <summary>
        /// Fills the caches for one property; the database is queried only when the key is in none
        /// of the three dictionaries, so repeated calls for the same key are served from cache.
        /// </summary>
        protected void GetProperty(string sSection, string sProperty, string sDefault, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(sSection))
            {
                throw new ArgumentException("Parameter : Section darf nicht 'null' oder 'Empty' sein.");
            }

            if (string.IsNullOrEmpty(sProperty))
            {
                throw new ArgumentException("Parameter : Property darf nicht 'null' oder 'Empty' sein.");
            }

            // Example: section "KVK" and property "MODE" give the key "KVK_MODE".
            string sCacheKey = sSection + "_" + sProperty;

            if (!this._dicFibuCharProperties.ContainsKey(sCacheKey) && !this._dicFibuIntProperties.ContainsKey(sCacheKey)
                && !this._dicFibuXmlProperties.ContainsKey(sCacheKey))
            {
             System.Nullable<int> intWert = null;
                string charWert = string.Empty;
                string textWert = string.Empty;

                // SYSPARA_ is looked up by property name alone, so two sections with the same
                // property name read the same row but are cached under different keys.
                LoadSysPara(sProperty, ref intWert, ref charWert, ref textWert, con);

                // An empty CHAR_WERT is not cached, so a row with only an integer lands in the int
                // dictionary alone.
                if (!String.IsNullOrEmpty(charWert))
                {
                    this._dicFibuCharProperties[sCacheKey] = charWert;
                }

                if (intWert.HasValue)
                {
                    this._dicFibuIntProperties[sCacheKey] = intWert.Value;
                }

                if (!string.IsNullOrEmpty(textWert))
                {
                    this._dicFibuXmlProperties[sCacheKey] = textWert;
                }
            }

            // Reached again after the load, so a row with no usable column (or no row at all)
            // falls through to the ini file.
            if (!this._dicFibuCharProperties.ContainsKey(sCacheKey) && !this._dicFibuIntProperties.ContainsKey(sCacheKey) 
                && !this._dicFibuXmlProperties.ContainsKey(sCacheKey))
            {
                string tmpValue = CHelpFunctions.GetValueFromBririvanIni(sSection, sProperty, sDefault, this.cd);
                // The ini result, or sDefault if the ini has none, is always cached as a string,
                // even when the property is numeric.
                this._dicFibuCharProperties[sCacheKey] = tmpValue;
            }
        }

        #endregion

        #region Public Set Methods

        /// <summary>
        /// Writes an integer value; SaveSysPara turns the null string and text into empty strings,
        /// so SetProperty("X", 5) stores the row (X, 5, '', ''), replacing any string or XML value
        /// the row had.
        /// </summary>
        public bool SetProperty(string sProperty, int nValue)
        {
            bool bResult;
            using (OdbcConnection con = new OdbcConnection(_sBririvanConnStr))
            {
                con.Open();
                bResult = this.SaveSysPara(sProperty, nValue, null, null, con);
            }
            return bResult;
        }

        /// <summary>
        /// Writes a string value; INT_WERT is stored as 0 and XML_SETTINGS as empty because the row
        /// is replaced as a whole.
        /// </summary>
        public bool SetProperty(string sProperty, string sValue)
        {
            bool bResult;
            using (OdbcConnection con = new OdbcConnection(_sBririvanConnStr))
            {
                con.Open();
                bResult = this.SaveSysPara(sProperty, null, sValue, null, con);
            }
            return bResult;
        }

        #endregion

        #region Static System-Method's

        /// <summary>
        /// liest einen int-Wert aus der SYSPARA_; falls ein Problem auftritt oder nichts gelesen wird, wird der DEFAULT zurückgeliefert
        /// </summary>
        /// <param name="NameIn">Schlüssel damit einen Wert zu finden</param>
        /// <param name="defaultValue">defaultValue deren Wert bei Fehlerhaftem zurückgeliefert wird</param>
        /// <returns></returns>
        public static int LoadSysPara(string NameIn, int defaultValue, OdbcConnection con)
        {
            // Starts at the default so every failure path, including a missing row, returns it.
            int intResult = defaultValue;
            try
            {
                // Opens the connection only if needed and leaves it open for the caller.
                if (con.State != ConnectionState.Open) con.Open();

                OdbcCommand comm = new OdbcCommand(
                    "SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = ?;", con);
                comm.Parameters.AddWithValue("", NameIn);

                // ExecuteScalar returns the first column of the first row, which is INT_WERT; it
                // is null when no row matches.
                object sqlValue = comm.ExecuteScalar();

                if (sqlValue != null)
                {
                    // A database NULL turns into an empty string that fails to parse, so it also
                    // yields the default.
                    if (int.TryParse(sqlValue.ToString(), out intResult) == false)
                        intResult = defaultValue;
                }
            }
            catch
            {
                // Any exception, such as a failed open or query, is swallowed and the default is
                // returned.
                intResult = defaultValue;
            }
            return intResult;
        }

        /// <summary>
        /// liest für einen Wert die SYSPARA_-Werte intWert, CharWert und XML_Settings und stellt  die Werte in Variablen bereit
        /// </summary>
        /// <param name="NameIn">Der zu Ladende Wert</param>
        /// <param name="IntWertOut">Das int-Ergebnis</param>
        /// <param name="CharWertOut">Das string-Ergebnis</param>
        /// <param name="textValue">Das text-Ergebnis</param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool LoadSysPara(string NameIn, ref System.Nullable<int> IntWertOut, ref string CharWertOut, ref string textValue, OdbcConnection con)
        {
            // Delegates the lookup of all three columns to the helper and returns its result
            // unchanged.
            return CHelpFunctions.GetAllValuesFromSysPara(NameIn, ref IntWertOut, ref CharWertOut, ref textValue, con);
        }

        /// <summary>
        /// Speichert eine einzige Konfigurationseinstellung in der SYSPARA_.
        /// </summary>
        /// <param name="Name">Der Name, unter dem der Wert in der Datenbank liegen soll</param>
        /// <param name="IntWert">Der hintelegte Integer-Wert</param>
        /// <param name="CharWert">Der hinterlegte String-Wert</param>
        /// <param name="textWert">Der hinterlegte Text-Wert</param>
        /// <param name="con"></param>
        /// <returns></returns>
        public bool SaveSysPara(string Name, int? IntWert, string CharWert, string textWert, OdbcConnection con)
        {
            // Null inputs become empty strings and 0 so the INSERT always writes all four columns.
            if (CharWert == null) CharWert = string.Empty;
            if (textWert == null) textWert = string.Empty;

            if (!IntWert.HasValue)
            {
                IntWert = 0;
            }

            OdbcCommand comm;
            try
            {
                // A closed connection is opened here; a failure is rethrown and then caught by the
                // outer catch, so the method returns false.
                if (con.State == ConnectionState.Closed)
                {
                    try
                    {
                        con.Open();
                    }
                    catch (Exception)
                    {
                        throw new Exception("Fehler beim öffnen der Datenbank Verbindung.");
                    }
                }
                // The row is replaced rather than updated: any existing row with this name is
                // deleted first, and a failed DELETE is ignored so the INSERT still runs.
                comm = new OdbcCommand("DELETE FROM SYSPARA_ WHERE NAME = ?;", con);
                comm.Parameters.AddWithValue("", Name);
                try
                {
                    comm.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }

                comm = new OdbcCommand("INSERT INTO SYSPARA_ (NAME,INT_WERT,CHAR_WERT, XML_SETTINGS) VALUES (?,?,?,?);", con);
                comm.Parameters.AddWithValue("", Name);
                comm.Parameters.AddWithValue("", IntWert);
                comm.Parameters.AddWithValue("", CharWert);
                comm.Parameters.AddWithValue("", textWert);
                comm.ExecuteNonQuery();

                // The connection is closed after a successful write, even if the caller opened it,
                // so a caller reusing it must reopen it.
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }

                return true;
            }
            catch (Exception)
            {
                // Any failure in the INSERT or the open is reported only as false.
                return false;
            }
        }

        #endregion

    }

    /// <summary>
    /// Hilfsklasse für Propertys
    /// </summary>
    public class PropertyItem
    {
        private string _sSection = string.Empty;
        private string _sProperty = string.Empty;
        private string _sDefault = string.Empty;

        public string Section
        {
            get { return this._sSection; }
        }

        public string Property
        {
            get { return this._sProperty; }
        }

        public string Default
        {
            get { return this._sDefault; }
        }

        /// <summary>
        /// LongName becomes Section, ShortName becomes Property and Deffault becomes Default, in
        /// that order, matching what GetPropertys passes to GetProperty.
        /// </summary>
        public PropertyItem(string LongName, string ShortName, string Deffault)
        {
            this._sSection = LongName;
            this._sProperty = ShortName;
            this._sDefault = Deffault;
        }
    }
}
