/*
 * Manages archive records in the ARCHIVE table over ODBC. It creates archives with their regale,
 * imports them under a name and ID that are not yet taken, and reads one archive, all archives or
 * a user's archives. It also builds flat folder trees with user or group rights, renames archives
 * and deletes them. Import finds a free name with GetUniqueName, stamps the derived ID onto the
 * archive and its regale with SetID, then calls Create, which inserts the archive row and hands
 * each regal to Regal.Create. Delete first loads the full archive through GetById so it knows
 * which regale to pass to Regal.Delete. Methods that take a connection object leave it open, and
 * most of them open it when it is not already open.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;

namespace UAManagement.Archiv
{
    /// <summary>
    /// Static helpers only: all state lives in the database and in the ArchivInfo objects passed in
    /// or returned. Failures are mostly reported through an Error field, a CManageError return
    /// value or a null result rather than by throwing.
    /// </summary>
    public class Archiv
    {
        /// <summary>
        /// Needs an already open connection, because GetUniqueName runs its query without opening
        /// one. The free ID found there is passed to SetID, which runs it through BuildID once more
        /// and pushes the result to every regal before Create writes anything. The return value is
        /// Create's result; details of a failure are left in srcArcInfo.Error.
        /// </summary>
        public static bool Import(ArchivInfo srcArcInfo, string sNewName, OdbcConnection conn, DBType type, FIBU fibu)
        {
            string dstAName, dstName;
            GetUniqueName(sNewName, conn, out dstName, out dstAName);
            srcArcInfo.Name = dstName;
            SetID(srcArcInfo, dstAName);
            return Create(srcArcInfo, conn, type, fibu);  
        }
        /// <summary>
        /// Opens a connection of its own, delegates to the overload above and closes the connection
        /// in finally. Any exception, including a failed Open, turns into false without an error
        /// message.
        /// </summary>
        public static bool Import(ArchivInfo srcArcInfo, string sNewName, string sConn, DBType type, FIBU fibu)
        {
            OdbcConnection con = null;
            try
            {
                con = new OdbcConnection(sConn);
                con.Open();
                return UAManagement.Archiv.Archiv.Import(srcArcInfo, sNewName, con, type, fibu);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }
        /// <summary>
        /// The first attempt uses sNewName as is. Each retry builds a name from the original
        /// sNewName, not from the previous attempt, and cuts it so that the name plus suffix stays
        /// within 20 characters. Example: for "Buchhaltung Archiv 2024" the suffix " Kopie (1)" has
        /// 10 characters, so the first retry is "Buchhaltun Kopie (1)". From " Kopie (10)" onward
        /// only 9 characters are kept. A null or non-numeric count also counts as taken, so the
        /// loop only ends once the database reports a count of zero.
        /// </summary>
        public static void GetUniqueName(string sNewName, OdbcConnection conn, out string sName, out string sID)
        {
            int i = 0;
            sName = sNewName;
            while (true) //bis wir einen eindeutigen Namen und eine eindeutige ID haben
            {
                sID= UAManagement.CManageInfo.BuildID(sName);
                // Checks the derived ID against ANAME and the display name against BESCHR at the
                // same time, so a hit on either one forces another try.
                OdbcCommand cmd = new OdbcCommand(@"select count(*) from ARCHIVE where ANAME = ? OR BESCHR = ?", conn);
                cmd.Parameters.AddWithValue("", sID);
                cmd.Parameters.AddWithValue("", sName);
                object objcount = cmd.ExecuteScalar();
                int result;
                if (objcount != null && Int32.TryParse(objcount.ToString(), out result) && result<=0)
                {
                    break; //alles ok. Diesen Namen und die ID können wir nutzen
                }
                string sCopy = string.Format(" Kopie ({0})", (i + 1)); //diese ID und/oder dieser Name ist schon vorhanden;
                sName = sNewName.Substring(0, Math.Min(sNewName.Length, 20 - sCopy.Length)) + sCopy;
                i++;
            }
        }
        /// <summary>
        /// Derives the archive ID from sAName via BuildID. Each regal is then given an ID built
        /// from the new archive ID and its own RNAME, which keeps the regale tied to the archive
        /// after an import. ai.Regale must not be null here, unlike in Create, which checks for it.
        /// </summary>
        public static void SetID(ArchivInfo ai,string sAName)
        {
            ai.Id = UAManagement.CManageInfo.BuildID(sAName);
            foreach(RegalInfo ri in ai.Regale)
            {
                UAManagement.Archiv.Regal.SetID(ri, ai.Id, ri.RNAME);
            }
        }
        /// <summary>
        /// sName must not be null or empty; otherwise an ArchivInfo with only an Error set is
        /// returned and nothing touches the database. The bool result of Create is dropped, so
        /// callers must check ai.Error to know whether the insert worked.
        /// </summary>
        public static ArchivInfo
        Create(string sName, string sPath, OdbcConnection con, DBType type, FIBU fibu)
        {
            ArchivInfo ai = new ArchivInfo();

            if (string.IsNullOrEmpty(sName))
            {
                ai.Error = new CManageError("ArchivInfo kann nicht erstellt werden. sName ist null oder leer.");
                return ai;
            }
            Archiv.SetID(ai,UAManagement.CManageInfo.BuildID(sName));
            ai.Name = sName;
            Create(ai, con, type, fibu);
            return ai;
        }
        /// <summary>
        /// Refuses to insert when the ID already exists. A count of exactly 1 gets the "existiert
        /// schon" message naming the ID. A null or unparsable count leaves result at 0, and so does
        /// a count above 1 that fails the equality test, and both get the generic message. The
        /// connection is opened here if needed but not closed.
        /// </summary>
        public static bool Create(ArchivInfo ai, OdbcConnection con, DBType type, FIBU fibu)
        {
            bool bError = false;
            string strSearch = "select count(ANAME) from ARCHIVE where ANAME = ?";
            OdbcCommand cmd = new OdbcCommand(strSearch, con);
            cmd.Parameters.AddWithValue("", ai.Id ?? string.Empty);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                object objcount = cmd.ExecuteScalar();
                int result = 0;
                if (objcount == null || !Int32.TryParse(objcount.ToString(), out result) || result > 0)
                {
                    ai.Error = new UAManagement.CManageError();
                    ai.Error.ErrorMsg = (result == 1) ? string.Format("ArchiveInfo mit der ID '{0}' existiert schon.", ai.Id) : "ArchivInfo kann nicht erstellt werden.";
                    bError = true;
                }
                if (!bError)
                {
                    // The same command object is reused for the insert, so the parameters of the
                    // count query have to be cleared first, or the three new placeholders would
                    // bind to the wrong values.
                    cmd.CommandText = "INSERT INTO ARCHIVE(ANAME,BESCHR,PATH) VALUES (?,?,?)";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", ai.Id ?? string.Empty);
                    cmd.Parameters.AddWithValue("", ai.Name ?? string.Empty);
                    cmd.Parameters.AddWithValue("", ai.Path ?? string.Empty);
                    cmd.ExecuteNonQuery();
                    if (ai.Regale != null)
                    {
                        foreach (RegalInfo ri in ai.Regale)
                        {
                            // The first regal that fails stops the loop. Its error text becomes
                            // the exception message, and the catch below wraps it into ai.Error.
                            // Rows written before the failure are left as they are by this method.
                            if (!UAManagement.Archiv.Regal.Create(ri, con, type, fibu))
                            {
                                string error = "";
                                if (ri.Error != null) error += ri.Error.ErrorMsg;
                                throw new Exception(error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the regal failure thrown above, replaces a count error
                // that was set earlier and makes the method return false.
                ai.Error = new CManageError();
                ai.Error.ErrorMsg = string.Format("ArchivInfo kann nicht erstellt werden. \n\n{0}", ex.Message);
                bError = true;
            }
            return !bError;
        }
        /// <summary>
        /// Returns one item per folder, ordered by ARO, with the user's rights on it. Because of
        /// the LEFT JOIN every folder of every regal appears, even when the user has no rights row
        /// for it. Returns null both on a database error and when no folders exist, so callers
        /// cannot tell the two apart.
        /// </summary>
        public static ArcTreeOrdnerItem[] GetTreeByUser(string sUserKuerzel, OdbcConnection con)
        {
            List<ArcTreeOrdnerItem> items = new List<ArcTreeOrdnerItem>();

            string query = @"SELECT
 ORDNER.ARO AS ARO,
 ARCHIVE.BESCHR AS ABESCHR,
 ARCHIVE.ANAME AS A_ID,
 REGALE.BESCHR AS RBESCHR,
 REGALE.AR AS R_ID,
 ORDNER.BESCHR AS OBESCHR,
 V_BENUTZERRECHTE.KUERZEL AS USR_KUERZEL,
 V_BENUTZERRECHTE.LESEN AS LESEN,
 V_BENUTZERRECHTE.SCHREIBEN AS SCHREIBEN,
 V_BENUTZERRECHTE.LOESCHEN AS LOESCHEN
FROM  ARCHIVE join REGALE on ARCHIVE.ANAME = REGALE.ANAME 
JOIN ORDNER ON ARCHIVE.ANAME=ORDNER.ANAME AND REGALE.RNAME = ORDNER.RNAME 
LEFT JOIN V_BENUTZERRECHTE ON ORDNER.ARO = V_BENUTZERRECHTE.ARO and V_BENUTZERRECHTE.KUERZEL = ?
order by ARO
";

            OdbcCommand cmd = new OdbcCommand(query, con);
            cmd.Parameters.AddWithValue("", sUserKuerzel);

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    bool _Read;
                    bool _Write;
                    bool _Delete;
                    bool _InGroup;
                    // An empty KUERZEL means the LEFT JOIN found no rights row for this folder.
                    // The item is then marked as not in the group, with all three rights false.
                    // Otherwise each right is true only for the exact value "J".
                    if (string.IsNullOrEmpty(dr["USR_KUERZEL"].ToString()))
                    {
                        _Read = false;
                        _Write = false;
                        _Delete = false;
                        _InGroup = false;
                    }
                    else
                    {
                        _InGroup = true;
                        _Read = dr["LESEN"].ToString().Equals("J");
                        _Write = dr["SCHREIBEN"].ToString().Equals("J");
                        _Delete = dr["LOESCHEN"].ToString().Equals("J");
                    }

                    ArcTreeOrdnerItem item = new ArcTreeOrdnerItem(dr["ABESCHR"].ToString(), dr["A_ID"].ToString(), dr["RBESCHR"].ToString(),
                        dr["R_ID"].ToString(), dr["OBESCHR"].ToString(), dr["ARO"].ToString(), _InGroup, _Read, _Write, _Delete);
                    items.Add(item);
                }
                dr.Close();
            }
            catch (Exception)
            {
                items.Clear();
                return null;
            }


            if (items.Count > 0)
            {
                return items.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Same folder tree as GetTreeByUser, but the rights come from GRUPPENRECHTE for one group
        /// name. A null group name is bound as an empty string, which normally yields every folder
        /// with no rights.
        /// </summary>
        public static ArcTreeOrdnerItem[] GetTreeByGroup(string sGroupName, OdbcConnection con)
        {
            List<ArcTreeOrdnerItem> items = new List<ArcTreeOrdnerItem>();

            string query = @"SELECT
 ORDNER.ARO AS ARO,
 ARCHIVE.BESCHR AS ABESCHR,
 ARCHIVE.ANAME AS A_ID,
 REGALE.BESCHR AS RBESCHR,
 REGALE.AR AS R_ID,
 ORDNER.BESCHR AS OBESCHR,
 GRUPPENRECHTE.NAME AS GRP_NAME,
 GRUPPENRECHTE.LESEN AS LESEN,
 GRUPPENRECHTE.SCHREIBEN AS SCHREIBEN,
 GRUPPENRECHTE.LOESCHEN AS LOESCHEN
FROM  ARCHIVE join REGALE on ARCHIVE.ANAME = REGALE.ANAME 
JOIN ORDNER ON ARCHIVE.ANAME=ORDNER.ANAME AND REGALE.RNAME = ORDNER.RNAME 
LEFT JOIN GRUPPENRECHTE ON ORDNER.ARO = GRUPPENRECHTE.ARO and GRUPPENRECHTE.NAME = ?
order by ARO
";

            OdbcCommand cmd = new OdbcCommand(query, con);
            cmd.Parameters.AddWithValue("", sGroupName ?? string.Empty);

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    bool _Read;
                    bool _Write;
                    bool _Delete;
                    bool _InGroup;
                    // A missing group name in a row means the group has no rights entry for that
                    // folder, so all flags stay false.
                    if (string.IsNullOrEmpty(dr["GRP_NAME"].ToString()))
                    {
                        _Read = false;
                        _Write = false;
                        _Delete = false;
                        _InGroup = false;
                    }
                    else
                    {
                        _InGroup = true;
                        _Read = dr["LESEN"].ToString().Equals("J");
                        _Write = dr["SCHREIBEN"].ToString().Equals("J");
                        _Delete = dr["LOESCHEN"].ToString().Equals("J");
                    }

                    ArcTreeOrdnerItem item = new ArcTreeOrdnerItem(dr["ABESCHR"].ToString(), dr["A_ID"].ToString(), dr["RBESCHR"].ToString(),
                        dr["R_ID"].ToString(), dr["OBESCHR"].ToString(), dr["ARO"].ToString(), _InGroup, _Read, _Write, _Delete);
                    items.Add(item);
                }
                dr.Close();
            }
            catch (Exception)
            {
                items.Clear();
                return null;
            }


            if (items.Count > 0)
            {
                return items.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Wraps the connection-object overload with a connection of its own, which is closed in
        /// finally. Any exception is reported as a connection-opening error, whatever its real
        /// cause. A null result from the inner call, meaning no archive with that ID, is passed
        /// through as null.
        /// </summary>
        public static ArchivInfo GetById(string ID, string sConn, bool bMitRegalen, bool bMitOrdnern, bool bMitFeldern)
        {
            ArchivInfo ai = null;
            if (string.IsNullOrEmpty(sConn))
            {
                ai = new ArchivInfo();
                ai.Error = new CManageError("Der Paremeter sConn ist null oder leer.");
                return ai;
            }
            OdbcConnection con = null;
            try
            {
                con = new OdbcConnection(sConn);
                con.Open();
                ai = GetById(ID,con, bMitRegalen, bMitOrdnern, bMitFeldern);
            }
            catch
            {
                ai = new ArchivInfo();
                ai.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung");
                return ai;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
            return ai;
        }
        /// <summary>
        /// The ID is validated with IsValidId before any query, so malformed IDs are answered with
        /// an error object instead of a query. If no ARCHIVE row matches, the method returns null
        /// rather than an error object; the finally block still closes the reader on that path.
        /// bMitOrdnern and bMitFeldern only have an effect together with bMitRegalen, because they
        /// are simply passed on to Regal.GetByArchiv.
        /// </summary>
        public static ArchivInfo GetById(string ID, OdbcConnection con, bool bMitRegalen, bool bMitOrdnern, bool bMitFeldern)
        {
            bool bError = false;
            ArchivInfo ai = new ArchivInfo();
            if (!Archiv.IsValidId(ID))
            {
                ai.Error = new CManageError("ArchivInfo kann nicht geliefert werden. Der Parameter ID ist ungültig.");
                return ai;
            }

            string query = @"select BESCHR, PATH from ARCHIVE where ANAME = ?";
            OdbcCommand cmd = new OdbcCommand(query, con);
            cmd.Parameters.AddWithValue("", ID);

            OdbcDataReader dr = null;

            //Archiv einlesen
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    ai.Id = ID;
                    ai.Name = dr["BESCHR"].ToString();
                    ai.Path = dr["PATH"].ToString();
                }
                else return null;
                dr.Close();
            }
            catch (Exception ex)
            {
                ai.Error = new CManageError(string.Format("ArchivInfo kann nicht geliefert werden.\n{0}", ex.Message));
                bError = true;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }
            //Regaldaten holen
            if (!bError)
            {
                if (bMitRegalen)
                {
                    // A null Result without an error leaves ai.Regale as it was on the new object.
                    RegalInfos ris = Regal.GetByArchiv(ID, con, bMitOrdnern, bMitFeldern);
                    if (ris.Error == null)
                    {
                        if (ris.Result != null) ai.Regale = ris.Result;
                    }
                    else
                    {
                        ai.Error = new CManageError(string.Format("Fehler beim Auslesen der Regaldaten.{0}{1}", System.Environment.NewLine, ris.Error.ErrorMsg));
                        bError = true;
                    }
                }
            }
            // On any error the name and path are blanked. Id may still hold the requested value if
            // the read itself succeeded before the regal load failed.
            if (bError)
            {
                ai.Name = string.Empty;
                ai.Path = string.Empty;
            }

            return ai;
        }
        /// <summary>
        /// Each nullable flag adds a condition only when it has a value: true requires 'J', false
        /// requires 'N', and null leaves that right unfiltered. Example: bLesen=true,
        /// bSchreiben=null, bLoeschen=false gives " AND V_BENUTZERRECHTE.LESEN='J' AND
        /// V_BENUTZERRECHTE.LOESCHEN='N'". An archive qualifies when at least one of its folders
        /// meets the conditions. Only fixed literals are spliced into the SQL; the user ID stays a
        /// parameter.
        /// </summary>
        public static ArchivInfo[] GetByUser(string UserID, OdbcConnection con, bool? bLesen, bool? bSchreiben, bool? bLoeschen)
        {
            List<ArchivInfo> items = new List<ArchivInfo>();
            string sSql = string.Empty;
            if (bLesen.HasValue)
            {
                sSql += (bLesen.Value) ? " AND V_BENUTZERRECHTE.LESEN='J'" : " AND V_BENUTZERRECHTE.LESEN='N'";
            }
            if (bSchreiben.HasValue)
            {
                sSql += (bSchreiben.Value) ? " AND V_BENUTZERRECHTE.SCHREIBEN='J'" : " AND V_BENUTZERRECHTE.SCHREIBEN='N'";
            }
            if (bLoeschen.HasValue)
            {
                sSql += (bLoeschen.Value) ? " AND V_BENUTZERRECHTE.LOESCHEN='J'" : " AND V_BENUTZERRECHTE.LOESCHEN='N'";
            }
            string query = string.Format(@"select distinct ORDNER.ANAME   FROM ORDNER INNER JOIN V_BENUTZERRECHTE
ON (ORDNER.ARO=V_BENUTZERRECHTE.ARO) 
WHERE V_BENUTZERRECHTE.KUERZEL=? {0}", sSql);

            //hole alle archive des users. Liefert das Archiv einen Fehler, wird es nicht in die Liste der archive mit aufgenommen
            OdbcCommand cmd = new OdbcCommand(query, con);
            cmd.Parameters.AddWithValue("", UserID ?? string.Empty);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcDataReader dr = cmd.ExecuteReader();
                // All names are read and the reader is closed before GetById runs, because GetById
                // issues its own commands on the same connection.
                List<string> aNames = new List<string>();
                while (dr.Read())
                {
                    aNames.Add(dr["ANAME"].ToString());
                }
                dr.Close();
                foreach (string sName in aNames)
                {
                    // Loads only the archive header with no regale. Archives that come back null
                    // or with an error are left out instead of failing the whole list.
                    ArchivInfo ai = GetById(sName, con, false, false, false);
                    if (ai != null && ai.Error == null)
                    {
                        items.Add(ai);
                    }
                }
            }
            catch (Exception)
            {
                items.Clear();
            }
            if (items.Count > 0)
            {
                return items.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Builds the full archive, regal and folder tree from one joined query. bMitRegalen and
        /// bMitOrdnern are not read; regale and folders are always included, and bMitFeldern adds
        /// the fields. The result is null on any exception or when no archive exists.
        /// </summary>
        public static ArchivInfo[] GetAll(OdbcConnection con, bool bMitRegalen, bool bMitOrdnern, bool bMitFeldern, bool bFilterMandOrdner)
        {
            List<ArchivInfo> items = new List<ArchivInfo>();
            string query;
            if (bFilterMandOrdner)
            {
                 // The filter only affects the archive MANDANTEN. tSysOrdner matches a folder when
                 // the archive MANDANTEN has a folder with the same ONAME in its BASISREGAL. Such
                 // folders are kept only in BASISREGAL itself, so same-named folders in other
                 // regale of MANDANTEN are dropped. Rows of MANDANTEN with no folder at all,
                 // meaning regale without folders or an archive without regale, are removed as
                 // well.
                 query =
@"select 
ARCHIVE.ANAME, ARCHIVE.BESCHR as ABeschr, ARCHIVE.PATH as APath, 
REGALE.AR, REGALE.RNAME,REGALE.BESCHR as RBeschr, REGALE.PATH as RPath, 
tAll.ARO, tAll.ONAME, tAll.BESCHR as OBeschr, tAll.PATH as OPath, tAll.ANZFELDER, tAll.FARBE, tAll.ANZDOK, tAll.GESP, tAll.BITMAP, tAll.REPL, tAll.BENACHR, tAll.AUTO_OCR
from ARCHIVE
left join REGALE
on (REGALE.ANAME=ARCHIVE.ANAME)
left join 
(
ORDNER 
as tAll 
left join ( select * from ORDNER where ANAME='MANDANTEN' AND RNAME='BASISREGAL') 
as tSysOrdner 
on (tAll.ANAME=tSysOrdner.ANAME AND tAll.ONAME=tSysOrdner.ONAME)
)
on (REGALE.ANAME=tAll.ANAME AND REGALE.RNAME=tAll.RNAME)
where (tSysOrdner.ARO is NULL OR REGALE.RNAME='BASISREGAL') AND (ARCHIVE.ANAME<>'MANDANTEN' OR tAll.ONAME is not NULL) order by ANAME, AR, ARO";
            }
            else
            {
                 query =
@"select 
ARCHIVE.ANAME, ARCHIVE.BESCHR as ABeschr, ARCHIVE.PATH as APath, 
REGALE.AR, REGALE.RNAME,REGALE.BESCHR as RBeschr, REGALE.PATH as RPath, 
tAll.ARO, tAll.ONAME, tAll.BESCHR as OBeschr, tAll.PATH as OPath, tAll.ANZFELDER, tAll.FARBE, tAll.ANZDOK, tAll.GESP, tAll.BITMAP, tAll.REPL, tAll.BENACHR,  tAll.AUTO_OCR
from ARCHIVE
left join REGALE
on (REGALE.ANAME=ARCHIVE.ANAME)
left join ORDNER as tAll 
on (REGALE.ANAME=tAll.ANAME AND REGALE.RNAME=tAll.RNAME)  order by ANAME, AR, ARO";
            }

            OdbcCommand cmd = new OdbcCommand(query, con);
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                OdbcDataReader dr = cmd.ExecuteReader();
                List<RegalInfo> retRegale = null;
                List<OrdnerInfo> retOrdner = null;
                ArchivInfo retArchiv = null;
                RegalInfo rINew = null;
                // Depends on the ORDER BY ANAME, AR, ARO, which keeps all rows of one archive and
                // of one regal next to each other. A change of ANAME closes the previous archive's
                // regal list, and a change of AR closes the previous regal's folder list. The
                // folder list of a regal is written when the next regal starts, even if that regal
                // belongs to the next archive.
                while (dr.Read())
                {
                    string aname = dr["ANAME"].ToString();
                    if (retArchiv == null || retArchiv.Id != aname ) //neues Archiv
                    {
                        if (retArchiv != null)
                        {
                            retArchiv.Regale = retRegale.ToArray(); //altes Archiv komplett drin. Schreiben und neu anlegen
                        }
                        retRegale = new List<RegalInfo>();
                        retArchiv = new ArchivInfo();
                        retArchiv.Id = aname;
                        retArchiv.Name = dr["ABeschr"].ToString();
                        retArchiv.Path = dr["APath"].ToString();
                        items.Add(retArchiv);
                    }
                    string arRegal = dr["AR"].ToString();
                    // An empty AR comes from the LEFT JOIN on an archive without regale. Such an
                    // archive is kept with an empty regal array. In the same way, an empty ARO
                    // yields a regal with no folders.
                    if (!string.IsNullOrEmpty(arRegal))
                    {
                        if (rINew == null || rINew.Id != arRegal)
                        {
                            if (rINew != null)
                            {
                                rINew.Ordner = retOrdner.ToArray(); //alte Liste der Ordner in altes Regal schreiben
                            }
                            retOrdner = new List<OrdnerInfo>();
                            rINew = new RegalInfo();
                            rINew.Id = arRegal;
                            rINew.ANAME = aname;
                            rINew.RNAME = dr["RNAME"].ToString();
                            rINew.Name = dr["RBeschr"].ToString();
                            rINew.Path = dr["RPath"].ToString();
                            retRegale.Add(rINew);
                        }
                        string aro = dr["ARO"].ToString();
                        if (!string.IsNullOrEmpty(aro))
                        {
                            OrdnerInfo newOrdner = new OrdnerInfo();
                            newOrdner.Id = aro;
                            newOrdner.ONAME = dr["ONAME"].ToString();
                            newOrdner.RNAME = dr["RNAME"].ToString();
                            newOrdner.ANAME = dr["ANAME"].ToString();
                            newOrdner.Name = dr["OBeschr"].ToString();
                            newOrdner.Path = dr["OPath"].ToString();
                            int x = 0;
                            // Numeric columns are assigned only when they are not NULL and parse
                            // as integers; otherwise the field keeps the OrdnerInfo default. x is
                            // reused for each of these columns, which is fine because it is
                            // assigned only after a successful parse.
                            if (!dr.IsDBNull(dr.GetOrdinal("ANZFELDER")) && Int32.TryParse(dr["ANZFELDER"].ToString(), out x))
                            {
                                newOrdner.ANZFELDER = x;
                            }
                            if (!dr.IsDBNull(dr.GetOrdinal("FARBE")) && Int32.TryParse(dr["FARBE"].ToString(), out x))
                            {
                                newOrdner.FARBE = x;
                            }
                            if (!dr.IsDBNull(dr.GetOrdinal("ANZDOK")) && Int32.TryParse(dr["ANZDOK"].ToString(), out x))
                            {
                                newOrdner.ANZDOK = x;
                            }
                            if (!dr.IsDBNull(dr.GetOrdinal("GESP")) && Int32.TryParse(dr["GESP"].ToString(), out x))
                            {
                                newOrdner.GESP = x;
                            }
                            newOrdner.BITMAP = dr["BITMAP"].ToString();
                            if(!dr.IsDBNull(dr.GetOrdinal("REPL")) && dr["REPL"].ToString().Length >0 )
                            {
                                // Only the first character of REPL is stored.
                                newOrdner.REPL = dr["REPL"].ToString()[0];
                            }
                            if (!dr.IsDBNull(dr.GetOrdinal("AUTO_OCR")) && Int32.TryParse(dr["AUTO_OCR"].ToString(), out x))
                            {
                                newOrdner.AUTO_OCR = x;
                            }
                            newOrdner.BENACHR = dr["BENACHR"].ToString();
                            retOrdner.Add(newOrdner);
                        }
                    }
                }
                dr.Close();
                // The loop only flushes lists when the next archive or regal begins, so the last
                // archive and the last regal have to get their lists here.
                if (retArchiv != null)
                {
                    retArchiv.Regale = retRegale.ToArray();
                }
                if (rINew != null)
                {
                    rINew.Ordner = retOrdner.ToArray();
                }
                if (bMitFeldern)
                {
                    foreach (ArchivInfo ai in items)
                    {
                        foreach (RegalInfo ri in ai.Regale)
                        {
                            foreach (OrdnerInfo oi in ri.Ordner) //alle Felder in der Ordnerliste holen
                            {
                                // Each folder's fields are loaded by ID with a separate query. The
                                // reader has to be closed before this point, because the same
                                // connection is used.
                                oi.Felder = UAManagement.Archiv.Feld.GetByOrdner(oi.Id, con, false, 0);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                items.Clear();
            }
            if (items.Count > 0)
            {
                return items.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Loads the archive fully, with regale, folders and fields, so that Regal.Delete has
        /// everything it needs. If no archive exists, ai is null, and the private overload reports
        /// the resulting exception as its error message.
        /// </summary>
        public static CManageError Delete(string ID, DBType type, FIBU fibu, OdbcConnection con)
        {
            ArchivInfo ai = Archiv.GetById(ID, con, true, true, true);
            if (ai != null && ai.Error != null) return ai.Error;
            return Archiv.Delete(ai, type, fibu, con);
        }
        /// <summary>
        /// The ARCHIVE row is deleted first, then each regal is handed to Regal.Delete. Their
        /// return values are not checked, so only exceptions make it into the returned error. A
        /// null result means success.
        /// </summary>
        private static CManageError Delete(ArchivInfo ai, DBType type, FIBU fibu, OdbcConnection con)
        {
            bool bError = false;
            CManageError error = null;

            OdbcCommand cmd = new OdbcCommand(string.Empty, con);
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                if (!bError)
                {
                    cmd.CommandText = "delete from ARCHIVE where ANAME = ?";
                    cmd.Parameters.AddWithValue("", ai.Id ?? string.Empty);
                    cmd.ExecuteNonQuery();
                    if (ai.Regale != null)
                    {
                        foreach (RegalInfo ri in ai.Regale)
                        {
                            UAManagement.Archiv.Regal.Delete(ri,type,fibu,con);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = new CManageError(string.Format("ArchivInfo konnte nicht gelöscht werden.\n{0}", ex.Message));
            }
            return error;
        }
        /// <summary>
        /// A null connection throws instead of returning an error. The ID limit of 20 matches
        /// IsValidId, and the name limit is 255 characters. Only BESCHR changes, so ANAME and the
        /// links of regale and folders stay untouched. A null result means success, even when no
        /// row matched the ID.
        /// </summary>
        public static CManageError Rename(string ID, string NewName, OdbcConnection con)
        {
            if (con == null) throw new NullReferenceException();
            CManageError result = null;
            if (string.IsNullOrEmpty(ID) || ID.Length > 20 || string.IsNullOrEmpty(NewName) || NewName.Length > 255)
            {
                return new CManageError("Archiv konnte nicht umbennant werden. Ungültige Parameter.");
            }
            string query = @"update ARCHIVE set BESCHR = ? where ANAME = ?";
            OdbcCommand cmd = new OdbcCommand(query, con);
            cmd.Parameters.AddWithValue("", NewName);
            cmd.Parameters.AddWithValue("", ID);
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result = new CManageError(string.Format("Archiv konnte nicht umbennant werden.{0}", ex.Message));
            }
            return result;
        }
        /// <summary>
        /// Accepts 1 to 20 characters from ASCII letters, digits and underscore, with the anchors
        /// ruling out anything else. Example: "ARCHIV_01" passes, while "Archiv 1" fails because of
        /// the space, and so does a 21-character ID.
        /// </summary>
        public static bool IsValidId(string sID)
        {
            if(string.IsNullOrEmpty(sID))
            {
                return false; 
            }
            string sPattern = "^[A-Za-z0-9_]{1,20}$";
            return Regex.IsMatch(sID, sPattern);
        }
    }
}
