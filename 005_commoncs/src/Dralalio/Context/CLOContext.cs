/*
 * Loads the storage locations known to the database into a list and exposes the active one, which
 * is placed first. CLOContext opens one ODBC connection and reads the active location type from
 * the SYSPARA_ parameter SYS_AKT_LO_ART. When that value is 0, it first creates a default type-3
 * location kind, location 200000 and the parameter where they are missing. SetLo then adds the
 * location of the active type, and GetLagerorte appends the locations of every other type. Type 1
 * rows become CLOWCF entries with a host and port, and types 2 and 3 become CLOGlobalLocal entries
 * with a path whose working subfolders are created on construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using System.Data.Odbc;

using Dralalio.DB;


namespace Dralalio.Context
{
    /// <summary>
    /// Shared identity of a storage location: the SYS_LO_ART key and the SYS_LAGERORTE id. The
    /// setters are protected, so only subclass constructors assign them.
    /// </summary>
    public class CBaseLO
    {
        private String _sLOArtId = String.Empty;
        private int _nLOID = 0;

        #region Properties
        public String LOArtId
        {
            get { return _sLOArtId; }
            protected set { _sLOArtId = value; }
        }
        
        public int LOID
        {
            get { return _nLOID; }
            protected set { _nLOID = value; }
        }
        #endregion

    }

    public class CLOWCF : CBaseLO
    {
        private String _sHost = String.Empty;
        private int _nPort = -1;

        #region Properties
        public String Host
        {
            get { return _sHost; }
        }

        public int Port
        {
            get { return _nPort; }
        }

        #endregion


        #region Constructor
        /// <summary>
        /// Callers pass port 0 when the PORT column did not parse, because int.TryParse zeroes its
        /// out argument on failure.
        /// </summary>
        public CLOWCF(int nLOID, String sLOArtID, String sHost, int nPort)
        {
            this.LOID = nLOID;
            this.LOArtId = sLOArtID;

            _sHost = sHost;
            _nPort = nPort;
        }
        #endregion

    }

    public class CLOGlobalLocal : CBaseLO
    {
        private String _sLOPath = String.Empty;
        #region Properties
        public String LOPath
        {
            get { return _sLOPath; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Every CLOGlobalLocal built by SetLo or GetLagerorte touches the file system here.
        /// Directory.CreateDirectory also creates missing parents, so a nonexistent D:\lo is
        /// created together with D:\lo\_ocrin. An empty sLOPath makes Path.Combine return the bare
        /// folder names, so the folders land in the current directory.
        /// </summary>
        public CLOGlobalLocal(int nLOID, String sLOArtID, String sLOPath)
        {
            this.LOID = nLOID;
            this.LOArtId = sLOArtID;

            _sLOPath = sLOPath;
            
            // Prüfen auf vorhandene Verzeichnisse
            List<String> pathList = new List<string>();

            pathList.Add(Path.Combine(sLOPath, "_ocrin"));
            pathList.Add(Path.Combine(sLOPath, "_ocrout"));
            pathList.Add(Path.Combine(sLOPath, "thmb"));
            pathList.Add(Path.Combine(sLOPath, "rdata"));

            foreach(String sPath in pathList)
            {
                if (!System.IO.Directory.Exists(sPath))
                    System.IO.Directory.CreateDirectory(sPath);
            }
        }
        #endregion

    }

    public enum LOContextStatus
    { 
        LO_ID_NOT_FOUND = 0,
        NONE = 1
    }

   

    public class CLOContext
    {
        private CSystemContextData _SystemContextData = null;
        /// <summary>
        /// Entry 0 is the active location whenever SetLo found one, because SetLo runs before
        /// GetLagerorte; the properties at the end read only entry 0.
        /// </summary>
        private List<CBaseLO> _lstLO = new List<CBaseLO>();

        #region Properties
        public List<CBaseLO> Lagerorte
        {
            get { return _lstLO; }
        }
        #endregion

        #region Konstruktor
        public CLOContext(CSystemContextData SystemContextData)
        {
             _SystemContextData = SystemContextData;
             // Both lookups share this connection. GetAktLO must run first, because its result
             // picks the active entry and is the type GetLagerorte excludes.
             using (OdbcConnection con = new OdbcConnection(SystemContextData.DBContext.ConnStrUD))
             {
                 con.Open();
                 int aNaktLoArt = GetAktLO(con);
                 
                 GetLagerorte(con, aNaktLoArt);

                 con.Close();
             }
        }

        #region Methoden

        int GetAktLO(OdbcConnection con)
        {
            OdbcCommand odbcCmd = new OdbcCommand(String.Empty, con);
            // ? is a positional ODBC placeholder, so the parameter names stay empty and only the
            // order of the AddWithValue calls matters.
            odbcCmd.CommandText = "SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = ?;";

            odbcCmd.Parameters.AddWithValue(String.Empty, "SYS_AKT_LO_ART");
            int nAktLoArt = 0;
            OdbcDataReader dr = odbcCmd.ExecuteReader();

            // A missing row, a NULL or a non-numeric INT_WERT all leave nAktLoArt at 0, which
            // triggers the default setup below.
            if (dr.Read())
                int.TryParse(dr["INT_WERT"].ToString(), out nAktLoArt);

            dr.Close();

            if (nAktLoArt == 0)
            {
                // Default noch nicht vorhanden, legen wir an
                DsVerwaltung2TableAdapters.SYS_LO_ARTTableAdapter lotTa = new DsVerwaltung2TableAdapters.SYS_LO_ARTTableAdapter();
                lotTa.Connection = con;

                DsVerwaltung2 dsVerw = new DsVerwaltung2();

                // Looks for existing type-3 location kinds; the first one found is reused as
                // parent of the default location, and otherwise one is created.
                lotTa.FillByTYP(dsVerw.SYS_LO_ART, 3);

                DsVerwaltung2.SYS_LO_ARTRow loArtRow = null;

                if (dsVerw.SYS_LO_ART.Count == 0)
                {
                    string sPath = System.IO.Path.Combine(_SystemContextData.DirectoryContext.DEF_ROOT, "loGlobal");

                    // The new kind gets a fresh GUID key in 32-hex-digit form and the path
                    // loGlobal under DEF_ROOT.
                    loArtRow = dsVerw.SYS_LO_ART.AddSYS_LO_ARTRow(Guid.NewGuid().ToString("N"), "Standard", "", sPath, "SU", "", "", 0, 0, 3, 0, 0);
                    lotTa.Update(dsVerw.SYS_LO_ART);
                }
                else
                    loArtRow = dsVerw.SYS_LO_ART[0];

                DsVerwaltung2TableAdapters.SYS_LAGERORTETableAdapter loTa = new DsVerwaltung2TableAdapters.SYS_LAGERORTETableAdapter();
                loTa.Connection = con;
                
                // Location 200000 is the fixed id of the default location; it is added, linked to
                // loArtRow, only if no row with that id exists.
                loTa.FillByLO_ID(dsVerw.SYS_LAGERORTE, 200000);
                
                if (dsVerw.SYS_LAGERORTE.Count == 0)
                {
                    dsVerw.SYS_LAGERORTE.AddSYS_LAGERORTERow(200000, String.Empty, "Standard", 0, loArtRow);
                    loTa.Update(dsVerw.SYS_LAGERORTE);
                }

                // Re-reading separates a missing parameter row, which is then inserted with value
                // 3, from an existing row, whose INT_WERT is taken as it is.
                odbcCmd = new OdbcCommand(String.Empty, con);
                odbcCmd.CommandText = "SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = ?;";
                odbcCmd.Parameters.AddWithValue(String.Empty, "SYS_AKT_LO_ART");

                dr = odbcCmd.ExecuteReader();

                if (dr.Read())
                    int.TryParse(dr["INT_WERT"].ToString(), out nAktLoArt);
                else
                {
                    dr.Close();
                    AddSYS_AKT_LO_ART(con);
                    nAktLoArt = 3;
                }

                // The else branch already closed the reader before inserting, so this only closes
                // it in the found case.
                if (!dr.IsClosed)
                    dr.Close();

                SetLo(con, nAktLoArt);
            }
            else
                SetLo(con, nAktLoArt);

            // The returned type is the one GetLagerorte leaves out.
            return nAktLoArt;
        }

        /// <summary>
        /// Inserts the SYS_AKT_LO_ART parameter through the typed adapter with 3 as both its
        /// integer and character value, matching the 3 the caller then uses.
        /// </summary>
        static void AddSYS_AKT_LO_ART(OdbcConnection con)
        {
            DsPgmIni dsPgm = new DsPgmIni();
            DsPgmIniTableAdapters.SYSPARA_TableAdapter sprTa = new DsPgmIniTableAdapters.SYSPARA_TableAdapter();
            sprTa.Connection = con;
            dsPgm.SYSPARA_.AddSYSPARA_Row("SYS_AKT_LO_ART", 3, "3");
            sprTa.Update(dsPgm.SYSPARA_);
        }

        /// <summary>
        /// Reads the first SYS_LO_ART row of the active type, then the first SYS_LAGERORTE row
        /// pointing at its SYS_ID, and adds one entry to the still empty list. If no kind row
        /// matches, or the type is outside 1 to 3, nothing is added and entry 0 later comes from
        /// GetLagerorte.
        /// </summary>
        void SetLo(OdbcConnection con, int nAktLoArt)
        {
            int nLoID = 0;
            String loArtID = String.Empty;
            String sPath = String.Empty;
            String wcfHost = String.Empty;
            int nWCFPort = -1;

            using (OdbcCommand odbcCmd = new OdbcCommand(String.Empty, con))
            {
                odbcCmd.Parameters.Clear();

                odbcCmd.CommandText = "SELECT SYS_ID, PATH, IP, PORT FROM SYS_LO_ART WHERE TYP = ?";

                odbcCmd.Parameters.AddWithValue(String.Empty, nAktLoArt);

                OdbcDataReader dr = odbcCmd.ExecuteReader();

                if (dr.Read())
                {
                    loArtID = dr["SYS_ID"].ToString();
                    sPath = dr["PATH"].ToString();
                    wcfHost = dr["IP"].ToString();
                    // An unparsable PORT gives 0 rather than -1, because TryParse zeroes its out
                    // argument.
                    int.TryParse(dr["PORT"].ToString(), out nWCFPort);

                    nLoID = 0;

                    dr.Close();

                    odbcCmd.Parameters.Clear();
                    odbcCmd.CommandText = "SELECT LO_ID FROM SYS_LAGERORTE WHERE LO_ART_ID = ?";
                    odbcCmd.Parameters.AddWithValue(String.Empty, loArtID);

                    dr = odbcCmd.ExecuteReader();

                    if (dr.Read())
                        int.TryParse(dr["LO_ID"].ToString(), out nLoID);

                    // A missing location row or a LO_ID of 0 aborts the whole context constructor.
                    if (nLoID == 0)
                        throw new Exception("Fehler bei der Initialisierung der LO_ID.");

                    // For example, with SYS_AKT_LO_ART 3 and a type-3 kind with PATH D:\lo and
                    // location 200000, entry 0 becomes CLOGlobalLocal(200000, its SYS_ID, D:\lo).
                    // IsWCF is then false, LO_PATH is D:\lo and WCFPort is -1.
                    switch (nAktLoArt)
                    {
                        case 1:
                            _lstLO.Add(new CLOWCF(nLoID, loArtID, wcfHost, nWCFPort));
                            break;

                        case 2:
                        case 3:
                            _lstLO.Add(new CLOGlobalLocal(nLoID, loArtID, sPath));
                            break;
                    }

                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Diese Methode gibt die nicht aktuellen Lagerorte zurück
        /// </summary>
        void GetLagerorte(OdbcConnection con, int nAktLoArt)
        {
            
            
            // Filtering by type also skips any further kind rows of the active type, although
            // SetLo loaded only the first of them.
            OdbcCommand odbcCmd = new OdbcCommand(String.Empty, con);
            odbcCmd.CommandText = "SELECT * FROM SYS_LO_ART WHERE TYP <> ?";
            odbcCmd.Parameters.AddWithValue(String.Empty, nAktLoArt);
            OdbcDataReader dr = null;

            dr = odbcCmd.ExecuteReader();

            while (dr.Read())
            {
                int nType = -1;
                // A non-numeric TYP gives 0.
                int.TryParse(dr["TYP"].ToString(), out nType);

                String sWCFHost = string.Empty;
                int nWCFPort = -1;
                String sPath = string.Empty;
                String sLOArtID = string.Empty;
                // Stays -1 when no location row references this kind; an unparsable LO_ID gives 0
                // instead.
                int nLoID = -1;

                switch (nType)
                {
                    case 1:
                        // WCFService
                        sWCFHost = dr["IP"].ToString();
                        int.TryParse(dr["PORT"].ToString(), out nWCFPort);
                        sLOArtID = dr["SYS_ID"].ToString();
                        
                        break;
                    case 2:
                        // Locale Platte
                        sPath = dr["PATH"].ToString();
                        sLOArtID = dr["SYS_ID"].ToString();
                        
                        break;
                    case 3:
                        // Globale Platte
                        sPath = dr["PATH"].ToString();
                        sLOArtID = dr["SYS_ID"].ToString();
                        
                        break;
                }

                // Only the first location row for each kind is used.
                OdbcCommand loCmd = new OdbcCommand(String.Empty, con);

                loCmd.CommandText = "SELECT * FROM SYS_LAGERORTE WHERE LO_ART_ID = ?";
                loCmd.Parameters.AddWithValue(String.Empty, sLOArtID);

                OdbcDataReader loDr = loCmd.ExecuteReader();

                if (loDr.Read())
                    int.TryParse(loDr["LO_ID"].ToString(), out nLoID);

                loDr.Close();

                CBaseLO LO = null;

                switch (nType)
                {
                    case 1:
                        // WCFService
                        LO = new CLOWCF(nLoID, sLOArtID, sWCFHost, nWCFPort);
                        break;

                    case 2:
                        // Locale Platte
                        LO = new CLOGlobalLocal(nLoID, sLOArtID, sPath);
                        break;
                    case 3:
                        // Globale Platte
                        LO = new CLOGlobalLocal(nLoID, sLOArtID, sPath);
                        break;
                }

                _lstLO.Add(LO);
            }

            dr.Close();
        }
        #endregion

        #endregion


        /// <summary>
        /// Returns -1 when no location was loaded.
        /// </summary>
        public int LO_ID
        {
            get
            {
                if (this._lstLO.Count > 0)
                    return _lstLO[0].LOID;

                return -1;
            }
        }

        public String LO_PATH
        {
            get
            {
                // IsWCF is true for an empty list, so an empty list also yields an empty path
                // here.
                if (IsWCF)
                    return String.Empty;

                if (_lstLO[0] is CLOGlobalLocal)
                    return (_lstLO[0] as CLOGlobalLocal).LOPath;

                return String.Empty;
            }
        }

        /// <summary>
        /// Empty unless entry 0 is something other than a CLOGlobalLocal, in which case that entry
        /// is read as a CLOWCF.
        /// </summary>
        public String WCFHost
        {
            get
            {
                if (!IsWCF)
                    return String.Empty;

                return (_lstLO[0] as CLOWCF).Host;
            }
        }

        public int WCFPort
        {
            get
            {
                // -1 is returned whenever entry 0 is a disk location.
                if (!IsWCF)
                    return -1;

                return (_lstLO[0] as CLOWCF).Port;
            }
        }

        /// <summary>
        /// True both for a WCF entry and for an empty list; only a CLOGlobalLocal at entry 0 makes
        /// it false.
        /// </summary>
        public bool IsWCF
        {
            get
            {
                if (_lstLO.Count > 0 && _lstLO[0] is CLOGlobalLocal)
                    return false;

                return true;
            }
        }
    }
}
