/*
 * Reads and writes archive records in the ARCHIVE table over ODBC and passes the matching work on
 * to Regal and Ordner. It can create an archive, import one under a name that does not collide,
 * load one, several or all archives as ArchivInfo trees, build permission trees for a user or a
 * group, rename, and delete. Most methods take an OdbcConnection, open it if needed and leave it
 * open; the overloads that take a connection string open their own connection and close it in
 * finally. Import must run GetUniqueName, SetID, AnalyseNewArchiv and Create in that order, so the
 * ids of the archive and its Regale are set before any check or insert. Failures are usually
 * reported rather than thrown: through the Error property of an info object, a returned
 * CManageError, false, or null for list results.
 */
using Dralalio;
using System.Data.Odbc;

namespace UAManagement.Archiv
{
    /// <summary>
    /// All members are static and the class keeps no state, so every call gets its connection as an
    /// argument or builds one from a connection string.
    /// </summary>
    public class Archiv
    {

        /// <summary>
        /// Copies srcArcInfo into the database under a free name. It changes srcArcInfo in place
        /// (Name, Id, the Regal ids and, on failure, Error) and returns false as soon as the
        /// analysis or the creation fails.
        /// </summary>
        public static bool Import(ArchivInfo srcArcInfo, string sNewName, OdbcConnection conn, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu)
        {
            // If the lookup query throws, the exception leaves this method; only the
            // connection-string overload turns it into false.
            GetUniqueName(sNewName, conn, out string sName, out string sID);

            srcArcInfo.Name = sName;

            // The archive and all its Regale are given new ids before the analysis, so the checks
            // and the inserts see the final keys.
            SetID(srcArcInfo, sID);

            // The field-type mismatch check is always turned on for imports.
            BoolResult result = AnalyseNewArchiv(srcArcInfo, conn, type, true);

            if (result.Result == false)
            {
                // The first failing Regal's error is copied onto the archive, so the caller reads
                // it from srcArcInfo.Error.
                srcArcInfo.Error = result.Error;
                return false;
            }

            return Create(srcArcInfo, conn, type, fibu);
        }

        /// <summary>
        /// Runs Regal.AnalyseNewRegal on each Regal in order and returns the first failing result
        /// unchanged. An archive with null Regale passes as success with an empty error text.
        /// </summary>
        public static BoolResult AnalyseNewArchiv(ArchivInfo ai, OdbcConnection con, Dralalio.Context.DBType type, bool bCheckForFieldTypeMismatch = true)
        {
            if (ai.Regale != null)
            {
                foreach (RegalInfo r in ai.Regale)
                {
                    BoolResult result = Regal.AnalyseNewRegal(r, con, type, bCheckForFieldTypeMismatch);

                    if (result.Result == false)
                    {
                        return result;
                    }
                }
            }

            return new BoolResult(true, "");
        }

        /// <summary>
        /// Opens a connection of its own for the import and closes it in finally, whatever the
        /// outcome.
        /// </summary>
        public static bool Import(ArchivInfo srcArcInfo, string sNewName, string sConn,  Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu)
        {
            OdbcConnection con = null;

            try
            {
                con = new OdbcConnection(sConn);
                con.Open();
                return Import(srcArcInfo, sNewName, con, type, fibu);
            }
            catch
            {
                // Exceptions here, such as a failed Open or a failed name lookup, give false
                // without setting srcArcInfo.Error, unlike failures reported from inside Import or
                // Create.
                return false;
            }
            finally
            {
                if (con != null && con.State == System.Data.ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Finds a name whose id and description are both unused in ARCHIVE. It tries sNewName
        /// first, then adds numbered suffixes until the count query returns 0. sID is the value
        /// CManageInfo.BuildID gives for the final sName.
        /// </summary>
        public static void GetUniqueName(string sNewName, OdbcConnection conn, out string sName, out string sID)
        {
            int navInd = 0;
            sName = sNewName;
            while (true)
            {
                sID = CManageInfo.BuildID(sName);

                // A clash on either column forces another try: the built id against ANAME or the
                // plain name against BESCHR.
                OdbcCommand cmd = new OdbcCommand("select count(*) from ARCHIVE where ANAME = ? OR BESCHR = ?", conn);
                cmd.Parameters.AddWithValue("", sID);
                cmd.Parameters.AddWithValue("", sName);

                object obj = cmd.ExecuteScalar();

                // A null or non-numeric count is handled like a clash, so the loop goes on to the
                // next suffix.
                if (obj != null && int.TryParse(obj.ToString(), out int iRes) && iRes <= 0)
                {
                    break;
                }

                // The suffix number starts at 1 and rises with each failed try; the base name
                // itself is never changed.
                string extend = string.Format(" Kopie ({0})", navInd + 1);
                // The result is kept to at most 20 characters. Example: a 25-character name with "
                // Kopie (1)" (10 chars) keeps its first 10 characters, giving 20. With " Kopie
                // (10)" (11 chars) it keeps 9.
                sName = sNewName.Substring(0, System.Math.Min(sNewName.Length, 20 - extend.Length)) + extend;
                navInd++;
            }
        }

        /// <summary>
        /// Sets ai.Id from CManageInfo.BuildID(sAName), then re-keys each Regal with Regal.SetID
        /// using the new archive id and the Regal's own RNAME. ai.Regale must not be null, because
        /// foreach over null throws.
        /// </summary>
        public static void SetID(ArchivInfo ai, string sAName)
        {
            ai.Id = CManageInfo.BuildID(sAName);
            foreach (RegalInfo r in ai.Regale)
            {
                Regal.SetID(r, ai.Id, r.RNAME);
            }
        }

        /// <summary>
        /// Builds a fresh ArchivInfo from a name and stores it. The caller learns of any failure
        /// only through result.Error, since Create's bool result is not passed on.
        /// </summary>
        public static ArchivInfo Create(string sName, string sPath, OdbcConnection con, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu)
        {
            //initialize result
            ArchivInfo result = new ArchivInfo();

            // An empty name returns at once, before any database access.
            if (string.IsNullOrEmpty(sName))
            {
                result.Error = new CManageError("ArchivInfo kann nicht erstellt werden. sName ist null oder leer.");
                return result;
            }

            SetID(result, CManageInfo.BuildID(sName));
            result.Name = sName;

            // Create writes any failure into result.Error, so the returned object carries the
            // outcome.
            Create(result, con, type, fibu);

            return result;
        }

        /// <summary>
        /// Inserts the ARCHIVE row and then creates each Regal. It returns true only when the
        /// existence check, the insert and every Regal.Create succeed; otherwise ai.Error holds the
        /// message.
        /// </summary>
        public static bool Create(ArchivInfo ai, OdbcConnection con, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu)
        {
            bool bError = false;

            OdbcCommand cmd = new OdbcCommand("select count(ANAME) from ARCHIVE where ANAME = ?", con);
            cmd.Parameters.AddWithValue("", ai.Id ?? string.Empty);

            try
            {
                //con open
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                object obj = cmd.ExecuteScalar();
                int res = 0;
                // Three cases block the insert: a null scalar, a value that is not an integer, or
                // a count above 0. If parsing fails, res stays 0, so the generic message is used;
                // only an exact count of 1 gives the "already exists" text with the id.
                if (obj == null || !int.TryParse(obj.ToString(), out res) || res > 0)
                {
                    ai.Error = new CManageError()
                    {
                        ErrorMsg = (res == 1 ?
                            string.Format("ArchiveInfo mit der ID '{0}' existiert schon.", ai.Id)
                            : "ArchivInfo kann nicht erstellt werden.")
                    };
                    bError = true;
                }

                if (bError == false)
                {
                    //Archiv anlegen
                    cmd.CommandText = "INSERT INTO ARCHIVE(ANAME,BESCHR,PATH) VALUES (?,?,?)";
                    // The command is reused, so the select's parameter must be removed first;
                    // without Clear the insert would carry four parameters for three placeholders.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", ai.Id ?? string.Empty);
                    cmd.Parameters.AddWithValue("", ai.Name ?? string.Empty);
                    cmd.Parameters.AddWithValue("", ai.Path ?? string.Empty);
                    cmd.ExecuteNonQuery();

                    //Regale anlegen
                    if (ai.Regale != null)
                    {
                        foreach (RegalInfo r in ai.Regale)
                        {
                            // A failing Regal becomes an exception so that the catch below wraps
                            // its message. Regale after it are not created, and this method does
                            // not remove the ARCHIVE row or the Regale already written.
                            if (Regal.Create(r, con, type, fibu, true, true) == false)
                            {
                                string sMsg = "";
                                if (r.Error != null)
                                {
                                    sMsg += r.Error.ErrorMsg;
                                }

                                throw new System.Exception(sMsg);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // This replaces any Error set earlier, including a Regal's message, which is kept
                // only as text inside the new message.
                ai.Error = new CManageError()
                {
                    ErrorMsg = string.Format("ArchivInfo kann nicht erstellt werden. \n\n{0}", e.Message)
                };
                bError = true;
            }
            return !(bError == true);
        }


        /// <summary>
        /// Returns one ArcTreeOrdnerItem per ORDNER row joined to its archive and Regal, with the
        /// given user's rights on that row. It returns null both when no rows exist and when any
        /// exception occurs.
        /// </summary>
        public static ArcTreeOrdnerItem[] GetTreeByUser(string sUserKuerzel, OdbcConnection con)
        {
            System.Collections.Generic.List<ArcTreeOrdnerItem> lstResult = new System.Collections.Generic.List<ArcTreeOrdnerItem>();

            // The LEFT JOIN keeps ORDNER rows for which the user has no V_BENUTZERRECHTE row;
            // those come back with null rights columns. The results are sorted by ARO.
            OdbcCommand cmd = new OdbcCommand(@"SELECT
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
", con);

            cmd.Parameters.AddWithValue("", sUserKuerzel);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                System.Data.Odbc.OdbcDataReader odr = cmd.ExecuteReader();

                while (odr.Read())
                {
                    bool bRead;
                    bool bWrite;
                    bool bDelete;
                    bool bInGroup;

                    // DBNull.ToString() gives an empty string, so a row with no rights match lands
                    // here and is marked as not in the group, with every flag false.
                    if (string.IsNullOrEmpty(odr["USR_KUERZEL"].ToString()))
                    {
                        bRead = false;
                        bWrite = false;
                        bDelete = false;
                        bInGroup = false;
                    }
                    else
                    {
                        bInGroup = true;
                        // A flag is true only when the column text is exactly "J"; "j", "N", an
                        // empty value or anything else gives false.
                        bRead = (odr["LESEN"].ToString().Equals("J")) ? true : false;
                        bWrite = (odr["SCHREIBEN"].ToString().Equals("J")) ? true : false;
                        bDelete = (odr["LOESCHEN"].ToString().Equals("J")) ? true : false;
                    }

                    ArcTreeOrdnerItem item = new ArcTreeOrdnerItem(
                        odr["ABESCHR"].ToString(),
                        odr["A_ID"].ToString(),
                        odr["RBESCHR"].ToString(),
                        odr["R_ID"].ToString(),
                        odr["OBESCHR"].ToString(),
                        odr["ARO"].ToString(),
                        bInGroup,
                        bRead,
                        bWrite,
                        bDelete
                        );

                    lstResult.Add(item);
                }

                odr.Close();
            }
            catch (System.Exception)
            {
                // A failure part-way through discards the items already read, so the caller never
                // receives a partial tree.
                lstResult.Clear();
            }
            if (lstResult.Count > 0)
            {
                return lstResult.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Works like GetTreeByUser, but reads its rights from GRUPPENRECHTE for one group name
        /// instead of from V_BENUTZERRECHTE for a user.
        /// </summary>
        public static ArcTreeOrdnerItem[] GetTreeByGroup(string sGroupName, OdbcConnection con)
        {
            System.Collections.Generic.List<ArcTreeOrdnerItem> lstResult = new System.Collections.Generic.List<ArcTreeOrdnerItem>();

            OdbcCommand cmd = new OdbcCommand(@"SELECT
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
", con);

            // A null group name is bound as an empty string, so only rights rows with an empty
            // NAME can match.
            cmd.Parameters.AddWithValue("", sGroupName ?? string.Empty);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                System.Data.Odbc.OdbcDataReader odr = cmd.ExecuteReader();

                while (odr.Read())
                {
                    bool bRead;
                    bool bWrite;
                    bool bDelete;
                    bool bInGroup;

                    // An empty GRP_NAME means the LEFT JOIN found no rights row for this ORDNER
                    // entry.
                    if (string.IsNullOrEmpty(odr["GRP_NAME"].ToString()))
                    {
                        bRead = false;
                        bWrite = false;
                        bDelete = false;
                        bInGroup = false;
                    }
                    else
                    {
                        bInGroup = true;
                        bRead = (odr["LESEN"].ToString().Equals("J")) ? true : false;
                        bWrite = (odr["SCHREIBEN"].ToString().Equals("J")) ? true : false;
                        bDelete = (odr["LOESCHEN"].ToString().Equals("J")) ? true : false;
                    }

                    ArcTreeOrdnerItem item = new ArcTreeOrdnerItem(
                        odr["ABESCHR"].ToString(),
                        odr["A_ID"].ToString(),
                        odr["RBESCHR"].ToString(),
                        odr["R_ID"].ToString(),
                        odr["OBESCHR"].ToString(),
                        odr["ARO"].ToString(),
                        bInGroup,
                        bRead,
                        bWrite,
                        bDelete
                        );

                    lstResult.Add(item);
                }

                odr.Close();
            }
            catch (System.Exception)
            {
                lstResult.Clear();
            }
            if (lstResult.Count > 0)
            {
                return lstResult.ToArray();
            }

            return null;
        }


        /// <summary>
        /// Opens its own connection, loads the archive through the connection overload and closes
        /// the connection in finally. It returns null when the archive does not exist.
        /// </summary>
        public static ArchivInfo GetById(string ID, string sConn, bool bMitRegalen, bool bMitOrdnern, bool bMitFeldern, bool bMitErfassungsFelder = false)
        {
            ArchivInfo Result = null;

            if (string.IsNullOrEmpty(sConn))
            {
                Result = new ArchivInfo()
                {
                    Error = new CManageError("Der Paremeter sConn ist null oder leer.")
                };
                return Result;
            }

            OdbcConnection Con = null;

            try
            {
                Con = new OdbcConnection(sConn);
                Con.Open();
                // The inner overload catches its own query errors, so the catch below mostly sees
                // failures of the constructor or of Open.
                Result = GetById(ID, Con, bMitRegalen, bMitOrdnern, bMitFeldern, bMitErfassungsFelder);
            }
            catch
            {
                // Every exception here gets the connection-opening message, even one that came
                // from somewhere else.
                Result = new ArchivInfo()
                {
                    Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung")
                };
                return Result;
            }
            finally
            {
                if (Con != null && Con.State == System.Data.ConnectionState.Open)
                {
                    Con.Close();
                }
            }
            return Result;
        }

        /// <summary>
        /// Has three outcomes: null if no ARCHIVE row has this ANAME, an ArchivInfo with Error set
        /// (bad id, query failure or Regal load failure), or a filled ArchivInfo. The flags decide
        /// how deep Regal.GetByArchiv loads the tree.
        /// </summary>
        public static ArchivInfo GetById(string ID, OdbcConnection con, bool bMitRegalen, bool bMitOrdnern, bool bMitFeldern, bool bMitErfassungsFelder = false)
        {
            bool bError = false;

            ArchivInfo result = new ArchivInfo();

            // The id is checked against IsValidId before any query, so a malformed id never
            // reaches the database.
            if (!IsValidId(ID))
            {
                result.Error = new CManageError("ArchivInfo kann nicht geliefert werden. Der Parameter ID ist ungültig.");
                return result;
            }


            OdbcCommand cmd = new OdbcCommand("select BESCHR, PATH from ARCHIVE where ANAME = ?", con);
            cmd.Parameters.AddWithValue("", ID);

            System.Data.Odbc.OdbcDataReader odr = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                odr = cmd.ExecuteReader();

                if (odr.Read())
                {
                    result.Id = ID;
                    result.Name = odr["BESCHR"].ToString();
                    result.Path = odr["PATH"].ToString();

                }
                else
                {
                    // Returning here still runs the finally block, which closes the reader.
                    return null;
                }

                odr.Close();
            }
            catch (System.Exception e)
            {
                result.Error = new CManageError(string.Format("ArchivInfo kann nicht geliefert werden.\n{0}", e.Message));
                bError = true;
            }
            finally
            {
                // Closes the reader when an exception skipped the Close call inside try.
                if (odr != null && odr.IsClosed == false)
                {
                    odr.Close();
                }
            }

            //regale holen
            if (bError == false && bMitRegalen == true)
            {
                // Regale are loaded only after the archive row was read without error.
                RegalInfos regalinfos = Regal.GetByArchiv(ID, con, bMitOrdnern, bMitFeldern, bMitErfassungsFelder);
                if (regalinfos.Error == null)
                {
                    if (regalinfos.Result != null)
                    {
                        // When the load reports no error but gives a null list, Regale keeps its
                        // default value.
                        result.Regale = regalinfos.Result;
                    }
                }
                else
                {
                    result.Error = new CManageError(string.Format("Fehler beim Auslesen der Regaldaten.{0}{1}", System.Environment.NewLine, regalinfos.Error.ErrorMsg));
                    bError = true;
                }
            }

            //clear result
            if (bError == true)
            {
                // On error, Name and Path are blanked, but Id stays set if the row had already
                // been read.
                result.Name = string.Empty;
                result.Path = string.Empty;
            }

            return result;
        }



        /// <summary>
        /// Returns the archives that contain at least one ORDNER entry where the user has the
        /// requested rights. Each archive is loaded without Regale, and null comes back for no
        /// match or any failure.
        /// </summary>
        public static ArchivInfo[] GetByUser(string UserID, OdbcConnection con, bool? bLesen, bool? bSchreiben, bool? bLoeschen)
        {
            System.Collections.Generic.List<ArchivInfo> lstResult = new System.Collections.Generic.List<ArchivInfo>();

            string sSqlSub = string.Empty;

            // Each null flag adds no condition, true requires 'J' and false requires 'N'. Example:
            // bLesen=true, bSchreiben=null, bLoeschen=false gives " AND V_BENUTZERRECHTE.LESEN='J'
            // AND V_BENUTZERRECHTE.LOESCHEN='N'".
            if (bLesen.HasValue)
            {
                sSqlSub += (bLesen.Value == true) ? " AND V_BENUTZERRECHTE.LESEN='J'" : " AND V_BENUTZERRECHTE.LESEN='N'";
            }

            if (bSchreiben.HasValue)
            {
                sSqlSub += (bSchreiben.Value == true) ? " AND V_BENUTZERRECHTE.SCHREIBEN='J'" : " AND V_BENUTZERRECHTE.SCHREIBEN='N'";
            }

            if (bLoeschen.HasValue)
            {
                sSqlSub += (bLoeschen.Value == true) ? " AND V_BENUTZERRECHTE.LOESCHEN='J'" : " AND V_BENUTZERRECHTE.LOESCHEN='N'";
            }
            // Only the fixed literals above are put into the SQL text; the user id is bound as a
            // parameter. DISTINCT lists each archive once, however many of its ORDNER rows match.
            OdbcCommand cmd = new OdbcCommand(string.Format("select distinct ORDNER.ANAME "
                + "  FROM ORDNER INNER JOIN V_BENUTZERRECHTE\r\nON (ORDNER.ARO=V_BENUTZERRECHTE.ARO) "
                + "\r\nWHERE V_BENUTZERRECHTE.KUERZEL=? {0}", sSqlSub), con);
            cmd.Parameters.AddWithValue("", UserID ?? string.Empty);


            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                System.Data.Odbc.OdbcDataReader odr = cmd.ExecuteReader();

                System.Collections.Generic.List<string> lstArchiveNames = new System.Collections.Generic.List<string>();

                while (odr.Read())
                {

                    lstArchiveNames.Add(odr["ANAME"].ToString());

                }

                // All names are read and the reader is closed before the GetById calls, so those
                // queries run on the same connection with no reader still open.
                odr.Close();

                foreach (string sAName in lstArchiveNames)
                {
                    ArchivInfo ai = GetById(sAName, con, false, false, false);

                    // Archives that fail to load or are not found are skipped.
                    if (ai != null && ai.Error == null)
                    {
                        lstResult.Add(ai);
                    }
                }
            }
            catch (System.Exception)
            {
                lstResult.Clear();
            }
            if (lstResult.Count > 0)
            {
                return lstResult.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Loads every archive with its Regale, Ordner and the ART = 0 masks of each Ordner in a
        /// single query. The flat rows are turned into a tree by the grouping loop below. It
        /// returns null for no rows or any failure.
        /// </summary>
        public static ArchivInfo[] GetAll(OdbcConnection con, bool bMitRegalen, bool bMitOrdnern, bool bFilterMandOrdner)
        {
            System.Collections.Generic.List<ArchivInfo> lstResult = new System.Collections.Generic.List<ArchivInfo>();
            string sSql;
            if (bFilterMandOrdner)
            {
                // Each Ordner is left-joined to the ORDNER row with the same ANAME and ONAME in
                // archive 'MANDANTEN', Regal 'BASISREGAL'. Rows with such a match are kept only
                // when their own Regal is 'BASISREGAL'. Rows of the 'MANDANTEN' archive are kept
                // only when they have an Ordner.
                sSql = @"select 
ARCHIVE.ANAME, ARCHIVE.BESCHR as ABeschr, ARCHIVE.PATH as APath, 
REGALE.AR, REGALE.RNAME,REGALE.BESCHR as RBeschr, REGALE.PATH as RPath, 
tAll.ARO, tAll.ONAME, tAll.BESCHR as OBeschr, tAll.PATH as OPath, tAll.ANZFELDER, tAll.FARBE, tAll.ANZDOK, tAll.GESP, tAll.BITMAP, tAll.REPL, tAll.BENACHR, tAll.AUTO_OCR, SYS_ERF_MASKEN.UID as SYS_ERF_MASKEN_UID ,SYS_ERF_MASKEN.NAME as SYS_ERF_MASKEN_NAME,SYS_ERF_MASKEN.ART as SYS_ERF_MASKEN_ART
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

left join SYS_ERF_MASKEN_ORDNER
on (SYS_ERF_MASKEN_ORDNER.ARO= tAll.ARO)
left join SYS_ERF_MASKEN
on (SYS_ERF_MASKEN_ORDNER.ERF_MASKE_UID=SYS_ERF_MASKEN.UID AND SYS_ERF_MASKEN.ART = 0)

where (tSysOrdner.ARO is NULL OR REGALE.RNAME='BASISREGAL') AND (ARCHIVE.ANAME<>'MANDANTEN' OR tAll.ONAME is not NULL) order by ANAME, AR, ARO";
            }
            else
            {
                // The same columns without the MANDANTEN filter. In both queries the order by
                // ANAME, AR, ARO is what the grouping loop relies on.
                sSql = @"select 
ARCHIVE.ANAME, ARCHIVE.BESCHR as ABeschr, ARCHIVE.PATH as APath, 
REGALE.AR, REGALE.RNAME,REGALE.BESCHR as RBeschr, REGALE.PATH as RPath, 
tAll.ARO, tAll.ONAME, tAll.BESCHR as OBeschr, tAll.PATH as OPath, tAll.ANZFELDER, tAll.FARBE, tAll.ANZDOK, tAll.GESP, tAll.BITMAP, tAll.REPL, tAll.BENACHR,  tAll.AUTO_OCR, SYS_ERF_MASKEN.UID as SYS_ERF_MASKEN_UID ,SYS_ERF_MASKEN.NAME as SYS_ERF_MASKEN_NAME,SYS_ERF_MASKEN.ART as SYS_ERF_MASKEN_ART
from ARCHIVE
left join REGALE
on (REGALE.ANAME=ARCHIVE.ANAME)
left join ORDNER as tAll 
on (REGALE.ANAME=tAll.ANAME AND REGALE.RNAME=tAll.RNAME)  

left join SYS_ERF_MASKEN_ORDNER
on (SYS_ERF_MASKEN_ORDNER.ARO= tAll.ARO)
left join SYS_ERF_MASKEN
on (SYS_ERF_MASKEN_ORDNER.ERF_MASKE_UID=SYS_ERF_MASKEN.UID AND SYS_ERF_MASKEN.ART = 0)  


order by ANAME, AR, ARO";

            }
            OdbcCommand cmd = new OdbcCommand(sSql, con);


            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                System.Data.Odbc.OdbcDataReader odr = cmd.ExecuteReader();

                System.Collections.Generic.List<RegalInfo> lstRegale = null;
                System.Collections.Generic.List<ErfMaskeInfo> lstErfMasken = null;

                System.Collections.Generic.List<OrdnerInfo> lstOrdner = null;

                ArchivInfo ai = null;
                RegalInfo ri = null;
                OrdnerInfo oi = null;

                // The rows come sorted, so a change of ANAME, AR or ARO starts a new object at
                // that level. Rows that repeat an Ordner (one per joined mask) only add masks to
                // the current Ordner.
                while (odr.Read())
                {
                    string sAName = odr["ANAME"].ToString();
                    // A new ANAME starts a new ArchivInfo. The finished archive gets its Regal
                    // array now; its last Regal gets its Ordner array later.
                    if (ai == null || ai.Id != sAName)
                    {
                        //add current ai

                        if (ai != null)
                        {
                            ai.Regale = lstRegale.ToArray();
                        }

                        //add new ai
                        lstRegale = new System.Collections.Generic.List<RegalInfo>();

                        ai = new ArchivInfo()
                        {
                            Id = sAName,
                            Name = odr["ABeschr"].ToString(),
                            Path = odr["APath"].ToString(),
                        };

                        lstResult.Add(ai);
                    }

                    string sAR = odr["AR"].ToString();
                    // An archive with no Regale still returns one row from the LEFT JOIN, with a
                    // null AR that reads as an empty string. Such an archive ends up with an empty
                    // Regale array.
                    if (!string.IsNullOrEmpty(sAR))
                    {
                        if (ri == null || ri.Id != sAR)
                        {
                            //add current ri
                            if (ri != null)
                            {
                                // RegalInfo is a class, so setting Ordner here also updates a
                                // Regal that was already copied into its archive's Regale array.
                                ri.Ordner = lstOrdner.ToArray();
                            }

                            //add new ri
                            lstOrdner = new System.Collections.Generic.List<OrdnerInfo>();


                            ri = new RegalInfo()
                            {
                                Id = sAR,
                                ANAME = sAName,
                                RNAME = odr["RNAME"].ToString(),
                                Name = odr["RBeschr"].ToString(),
                                Path = odr["RPath"].ToString()
                            };

                            lstRegale.Add(ri);
                        }

                        string sARO = odr["ARO"].ToString();
                        if (!string.IsNullOrEmpty(sARO))
                        {
                            if (oi == null || oi.Id != sARO)
                            {
                                //add current oi
                                if (oi != null)
                                {
                                    oi.ErfMasken = lstErfMasken.ToArray();
                                }

                                //add new oi
                                oi = new OrdnerInfo();
                                lstErfMasken = new System.Collections.Generic.List<ErfMaskeInfo>();

                                oi.Id = sARO;
                                oi.ONAME = odr["ONAME"].ToString();
                                oi.RNAME = odr["RNAME"].ToString();
                                oi.ANAME = odr["ANAME"].ToString();
                                oi.Name = odr["OBeschr"].ToString();
                                oi.Path = odr["OPath"].ToString();

                                int iRes = 0;

                                // A numeric column is set only when it is not DBNull and parses as
                                // an int; otherwise the property keeps its default.
                                if (!odr.IsDBNull(odr.GetOrdinal("ANZFELDER")) && int.TryParse(odr["ANZFELDER"].ToString(), out iRes))
                                {
                                    oi.ANZFELDER = iRes;
                                }

                                if (!odr.IsDBNull(odr.GetOrdinal("FARBE")) && int.TryParse(odr["FARBE"].ToString(), out iRes))
                                {
                                    oi.FARBE = iRes;
                                }

                                if (!odr.IsDBNull(odr.GetOrdinal("ANZDOK")) && int.TryParse(odr["ANZDOK"].ToString(), out iRes))
                                {
                                    oi.ANZDOK = iRes;
                                }

                                if (!odr.IsDBNull(odr.GetOrdinal("GESP")) && int.TryParse(odr["GESP"].ToString(), out iRes))
                                {
                                    oi.GESP = iRes;
                                }

                                oi.BITMAP = odr["BITMAP"].ToString();

                                // Only the first character of REPL is stored; an empty value
                                // leaves REPL unset.
                                if (!odr.IsDBNull(odr.GetOrdinal("REPL")) && odr["REPL"].ToString().Length > 0)
                                {
                                    oi.REPL = odr["REPL"].ToString()[0];
                                }

                                if (!odr.IsDBNull(odr.GetOrdinal("AUTO_OCR")) && int.TryParse(odr["AUTO_OCR"].ToString(), out iRes))
                                {
                                    oi.AUTO_OCR = iRes;
                                }

                                oi.BENACHR = odr["BENACHR"].ToString();


                                lstOrdner.Add(oi);
                            }



                            // The mask join only matches masks with ART = 0, so a row without a
                            // mask has an empty UID and adds nothing.
                            string sMaske = odr["SYS_ERF_MASKEN_UID"].ToString();
                            if (!string.IsNullOrEmpty(sMaske))
                            {
                                

                                    ErfMaskeInfo emi = new ErfMaskeInfo();
                                    emi.Id = sMaske;
                                    emi.Name = odr["SYS_ERF_MASKEN_NAME"].ToString();
                                    // The unboxing cast needs the driver to return ART as a 32-bit
                                    // integer. Any other type throws, and the catch then discards
                                    // the whole result.
                                    emi.ART = (int)odr["SYS_ERF_MASKEN_ART"];
                                    lstErfMasken.Add(emi);
                                
                            }
                        }
                    }
                }

                //take last
                odr.Close();
                // The last archive, Regal and Ordner never meet a changing key, so their lists are
                // copied onto them here.
                if (ai != null)
                {
                    ai.Regale = lstRegale.ToArray();
                }
                if (ri != null)
                {
                    ri.Ordner = lstOrdner.ToArray();
                }
                if (oi != null)
                {
                    oi.ErfMasken = lstErfMasken.ToArray();
                }
            }
            catch (System.Exception)
            {
                // Any failure throws away everything built so far, so callers get either the
                // complete list or null.
                lstResult.Clear();
            }
            if (lstResult.Count > 0)
            {
                return lstResult.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Loads the full archive with Regale, Ordner and fields before deleting, so Regal.Delete
        /// gets the complete structure of each Regal.
        /// </summary>
        public static CManageError Delete(string ID, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            return Delete(Archiv.GetById(ID, con, true, true, true, false), type, fibu, con);
        }


        /// <summary>
        /// Deletes the ARCHIVE row first and then each Regal. It returns null on success, the load
        /// error, the first Regal error, or a wrapped exception message.
        /// </summary>
        private static CManageError Delete(ArchivInfo ai, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            bool bError = false;
            CManageError result = null;


            OdbcCommand cmd = new OdbcCommand("", con);

            try
            {
                //con open
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }


                // If GetById found no archive, ai is null. Reading ai.Error then throws inside the
                // try, and the catch reports it as the generic delete failure.
                if (ai.Error != null)
                {
                    return ai.Error;
                }

                //archiv löschen
                if (bError == false)
                {

                    // The archive row is deleted before its shelves, and the first error from
                    // Regal.Delete is returned.
                    cmd.CommandText = "delete from ARCHIVE where ANAME = ?";
                    cmd.Parameters.AddWithValue("", ai.Id ?? string.Empty);
                    cmd.ExecuteNonQuery();

                    if (ai.Regale != null)
                    {
                        foreach (RegalInfo r in ai.Regale)
                        {
                            // Errors from later Regale are ignored once one is kept, but every
                            // Regal is still attempted.
                            CManageError regalError = Regal.Delete(r, type, fibu, con);
                            if (regalError != null && result == null)
                            {
                                result = regalError;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                result = new CManageError(string.Format("ArchivInfo konnte nicht gelöscht werden.\n{0}", e.Message));
            }

            return result;
        }

        /// <summary>
        /// Sets BESCHR for one ANAME. It returns null after the update runs and a CManageError for
        /// bad parameters or a failed statement.
        /// </summary>
        public static CManageError Rename(string ID, string NewName, OdbcConnection con)
        {
            if (con == null)
            {
                // A null connection is the only case that throws instead of returning an error.
                throw new System.NullReferenceException();
            }
            CManageError result = null;

            // The id may have 1 to 20 characters and the new name 1 to 255. Unlike IsValidId, this
            // does not check which characters the id contains.
            if (string.IsNullOrEmpty(ID) || ID.Length > 20 || string.IsNullOrEmpty(NewName) || NewName.Length > 255)
            {
                return new CManageError("Archiv konnte nicht umbenannt werden. Ungültige Parameter.");
            }

            OdbcCommand cmd = new OdbcCommand("update ARCHIVE set BESCHR = ? where ANAME = ?", con);
            cmd.Parameters.AddWithValue("", NewName);
            cmd.Parameters.AddWithValue("", ID);


            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                cmd.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                result = new CManageError(string.Format("Archiv konnte nicht umbenannt werden.{0}", e.Message));
            }

            return result;
        }

        /// <summary>
        /// Accepts 1 to 20 ASCII letters, digits or underscores. Example: "ARCH_01" passes; "A-1",
        /// an empty string and a 21-character id fail.
        /// </summary>
        public static bool IsValidId(string sID)
        {
            if (string.IsNullOrEmpty(sID))
            {
                return false;
            }

            string sPattern = @"^[A-Za-z0-9_]{1,20}$";

            return System.Text.RegularExpressions.Regex.IsMatch(sID, sPattern);
        }

        /// <summary>
        /// Passes empty Regal and Ordner arguments, so the check is made by Ordner.IsAllowedModify
        /// at archive level.
        /// </summary>
        public static bool IsAllowedModify(string sA, string sConn)
        {
            return Ordner.IsAllowedModify(sA, string.Empty, string.Empty, sConn);
          
        }

        /// <summary>
        /// Uses empty Regal and Ordner arguments in the same way, letting Ordner.GetFolderTypeInfo
        /// answer for the archive.
        /// </summary>
        public static FolderTypeInfo[] GetFolderTypeInfo(string sA,  string sConn) {
            return Ordner.GetFolderTypeInfo(sA, string.Empty, string.Empty, sConn);
        }


        /// <summary>
        /// Joins date and time with one space and parses the result exactly as "yyyy-MM-dd HH:mm"
        /// using the given culture and styles. Example: a time of "13:05" with a valid date parses,
        /// but "13:05:00" or "9:05" gives null. A null part becomes empty text, so parsing fails
        /// and null is returned.
        /// </summary>
        public static System.DateTime? GetDateTimeFromA_DatumA_Zeit(string sA_DATUM, string sA_ZEIT, System.Globalization.CultureInfo ci, System.Globalization.DateTimeStyles styles)
        {
            if (!System.DateTime.TryParseExact(
                string.Format("{0} {1}", sA_DATUM, sA_ZEIT),
                "yyyy-MM-dd HH:mm", ci,
                styles, out System.DateTime dtA))
            {
                return null;
            }

            return dtA;
        }

    }
}
