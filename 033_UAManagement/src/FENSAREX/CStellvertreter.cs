/*
 * Reads, creates, updates and deletes rows of SYS_BENUTZER_STELLVERTRETER over a caller-supplied
 * OdbcConnection. Each row links a KUERZEL to a NAME identifier of a StellvertreterTypes kind,
 * with a BEGINDATE–ENDDATE range and a TRANSITIV flag. The public methods run parameterized
 * commands, map each row into a CStellvertreterInfo, then fill its two display names through
 * InitializeFullname and InitializeKuerzelFullname. Most failures come back as a CManageError on
 * the result instead of an exception. Private helpers follow KUERZEL→NAME links in both
 * directions, keep only rows whose dates overlap, and insert TRANSITIV=1 rows for each chain they
 * find. All inserts pass through AddNewVertretungToDB, which skips exact duplicates and
 * self-links.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;
using UAManagement.Helpers;

/*
 * tabelle : SYS_BENUTZER_STELLVERTRETER
 * 
 * 
 * */
namespace UAManagement.FENSAREX
{
    /// <summary>
    /// Holds only static methods and no fields, so the connection passed into each call is the only
    /// state shared between them.
    /// </summary>
    public class CStellvertreter
    {
        

        /// <summary>
        /// Inserts svi as a direct row and returns the same object with its display names filled.
        /// When the insert is skipped as a duplicate or a self-link, svi comes back with no Error
        /// set.
        /// </summary>
        public static CStellvertreterInfo Create(CStellvertreterInfo svi, OdbcConnection con)
        {
           
            // The 0 marks a direct row. CheckEntryExists also matches on this flag, so a
            // transitive row with the same values does not stop this insert.
            AddNewVertretungToDB(svi, 0, con);

            // The name lookups run even when the insert failed. In that case svi.Error carries the
            // failure.
            InitializeFullname(con, new CStellvertreterInfo[1] { svi });
            InitializeKuerzelFullname(con, new CStellvertreterInfo[1] { svi });
            return svi;
        }
        /// <summary>
        /// Returns only the direct rows for one KUERZEL, newest BEGINDATE first. The connection
        /// check and the validity check each return early with an Error and an unset
        /// StellvertreterInfo.
        /// </summary>
        public static CStellvertreterInfos GetById(string sKuerzel, OdbcConnection con)
        {
            CStellvertreterInfos infos = new CStellvertreterInfos();
            if (!OpenDatabaseConnectionIfClosed(con)) { infos.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden."); return infos; }
            List<CStellvertreterInfo> list = new List<CStellvertreterInfo>();
            if (!User.KurzelIsValid(sKuerzel)) { infos.Error = new CManageError("Der Parameter Kuerzel ist ungültig."); return infos; }
            OdbcCommand cmd = new OdbcCommand("",con);
            // TRANSITIV=0 leaves out the rows generated by the traversal helpers.
            cmd.CommandText = "SELECT * FROM SYS_BENUTZER_STELLVERTRETER WHERE KUERZEL=? AND TRANSITIV=0 order by BEGINDATE DESC";
            cmd.Parameters.AddWithValue("", sKuerzel);
            OdbcDataReader sqlReader = null;
            try
            {
                try
                {
                    sqlReader = cmd.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        CStellvertreterInfo si = new CStellvertreterInfo();
                        si.ID = sqlReader["ID"].ToString();
                        si.KUERZEL = sqlReader["KUERZEL"].ToString();
                        si.Description = sqlReader["DESCRIPTION"].ToString();
                        // The unboxing cast succeeds only when the driver returns the enum's
                        // underlying type. Any other type throws here and ends up in the outer
                        // catch.
                        si.StellvertreterTyp = (StellvertreterTypes)sqlReader["TYP"];
                        si.StellvertreterIdentifier = sqlReader["NAME"].ToString();
                        // A DBNull in BEGINDATE or ENDDATE makes these casts throw.
                        si.BeginDateTime = (DateTime)sqlReader["BEGINDATE"];
                        si.EndDateTime = (DateTime)sqlReader["ENDDATE"];
                        list.Add(si);
                    }
                }
                catch (Exception)
                {
                    // Replaces whatever the reader threw with a message naming the Kuerzel. The
                    // outer catch then copies only that message into infos.Error.
                    throw new Exception (string.Format("Fehler beim Abfragen der Stellvertreter-Informationen für Benutzer : {0}",sKuerzel));
                }
                finally
                {
                    // The reader is closed before the name lookups below issue their own commands
                    // on the same connection.
                    if (sqlReader != null && !sqlReader.IsClosed) sqlReader.Close();
                }
                // A failing user lookup is also caught by the outer catch, so rows can come back
                // with only some of their names filled.
                InitializeFullname(con, list.ToArray());
                InitializeKuerzelFullname(con, list.ToArray());
            }
            catch (Exception ex)
            {
                infos.Error = new CManageError(ex.Message);
            }
            // Set even after an error, so the rows read so far are returned together with Error.
            infos.StellvertreterInfo = list.ToArray();
            return infos;
        }
        /// <summary>
        /// Returns the rows whose NAME equals sKuerzel, direct and transitive alike, kept only when
        /// DatesOverlap reports an overlap with dtBegin..dtEnd. There is no try block here, so
        /// reader and cast exceptions reach the caller.
        /// </summary>
        public static CStellvertreterInfos GetVertretendeById(string sKuerzel, DateTime dtBegin, DateTime dtEnd, OdbcConnection con)
        {
            CStellvertreterInfos infos = new CStellvertreterInfos();
            
            if (!OpenDatabaseConnectionIfClosed(con))
            {
                infos.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return infos;
            }

            OdbcCommand cmd = new OdbcCommand("",con);
            // String.Format with no arguments returns the text unchanged. The filter is the bound
            // NAME parameter.
            cmd.CommandText = String.Format("select * from SYS_BENUTZER_STELLVERTRETER where NAME=? ");
            cmd.Parameters.AddWithValue("", sKuerzel);
            OdbcDataReader dr = cmd.ExecuteReader();
            List<CStellvertreterInfo> infoList = new List<CStellvertreterInfo>();
            while (dr.Read())
            {
                // The date filter runs in memory after reading, so every row for this NAME is
                // fetched first.
                bool b = UAManagement.Helpers.CHelpFunctions.DatesOverlap(dtBegin, dtEnd, (DateTime)dr["BEGINDATE"], (DateTime)dr["ENDDATE"]);                
                if(b)
                    infoList.Add(new CStellvertreterInfo
                    {
                        BeginDateTime = (DateTime)dr["BEGINDATE"],
                        Description = dr["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)dr["ENDDATE"],
                        ID = dr["ID"].ToString(),
                        KUERZEL = dr["KUERZEL"].ToString(),
                        StellvertreterIdentifier = dr["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)dr["TYP"],
                        
                    });
            }
            // The reader is closed before the lookups reuse the connection for their own commands.
            if (dr != null && !dr.IsClosed) dr.Close();
            InitializeFullname(con, infoList.ToArray());
            InitializeKuerzelFullname(con, infoList.ToArray());
            infos.StellvertreterInfo = infoList.ToArray();
            return infos;
        }
        /// <summary>
        /// Reads the whole table, every KUERZEL and both TRANSITIV values, and keeps the rows whose
        /// dates overlap dtBegin..dtEnd. Like GetVertretendeById, it lets exceptions reach the
        /// caller.
        /// </summary>
        public static CStellvertreterInfos GetVertretende(DateTime dtBegin, DateTime dtEnd, OdbcConnection con)
        {
            CStellvertreterInfos infos = new CStellvertreterInfos();
            if (!OpenDatabaseConnectionIfClosed(con))
            {
                infos.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return infos;
            }

            OdbcCommand cmd = new OdbcCommand("",con);
            cmd.CommandText = String.Format("select * from SYS_BENUTZER_STELLVERTRETER");
            OdbcDataReader dr = cmd.ExecuteReader();
            List<CStellvertreterInfo> infoList = new List<CStellvertreterInfo>();
            while (dr.Read())
            {
                bool b = UAManagement.Helpers.CHelpFunctions.DatesOverlap(dtBegin, dtEnd, (DateTime)dr["BEGINDATE"], (DateTime)dr["ENDDATE"]);
                if (b)
                    infoList.Add(new CStellvertreterInfo
                    {
                        BeginDateTime = (DateTime)dr["BEGINDATE"],
                        Description = dr["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)dr["ENDDATE"],
                        ID = dr["ID"].ToString(),
                        KUERZEL = dr["KUERZEL"].ToString(),
                        StellvertreterIdentifier = dr["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)dr["TYP"],

                    });
            }
            if (dr != null && !dr.IsClosed) dr.Close();
            InitializeFullname(con, infoList.ToArray());
            InitializeKuerzelFullname(con, infoList.ToArray());
            infos.StellvertreterInfo = infoList.ToArray();
            return infos;
        }
        /// <summary>
        /// Returns the rows of one KUERZEL whose date range contains the current time. It does not
        /// call OpenDatabaseConnectionIfClosed, so on a closed connection ExecuteReader throws and
        /// the catch reports the generic error.
        /// </summary>
        public static CStellvertreterInfos GetActivById(string sKuerzel, OdbcConnection con)
        {
            // Read once, so every row is tested against the same moment.
            DateTime dtCurTime = DateTime.Now;
            CStellvertreterInfos infos = new CStellvertreterInfos();
            List<CStellvertreterInfo> infoList = new List<CStellvertreterInfo>();
            try
            {
                OdbcCommand cmd = new OdbcCommand("",con);
                cmd.CommandText = String.Format("select * from SYS_BENUTZER_STELLVERTRETER where KUERZEL=?");
                cmd.Parameters.AddWithValue("", sKuerzel);
                OdbcDataReader dr = cmd.ExecuteReader();


                List<CStellvertreterInfo> aktIfos = new List<CStellvertreterInfo>();
                while (dr.Read())
                {
                    aktIfos.Add(new CStellvertreterInfo
                    {
                        BeginDateTime = (DateTime)dr["BEGINDATE"],
                        Description = dr["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)dr["ENDDATE"],
                        ID = dr["ID"].ToString(),
                        KUERZEL = dr["KUERZEL"].ToString(),
                        StellvertreterIdentifier = dr["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)dr["TYP"],
                    });
                }
                if (dr != null && !dr.IsClosed) dr.Close();
                foreach (CStellvertreterInfo item in aktIfos)
                {
                    // Passing the same instant as both begin and end turns the overlap test into a
                    // test that the row's range contains now.
                    if (UAManagement.Helpers.CHelpFunctions.DatesOverlap(dtCurTime, dtCurTime, item.BeginDateTime.Value, item.EndDateTime.Value))
                    {
                        infoList.Add(item);
                    }
                }

                // Only active rows get StellvertreterFullname. KuerzelFullname is filled on every
                // row, and the active rows share those object references, so they get it too.
                InitializeFullname(con, infoList.ToArray());
                InitializeKuerzelFullname(con, aktIfos.ToArray());

            }
            catch (Exception)
            {
                // The rows already collected are discarded, so StellvertreterInfo stays unset on
                // failure.
                infos.Error = new CManageError("Fehler beim Abfragen des Datensatzes");
                return infos;
            }
            infos.StellvertreterInfo = infoList.ToArray();
            return infos;
        }
        /// <summary>
        /// Deletes a single row by ID, with no matching of KUERZEL or TRANSITIV. On success it
        /// returns the object from the parameterless CManageError constructor rather than null.
        /// Exceptions from ExecuteNonQuery reach the caller.
        /// </summary>
        public static CManageError Delete(string sID, OdbcConnection con)
        {
            CManageError manageError = new CManageError();
            if (!OpenDatabaseConnectionIfClosed(con))
            {
                manageError = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return manageError;
            }

            OdbcCommand cmd = new OdbcCommand("",con);
            cmd.CommandText = "DELETE FROM SYS_BENUTZER_STELLVERTRETER WHERE ID=?";
            cmd.Parameters.AddWithValue("", sID);
            // An ID that matches no row affects zero rows and is reported as a failure.
            if (cmd.ExecuteNonQuery() == 0)
            {
                manageError = new CManageError("Fehler beim löschen des Datensatzes.");
            }
            return manageError;
        }
        /// <summary>
        /// Writes every column except TRANSITIV through CDbFunctions.InsertOrUpdateTable. It
        /// returns null on success and a CManageError on connection or write failure.
        /// </summary>
        public static CManageError Update(CStellvertreterInfo svi, OdbcConnection con)
        {
            CManageError manageError = null;
            if (!OpenDatabaseConnectionIfClosed(con))
            {
                manageError = new CManageError("Datenbankverbindung konnte nicht geöffnet werden.");
                return manageError;
            }
            // ID and KUERZEL go to the helper as a separate first array from the full column list
            // below.
            UAManagement.Helpers.CDbFunctions.SQL_PARA[] sqlTrans = new UAManagement.Helpers.CDbFunctions.SQL_PARA[] 
            {
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("ID",svi.ID,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("KUERZEL",svi.KUERZEL,false),
            };
            UAManagement.Helpers.CDbFunctions.SQL_PARA[] sqlValues = new UAManagement.Helpers.CDbFunctions.SQL_PARA[] 
            {
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("ID",svi.ID,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("KUERZEL",svi.KUERZEL,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("DESCRIPTION",svi.Description,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("TYP",(int)svi.StellvertreterTyp,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("NAME",svi.StellvertreterIdentifier,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("BEGINDATE",svi.BeginDateTime,false),
                new UAManagement.Helpers.CDbFunctions.SQL_PARA("ENDDATE",svi.EndDateTime,false),

            };
            bool bReturn = UAManagement.Helpers.CDbFunctions.InsertOrUpdateTable("SYS_BENUTZER_STELLVERTRETER", sqlTrans, sqlValues,con);
            if (!bReturn)
            {
                manageError = new CManageError("Problem beim aktualisieren des Datensatzes.");
            }


            // The display names are refreshed on svi even when the write failed.
            InitializeFullname(con, new CStellvertreterInfo[1] { svi });
            InitializeKuerzelFullname(con, new CStellvertreterInfo[1] { svi });
            return manageError;
        }
        /// <summary>
        /// Fills StellvertreterFullname by type. BENUTZER uses the user's CombinedUserString,
        /// falling back to the raw identifier when the lookup reports an Error. GRUPPE copies the
        /// identifier. NONE and any other value leave the field as it was. Each BENUTZER item costs
        /// one User.GetById call.
        /// </summary>
        private static void InitializeFullname(OdbcConnection con, params CStellvertreterInfo[] infos)
        {
            foreach (CStellvertreterInfo item in infos)
            {
                if (item.StellvertreterTyp == StellvertreterTypes.NONE) continue;
                if (item.StellvertreterTyp == StellvertreterTypes.BENUTZER)
                {
                    UserInfo ui = User.GetById(item.StellvertreterIdentifier, con);
                    if (ui.Error == null) item.StellvertreterFullname = ui.CombinedUserString;
                    else item.StellvertreterFullname = item.StellvertreterIdentifier;
                    continue;
                }
                else if (item.StellvertreterTyp == StellvertreterTypes.GRUPPE)
                {
                    item.StellvertreterFullname = item.StellvertreterIdentifier;
                    continue;
                }
            }
        }
        /// <summary>
        /// Fills KuerzelFullname for every item with one User.GetById call each, falling back to
        /// the raw KUERZEL when the lookup reports an Error.
        /// </summary>
        private static void InitializeKuerzelFullname(OdbcConnection con, params CStellvertreterInfo[] infos)
        {
            foreach (CStellvertreterInfo item in infos)
            {
                UserInfo ui = User.GetById(item.KUERZEL, con);
                if (ui.Error == null) item.KuerzelFullname = ui.CombinedUserString;
                else item.KuerzelFullname = item.KUERZEL;
            }
        }
        /// <summary>
        /// For one row, creates transitive rows both downward from its NAME and for every row that
        /// leads to its KUERZEL. TraverseUp builds its own lists, so the list filled by
        /// TraverseDown is not read there.
        /// </summary>
        private static void RebuildTraverse(CStellvertreterInfo svi, OdbcConnection con)
        {
            List<CStellvertreterInfo> lstVertretende = new List<CStellvertreterInfo>();
            TraverseDown(svi, ref lstVertretende, con);
            TraverseUp(svi, ref lstVertretende, con);
        }
        /// <summary>
        /// Example: direct rows A→B and B→C with overlapping dates. Starting from A→B, the
        /// recursion finds B→C. A row A→C is then inserted with A→B's dates, C's type and
        /// description, a new GUID and TRANSITIV=1. Items already in the passed list are inserted
        /// too.
        /// </summary>
        private static void TraverseDown(CStellvertreterInfo vertretung, ref List<CStellvertreterInfo> vertretende, OdbcConnection con)
        {
            GetVertretendeRecursive(vertretung, ref vertretende,con);

            foreach (CStellvertreterInfo item in vertretende)
            {
                // Any chain row whose NAME comes back around to vertretung.KUERZEL produces a
                // self-link. AddNewVertretungToDB drops it.
                AddNewVertretungToDB(new CStellvertreterInfo
                {
                    ID = Guid.NewGuid().ToString("N"),
                    BeginDateTime = vertretung.BeginDateTime,
                    Description = item.Description,
                    EndDateTime = vertretung.EndDateTime,
                    KUERZEL = vertretung.KUERZEL,
                    StellvertreterIdentifier = item.StellvertreterIdentifier,
                    StellvertreterTyp = item.StellvertreterTyp
                }, 1, con);
            }
        }
        /// <summary>
        /// Collects every row that leads up to vertreter.KUERZEL, such as X→A and then Y→X. It runs
        /// TraverseDown from each, so every upstream row gets transitive rows to everything now
        /// reachable from its NAME, dated with that upstream row's range.
        /// </summary>
        private static void TraverseUp(CStellvertreterInfo vertreter, ref List<CStellvertreterInfo> vertretende,OdbcConnection con)
        {
            List<CStellvertreterInfo> allVertreter = new List<CStellvertreterInfo>();
            GetVertreterRecursive(vertreter, ref allVertreter, con);
            for (int i = 0; i < allVertreter.Count; i++)
            {
                List<CStellvertreterInfo> lstVertretende = new List<CStellvertreterInfo>();
                TraverseDown(allVertreter[i], ref lstVertretende, con);
            }
        }
        /// <summary>
        /// Depth-first walk along KUERZEL = NAME links. The visited key is the (KUERZEL, NAME)
        /// pair, so cycles such as A→B and B→A end. Each level filters by the current row's dates,
        /// not the starting row's, so the window moves along the chain.
        /// </summary>
        private static void GetVertretendeRecursive(CStellvertreterInfo Vertreter, ref List<CStellvertreterInfo> allVertretende, OdbcConnection con)
        {
            CStellvertreterInfo[] lstVertretende = GetVertretendeFromDB(Vertreter,con);
            foreach (CStellvertreterInfo curVertretende in lstVertretende)
            {
                // No TRANSITIV filter is applied, so transitive rows from earlier runs are
                // followed as well.
                var v = allVertretende.Find(d => d.KUERZEL.Equals(curVertretende.KUERZEL) && d.StellvertreterIdentifier.Equals(curVertretende.StellvertreterIdentifier));
                if (v == null)
                {
                    allVertretende.Add(curVertretende);
                    GetVertretendeRecursive(curVertretende, ref allVertretende, con);
                }
            }

        }
        /// <summary>
        /// The mirror of GetVertretendeRecursive, moving upward through rows whose NAME equals the
        /// current row's KUERZEL, with the same pair-based visited check.
        /// </summary>
        private static void GetVertreterRecursive(CStellvertreterInfo Vertreter, ref List<CStellvertreterInfo> allVertreter, OdbcConnection con)
        {
            CStellvertreterInfo[] lstVertreter = GetVertreterFromDB(Vertreter, con);
            foreach (CStellvertreterInfo curVertreter in lstVertreter)
            {
                var v = allVertreter.Find(d => d.KUERZEL.Equals(curVertreter.KUERZEL) && d.StellvertreterIdentifier.Equals(curVertreter.StellvertreterIdentifier));
                if (v == null)
                {
                    allVertreter.Add(curVertreter);
                    GetVertreterRecursive(curVertreter, ref allVertreter, con);
                }
            }

        }
        /// <summary>
        /// Returns the rows whose KUERZEL equals the given row's NAME and whose dates overlap the
        /// given row's range. The .Value calls throw if the given row has a null date.
        /// </summary>
        private static CStellvertreterInfo[] GetVertretendeFromDB(CStellvertreterInfo Vertreter, OdbcConnection con)
        {
            OdbcDataReader dr=null;
            OdbcCommand cmd = new OdbcCommand("",con);
            cmd.CommandText = "select * from SYS_BENUTZER_STELLVERTRETER where KUERZEL=?";
            cmd.Parameters.AddWithValue("", Vertreter.StellvertreterIdentifier);
            dr = cmd.ExecuteReader();
            List<CStellvertreterInfo> list = new List<CStellvertreterInfo>();
            while (dr.Read())
            {
                DateTime beginDate = (DateTime)dr["BEGINDATE"];
                DateTime endDate = (DateTime)dr["ENDDATE"];
                if (UAManagement.Helpers.CHelpFunctions.DatesOverlap(Vertreter.BeginDateTime.Value, Vertreter.EndDateTime.Value, beginDate, endDate))
                    list.Add(new CStellvertreterInfo
                    {
                        BeginDateTime = (DateTime)dr["BEGINDATE"],
                        Description = dr["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)dr["ENDDATE"],
                        ID = dr["ID"].ToString(),
                        KUERZEL = dr["KUERZEL"].ToString(),
                        StellvertreterIdentifier = dr["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)dr["TYP"],

                    });
            }
            if (dr != null && !dr.IsClosed) dr.Close();
            return list.ToArray();

        }
        /// <summary>
        /// Returns the rows whose NAME equals the given row's KUERZEL and whose dates overlap the
        /// given row's range.
        /// </summary>
        private static CStellvertreterInfo[] GetVertreterFromDB(CStellvertreterInfo Vertreter, OdbcConnection con)
        {
            OdbcDataReader dr = null;
            OdbcCommand cmd = new OdbcCommand("",con);
            cmd.CommandText = "select * from SYS_BENUTZER_STELLVERTRETER where NAME=?";
            cmd.Parameters.AddWithValue("", Vertreter.KUERZEL);
            dr = cmd.ExecuteReader();
            List<CStellvertreterInfo> list = new List<CStellvertreterInfo>();
            while (dr.Read())
            {
                DateTime beginDate = (DateTime)dr["BEGINDATE"];
                DateTime endDate = (DateTime)dr["ENDDATE"];
                if (UAManagement.Helpers.CHelpFunctions.DatesOverlap(Vertreter.BeginDateTime.Value, Vertreter.EndDateTime.Value, beginDate, endDate))
                    list.Add(new CStellvertreterInfo
                    {
                        BeginDateTime = (DateTime)dr["BEGINDATE"],
                        Description = dr["DESCRIPTION"].ToString(),
                        EndDateTime = (DateTime)dr["ENDDATE"],
                        ID = dr["ID"].ToString(),
                        KUERZEL = dr["KUERZEL"].ToString(),
                        StellvertreterIdentifier = dr["NAME"].ToString(),
                        StellvertreterTyp = (StellvertreterTypes)dr["TYP"],

                    });
            }
            if (dr != null && !dr.IsClosed) dr.Close();
            return list.ToArray();

        }
        /// <summary>
        /// The steps run in order: open the connection, check for an exact duplicate, check for a
        /// self-link, then insert. Every path returns svi, and failures show only in svi.Error. The
        /// duplicate and self-link cases return without setting anything.
        /// </summary>
        private static CStellvertreterInfo AddNewVertretungToDB(CStellvertreterInfo svi, int nTansitiv, OdbcConnection con)
        {
            if (!OpenDatabaseConnectionIfClosed(con)) { svi.Error = new CManageError("Datenbankverbindung konnte nicht geöffnet werden."); return svi; }
            // The duplicate check ignores ID, so a new GUID does not let a repeated chain row in.
            // Exceptions from this query are not caught here.
            if (CheckEntryExists(svi, nTansitiv, con)) return svi;
            // A null KUERZEL makes this Equals call throw.
            if (svi.KUERZEL.Equals(svi.StellvertreterIdentifier)) return svi;
            OdbcCommand cmd = new OdbcCommand("", con);
            // ODBC binds ? markers by position and ignores the empty parameter names, so the Add
            // calls below must stay in this column order.
            cmd.CommandText = "INSERT INTO SYS_BENUTZER_STELLVERTRETER(ID,KUERZEL,DESCRIPTION,TYP,NAME,BEGINDATE,ENDDATE,TRANSITIV) VALUES(?,?,?,?,?,?,?,?)";
            cmd.Parameters.AddWithValue("", svi.ID);
            cmd.Parameters.AddWithValue("", svi.KUERZEL);
            cmd.Parameters.AddWithValue("", svi.Description);
            cmd.Parameters.AddWithValue("", (int)svi.StellvertreterTyp);
            cmd.Parameters.AddWithValue("", svi.StellvertreterIdentifier);
            cmd.Parameters.AddWithValue("", svi.BeginDateTime);
            cmd.Parameters.AddWithValue("", svi.EndDateTime);
            cmd.Parameters.AddWithValue("", nTansitiv);
            try
            {
                // Zero affected rows is turned into an exception so that it reaches the same catch
                // as driver errors and is stored in svi.Error.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    throw new Exception("Fehler beim Einfügen des Datensatzes.");
                }
            }
            catch (Exception ex)
            {
                svi.Error = new CManageError(ex.Message);
                return svi;
            }
            return svi;
        }
        /// <summary>
        /// Returns true when at least one row matches KUERZEL, NAME, both dates and the TRANSITIV
        /// flag exactly. Only the first row is read.
        /// </summary>
        private static bool CheckEntryExists(CStellvertreterInfo info, int nTransitiv, OdbcConnection con)
        {
            bool bReturn = false;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select ID from SYS_BENUTZER_STELLVERTRETER where KUERZEL=? and NAME=? and BEGINDATE=? and ENDDATE=? and TRANSITIV=?";
            cmd.Parameters.AddWithValue("", info.KUERZEL);
            cmd.Parameters.AddWithValue("", info.StellvertreterIdentifier);
            cmd.Parameters.AddWithValue("", info.BeginDateTime);
            cmd.Parameters.AddWithValue("", info.EndDateTime);
            cmd.Parameters.AddWithValue("", nTransitiv);
            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read()) bReturn = true;
            if (dr != null && !dr.IsClosed) dr.Close();
            return bReturn;
        }
        /// <summary>
        /// Deletes all TRANSITIV=1 rows, then rebuilds them from the direct rows that remain.
        /// Exceptions reach the caller, and on a normal finish it returns true.
        /// </summary>
        private static bool RebuildTransitiv(OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("",con);

            // The delete comes first so the select below sees only direct rows, and chains that no
            // longer exist are not kept.
            cmd.CommandText = "delete from SYS_BENUTZER_STELLVERTRETER where TRANSITIV=1";
            cmd.ExecuteNonQuery();

            List<CStellvertreterInfo> lstStellvertr = new List<CStellvertreterInfo>();
            // The same command object is reused with new text. It carries no parameters, so none
            // are left over from earlier use.
            cmd.CommandText = "select * from SYS_BENUTZER_STELLVERTRETER";
            OdbcDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                lstStellvertr.Add(new CStellvertreterInfo
                {
                    BeginDateTime = (DateTime)dr["BEGINDATE"],
                    Description = dr["DESCRIPTION"].ToString(),
                    EndDateTime = (DateTime)dr["ENDDATE"],
                    ID = dr["ID"].ToString(),
                    KUERZEL = dr["KUERZEL"].ToString(),
                    StellvertreterIdentifier = dr["NAME"].ToString(),
                    StellvertreterTyp = (StellvertreterTypes)dr["TYP"],
                });
            }
            // All rows are loaded and the reader is closed before the loop. The loop's inserts
            // need the connection, and rows inserted during the loop are never traversed as
            // starting points.
            if (dr != null && !dr.IsClosed) dr.Close();

            foreach (CStellvertreterInfo item in lstStellvertr)
            {
                RebuildTraverse(item, con);
            }
            return true;
        }
        /// <summary>
        /// Calls Open for any state other than Open. Any exception from Open becomes false, which
        /// callers turn into their connection-error message.
        /// </summary>
        private static bool OpenDatabaseConnectionIfClosed(OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
