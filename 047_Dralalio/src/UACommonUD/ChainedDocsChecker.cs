/*
 * Reads and edits chain links from a predecessor document (sHeftID) to successor documents, stored
 * in SYS_CHAIN_DOCUMENTS or, when bIsArchiv is true, SYS_CHAIN_DOCUMENTS_ARC. It also manages
 * standard links, which are alias names for documents kept in SYS_CHAIN_STD_DOCS. GetChainedDocs
 * merges successors that still exist in SYS_SUCHTAB with successors found only in the
 * deleted-documents log. ShowChainedDocs loads that list, hands it to DlgShowChainedDocs and turns
 * the dialog's outcome into a ShowChainedDocsResult. CheckStandardLink validates a standard link
 * before AddSandardLink inserts it. Exceptions raised inside the methods' try blocks come back as
 * a bool, a BoolResult or a message, and most of these methods also write the exception text to
 * the shared static LAST_ERROR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using Dralalio.UACommonDlg;
using Dralalio.Common;
using Dralalio.Context;
using System.Xml.XPath;
using UAManagement;
using UAManagement.Context;

namespace  Dralalio.UACommonUD
{
    public class ChainedDocsChecker
    {
        /// <summary>
        /// Holds the text of the most recent exception caught by a method that sets it; because it
        /// is static, all callers share it, each new failure overwrites it, and a success never
        /// clears it.
        /// </summary>
        static string LAST_ERROR = string.Empty;
        /// <summary>
        /// Suffix appended, after a space, to the name of every successor that appears only in the
        /// deleted-documents log.
        /// </summary>
        private const string dELETED_CAPTION = "(Dokument wurde entfernt!)";
        public static string DELETED_CAPTION { get { return dELETED_CAPTION; } }
        public static string GetLastError()
        {
            return LAST_ERROR;
        }
        /// <summary>
        /// One successor row as built by GetChainedDocs: id is the successor UID, and erstellt and
        /// ersteller come from the link row. For existing documents, archivar and a_DatumArc hold
        /// SYS_USER and the archive date; for deleted ones they hold BEN_KUERZEL and the deletion
        /// time from the log.
        /// </summary>
        public class CHAINED_DOC
        {
            public string id;
            public string name;
            public DateTime erstellt;
            public string ersteller;
            public string archivar;
            /// <summary>
            /// Stays null for an existing successor when GetChainedDocs receives no culture.
            /// </summary>
            public DateTime? a_DatumArc;
            public CHAINED_DOC(string sId, string sName, DateTime dtErstellt, string sErsteller)
            {
                id = sId;
                name = sName;
                erstellt = dtErstellt;
                ersteller = sErsteller;
            }
        }

        /// <summary>
        /// Alias entry for one document: ARC_UID identifies the document, and GetChainedDocs shows
        /// STD_NAME in front of the document's own name.
        /// </summary>
        public class StandardLink
        {
            public string ARC_UID { get; set; }
            public string STD_NAME { get; set; }
        }
        
        /// <summary>
        /// Outcome of ShowChainedDocs; NO_CHANGES is returned when the dialog leaves HasCainedDocs
        /// unset.
        /// </summary>
        public enum ShowChainedDocsResult
        {
            NO_CHAINEDDOCS,
            HAS_CHAINEDDOCS,
            ERROR,
            NO_USER_CONTEXT,
            NO_CHANGES
        }
       
        /// <summary>
        /// Liefert alle Verlinkungen
        /// </summary>
        /// <returns></returns>
        public static CHAINED_DOC[] GetChainedDocs(string sHeftID, string sConnectionString, out bool bError, System.Globalization.CultureInfo ci , bool bIsArchiv)
        {
            // Opens a connection only for the duration of the call and delegates to the overload
            // below. An exception while opening is caught here and gives an empty array, bError
            // true and LAST_ERROR set.
            var dtOfSteten = new List<CHAINED_DOC>();
            try
            {
                using (OdbcConnection con = new OdbcConnection(sConnectionString))
                {
                    con.Open();
                    return GetChainedDocs(sHeftID, con, out bError, ci,bIsArchiv);

                }
            }
            catch (Exception ex)
            {
                bError = true;
                LAST_ERROR = ex.ToString();
                return new CHAINED_DOC[0];
            }
        }

        public static CHAINED_DOC[] GetChainedDocs(string sHeftID, OdbcConnection con, out bool bError, System.Globalization.CultureInfo ci, bool bIsArchiv)
        {
            var dtOfSteten = new List<CHAINED_DOC>();
            bError = false;
            // The table name is one of two fixed constants, so concatenating it into the SQL below
            // adds no outside text.
            string sTblName = GetChanedDocsTableName(bIsArchiv);
            try
            {
                if (con.State != ConnectionState.Open) con.Open();

                // First query: successors that still exist in SYS_SUCHTAB, oldest link first, each
                // with its alias from SYS_CHAIN_STD_DOCS when one exists.
                string sSelCom = @"select scd.SUCCESSOR, sst.A_NAME,sst.A_DATUM,sst.A_ZEIT, scd.ERSTELLT, scd.ERSTELLER , sst.SYS_USER, scsd.ARC_UID, scsd.STD_NAME
from " + sTblName + @" scd 
join SYS_SUCHTAB as sst ON sst.UID_THIS = scd.SUCCESSOR  
left join SYS_CHAIN_STD_DOCS scsd on (scd.SUCCESSOR = scsd.ARC_UID)
where scd.PREDECESSOR = ?
order by scd.ERSTELLT asc";
                using (OdbcCommand cmd = new OdbcCommand(sSelCom, con))
                {
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sHeftID);
                    using (OdbcDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            DateTime dt;

                            // The alias is shown only when it is present and differs from the
                            // archive name: STD_NAME "Contract" with A_NAME "Scan 12" gives
                            // "Contract (Scan 12)", while equal names or no alias give just
                            // A_NAME.
                            string sName = !rdr.IsDBNull(rdr.GetOrdinal("STD_NAME")) && !string.Equals(rdr["A_NAME"].ToString(), rdr["STD_NAME"].ToString()) ? string.Format("{0} ({1})", rdr["STD_NAME"], rdr["A_NAME"]) : rdr["A_NAME"].ToString();

                            // An ERSTELLT value that does not parse as a date falls back to the
                            // fixed DateTime built in the code.
                            CHAINED_DOC dsClass = new CHAINED_DOC(rdr["SUCCESSOR"].ToString(),
                                sName,
                                DateTime.TryParse(rdr["ERSTELLT"].ToString(), out dt) ? dt : new DateTime(1900, 1, 1),
                                rdr["ERSTELLER"].ToString());

                            dsClass.archivar = rdr["SYS_USER"].ToString();
                            // The archive date is built from A_DATUM and A_ZEIT through the given
                            // culture, so it is computed only when ci is not null; otherwise
                            // a_DatumArc stays null.
                            if (ci != null)
                            {
                                
                                dsClass.a_DatumArc = UAManagement.Archiv.Archiv.GetDateTimeFromA_DatumA_Zeit(rdr["A_DATUM"].ToString(), rdr["A_ZEIT"].ToString(), ci,  System.Globalization.DateTimeStyles.None);
                               
                            }

                            dtOfSteten.Add((CHAINED_DOC)dsClass);
                        }
                    }
                    // The second query reuses the command, and clearing and re-adding the single
                    // parameter binds the same predecessor to the new text.
                    cmd.Parameters.Clear();
                    // Second query: successors linked to this predecessor that have no SYS_SUCHTAB
                    // row, read from SYS_ARC_DELETED_DOCS_LOG. One UID can return several rows,
                    // from several log entries or because the join also matches link rows of other
                    // predecessors, ordered by link time and then by log time.
                    cmd.CommandText = @"select sadd.UID_THIS, sadd.SYS_DT, sadd.BEN_KUERZEL, sadd.A_NAME, scd2.ERSTELLT, scd2.ERSTELLER  
from SYS_ARC_DELETED_DOCS_LOG as sadd inner join " + sTblName + @" as scd2 on (scd2.SUCCESSOR = sadd.UID_THIS ) 
where UID_THIS in 
( select scd.SUCCESSOR from " + sTblName + @" scd left join SYS_SUCHTAB sst on scd.SUCCESSOR = sst.UID_THIS
where scd.PREDECESSOR = ? and sst.UID_THIS is NULL)
order by  scd2.ERSTELLT asc , sadd.SYS_DT asc";
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sHeftID);
                    // Collapses those rows into one entry per UID.
                    var deletedDocs = new Dictionary<string, CHAINED_DOC>();
                    using (OdbcDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            string sName = rdr["A_NAME"].ToString();
                            if (string.IsNullOrEmpty(sName))
                            {
                                sName = "Keine Angabe";
                            }

                            string docId = rdr["UID_THIS"].ToString();
                            // For a repeated UID, only a strictly later log time replaces the
                            // stored date and name, so the entry ends with the latest parsed
                            // SYS_DT of all its rows. Creation data and archivar stay as taken
                            // from the first row.
                            if (deletedDocs.ContainsKey(docId))
                            {
                                DateTime dt;
                                dt = DateTime.TryParse(rdr["SYS_DT"].ToString(), out dt) ? dt : new DateTime(1900, 1, 1);

                                if (deletedDocs[docId].a_DatumArc.HasValue && dt > deletedDocs[docId].a_DatumArc ||
                                    !deletedDocs[docId].a_DatumArc.HasValue)
                                {
                                    deletedDocs[docId].a_DatumArc = dt;
                                    deletedDocs[docId].name = sName +" "+ DELETED_CAPTION;
                                }
                            }

                            else 
                            {
                                DateTime dt1;
                                var doc = new CHAINED_DOC(docId, sName + " "+DELETED_CAPTION, DateTime.TryParse(rdr["ERSTELLT"].ToString(), out dt1) ? dt1 : new DateTime(1900, 1, 1), rdr["ERSTELLER"].ToString());
                                DateTime dt;
                                doc.a_DatumArc = DateTime.TryParse(rdr["SYS_DT"].ToString(), out dt) ? dt : new DateTime(1900, 1, 1);
                                doc.archivar = rdr["BEN_KUERZEL"].ToString();
                                deletedDocs.Add(docId, doc);
                            }
                        }
                    }

                    if (deletedDocs.Count > 0)
                    {
                        // Deleted successors are appended after all existing ones, so the whole
                        // result is not one sequence sorted by ERSTELLT.
                        dtOfSteten.AddRange(deletedDocs.Values);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in either query discards partial results, so the caller gets an empty
                // array with bError true.
                bError = true;
                dtOfSteten.Clear();
                LAST_ERROR = ex.ToString();
            }

            return dtOfSteten.ToArray();
        }


        /// <summary>
        /// Fügt einen SandardLink ein
        /// </summary>
        /// <returns></returns>
        /// 
        public static bool AddSandardLink(StandardLink stdLink, string sConnStrg, string sKuerzel, out string sMsg)
        {
            // The alias is inserted only after CheckStandardLink accepts it on the same
            // connection; a rejection returns false with that check's message and writes nothing.
            sMsg = "";
            bool bres = true;
            using (OdbcConnection con = new OdbcConnection(sConnStrg))
            {
                try
                {
                    con.Open();
                    bres = CheckStandardLink(stdLink.ARC_UID, con, sKuerzel, out sMsg);
                    if (bres)
                    {
                        string sInsCmd = "insert into SYS_CHAIN_STD_DOCS ( ARC_UID, STD_NAME) values (?,?) ";
                        using (OdbcCommand cmd = new OdbcCommand(sInsCmd, con))
                        {
                            ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", stdLink.ARC_UID);
                            ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", stdLink.STD_NAME);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception e)
                {
                    sMsg = e.ToString();
                    return false;
                }
                return bres;
            }
        }

        /// <summary>
        /// Returns true only when the short code is valid, the document exists, its aro is found in
        /// the V_&lt;sKuerzel&gt;_ORDNER_EXT view and no alias exists for it yet; otherwise sMsg
        /// names the check that failed. A connection passed in already open is left open.
        /// </summary>
        public static bool CheckStandardLink(string sARC_UID, OdbcConnection con, string sKuerzel, out string sMsg)
        {
            sMsg = "";
            bool bres = true;
            try
            {
                if (con.State != ConnectionState.Open) con.Open();

                // sKuerzel is concatenated into a view name, so only letters, digits and
                // underscores are allowed: "AB_1" selects V_AB_1_ORDNER_EXT, while null, empty or
                // "A-B" is rejected before any query runs.
                if (string.IsNullOrEmpty(sKuerzel) || !sKuerzel.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                {
                    sMsg = "Ungültiges Kürzel: " + sKuerzel;
                    return false;
                }

                /// prüfe ob Document in der Tabelle V_XX_ORDNER_EXT mit anzeigen vorhanden ist
                /// 
                string sSelCmd = @"select sst.UID_THIS, voe.ARO from SYS_SUCHTAB sst 
left join V_" + sKuerzel + @"_ORDNER_EXT voe on(voe.ARO = sst.aro)
where sst.UID_THIS = ? ";
                using (OdbcCommand cmd = new OdbcCommand(sSelCmd, con))
                {
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sARC_UID);

                    using (OdbcDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            // Only the first row is examined. A null ARO means the left join found
                            // no matching view row, which the message reports as missing
                            // permission, while no row at all means the UID does not exist.
                            if (rdr.IsDBNull(rdr.GetOrdinal("ARO")))
                            {
                                sMsg = "Das Dokument (DocId:" + sARC_UID + ") ist mit den aktuellen Berechtigung nicht erreichtbar.";
                                bres = false;
                            }
                        }
                        else
                        {
                            sMsg = "Das Dokument (DocId:" + sARC_UID + ") existiert nicht.";
                            bres = false;
                        }
                    }
                }

                // The duplicate check runs only after the document checks pass, and an existing
                // alias is reported with its name as a failure.
                if (bres)
                {
                    /// prüfe ob schon vorhanden!
                    sSelCmd = @"select ARC_UID, STD_NAME from SYS_CHAIN_STD_DOCS where ARC_UID =?";
                    using (OdbcCommand cmd = new OdbcCommand(sSelCmd, con))
                    {
                        ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sARC_UID);
                        using (OdbcDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                sMsg = string.Format("Der Standard-Link existiert schon unter Alias-Name: {0} ", rdr["STD_NAME"]);
                                return false;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                sMsg = e.ToString();
                return false;
            }
            return bres;
        }
        /// <summary>
        /// Overload that opens its own connection; the short code comes first here but third in
        /// CheckStandardLink.
        /// </summary>
        public static bool CheckSandardLink(string sKuerzel,string sARC_UID, string sConnStrg, out string sMsg)
        {
            sMsg = "";
            using (OdbcConnection con = new OdbcConnection(sConnStrg))
            {
                try
                {
                    con.Open();
                    return CheckStandardLink(sARC_UID, con, sKuerzel, out sMsg);
                    
                }
                catch (Exception e)
                {
                    sMsg = e.ToString();
                    return false;
                }
               
            }
        }



        private static string GetChanedDocsTableName( bool bIsArchiv)
        {
            string sTblName = "SYS_CHAIN_DOCUMENTS_ARC";
            if (!bIsArchiv)
                sTblName = "SYS_CHAIN_DOCUMENTS";

            return sTblName;
        }


        /// <summary>
        /// Needs a user context with Data, because both the connection string and the culture come
        /// from its system context. A load error is returned before any dialog is shown. The
        /// dialog's return value is not used; only HasCainedDocs decides the result: null gives
        /// NO_CHANGES, false NO_CHAINEDDOCS and true HAS_CHAINEDDOCS.
        /// </summary>
        public static ShowChainedDocsResult ShowChainedDocs(string sHeftID, CUserContext usrContex, bool bInsertDeletMode, bool bIsArchiv)
        {

            if (usrContex == null || usrContex.Data == null)
                return ShowChainedDocsResult.NO_USER_CONTEXT;

            string sConnectionString =  usrContex.Data.SystemContext.Data.DBContext.ConnStrUD;

            var bError = false;
            CHAINED_DOC[] dtClist;

            dtClist = GetChainedDocs(sHeftID, sConnectionString, out bError, usrContex.Data.SystemContext.Data.CurrentCultureInfo, bIsArchiv);
            if (bError)
                return ShowChainedDocsResult.ERROR;

            var arc = new Archive(usrContex);

            var dlgShowDocs = new DlgShowChainedDocs(sHeftID, dtClist, arc, bInsertDeletMode, bIsArchiv);
            try
            {
                var dlgShowResult = dlgShowDocs.ShowDialog();
                if (dlgShowDocs.HasCainedDocs != null)
                {
                    if(!dlgShowDocs.HasCainedDocs.Value)
                    {
                        return ShowChainedDocsResult.NO_CHAINEDDOCS;
                    }
                    else
                    {
                        return ShowChainedDocsResult.HAS_CHAINEDDOCS;
                    }
                }

                return ShowChainedDocsResult.NO_CHANGES;
            }
            catch (Exception ex)
            {
                // Exceptions thrown while the dialog runs are recorded in LAST_ERROR rather than
                // passed on.
                LAST_ERROR = ex.ToString();
                return ShowChainedDocsResult.ERROR;
            }
        }

        /// <summary>
        /// Writes one link row from sHeftID to docFromArc.id, copying the creation time and creator
        /// from docFromArc instead of taking the current ones. The caller owns the connection: it
        /// is opened if needed and left open.
        /// </summary>
        public static BoolResult CREATE_CHAIN_LINK(string sHeftID, CHAINED_DOC docFromArc, OdbcConnection con, bool bIsArchiv)
        {
            var result = new BoolResult {Error = null, Result = true };
            string sTblName = GetChanedDocsTableName(bIsArchiv);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                string sInsCmd = "insert into " + sTblName + " (PREDECESSOR, SUCCESSOR, ERSTELLT, ERSTELLER) values (?,?,?,?)";
                // ODBC binds ? placeholders by position, so these four values must be added in the
                // column order of the insert.
                using (OdbcCommand cmd = new OdbcCommand(sInsCmd, con))
                {
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sHeftID);
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", docFromArc.id);
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", docFromArc.erstellt);
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", docFromArc.ersteller);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LAST_ERROR = ex.ToString();
                // Failure gives Result false together with an Error that carries the exception
                // text; LAST_ERROR is set as well.
                result.Result = false;
                result.Error = new CManageError("Die Verlinkung (SUCCESSOR: " + docFromArc.id + "; ERSTELLER: " + docFromArc.ersteller + ") konnte nicht gespeichert werden. "+ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Removes every link whose predecessor is sHeftID in the chosen table; zero matching rows
        /// still counts as success.
        /// </summary>
        public static BoolResult DELETE_CHAIN_LINKS(string sHeftID, OdbcConnection con, bool bIsArchiv)
        {
            var result = new BoolResult { Error = null, Result = true };

            string sTblName = GetChanedDocsTableName(bIsArchiv);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                string sInsCmd = "delete from "+sTblName+" where PREDECESSOR = ?";
                using (OdbcCommand cmd = new OdbcCommand(sInsCmd, con))
                {
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sHeftID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LAST_ERROR = "Fehler beim Löschen (PREDECESSOR:"+sHeftID+"). "+ex.ToString();
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// With docFromArc null this removes all links of sHeftID, just as DELETE_CHAIN_LINKS does;
        /// otherwise it removes only the link to docFromArc.id.
        /// </summary>
        public static BoolResult DELETE_CHAIN_LINK(string sHeftID, CHAINED_DOC docFromArc, OdbcConnection con, bool bIsArchiv)
        {
            var result = new BoolResult { Error = null, Result = true };
            string sTblName = GetChanedDocsTableName(bIsArchiv);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                string sAdd=docFromArc != null ? " and SUCCESSOR = ?" : ""; 
                string sInsCmd = "delete from "+sTblName+" where PREDECESSOR = ? "+sAdd;
                using (OdbcCommand cmd = new OdbcCommand(sInsCmd, con))
                {
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sHeftID);
                    // The second value is added only when the SQL contains the extra placeholder,
                    // which keeps the placeholder and parameter counts equal.
                    if (docFromArc != null)
                        ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", docFromArc.id);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LAST_ERROR = ex.ToString();
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }

            return result;
        }
        
        /// <summary>
        /// Result is true when at least one link in the chosen table was created by sUsrKuerzel.
        /// Result is also false on error, so callers tell an empty answer from a failure by
        /// checking Error.
        /// </summary>
        public static BoolResult UserHasChainedDocs(string sUsrKuerzel, OdbcConnection con, bool bIsArchiv)
        {
            var result = new BoolResult { Error = null, Result = true };

            string sTblName = GetChanedDocsTableName(bIsArchiv);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                string sSelCmd = "select distinct ERSTELLER from "+ sTblName 
                + " where ERSTELLER = ?";
                using (OdbcCommand cmd = new OdbcCommand(sSelCmd, con))
                {
                    ((OdbcParameterCollection)cmd.Parameters).AddWithValue("", sUsrKuerzel);
                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        // Read returns true as soon as one row exists, which is enough to answer
                        // yes or no.
                        result.Result = dr.Read();
                    }
                }
            }
            catch (Exception ex)
            {
                LAST_ERROR = ex.ToString();
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }

            return result;
        }

        
    }
}
