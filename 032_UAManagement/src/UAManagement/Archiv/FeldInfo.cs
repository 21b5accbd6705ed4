/*
 * Models archive index fields and their helper records, including layout coordinates, field type
 * flags, list entries and dependencies between fields. Two comparers order FeldInfo lists, either
 * by position (row, then column) or by name. SystemArcField runs ODBC commands against the
 * SYS_ARC_FELDER table, reading and writing SystemArcFieldInfo rows, with MySQL-specific quoting
 * of the SYSTEM column. FeldInfoExt builds on FeldInfo and can be filled from a Feldbeschreibung
 * or copied from an existing FeldInfo. FeldInfo.Clone gives callers a copy whose list, tree and
 * description entries can change without touching the original.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dralalio.Context;
using UAManagement.Archiv.AROFieldFunction;

namespace UAManagement.Archiv
{

    #region FELDINFOSORTER

    /// <summary>
    /// Sorts fields in reading order: first by the top coordinate YA, then by the left coordinate
    /// XA. For example, a field at XA=10, YA=5 comes before one at XA=2, YA=7, because YA decides
    /// first.
    /// </summary>
    public class FeldInfoSorter : IComparer<FeldInfo>
    {
        // Compare is provided as required by the IComparer interface.
        public int Compare(FeldInfo x, FeldInfo y)
        {
            // Null entries sort after every non-null entry, and two nulls count as equal.
            if (x == null && y == null)
                return 0;
            if (x == null)
                return 1;
            if (y == null)
                return -1;

            // The runtime types must match exactly, so mixing a FeldInfo with a FeldInfoExt in one
            // list makes the sort throw.
            if (x.GetType() != y.GetType())
                throw new ArgumentException("Ungültiger Vergleich");

            FeldInfo info1, info2;
            info1 = x;
            info2 = y;

            // Equal YA and XA return 0, so fields at the same position keep no defined order
            // relative to each other.
            if (info1.YA == info2.YA)
            {
                if (info1.XA == info2.XA)
                {
                    return 0;
                }
                else
                {
                    if (info1.XA < info2.XA)
                        return -1;
                    else
                        return 1;
                }
            }
            else
            {
                if (info1.YA < info2.YA)
                    return -1;
                else
                    return 1;
            }
        }
    }

    /// <summary>
    /// Sorts fields alphabetically by Name, using the same rules as FeldInfoSorter for nulls and
    /// for mismatched runtime types.
    /// </summary>
    public class FeldInfoSorterABC : IComparer<FeldInfo>
    {
        // Compare is provided as required by the IComparer interface.
        public int Compare(FeldInfo x, FeldInfo y)
        {
            if (x == null && y == null)
                return 0;
            if (x == null)
                return 1;
            if (y == null)
                return -1;

            if (x.GetType() != y.GetType())
                throw new ArgumentException("Ungültiger Vergleich");

            FeldInfo info1, info2;
            info1 = x;
            info2 = y;

            // string.CompareTo is culture-sensitive, and the Name of x must be non-null for this
            // call to succeed.
            return info1.Name.CompareTo(info2.Name);
        }
    }

    #endregion FELDINFOSORTER

    #region SYSTEM_ARC_FELDER

    /// <summary>
    /// Static data-access helpers for SYS_ARC_FELDER, where each row is keyed by UID and tagged
    /// with a TYPE value in the SYSTEM column.
    /// </summary>
    public class SystemArcField
    {
        public enum TYPE : int
        {
            /// <summary>
            /// ALL is never stored in a row; IsSystemArcField treats it as "no filter on SYSTEM".
            /// </summary>
            ALL = 0,
            /// <summary>
            /// Feld aus der Tabelle IDX_SYS. die im technischen Schlagwortkatalog angezeigt werden
            /// </summary>
            SYS_SUCHTAB_COLUMN_NAME = 1,
            /// <summary>
            /// Feld aus alten Archiv
            /// </summary>
            OLD_ARC_COLUMN_NAME = 2,
            /// <summary>
            /// in der FIBUS über WF angesetzte Index-Felder
            /// </summary>
            STD_FIBU_IDX_FELD = 3,
            /// <summary>
            /// Erfassungsfeld
            /// </summary>
            ERF_IDX_FELD = 4
        }

        #region CRUD-Actions

        /// <summary>
        /// aktualisiert eine Eintrag
        /// </summary>
        /// <param name="sUID">zu aktualisierende Feldname mit Hilfe der UID</param>
        /// <param name="sysArcFieldInfo">das Verwaltungsinfo der Suchtabellenfelder</param>
        public static void UpdateSystemArcFieldInfo(string
            sUID,
            SystemArcFieldInfo sysArcFieldInfo,
            System.Data.Odbc.OdbcConnection conn,
           DBType dbType)
        {
            string sComText;
            // On MySQL the SYSTEM column name is wrapped in backticks so the server reads it as an
            // identifier; other databases get it unquoted.
            if (dbType == DBType.MYSQL)
                sComText = "update SYS_ARC_FELDER set UID=?,CAPTION=?,ART=?,INDEX_BEZ=?,`SYSTEM`=? where UID=?";
            else
                sComText = "update SYS_ARC_FELDER set UID=?,CAPTION=?,ART=?,INDEX_BEZ=?,SYSTEM=? where UID=?";

            // ODBC binds '?' markers by position, not by name, so the parameters below must be
            // added in exactly the order the markers appear in the SQL text.
            System.Data.Odbc.OdbcCommand comAddField = new System.Data.Odbc.OdbcCommand(sComText, conn);

            // The new UID comes from sysArcFieldInfo, and the row to change is picked by sUID, the
            // last parameter, so this update can also rename a row's key.
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.UID);
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.CAPTION);
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.ART);
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.INDEX_BEZ);
            // The TYPE enum is stored as its integer value in SYSTEM.
            comAddField.Parameters.AddWithValue("", (int)sysArcFieldInfo.SysArcFeldType);
            comAddField.Parameters.AddWithValue("", sUID);

            // The number of affected rows is not checked, so an update whose sUID matches no row
            // finishes without any sign of it.
            comAddField.ExecuteNonQuery();

        }

        /// <summary>
        /// hinzufügt einenen Eintrag
        /// </summary>
        /// <param name="sysArcFieldInfo">das Verwaltungsinfo der Suchtabellenfelder</param>
        public static void AddSystemArcFieldInfo(SystemArcFieldInfo sysArcFieldInfo,
            System.Data.Odbc.OdbcConnection conn,
           DBType dbType)
        {
            string sComText;
            // Uses the same backtick rule as the update so that SYSTEM is accepted as a column
            // name on MySQL.
            if (dbType == DBType.MYSQL)
                sComText = "insert into SYS_ARC_FELDER(UID,CAPTION,ART,INDEX_BEZ,`SYSTEM`) values (?,?,?,?,?)";
            else
                sComText = "insert into SYS_ARC_FELDER(UID,CAPTION,ART,INDEX_BEZ,SYSTEM) values (?,?,?,?,?)";

            System.Data.Odbc.OdbcCommand comAddField = new System.Data.Odbc.OdbcCommand(sComText, conn);

            // The parameter order follows the column list UID, CAPTION, ART, INDEX_BEZ, SYSTEM.
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.UID);
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.CAPTION);
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.ART);
            comAddField.Parameters.AddWithValue("", sysArcFieldInfo.INDEX_BEZ);
            comAddField.Parameters.AddWithValue("", (int)sysArcFieldInfo.SysArcFeldType);

            comAddField.ExecuteNonQuery();

        }

        /// <summary>
        /// löscht einenen Eintrag
        /// </summary>
        /// <param name="sFieldUID">der zu löchende Feldname</param>
        public static void DeleteSystemArcFieldInfo(string sFieldUID,
            System.Data.Odbc.OdbcConnection conn,
            DBType dbType)
        {
            // Deletes every row whose UID equals sFieldUID; if no row matches, nothing is removed
            // and no error is raised.
            System.Data.Odbc.OdbcCommand comDelField = new System.Data.Odbc.OdbcCommand("delete from SYS_ARC_FELDER where UID=?", conn);

            comDelField.Parameters.AddWithValue("", sFieldUID);
            comDelField.ExecuteNonQuery();
        }

        /// <summary>
        /// liefert das SystemArcFieldInfo(Verwaltungsinfos der Suchtabellenfelder) zu einem bestimmten Datenbanktabellenfeldname.
        /// </summary>
        /// <param name="sFieldUID"> der gefragter Datenbanktabellenfeldname</param>
        /// <returns>SystemArcFieldInfo(Verwaltungsinfo von der Suchtabellenfeld) zu einem bestimmten Datenbanktabellenfeldname.</returns>
        public static SystemArcFieldInfo GetSystemArcFieldInfo(string sFieldUID,
            System.Data.Odbc.OdbcConnection conn,
            DBType dbType)
        {
            // Stays null when no row has the requested UID, so callers must check the result for
            // null.
            SystemArcFieldInfo sysArcFieldInfo = null;
            using (System.Data.Odbc.OdbcCommand comChkTib = new System.Data.Odbc.OdbcCommand
                    ("select * from SYS_ARC_FELDER where SYS_ARC_FELDER.UID=?", conn))
            {
                comChkTib.Parameters.AddWithValue("", sFieldUID);
                using (System.Data.Odbc.OdbcDataReader readChkTib = comChkTib.ExecuteReader())
                {
                    // Only the first matching row is read; any further rows with the same UID are
                    // ignored.
                    if (readChkTib.Read() == true)
                    {
                        sysArcFieldInfo = new SystemArcFieldInfo();
                        // The direct casts need ART and SYSTEM to come back from the driver as
                        // boxed Int32 values; a NULL or a different numeric type throws
                        // InvalidCastException.
                        sysArcFieldInfo.ART = (int)readChkTib["ART"];
                        sysArcFieldInfo.CAPTION = readChkTib["CAPTION"].ToString();
                        sysArcFieldInfo.UID = readChkTib["UID"].ToString();
                        sysArcFieldInfo.SysArcFeldType = (SystemArcField.TYPE)readChkTib["SYSTEM"];
                        sysArcFieldInfo.INDEX_BEZ = readChkTib["INDEX_BEZ"].ToString();
                    }
                }
            }
            return sysArcFieldInfo;
        }

        #endregion CRUD-Actions

        #region FUNCTIONS




        /// <summary>
        /// ermittelt, ob einen Datenbanktabellenfeldname in der Tabelle SYS_ARC_FELDER enthalten ist.
        /// </summary>
        /// <param name="sFieldUID">gefragter Datenbanktabellenfeldname</param>
        /// <param name="systemTyp">welcher typ</param>
        /// <returns>True wenn der Datenbanktabellenfeldname in der Tabelle SYS_ARC_FELDER enthalten ist.</returns>
        public static bool IsSystemArcField(string sFieldUID,
            System.Data.Odbc.OdbcConnection conn,
            FIBU fibu,
            DBType dbType, TYPE systemTyp = TYPE.ALL)
        {
            // Counts the rows with this UID; when systemTyp is not ALL, the count is also limited
            // to that SYSTEM value.
            string sComText = "select count(*) from SYS_ARC_FELDER where SYS_ARC_FELDER.UID=?";
            if (systemTyp != TYPE.ALL)
            {
                // The enum is written into the SQL as its integer, for example TYPE.ERF_IDX_FELD
                // becomes " and SYSTEM=4".
                if (dbType == DBType.MYSQL)
                    sComText = sComText + string.Format(" and `SYSTEM`={0}", (int)systemTyp);
                else
                    sComText = sComText + string.Format(" and SYSTEM={0}", (int)systemTyp);
            }

            using (System.Data.Odbc.OdbcCommand comChkTib = new System.Data.Odbc.OdbcCommand(sComText, conn))
            {
                comChkTib.Parameters.AddWithValue("", sFieldUID);
                object oCount = comChkTib.ExecuteScalar();
                int count = 0;
                // The count is turned into a string and parsed because ODBC drivers may return it
                // as different numeric types; a null or unparsable result counts as "not found".
                bool bRet = oCount != null && int.TryParse(oCount.ToString(), out count) && count > 0;

                if (bRet == true)
                {
                    // Even when the UID is found in the table, these names, compared in upper
                    // case, only count as system fields for FIBU.ADATA. For example, "Netto" under
                    // any other FIBU returns false.
                    switch (sFieldUID.ToUpper())
                    {
                        case "BELEGNUMMER":
                        case "BELEGDATUM":
                        case "EING.DATUM":
                        case "FÄLLIGKEIT":
                        case "NETTO":
                        case "BRUTTO":
                        case "SA":
                        case "N-T":
                        case "RA":
                        case "SK-%":
                        case "SKONTOABZUG":
                        case "SK-T":
                        case "SK-FRIST":
                        case "MW1":
                        case "MWST-BETRAG 1":
                        case "MW2":
                        case "MWST-BETRAG 2":
                        case "MW":
                        case "BANKKONTO":
                        case "BLZ":
                        case "VERWENDUNGSZWECK":
                        case "WKZ":
                        case "BKZ":
                        case "ZKZ":
                        case "G-KONTO":
                        case "BUCHUNGSTEXT":
                        case "BELEGFELD1":
                        case "BELEGFELD2":
                        case "KST":
                        case "KTR":
                        case "BELEG/2":
                        case "AUFTRAGSNUMMER":
                        case "AUFTR.NR.":
                        case "BETRIEB":
                            if (fibu != FIBU.ADATA)
                                bRet = false;
                            break;
                    }
                }
                return bRet;
            }//using
        }

        /// <summary>
        /// An instance carries no state; all the functionality lives in the static members.
        /// </summary>
        public SystemArcField()
        {
        } 
        #endregion FUNKTIONS
    }


    /// <summary>
    /// Holds one SYS_ARC_FELDER row; SysArcFeldType corresponds to the SYSTEM column.
    /// </summary>
    public class SystemArcFieldInfo
    {

        #region Felder

        private SystemArcField.TYPE _SysArcFeldType;
        public SystemArcField.TYPE SysArcFeldType
        {
            get
            {

                return _SysArcFeldType;

            }

            set
            {

                _SysArcFeldType = value;

            }

        }

        public string UID { get; set; }
        public string CAPTION { get; set; }
        public int ART { get; set; }
        public string INDEX_BEZ { get; set; } 
        #endregion Felder
    }

    #endregion SYSTEM_ARC_FELDER

    #region FIELDINPUTMASK

    /// <summary>
    /// Holds the configuration of an input mask as an array of field elements; Fields is null until
    /// it is assigned.
    /// </summary>
    public class FieldInputMaskConfig
    {
        #region Fields

        public FieldElement[] Fields { get; set; }

        #endregion Fields
    }

    [DebuggerDisplay("Name = {Name} Label = {Label} Visible = {Visible}")]
    public class FieldElement
    {
        #region Fields

        /// <summary>
        /// XA/YA and XE/YE hold the element's layout coordinates as plain integers, with no checks
        /// on their range.
        /// </summary>
        public string Name { get; set; }
        public string Label { get; set; }
        public int XA { get; set; }
        public int YA { get; set; }
        public int XE { get; set; }
        public int YE { get; set; }
        public int TabIndex { get; set; }
        public bool Visible { get; set; }
        /// <summary>
        /// Enabled starts as true, unlike Visible, which starts as false (the bool default) until
        /// it is set.
        /// </summary>
        bool _Enabled = true;

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
        #endregion Fields
    }

    #endregion FIELDINPUTMASK

    /// <summary>
    /// A flat data record for a workflow field; it has its own copies of the layout, type and list
    /// values rather than a reference to a FeldInfo.
    /// </summary>
    public class WFFieldInfo
    {
        public string ARO { get; set; }
        /// <summary>
        /// IsActive starts as true, so new entries are active unless a caller turns them off.
        /// </summary>
        private bool _IsActive = true;
        public bool IsActive
        {
            get
            {
                return _IsActive;

            }
            set
            {
                _IsActive = value;
            }
        }
        public string ARCFIELD { get; set; }
        public string FeldID { get; set; }
        public string Name { get; set; }
        public int XA { get; set; }
        public int YA { get; set; }
        public int XE { get; set; }
        public int YE { get; set; }
        public int ART { get; set; }
        public int EXT_ART { get; set; }
        public string VALUE { get; set; }
        public string Label { get; set; }
        public string DocID { get; set; }
        public int DMSFieldTipe { get; set; }
        public int DMSExecutionType { get; set; }
        public bool IsApendedField { get; set; }
        public string[] PflichtFelder { get; set; }
        public string TAG { get; set; }
        public bool IsPflichtField { get; set; }
        public DescriptionListItem[] DESCRIPTION_LIST_ENTRIES { get; set; }
        public string[] LIST_ENTRIES { get; set; }
        public bool bNumWert { get; set; }
        public bool bOhneNullen { get; set; }
        public bool bDezimalWert { get; set; }
        public bool IsListeEditierbar { get; set; }
        public string INFO { get; set; }




    }



    #region FELDINFO
    /// <summary>
    /// Maps one field name to the names of the fields that depend on it.
    /// </summary>
    public class FieldDependencys
    {
        public string FieldName { get; set; }

        public List<string> DependentFields { get; set; }

        /// <summary>
        /// Creates DependentFields up front so callers can add names without checking for null.
        /// </summary>
        public FieldDependencys()
        {
            this.DependentFields = new List<string>();
        }

        
    }

    /// <summary>
    /// Bundles a mask's fields, their dependency table and the mask name into one result.
    /// </summary>
    public class FeldInfoResult
    {
        public FieldDependencys[] Dependencys { get; set; }

        public FeldInfoExt[] Fields { get; set; }
        public string sMaskName { get; set; }
    }

    /// <summary>
    /// Extends FeldInfo with dependency lists and type flags such as numeric, decimal, currency and
    /// masked values.
    /// </summary>
    public class FeldInfoExt : FeldInfo
    {
        private List<string> m_strlDependants;

        public List<string> Dependants
        {
            get { return m_strlDependants; }
            set { m_strlDependants = value; }
        }

        private List<string> m_strlDependentOn;

        public List<string> DependentOn
        {
            get { return m_strlDependentOn; }
            set { m_strlDependentOn = value; }
        }

        #region Felder

        public bool IsActive { get; set; }
        public bool HideValue { get; set; }


        private bool m_bIsLocked;

        public bool IsLocked
        {
            get { return m_bIsLocked; }
            set { m_bIsLocked = value; }
        }


        private bool m_bIsMuss;

        public bool bIsMuss
        {
            get { return m_bIsMuss; }
            set { m_bIsMuss = value; }
        }


        private bool m_bIsOCR;

        public bool bIsOCR
        {
            get { return m_bIsOCR; }
            set { m_bIsOCR = value; }
        }


        private bool m_bNumWert;

        public bool bNumWert
        {
            get { return m_bNumWert; }
            set { m_bNumWert = value; }
        }

        private bool m_bOhneNullen;

        public bool bOhneNullen
        {
            get { return m_bOhneNullen; }
            set { m_bOhneNullen = value; }
        }

        private bool m_bDezimalWert;

        public bool bDezimalWert
        {
            get { return m_bDezimalWert; }
            set { m_bDezimalWert = value; }
        }

        private bool m_bWaerungsWert;

        public bool bWaerungsWert
        {
            get { return m_bWaerungsWert; }
            set { m_bWaerungsWert = value; }
        }

        private bool m_bMaskierteWert;

        public bool bMaskierteWert
        {
            get { return m_bMaskierteWert; }
            set { m_bMaskierteWert = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null; it is a separate value from the base
        /// MASKEN_MUSTER, and the constructors shown never set it.
        /// </summary>
        private string m_sMaskenMuster = "";

        public string sMaskenMuster
        {
            get { return m_sMaskenMuster; }
            set { m_sMaskenMuster = value; }
        }




        #endregion Felder

        #region KONSTRUKTOREN

        /// <summary>
        /// Creates both dependency lists empty and marks the field active with its value visible.
        /// </summary>
        public FeldInfoExt()
        {
            this.m_strlDependants = new List<string>();
            this.m_strlDependentOn = new List<string>();
            this.IsActive = true;
            this.HideValue = false;
            
        }

        /// <summary>
        /// The base FeldInfo constructor runs first and sets its defaults; the values from fb then
        /// overwrite them.
        /// </summary>
        public FeldInfoExt(Feldbeschreibung fb)
        {
            InitializeWithFeldBeschreibung(fb);
        }

        /// <summary>
        /// The array properties (list, tree, description and EXT_ART_INFO entries) are shared with
        /// f rather than copied; use Clone for independent arrays. DBUSER and DBPWD keep the base
        /// defaults.
        /// </summary>
        public FeldInfoExt(FeldInfo f)
        {
            this.APPENDED_FLAG = f.APPENDED_FLAG;
            this.ArcIdxKey = f.ArcIdxKey;
            this.ARO = f.ARO;
            // ART is set before EXT_ART, so the ART setter may first copy ART into EXT_ART, and
            // the next assignment then replaces it with f.EXT_ART.
            this.ART = f.ART;
            this.BESCHREIBUNG = f.BESCHREIBUNG;
            this.DESCRIPTION_LIST_ENTRIES = f.DESCRIPTION_LIST_ENTRIES;
            this.EXT_ART = f.EXT_ART;
            this.EXT_ART_INFO = f.EXT_ART_INFO;
            this.Id = f.Id;
            this.INFO = f.INFO;
            this.INDEX_BEZ = f.INDEX_BEZ;
            this.IsPflichtField = f.IsPflichtField;
            this.IsListeEditierbar = f.IsListeEditierbar;
            this.Label = f.Label;
            this.LIST_ENTRIES = f.LIST_ENTRIES;
            this.MASKEN_MUSTER = f.MASKEN_MUSTER;
            this.Name = f.Name;
            this.Path = f.Path;
            this.TAB = f.TAB;
            this.TAG = f.TAG;
            this.TREE_ENTRIES = f.TREE_ENTRIES;
            this.XA = f.XA;
            this.XE = f.XE;
            this.YA = f.YA;
            this.YE = f.YE;

            this.IsActive = true;
            this.HideValue = false;
            bool has_OhneNullen_flag;
            bool has_NumWert_flag;
            bool has_DezimalWert_flag;
            bool has_WaerungsWert_flag;
            bool has_MaskierteWert_flag;
            bool has_IsListeEditierbar_flag;

            // Derives the value-format flags from the TAB bit value; CAROFieldHelpers assigns
            // every out flag before it returns.
            CAROFieldHelpers.GetStringFieldSettingsFromTabValue(
                f.TAB, out has_OhneNullen_flag,
                out has_NumWert_flag,
                out has_IsListeEditierbar_flag,
                out has_DezimalWert_flag,
                out has_WaerungsWert_flag,
                out has_MaskierteWert_flag);

            this.bOhneNullen = has_OhneNullen_flag;
            this.bNumWert = has_NumWert_flag;
            this.bDezimalWert = has_DezimalWert_flag;
            this.bWaerungsWert = has_WaerungsWert_flag;
            this.bMaskierteWert = has_MaskierteWert_flag;
            // IsListeEditierbar is taken from f directly, not from the TAB-derived flag.
            this.IsListeEditierbar = f.IsListeEditierbar;

            // New empty dependency lists are created, because the copied FeldInfo carries no
            // dependency data.
            this.m_strlDependants = new List<string>();
            this.m_strlDependentOn = new List<string>();
        }


        /// <summary>
        /// Fills this field from a Feldbeschreibung; Name and Label both get szName.
        /// </summary>
        private void InitializeWithFeldBeschreibung(Feldbeschreibung fb)
        {
            this.APPENDED_FLAG = fb.Appended_Flag;
            // ART is assigned before EXT_ART, so fb.ExtArt is the value that remains in EXT_ART.
            this.ART = fb.art;
            this.BESCHREIBUNG = fb.szBeschreibung;
            this.DBPWD = fb.szDBpwd;
            this.DBUSER = fb.szDBUser;
            this.DESCRIPTION_LIST_ENTRIES = fb.DescriptionListItems;
            this.EXT_ART = fb.ExtArt;
            this.Id = fb.ID;
            this.INDEX_BEZ = fb.InternName;
            this.INFO = fb.szInfo;
            this.Name = fb.szName;
            this.Label = fb.szName;
            //Wenn ein ArcIdxKey vorhanden ist dann ist er die interne Kennung für dieses Feld nicht der in der XML-Datei angegebe Feldname
            if (!string.IsNullOrWhiteSpace(fb.ArcIdxKey))
                this.TAG = fb.ArcIdxKey;
            else
                this.TAG = fb._externName;
            this.ArcIdxKey = fb.ArcIdxKey;
            this.bIsMuss = fb.bIsMuss;
            this.bIsOCR = fb.bIsOCR;
            this.bNumWert = fb.bNumWert;
            this.bOhneNullen = fb.bOhneNullen;
            this.IsPflichtField = fb.bPflichtFeld;
            this.IsListeEditierbar = fb.ListEdit;
            this.bDezimalWert = fb.bDezimalWert;
            this.bMaskierteWert = fb.bMaskierteWert;
            this.MASKEN_MUSTER = fb.sMaskenMuster;
            // The dependency lists are fb's own List instances, so changes made through either
            // object are seen by both, and they are null if fb's lists are null.
            this.Dependants = fb.Dependants;
            this.DependentOn = fb.DependentOn;
            this.XA = fb.xa;
            this.XE = fb.xe;
            // ItemsStrinListe is copied into a new array, and it must not be null for ToArray to
            // succeed.
            this.LIST_ENTRIES = fb.ItemsStrinListe.ToArray();
            this.YA = fb.ya;
            this.YE = fb.ye;
            this.IsActive = true;
            this.HideValue = false;
        }
        #endregion Konstruktoren
    }
    #endregion Feldinfo

    #region FELDINFO_V1
    /// <summary>
    /// FeldInfo implementiert die Schnittstelle IXMLFeldInfo_V1
    /// aus Kompatibilitätsgründen zu XMLFeldInfo_V1
    /// </summary>
    [Serializable()]
    public class FeldInfo : CManageInfo, IXMLFeldInfo_V1, ICloneable
    {
        /// <summary>
        /// Sets every string to an empty string and every number to 0; Label, the array properties
        /// and ArcIdxKey stay null.
        /// </summary>
        public FeldInfo()
        {
            this.ARO = "";
            this.XA = 0;
            this.YA = 0;
            this.XE = 0;
            this.YE = 0;
            this.ART = 0;
            this.TAB = 0;
            this.INFO = "";
            this.INDEX_BEZ = "";
            this.BESCHREIBUNG = "";
            this.DBUSER = "";
            this.DBPWD = "";
            this.APPENDED_FLAG = 0;
            this.EXT_ART = 0;
            this.TAG = "";
            this.MASKEN_MUSTER = "";
        }

        #region Schnittstelle IXMLFeldInfo_V1

        public string Label { get; set; }

        /// <summary>
        /// Ist dies Pflichtfeld. Es sind Prefixe für die Instruction XML Datei möglich
        /// </summary>
        public bool IsPflichtField { get; set; }

        /// <summary>
        /// Ist das Eingabefelds editierbar
        /// </summary>
        public bool IsListeEditierbar { get; set; }

        /// <summary>
        /// ein Kurzname oder Bezeichnung des Feldes
        /// </summary>
        public string TAG { get; set; }

        public string ARO { get; set; }

        public int XA { get; set; }

        public int YA { get; set; }

        public int XE { get; set; }

        public int YE { get; set; }

        private int _iArt;
        /// <summary>
        /// Setting ART also copies the value into EXT_ART while EXT_ART is still 0. For example, on
        /// a new FeldInfo, ART=5 sets EXT_ART to 5, and a later ART=7 leaves EXT_ART at 5.
        /// </summary>
        public int ART
        {
            get
            {
                return _iArt;
            }
            set
            {
                _iArt = value;
                if (this.EXT_ART == 0)
                    this.EXT_ART = value;
            }
        }

        /// <summary>
        /// TAB is a bit value that FeldInfoExt decodes into its format flags through
        /// CAROFieldHelpers.
        /// </summary>
        public int TAB { get; set; }

        public string INFO { get; set; }

        public string INDEX_BEZ { get; set; }

        public string BESCHREIBUNG { get; set; }

        public string DBUSER { get; set; }

        public string DBPWD { get; set; }


        public string[] LIST_ENTRIES { get; set; }

        public TreeItem[] TREE_ENTRIES { get; set; }

        public int APPENDED_FLAG { get; set; }

        public int EXT_ART { get; set; }

        public EXT_ART_INFO[] EXT_ART_INFO { get; set; }

        public string ArcIdxKey { get; set; }

        public DescriptionListItem[] DESCRIPTION_LIST_ENTRIES { get; set; }

        #endregion Schnittstelle IXMLFeldInfo_V1

        public string MASKEN_MUSTER { get; set; }

        /// <summary>
        /// Returns Name so that list controls and debug views show the field name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// MemberwiseClone copies every field shallowly; then the list, tree and description arrays
        /// are rebuilt so the clone can change them independently. EXT_ART_INFO stays shared with
        /// the original.
        /// </summary>
        public object Clone()
        {
            FeldInfo clone = (FeldInfo)this.MemberwiseClone();
            if (this.LIST_ENTRIES != null)
            {
                List<string> clone_list = new List<string>();
                foreach (string orig in this.LIST_ENTRIES)
                {
                    // string.Clone returns the same instance, which is harmless because strings
                    // are immutable. Any null element here throws NullReferenceException.
                    clone_list.Add((string)orig.Clone());
                }
                clone.LIST_ENTRIES = clone_list.ToArray();
            }
            if (this.TREE_ENTRIES != null)
            {
                List<TreeItem> clone_list = new List<TreeItem>();
                foreach (TreeItem orig in this.TREE_ENTRIES)
                {
                    // Only Entry and NodeIndex are copied into the new TreeItem, and both must be
                    // non-null.
                    TreeItem ti = new TreeItem();
                    ti.Entry = (string)orig.Entry.Clone();
                    ti.NodeIndex = (string)orig.NodeIndex.Clone();
                    clone_list.Add(ti);
                }
                clone.TREE_ENTRIES = clone_list.ToArray();
            }
            if (this.DESCRIPTION_LIST_ENTRIES != null)
            {
                List<DescriptionListItem> clone_list = new List<DescriptionListItem>();
                foreach (DescriptionListItem orig in this.DESCRIPTION_LIST_ENTRIES)
                {
                    // A new DescriptionListItem is built for each entry; ListValue and
                    // LIValueDescription must be non-null for their Clone calls.
                    DescriptionListItem ti = new DescriptionListItem();
                    ti.ListValue = (string)orig.ListValue.Clone();
                    ti.LIValueDescription = (string)orig.LIValueDescription.Clone();
                    clone_list.Add(ti);
                }
                clone.DESCRIPTION_LIST_ENTRIES = clone_list.ToArray();
            }
            return clone;
        }
    }
    #endregion FELDINFO_V1
}
