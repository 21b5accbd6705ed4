/*
 * Models storage locations and loads them over ODBC from the SYS_LO_ART and SYS_LAGERORTE tables.
 * CBaseLO carries the location ID and art ID, CLOWCF adds host and port, and CLOGlobalLocal adds a
 * path and creates working subfolders beneath it. The CLOContext constructor opens one connection,
 * and GetAktLO works out the active location type from the SYS_AKT_LO_ART parameter, creating
 * default rows when none is set. SetLo then adds that active location first, and GetLagerorte
 * appends one entry for each other type. The single-value properties of CLOContext all read the
 * first list entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using System.ServiceModel.Description;

using UAManagement.Helpers;
using UAManagement.CapManage;

namespace Dralalio.Context
{
    /// <summary>
    /// Both setters are protected, so only derived constructors assign the ID and art ID; until
    /// then they stay 0 and empty.
    /// </summary>
    public class CBaseLO
    {
        #region Properties

        public string LOArtId
        {
            get { return _sLOArtId; }
            protected set { _sLOArtId = value; }
        }

        public int LOID
        {
            get { return _nLOID; }
            protected set { _nLOID = value; }
        }

        #endregion //Properties

        #region Members

        private int _nLOID = 0;
        private string _sLOArtId = string.Empty;

        #endregion //Members

        #region Constructors

        public CBaseLO()
        {
        }
        #endregion //Constructors

    }

    public class CLOWCF : CBaseLO
    {
        #region Properties

        public string Host { get { return _sHost; } }
        public int Port { get { return _nPort; } }

        #endregion //Properties

        #region Members

        private string _sHost = string.Empty;
        /// <summary>
        /// The constructor overwrites this -1 default on every instance.
        /// </summary>
        private int _nPort = -1;

        #endregion //Members

        #region Constructors

        /// <summary>
        /// Stores the values as given, with no check on host or port.
        /// </summary>
        public CLOWCF(int nLOID, string sLOArtID, string sHost, int nPort)
        {
            LOID = nLOID;
            LOArtId = sLOArtID;
            _sHost = sHost;
            _nPort = nPort;
        }

        #endregion //Constructors

    }

    public class CLOGlobalLocal : CBaseLO
    {
        public string LOPath
        {
            get { return _sLOPath; }
        }

        private string _sLOPath = string.Empty;

        /// <summary>
        /// Besides storing the path, creates the _ocrin, _ocrout, thmb and rdata subfolders beneath
        /// it. A folder that cannot be created is skipped without an exception, so construction
        /// still succeeds.
        /// </summary>
        public CLOGlobalLocal(int nLOID, string sLOArtID, string sLOPath)
        {
            LOID = nLOID;
            LOArtId = sLOArtID;
            _sLOPath = sLOPath;

            var tmpPaths = new string[]
            {
                Path.Combine(sLOPath, "_ocrin"),
                Path.Combine(sLOPath, "_ocrout"),
                Path.Combine(sLOPath, "thmb"),
                Path.Combine(sLOPath, "rdata"),
            };

            foreach (string sSubPath in tmpPaths)
            {
                // If the existence check or the create throws, one more create is tried. A second
                // failure is swallowed and the loop moves on to the next folder.
                try
                {
                    if (!Directory.Exists(sSubPath))
                        Directory.CreateDirectory(sSubPath);
                }
                catch (Exception)
                {
                    try
                    {
                        Directory.CreateDirectory(sSubPath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }


    /// <summary>
    /// Holds the loaded locations, with the active one expected at index 0 and all the others after
    /// it.
    /// </summary>
    public class CLOContext
    {
        #region Properties

        /// <summary>
        /// Gibt die LO_ID aller LO zurück
        /// Es wird immer das erste LO von _lstLO zurück gegeben
        /// in diese Liste werden alle Lagerorte eingetragen außer der definierte LO (_lstLo[0])
        /// </summary>
        public int LO_ID
        {
            get
            {
                // An empty list gives -1 instead of an index error.
                if (_lstLO.Count > 0)
                    return _lstLO[0].LOID;

                return -1;
            }
        }

        /// <summary>
        /// Gibt den Pfad des GlobalLocal Lagerortes zurück
        /// Falls kein CLOGlobalLocal Objekt ist LO_PATH gibt ein leeren string zurück
        /// Es wird immer das erste LO von _lstLO zurück gegeben
        /// in diese Liste werden alle Lagerorte eingetragen außer der definierte LO (_lstLo[0])
        /// </summary>
        public string LO_PATH
        {
            get
            {
                // IsWCF is also true for an empty list, so that case returns an empty string
                // before index 0 is read.
                if (IsWCF)
                    return string.Empty;

                if (_lstLO[0] is CLOGlobalLocal)
                    return (_lstLO[0] as CLOGlobalLocal).LOPath;

                return string.Empty;
            }
        }

        /// <summary>
        /// Gibt den Host des WCF Lagerortes zurück
        /// Falls kein CLOWCF Objekt ist LO_HOST gibt ein leeren string zurück
        /// Es wird immer das erste LO von _lstLO zurück gegeben
        /// in diese Liste werden alle Lagerorte eingetragen außer der definierte LO (_lstLo[0])
        /// </summary>
        public string WCFHost
        {
            get
            {
                if (!IsWCF)
                    return string.Empty;

                // IsWCF being true here means the first entry is not a CLOGlobalLocal, and the
                // as-cast reads it as a CLOWCF.
                return (_lstLO[0] as CLOWCF).Host;
            }
        }

        /// <summary>
        /// Gibt den Port des WCF Lagerortes zurück
        /// Falls kein CLOWCF Objekt ist LO_PORT gibt -1 zurück
        /// Es wird immer das erste LO von _lstLO zurück gegeben
        /// in diese Liste werden alle Lagerorte eingetragen außer der definierte LO (_lstLo[0])
        /// </summary>
        public int WCFPort
        {
            get
            {
                if (!IsWCF)
                    return -1;

                return (_lstLO[0] as CLOWCF).Port;
            }
        }

        /// <summary>
        /// Gibt an, ob ein Lagerorte für diesen ein WCF - Objekt hinterlegt hat
        /// Es wird immer das erste LO von _lstLO zurück gegeben
        /// in diese Liste werden alle Lagerorte eingetragen außer der definierte LO (_lstLo[0])
        /// </summary>
        public bool IsWCF
        {
            get
            {
                // Only a CLOGlobalLocal at index 0 gives false. An empty list, or a CLOWCF first
                // entry, counts as WCF.
                if (_lstLO.Count > 0 && _lstLO[0] is CLOGlobalLocal)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gibt die hinterlegten Lagerorte zurück
        /// </summary>
        public List<CBaseLO> Lagerorte
        {
            // Returns the internal list itself, so changes made by callers also change what LO_ID,
            // LO_PATH and the WCF properties report.
            get { return _lstLO; }
        }
        
        #endregion //Properties

        #region Members

        /// <summary>
        /// Order matters: SetLo's entry, if it adds one, comes first, followed by one entry per
        /// SYS_LO_ART row of any other type.
        /// </summary>
        private List<CBaseLO> _lstLO = new List<CBaseLO>();
        private string _sDefRootPath = "";

        #endregion //Members

        #region Constructor
        
        /// <summary>
        /// GetAktLO must run before GetLagerorte: it puts the active location at index 0 and
        /// supplies the type that GetLagerorte leaves out. Errors from Open or from either load
        /// step reach the caller.
        /// </summary>
        public CLOContext(string sConStr, string sDefRootPath)
        {
            _sDefRootPath = sDefRootPath;

            OdbcConnection con = null;

            con = new OdbcConnection(sConStr);
            con.Open();

            try
            {
                int nAktLoArt = GetAktLO(con);
                GetLagerorte(con, nAktLoArt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            con.Close();
        }

        #endregion //Constructor

        #region Methods
        /// <summary>
        /// A nonzero SYS_AKT_LO_ART value, which TryParse yields only for a parsable number, goes
        /// straight to SetLo. Otherwise the method ensures that a Local-type art row and a location
        /// row with LO_ID 200000 exist, stores Local as the active type if the parameter is still
        /// 0, and calls SetLo. It returns the type it used.
        /// </summary>
        private int GetAktLO(OdbcConnection con)
        {
            string sLOArtId = string.Empty;
            int nAktLoArt = 0;

            string sAktLoArtTyp = CHelpFunctions.GetValueFromSysPara("SYS_AKT_LO_ART",
                CHelpFunctions.SysParaValueType.INT_WERT, con);

            int.TryParse(sAktLoArtTyp, out nAktLoArt);

            if (nAktLoArt != 0)
            {
                SetLo(con, nAktLoArt);
            }
            else
            {
                SysLoArtInfo aktLoArt = null;

                // When several Local rows exist, the first one returned is used.
                SysLoArtInfo[] arrLOArt = SysLoArt.GetAllByTyp(con, (int)LocListItem.Local);

                if (arrLOArt.Length == 0)
                {
                    SysLoArtInfo globalLocalLOArt = new SysLoArtInfo();

                    string sDefRootPath = Path.Combine(_sDefRootPath, "loGlobal");

                    // Format "N" gives the GUID as 32 hex digits with no hyphens.
                    globalLocalLOArt.SYS_ID = Guid.NewGuid().ToString("N");
                    globalLocalLOArt.NAME = "Standard";
                    globalLocalLOArt.BESCHREIBUNG = "";
                    globalLocalLOArt.PATH = sDefRootPath;
                    globalLocalLOArt.Kuerzel = "SU";
                    globalLocalLOArt.PWD = "";
                    globalLocalLOArt.IP = "";
                    globalLocalLOArt.PORT = 0;
                    globalLocalLOArt.BINDING = 0;
                    globalLocalLOArt.TYP = (int)LocListItem.Local;
                    globalLocalLOArt.Archiv = 0;
                    globalLocalLOArt.MODUL = 0;

                    // Only a successful create makes the new row the active art.
                    if (SysLoArt.Create(con, globalLocalLOArt))
                        aktLoArt = globalLocalLOArt;
                }
                else
                    aktLoArt = arrLOArt[0];

                // Location 200000 is created only if it is missing, and it is linked to the chosen
                // art row's SYS_ID.
                if (SysLagerorte.GetAllByLO_ID(con, 200000).Length == 0)
                {
                    SysLagerorteInfo lagerorte = new SysLagerorteInfo();

                    lagerorte.LO_ID = 200000;
                    lagerorte.PATH = "";
                    lagerorte.NAME = "Standard";
                    lagerorte.SEGSIZE = 0;
                    lagerorte.LO_ART_ID = aktLoArt.SYS_ID;
                    lagerorte.ZUS_INFO1 = string.Empty;

                    SysLagerorte.Create(con, lagerorte);
                }
                
                // The parameter is read again, and Local is written only if it is still 0, so a
                // later start takes the nonzero branch.
                int.TryParse(CHelpFunctions.GetValueFromSysPara("SYS_AKT_LO_ART",
                    CHelpFunctions.SysParaValueType.INT_WERT, con), out nAktLoArt);

                if (nAktLoArt == 0)
                {
                    CHelpFunctions.WriteValuesToSysPara("SYS_AKT_LO_ART", (int)LocListItem.Local, ((int)LocListItem.Local).ToString(), "", con);
                    nAktLoArt = (int)LocListItem.Local;
                }

                SetLo(con, nAktLoArt);
            }

            return nAktLoArt;
        }

        /// <summary>
        /// Reads the first SYS_LO_ART row with the given TYP, then the first SYS_LAGERORTE row with
        /// that art ID. WCF adds a CLOWCF and Local or Global adds a CLOGlobalLocal, while any
        /// other type adds nothing. If no art row matches, nothing is added and no exception is
        /// raised.
        /// </summary>
        private void SetLo(OdbcConnection con, int nAktLoArt)
        {
            int nLOID = 0;
            string sLOArtId = string.Empty;
            string sPath = string.Empty;
            string sIP = string.Empty;
            int nPort = -1;

            OdbcCommand command = new OdbcCommand("", con);
            command.Parameters.Clear();

            command.CommandText = @"SELECT SYS_ID, PATH, IP, PORT FROM SYS_LO_ART
                WHERE TYP = ?";

            // ODBC binds "?" placeholders by position, so the empty parameter name does not matter
            // but the order of the Add calls does.
            command.Parameters.AddWithValue("", nAktLoArt);

            OdbcDataReader reader = command.ExecuteReader();

            if (reader.Read())
            {
                sLOArtId = reader["SYS_ID"].ToString();
                sPath = reader["PATH"].ToString();
                sIP = reader["IP"].ToString();
                // An unparsable PORT makes TryParse set nPort to 0, not leave it at -1.
                int.TryParse(reader["PORT"].ToString(), out nPort);

                nLOID = 0;

                // The reader is closed before the same command is reused for the second query.
                reader.Close();

                command.Parameters.Clear();

                command.CommandText = @"SELECT LO_ID FROM SYS_LAGERORTE
                    WHERE LO_ART_ID = ?";

                command.Parameters.AddWithValue("", sLOArtId);

                reader = command.ExecuteReader();

                if (reader.Read())
                    int.TryParse(reader["LO_ID"].ToString(), out nLOID);

                // A missing location row, or an LO_ID of 0, stops construction with this
                // exception.
                if (nLOID == 0)
                    throw new Exception("Fehler bei der Initialisierung der LO_ID.");

                switch (nAktLoArt)
                {
                    case (int)LocListItem.WCF:
                        _lstLO.Add(new CLOWCF(nLOID, sLOArtId, sIP, nPort));

                        break;
                    case (int)LocListItem.Local:
                    case (int)LocListItem.Global:
                        _lstLO.Add(new CLOGlobalLocal(nLOID, sLOArtId, sPath));
                        break;
                    default:
                        break;
                }
            }

            reader.Close();
        }

        /// <summary>
        /// Loads every art row whose TYP differs from the active type and finds the first location
        /// row for each. Unlike SetLo, a missing location row leaves LO_ID at -1 and raises no
        /// exception.
        /// </summary>
        private void GetLagerorte(OdbcConnection con, int nAktLoArt)
        {
            OdbcCommand command = new OdbcCommand("", con);

            command.CommandText = @"SELECT * FROM SYS_LO_ART
                WHERE TYP <> ?";
            command.Parameters.AddWithValue("", nAktLoArt);

            OdbcDataReader reader = null;

            reader = command.ExecuteReader();

            while (reader.Read())
            {
                int nTyp = -1;

                // An unparsable TYP becomes 0, so none of the cases below match.
                int.TryParse(reader["TYP"].ToString(), out nTyp);

                //CloumnValues
                string sIP = string.Empty;
                int nPort = -1;
                string sPath = string.Empty;
                string sID = string.Empty;
                int nLOID = -1;

                switch (nTyp)
                {
                    case (int)LocListItem.WCF:
                        sIP = reader["IP"].ToString();
                        int.TryParse(reader["PORT"].ToString(), out nPort);
                        sID = reader["SYS_ID"].ToString();
                        break;
                    case (int)LocListItem.Global:
                        sPath = reader["PATH"].ToString();
                        sID = reader["SYS_ID"].ToString();
                        break;
                    case (int)LocListItem.Local:
                        sPath = reader["PATH"].ToString();
                        sID = reader["SYS_ID"].ToString();
                        break;
                }

                OdbcCommand loCommand = new OdbcCommand(@"SELECT * FROM SYS_LAGERORTE
                    WHERE LO_ART_ID = ?", con);

                loCommand.Parameters.AddWithValue("", sID);

                OdbcDataReader loReader = loCommand.ExecuteReader();

                if (loReader.Read())
                    int.TryParse(loReader["LO_ID"].ToString(), out nLOID);

                loReader.Close();

                CBaseLO lagerort = null;
                // A type other than these three leaves lagerort null, and that null is still added
                // to the list.
                switch (nTyp)
                {
                    case (int)LocListItem.WCF:
                        lagerort = new CLOWCF(nLOID, sID, sIP, nPort);
                        break;
                    case (int)LocListItem.Global:
                    case (int)LocListItem.Local:
                        lagerort = new CLOGlobalLocal(nLOID, sID, sPath);
                        break;
                }

                _lstLO.Add(lagerort);
            }

            reader.Close();
        }
        #endregion //Methods

    }
}
