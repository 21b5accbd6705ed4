/*
 * Defines the settings objects used by the CSV connector and stores them per user in the database.
 * ColumnSetting maps a system column to a CSV column with numeric and length options, and its
 * static GetColumn resolves a column by name or by a Feld [n] placeholder. SAColumnSetting adds
 * Debitor and Kreditor account ranges as CKtoInterval objects. SettingsProfile carries display
 * attributes for a property grid. SaveAsProfile serializes the profile to XML and replaces its row
 * in SYS_CSV_PROFILES, keyed by name, user and type, and LoadAsProfile builds a profile from that
 * XML again. A user's standard profile name per profile type is kept separately in SYS_USER_PREF.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.IO;

using Dralalio.Context;
using common_cs.AppSettings;

using Dralalio.DB;

namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// The constructor sets only the caption and name, so Column stays null and ColIndex stays 0
    /// until assigned.
    /// </summary>
    public class ColumnDescription
    {
        private DataColumn _dcCol;
        private string _sColCaption;
        private string _sColName;
        private int _iColIndex;

        public DataColumn Column
        {
            get { return _dcCol; }
            set { _dcCol = value; }
        }

        public string ColCaption
        {
            get { return _sColCaption; }
            set { _sColCaption = value; }
        }

        public string ColName
        {
            get { return _sColName; }
            set { _sColName = value; }
        }

        public int ColIndex
        {
            get { return _iColIndex; }
            set { _iColIndex = value; }
        }

        public ColumnDescription(string sColCaption, string sColName)
        {
            _sColCaption = sColCaption;
            _sColName = sColName;
        }
    }

    /// <summary>
    /// An account number range whose bounds the import treats as inclusive. A new instance covers 0
    /// to 0.
    /// </summary>
    public class CKtoInterval
    {
        private long _iVon;
        private long _iBis;

        /// <summary>
        /// ReadOnly(true) only locks the bound in a property grid; code can still set it.
        /// </summary>
        [DisplayName("Von"), Description("Gibt den Beginn des Nummernbereichs an."),
        ReadOnly(true)]
        public long Von
        {
            get { return _iVon; }
            set { _iVon = value; }
        }

        [DisplayName("Bis"), Description("Gibt das Ende des Nummernbereichs an."),
        ReadOnly(true)]
        public long Bis
        {
            get { return _iBis; }
            set { _iBis = value; }
        }
    }

#region SAColumnSetting-Klasse

    /// <summary>
    /// erweitert die <see cref="ColumnSetting"/>-Klasse um die Kontenkreise.
    /// </summary>
    public class SAColumnSetting : ColumnSetting
    {
        /// <summary>
        /// Both ranges are created together with the setting, so a new SAColumnSetting starts with
        /// two 0 to 0 ranges rather than null.
        /// </summary>
        private CKtoInterval _Debitor = new CKtoInterval();
        private CKtoInterval _Kreditor = new CKtoInterval();

        /// <summary>
        /// Eigenschaft, welche den Kontenkreis für Debitor-Konten enthält.
        /// </summary>
        [DisplayName("Debitoren"), Description("Gibt den Kontenkreis für Debitor-Konten an."),
        TypeCastContainer(typeof(NestedClass)),
        ReadOnly(true)]
        public CKtoInterval Debitor
        {
            get { return _Debitor; }
            set { _Debitor = value; }
        }

        /// <summary>
        /// Eigenschaft, welche den Kontenkreis für Kreditor-Konten enthält.
        /// </summary>
        [DisplayName("Kreditoren"), Description("Gibt den Kontenkreis für Kreditor-Konten an."),
        TypeCastContainer(typeof(NestedClass)),
        ReadOnly(true)]
        public CKtoInterval Kreditor
        {
            get { return _Kreditor; }
            set { _Kreditor = value; }
        }
    }

#endregion

    /// <summary>
    /// XmlInclude lets XmlSerializer write and read SAColumnSetting objects where a ColumnSetting
    /// is declared, such as in a list of settings.
    /// </summary>
    [XmlInclude(typeof(ColumnSetting))]
    [XmlInclude(typeof(SAColumnSetting))]
    public class ColumnSetting : ICloneable
    {
        private string _sSystemColumnName;
        private string _sSystemColumnCaption;
        private string _sCSVColumnName;
        private bool _bIsNumeric;
        private int _iColumnLength;

        /// <summary>
        /// Ermöglicht den Zugriff auf den Feldnamen im System.
        /// </summary>
        [Browsable(true)]
        public string SystemColumnName
        {
            get { return _sSystemColumnName; }
            set { _sSystemColumnName = value; }
        }

        /// <summary>
        /// Feldbezeichnung in der Stammdatenverwaltung des Systems.
        /// </summary>
        [DisplayName("DB-Feldname"), Description("Feldbezeichnung in der Stammdatenverwaltung des Systems.")]
        public string SystemColumnCaption
        {
            get { return _sSystemColumnCaption; }
            set { _sSystemColumnCaption = value; }
        }

        /// <summary>
        /// Feldbezeichnung in der CSV-Datei.
        /// </summary>
        [DisplayName("CSV-Feldname"), Description("Feldbezeichnung in der CSV-Datei.")]
        public string CSVColumnName
        {
            get { return _sCSVColumnName; }
            set { _sCSVColumnName = value; }
        }

        /// <summary>
        /// bestimmt, ob das Feld der CSV-Datei numerisch ist.
        /// </summary>
        [DisplayName("Numerisch"), Description("Datentyp des Feldes der CSV-Datei.")]
        public bool IsNumeric
        {
            get { return _bIsNumeric; }
            set { _bIsNumeric = value; }
        }

        /// <summary>
        /// bestimmt die maximale Länge des Feldes der CSV-Datei.
        /// </summary>
        [DisplayName("Länge"), Description("Maximale Zeichenkettenlänge des Feldes der CSV-Datei.")]
        public int ColumnLength
        {
            get { return _iColumnLength; }
            set { _iColumnLength = value; }
        }

        /// <summary>
        /// Diese Eigenschaft versetzt den Benutzer in die Lage, eine Spalte anzufordern unter der
        /// IHM bekannter Bezeichnung (=Fibu-Spalt) oder einem Joker (=Spalte X).
        /// </summary>
        public static DataColumn GetColumn(string sColumnName, DataColumnCollection cols)
        {
            // The exact name is tried first. The DataColumnCollection string indexer returns null
            // for an unknown name, which leads to the placeholder fallback.
            DataColumn col = cols[sColumnName];
            if (col == null)
            {
                // The pattern is not anchored, so any name containing e.g. Feld [3] selects
                // cols[3], the fourth column by zero-based position. An index beyond the column
                // count throws IndexOutOfRangeException rather than returning null. A name that
                // matches neither way returns null.
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(sColumnName, @"Feld \[(\d+)\]");
                if (m.Success)
                    col = cols[System.Convert.ToInt32(m.Groups[1].Value)];
            }
            return col;
        }

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone is shallow. A cloned SAColumnSetting shares its Debitor and Kreditor
            // objects with the original, so changing a bound on one changes both.
            return this.MemberwiseClone();
        }

        #endregion
    }


    /// <summary>
    /// The attributed properties are what a property grid shows for editing. ProfType is hidden
    /// there; it is part of the database key and its name is passed to the base class.
    /// </summary>
    public class SettingsProfile : CPropertiesViewBuilder
	{
        #region Profiltypen der Enumeration

        /// <summary>
        /// Aufzählung verschiedener möglicher Profile (für verschiedene Datentypen).
        /// </summary>
        public enum ProfileType
        {
            /// <summary>
            /// Nichts.
            /// </summary>
            NONE = 0,
            /// <summary>
            /// Sachkonten.
            /// </summary>
            SK_EXPORT = 1,
            /// <summary>
            /// Personenkonten.
            /// </summary>
            PK_EXPORT = 2,
            /// <summary>
            /// Buchungen.
            /// </summary>
            BW_EXPORT = 3,

            /// <summary>
            /// Sachkonten.
            /// </summary>
            SK_IMPORT = 4,
            /// <summary>
            /// Personenkonten.
            /// </summary>
            PK_IMPORT = 5
        }

        #endregion


        /// <summary>
        /// Name des aktuell geladenen Profils.
        /// </summary>
        private string _sProfilName;

        /// <summary>
        /// Kommentar zum aktuell geladenen Profil.
        /// </summary>
		private string _Comment;

        /// <summary>
        /// Datentyp des aktuell geladenen Profils.
        /// </summary>
        private ProfileType _ProfType;

        [DisplayName("Titel"),
        Category("Profildaten"),
        Description("Titel des aktuellen Profils.")]
        public string ProfilName
        {
            get { return _sProfilName; }
            set { _sProfilName = value; }
        }
        [DisplayName("Kommentar"),
        Category("Profildaten"),
        Description("Kommentar zum aktuellen Profil.")]
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }
        [Browsable(false)]
        public ProfileType ProfType
        {
            get { return _ProfType; }
            set { _ProfType = value; }
        }

        /// <summary>
        /// Returns only WERT and discards XML_SETTINGS.
        /// </summary>
        private static string LoadUserSetting(string UserID, string Key, string sConnStrUD)
        {
            string sValue;
            string textValue;
            LoadUserSetting(UserID, Key, out sValue, out textValue, sConnStrUD);
            return sValue;
        }

        /// <summary>
        /// Both outputs start empty, so a missing row, or a database error after its message box,
        /// yields empty strings instead of null.
        /// </summary>
        private static void LoadUserSetting(string UserID, string Key, out string sValue, out string textValue, string sConnStrUD)
        {
            sValue = "";
            textValue = "";

            try
            {
                string sSql = "SELECT WERT, XML_SETTINGS FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?;";
                using (System.Data.Odbc.OdbcConnection sqlConn = new System.Data.Odbc.OdbcConnection(sConnStrUD))
                {
                    sqlConn.Open();
                    System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(sSql, sqlConn);
                    // ODBC binds ? parameters by position, so these calls must follow the order
                    // KUERZEL, SCHLUESSEL; the empty names are not used.
                    cmd.Parameters.AddWithValue("", UserID ?? String.Empty);
                    cmd.Parameters.AddWithValue("", Key ?? String.Empty);
                    System.Data.Odbc.OdbcDataReader odbcDataReader = cmd.ExecuteReader();

                    // If several rows match, the values of the last row read are returned.
                    while (odbcDataReader.Read())
                    {
                        sValue = odbcDataReader["WERT"].ToString();
                        textValue = odbcDataReader["XML_SETTINGS"].ToString();
                    }

                    odbcDataReader.Close();
                }
            }
            catch (Exception exc)
            {
                // Errors are only shown and then swallowed; the caller gets the empty defaults.
                MessageBox.Show(String.Format("ComVar.LoadUserSetting(\"{0}\",\"{1}\")", UserID, Key) + "\r\n\r\n" + exc.Message, "Fehler",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private static void SaveUserSetting(string UserID, string Key, string Value, string sConnStrUD)
        {
            SaveUserSetting(UserID, Key, Value, null, sConnStrUD);
        }

        private static void SaveUserSetting(string UserID, string Key, string Value, string textValue, string sConnStrUD)
        {
            // Null values become empty strings before either statement runs.
            if (Value == null)
                Value = String.Empty;
            if (textValue == null)
                textValue = String.Empty;

            // Arbeitsversion
            try
            {	// bestehende Einträge löschen
                // The row for this user and key is deleted and then inserted anew on the same
                // connection, so saving overwrites any earlier value.
                string sSql = "DELETE FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?;";
                using (System.Data.Odbc.OdbcConnection sqlConn = new System.Data.Odbc.OdbcConnection(sConnStrUD))
                {
                    sqlConn.Open();
                    System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(sSql, sqlConn);
                    cmd.Parameters.AddWithValue("", UserID ?? String.Empty);
                    cmd.Parameters.AddWithValue("", Key ?? String.Empty);
                    cmd.ExecuteNonQuery();

                    // nötigenfalls neue einfügen
                    sSql = "INSERT INTO SYS_USER_PREF (KUERZEL,SCHLUESSEL,WERT,XML_SETTINGS) VALUES (?,?,?,?);";
                    cmd = new System.Data.Odbc.OdbcCommand(sSql, sqlConn);
                    // Four positional parameters in the column order KUERZEL, SCHLUESSEL, WERT,
                    // XML_SETTINGS.
                    cmd.Parameters.AddWithValue("", UserID);
                    cmd.Parameters.AddWithValue("", Key);
                    cmd.Parameters.AddWithValue("", Value);
                    cmd.Parameters.AddWithValue("", textValue);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                // The error is shown and swallowed, so callers cannot tell that the save failed.
                MessageBox.Show(String.Format("ComVar.SaveUserSetting(\"{0}\",\"{1}\",\"{2}\")", UserID, Key, Value) + "\r\n\r\n" + exc.Message, "Fehler",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
		/// Bestimmt die Dokumenteigenschaften aller bearbeitbaren Eigenschaften die dem object gerecht werden.
		/// </summary>
		/// <param name="type">Speicherart der zu bearbeitenden Eigenschaften.</param>
        /// <param name="profType">Profiltyp für welchen der Dialog gestellt werden soll.</param>
		public SettingsProfile(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, StorageType type, string sProfileName, ProfileType profType) :
            base(systemContext, userContext, mandantenContext, type, profType.ToString())
		{
            // The base class receives the type's enum name, e.g. PK_IMPORT. The name and type set
            // here are what SaveAsProfile checks before saving.
            _sProfilName = sProfileName;
            _ProfType = profType;
		}

        /// <summary>
		/// PARAMETERLOSER CONSTRUCTOR DARF NICHT ENTFERNT WERDEN. NUR FÜR SERIALIZING!!
		/// </summary>
        public SettingsProfile()
		{
        }

        public static string GetStdProfileName(string sKuerzel, ProfileType type, string sConnStrUD)
        {
            // The enum name, e.g. PK_IMPORT, serves as the key. The result is an empty string when
            // no standard profile is stored.
            string value = LoadUserSetting(sKuerzel, type.ToString(), sConnStrUD);

            return value;
        }

        public static void SetStdProfileName(string sKuerzel, ProfileType type, string sProfName, string sConnStrUD)
        {
            // Only WERT is filled; XML_SETTINGS is written as an empty string.
            SaveUserSetting(sKuerzel, type.ToString(), sProfName, sConnStrUD);
        }

        public static void DeleteProfile(string sKuerzel, string sName, ProfileType type, string sBririvanDSN)
        {
            DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter daCSV = new DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter();
            daCSV.Connection = new System.Data.Odbc.OdbcConnection(sBririvanDSN);

            DsCSVProfile.SYS_CSV_PROFILESDataTable dtCSV = new DsCSVProfile.SYS_CSV_PROFILESDataTable();
            // FillByPK takes name, user and type in that order. Only the first matching row is
            // deleted, and Update sends the deletion; nothing changes when no row matches.
            if (daCSV.FillByPK(dtCSV, sName, sKuerzel, (int)type) > 0)
            {
                dtCSV.Rows[0].Delete();
                daCSV.Update(dtCSV);
            }

            daCSV.Connection.Close();
        }

        /// <summary>
		/// Serialisiert das aktuelle Profil und speichert es in der Datenbank.
		/// </summary>
		/// <param name="sKuerzel">Kürzel des Benutzers.</param>
		public bool SaveAsProfile(string sKuerzel, int iMandNr, int iKanzleiNr)
		{
            // The system context supplies the connection string used below. Without it the save
            // throws instead of returning false.
            if (_SystemContext == null)
            {
                throw new Exception("Fehler beim Speichern des Profils! Beschreibung: Das CSystemContext-Objekt wurde nicht gesetzt!");
            }

            // Name and type are part of the row key, so both are needed; a missing one gives a
            // message and false.
            if (_ProfType == ProfileType.NONE || string.IsNullOrEmpty(_sProfilName))
            {
                MessageBox.Show("Fehler beim Speichern des Profils!\nDer Profiltyp wurde nicht gesetzt.");
                return false;
            }

            // Profil serialisieren
			Type objType = this.GetType();
			StringWriter stringWriter = new StringWriter();
            
            // Only the properties GetProperties returns for StorageType.PROFILE are serialized. A
            // null serializer ends the save with false before the database is touched.
            XmlSerializer serWrite = GetSerializer(objType, GetProperties(objType, StorageType.PROFILE, false));
            if (serWrite == null)
                return false;

            serWrite.Serialize(stringWriter, this);
			string strTmp = stringWriter.ToString();

            DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter daCSV = new DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter();
            daCSV.Connection = new System.Data.Odbc.OdbcConnection(_SystemContext.DBContext.ConnStrUD);

            DsCSVProfile.SYS_CSV_PROFILESDataTable dtCSV = new DsCSVProfile.SYS_CSV_PROFILESDataTable();
            // An existing row with the same name, user and type is marked deleted in the same
            // table as the new row, so the single Update call below sends both the delete and the
            // insert.
            if (daCSV.FillByPK(dtCSV, _sProfilName, sKuerzel, (int)_ProfType) > 0)
            {
                DsCSVProfile.SYS_CSV_PROFILESRow rCSV = (DsCSVProfile.SYS_CSV_PROFILESRow)dtCSV.Rows[0];
                rCSV.Delete();
            }

            DsCSVProfile.SYS_CSV_PROFILESRow rNew = dtCSV.NewSYS_CSV_PROFILESRow();
            rNew.NAME = _sProfilName;
            rNew.KUERZEL = sKuerzel;
            rNew.TYPE = (int)_ProfType;
            rNew.BESCHREIBUNG = _Comment;
            // Client and office numbers come from the caller and are stored with the row, but they
            // are not part of the lookup key.
            rNew.MAND_NR = iMandNr;
            rNew.KANZLEI_NR = iKanzleiNr;
            rNew.XML_SETTINGS = strTmp;

            dtCSV.AddSYS_CSV_PROFILESRow(rNew);
            daCSV.Update(dtCSV);
            daCSV.Connection.Close();

            return true;
		}

        /// <summary>
        /// Lädt ein gespeichertes Profil aus der Datenbank.
        /// </summary>
        public static SettingsProfile LoadAsProfile(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext, Type objType, string sName, SettingsProfile.ProfileType profType)
		{
			string strTmp = null;

            // The property list comes from objType, the type expected to be described by the
            // stored XML.
            List<PropertyInfo> list = GetProperties(objType, StorageType.PROFILE, false);

            DsCSVProfile.SYS_CSV_PROFILESDataTable dtCSV = new DsCSVProfile.SYS_CSV_PROFILESDataTable();
            DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter daCSV = new DsCSVProfileTableAdapters.SYS_CSV_PROFILESTableAdapter();
            daCSV.Connection = new System.Data.Odbc.OdbcConnection(systemContext.DBContext.ConnStrUD);
            // The user abbreviation is taken from userContext, so only that user's profiles are
            // found.
            daCSV.FillByPK(dtCSV, sName, userContext.StrKuerzel, (int)profType);

            if (dtCSV.Rows.Count > 0)
                strTmp = dtCSV[0].XML_SETTINGS;

            daCSV.Connection.Close();

            // A missing row or an empty XML value gives null rather than an exception.
            if (string.IsNullOrEmpty(strTmp))
				return null;

            // The explicit cast throws if the object built for objType is not a SettingsProfile.
            SettingsProfile retVal = (SettingsProfile)LoadAsCompoundFromXML(systemContext, userContext, mandantenContext, objType, strTmp, list);
            return retVal;
        }
	}
}
