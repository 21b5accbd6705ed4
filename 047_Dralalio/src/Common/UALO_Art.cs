/*
 * Manages one user's storage-target rows of the SYS_LO_ART table, split by TYP into local, global
 * and WCF entries. The constructor points the table adapter at an ODBC connection from the
 * database context, loads the rows for the user's Kuerzel into an in-memory typed table and sorts
 * them into three lists. The Add, Edit and Delete methods find rows in that same table with
 * DataTable.Select filters, change the table and write it back through the adapter. The lists are
 * rebuilt only by the constructor and by Refresh, so a change shows up in a list only after
 * Refresh is called for that type. Most methods report outcomes as integer codes instead of
 * throwing: 0 for success or for nothing matched, and negative values for duplicates or failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.DB.DsVerwaltung2TableAdapters;
using Dralalio.DB;
using System.Data;

namespace Dralalio.Common
{
    public class UALO_Art
    {
        /// <summary>
        /// Typed dataset whose SYS_LO_ART table is the working copy behind every lookup, edit and
        /// delete; the three lists below hold references to its rows.
        /// </summary>
        private DsVerwaltung2 ds = null;
        /// <summary>
        /// Loads SYS_LO_ART for one Kuerzel and writes changed rows back; its connection is
        /// replaced in the constructor.
        /// </summary>
        private SYS_LO_ARTTableAdapter ta = null;
        /// <summary>
        /// Rows with TYP LOCAL, filled by BuildLocalList; the Add, Edit and Delete methods do not
        /// touch this list.
        /// </summary>
        private List<DsVerwaltung2.SYS_LO_ARTRow> _listLocal = null;
        private List<DsVerwaltung2.SYS_LO_ARTRow> _listGlobal = null;
        private List<DsVerwaltung2.SYS_LO_ARTRow> _listWCF = null;
        /// <summary>
        /// Each Add method sets this to a fresh ID before it tries the insert, so after a -2 result
        /// it still holds the ID of the row that failed.
        /// </summary>
        private string _LastGeneratedID = string.Empty;
        /// <summary>
        /// User abbreviation from the user context; used for the initial load, for Refresh and for
        /// the duplicate checks of the Add methods and the name-based Edit methods.
        /// </summary>
        private string _strKuerzel = string.Empty;
        private string _connect = string.Empty;

        /// <summary>
        /// Stored with every new row as its numeric enum value.
        /// </summary>
        private common_cs.UniarchModul _modul = common_cs.UniarchModul.None;


        /// <summary>
        /// SYS_ID of the row inserted by the most recent successful Add call; it can also be set
        /// from outside through Uid.
        /// </summary>
        private string _sys_id = string.Empty;



        private Context.CUserContext _UserContext = null;
        private Context.CDBContext _DbContext = null;



        /// <summary>
        /// Unlike Uid, this is written even when the insert that follows fails.
        /// </summary>
        public string LastGeneratedID {
            get {
                return _LastGeneratedID;
            }
        }

        public string Uid
        {
            get
            {
                return _sys_id;
            }
            set
            {
                _sys_id = value;
            }
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="userContext"></param>
        /// <param name="dbContext"></param>
        /// <param name="modul"></param>
        public UALO_Art(Context.CUserContext userContext, Context.CDBContext dbContext, common_cs.UniarchModul modul)
        {
            ds = new DsVerwaltung2();
            ta = new SYS_LO_ARTTableAdapter();
            _listWCF = new List<DsVerwaltung2.SYS_LO_ARTRow>();
            _listGlobal = new List<DsVerwaltung2.SYS_LO_ARTRow>();
            _listLocal = new List<DsVerwaltung2.SYS_LO_ARTRow>();
            _UserContext = userContext;
            _DbContext = dbContext;

            // The adapter's connection is replaced with an ODBC connection built from ConnStrUD,
            // so every load and update goes to the database that this connection string names.
            System.Data.Odbc.OdbcConnection connectionCustom = new System.Data.Odbc.OdbcConnection(_DbContext.ConnStrUD);
            ta.Connection = connectionCustom;

            // Loads the rows for this user's Kuerzel; the constructor catches nothing, so a failed
            // load throws to the caller.
            ta.FillByUser(ds.SYS_LO_ART, _UserContext.Data.StrKuerzel);

            _strKuerzel = _UserContext.Data.StrKuerzel;
            _modul = modul;

            // The lists are built only after the fill, from the rows that the fill loaded.
            BuildLocalList();
            BuildGlobalList();
            BuildWCFList();
        }

        /// <summary>
        /// Maskiert Hochkommas für Filterausdrücke.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so the value stays inside its quoted filter literal, e.g.
            // Lager 'A' becomes Lager ''A'' in NAME = 'Lager ''A'''; null passes through, and
            // string.Format then renders it as empty, giving NAME = ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Baut die Liste der WCF-Zielorte.
        /// </summary>
        private void BuildWCFList() {
            // Cleared first so that a second call from Refresh replaces the entries instead of
            // adding to them.
            _listWCF.Clear();
            string strQuery = string.Format("TYP = {0}", (int)common_cs.LO_ART_TYP.WCF);
            // The as cast succeeds because a typed DataTable returns Select results as an array of
            // its own row type; with no match the array is empty and the loop adds nothing.
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strQuery) as DsVerwaltung2.SYS_LO_ARTRow[];
            foreach (DsVerwaltung2.SYS_LO_ARTRow row in nwRow) {
                _listWCF.Add(row);
            }
        }
        /// <summary>
        /// Baut die Liste der globalen Lagerorte.
        /// </summary>
        private void BuildGlobalList() {
            _listGlobal.Clear();
            // Same filtering as the WCF list, with the GLOBAL type value.
            string strFilterGlobal = string.Format("TYP = {0}", (int)common_cs.LO_ART_TYP.GLOBAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow2 = ds.SYS_LO_ART.Select(strFilterGlobal) as DsVerwaltung2.SYS_LO_ARTRow[];
            foreach (DsVerwaltung2.SYS_LO_ARTRow row in nwRow2) {
                _listGlobal.Add(row);
            }
        }
        /// <summary>
        /// Baut die Liste der lokalen Lagerorte.
        /// </summary>
        private void BuildLocalList() {
            // Same steps as the other two builders, for TYP LOCAL.
            _listLocal.Clear();
            string strQuery = string.Format("TYP = {0}", (int)common_cs.LO_ART_TYP.LOCAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strQuery) as DsVerwaltung2.SYS_LO_ARTRow[];
            foreach (DsVerwaltung2.SYS_LO_ARTRow row in nwRow)
            {
                _listLocal.Add(row);
            }
        }

        /// <summary>
        /// Fügt einen lokalen Zielort hinzu.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public int AddLocal(string strName, string strPath)
        {
            // The duplicate check looks only at the in-memory table, by name within this Kuerzel
            // and the LOCAL type; the path is not part of it, so the same name with a different
            // path is rejected with -1.
            string strFilter = string.Format("NAME = '{0}' AND Kuerzel = '{1}' AND TYP = {2}", EscapeFilterValue(strName), EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.LOCAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            if (nwRow.Length != 0)
                return -1;
            try {
                // Parses the enum's own name back into the enum and converts it to Int16, which
                // yields the module's numeric value; a value outside the Int16 range throws and
                // ends in -2.
                int modul = Convert.ToInt16(Enum.Parse(typeof(common_cs.UniarchModul), _modul.ToString()));
                // A GUID string without its four hyphens and in upper case gives a 32-character
                // hex SYS_ID.
                _LastGeneratedID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
                // The enum round trip yields the same value as (int)LO_ART_TYP.LOCAL, which
                // AddGlobal and AddWCF cast directly.
                DsVerwaltung2.SYS_LO_ARTRow nwArt = ds.SYS_LO_ART.AddSYS_LO_ARTRow(_LastGeneratedID, strName, "", strPath, _strKuerzel, "pwd", "127.0.0.1", 0, 0, Convert.ToInt32(Enum.Parse(typeof(common_cs.LO_ART_TYP), common_cs.LO_ART_TYP.LOCAL.ToString())), 0, modul);
                // Writes the whole dataset; if this throws, the method returns -2 and _sys_id
                // keeps its earlier value.
                ta.Update(ds);
                _sys_id = nwArt.SYS_ID;
            }
            catch (Exception err) {
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// Edits by SYS_ID without checking the Kuerzel or whether the new name is already taken;
        /// an unknown ID changes nothing and still returns 0, and only a failure in Select or
        /// Update gives -1.
        /// </summary>
        public int EditLocal(string strID, string strName, string strPath) {
            string strFilter = String.Format("SYS_ID = '{0}' AND TYP = {1}", EscapeFilterValue(strID), (int)common_cs.LO_ART_TYP.LOCAL);
            try {
                DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                if (nwRow.Length != 0) {
                    nwRow[0].NAME = strName;
                    nwRow[0].PATH = strPath;
                    // Sends only this table, which writes the one modified row.
                    ta.Update(ds.SYS_LO_ART);
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
                

        }

        /// <summary>
        /// Editiert einen lokalen Zielort.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strPath"></param>
        /// <param name="strNewName"></param>
        /// <param name="strNewPath"></param>
        /// <returns></returns>
        public int EditLocal(string strName, string strPath, string strNewName, string strNewPath)
        {
            // The Equals calls sit outside the try, so a null strName throws to the caller instead
            // of returning -2; when old and new values are identical, the method returns 0 without
            // touching the table.
            if (strName.Equals(strNewName) && strPath.Equals(strNewPath))
                return 0;
            // Finds the row by old name, old path, Kuerzel and type; if nothing matches, nothing
            // changes and 0 is returned.
            string strFilter = string.Format("NAME = '{0}' AND PATH = '{1}' AND Kuerzel = '{2}' AND TYP = {3}", EscapeFilterValue(strName), EscapeFilterValue(strPath), EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.LOCAL);
            try
            {
                DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                if (nwRow.Length != 0)
                {
                    // The new name is checked against this user's other local rows before the row
                    // is changed, so a rename onto an existing name returns -1 and leaves the row
                    // as it was.
                    strFilter = string.Format("NAME = '{0}'  AND Kuerzel = '{2}' AND TYP = {3}", EscapeFilterValue(strNewName), strNewPath, EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.LOCAL);
                    DsVerwaltung2.SYS_LO_ARTRow[] nwCheck = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                    // The row being edited is excluded, so a path-only change such as A at X to A
                    // at Y finds only that row and goes on, while renaming to B when another row
                    // named B exists gives -1.
                    if (nwCheck.Any(r => r != nwRow[0]))
                        return -1;
                    nwRow[0].NAME = strNewName;
                    nwRow[0].PATH = strNewPath;
                    // Only reached after the duplicate check passes, so the table and the database
                    // change together.
                    ta.Update(ds.SYS_LO_ART);
                }
            }
            catch (Exception err)
            {
                return -2;
            }
            return 0;
        }
        /// <summary>
        /// Deletes by name and path, with no Kuerzel term in the filter, so it can match any LOCAL
        /// row that FillByUser loaded; if several rows match, only the first is deleted.
        /// </summary>
        public int DeleteLocal(string strName, string strPath) {
            string strFilter = string.Format("NAME = '{0}' AND PATH = '{1}' AND TYP = {2}", EscapeFilterValue(strName), EscapeFilterValue(strPath), (int)common_cs.LO_ART_TYP.LOCAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            try {
                if (nwRow.Length != 0) {
                    // Delete marks the row, Update sends the delete and AcceptChanges commits the
                    // table so the row is gone from it; the lists built earlier still hold the row
                    // until Refresh rebuilds the list for its type.
                    this.ds.SYS_LO_ART.BeginInit();
                    nwRow[0].Delete();
                    ta.Update(ds.SYS_LO_ART);
                    this.ds.SYS_LO_ART.AcceptChanges();
                    this.ds.SYS_LO_ART.EndInit();
                }
            }
            catch (Exception err) {
                // A failed Update ends here as -1; a name and path that match nothing return 0,
                // just as a successful deletion does.
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same steps as the name-and-path overload, with the row matched by SYS_ID within the
        /// LOCAL type.
        /// </summary>
        public int DeleteLocal(string strID) {
            string strFilter = String.Format("SYS_ID = '{0}' AND TYP = {1}", EscapeFilterValue(strID), (int)common_cs.LO_ART_TYP.LOCAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            try {
                if (nwRow.Length != 0) {
                    this.ds.SYS_LO_ART.BeginInit();
                    nwRow[0].Delete();
                    ta.Update(ds.SYS_LO_ART);
                    this.ds.SYS_LO_ART.AcceptChanges();
                    this.ds.SYS_LO_ART.EndInit();
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Fügt einen globalen Zielort hinzu.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public int AddGlobal(string strName, string strPath)
        {
            // Same duplicate rule as AddLocal, applied within the GLOBAL type, so a local entry
            // and a global entry may share a name.
            string strFilter = string.Format("NAME = '{0}' AND Kuerzel = '{1}' AND TYP = {2}", EscapeFilterValue(strName), EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.GLOBAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            if (nwRow.Length != 0)
                return -1;
            try
            {
                int modul = Convert.ToInt16(Enum.Parse(typeof(common_cs.UniarchModul), _modul.ToString()));
                _LastGeneratedID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
                // Unlike AddLocal, the IP field is stored empty here.
                DsVerwaltung2.SYS_LO_ARTRow nwArt = ds.SYS_LO_ART.AddSYS_LO_ARTRow(_LastGeneratedID, strName, "", strPath, _strKuerzel, "pwd", "", 0, 0, (int)common_cs.LO_ART_TYP.GLOBAL, 0, modul);
                ta.Update(ds);
                _sys_id = nwArt.SYS_ID;
            }
            catch (Exception err)
            {
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// Editiert einen globalen Zielort.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strPath"></param>
        /// <param name="strNewName"></param>
        /// <param name="strNewPath"></param>
        /// <returns></returns>
        public int EditGlobal(string strName, string strPath, string strNewName, string strNewPath)
        {
            // Same flow and codes as the name-based EditLocal: 0 for no change or no match, -1 for
            // a name taken by another row of this Kuerzel, and -2 for a failure.
            if (strName.Equals(strNewName) && strPath.Equals(strNewPath))
                return 0;
            string strFilter = string.Format("NAME = '{0}' AND PATH = '{1}' AND Kuerzel = '{2}' AND TYP = {3}", EscapeFilterValue(strName), EscapeFilterValue(strPath), EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.GLOBAL);
            try
            {
                DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                if (nwRow.Length != 0)
                {
                    strFilter = string.Format("NAME = '{0}'  AND Kuerzel = '{2}' AND TYP = {3}", EscapeFilterValue(strNewName), strNewPath, EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.GLOBAL);
                    DsVerwaltung2.SYS_LO_ARTRow[] nwCheck = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                    // Excludes the row itself, so changing only the path of a global entry does
                    // not count as a duplicate.
                    if (nwCheck.Any(r => r != nwRow[0]))
                        return -1;
                    nwRow[0].NAME = strNewName;
                    nwRow[0].PATH = strNewPath;
                    ta.Update(ds.SYS_LO_ART);
                }
            }
            catch (Exception err)
            {
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// Edits by SYS_ID with no duplicate check; here -1 means a failure, while in the
        /// name-based overload -1 means a duplicate and -2 a failure.
        /// </summary>
        public int EditGlobal(string strID, string strName, string strPath) {
            string strFilter = String.Format("SYS_ID = '{0}' AND TYP = {1}", EscapeFilterValue(strID), (int)common_cs.LO_ART_TYP.GLOBAL);

            try
            {
                DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                if (nwRow.Length != 0)
                {
                    nwRow[0].NAME = strName;
                    nwRow[0].PATH = strPath;
                    ta.Update(ds.SYS_LO_ART);
                }
            }
            catch (Exception err)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Löscht einen globalen Zielort.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public int DeleteGlobal(string strName, string strPath)
        {
            // Like DeleteLocal, the match leaves out Kuerzel and deletes only the first matching
            // row.
            string strFilter = string.Format("NAME = '{0}' AND PATH = '{1}' AND TYP = {2}", EscapeFilterValue(strName), EscapeFilterValue(strPath), (int)common_cs.LO_ART_TYP.GLOBAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            try {
                if (nwRow.Length != 0) {
                    this.ds.SYS_LO_ART.BeginInit();
                    nwRow[0].Delete();
                    ta.Update(ds.SYS_LO_ART);
                    this.ds.SYS_LO_ART.AcceptChanges();
                    this.ds.SYS_LO_ART.EndInit();
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Same delete sequence as the other overloads, matched by SYS_ID within the GLOBAL type.
        /// </summary>
        public int DeleteGlobal(string strID) {
            string strFilter = String.Format("SYS_ID = '{0}' AND TYP = {1}", EscapeFilterValue(strID), (int)common_cs.LO_ART_TYP.GLOBAL);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            try {
                if (nwRow.Length != 0) {
                    this.ds.SYS_LO_ART.BeginInit();
                    nwRow[0].Delete();
                    ta.Update(ds.SYS_LO_ART);
                    this.ds.SYS_LO_ART.AcceptChanges();
                    this.ds.SYS_LO_ART.EndInit();
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Fügt einen WCF-Zielort hinzu.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strIp"></param>
        /// <param name="nPort"></param>
        /// <param name="binding"></param>
        /// <returns></returns>
        public int AddWCF(string strName, string strIp, int nPort, int binding)
        {
            // Checks for duplicates by name only, within this Kuerzel and the WCF type; IP, port
            // and binding play no part.
            string strFilter = string.Format("NAME = '{0}' AND Kuerzel = '{1}' AND TYP = {2}", EscapeFilterValue(strName), EscapeFilterValue(_strKuerzel), (int)common_cs.LO_ART_TYP.WCF);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            if (nwRow.Length != 0)
                return -1;
            try
            {
                int modul = Convert.ToInt16(Enum.Parse(typeof(common_cs.UniarchModul), _modul.ToString()));
                _LastGeneratedID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
                // WCF rows keep an empty path; the IP, port and binding values are stored in the
                // row instead.
                DsVerwaltung2.SYS_LO_ARTRow nwArt = ds.SYS_LO_ART.AddSYS_LO_ARTRow(_LastGeneratedID, strName, "", "", _strKuerzel, "pwd", strIp, nPort, binding, (int)common_cs.LO_ART_TYP.WCF, 0, modul);
                ta.Update(ds);
                _sys_id = nwArt.SYS_ID;
            }
            catch (Exception err)
            {
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// Same delete sequence as the other delete methods, matched by SYS_ID within the WCF type.
        /// </summary>
        public int DeleteWCF(string strID) {
            string strFilter = String.Format("SYS_ID = '{0}' AND TYP = {1}", EscapeFilterValue(strID), (int)common_cs.LO_ART_TYP.WCF);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            try {
                if (nwRow.Length != 0) {
                    this.ds.SYS_LO_ART.BeginInit();
                    nwRow[0].Delete();
                    ta.Update(ds.SYS_LO_ART);
                    this.ds.SYS_LO_ART.AcceptChanges();
                    this.ds.SYS_LO_ART.EndInit();
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
        }

        public int DeleteWCF(string strName, string strIP, int nPort, int nBinding) {
            // Port and binding are numbers, so they appear unquoted, e.g. port 8080 and binding 1
            // give PORT = 8080 AND BINDING = 1; name and IP must match exactly.
            string strFilter = String.Format("NAME = '{0}' AND IP = '{1}' AND PORT = {2} AND BINDING = {3} AND TYP = {4}", EscapeFilterValue(strName), EscapeFilterValue(strIP), nPort.ToString(), nBinding.ToString(), (int)common_cs.LO_ART_TYP.WCF);
            DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
            try {
                if (nwRow.Length != 0) {
                    this.ds.SYS_LO_ART.BeginInit();
                    nwRow[0].Delete();
                    ta.Update(ds.SYS_LO_ART);
                    this.ds.SYS_LO_ART.AcceptChanges();
                    this.ds.SYS_LO_ART.EndInit();
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Replaces the name, IP, port and binding of the row with this SYS_ID, with no duplicate
        /// check, and leaves the path as it was; an unknown ID returns 0.
        /// </summary>
        public int EditWCF(string strID, string strName, string strIP, int nPort, int nBinding) {
            string strFilter = String.Format("SYS_ID = '{0}' AND TYP = {1}", EscapeFilterValue(strID), (int)common_cs.LO_ART_TYP.WCF);
            try {
                DsVerwaltung2.SYS_LO_ARTRow[] nwRow = ds.SYS_LO_ART.Select(strFilter) as DsVerwaltung2.SYS_LO_ARTRow[];
                if (nwRow.Length != 0) {
                    nwRow[0].NAME = strName;
                    nwRow[0].IP = strIP;
                    nwRow[0].PORT = nPort;
                    nwRow[0].BINDING = nBinding;
                    ta.Update(ds.SYS_LO_ART);
                }
            }
            catch (Exception err) {
                return -1;
            }
            return 0;
        }

        #region PROPERTIES.
        /// <summary>
        /// Gibt die Liste der lokalen Lagerorte zurück.
        /// </summary>
        public List<DsVerwaltung2.SYS_LO_ARTRow> LocalRowCollection {
            // Returns the list object itself, which BuildLocalList clears and refills in place, so
            // a caller holding it sees the new contents after Refresh for LOCAL.
            get {
                return this._listLocal;
            }
        }
        /// <summary>
        /// Gibt die Liste der globalen Lagerorte zurück.
        /// </summary>
        public List<DsVerwaltung2.SYS_LO_ARTRow> GlobalRowCollection
        {
            get
            {
                // Same list object that BuildGlobalList refills.
                return this._listGlobal;
            }
        }
        /// <summary>
        /// Gibt die Liste der WCF-Interfaces zurück.
        /// </summary>
        public List<DsVerwaltung2.SYS_LO_ARTRow> WCFRowCollection {
            get {
                // Same list object that BuildWCFList refills.
                return this._listWCF;
            }
        }
        #endregion

        /// <summary>
        /// Reloads the whole table but rebuilds only the list for typ; the other two lists keep the
        /// rows they held, and any other typ value rebuilds none of them.
        /// </summary>
        public void Refresh(common_cs.LO_ART_TYP typ) {
            // Clearing first leaves the table holding only what this fill returns, so rows removed
            // from the database no longer appear.
            ds.SYS_LO_ART.Clear();
            ta.FillByUser(ds.SYS_LO_ART, _strKuerzel);
            switch (typ) {
                case common_cs.LO_ART_TYP.WCF:
                    BuildWCFList();
                    break;
                case common_cs.LO_ART_TYP.LOCAL:
                    BuildLocalList();
                    break;
                case common_cs.LO_ART_TYP.GLOBAL:
                    BuildGlobalList();
                    break;
                default:
                    break;
            }
        }

    }
}
