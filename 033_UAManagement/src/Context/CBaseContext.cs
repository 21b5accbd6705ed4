/*
 * Provides a base context that reads settings first from table SYSPARA_ and then from an ini file,
 * caching them per instance. Values are split by type into three dictionaries keyed
 * "Section_Property". Initialize must run first so that OpenCon and the ini fallback have their
 * connection string and path. GetPropertys opens a connection, fills the caches through
 * GetProperty, and closes it again. SetProperty writes through SaveSysPara, which replaces the
 * whole row. PropertyItem carries one section, property and default triple.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Context
{  
    /// <summary>
    /// Basisklasse für alle DB Context.
    /// </summary>
    public class CBaseContext 
    {
        /// <summary>
        /// Shared by OpenCon, CloseCon, GetProperty and SetProperty. Each OpenCon call replaces it
        /// with a new connection.
        /// </summary>
        protected OdbcConnection _con = null;
        /// <summary>
        /// One key can appear in several of these dictionaries when a SYSPARA_ row has more than
        /// one non-empty column.
        /// </summary>
        protected Dictionary<string, string> _dicFibuCharProperties = new Dictionary<string, string>();
        protected Dictionary<string, int> _dicFibuIntProperties = new Dictionary<string, int>();
        protected Dictionary<string, string> _dicFibuXmlProperties = new Dictionary<string, string>();

        private string _sBririvanIniPath = string.Empty;
        private string _sSNIniPath = string.Empty;
        private string _sBririvanConnStr = string.Empty;

        /// <summary>
        /// Only stores the three values. No connection is opened here.
        /// </summary>
        public virtual void Initialize(string sBririvanIniPath, string sSNIniPath, string sBririvanConnStr)
        {
             _sBririvanIniPath = sBririvanIniPath;
            _sSNIniPath = sSNIniPath;
            _sBririvanConnStr = sBririvanConnStr;
        }
                
        /// <summary>
        /// Ermittelt über die propertys auf die SYSPARA zugreift anfangswerte für alle für den aktuellen Fibu relevanten einstellungen.
        /// </summary>
        /// <param name="propertys">Eine Property ist eine Struktur welche die zuzugreifenden Section ID (SysparaId) und den Namen des intstellungsparameters) der eigentlichen funktion enthält.</param>
        protected void GetPropertys(PropertyItem[] propertys)
        {
            // GetProperty reads through _con, so the connection is open only for the duration of
            // this loop.
            this.OpenCon();
            foreach (PropertyItem pi in propertys)
            {
                GetProperty(pi.Section, pi.Property, pi.Default);
            }
            this.CloseCon();
        }

        /// <summary>
        /// Ermittelt über die übergebene Section id in Kombination mit property ein wert für die jeweilige eigenschaft der instanz.
        /// </summary>
        /// <param name="sPropertyId">Die Section id der instantz.</param>
        /// <param name="sProperty">Der eigenschaftsname.</param>
        /// <param name="sDefault">Der Defaultwert welcher in bririvan.ini gesucht wird.</param>
        protected void GetProperty(string sSection, string sProperty, string sDefault)
        {
            if (string.IsNullOrEmpty(sSection))
            {
                throw new ArgumentException("Parameter : Section darf nicht 'null' oder 'Empty' sein.");
            }
            if (string.IsNullOrEmpty(sProperty))
            {
                throw new ArgumentException("Parameter : Property darf nicht 'null' oder 'Empty' sein.");
            }
            // For example, section "LOGIN" and property "DSN" give the key "LOGIN_DSN".
            var sDictionaryKey = sSection + "_" + sProperty;
            // A key found in any dictionary is not reloaded, so each setting is read at most once
            // per instance.
            if (!_dicFibuCharProperties.ContainsKey(sDictionaryKey) && !_dicFibuIntProperties.ContainsKey(sDictionaryKey) && !_dicFibuXmlProperties.ContainsKey(sDictionaryKey))
            {
                int? intWert = null;
                string charWert = String.Empty;
                string textValue = String.Empty;
                // The database lookup uses only the property name, so two sections with the same
                // property name read the same SYSPARA_ row. A failed lookup leaves all three
                // values empty.
                LoadSysPara(sProperty, ref intWert, ref charWert, ref textValue, this._con);
                if (!String.IsNullOrEmpty(charWert))
                {
                    this._dicFibuCharProperties[sDictionaryKey] = charWert;
                }
                if (intWert != null)
                {
                    this._dicFibuIntProperties[sDictionaryKey] = (int)intWert;
                }
                if (!String.IsNullOrEmpty(textValue))
                {
                    this._dicFibuXmlProperties[sDictionaryKey] = textValue;
                }
            }
            // The ini fallback runs only when the database gave no non-empty value. Its result is
            // stored as a string even when it is empty, which ends further lookups for this key.
            if (!_dicFibuCharProperties.ContainsKey(sDictionaryKey) && !_dicFibuIntProperties.ContainsKey(sDictionaryKey) && !_dicFibuXmlProperties.ContainsKey(sDictionaryKey))
            {
                var sValue = CHelpFunctions.GetValueFromBririvanIni(sSection, sProperty, sDefault, this._sBririvanIniPath);
                this._dicFibuCharProperties[sDictionaryKey] = sValue;
            }
        }        

        /// <summary>
        /// Setze Eigenschaft und Wert in SYSPARA Tabelle. Fügt diese ein, falls noch nicht vorhanden oder aktualisiert schon bestehende.
        /// </summary>
        /// <param name="sProperty">Die zu schreibende eigenschaft.</param>
        /// <param name="nValue">Der neue wert in Integerdarstellung.</param>
        /// <returns>Gibt TRUE zurück falls das schreiben erfolgreich war, FALSE falls ein fehler auftrat.</returns>
        public bool SetProperty(string sProperty, int nValue)
        {
            // Because SaveSysPara replaces the row, storing an int writes CHAR_WERT and
            // XML_SETTINGS as empty strings. The cache dictionaries are not updated, so values
            // cached earlier on this instance stay in effect.
            return this.SaveSysPara(sProperty, nValue, null, null, _con);
        }

        /// <summary>
        /// Setze Eigenschaft und Wert in SYSPARA Tabelle. Fügt diese ein, falls noch nicht vorhanden oder aktualisiert schon bestehende.
        /// </summary>
        /// <param name="sProperty">Die zu schreibende eigenschaft.</param>
        /// <param name="sValue">Der neue Wert in Stringdarstellung.</param>
        /// <returns>Gibt TRUE zurück falls das schreiben erfolgreich war, FALSE falls ein fehler auftrat.</returns>
        public bool SetProperty(string sProperty, string sValue)
        {
            // Storing a string writes INT_WERT as 0 and XML_SETTINGS as empty.
            return this.SaveSysPara(sProperty, null, sValue, null, this._con);
        }

        // ------------------------------------------------------------------
        protected void OpenCon()
        {
            // Uses the connection string set by Initialize. An open failure is rethrown to the
            // caller.
            this._con = new System.Data.Odbc.OdbcConnection(_sBririvanConnStr);
            try
            {
                this._con.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //---------------------------------------------------------------------------
        protected void CloseCon()
        {
            // Requires that OpenCon has created _con.
            if (this._con.State == System.Data.ConnectionState.Open)
            {
                this._con.Close();
            }
        }

        //---------------------------------------------------------------------------
        // Einstellung aus Datenbank holen.
        protected Boolean LoadSysPara(String NameIn, ref Nullable<int> IntWertOut, ref String CharWertOut, ref string textValue, OdbcConnection con)
        {
            try
            {
                String sSQL = "SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = ?;";
                OdbcCommand cmd = new OdbcCommand(sSQL, con);
                cmd.Parameters.AddWithValue("", NameIn ?? String.Empty);
                OdbcDataReader dr = cmd.ExecuteReader();
                // Only the first matching row is read. Database nulls become null for the int and
                // empty strings for the two texts.
                if (dr.Read())
                {
                    if (dr.IsDBNull(0))
                        IntWertOut = null;
                    else
                        IntWertOut = (int)dr["INT_WERT"];

                    if (dr.IsDBNull(1))
                        CharWertOut = "";
                    else
                        CharWertOut = dr["CHAR_WERT"].ToString(); 

                    if (dr.IsDBNull(2))
                        textValue = "";
                    else
                        textValue = dr["XML_SETTINGS"].ToString(); 

                    dr.Close();
                    return true;
                }
                else
                {
                    // No row gives false with cleared outputs, which lets GetProperty fall through
                    // to the ini file.
                    IntWertOut = null;
                    CharWertOut = "";
                    textValue = "";

                    dr.Close();
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        //---------------------------------------------------------------------------
        // Eistellung speichern.
        protected Boolean SaveSysPara(String Name, Nullable<int> IntWert, String CharWert, String textWert, OdbcConnection con)
        {
            // Null inputs are stored as empty strings and as 0, never as database nulls.
            if (CharWert == null)
                CharWert = string.Empty;
            if (textWert == null)
                textWert = string.Empty;
            if (!IntWert.HasValue)
                IntWert = 0;
            try
            {
                // Opens the connection if it is closed and, on success, closes it at the end,
                // including when the caller had opened it.
                if (con.State == System.Data.ConnectionState.Closed)
                    try
                    {
                        con.Open();
                    }
                    catch (Exception)
                    {
                        throw new Exception("Fehler beim öffnen der Datenbank Verbindung.");
                    }

                // Alten Wert löschen.
                String SQL = "DELETE FROM SYSPARA_ WHERE NAME = ?;";
                OdbcCommand cmd1 = new OdbcCommand(SQL, con);
                cmd1.Parameters.AddWithValue("", Name ?? String.Empty);
                try
                {
                    // A failed delete is ignored. The insert below then decides the result.
                    cmd1.ExecuteNonQuery();
                }
                catch (Exception)
                { }

                // Neuen Wert anlegen.
                SQL = "INSERT INTO SYSPARA_ (NAME,INT_WERT,CHAR_WERT, XML_SETTINGS) VALUES (?,?,?,?);";
                OdbcCommand cmd = new OdbcCommand(SQL, con);
                cmd.Parameters.AddWithValue("", Name);
                cmd.Parameters.AddWithValue("", IntWert);
                cmd.Parameters.AddWithValue("", CharWert);
                cmd.Parameters.AddWithValue("", textWert);
                // Delete followed by insert acts as an upsert on NAME. An insert failure returns
                // false.
                cmd.ExecuteNonQuery();

                if (con.State == System.Data.ConnectionState.Open)
                    con.Close();

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }

    //***************************************************************************
    public class PropertyItem
    {
        private string _sSection =  string.Empty;
        public string Section 
        {
            get { return _sSection; }
        }        

        private string _sProperty = string.Empty;
        public string Property
        {
            get { return _sProperty; }
        }
        
        private string _sDefault = string.Empty;
        public string Default 
        {
            get { return _sDefault; }
        }

        /// <summary>
        /// Values are fixed at construction. The getters expose them read-only.
        /// </summary>
        public PropertyItem(string sSection, string sProperty, string sDefault)
        {
            _sSection = sSection;
            _sProperty = sProperty;
            _sDefault = sDefault;
        }
    }
    //***************************************************************************
}
