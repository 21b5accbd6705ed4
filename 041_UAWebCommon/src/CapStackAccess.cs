/*
 * Serves a web client's work on a four-level tree held in ODBC tables: stacks (SYS_STAPEL) contain
 * folders (SYS_MAPPEN), folders contain documents (SYS_DMS_HEFT), and documents contain pages
 * (SYS_DMS_PAGES). A caller builds one instance per system context and then calls an Authorize
 * overload. Authorize records the user short code and, in the three-argument form, the stack ID
 * that later queries and inserts are scoped to. Public methods then read tree slices and
 * descriptions, and create, rename, move, merge, split, rotate or delete nodes, mostly over the
 * one shared connection. Analyse, extraction and archiving return at once and report each node
 * later by HTTP PUT from a background thread.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Server;
using UAManagement.Software;
using UAManagement.Wawi;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using UAWebCommon.Models.TreeNodes;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;
using Dralalio.UAServiceLib;

namespace UAWebCommon
{
    public class CapStackAccess
    {
        /// <summary>
        /// Becomes true only through a successful Authorize call. ThrowIfNotAuthorized reads it at
        /// the start of most public methods, so those methods throw until an Authorize overload has
        /// returned true. Only the three-argument overload ever sets it back to false.
        /// </summary>
        private bool _bIsAuthorized;
        /// <summary>
        /// Filled only by the three-argument Authorize, from the ID read back from the database. It
        /// stays null after the two-argument form, which is why the stack queries bind it with '??
        /// string.Empty' and stack-scoped methods then work with an empty or null stack.
        /// </summary>
        private string _sStackUID;
        /// <summary>
        /// User short code taken from Authorize. It is written as the creator of new rows and
        /// files, used as the owner filter in stack and folder lookups, and used as the key for
        /// user-specific settings and temp folders.
        /// </summary>
        private string _sKuerzel;




        /// <summary>
        /// Source of the UD connection string, the directory roots (DEF_DATA, DEF_TMP, DEF_ROOT),
        /// the FIBU kind and the culture used by the methods below.
        /// </summary>
        CBaseSystemContext _BaseSystemContext;
        /// <summary>
        /// One connection shared by most methods. It is created closed in the constructor; each
        /// method opens it when it finds it closed, and nothing in this class closes it again.
        /// CreateDocument, MergeDocument, AppendPagesToPreviousDoc and GetAnalyseJob open separate
        /// connections of their own.
        /// </summary>
        OdbcConnection _OdbcCon;

        /// <summary>
        /// Only stores the context and builds the connection object from ConContext.ConnStrUD. No
        /// connection is opened and nothing is authorised here.
        /// </summary>
        public CapStackAccess(CBaseSystemContext baseSystemContext)
        {
            _BaseSystemContext = baseSystemContext;

            _OdbcCon = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);

        }

        /// <summary>
        /// Guard at the top of most public methods. It raises a plain Exception whose message is
        /// the fixed text NOT_AUTHORIZED and carries no other detail.
        /// </summary>
        protected void ThrowIfNotAuthorized()
        {
            if (!_bIsAuthorized)
            {
                throw new Exception("NOT_AUTHORIZED");
            }
        }

        /// <summary>
        /// Authorisation without a stack. The key must equal OAuthSettings.GetSecretIDBase64()
        /// exactly, using an ordinal string comparison. On a mismatch the method returns false and
        /// leaves any earlier authorisation untouched. On a match only the short code is stored, so
        /// stack-scoped methods afterwards see a null stack ID.
        /// </summary>
        public bool Authorize(string sKuerzel, string sRessourceServiceSecretKey)
        {
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                return false;
            }
            else
            {
                _sKuerzel = sKuerzel;
                _bIsAuthorized = true;
                return true;
            }
        }

        /// <summary>
        /// Stack-scoped authorisation. It first runs the same key comparison as the two-argument
        /// form. It then requires a stack that Stapel.GetBy_User_StackID finds for this user and
        /// ID. On success the stored ID is the one read back in StapelInfo.ID, not the argument.
        /// </summary>
        public bool Authorize(string sKuerzel, string sStackUID, string sRessourceServiceSecretKey)
        {


            // A wrong key returns false here without clearing an earlier authorisation. Only the
            // stack-not-found path below resets the flag.
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                return false;
            }
            else
            {
                // The shared connection is opened lazily. The same check is repeated before
                // database work throughout the class, because nothing opens it at construction.
                if (_OdbcCon.State != System.Data.ConnectionState.Open)
                {
                    _OdbcCon.Open();
                }
                // A null result means no stack matched this user and ID. Control then falls out of
                // the else block to the reset below.
                StapelInfo stackInfo = Stapel.GetBy_User_StackID(sKuerzel, sStackUID, _OdbcCon);
                if (stackInfo != null)
                {

                    _bIsAuthorized = true;
                    _sKuerzel = sKuerzel;
                    _sStackUID = stackInfo.ID;


                    return _bIsAuthorized;
                }
            }

            // Reached only when the key matched but no stack was found. This revokes any
            // authorisation left from an earlier call on the same instance.
            _bIsAuthorized = false;

            return false;
        }

        /// <summary>
        /// Returns one 'folderPos;docPos;pageCount' string per folder/document pair of the
        /// authorised stack, ordered by folder and then by document. A missing position and a page
        /// count of 0 are both written as 'EMPTY'. Example: folder 2 holding document 1 with 3
        /// pages and document 2 with none yields '2;1;3' and '2;2;EMPTY'. An empty folder 4 yields
        /// '4;EMPTY;EMPTY'.
        /// </summary>
        public string[] GetDummyStack()
        {
            List<string> listRetVal = new List<string>();

            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            // The inner join to SYS_MAPPEN drops a stack that has no folders, so such a stack
            // returns an empty array. The left joins keep folders without documents and documents
            // without pages as rows. COUNT(SDP.SYS_ID) counts only joined pages, so those rows get
            // 0.
            OdbcCommand odbcCommand = new OdbcCommand("SELECT SM.POS AS M_POS, DMH.POS AS H_POS, COUNT(SDP.SYS_ID) AS 'INT_DOCS' FROM SYS_STAPEL AS SP" +
                                                      @"
                                    INNER JOIN SYS_MAPPEN AS SM ON SP.ID = SM.STAPEL_ID
                                    LEFT JOIN SYS_DMS_HEFT AS DMH ON SM.ID = DMH.MAPPEN_ID
                                    LEFT JOIN SYS_DMS_PAGES AS SDP ON DMH.ID = SDP.HEFT_ID
                                    WHERE SP.ID = ?
                                    GROUP BY SM.POS, DMH.POS
                                    ORDER BY SM.POS, DMH.POS", _OdbcCon);
            // ODBC binds '?' placeholders by position, so the empty parameter names do not matter;
            // only the order of AddWithValue calls does. A null stack ID is bound as an empty
            // string rather than as NULL.
            odbcCommand.Parameters.AddWithValue("", _sStackUID ?? string.Empty);

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    // A NULL folder or document position comes from a left join that found no row,
                    // and it is shown as 'EMPTY'.
                    string sFolderPos = odbcReader["M_POS"] == DBNull.Value ? "EMPTY" : odbcReader["M_POS"].ToString();
                    string sDocPos = odbcReader["H_POS"] == DBNull.Value ? "EMPTY" : odbcReader["H_POS"].ToString();
                    // Both NULL and a count of 0 become 'EMPTY'. Any other count is written as its
                    // number, for example '3'.
                    string sDocVisibleStr = odbcReader["INT_DOCS"] == DBNull.Value || Convert.ToInt32(odbcReader["INT_DOCS"]) == 0 ? "EMPTY" : odbcReader["INT_DOCS"].ToString();

                    string sListEntry = sFolderPos + ";" + sDocPos + ";" + sDocVisibleStr;
                    listRetVal.Add(sListEntry);
                }
            }


            return listRetVal.ToArray();
        }


        /// <summary>
        /// Same output format and base query as GetDummyStack, narrowed to one document ID. The
        /// filter on DMH.ID removes rows whose document is NULL, so empty folders never appear
        /// here. Grouping by folder and document position then yields at most one row.
        /// </summary>
        public string[] GetDummyStackRangeDoc(string sDocID)
        {
            List<string> listRetVal = new List<string>();

            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            // The extra 'AND DMH.ID = ?' makes the document join behave like an inner join. The
            // second placeholder is bound to sDocID, after the stack ID.
            OdbcCommand odbcCommand = new OdbcCommand("SELECT SM.POS AS M_POS, DMH.POS AS H_POS, COUNT(SDP.SYS_ID) AS 'INT_DOCS' FROM SYS_STAPEL AS SP" +
                                                      @"
                                    INNER JOIN SYS_MAPPEN AS SM ON SP.ID = SM.STAPEL_ID
                                    LEFT JOIN SYS_DMS_HEFT AS DMH ON SM.ID = DMH.MAPPEN_ID
                                    LEFT JOIN SYS_DMS_PAGES AS SDP ON DMH.ID = SDP.HEFT_ID
                                    WHERE SP.ID = ? AND DMH.ID = ?
                                    GROUP BY SM.POS, DMH.POS
                                    ORDER BY SM.POS, DMH.POS", _OdbcCon);
            odbcCommand.Parameters.AddWithValue("", _sStackUID ?? string.Empty);
            odbcCommand.Parameters.AddWithValue("", sDocID ?? string.Empty);

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    string sFolderPos = odbcReader["M_POS"] == DBNull.Value ? "EMPTY" : odbcReader["M_POS"].ToString();
                    string sDocPos = odbcReader["H_POS"] == DBNull.Value ? "EMPTY" : odbcReader["H_POS"].ToString();
                    string sDocVisibleStr = odbcReader["INT_DOCS"] == DBNull.Value || Convert.ToInt32(odbcReader["INT_DOCS"]) == 0 ? "EMPTY" : odbcReader["INT_DOCS"].ToString();

                    string sListEntry = sFolderPos + ";" + sDocPos + ";" + sDocVisibleStr;
                    listRetVal.Add(sListEntry);
                }
            }


            return listRetVal.ToArray();
        }

        /// <summary>
        /// Same output format as GetDummyStack, limited to one folder of the authorised stack. This
        /// returns one row per document of that folder, or a single 'pos;EMPTY;EMPTY' row when the
        /// folder holds no documents.
        /// </summary>
        public string[] GetDummyStackRangeFolder(string sFolderID)
        {
            List<string> listRetVal = new List<string>();

            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            // The second placeholder binds SM.ID to sFolderID. Unlike the document filter, this
            // keeps the left joins below SYS_MAPPEN intact.
            OdbcCommand odbcCommand = new OdbcCommand("SELECT SM.POS AS M_POS, DMH.POS AS H_POS, COUNT(SDP.SYS_ID) AS 'INT_DOCS' FROM SYS_STAPEL AS SP" +
                                                      @"
                                    INNER JOIN SYS_MAPPEN AS SM ON SP.ID = SM.STAPEL_ID
                                    LEFT JOIN SYS_DMS_HEFT AS DMH ON SM.ID = DMH.MAPPEN_ID
                                    LEFT JOIN SYS_DMS_PAGES AS SDP ON DMH.ID = SDP.HEFT_ID
                                    WHERE SP.ID = ? AND SM.ID = ?
                                    GROUP BY SM.POS, DMH.POS
                                    ORDER BY SM.POS, DMH.POS", _OdbcCon);
            odbcCommand.Parameters.AddWithValue("", _sStackUID ?? string.Empty);
            odbcCommand.Parameters.AddWithValue("", sFolderID ?? string.Empty);

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    string sFolderPos = odbcReader["M_POS"] == DBNull.Value ? "EMPTY" : odbcReader["M_POS"].ToString();
                    string sDocPos = odbcReader["H_POS"] == DBNull.Value ? "EMPTY" : odbcReader["H_POS"].ToString();
                    string sDocVisibleStr = odbcReader["INT_DOCS"] == DBNull.Value || Convert.ToInt32(odbcReader["INT_DOCS"]) == 0 ? "EMPTY" : odbcReader["INT_DOCS"].ToString();

                    string sListEntry = sFolderPos + ";" + sDocPos + ";" + sDocVisibleStr;
                    listRetVal.Add(sListEntry);
                }
            }


            return listRetVal.ToArray();
        }

        /// <summary>
        /// Returns a flat list of rows for a position range of one stack, one row per page or per
        /// empty document or folder, ordered by folder, document and page position. The range
        /// filter is assembled as SQL text from the request's numeric positions. The fixed filters
        /// (office, client, module, user, stack) are bound parameters. An exclusion pass over
        /// EXCLUDEARRAY follows, and surviving page rows get annotation and full-text flags through
        /// GetPageDescriptionInfo.
        /// </summary>
        public RealTreeNode[] GetRealTreeNodes(StackNodeRequestInfo infoRequest)
        {
            try
            {
                List<RealTreeNode> lstRetVal = new List<RealTreeNode>();

                ThrowIfNotAuthorized();

                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                // Collects OR-joined clauses, one group per folder position from START_POS_MAPPE
                // to END_POS_MAPPE. When the start is greater than the end the loop never runs,
                // the text stays empty, and no range filter is added.
                string sTmpRealRangeCondStr = string.Empty;

                // Set to false after the first loop pass. From then on every appended group starts
                // with 'OR'.
                bool bIsFirstFolder = true;



                // COALESCE maps missing folder, document and page positions to 0. As a result,
                // empty documents and folders can still satisfy clauses such as '= 0' or '<= n'.
                for (int nSMPos = infoRequest.START_POS_MAPPE; nSMPos <= infoRequest.END_POS_MAPPE; nSMPos++)
                {
                    if (bIsFirstFolder)
                    {
                        // Start and end folder are the same, so the whole range lies inside one
                        // folder, from the start document and page to the end document and page.
                        if (nSMPos == infoRequest.END_POS_MAPPE)
                        {
                            // An END_POS_HEFT of 0 or less means no end document was given.
                            if (infoRequest.END_POS_HEFT > 0)
                            {
                                if (infoRequest.END_POS_PAGE > 0)
                                {
                                    // Three clauses: the start document from the start page
                                    // onward, the documents strictly between start and end, and
                                    // the end document up to the end page. Example: folder 3, from
                                    // document 2 page 4 to document 5 page 1, selects 3/2 with
                                    // page >= 4, documents 3 and 4 in full, and 3/5 with page <=
                                    // 1.
                                    sTmpRealRangeCondStr += "(COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.START_POS_HEFT.ToString() + " AND COALESCE(SDP.POS, 0) >= " + infoRequest.START_POS_PAGE.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) > " + infoRequest.START_POS_HEFT.ToString() + " AND COALESCE(DMH.POS, 0) < " + infoRequest.END_POS_HEFT.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.END_POS_HEFT.ToString() + " AND COALESCE(SDP.POS, 0) <= " + infoRequest.END_POS_PAGE.ToString() + ")";
                                }
                                else
                                {
                                    // With no end page given, the end document contributes only
                                    // page position 0 or 1. That is its first page, or its single
                                    // empty row when it has no pages.
                                    sTmpRealRangeCondStr += "(COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.START_POS_HEFT.ToString() + " AND COALESCE(SDP.POS, 0) >= " + infoRequest.START_POS_PAGE.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) > " + infoRequest.START_POS_HEFT.ToString() + " AND COALESCE(DMH.POS, 0) < " + infoRequest.END_POS_HEFT.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.END_POS_HEFT.ToString() + " AND (COALESCE(SDP.POS, 0) = 0 OR COALESCE(SDP.POS, 0) = 1))";
                                }
                            }
                            else
                            {
                                // With no end document given, the clause selects the whole folder,
                                // including documents before START_POS_HEFT.
                                sTmpRealRangeCondStr += "(COALESCE(SM.POS, 0) = " + nSMPos.ToString() + ")";
                            }
                        }
                        else
                        {
                            // First folder of a multi-folder range: the start document from the
                            // start page onward, plus every document of that folder after it.
                            sTmpRealRangeCondStr += "(COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.START_POS_HEFT.ToString() + " AND COALESCE(SDP.POS, 0) >= " + infoRequest.START_POS_PAGE.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) > " + infoRequest.START_POS_HEFT.ToString() + ")";
                        }
                        bIsFirstFolder = false;
                    }
                    else
                    {
                        // Last folder of a multi-folder range. Its documents are bounded only by
                        // the end position; the start positions are not used here.
                        if (nSMPos == infoRequest.END_POS_MAPPE)
                        {
                            if (infoRequest.END_POS_HEFT > 0)
                            {
                                if (infoRequest.END_POS_PAGE > 0)
                                {
                                    // The first clause admits every document up to and including
                                    // END_POS_HEFT with all its pages. The second adds the end
                                    // document up to END_POS_PAGE.
                                    sTmpRealRangeCondStr += "OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) <= " + infoRequest.END_POS_HEFT.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.END_POS_HEFT.ToString() + " AND COALESCE(SDP.POS, 0) <= " + infoRequest.END_POS_PAGE.ToString() + ")";
                                }
                                else
                                {
                                    // Documents before the end document are taken in full. Of the
                                    // end document itself, only page position 0 or 1 is taken.
                                    sTmpRealRangeCondStr += " OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) < " + infoRequest.END_POS_HEFT.ToString() + ") OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + " AND COALESCE(DMH.POS, 0) = " + infoRequest.END_POS_HEFT.ToString() + " AND (COALESCE(SDP.POS, 0) = 0 OR COALESCE(SDP.POS, 0) = 1))";
                                }
                            }
                            else
                            {
                                // With no end document given, the whole last folder is taken.
                                sTmpRealRangeCondStr += " OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + ")";
                            }
                        }
                        else
                        {
                            // Folders strictly between the first and the last are taken whole.
                            sTmpRealRangeCondStr += "OR (COALESCE(SM.POS, 0) = " + nSMPos.ToString() + ")";
                        }
                    }



                }

                // One row per joined page file. The SYS_DMS_DOC join is restricted to ART 0 or to
                // no file row at all, so a page whose only files have another ART drops out.
                // Documents without pages and folders without documents survive as rows with NULL
                // page columns.
                string strSql = @"SELECT SDD.DATEINAME,DMH.NAME, SM.NAME AS MAPPE, SM.POS AS M_POS, DMH.POS AS H_POS, SDP.POS AS P_POS, SM.ID AS MAPPE_ID, SM.WORKING_JOB_ID AS JOB_ID, SM.FolderType AS FOLDER_TYPE, SM.ERROR_FLAG AS MAPPE_ERR, DMH.ID As HEFTUNG_ID, DMH.WORKING_JOB_ID AS JOB_ID_HEFT, DMH.DUPL_ID AS DUPL_ID_HEFT, SDP.SYS_ID AS P_ID " +
                              @" , DMH.SIGNAL_STATE AS SigState, DMH.STAT_EXP_DMS AS DmsState, DMH.STAT_EXP_FIBU AS FibuState, DMH.STAT_GESP AS SaveState, DMH.STAT_ARC AS ArcState, DMH.ERROR_FLAG AS HEFT_ERR
                              FROM SYS_STAPEL AS SP
                              INNER JOIN SYS_MAPPEN AS SM ON SP.ID = SM.STAPEL_ID
                              LEFT JOIN SYS_DMS_HEFT AS DMH ON SM.ID = DMH.MAPPEN_ID
                              LEFT JOIN SYS_DMS_PAGES AS SDP ON DMH.ID = SDP.HEFT_ID
                              LEFT JOIN SYS_DMS_DOC AS SDD ON SDp.SYS_ID = SDD.PAGE_ID
                              WHERE (SP.BETRIEBNR = ? AND SP.KANZLEI = ? AND SP.MANDNR = ? AND SP.MODUL = ? AND SP.USER_ID=? AND (SDD.ART = 0 OR SDD.ART IS NULL) AND SP.ID = ?)";

                // The range text is appended inside its own parentheses, so its ORs cannot escape
                // the fixed AND conditions of the WHERE clause.
                if (!string.IsNullOrWhiteSpace(sTmpRealRangeCondStr))
                {
                    strSql += " AND(" + sTmpRealRangeCondStr + ")";
                }

                // Orders by the column aliases, so rows arrive folder by folder, document by
                // document, page by page. The exclusion pass below relies on this order when it
                // compares position IDs.
                strSql += " ORDER BY M_POS, H_POS, P_POS";

                OdbcCommand odbcCommand = new OdbcCommand(strSql, _OdbcCon);
                // The binding order must match the placeholders in the WHERE clause: BETRIEBNR,
                // KANZLEI, MANDNR, MODUL, USER_ID, then stack ID.
                odbcCommand.Parameters.AddWithValue("", infoRequest.BETRIEBNR);
                odbcCommand.Parameters.AddWithValue("", infoRequest.KANZLEI);
                odbcCommand.Parameters.AddWithValue("", infoRequest.MANDNR);
                odbcCommand.Parameters.AddWithValue("", infoRequest.MODUL);
                odbcCommand.Parameters.AddWithValue("", infoRequest.USER);
                odbcCommand.Parameters.AddWithValue("", infoRequest.STAPEL_ID);

                using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        // The name and ID columns are tested against null rather than DBNull. A
                        // NULL value there therefore becomes DBNull.ToString(), which is the empty
                        // string. Position, job, flag and state columns test DBNull and fall back
                        // to 0, an empty string or false. A NULL folder type maps to
                        // FolderTypes.NORMAL.
                        lstRetVal.Add(new RealTreeNode()
                        {
                            PAGE = odbcReader["DATEINAME"] == null ? "" : odbcReader["DATEINAME"].ToString(),
                            PAGE_ID = odbcReader["P_ID"] == null ? "" : odbcReader["P_ID"].ToString(),
                            PAGE_POS = odbcReader["P_POS"] == DBNull.Value ? 0 : (int)odbcReader["P_POS"],
                            PAGE_POS_ID = BuildPagePosIdFromReader(odbcReader),

                            HEFT = odbcReader["NAME"] == null ? "" : odbcReader["NAME"].ToString(),
                            HEFT_ID = odbcReader["HEFTUNG_ID"] == null ? "" : odbcReader["HEFTUNG_ID"].ToString(),
                            HEFT_POS_ID = this.BuildHeftPosIdFromReader(odbcReader),
                            JOB_ID_HEFT = odbcReader["JOB_ID_HEFT"] == DBNull.Value ? "" : odbcReader["JOB_ID_HEFT"].ToString(),
                            DUPL_ID_HEFT = odbcReader["DUPL_ID_HEFT"] == DBNull.Value ? "" : odbcReader["DUPL_ID_HEFT"].ToString(),
                            HEFT_HAS_ERR = odbcReader["HEFT_ERR"] == DBNull.Value ? false : Convert.ToBoolean(odbcReader["HEFT_ERR"]),

                            MAPPE = odbcReader["MAPPE"] == null ? "" : odbcReader["MAPPE"].ToString(),
                            MAPPE_ID = odbcReader["MAPPE_ID"] == null ? "" : odbcReader["MAPPE_ID"].ToString(),
                            MAPPE_POS_ID = this.BuildMappePosIdFromReader(odbcReader),
                            MAPPE_HAS_ERR = odbcReader["MAPPE_ERR"] == DBNull.Value ? false : Convert.ToBoolean(odbcReader["MAPPE_ERR"]),
                            JOB_ID = odbcReader["JOB_ID"] == DBNull.Value ? "" : odbcReader["JOB_ID"].ToString(),



                            SIGNAL_STATE = (Dralalio.UACommonUD.ThumbSLightState)(odbcReader["SigState"] == DBNull.Value ? 0 : (int)odbcReader["SigState"]),

                            STAT_ARC = odbcReader["ArcState"] == DBNull.Value ? false : Convert.ToBoolean(odbcReader["ArcState"]),
                            STAT_EXP_DMS = odbcReader["DmsState"] == DBNull.Value ? false : Convert.ToBoolean(odbcReader["DmsState"]),
                            STAT_EXP_FIBU = odbcReader["FibuState"] == DBNull.Value ? false : Convert.ToBoolean(odbcReader["FibuState"]),
                            STAT_GESP = odbcReader["SaveState"] == DBNull.Value ? false : Convert.ToBoolean(odbcReader["SaveState"]),

                            FOLDER_TYPE = odbcReader["FOLDER_TYPE"] == DBNull.Value ? FolderTypes.NORMAL : (FolderTypes)odbcReader["FOLDER_TYPE"]
                        });
                    }

                    // Exclusion pass. An entry naming only a folder (DOC_POS -1) collapses that
                    // folder to its row '{f};1;1'. An entry naming a folder and a document
                    // (PAGE_POS -1) collapses that document to '{f};{d};1'. An entry naming a page
                    // adds that page's row here, and the other pages of the document pass through
                    // the normal path. Rows not hit by any entry are kept with their flags filled.
                    List<RealTreeNode> lstTo_RetVal = new List<RealTreeNode>();
                    foreach (var singleNode in lstRetVal)
                    {

                        bool bFoundElement = false;

                        // Every entry is checked for every row. A row hit by more than one entry
                        // can therefore be added more than once.
                        for (int nExcludedObjects = 0; nExcludedObjects < infoRequest.EXCLUDEARRAY.Length; nExcludedObjects++)
                        {
                            var singleExcObject = infoRequest.EXCLUDEARRAY[nExcludedObjects];
                            // An entry with FOLDER_POS -1 ends the method during the first row's
                            // pass. The return then holds only what earlier entries added for that
                            // first row, which is usually nothing.
                            if (singleExcObject.FOLDER_POS == -1)
                            {
                                return lstTo_RetVal.ToArray();
                            }

                            // The folder match compares strings: the row's MAPPE_POS_ID against
                            // FOLDER_POS.ToString(), for example '3' against '3'.
                            if (singleNode.MAPPE_POS_ID == singleExcObject.FOLDER_POS.ToString())
                            {
                                // Whole-folder entry. Only the row '{folder};1;1' is kept. An
                                // empty folder, whose row is '{folder};0;0', is therefore dropped
                                // entirely.
                                if (singleExcObject.DOC_POS == -1)
                                {
                                    if (singleNode.PAGE_POS_ID == singleExcObject.FOLDER_POS.ToString() + ";" + "1" + ";" + "1")
                                    {
                                        lstTo_RetVal.Add(singleNode);

                                    }
                                    // The row is marked found even when it was not added. This
                                    // stops the normal path below from adding the folder's other
                                    // rows.
                                    bFoundElement = true;
                                }
                                else if (singleNode.HEFT_POS_ID == singleExcObject.FOLDER_POS.ToString() + ";" + singleExcObject.DOC_POS.ToString())
                                {
                                    // Whole-document entry. Only the document's first page row is
                                    // kept, so an empty document with row '{f};{d};0' disappears.
                                    if (singleExcObject.PAGE_POS == -1)
                                    {
                                        if (singleNode.PAGE_POS_ID == singleExcObject.FOLDER_POS.ToString() + ";" + singleExcObject.DOC_POS.ToString() + ";" + "1")
                                        {
                                            lstTo_RetVal.Add(singleNode);
                                        }
                                        bFoundElement = true;
                                    }
                                    else
                                    {
                                        // Page entry. Only the named page's row is flagged and
                                        // added here. Other pages of the same document stay
                                        // unfound and go through the normal path.
                                        if (singleNode.PAGE_POS_ID == singleExcObject.FOLDER_POS.ToString() + ";" + singleExcObject.DOC_POS.ToString() + ";" + singleExcObject.PAGE_POS.ToString())
                                        {
                                            // Page position 0 marks an empty document or folder
                                            // row. Such a row has no page ID, and
                                            // GetPageDescriptionInfo returns null for an empty ID,
                                            // so the flag lines would throw.
                                            if (singleNode.PAGE_POS > 0)
                                            {
                                                CPageDescriptionInfo tmpPageDescriptionInfo = GetPageDescriptionInfo(singleNode.PAGE_ID);
                                                // A flag is true only when the page has a file of
                                                // that kind. GetPageDescriptionInfo reports a
                                                // missing file as 'Keine', and the case-insensitive
                                                // comparison here treats that value as absent. Each
                                                // flagged row costs one more query.
                                                singleNode.HAS_ANNO = string.IsNullOrWhiteSpace(tmpPageDescriptionInfo.PANNO_ID) || tmpPageDescriptionInfo.PANNO_ID.ToUpper() == "KEINE" ? false : true;
                                                singleNode.HAS_FULLTEXT = string.IsNullOrWhiteSpace(tmpPageDescriptionInfo.PTXT_ID) || tmpPageDescriptionInfo.PTXT_ID.ToUpper() == "KEINE" ? false : true;

                                            }

                                            lstTo_RetVal.Add(singleNode);
                                            bFoundElement = true;
                                        }

                                    }
                                }


                            }
                        }

                        // Normal path for rows not hit by any entry: the flags are filled for real
                        // pages, and the row is kept.
                        if (!bFoundElement)
                        {
                            if (singleNode.PAGE_POS > 0)
                            {
                                CPageDescriptionInfo tmpPageDescriptionInfo = GetPageDescriptionInfo(singleNode.PAGE_ID);
                                singleNode.HAS_ANNO = string.IsNullOrWhiteSpace(tmpPageDescriptionInfo.PANNO_ID) || tmpPageDescriptionInfo.PANNO_ID.ToUpper() == "KEINE" ? false : true;
                                singleNode.HAS_FULLTEXT = string.IsNullOrWhiteSpace(tmpPageDescriptionInfo.PTXT_ID) || tmpPageDescriptionInfo.PTXT_ID.ToUpper() == "KEINE" ? false : true;


                            }

                            lstTo_RetVal.Add(singleNode);

                        }


                    }




                    return lstTo_RetVal.ToArray();
                }

            }
            catch
            {

                throw;
            }


        }



        /// <summary>
        /// Builds 'folder;document;page' from the current row, writing 0 for any NULL position.
        /// Example: an empty document at position 3 in folder 2 gives '2;3;0'. The exclusion pass
        /// compares these strings with positions formatted by int.ToString, so both sides must keep
        /// the same format.
        /// </summary>
        private string BuildPagePosIdFromReader(OdbcDataReader odbcReader)
        {
            string sHeftPos = odbcReader["H_POS"] == DBNull.Value ? "0" : odbcReader["H_POS"].ToString();
            string sPagePos = odbcReader["P_POS"] == DBNull.Value ? "0" : odbcReader["P_POS"].ToString();
            string sFolderPos = odbcReader["M_POS"] == DBNull.Value ? "0" : odbcReader["M_POS"].ToString();

            return sFolderPos + ";" + sHeftPos + ";" + sPagePos;
        }
        /// <summary>
        /// Builds 'folder;document' in the same way. For example, folder 2, document 3 gives '2;3',
        /// and a folder without documents gives '2;0'.
        /// </summary>
        private string BuildHeftPosIdFromReader(OdbcDataReader odbcReader)
        {
            string sHeftPos = odbcReader["H_POS"] == DBNull.Value ? "0" : odbcReader["H_POS"].ToString();
            string sFolderPos = odbcReader["M_POS"] == DBNull.Value ? "0" : odbcReader["M_POS"].ToString();

            return sFolderPos + ";" + sHeftPos;
        }
        /// <summary>
        /// Returns the folder position alone as text, or '0' when it is NULL.
        /// </summary>
        private string BuildMappePosIdFromReader(OdbcDataReader odbcReader)
        {
            if (odbcReader["M_POS"] != DBNull.Value)
            {
                return odbcReader["M_POS"].ToString();
            }
            return "0";
        }





        /// <summary>
        /// Runs without ThrowIfNotAuthorized and without opening the shared connection first. It
        /// passes the stored stack ID as it is, which is null after the two-argument Authorize.
        /// </summary>
        public string[] GetWorkingFolders()
        {



            return Dralalio.UACommonUD.CStack.GetWorkingFolders(_sStackUID, _OdbcCon);
        }


        /// <summary>
        /// Adds one new page to document sDocID from a template in DEF_DATA\Vorlagen and returns
        /// the new page's ID. The template file holds a path whose file name is the only part used.
        /// The page files are looked up beside each other in a subfolder named after the template:
        /// .txt becomes the OCR text, .tif both thumbnail kinds, and .ann the annotations.
        /// </summary>
        public string AddAttachmentToDoc(string sAttachmentName, string sDocID)
        {
            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            // Both paths are made absolute, and the template must lie below the Vorlagen folder. A
            // name such as '..\x.vlg' resolves outside that folder and raises ArgumentException
            // before any file is read.
            string sVorlagenRoot = Path.GetFullPath(Path.Combine(_BaseSystemContext.Dirs.DEF_DATA, "Vorlagen"));
            string sVorlagePath = Path.GetFullPath(Path.Combine(sVorlagenRoot, sAttachmentName ?? string.Empty));
            // The trailing separator is forced onto the prefix, so a sibling folder whose name
            // merely starts with 'Vorlagen' does not pass the StartsWith test.
            string sVorlagenRootPrefix = sVorlagenRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!sVorlagePath.StartsWith(sVorlagenRootPrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Ungültiger Vorlagenname.", "sAttachmentName");
            }
            // The template content is read with Encoding.Default, and line breaks are removed so
            // that only the path text remains.
            string sVorlageDir = File.ReadAllText(sVorlagePath, Encoding.Default).Replace(Environment.NewLine, "");

            PageInfo[] pInfos = Page.GetAllByHeftID(sDocID, _OdbcCon);
            List<CPage> pages = new List<CPage>();

            foreach (PageInfo pInfo in pInfos)
            {
                pages.Add(CPage.GetFromId(_BaseSystemContext, pInfo.SYS_ID));
            }



            // Example: template 'Rechnung.vlg' containing 'C:\alt\scan01.tif' becomes
            // Vorlagen\Rechnung\scan01.tif. The page files then sought are scan01.txt, scan01.tif
            // and scan01.ann in that folder.
            sVorlageDir = Path.Combine(Path.GetDirectoryName(sVorlagePath), (Path.GetFileNameWithoutExtension(sVorlagePath)), Path.GetFileName(sVorlageDir));

            // Creates the page row first. The files are attached to it only when the call returned
            // an object.
            CPage tmpPage = CPage.AddNew(_BaseSystemContext, sDocID, -1);
            if (tmpPage != null)
            {
                // Each file is attached only if it exists, with the user short code as creator.
                FileInfo info = new FileInfo(Path.Combine(Path.GetDirectoryName(sVorlageDir), Path.GetFileNameWithoutExtension(sVorlageDir) + ".txt"));
                if (info.Exists)
                    tmpPage.AddFileItem(info, DOK_ART.OCR_TEXT, _sKuerzel);

                // The same .tif is attached twice, first as THUMBS_Normal and then as THUMB_VIEW.
                info = new FileInfo(Path.Combine(Path.GetDirectoryName(sVorlageDir), Path.GetFileNameWithoutExtension(sVorlageDir) + ".tif"));
                if (info.Exists)
                    tmpPage.AddFileItem(info, DOK_ART.THUMBS_Normal, _sKuerzel);

                info = new FileInfo(Path.Combine(Path.GetDirectoryName(sVorlageDir), Path.GetFileNameWithoutExtension(sVorlageDir) + ".tif"));
                if (info.Exists)
                    tmpPage.AddFileItem(info, DOK_ART.THUMB_VIEW, _sKuerzel);

                string sAnnoFile = Path.Combine(Path.GetDirectoryName(sVorlageDir), Path.GetFileNameWithoutExtension(sVorlageDir) + ".ann");

                if (File.Exists(sAnnoFile))
                {
                    try
                    {
                        // Annotation files in either of the two tested XML formats are loaded and
                        // saved back in place through UAAnnoManagement. The process's main window
                        // handle is passed to the load, or IntPtr.Zero when it is not available.
                        // Files in other formats are attached unchanged.
                        var annoXMLFormat = Dralalio.UAAnnotations.UAAnnoManagement.GetAnnoXMLFormat(sAnnoFile);
                        if (annoXMLFormat == Dralalio.UAAnnotations.ANNO_XMLFORMAT.LEADTOOLS_NATIVE
                                        || annoXMLFormat == Dralalio.UAAnnotations.ANNO_XMLFORMAT.LEADTOOLS)
                        {


                            IntPtr hWnd = IntPtr.Zero;
                            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                            if (currentProcess != null)
                            {
                                hWnd = currentProcess.MainWindowHandle;
                            }
                            Dralalio.UAAnnotations.UAAnnoManagement annoManagement =
                                new Dralalio.UAAnnotations.UAAnnoManagement("", false, Dralalio.UAAnnotations.StampProviderFactory.CreateStampFileProvider(_BaseSystemContext, null));

                            // Save runs only when Load reports success, so a file that fails to
                            // load stays as it is on disk.
                            if (annoManagement.Load(sAnnoFile, hWnd))
                            {
                                annoManagement.Save(sAnnoFile);
                            }



                        }
                    }
                    catch
                    {
                    }
                    // The .ann file is attached whether or not the conversion above ran or failed,
                    // since the empty catch swallows any error from it.
                    info = new FileInfo(sAnnoFile);
                    tmpPage.AddFileItem(info, DOK_ART.ANNOTATIONS, _sKuerzel);
                }





            }



            return tmpPage.Data.SYS_ID;
        }


        /// <summary>
        /// Lists the plain file names, with extension, of all *.vlg templates in DEF_DATA\Vorlagen.
        /// These are the names AddAttachmentToDoc accepts. If the folder does not exist,
        /// Directory.GetFileSystemEntries throws.
        /// </summary>
        public string[] GetAttachments()
        {
            List<string> lstRetVal = new List<string>();

            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();



            foreach (string sSingleAttPath in Directory.GetFileSystemEntries(Path.Combine(_BaseSystemContext.Dirs.DEF_DATA, "Vorlagen"), "*.vlg"))
            {
                FileInfo singleInfo = new FileInfo(sSingleAttPath);
                lstRetVal.Add(singleInfo.Name);
            }



            return lstRetVal.ToArray();
        }

        /// <summary>
        /// Returns the stacks of the authorised user for the client, office, establishment and
        /// module in the request. The user is always the short code from Authorize and never comes
        /// from the request.
        /// </summary>
        public StapelInfos GetStacks(StackInfoRequest requestInfo)
        {
            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            return Stapel.GetBy_User_Mandant_Modul(_sKuerzel, requestInfo.MANDNR, requestInfo.KANZLEI, requestInfo.BETRIEBNR, requestInfo.MODUL, _OdbcCon);
        }


        /// <summary>
        /// Renames one SYS_MAPPEN row. Any exception, including a failed open, returns false. An ID
        /// that matches no row still returns true, because the affected row count is not read.
        /// </summary>
        public bool RenameFolder(string sFolderID, string sNewName)
        {
            ThrowIfNotAuthorized();

            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                OdbcCommand odbdCom = new OdbcCommand();
                odbdCom.Connection = _OdbcCon;

                odbdCom.CommandText = "UPDATE SYS_MAPPEN SET NAME = ? WHERE ID = ?";
                odbdCom.Parameters.Clear();
                odbdCom.Parameters.AddWithValue("", sNewName);
                odbdCom.Parameters.AddWithValue("", sFolderID);

                odbdCom.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the page as a template through CPage.AlsVorlage. A page ID that loads as null is
        /// skipped and still returns true, and exceptions from the call go to the caller.
        /// </summary>
        public bool SavePageAsAttachment(string sPageID, string sAttachmentName)
        {
            ThrowIfNotAuthorized();

            bool bRetVal = true;

            try
            {
                CPage tmpPage = CPage.GetFromId(_BaseSystemContext, sPageID);
                if (tmpPage != null)
                {
                    tmpPage.AlsVorlage(sAttachmentName);
                }
            }
            catch (Exception)
            {
                throw;
            }


            return bRetVal;
        }

        /// <summary>
        /// Renames one SYS_DMS_HEFT row. It handles errors the same way as RenameFolder: false on
        /// exception, true even when no row matched.
        /// </summary>
        public bool RenameDocument(string sDocID, string sNewName)
        {
            ThrowIfNotAuthorized();

            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                OdbcCommand odbdCom = new OdbcCommand();
                odbdCom.Connection = _OdbcCon;

                odbdCom.CommandText = "UPDATE SYS_DMS_HEFT SET NAME = ? WHERE ID = ?";
                odbdCom.Parameters.Clear();
                odbdCom.Parameters.AddWithValue("", sNewName);
                odbdCom.Parameters.AddWithValue("", sDocID);

                odbdCom.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renames the page's main file through DocFile.Rename on the shared connection. A page
        /// that loads as null counts as success, and any exception returns false.
        /// </summary>
        public bool RenamePage(string sPageID, string sNewName)
        {
            ThrowIfNotAuthorized();

            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                var pCage = CPage.GetFromId(_BaseSystemContext, sPageID);
                if (pCage != null)
                {
                    pCage.DocFile.Rename(sNewName, _OdbcCon);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the Result of CFolder.DeleteFinally for the folder, using the instance's base
        /// context.
        /// </summary>
        public bool DeleteFolder(string sFolderID)
        {
            ThrowIfNotAuthorized();

            return CFolder.DeleteFinally(sFolderID, _BaseSystemContext).Result;
        }

        /// <summary>
        /// Reads the index fields 'Belegfeld 1', 'Datum' and 'Umsatz' of the document and passes
        /// them, together with the user, to DoublettenChecker.SucheDoubletten. A date that does not
        /// parse becomes DateTime.MinValue, and an amount that does not parse becomes 0. The search
        /// then runs with those values.
        /// </summary>
        public DOUBLETTE[] CheckForDoublettes(string sDocID)
        {
            ThrowIfNotAuthorized();

            try
            {
                Dralalio.UACommon.SysDocIndex docIndex = new Dralalio.UACommon.SysDocIndex(_BaseSystemContext, sDocID);
                ((IExtendedDocIndex)docIndex).Load();

                string sBelegNr = docIndex.GetIndexField("Belegfeld 1");
                DateTime tmpBelegDate;
                // TryParse uses the thread's current culture, so the date and amount text must be
                // in that culture's format.
                DateTime.TryParse(docIndex.GetIndexField("Datum"), out tmpBelegDate);
                double tmpUmsatz = 0;
                double.TryParse(docIndex.GetIndexField("Umsatz"), out tmpUmsatz);

                return DoublettenChecker.SucheDoubletten(sBelegNr, tmpBelegDate, tmpUmsatz, _sKuerzel, _OdbcCon);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks that 'Belegfeld 1' appears in the OCR text of every page of the document. It
        /// returns false at the first page whose non-empty text lacks the number. It returns true
        /// otherwise, including when no page has any text. Missing text is generated first, and
        /// failures in that step are ignored.
        /// </summary>
        public bool CheckInvoiceNumber(string sDocID)
        {
            ThrowIfNotAuthorized();

            bool bRetVal = true;

            try
            {
                Dralalio.UACommon.SysDocIndex docIndex = new Dralalio.UACommon.SysDocIndex(_BaseSystemContext, sDocID);
                ((IExtendedDocIndex)docIndex).Load(_OdbcCon);

                string sBelegNr = docIndex.GetIndexField("Belegfeld 1");
                // The folder is DEF_TMP, a backslash, the short code and 'RNR_CHCK' with no
                // separator between them; for short code 'AB' that is '...\ABRNR_CHCK'.
                string sOCRDir = _BaseSystemContext.Dirs.DEF_TMP + @"\" + _sKuerzel + "RNR_CHCK";

                if (!Directory.Exists(sOCRDir)) Directory.CreateDirectory(sOCRDir);


                foreach (PageInfo singlePage in Page.GetAllByHeftID(sDocID, _OdbcCon))
                {
                    CPage tmpPage = CPage.GetFromId(_BaseSystemContext, singlePage.SYS_ID);

                    string sTxt = string.Empty;

                    // OCR is attempted only for pages without a text file. An exception there
                    // leaves FullTextFile null, and such a page is then not checked.
                    if (tmpPage.FullTextFile == null)
                    {
                        try
                        {
                            tmpPage.CreateOCRText(_sKuerzel, _OdbcCon);
                        }
                        catch (Exception)
                        {

                        }
                    }


                    if (tmpPage.FullTextFile != null)
                    {
                        var newBytesFile = tmpPage.FullTextFile.GetFile();
                        // The stored bytes are decoded with Encoding.Default.
                        sTxt = Encoding.Default.GetString(newBytesFile.FileBytes);

                        if (!string.IsNullOrEmpty(sTxt))
                        {
                            // Everything from the fixed marker onward is cut off. A marker at
                            // index 0 is not cut, because the test is '> 0'.
                            int nIdxEOF = sTxt.IndexOf(":::::~~~~~S2D~~~~~:::::");

                            if (nIdxEOF > 0)
                            {
                                sTxt = sTxt.Substring(0, nIdxEOF);
                            }
                        }

                        // The pattern from BuildSpaceInsensitivSearchStr allows separators between
                        // the characters. An empty 'Belegfeld 1' gives an empty pattern, which
                        // matches any text, so that page passes.
                        if (sTxt.Length > 0 && !System.Text.RegularExpressions.Regex.IsMatch(sTxt, BuildSpaceInsensitivSearchStr(sBelegNr)))
                        {
                            return false;
                        }
                    }
                }


                // The temp folder is removed only on the path that returns true. Directory.Delete
                // without the recursive flag succeeds only while the folder is empty, and any
                // failure is ignored.
                if (Directory.Exists(sOCRDir))
                {
                    try
                    {
                        Directory.Delete(sOCRDir);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return bRetVal;
        }


        /// <summary>
        /// For each character c it appends '[c]', then an optional space, an optional single
        /// character from the bracket set and another optional space. Example: '12' becomes '[1][
        /// ]?[ -\\/.&gt;&lt;:~]?[ ]?[2][ ]?[ -\\/.&gt;&lt;:~]?[ ]?', which matches both '12' and '1
        /// / 2'.
        /// </summary>
        private string BuildSpaceInsensitivSearchStr(string str)
        {
            string retVal = string.Empty;

            string sRegExp = @"[*][ ]?[ -\\/.><:~]?[ ]?";

            foreach (char singleChar in str.ToCharArray())
            {
                retVal += sRegExp.Replace('*', singleChar);
            }

            return retVal;
        }


        /// <summary>
        /// Delegates to CDocument.DeleteFinally with the base context and returns its BoolResult
        /// unchanged.
        /// </summary>
        public BoolResult DeleteDocument(string sDocID)
        {
            ThrowIfNotAuthorized();



            return CDocument.DeleteFinally(sDocID, _BaseSystemContext);
        }

        /// <summary>
        /// Deletes one page. When that leaves its document with no pages, the document is deleted
        /// too through DeleteDocument, whose result is not read. Returns false when Delete reports
        /// failure or anything throws. Returns true when the page was deleted or when the ID loads
        /// as null.
        /// </summary>
        public bool DeletePage(string sPageID)
        {
            ThrowIfNotAuthorized();

            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                CPage page = CPage.GetFromId(_BaseSystemContext, sPageID);
                if (page != null)
                {
                    if (page.Delete(_OdbcCon))
                    {
                        // The remaining page IDs are read after the delete, so an empty or null
                        // array means the page just removed was the last one.
                        string[] arrPageIDs = Document.GetPageIDs(page.Data.HEFT_ID, _OdbcCon);
                        if (arrPageIDs == null || arrPageIDs.Length == 0)
                        {
                            DeleteDocument(page.Data.HEFT_ID);
                        }

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a new folder at the end of a stack and returns its description, or null on any
        /// exception. It does not call ThrowIfNotAuthorized, and it works on the connection passed
        /// in, opening it when closed.
        /// </summary>
        public CFolderInfo CreateFolder(OdbcConnection con, string sStackId, string sUserKuerzel, FolderTypes typ, string sFolderVorgabeId)
        {
            CFolderInfo fInfoReturnVal = new CFolderInfo();

            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();

                fInfoReturnVal.Documents = new List<CDocumentInfo>();
                fInfoReturnVal.Ersteller = sUserKuerzel;
                fInfoReturnVal.ErstelltAm = DateTime.Now;

                // An empty or whitespace preset gets a new GUID in 'N' format, which is 32 hex
                // digits with no dashes. Otherwise the preset is used as the ID unchanged.
                if (string.IsNullOrWhiteSpace(sFolderVorgabeId))
                {
                    fInfoReturnVal.Id = Guid.NewGuid().ToString("N");
                }
                else
                {
                    fInfoReturnVal.Id = sFolderVorgabeId;
                }

                // The name is 'Mappe ' followed by the current day and month in the current
                // culture's month-day pattern ('M').
                fInfoReturnVal.Name = string.Format("Mappe {0}", DateTime.Now.ToString("M"));
                fInfoReturnVal.ProjectNr = "";
                fInfoReturnVal.StapeId = sStackId;

                fInfoReturnVal.Type = (int)typ;

                OdbcCommand odbcCommand = new OdbcCommand();
                odbcCommand.Connection = con;

                // MAX(POS) over a stack without folders returns NULL. ExecuteScalar gives DBNull,
                // whose text is empty, so TryParse fails and the position is 1. Folders at 1..4
                // give position 5.
                odbcCommand.CommandText = "SELECT MAX(POS) FROM SYS_MAPPEN WHERE STAPEL_ID = ?";
                odbcCommand.Parameters.Clear();
                odbcCommand.Parameters.AddWithValue("", sStackId);
                int nPos = 1;
                if (int.TryParse(odbcCommand.ExecuteScalar().ToString(), out nPos))
                {
                    fInfoReturnVal.Pos = nPos + 1;
                }
                else
                {
                    fInfoReturnVal.Pos = 1;
                }

                // The parameters must follow the column order of the INSERT: ID, STAPEL_ID, NAME,
                // POS, ERSTELLT, ERSTELLER, FolderType, PROJEKTNR.
                odbcCommand.CommandText = "INSERT INTO SYS_MAPPEN (ID, STAPEL_ID, NAME, POS, ERSTELLT, ERSTELLER, FolderType, PROJEKTNR) VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
                odbcCommand.Parameters.Clear();
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.Id);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.StapeId);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.Name);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.Pos);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.ErstelltAm);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.Ersteller);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.Type);
                odbcCommand.Parameters.AddWithValue("", fInfoReturnVal.ProjectNr);

                odbcCommand.ExecuteNonQuery();


            }
            catch (Exception)
            {
                return null;
            }

            return fInfoReturnVal;
        }


        /// <summary>
        /// Loads one folder row into a CFolderInfo. Returns null when no row exists, when
        /// FOLDERTYPE does not parse as an integer, or on any exception. Documents is not filled
        /// here. Like CreateFolder, it skips the authorisation check and uses the given connection.
        /// </summary>
        public CFolderInfo GetFolder(OdbcConnection con, string Id)
        {
            CFolderInfo cFolderInfo = new CFolderInfo();



            // The ID is set before the query, so it is the only filled field if the row turns out
            // to exist but a later field fails.
            cFolderInfo.Id = Id;

            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();

                OdbcDataReader odbcReader = null;

                OdbcCommand odbcCommand = new OdbcCommand();


                try
                {

                    odbcCommand = new OdbcCommand("SELECT STAPEL_ID, NAME, POS, ERSTELLT, ERSTELLER, FOLDERTYPE, PROJEKTNR FROM SYS_MAPPEN WHERE ID = ?", con);
                    odbcCommand.Parameters.AddWithValue("", cFolderInfo.Id ?? string.Empty);
                    odbcReader = odbcCommand.ExecuteReader();



                    if (odbcReader.Read())
                    {
                        cFolderInfo.StapeId = odbcReader["STAPEL_ID"].ToString();
                        cFolderInfo.Name = odbcReader["NAME"].ToString();

                        int nPos = 1;
                        // A POS that does not parse leaves Pos at the value the new object had.
                        if (int.TryParse(odbcReader["POS"].ToString(), out nPos))
                        {
                            cFolderInfo.Pos = nPos;
                        }

                        DateTime tmpERSTELLT;
                        // A NULL or unparsable creation time is replaced by the current time.
                        if (DateTime.TryParse(odbcReader["ERSTELLT"].ToString(), out tmpERSTELLT))
                        {
                            cFolderInfo.ErstelltAm = tmpERSTELLT;
                        }
                        else
                        {
                            cFolderInfo.ErstelltAm = DateTime.Now;
                        }
                        cFolderInfo.Ersteller = odbcReader["ERSTELLER"].ToString();

                        int nFType = 0;
                        if (int.TryParse(odbcReader["FOLDERTYPE"].ToString(), out nFType))
                        {
                            cFolderInfo.Type = nFType;
                        }
                        else
                        {
                            // The reader is closed by hand before this early return. No using
                            // block is in place, so the reader would otherwise stay open on the
                            // caller's connection.
                            odbcReader.Close();
                            return null;
                        }

                        cFolderInfo.ProjectNr = odbcReader["PROJEKTNR"].ToString();

                    }
                    else
                    {
                        cFolderInfo = null;
                    }

                    odbcReader.Close();
                }
                catch (Exception ex)
                {
                    // Closes the reader if the exception left it open, then reports null, the same
                    // as a missing row.
                    if (odbcReader != null && odbcReader.IsClosed != true)
                    {
                        odbcReader.Close();
                    }

                    return null;
                }


            }
            catch (Exception)
            {
                return null;
            }

            return cFolderInfo;
        }


        /// <summary>
        /// Turns image files into tree nodes under a destination chosen by addFileDestination.
        /// HEFTUNG adds pages to document sDestID. MAPPE creates one new document per file in
        /// folder sDestID. STAPEL creates a new folder in the authorised stack with one document
        /// per file. Every file is first normalised to TIFF, and files of other kinds are dropped.
        /// The created nodes are returned in creation order.
        /// </summary>
        public ITreeNode[] AddNewFiles(string sDestID, List<FileInfo> listFileNames, NodeType addFileDestination)
        {
            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            var lstConvertedParams = new List<FileInfo>();


            foreach (var letSingleItem in listFileNames)
            {
                var sOrgRootDir = letSingleItem.DirectoryName;

                // Multi-page TIFFs are split into single files with monochrome colour adjustment.
                // The source folder is passed to ConvertMultiTiff, and every returned file becomes
                // its own entry.
                if (common_cs.ImageHelper.IsMultiTIFF(letSingleItem.FullName))
                {
                    var tmpSplitFileNames = common_cs.ImageHelper.ConvertMultiTiff(sOrgRootDir,
                        letSingleItem.FullName, AdjustColorType.Monochrome);

                    foreach (var singleFile in tmpSplitFileNames)
                    {
                        lstConvertedParams.Add(new FileInfo(singleFile));
                    }
                }
                else if (letSingleItem.Extension.Replace(".", "").ToUpper().Equals("TIFF") || letSingleItem.Extension.Replace(".", "").ToUpper().Equals("TIF"))
                {
                    lstConvertedParams.Add(new FileInfo(letSingleItem.FullName));
                }
                else if (common_cs.CHelpers.IsPicture(letSingleItem.Extension))
                {
                    // Other picture types are converted next to the original. The old extension is
                    // kept in brackets, so 'scan.jpg' becomes 'scan(jpg).tif' and a 'scan.png'
                    // beside it becomes 'scan(png).tif' without a clash.
                    var sSubExtension = string.Format("({0})", Path.GetExtension(letSingleItem.FullName).Replace(".", ""));

                    var sTargetFilename = string.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(letSingleItem.FullName),
                        sSubExtension, ".tif");

                    var sTagetFilePath = Path.Combine(sOrgRootDir, sTargetFilename);



                    common_cs.ImageHelper.Convert2TIFF(letSingleItem.FullName, sTagetFilePath, false);
                    lstConvertedParams.Add(new FileInfo(sTagetFilePath));
                }



            }
            List<ITreeNode> tmpITreeNodes = new List<ITreeNode>();
            try
            {
                // Any other NodeType matches no case and returns an empty array. The conversions
                // above have still been done.
                switch (addFileDestination)
                {
                    case NodeType.HEFTUNG:
                        {
                            foreach (var singleParam in lstConvertedParams)
                            {
                                // Each file becomes one new page of document sDestID, with its
                                // image stored as THUMBS_Normal under the user short code.
                                var tmpPageTreeNode = CPage.AddNew(_BaseSystemContext, sDestID, -1);
                                tmpPageTreeNode.AddFileItem(singleParam, DOK_ART.THUMBS_Normal, _sKuerzel);
                                if (tmpPageTreeNode != null)
                                {
                                    // Page nodes start expanded and loaded, with no annotation or
                                    // full-text flag, an empty ThumbItem and no parent. The text
                                    // is the stored file name.
                                    PageTreeNode pageTreeNode = new PageTreeNode()
                                    {
                                        ANNOTATION = false,
                                        EXPANDED = true,
                                        FULLTEXT = false,
                                        ID = tmpPageTreeNode.Data.SYS_ID,
                                        ACTIVE = false,
                                        BUSY = false,
                                        LOADED = true,
                                        MENU_VISIBLE = false,
                                        SELECTED = false,
                                        VISIBLE = true,
                                        OFFSET = 0,
                                        POSITION = tmpPageTreeNode.Data.POS,
                                        PARENT = null,
                                        TEXT = tmpPageTreeNode.DocFile.Data.DATEINAME,
                                        THUMB = new ThumbItem()
                                    };

                                    tmpITreeNodes.Add(pageTreeNode);
                                }
                            }
                        }
                        break;
                    case NodeType.MAPPE:
                        {
                            foreach (var singleParam in lstConvertedParams)
                            {
                                // Each file gets its own document named 'Beleg' at the end of
                                // folder sDestID. CreateDocument opens a connection of its own for
                                // every call.
                                var tmpDoc = CreateDocument(sDestID, _sKuerzel, "Beleg");

                                if (tmpDoc != null)
                                {
                                    // New document nodes show SIGNAL_STATE YELLOW and all four
                                    // status flags false, matching the values CreateDocument
                                    // writes.
                                    DocTreeNode docTreeNode = new DocTreeNode()
                                    {
                                        EXPANDED = true,
                                        ID = tmpDoc.Id,
                                        ACTIVE = false,
                                        BUSY = false,
                                        LOADED = true,
                                        MENU_VISIBLE = false,
                                        SELECTED = false,
                                        VISIBLE = true,
                                        OFFSET = 0,
                                        POSITION = tmpDoc.Pos,
                                        PARENT = null,
                                        SIGNAL_STATE = Dralalio.UACommonUD.ThumbSLightState.YELLOW,
                                        TEXT = tmpDoc.Name,
                                        STAT_ARC = false,
                                        STAT_EXP_DMS = false,
                                        STAT_EXP_FIBU = false,
                                        STAT_GESP = false
                                    };

                                    tmpITreeNodes.Add(docTreeNode);

                                    // The document's single page is created with position 1. Its
                                    // node is added right after the document node and points to it
                                    // as PARENT.
                                    var tmpPageTreeNode = CPage.AddNew(_BaseSystemContext, tmpDoc.Id, 1, null);
                                    tmpPageTreeNode.AddFileItem(singleParam, DOK_ART.THUMBS_Normal, _sKuerzel);
                                    if (tmpPageTreeNode != null)
                                    {
                                        PageTreeNode pageTreeNode = new PageTreeNode()
                                        {
                                            ANNOTATION = false,
                                            EXPANDED = true,
                                            FULLTEXT = false,
                                            ID = tmpPageTreeNode.Data.SYS_ID,
                                            ACTIVE = false,
                                            BUSY = false,
                                            LOADED = true,
                                            MENU_VISIBLE = false,
                                            SELECTED = false,
                                            VISIBLE = true,
                                            OFFSET = 0,
                                            POSITION = tmpPageTreeNode.Data.POS,
                                            PARENT = docTreeNode,
                                            TEXT = tmpPageTreeNode.DocFile.Data.DATEINAME,
                                            THUMB = new ThumbItem()
                                        };


                                        tmpITreeNodes.Add(pageTreeNode);
                                    }


                                }
                            }
                        }
                        break;
                    case NodeType.STAPEL:
                        {
                            // CreateFolder gets an empty preset, so it creates a GUID-keyed folder
                            // at the end of the authorised stack. When it returns null, no node is
                            // produced at all.
                            var cFolderInfo = CreateFolder(_OdbcCon, _sStackUID, _sKuerzel, FolderTypes.NORMAL, string.Empty);
                            if (cFolderInfo != null)
                            {
                                FolderTreeNode folderTreeNode = new FolderTreeNode()
                                {
                                    EXPANDED = true,
                                    ID = cFolderInfo.Id,
                                    ACTIVE = false,
                                    BUSY = false,
                                    LOADED = true,
                                    MENU_VISIBLE = false,
                                    SELECTED = false,
                                    VISIBLE = true,
                                    OFFSET = 0,
                                    POSITION = cFolderInfo.Pos,
                                    PARENT = null,
                                    TEXT = cFolderInfo.Name
                                };

                                tmpITreeNodes.Add(folderTreeNode);

                                foreach (var singleParam in lstConvertedParams)
                                {
                                    // Documents are created under the folder's Ersteller, which
                                    // CreateFolder has just set to the user short code.
                                    var cDocInfo = CreateDocument(cFolderInfo.Id, cFolderInfo.Ersteller, "Beleg");
                                    if (cDocInfo != null)
                                    {
                                        DocTreeNode docTreeNode = new DocTreeNode()
                                        {
                                            EXPANDED = true,
                                            ID = cDocInfo.Id,
                                            ACTIVE = false,
                                            BUSY = false,
                                            LOADED = true,
                                            MENU_VISIBLE = false,
                                            SELECTED = false,
                                            VISIBLE = true,
                                            OFFSET = 0,
                                            POSITION = cDocInfo.Pos,
                                            PARENT = folderTreeNode,
                                            SIGNAL_STATE = Dralalio.UACommonUD.ThumbSLightState.YELLOW,
                                            TEXT = cDocInfo.Name,
                                            STAT_ARC = false,
                                            STAT_EXP_DMS = false,
                                            STAT_EXP_FIBU = false,
                                            STAT_GESP = false
                                        };

                                        tmpITreeNodes.Add(docTreeNode);

                                        var tmpPageTreeNode = CPage.AddNew(_BaseSystemContext, cDocInfo.Id, 1, null);
                                        tmpPageTreeNode.AddFileItem(singleParam, DOK_ART.THUMBS_Normal, _sKuerzel);
                                        if (tmpPageTreeNode != null)
                                        {
                                            PageTreeNode pageTreeNode = new PageTreeNode()
                                            {
                                                ANNOTATION = false,
                                                EXPANDED = true,
                                                FULLTEXT = false,
                                                ID = tmpPageTreeNode.Data.SYS_ID,
                                                ACTIVE = false,
                                                BUSY = false,
                                                LOADED = true,
                                                MENU_VISIBLE = false,
                                                SELECTED = false,
                                                VISIBLE = true,
                                                OFFSET = 0,
                                                POSITION = tmpPageTreeNode.Data.POS,
                                                PARENT = docTreeNode,
                                                TEXT = tmpPageTreeNode.DocFile.Data.DATEINAME,
                                                THUMB = new ThumbItem()
                                            };

                                            tmpITreeNodes.Add(pageTreeNode);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }


            }
            catch (Exception tmpExeption)
            {
                throw;
            }

            return tmpITreeNodes.ToArray();

        }
        /// <summary>
        /// Inserts a new document into a folder and returns its description, or null on any
        /// exception. It opens its own connection rather than the shared one. It takes two values
        /// from the database: the position, which is the end of the folder when nZielPos is -1, and
        /// a target string built from the client number of the folder's stack.
        /// </summary>
        public CDocumentInfo CreateDocument(string sFolderID, string sUserKuerzel, string sName, int nZielPos = -1)
        {
            CDocumentInfo cDocInfoReturnVal = new CDocumentInfo();
            try
            {

                using (OdbcConnection con = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
                {
                    if (con.State != System.Data.ConnectionState.Open) con.Open();

                    cDocInfoReturnVal.Pages = new List<CPageInfo>();
                    cDocInfoReturnVal.Ersteller = sUserKuerzel;
                    cDocInfoReturnVal.ErstelltAm = DateTime.Now;
                    // The new document ID is a GUID in 'N' format, the same form CreateFolder
                    // uses.
                    cDocInfoReturnVal.Id = Guid.NewGuid().ToString("N");
                    cDocInfoReturnVal.Name = sName;

                    cDocInfoReturnVal.MappenId = sFolderID;
                    cDocInfoReturnVal.STAT_ARC = 0;
                    cDocInfoReturnVal.STAT_EXP_DMS = 0;
                    cDocInfoReturnVal.STAT_EXP_FIBU = 0;
                    cDocInfoReturnVal.STAT_GESP = 0;
                    cDocInfoReturnVal.FROM_MULTITIFF = 0;
                    cDocInfoReturnVal.HAS_ALL_DATA = 0;
                    cDocInfoReturnVal.ERROR_FLAG = 0;
                    cDocInfoReturnVal.SIGNAL_STATE = 1; //Gelbes Signal!
                    cDocInfoReturnVal.ARCHIVID = string.Empty;

                    int nCurMandNr = 0;

                    // Looks up the client number of the stack that owns the folder. A folder that
                    // is not found leaves the number at 0, and a value that does not parse becomes
                    // -1.
                    OdbcCommand sqlcom = new OdbcCommand(@"select SYS_STAPEL.ID, SYS_STAPEL.MANDNR from SYS_MAPPEN
                join SYS_STAPEL on SYS_MAPPEN.STAPEL_ID=SYS_STAPEL.ID
                where SYS_MAPPEN.ID=?", con);
                    sqlcom.Parameters.AddWithValue("", sFolderID);

                    using (OdbcDataReader sqlreader = sqlcom.ExecuteReader())
                    {
                        if (sqlreader.Read())
                        {
                            if (!int.TryParse(sqlreader["MANDNR"].ToString(), out nCurMandNr))
                            {
                                nCurMandNr = -1;
                            }
                        }
                    }
                    string sZielar = string.Empty;
                    // Example: client 4711 gives 'MANDANTEN:00004711:RECHNUNGEN'. A number of 0 or
                    // -1 leaves ZIELARO empty.
                    if (nCurMandNr != -1 && nCurMandNr != 0)
                    {
                        sZielar = "MANDANTEN:" + nCurMandNr.ToString("00000000") + ":RECHNUNGEN";
                    }

                    OdbcCommand odbcCommand = new OdbcCommand();
                    odbcCommand.Connection = con;

                    // With -1 the document goes last, at MAX(POS)+1, for example 4 after documents
                    // at 1..3. In an empty folder the NULL maximum makes TryParse fail, so the
                    // position is 1.
                    if (nZielPos == -1)
                    {
                        odbcCommand.CommandText = "SELECT MAX(POS) FROM SYS_DMS_HEFT WHERE MAPPEN_ID = ?";
                        odbcCommand.Parameters.Clear();
                        odbcCommand.Parameters.AddWithValue("", sFolderID);

                        int nPos = 1;
                        object oObj = odbcCommand.ExecuteScalar();
                        if (oObj != null)
                        {
                            if (int.TryParse(oObj.ToString(), out nPos))
                            {
                                cDocInfoReturnVal.Pos = nPos + 1;
                            }
                            else
                            {
                                cDocInfoReturnVal.Pos = 1;
                            }
                        }
                        else
                        {
                            cDocInfoReturnVal.Pos = 1;
                        }
                    }
                    else
                    {
                        cDocInfoReturnVal.Pos = nZielPos;
                    }



                    // Every document at or after the new position moves down by one, which opens
                    // the slot for an explicit nZielPos. When appending at MAX+1, no row matches
                    // and nothing moves.
                    odbcCommand.CommandText = "UPDATE SYS_DMS_HEFT SET POS=POS+1 WHERE MAPPEN_ID=? AND POS >= ?";
                    odbcCommand.Parameters.Clear();
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.MappenId);
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.Pos);

                    odbcCommand.ExecuteNonQuery();

                    // Seventeen values in column order. STAPEL_ID and ARCHIVID are written as
                    // empty strings, and ERROR_FLAG, all status flags, FROM_MULTITIFF and
                    // HAS_ALL_DATA as 0. SIGNAL_STATE is 1 and ZIELARO is the target string built
                    // above.
                    odbcCommand.CommandText = "INSERT INTO SYS_DMS_HEFT(ID,STAPEL_ID,MAPPEN_ID,NAME,POS,STAT_ARC,STAT_EXP_FIBU,STAT_EXP_DMS,STAT_GESP,FROM_MULTITIFF,HAS_ALL_DATA,ERSTELLT,ERSTELLER,ERROR_FLAG,SIGNAL_STATE,ARCHIVID, ZIELARO) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                    odbcCommand.Parameters.Clear();
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.Id);
                    odbcCommand.Parameters.AddWithValue("", "");
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.MappenId);
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.Name);
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.Pos);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.ErstelltAm);
                    odbcCommand.Parameters.AddWithValue("", cDocInfoReturnVal.Ersteller);
                    odbcCommand.Parameters.AddWithValue("", 0);
                    odbcCommand.Parameters.AddWithValue("", 1);
                    odbcCommand.Parameters.AddWithValue("", "");
                    odbcCommand.Parameters.AddWithValue("", sZielar);
                    odbcCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return null;
            }

            return cDocInfoReturnVal;
        }



        /// <summary>
        /// Sets any subset of the four status columns on several documents in one UPDATE. A value
        /// below 0 leaves that column out. The chosen values are written into the SQL text, while
        /// the IDs are bound parameters joined by OR. Example: IDs A and B with nLocked 1 and the
        /// rest -1 give 'set  STAT_GESP = 1 WHERE ID = ? OR ID = ?'.
        /// </summary>
        public string[] EditDocumentStateMultiple(string[] sArrDocumentID, int nLocked, int nExpotedFibu, int nExportedDms, int nArchived)
        {
            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            string sWINHERE = "";

            string sWINSET = "";

            OdbcCommand odbcCommand = new OdbcCommand();
            odbcCommand.Connection = _OdbcCon;


            foreach (string singleDocID in sArrDocumentID)
            {
                sWINHERE += "ID = ? OR ";
                // The ID parameters are added before CommandText is set. Their order matches the
                // '?' order of the WHERE text built in the same loop.
                odbcCommand.Parameters.AddWithValue("", singleDocID ?? string.Empty);
            }

            if (nLocked > -1)
            {
                sWINSET += " STAT_GESP = " + nLocked.ToString() + ",";
            }
            if (nExpotedFibu > -1)
            {
                sWINSET += " STAT_EXP_FIBU = " + nExpotedFibu.ToString() + ",";
            }
            if (nExportedDms > -1)
            {
                sWINSET += " STAT_EXP_DMS = " + nExportedDms.ToString() + ",";
            }
            if (nArchived > -1)
            {
                sWINSET += " STAT_ARC = " + nArchived.ToString() + ",";
            }

            // These lines cut the trailing ' OR ' and ','. An empty ID array, or all four values
            // below 0, leaves a string too short for the cut, and String.Remove then throws
            // ArgumentOutOfRangeException.
            sWINHERE = sWINHERE.Remove(sWINHERE.Length - 4);
            sWINSET = sWINSET.Remove(sWINSET.Length - 1);

            try
            {
                odbcCommand.CommandText = "update SYS_DMS_HEFT set " + sWINSET + " WHERE " + sWINHERE;
                odbcCommand.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }

            // Returns the input array itself. It does not report which IDs actually matched a row.
            return sArrDocumentID;
        }

        /// <summary>
        /// Writes all four status values of one document as bound parameters. Unlike the
        /// multi-document form, -1 is stored as given. An empty ID returns false before any
        /// database work, and an exception returns false.
        /// </summary>
        public bool EditDocumentState(string sDocumentId, int nLocked, int nExpotedFibu, int nExportedDms, int nArchived)
        {
            ThrowIfNotAuthorized();

            if (string.IsNullOrEmpty(sDocumentId))
            {
                return false;
            }

            try
            {

                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                OdbcCommand odbcCommand = new OdbcCommand();
                odbcCommand.Connection = _OdbcCon;

                odbcCommand.CommandText = "update SYS_DMS_HEFT set STAT_GESP = ?, STAT_EXP_FIBU = ?, STAT_EXP_DMS =?, STAT_ARC = ?    WHERE ID = ?";


                odbcCommand.Parameters.Clear();
                odbcCommand.Parameters.AddWithValue("", nLocked);
                odbcCommand.Parameters.AddWithValue("", nExpotedFibu);
                odbcCommand.Parameters.AddWithValue("", nExportedDms);
                odbcCommand.Parameters.AddWithValue("", nArchived);
                odbcCommand.Parameters.AddWithValue("", sDocumentId);
                odbcCommand.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Reads one document row into a CDocumentInfo with an empty Pages list. Returns null for a
        /// null connection, an empty ID, a missing row or any exception. Integer status columns
        /// that are NULL or do not parse become 0. HEFT_POS is unboxed directly, so a NULL or
        /// non-Int32 value throws and the result becomes null.
        /// </summary>
        internal CDocumentInfo GetDocInfoWithoutPages(OdbcConnection con, string sDocumentId)
        {
            CDocumentInfo cDocInfoReturnVal = null;

            if (con == null) return null;

            if (string.IsNullOrEmpty(sDocumentId))
            {
                return null;
            }

            string sSelect = @"
select 
    SYS_DMS_HEFT.ID as HEFT_ID
    ,SYS_DMS_HEFT.STAPEL_ID as HEFT_STAPEL_ID
    ,SYS_DMS_HEFT.MAPPEN_ID as HEFT_MAPPEN_ID
    ,SYS_DMS_HEFT.NAME as HEFT_NAME
    ,SYS_DMS_HEFT.POS as HEFT_POS
    ,SYS_DMS_HEFT.STAT_ARC as HEFT_STAT_ARC
    ,SYS_DMS_HEFT.STAT_EXP_FIBU as HEFT_STAT_EXP_FIBU
    ,SYS_DMS_HEFT.STAT_EXP_DMS as HEFT_STAT_EXP_DMS
    ,SYS_DMS_HEFT.STAT_GESP as HEFT_STAT_GESP
    ,SYS_DMS_HEFT.FROM_MULTITIFF as HEFT_FROM_MULTITIFF
    ,SYS_DMS_HEFT.HAS_ALL_DATA as HEFT_HAS_ALL_DATA
    ,SYS_DMS_HEFT.ERSTELLT as HEFT_ERSTELLT
    ,SYS_DMS_HEFT.ERSTELLER as HEFT_ERSTELLER
    ,SYS_DMS_HEFT.ERROR_FLAG as HEFT_ERROR_FLAG
    ,SYS_DMS_HEFT.SIGNAL_STATE as HEFT_SIGNAL_STATE
    ,SYS_DMS_HEFT.ARCHIVID as HEFT_ARCHIVID
    ,SYS_DMS_HEFT.ZIELARO as HEFT_ZIELARO
    ,SYS_DMS_HEFT.READ_ONLY as HEFT_READ_ONLY
from SYS_DMS_HEFT 
where SYS_DMS_HEFT.ID = ?";



            OdbcDataReader sqlreader = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open) con.Open();
                OdbcCommand cmd = new OdbcCommand(sSelect, con);
                cmd.Parameters.AddWithValue("", sDocumentId);
                sqlreader = cmd.ExecuteReader();

                if (sqlreader.Read())
                {
                    cDocInfoReturnVal = new CDocumentInfo();

                    cDocInfoReturnVal.Id = sqlreader["HEFT_ID"].ToString();
                    cDocInfoReturnVal.Name = sqlreader["HEFT_NAME"].ToString();
                    cDocInfoReturnVal.Pos = (int)sqlreader["HEFT_POS"];
                    cDocInfoReturnVal.ARCHIVID = sqlreader["HEFT_ARCHIVID"].ToString();


                    cDocInfoReturnVal.Ersteller = sqlreader["HEFT_ERSTELLER"].ToString();

                    DateTime tmpERSTELLT;
                    // A NULL or unparsable ERSTELLT is replaced by the current time, the same as
                    // in GetFolder.
                    if (DateTime.TryParse(sqlreader["HEFT_ERSTELLT"].ToString(), out tmpERSTELLT))
                    {
                        cDocInfoReturnVal.ErstelltAm = tmpERSTELLT;
                    }
                    else
                    {
                        cDocInfoReturnVal.ErstelltAm = DateTime.Now;
                    }


                    int nTmp = 0;

                    if (int.TryParse(sqlreader["HEFT_HAS_ALL_DATA"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.HAS_ALL_DATA = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.HAS_ALL_DATA = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_SIGNAL_STATE"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.SIGNAL_STATE = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.SIGNAL_STATE = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_STAT_ARC"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.STAT_ARC = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.STAT_ARC = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_STAT_EXP_DMS"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.STAT_EXP_DMS = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.STAT_EXP_DMS = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_STAT_EXP_FIBU"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.STAT_EXP_FIBU = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.STAT_EXP_FIBU = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_STAT_GESP"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.STAT_GESP = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.STAT_GESP = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_ERROR_FLAG"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.ERROR_FLAG = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.ERROR_FLAG = 0;
                    }

                    if (int.TryParse(sqlreader["HEFT_READ_ONLY"].ToString(), out nTmp))
                    {
                        cDocInfoReturnVal.READ_ONLY = nTmp;
                    }
                    else
                    {
                        cDocInfoReturnVal.READ_ONLY = 0;
                    }

                    cDocInfoReturnVal.Pages = new List<CPageInfo>();

                }

                sqlreader.Close();
            }
            catch (Exception ex)
            {
                cDocInfoReturnVal = null;
            }
            finally
            {
                // Runs on every path, including the normal one where the reader was already closed
                // above.
                if (sqlreader != null) sqlreader.Close();
            }

            return cDocInfoReturnVal;


        }


        /// <summary>
        /// Removes the OCR_TEXT file item of each page. It returns the IDs for which DeleteFileItem
        /// reported success, in input order.
        /// </summary>
        public string[] DeletePageOCR(string[] sArrPageID)
        {
            ThrowIfNotAuthorized();

            List<string> lstPageID = new List<string>();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            foreach (var singlePageID in sArrPageID)
            {
                CPage tmpPage = CPage.GetFromId(_BaseSystemContext, singlePageID);

                if (tmpPage.DeleteFileItem(DOK_ART.OCR_TEXT, _OdbcCon))
                {
                    lstPageID.Add(singlePageID);
                }
            }

            return lstPageID.ToArray();
        }

        /// <summary>
        /// Runs OCR for each page under the user short code. It returns the IDs for which
        /// CreateOCRText reported success.
        /// </summary>
        public string[] PageOcr(string[] sArrPageID)
        {
            ThrowIfNotAuthorized();

            List<string> lstPageID = new List<string>();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            foreach (var singlePageID in sArrPageID)
            {
                CPage tmpPage = CPage.GetFromId(_BaseSystemContext, singlePageID);

                if (tmpPage.CreateOCRText(_sKuerzel, _OdbcCon))
                {
                    lstPageID.Add(singlePageID);
                }
            }

            return lstPageID.ToArray();
        }



        /// <summary>
        /// Asks the job server about a job and, once it is Completed, moves its result into the
        /// authorised stack. The pre-assigned folder takes the stack ID and the position of the
        /// folder stored under the job ID. That job folder is deleted and the job is removed from
        /// the server. Result is then the pre-assigned folder ID; for a job not yet completed it
        /// stays unset.
        /// </summary>
        public StringResult GetAnalyseJob(string sJobID)
        {

            StringResult sRetVal = new StringResult();

            try
            {
                ServerInfo server = UAWCF.GetServerInfo(_BaseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer
                    , _BaseSystemContext.ConContext.DbType);

                UAWCF wcf = new UAWCF(server);
                // An unreachable server or one that is shutting down raises an exception with a
                // German message. The catch below rethrows it to the caller.
                if (!wcf.IsAlive)
                    throw new Exception("Es ist ein Problem beim Zugriff auf den Server aufgetreten.");

                if (wcf.IsShutDown)
                    throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");

                CSystemStackManager.GetSystemStackGuid(_BaseSystemContext, common_cs.UniarchModul.BELEG);


                using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
                {
                    conn.Open();

                    var jobMan = new JobManager(server);
                    var jobInstanceInfo = jobMan.GetJobInstanceInfo(sJobID);
                    // For any other job status nothing is changed and an empty StringResult is
                    // returned.
                    if (jobInstanceInfo.Status == common_cs.JobStatus.Completed)
                    {
                        var sPreOccupied = jobInstanceInfo.FolderID;

                        var vorbelegte = UAManagement.Capture.Folder.GetById(sPreOccupied, conn);
                        var jobMappe = UAManagement.Capture.Folder.GetById(sJobID, conn);

                        // Modify runs before Delete, so the pre-assigned folder already holds the
                        // job folder's position when the job folder goes away.
                        vorbelegte.STAPEL_ID = _sStackUID;
                        vorbelegte.POS = jobMappe.POS;

                        UAManagement.Capture.Folder.Modify(vorbelegte, conn);
                        UAManagement.Capture.Folder.Delete(jobMappe, conn, false);

                        jobMan.JobDelete(sJobID);


                        sRetVal.Error = null;
                        sRetVal.Result = sPreOccupied;






                    }
                }

            }
            catch (Exception)
            {
                throw;
            }


            return sRetVal;
        }



        /// <summary>
        /// Prepares archiving of documents in the authorised stack and returns at once. The
        /// archiving itself runs on a new thread and reports each document by HTTP. The authorised
        /// user must be among the users of the given client. Then a system, user and client context
        /// is built, stacks are loaded and the stack is looked up. On success every ID is listed
        /// with no error; a missing user or stack gives a single error entry, and any exception
        /// returns null.
        /// </summary>
        public StringResult[] DoArchiveDocuments(string[] listTreeNodes, int nNodeType, int nModul, int nMandNr, int nKanzlei, int nBetriebsNr, string sBearerToken, string sInstanceServiceUri, int nCompleteMessageType)
        {

            System.Collections.Generic.List<StringResult> listAnalysedFolders = new System.Collections.Generic.List<StringResult>();



            try
            {
                UAManagement.FENSAREX.UserInfo[] tmpUserInfo =
                    UAManagement.FENSAREX.User.GetByMandant(UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei,
                    (int)_BaseSystemContext.ConContext.Fibu, _OdbcCon), _OdbcCon).Result;


                // The user is matched by short code against the users of the client found for
                // nMandNr and nKanzlei with the context's FIBU kind.
                var userInfo = tmpUserInfo.Where((UAManagement.FENSAREX.UserInfo singleInfo) => { return singleInfo.KUERZEL == _sKuerzel; }).FirstOrDefault();

                if (userInfo != null)
                {
                    // The value passed as password to userContext.Build comes from the Blowfish
                    // helper applied to the user's KUERZEL field.
                    string sDecryptedPassword = new UAManagement.Helpers.Blowfish("BLOWFISH_KEY_PLACEHOLDER").Decrypt(userInfo.KUERZEL);

                    CSystemContext systemContext = new CSystemContext(false);
                    CUserContext userContext = new CUserContext();
                    userContext.Build(systemContext, "LICENSE_KEY_PLACEHOLDER", _sKuerzel, sDecryptedPassword, common_cs.LicenseModel.COMBINED);

                    CMandantContext mandantContext = new CMandantContext();

                    using (var conn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        // The client context is built on the shared connection. The connection
                        // opened just above is not handed to it.
                        mandantContext.BuildDataContext(systemContext, userContext, nMandNr, nKanzlei, nBetriebsNr, _OdbcCon);

                        Dralalio.UACommonUD.CStackManager stackManager = new Dralalio.UACommonUD.CStackManager(systemContext
                            , userContext, mandantContext, (common_cs.UniarchModul)nModul);

                        stackManager.LoadStacksInitial();

                        CStack stack = stackManager.GetStackFromID(_sStackUID);

                        if (stack != null)
                        {
                            // Loads the stack's structure when it is not loaded yet, so the
                            // document lookups in the background run against a filled tree.
                            if (!stack.IsStructLoaded)
                            {
                                stack.Reload();
                            }

                            // Every ID is listed as accepted before any archiving has run. The
                            // real outcome per ID arrives only through the HTTP messages.
                            foreach (string sNodeID in listTreeNodes)
                            {
                                listAnalysedFolders.Add(new StringResult() { Error = null, Result = sNodeID });
                            }


                            // The thread gets a stack size of 16,000,000 bytes. The lambda starts
                            // ArchiveDocument without waiting on its task. The thread therefore
                            // ends at the first await that does not complete at once, and the rest
                            // continues on the thread pool.
                            var archiveDockThread = new System.Threading.Thread(() =>
                            {
                                ArchiveDocument(stack, listTreeNodes,
                                    sBearerToken, sInstanceServiceUri, nCompleteMessageType);
                            }, 16000000);
                            archiveDockThread.Start();


                        }
                        else
                        {
                            listAnalysedFolders.Add(new StringResult()
                            {
                                Error = new CManageError("Der aktuelle Stapel konnte nicht korrekt geladen werden!"),
                                Result = null
                            });
                            return listAnalysedFolders.ToArray();
                        }
                    }
                }
                else
                {
                    listAnalysedFolders.Add(new StringResult()
                    {
                        Error = new CManageError("Der aufrufende Nutzer konnte nicht autorisiert werden!"),
                        Result = null
                    });
                    return listAnalysedFolders.ToArray();
                }
            }
            catch
            {
                return null;
            }


            return listAnalysedFolders.ToArray();
        }

        /// <summary>
        /// For each ID it archives the document under the static lock, then sends a PUT with the
        /// bearer token to '{sInstanceServiceUri}/api/auth/AppInstance/SendMessage'. One
        /// TransportMessageData and one event-args object are shared by all IDs, and each branch
        /// overwrites all four event fields before sending. Each message gets fresh GUIDs for
        /// session, message and sender.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> ArchiveDocument(Dralalio.UACommonUD.CStack stack, string[] arrDocIDs,
            string sBearerToken, string sInstanceServiceUri, int nCompleteMessageType)
        {
            var transportMessageData = new UAWebCommon.Models.TransportMessageData();
            var finishedEventargs = new UAWebCommon.Models.ArchiveDocumentFinishedEventArgs();

            foreach (var singleNodeID in arrDocIDs)
            {
                transportMessageData.sessionUID = System.Guid.NewGuid().ToString();
                transportMessageData.messageInfo = new UAWebCommon.Models.MessageInfo()
                {
                    instanceType = 0,
                    messageType = nCompleteMessageType,
                    messageUID = System.Guid.NewGuid().ToString(),
                    senderUID = System.Guid.NewGuid().ToString()
                };

                try
                {

                    lock (_Lock)
                    {

                        Dralalio.UACommonUD.CCapUDDocument capudDocument = stack.GetDocumentFromID(singleNodeID);

                        if (capudDocument != null)
                        {
                            // OK and ALLREADY_ARCHIVED both count as success with node type
                            // HEFTUNG. Any other result is reported as a failure with type MAPPE,
                            // and its enum name goes into the German message.
                            var tmpArchiveResult = (Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult)capudDocument.Archivieren();

                            if (tmpArchiveResult == Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult.OK)
                            {
                                finishedEventargs.bResult = true;
                                finishedEventargs.sError = null;
                                finishedEventargs.sNodeUID = capudDocument.Guid;
                                finishedEventargs.nodeType = NodeType.HEFTUNG;
                            }
                            else if (tmpArchiveResult == Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult.ALLREADY_ARCHIVED)
                            {
                                finishedEventargs.bResult = true;
                                finishedEventargs.sError = null;
                                finishedEventargs.sNodeUID = capudDocument.Guid;
                                finishedEventargs.nodeType = NodeType.HEFTUNG;
                            }
                            else
                            {
                                finishedEventargs.bResult = false;
                                finishedEventargs.sError = "Beim Archivieren der Heftung '" + capudDocument.Guid + "' trat ein Fehler auf! Fehlercode: " + tmpArchiveResult.ToString();
                                finishedEventargs.sNodeUID = capudDocument.Guid;
                                finishedEventargs.nodeType = NodeType.MAPPE;
                            }
                        }
                        else
                        {
                            // An ID the stack does not know is reported as a failure with type
                            // MAPPE, and the ID is echoed back as sNodeUID.
                            finishedEventargs.bResult = false;
                            finishedEventargs.sError = "Zur übergebenen ID '" + singleNodeID + "' konnte keine Mappe gefunden werden!";
                            finishedEventargs.sNodeUID = singleNodeID;
                            finishedEventargs.nodeType = NodeType.MAPPE;
                        }
                    }

                }
                catch (Exception asdasd)
                {
                    // An exception during lookup or archiving becomes a failure message, and the
                    // loop goes on. The PUT below lies outside this try block, so an exception
                    // while sending ends the task and the remaining IDs are not processed.
                    finishedEventargs.bResult = false;
                    finishedEventargs.sError = "Bei dem Archivieren der Mappe '" + singleNodeID + "' trat ein unerwarteter Fehler auf: " + asdasd.ToString();
                    finishedEventargs.sNodeUID = singleNodeID;
                    finishedEventargs.nodeType = NodeType.MAPPE;
                }

                transportMessageData.customData = finishedEventargs;


                // A new HttpClient is used per message. The JSON body is serialised with UTF-8,
                // and the response is awaited but its status is not inspected.
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", sBearerToken);
                    var stringContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(transportMessageData).ToString(), System.Text.Encoding.UTF8, "application/json");
                    await httpClient.PutAsync(sInstanceServiceUri + "/api/auth/AppInstance/SendMessage", stringContent);

                }
            }


            return true;
        }

        /// <summary>
        /// Startet die Datenextraktion für die Liste von Knoten.
        /// </summary>
        /// <param name="listTreeNodes"></param>
        /// <param name="nNodeType"></param>
        /// <returns></returns>
        public StringResult[] DoDataExtraction(string[] listTreeNodes, int nNodeType, int nModul, int nMandNr, int nKanzlei, int nBetriebsNr, string sBearerToken, string sInstanceServiceUri, int nCompleteMessageType)
        {

            // Same setup and immediate return as DoArchiveDocuments, but field validation is
            // switched on and no second connection is opened. The background thread runs
            // ExtractData with the node type, the stack and the stack manager.
            System.Collections.Generic.List<StringResult> listAnalysedFolders = new System.Collections.Generic.List<StringResult>();

            try
            {
                UAManagement.FENSAREX.UserInfo[] tmpUserInfo =
                    UAManagement.FENSAREX.User.GetByMandant(UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei,
                    (int)_BaseSystemContext.ConContext.Fibu, _OdbcCon), _OdbcCon).Result;


                var userInfo = tmpUserInfo.Where((UAManagement.FENSAREX.UserInfo singleInfo) => { return singleInfo.KUERZEL == _sKuerzel; }).FirstOrDefault();

                if (userInfo != null)
                {
                    string sDecryptedPassword = new UAManagement.Helpers.Blowfish("BLOWFISH_KEY_PLACEHOLDER").Decrypt(userInfo.KUERZEL);

                    CSystemContext systemContext = new CSystemContext(false);
                    CUserContext userContext = new CUserContext();
                    userContext.Build(systemContext, "LICENSE_KEY_PLACEHOLDER", _sKuerzel, sDecryptedPassword, common_cs.LicenseModel.COMBINED);

                    CMandantContext mandantContext = new CMandantContext();
                    // Field validation is switched on before the client context is built from it.
                    // DoArchiveDocuments leaves this setting alone.
                    systemContext.Data.EnableFieldValidation = true;
                    mandantContext.BuildDataContext(systemContext, userContext, nMandNr, nKanzlei, nBetriebsNr, _OdbcCon);

                    CStackManager stackManager = new CStackManager(systemContext, userContext, mandantContext, (common_cs.UniarchModul)nModul);
                    stackManager.LoadStacksInitial();

                    CStack stack = stackManager.GetStackFromID(_sStackUID);

                    if (stack != null)
                    {
                        if (!stack.IsStructLoaded)
                        {
                            stack.Reload();
                        }

                        foreach (string sNodeID in listTreeNodes)
                        {
                            listAnalysedFolders.Add(new StringResult() { Error = null, Result = sNodeID });
                        }


                        // Like the archive thread, it has a 16,000,000-byte stack and does not
                        // wait on the task from ExtractData.
                        var doDataExtractionThread = new System.Threading.Thread(() =>
                           {
                               ExtractData(nNodeType, stack, stackManager, listTreeNodes,
                                sBearerToken, sInstanceServiceUri, nCompleteMessageType);
                           }, 16000000);
                        doDataExtractionThread.Start();


                    }
                    else
                    {
                        listAnalysedFolders.Add(new StringResult()
                        {
                            Error = new CManageError("Der aktuelle Stapel konnte nicht korrekt geladen werden!"),
                            Result = null
                        });
                        return listAnalysedFolders.ToArray();
                    }
                }
                else
                {
                    listAnalysedFolders.Add(new StringResult()
                    {
                        Error = new CManageError("Der aufrufende Nutzer konnte nicht autorisiert werden!"),
                        Result = null
                    });
                    return listAnalysedFolders.ToArray();
                }
            }
            catch
            {
                return null;
            }

            return listAnalysedFolders.ToArray();
        }
        /// <summary>
        /// Processes each ID under the static lock, branching on nNodeType, which applies to every
        /// ID. SEITE and HEFTUNG run Analyse on the document that the stack manager finds. MAPPE
        /// runs DataExtraction on the folder found in the stack. STAPEL runs DataExtraction on the
        /// whole stack once per ID passed. Any other type sends a message whose event args hold
        /// only default values.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> ExtractData(int nNodeType, Dralalio.UACommonUD.CStack stack, Dralalio.UACommonUD.CStackManager stackManager, string[] arrNodeIDs,
            string sBearerToken, string sInstanceServiceUri, int nCompleteMessageType)
        {
            var transportMessageData = new UAWebCommon.Models.TransportMessageData();



            foreach (var singleNodeID in arrNodeIDs)
            {
                transportMessageData.sessionUID = System.Guid.NewGuid().ToString();
                transportMessageData.messageInfo = new UAWebCommon.Models.MessageInfo()
                {
                    instanceType = 0,
                    messageType = nCompleteMessageType,
                    messageUID = System.Guid.NewGuid().ToString(),
                    senderUID = System.Guid.NewGuid().ToString()
                };

                // A new event-args object per ID, unlike ArchiveDocument, so fields left unset in
                // the default case cannot carry over from the previous ID.
                var finishedEventargs = new UAWebCommon.Models.DataExtractionFinishedEventArgs();

                lock (_Lock)
                {

                    switch ((NodeType)nNodeType)
                    {
                        // SEITE shares the HEFTUNG path, so the ID is passed to GetDocumentFromID
                        // as it is.
                        case NodeType.SEITE:
                        case NodeType.HEFTUNG:
                            try
                            {

                                // The document is looked up through the stack manager, while
                                // folders below are looked up in the single stack.
                                Dralalio.UACommonUD.CCapUDDocument capudDocument = stackManager.GetDocumentFromID(singleNodeID);

                                if (capudDocument != null)
                                {
                                    capudDocument.Analyse();
                                    finishedEventargs.bResult = true;
                                    finishedEventargs.sError = null;
                                    finishedEventargs.sNodeUID = capudDocument.Guid;
                                    finishedEventargs.nodeType = NodeType.HEFTUNG;
                                }
                                else
                                {
                                    finishedEventargs.bResult = false;
                                    finishedEventargs.sError = "Zur übergebenen ID '" + singleNodeID + "' konnte kein Dokument gefunden werden!";
                                    finishedEventargs.sNodeUID = singleNodeID;
                                    finishedEventargs.nodeType = NodeType.HEFTUNG;
                                }

                            }
                            catch (Exception asdasd)
                            {
                                finishedEventargs.bResult = false;
                                finishedEventargs.sError = "Bei der Datenextraktion der Heftung '" + singleNodeID + "' trat ein unerwarteter Fehler auf: " + asdasd.ToString();
                                finishedEventargs.sNodeUID = singleNodeID;
                                finishedEventargs.nodeType = NodeType.HEFTUNG;
                            }


                            break;
                        case NodeType.MAPPE:
                            try
                            {

                                Dralalio.UACommonUD.CFolder capudFolder = stack.GetFolderFromID(singleNodeID);

                                if (capudFolder != null)
                                {
                                    capudFolder.DataExtraction();
                                    finishedEventargs.bResult = true;
                                    finishedEventargs.sError = null;
                                    finishedEventargs.sNodeUID = capudFolder.Guid;
                                    finishedEventargs.nodeType = NodeType.MAPPE;
                                }
                                else
                                {
                                    finishedEventargs.bResult = false;
                                    finishedEventargs.sError = "Zur übergebenen ID '" + singleNodeID + "' konnte keine Mappe gefunden werden!";
                                    finishedEventargs.sNodeUID = singleNodeID;
                                    finishedEventargs.nodeType = NodeType.MAPPE;
                                }


                            }
                            catch (Exception asdasd)
                            {
                                finishedEventargs.bResult = false;
                                finishedEventargs.sError = "Bei der Datenextraktion der Mappe '" + singleNodeID + "' trat ein unerwarteter Fehler auf: " + asdasd.ToString();
                                finishedEventargs.sNodeUID = singleNodeID;
                                finishedEventargs.nodeType = NodeType.MAPPE;
                            }
                            break;
                        case NodeType.STAPEL:
                            try
                            {
                                // Success reports the stack's own Guid as sNodeUID, not the ID
                                // that was passed in.
                                stack.DataExtraction();
                                finishedEventargs.bResult = true;
                                finishedEventargs.sError = null;
                                finishedEventargs.sNodeUID = stack.Guid;
                                finishedEventargs.nodeType = NodeType.STAPEL;

                            }
                            catch (Exception asdasd)
                            {
                                finishedEventargs.bResult = false;
                                finishedEventargs.sError = "Bei der Datenextraktion des Stapels '" + singleNodeID + "' trat ein unerwarteter Fehler auf: " + asdasd.ToString();
                                finishedEventargs.sNodeUID = singleNodeID;
                                finishedEventargs.nodeType = NodeType.STAPEL;
                            }
                            break;
                        default:

                            break;
                    }
                }

                transportMessageData.customData = finishedEventargs;


                // One PUT per ID, sent after the lock is released, so the HTTP round trip does not
                // hold up other workers waiting on the lock.
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", sBearerToken);
                    var stringContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(transportMessageData).ToString(), System.Text.Encoding.UTF8, "application/json");
                    await httpClient.PutAsync(sInstanceServiceUri + "/api/auth/AppInstance/SendMessage", stringContent);
                }


            }

            return true;
        }

        /// <summary>
        /// Same setup and immediate return as DoDataExtraction. The background thread runs
        /// AnalyseFolder over the folder IDs. The list handed to the thread is not changed there,
        /// so the array returned below holds exactly the accepted IDs.
        /// </summary>
        public StringResult[] DoAnalyse(string[] sFolderIDs, int nModul, int nMandNr, int nKanzlei, int nBetriebsNr, string sBearerToken, string sInstanceServiceUri, int nCompleteMessageType)
        {
            System.Collections.Generic.List<StringResult> listAnalysedFolders = new System.Collections.Generic.List<StringResult>();



            try
            {

                UAManagement.FENSAREX.UserInfo[] tmpUserInfo =
                    UAManagement.FENSAREX.User.GetByMandant(UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei,
                    (int)_BaseSystemContext.ConContext.Fibu, _OdbcCon), _OdbcCon).Result;


                var userInfo = tmpUserInfo.Where((UAManagement.FENSAREX.UserInfo singleInfo) => { return singleInfo.KUERZEL == _sKuerzel; }).FirstOrDefault();

                if (userInfo != null)
                {
                    string sDecryptedPassword = new UAManagement.Helpers.Blowfish("BLOWFISH_KEY_PLACEHOLDER").Decrypt(userInfo.KUERZEL);

                    CSystemContext systemContext = new CSystemContext(false);
                    CUserContext userContext = new CUserContext();
                    userContext.Build(systemContext, "LICENSE_KEY_PLACEHOLDER", _sKuerzel, sDecryptedPassword, common_cs.LicenseModel.COMBINED);

                    CMandantContext mandantContext = new CMandantContext();
                    systemContext.Data.EnableFieldValidation = true;
                    mandantContext.BuildDataContext(systemContext, userContext, nMandNr, nKanzlei, nBetriebsNr, _OdbcCon);

                    CStackManager stackManager = new CStackManager(systemContext, userContext, mandantContext, (common_cs.UniarchModul)nModul);
                    stackManager.LoadStacksInitial();

                    CStack stack = stackManager.GetStackFromID(_sStackUID);

                    if (stack != null)
                    {
                        if (!stack.IsStructLoaded)
                        {
                            stack.Reload();
                        }

                        foreach (string sFolderID in sFolderIDs)
                        {
                            listAnalysedFolders.Add(new StringResult() { Error = null, Result = sFolderID });
                        }


                        // The thread has a 16,000,000-byte stack. The task from AnalyseFolder is
                        // not waited on.
                        var analyseFolderThread = new System.Threading.Thread(() =>
                        {
                            AnalyseFolder(listAnalysedFolders, stack, sFolderIDs,
                                sBearerToken, sInstanceServiceUri, nCompleteMessageType);
                        }, 16000000);
                        analyseFolderThread.Start();


                    }
                    else
                    {
                        listAnalysedFolders.Add(new StringResult()
                        {
                            Error = new CManageError("Der aktuelle Stapel konnte nicht korrekt geladen werden!"),
                            Result = null
                        });
                        return listAnalysedFolders.ToArray();
                    }
                }
                else
                {
                    listAnalysedFolders.Add(new StringResult()
                    {
                        Error = new CManageError("Der aufrufende Nutzer konnte nicht autorisiert werden!"),
                        Result = null
                    });
                    return listAnalysedFolders.ToArray();
                }
            }
            catch
            {
                return null;
            }

            return listAnalysedFolders.ToArray();
        }

        /// <summary>
        /// Static, so analyse, extraction and archiving work from every instance in the process
        /// runs one node at a time. The HTTP sends happen outside this lock.
        /// </summary>
        private static object _Lock = new object();
        /// <summary>
        /// For each folder ID, under the lock, looks up the folder in the stack and runs Analyse on
        /// it, then PUTs the outcome. sNodeUID is always the passed ID. The shared message object
        /// is reused, and a new event-args object is made per folder.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> AnalyseFolder(System.Collections.Generic.List<StringResult> lstAnalysedFolders, Dralalio.UACommonUD.CStack stack, string[] arrFolderIDs,
            string sBearerToken, string sInstanceServiceUri, int nCompleteMessageType)
        {
            var transportMessageData = new UAWebCommon.Models.TransportMessageData();

            foreach (var singleFolderID in arrFolderIDs)
            {
                transportMessageData.sessionUID = System.Guid.NewGuid().ToString();
                transportMessageData.messageInfo = new UAWebCommon.Models.MessageInfo()
                {
                    instanceType = 0,
                    messageType = nCompleteMessageType,
                    messageUID = System.Guid.NewGuid().ToString(),
                    senderUID = System.Guid.NewGuid().ToString()
                };

                var finishedEventargs = new UAWebCommon.Models.AnalyseFinishedEventArgs();

                try
                {

                    lock (_Lock)
                    {

                        Dralalio.UACommonUD.CFolder folder = stack.GetFolderFromID(singleFolderID);

                        if (folder != null)
                        {
                            folder.Analyse();
                            finishedEventargs.bResult = true;
                            finishedEventargs.sError = null;
                            finishedEventargs.sNodeUID = singleFolderID;
                            finishedEventargs.nodeType = NodeType.MAPPE;
                        }
                        else
                        {
                            finishedEventargs.bResult = false;
                            finishedEventargs.sError = "Zur übergebenen ID '" + singleFolderID + "' konnte keine Mappe gefunden werden!";
                            finishedEventargs.sNodeUID = singleFolderID;
                            finishedEventargs.nodeType = NodeType.MAPPE;
                        }
                    }

                }
                catch (Exception asdasd)
                {
                    finishedEventargs.bResult = false;
                    finishedEventargs.sError = "Bei der Analyse der Mappe '" + singleFolderID + "' trat ein unerwarteter Fehler auf: " + asdasd.ToString();
                    finishedEventargs.sNodeUID = singleFolderID;
                    finishedEventargs.nodeType = NodeType.MAPPE;
                }

                transportMessageData.customData = finishedEventargs;


                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", sBearerToken);
                    var stringContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(transportMessageData).ToString(), System.Text.Encoding.UTF8, "application/json");
                    await httpClient.PutAsync(sInstanceServiceUri + "/api/auth/AppInstance/SendMessage", stringContent);

                }
            }

            return true;
        }

        /// <summary>
        /// Prepares a folder's editable documents for a fresh analysis. For each document that is
        /// neither locked (STAT_GESP) nor read-only, it ensures OCR text exists, copies each page
        /// text into a new temp folder and reads a barcode per page with the type-22 rules. Those
        /// documents are then deleted together with their index, booking and split rows. Locked or
        /// read-only documents are renumbered 1, 2, 3 in folder order.
        /// </summary>
        private bool DoAnalyse(string sFolderID, int nMandNr, int nKanzlei)
        {
            ThrowIfNotAuthorized();

            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();


            // Directories, connection string and FIBU kind come from the global machine settings
            // context. Pages are still loaded through the instance context.
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            string sKuerzel = _sKuerzel;



            StapelInfo stapelInfo = Stapel.GetById(_sStackUID, _OdbcCon);

            string sTmpDir = string.Empty;

            // The temp folder is DEF_TMP\{short code}\{new GUID in N format}, so each call writes
            // into a folder of its own.
            sTmpDir = baseSystemContext.Dirs.DEF_TMP + @"\" + sKuerzel + @"\" + Guid.NewGuid().ToString("N");


            if (!Directory.Exists(sTmpDir)) Directory.CreateDirectory(sTmpDir);

            List<string> lstStringsToCondNr = new List<string>();
            List<RuleData> rulMaskRuleData = null;

            // Type-22 rules come from the client-specific mask first. When that mask has none, the
            // global mask is loaded instead.
            Mask resultMask = Mask.LoadOrCreateMandGlbMask(baseSystemContext.ConContext.ConnStrUD, sKuerzel, nMandNr, nKanzlei, stapelInfo.BETRIEBNR, baseSystemContext.ConContext.Fibu, false);
            if (resultMask != null)
            {
                resultMask.LoadRulesFromDB(baseSystemContext.ConContext.ConnStrUD);
                rulMaskRuleData = resultMask.GetRules(22);
                if (rulMaskRuleData == null || rulMaskRuleData.Count == 0)
                {
                    resultMask = Mask.LoadOrCreateGlbMask(baseSystemContext.ConContext.ConnStrUD, sKuerzel, baseSystemContext.ConContext.Fibu, false);
                    if (resultMask != null)
                    {
                        resultMask.LoadRulesFromDB(baseSystemContext.ConContext.ConnStrUD);
                        rulMaskRuleData = resultMask.GetRules(22);
                    }
                }
            }

            string sOCRContent = string.Empty;
            List<string> lstDocIDs = new List<string>();

            int nPagesTxtWriten = 0;

            int nAllPagesCount = 0;
            int nCurPagePos = 1;


            CFolderInfo cFolderInfo = GetFolder(_OdbcCon, sFolderID);


            foreach (var singleDocInfo in cFolderInfo.Documents)
            {
                // A document is treated as editable only when both STAT_GESP and READ_ONLY are 0,
                // since Convert.ToBoolean gives true for any other number.
                if (Convert.ToBoolean(singleDocInfo.STAT_GESP) == false && Convert.ToBoolean(singleDocInfo.READ_ONLY) == false)
                {
                    lstDocIDs.Add(singleDocInfo.Id);
                    foreach (var singlePageInfo in singleDocInfo.Pages)
                    {
                        CPage tmpCPage = CPage.GetFromId(_BaseSystemContext, singlePageInfo.Id);

                        if (tmpCPage.FullTextFile == null)
                        {
                            tmpCPage.CreateOCRText(_sKuerzel, _OdbcCon);
                        }

                        if (tmpCPage.FullTextFile != null)
                        {
                            UA_BYTEFILE ocrBytes = tmpCPage.FullTextFile.GetFile();
                            // Each page text is written as '{text file ID}.txt'. This is the same
                            // name Aufteilungsregeln looks for in its OcrDir, so files written
                            // here are reused there.
                            File.WriteAllBytes(sTmpDir + @"\" + tmpCPage.FullTextFile.Data.SYS_ID + ".txt", ocrBytes.FileBytes);

                            // The text file IDs are joined with a NUL character after each one.
                            sOCRContent += tmpCPage.FullTextFile.Data.SYS_ID + "\0";

                            nPagesTxtWriten += 1;
                        }

                        if (rulMaskRuleData != null && rulMaskRuleData.Count > 0)
                        {
                            string sTmpCond = string.Empty;
                            NDCode tmpCond = tmpCPage.GetBarcode(rulMaskRuleData.ToArray());
                            if (tmpCond != null)
                            {
                                if (!string.IsNullOrEmpty(tmpCond.sValue))
                                {
                                    sTmpCond = tmpCond.sValue;
                                }

                            }
                            // One entry is added per page while rules exist; it is empty when no
                            // barcode value was read, so the list stays aligned with the pages.
                            lstStringsToCondNr.Add(sTmpCond);
                        }
                        nAllPagesCount += 1;
                    }
                }
                else
                {
                    int nMovePosOffset = 0;

                    // When a locked or read-only document follows pages already written, the
                    // collected text IDs and barcodes are discarded. nMovePosOffset stays 0 on
                    // every path, so positions advance by exactly one per such document.
                    if (nPagesTxtWriten > 0)
                    {
                        sOCRContent += "\0";
                        nMovePosOffset = 0;
                        sOCRContent = string.Empty;
                        lstStringsToCondNr.Clear();
                    }
                    nCurPagePos += nMovePosOffset;
                    // The position filter means a document whose stored POS differs from the
                    // loaded value is left untouched. Any error here is ignored.
                    using (OdbcCommand odbcCommand = new OdbcCommand("UPDATE SYS_DMS_HEFT SET POS = ? WHERE ID = ? AND POS = ?", _OdbcCon))
                    {
                        odbcCommand.Parameters.AddWithValue("", nCurPagePos);
                        odbcCommand.Parameters.AddWithValue("", singleDocInfo.Id ?? string.Empty);
                        odbcCommand.Parameters.AddWithValue("", singleDocInfo.Pos);
                        try
                        {
                            odbcCommand.ExecuteNonQuery();
                        }
                        catch (Exception odbcEx)
                        {

                        }
                    }
                    nCurPagePos++;
                }
            }

            if (lstDocIDs.Count > 0)
            {
                sOCRContent += "\0";

                // For each editable document, deletes its BuWk rows, the document row, its
                // SYS_INDEX rows, its index collection, its booking rows and its split rows, in
                // that order.
                foreach (var curDocIDtoDelete in lstDocIDs)
                {
                    UAManagement.Wawi.BuWk.DeleteByDocUID(curDocIDtoDelete, _OdbcCon);

                    OdbcCommand odbcCommand = new OdbcCommand(@"DELETE FROM SYS_DMS_HEFT WHERE ID = ?", _OdbcCon);
                    odbcCommand.Parameters.AddWithValue("", curDocIDtoDelete ?? string.Empty);
                    odbcCommand.ExecuteNonQuery();
                    odbcCommand.CommandTimeout = 60;

                    OdbcCommand odbcCommand2 = new OdbcCommand(@"DELETE FROM SYS_INDEX WHERE HEFT_ID = ?", _OdbcCon);
                    odbcCommand2.Parameters.AddWithValue("", curDocIDtoDelete ?? string.Empty);
                    odbcCommand2.ExecuteNonQuery();

                    CapIndexCollection.DeleteAll(curDocIDtoDelete, _BaseSystemContext, _OdbcCon);

                    OdbcCommand odbcCommand3 = new OdbcCommand(@"DELETE FROM SYS_BU_MAIN WHERE HEFT_ID = ?", _OdbcCon);
                    odbcCommand3.Parameters.AddWithValue("", curDocIDtoDelete ?? string.Empty);
                    odbcCommand3.ExecuteNonQuery();

                    OdbcCommand odbcCommand4 = new OdbcCommand(@"DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID = ?", _OdbcCon);
                    odbcCommand4.Parameters.AddWithValue("", curDocIDtoDelete ?? string.Empty);
                    odbcCommand4.ExecuteNonQuery();


                }

                cFolderInfo = GetFolder(_OdbcCon, sFolderID);
                DirectoryInfo ocrDir = new DirectoryInfo(sTmpDir);
            }



            return true;
        }

        /// <summary>
        /// Skips documents that have no pages or are locked (STAT_GESP non-zero). Otherwise it
        /// opens the shared connection and runs Aufteilungsregeln with it.
        /// </summary>
        private void ManagedPKDataExtraction(CDocumentInfo docInfo, long nPKNr
            , Dralalio.UACommon.SysDocIndex udDocIdx, DirectoryInfo TmpDir, int nMandNr, int nKanzlei, int nBetriebNr)
        {
            if (docInfo.Pages.Count == 0 || Convert.ToBoolean(docInfo.STAT_GESP) == true)
            {
                return;
            }
            if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

            Aufteilungsregeln(docInfo, nPKNr, udDocIdx, _OdbcCon, TmpDir, nMandNr, nKanzlei, nBetriebNr);
        }



        /// <summary>
        /// Rebuilds the SYS_BU_SPLIT rows of one document from OCR matches of rule type 24.
        /// Existing split rows are deleted first. Then the outgoing-invoice mask or the creditor
        /// mask for nKrediNr is chosen. Every match on every page becomes one row, with gross, net
        /// and tax derived from the rule's tax rate. Returns false at the first failing step, and
        /// rows of earlier pages may already be inserted by then.
        /// </summary>
        private bool Aufteilungsregeln(CDocumentInfo docInfo
            , long nKrediNr
            , Dralalio.UACommon.SysDocIndex udDocIdx
            , OdbcConnection conn
            , DirectoryInfo OcrDir, int nMandNr, int nKanzlei, int nBetriebNr)
        {

            if (docInfo.Pages.Count == 0 || Convert.ToBoolean(docInfo.STAT_GESP) == true)
            {
                return false;
            }

            if (conn.State != System.Data.ConnectionState.Open) conn.Open();

            OdbcCommand cmd = new OdbcCommand();
            cmd.Connection = conn;

            try
            {
                // The old rows are removed before any mask is loaded, so a later false return
                // leaves the document with fewer or no split rows.
                cmd.CommandText = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID = ?";
                cmd.Parameters.AddWithValue("", docInfo.Id ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }



            Mask resultMask = null;
            //Formatbestimmung für Ausgangsrechnungen
            var sECCaseFormat = udDocIdx.GetIndexField("INIDATEI");

            // Example: 'Ausgangsrechnung3' is 17 characters, and its last character '3' selects
            // format 3. A non-digit there sets the format to 0, because a failed TryParse
            // overwrites the preset 1.
            if (!string.IsNullOrEmpty(sECCaseFormat) && sECCaseFormat.Length == 17 && udDocIdx.GetIndexField("INIDATEI").ToLower().StartsWith("ausgangsrechnung"))
            {
                int nFormat = 1;
                var sFormat = sECCaseFormat.Substring(16, 1);
                int.TryParse(sFormat, out nFormat);

                var tmpOperationResult = Mask.LoadMaskOutgoingInvoiceRechnungen(_BaseSystemContext.ConContext.ConnStrUD, nMandNr, nKanzlei, nBetriebNr, _BaseSystemContext.ConContext.Fibu, _sKuerzel, nFormat, false, out resultMask);
                if (tmpOperationResult != Mask.OperationResult.Ok)
                {
                    return false;
                }
            }
            else
            {
                if (Mask.LoadKreditorMaskRechnungen(_BaseSystemContext.ConContext.ConnStrUD, _sKuerzel, nMandNr, nKanzlei, nKrediNr, nBetriebNr, _BaseSystemContext.ConContext.Fibu, false
                    , out resultMask)
                             != Mask.OperationResult.Ok)
                {
                    return false;
                }
            }

            // Only rules of type 24 are loaded, the same type passed to MatchRuleTypeToPage below.
            if (resultMask.LoadRulesFromDB(_BaseSystemContext.ConContext.ConnStrUD, 24) == false)
            {
                return false;
            }

            RuleProcessingOCR ruleProcssOCR =
                new RuleProcessingOCR(_BaseSystemContext.Dirs.DEF_ROOT);

            foreach (var singlePage in docInfo.Pages)
            {
                CPage cCPage = CPage.GetFromId(_BaseSystemContext, singlePage.Id);

                if (cCPage.FullTextFile == null)
                {
                    cCPage.CreateOCRText(_sKuerzel, conn);
                }

                // OCR text files are cached in OcrDir under the text file ID, so text already
                // written there, for example by DoAnalyse, is not written again.
                string sOCRFile = cCPage.FullTextFile != null ? Path.Combine(OcrDir.FullName, cCPage.FullTextFile.Data.SYS_ID + ".txt") : string.Empty;

                if (cCPage.FullTextFile != null && !File.Exists(sOCRFile))
                {
                    UA_BYTEFILE ocrBytes = cCPage.FullTextFile.GetFile();
                    File.WriteAllBytes(sOCRFile, ocrBytes.FileBytes);
                }

                // A page that still has no text file, or whose text could not be written, ends the
                // method with false.
                if (!File.Exists(sOCRFile))
                {
                    return false;
                }

                Dralalio.UACommonUD.OCRPageRuleInfo ruleInfo = new OCRPageRuleInfo(sOCRFile);
                var splitRes = ruleProcssOCR.MatchRuleTypeToPage(24
                    , resultMask, false, ruleInfo);

                // nBUPos restarts at 0 for each page, so SPLITNR numbers only the rows inserted
                // from that page.
                int nBUPos = 0;

                if (splitRes != null)
                {

                    foreach (var matchRes in splitRes)
                    {
                        var sMatchResText = matchRes.Text;

                        RuleDataSplit szRule = (RuleDataSplit)resultMask.GetRule((int)matchRes.RuleID);


                        double dBruttoBetrag = 0;
                        double dNettoBetrag = 0;
                        double dMWSTBetrag = 0;

                        double dMWSTTmp = 0;

                        // The sign starts at -1 for account type 'K' and +1 otherwise. SYS_GUT '1'
                        // flips it, and G_I_N '1' flips it back. Example: 'K' with SYS_GUT 1 and
                        // G_I_N 0 gives +1.
                        double dSign = -1;

                        if (udDocIdx.GetIndexField("SYS_KTO_ART") == "K")
                        {
                            dSign = -1;
                        }
                        else
                        {
                            dSign = +1;
                        }


                        if (udDocIdx.GetIndexField("SYS_GUT") == "1")
                        {

                            dSign *= -1;
                            if (udDocIdx.GetIndexField("G_I_N") == "1")
                            {
                                dSign *= -1;
                            }

                        }




                        switch (szRule.BetragTyp)
                        {

                            // The matched text is the gross amount. Net is gross divided by 1 +
                            // MW/100 and truncated to cents: dTmpSign is the sign of the net still
                            // 0 at that point, so the half-cent term adds nothing. Example: gross
                            // 119 with MW 19 and sign +1 gives net 100 and tax 19.
                            case BetragTyp.BRUTTO:


                                if (double.TryParse(sMatchResText, out dBruttoBetrag))
                                {
                                    double dTmpSign = Math.Sign(dNettoBetrag);

                                    dBruttoBetrag *= dSign;

                                    dMWSTTmp = 1 + ((double)szRule.MW / 100);
                                    dNettoBetrag = (double)dBruttoBetrag / dMWSTTmp;
                                    dNettoBetrag = (int)(dNettoBetrag * 100 + 0.5 * dSign * dTmpSign) / 100d;

                                    // The value is formatted with the context culture's 'F02' and
                                    // parsed back with the thread's current culture. If that parse
                                    // fails, the amount becomes 0.
                                    if (!double.TryParse(dNettoBetrag.ToString("F02", _BaseSystemContext.CurrentCultureInfo), out dNettoBetrag))
                                    {
                                        dNettoBetrag = 0;
                                    }

                                    dMWSTBetrag = dBruttoBetrag - dNettoBetrag;
                                }
                                break;
                            // The matched text is the net amount. dTmpSign is taken from the
                            // parsed net before the sign is applied. Example: net 10.05 with MW 19
                            // and sign +1 gives 11.9595, which becomes 1195.95 + 0.5 = 1196.45 and
                            // truncates to gross 11.96 with tax 1.91.
                            case BetragTyp.NETTO:

                                if (double.TryParse(sMatchResText, out dNettoBetrag))
                                {
                                    double dTmpSign = Math.Sign(dNettoBetrag);

                                    dNettoBetrag *= dSign;

                                    dMWSTTmp = 1 + ((double)szRule.MW / 100);
                                    dBruttoBetrag = dNettoBetrag * dMWSTTmp;
                                    dBruttoBetrag = (int)(dBruttoBetrag * 100 + 0.5 * dSign * dTmpSign) / 100d;

                                    if (!double.TryParse(dBruttoBetrag.ToString("F02", _BaseSystemContext.CurrentCultureInfo), out dBruttoBetrag))
                                    {
                                        dBruttoBetrag = 0;
                                    }

                                    dMWSTBetrag = dBruttoBetrag - dNettoBetrag;
                                }
                                break;
                            // The matched text is taken as the tax amount only. Gross stays 0, so
                            // the size check below inserts no row for such a match.
                            case BetragTyp.STEUER:


                                if (double.TryParse(sMatchResText, out dMWSTBetrag))
                                {
                                    dNettoBetrag = 0;
                                    dBruttoBetrag = 0;
                                }
                                break;
                            default:
                                break;

                        }





                        string strSql = "INSERT INTO SYS_BU_SPLIT (HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, BRUTTO, NETTO, MWST, SPLITNR, UKNR, GKONTO_BEZ_, BU_SLPIT_GUID, KST) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


                        string sSachknto = string.Empty;

                        bool isFibu = false;

                        // Both branches below call GetSachkontoDescription with the same
                        // arguments, so the account description is looked up for every positive
                        // GKonto whatever the FIBU kind.
                        if (_BaseSystemContext.ConContext.Fibu == FIBU.DATEV)
                        {
                            isFibu = true;
                        }
                        else
                        {
                            isFibu = false;
                        }

                        if (isFibu == true)
                        {
                            if (szRule.GKonto > 0)
                            {
                                if (szRule.UKNR > -1)
                                {
                                    sSachknto = CKonten.GetSachkontoDescription(_BaseSystemContext, szRule.GKonto, szRule.UKNR, nMandNr, nKanzlei, nBetriebNr);
                                }
                                else
                                {

                                    sSachknto = CKonten.GetSachkontoDescription(_BaseSystemContext, szRule.GKonto, szRule.UKNR, nMandNr, nKanzlei, nBetriebNr);
                                }
                            }
                        }
                        else if (szRule.GKonto > 0)
                        {
                            sSachknto = CKonten.GetSachkontoDescription(_BaseSystemContext, szRule.GKonto, szRule.UKNR, nMandNr, nKanzlei, nBetriebNr);
                        }

                        try
                        {
                            // Rows are written only for a gross amount of more than half a cent
                            // either way, for example -0.01 or 0.01, but not 0.004.
                            if (Math.Abs(dBruttoBetrag) > 0.005)
                            {
                                cmd.Parameters.Clear();
                                cmd.CommandText = strSql;
                                cmd.Parameters.AddWithValue("", docInfo.Id);

                                // A BU value of 9 is written as '09', and -1 or less as an empty
                                // string.
                                if (szRule.BU > -1)
                                {
                                    cmd.Parameters.AddWithValue("", szRule.BU.ToString("00"));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("", "");
                                }

                                cmd.Parameters.AddWithValue("", szRule.GKonto);
                                cmd.Parameters.AddWithValue("", "");
                                cmd.Parameters.AddWithValue("", szRule.Kost1 != null ? szRule.Kost1 : "");
                                cmd.Parameters.AddWithValue("", szRule.Kost2 != null ? szRule.Kost2 : "");
                                cmd.Parameters.AddWithValue("", dBruttoBetrag);
                                cmd.Parameters.AddWithValue("", dNettoBetrag);
                                cmd.Parameters.AddWithValue("", szRule.MW);
                                cmd.Parameters.AddWithValue("", nBUPos);
                                cmd.Parameters.AddWithValue("", szRule.UKNR);
                                cmd.Parameters.AddWithValue("", sSachknto);
                                cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                                // The KST column receives the name of the rule's amount type, such
                                // as BRUTTO.
                                cmd.Parameters.AddWithValue("", szRule.BetragTyp.ToString());


                                cmd.ExecuteNonQuery();
                                nBUPos += 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed insert returns false at once. Rows already inserted for
                            // earlier matches and pages stay in place.
                            return false;
                        }
                    }

                }


            }


            return true;
        }

        /// <summary>
        /// Delegates to CStack.SplitDocument with the user short code, client, office, module and
        /// base context.
        /// </summary>
        public StringResult SplitDocument(string sDocID, int nMandr, int nKanzlei, common_cs.UniarchModul modul)
        {
            ThrowIfNotAuthorized();

            return Dralalio.UACommonUD.CStack.SplitDocument(sDocID, _sKuerzel, nMandr, nKanzlei, modul, _BaseSystemContext);

        }



        /// <summary>
        /// Creates a folder at the end of the authorised stack and returns its ID and name as a
        /// two-element array. When the inner CreateFolder returns null, reading its Id throws, and
        /// the catch turns that into an error result carrying the exception text.
        /// </summary>
        public StringArrayResult CreateFolder()
        {
            ThrowIfNotAuthorized();

            StringArrayResult stringArrayResult = new StringArrayResult();
            string[] sReturnVal = new string[2];

            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                CFolderInfo cFolderInfo = CreateFolder(_OdbcCon, _sStackUID, _sKuerzel, FolderTypes.NORMAL, null);

                sReturnVal[0] = cFolderInfo.Id;
                sReturnVal[1] = cFolderInfo.Name;

                stringArrayResult.Result = sReturnVal;
                stringArrayResult.Error = null;

            }
            catch (Exception ex)
            {

                stringArrayResult.Result = null;
                stringArrayResult.Error = new CManageError(ex.ToString());
            }

            return stringArrayResult;

        }

        /// <summary>
        /// Moves selected pages of one document to the end of the previous document: the one before
        /// it in the same folder, or, when the source is first in its folder, the last document of
        /// the previous folder in the user's stack. All pages must come from one document and form
        /// a gap-free run. An emptied source is then deleted. The result holds two entries, target
        /// first and source second.
        /// </summary>
        public ObservableResult<CStartAutoJobResult> AppendPagesToPreviousDoc(string[] sArrPageID, int nMandNr, common_cs.UniarchModul modul)
        {
            ThrowIfNotAuthorized();

            ObservableResult<CStartAutoJobResult> result = new ObservableResult<CStartAutoJobResult>(false);
            result.Error = null;
            result.ResultObjectCollection = null;

            try
            {
                List<CPage> pagesToAddNext = new List<CPage>();

                string sTmpHeftID = string.Empty;

                foreach (var singlePageID in sArrPageID)
                {
                    CPage tmpPage = CPage.GetFromId(_BaseSystemContext, singlePageID);
                    // IDs that load as null are skipped. The first page found fixes the source
                    // document.
                    if (tmpPage != null)
                    {
                        if (string.IsNullOrWhiteSpace(sTmpHeftID))
                        {
                            sTmpHeftID = tmpPage.Data.HEFT_ID;
                        }

                        if (tmpPage.Data.HEFT_ID != sTmpHeftID)
                        {
                            result.Error = new CManageError("Die Seitenauswahl stammte nicht nur aus einer Heftung.");
                            result.ResultObjectCollection = null;
                            return result;
                        }

                        pagesToAddNext.Add(tmpPage);
                    }
                }

                if (pagesToAddNext.Count > 0)
                {
                    using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
                    {
                        conn.Open();

                        FolderInfo folderDest = null;
                        CDocumentData docDest = null;

                        CDocumentData docSrcData = Document.GetById(sTmpHeftID, conn);
                        if (docSrcData == null)
                        {
                            result.Error = new CManageError("Die Quell-Heftung (ID: " + sTmpHeftID + ") konnte nicht gefunden werden.");
                            result.ResultObjectCollection = null;
                            return result;
                        }

                        FolderInfo folderInfo = Folder.GetById(docSrcData.MAPPEN_ID, conn);
                        if (folderInfo == null)
                        {
                            result.Error = new CManageError("Die Quell-Mappe (ID: " + docSrcData.MAPPEN_ID + ") konnte nicht gefunden werden.");
                            result.ResultObjectCollection = null;
                            return result;
                        }

                        // A source at position 1 in folder 1 has no previous document, and the
                        // method stops with an error.
                        if (docSrcData.POS == 1)
                        {
                            if (folderInfo.POS == 1)
                            {
                                result.Error = new CManageError("Es gibt keine Vorgänger-Heftung, der die Seiten hinzugefügt werden können.");
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            // The previous folder is looked up by user, authorised stack and
                            // position minus one, so a gap in folder positions yields no target.
                            folderDest = Folder.GetByUser_Stack_Pos(_sKuerzel, _sStackUID, folderInfo.POS - 1, conn);
                            if (folderDest == null)
                            {
                                result.Error = new CManageError("Es konnte keine Ziel-Mappe ermittelt werden.");
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            if (folderDest.Error != null)
                            {
                                result.Error = folderDest.Error;
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            docDest = Document.GetLastDocInFolder(folderDest.ID, conn);
                            if (docDest == null)
                            {
                                result.Error = new CManageError("Es gibt keine Vorgänger-Heftung, der die Seiten hinzugefügt werden können.");
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            if (docDest.Error != null)
                            {
                                result.Error = docDest.Error;
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            // A target that carries a working job ID is rejected, so pages are
                            // never appended to a document that a job is processing.
                            if (!string.IsNullOrWhiteSpace(docDest.WORKING_JOB_ID))
                            {
                                result.Error = new CManageError("Die Vorgänger-Heftung ist Teil eines automatischen Jobs.\nEin Anhängen ist nicht möglich.");
                                result.ResultObjectCollection = null;
                                return result;
                            }


                        }
                        else
                        {
                            folderDest = folderInfo;
                            docDest = Document.GetByFolder_Pos(folderDest.ID, docSrcData.POS - 1, conn);
                            if (docDest == null)
                            {
                                result.Error = new CManageError("Es gibt keine Vorgänger-Heftung, der die Seiten hinzugefügt werden können.");
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            if (docDest.Error != null)
                            {
                                result.Error = docDest.Error;
                                result.ResultObjectCollection = null;
                                return result;
                            }

                            if (!string.IsNullOrWhiteSpace(docDest.WORKING_JOB_ID))
                            {
                                result.Error = new CManageError("Die Vorgänger-Heftung ist Teil eines automatischen Jobs.\nEin Anhängen ist nicht möglich.");
                                result.ResultObjectCollection = null;
                                return result;
                            }

                        }


                        List<CPage> lstàlteSeiteSortiert = new List<CPage>();

                        // Sorted by page position, the run must rise by exactly one each step. For
                        // example, 5, 6, 7 pass, while 3, 4, 6 fail at 6.
                        lstàlteSeiteSortiert = pagesToAddNext
                            .OrderBy(e => e.Data.POS).ToList();

                        int nTmpCurPos = lstàlteSeiteSortiert[0].Data.POS;

                        for (int i = 1; i < lstàlteSeiteSortiert.Count; i++)
                        {
                            if ((nTmpCurPos + 1) != lstàlteSeiteSortiert[i].Data.POS)
                            {
                                result.Error = new CManageError("Die Seitenauswahl enthält Lücken.");
                                result.ResultObjectCollection = null;
                                return result;
                            }
                            nTmpCurPos += 1;
                        }

                        // Pages are moved in ascending order.
                        foreach (var singlePage in lstàlteSeiteSortiert)
                        {
                            singlePage.ChangeHeftung(docDest.ID, conn);
                        }

                        //Die Seiten in den SYSIDX schreiben
                        Document.AddSysPageAddedToDocIdx(docDest.ID, lstàlteSeiteSortiert.Count, conn);
                        bool bIsOldDocDeleted = false;


                        string[] arrRemainingPageIDs = Document.GetPageIDs(docSrcData.ID, conn);
                        if (arrRemainingPageIDs == null
                            || arrRemainingPageIDs.Length == 0)
                        {
                            // An emptied source is deleted through DeleteDocument. Its Result
                            // decides whether an OCR job is still considered for the source below.
                            bIsOldDocDeleted = DeleteDocument(docSrcData.ID).Result;
                        }


                        CStartAutoJobResult tmpResultOCR = null;
                        CStartAutoJobResult tmpResultDMS = null;

                        // A target that carries an archive ID or has the DMS-export state LOCKED
                        // gets an AUTO_OCR job.
                        if (!string.IsNullOrWhiteSpace(docDest.ARCHIVID) || docDest.STAT_EXP_DMS == (int)EditingState.LOCKED)
                        {
                            tmpResultOCR = CStack.StartAutoJob(_sStackUID, _sKuerzel, nMandNr, modul, docDest.ID, NodeType.HEFTUNG,
                                AutoJobType.AUTO_OCR, _BaseSystemContext, null, null);
                        }

                        if (!bIsOldDocDeleted)
                        {
                            if (!string.IsNullOrWhiteSpace(docSrcData.ARCHIVID) || docSrcData.STAT_EXP_DMS == (int)EditingState.LOCKED)
                            {
                                //Löschen nicht erfolgt, OCR erzwingen!
                                tmpResultDMS = CStack.StartAutoJob(_sStackUID, _sKuerzel, nMandNr, modul, docSrcData.ID, NodeType.HEFTUNG,
                            AutoJobType.AUTO_OCR, _BaseSystemContext, null, null);
                            }
                        }
                        else
                        {
                            // A deleted source is reported with NEW_ID null and OLD_ID set to its
                            // former ID.
                            tmpResultDMS = new CStartAutoJobResult()
                            {
                                JOB_ID = null,
                                Error = null,
                                NEW_ID = null,
                                NODE_TYPE = (int)NodeType.HEFTUNG,
                                OLD_ID = docSrcData.ID
                            };
                        }

                        List<CStartAutoJobResult> tmPResList = new List<CStartAutoJobResult>();

                        // When no job was started, a plain entry with NEW_ID equal to OLD_ID
                        // stands in for the node, so the array always has two entries.
                        if (tmpResultOCR != null)
                        {
                            tmPResList.Add(tmpResultOCR);
                        }
                        else
                        {
                            tmPResList.Add(new CStartAutoJobResult()
                            {
                                JOB_ID = null,
                                Error = null,
                                NEW_ID = docDest.ID,
                                NODE_TYPE = (int)NodeType.HEFTUNG,
                                OLD_ID = docDest.ID
                            });
                        }

                        if (tmpResultDMS != null)
                        {
                            tmPResList.Add(tmpResultDMS);
                        }
                        else
                        {
                            tmPResList.Add(new CStartAutoJobResult()
                            {
                                JOB_ID = null,
                                Error = null,
                                NEW_ID = docSrcData.ID,
                                NODE_TYPE = (int)NodeType.HEFTUNG,
                                OLD_ID = docSrcData.ID
                            });
                        }

                        result.ResultObjectCollection = tmPResList.ToArray();
                    }
                }
                else
                {
                    result.Error = new CManageError("Zu den übergebenen IDs konnten keine Seiten gefunden werden.");
                    result.ResultObjectCollection = null;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError("Unerwarteter Fehler beim Anhängen von Seiten an die vorhergehende Heftung:\n\n" + ex.ToString());
                result.ResultObjectCollection = null;
            }

            return result;
        }


        /// <summary>
        /// Moves the given pages into a new document placed right after the document of the first
        /// page, at its position plus one, with later documents shifted down. The new document is
        /// named 'Beleg' for module BELEG and 'Dokument' otherwise. Source documents left without
        /// pages are deleted. Pages that fail to move and deletes that fail are collected into one
        /// German error text with Result false.
        /// </summary>
        public BoolResult MergeDocument(string[] arrPageUIDs, common_cs.UniarchModul modul)
        {
            ThrowIfNotAuthorized();

            BoolResult nDocID = new BoolResult();
            nDocID.Error = null;
            nDocID.Result = true;

            try
            {
                // Only the first page decides the folder and position of the new document. An
                // empty array throws here, and the catch returns the exception text.
                CPage tmpPage = CPage.GetFromId(_BaseSystemContext, arrPageUIDs[0]);

                if (tmpPage == null)
                {
                    nDocID.Error = new CManageError("Es konnten keine Seiten aus der Datenbank geladen werden.");
                    nDocID.Result = false;
                    return nDocID;
                }

                using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
                {
                    conn.Open();

                    CDocumentData docData = Document.GetById(tmpPage.Data.HEFT_ID, conn);
                    if (docData == null)
                    {
                        nDocID.Error = new CManageError("Es konnte keine Heftung aus der Datenbank geladen werden.");
                        nDocID.Result = false;
                        return nDocID;
                    }

                    FolderInfo folderInfo = Folder.GetById(docData.MAPPEN_ID, conn);
                    if (folderInfo == null)
                    {
                        nDocID.Error = new CManageError("Es konnte keine Mappe aus der Datenbank geladen werden.");
                        nDocID.Result = false;
                        return nDocID;
                    }

                    string sName = "";

                    if (modul == common_cs.UniarchModul.BELEG)
                    {
                        sName = "Beleg";
                    }
                    else
                    {
                        sName = "Dokument";
                    }

                    // CreateDocument uses its own connection and returns null on failure, which
                    // makes the first access to newDocInfo.Id throw into the outer catch.
                    var newDocInfo = CreateDocument(folderInfo.ID, _sKuerzel, sName, docData.POS + 1);

                    List<string> lstAltHeftungen = new List<string>();
                    List<string> lstWarnings = new List<string>();

                    foreach (string sPageID in arrPageUIDs)
                    {
                        CPage cPage = CPage.GetFromId(_BaseSystemContext, sPageID);
                        string sAltHeftungsid = cPage.Data.HEFT_ID;
                        if (cPage.ChangeHeftung(newDocInfo.Id, conn))
                        {
                            // Each former document ID is recorded once, and only when at least one
                            // of its pages actually moved.
                            if (!lstAltHeftungen.Contains(sAltHeftungsid))
                            {
                                lstAltHeftungen.Add(sAltHeftungsid);
                            }
                        }
                        else
                        {
                            lstWarnings.Add("Die Seite '" + cPage.DocFile.Data.DATEINAME + "' (ID: " + cPage.Data.SYS_ID + ") konnte nicht verschoben werden.");
                        }
                    }

                    if (lstAltHeftungen.Count > 0)
                    {
                        try
                        {
                            foreach (string sAltHeftUID in lstAltHeftungen)
                            {
                                // A former document is deleted only when no pages remain. Errors
                                // in this block are swallowed, so the remaining former documents
                                // are then not checked.
                                if (Page.GetAllByHeftID(sAltHeftUID, conn).Length == 0)
                                {
                                    if (!DeleteDocument(sAltHeftUID).Result)
                                    {
                                        lstWarnings.Add("Die leere Heftung mit der ID '" + sAltHeftUID + "' konnte nicht gelöscht werden.");
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }

                    if (lstWarnings.Count > 0)
                    {
                        string sFullErr = "Beim Zusammenführen der Seiten sind Fehler aufgetreten:\n\n";
                        lstWarnings.ForEach((singleMsg) => { sFullErr += singleMsg + "\n"; });
                        nDocID.Error = new CManageError(sFullErr);
                        nDocID.Result = false;
                    }


                }
            }
            catch (Exception ex)
            {
                nDocID.Error = new CManageError(ex.ToString());
                nDocID.Result = false;
            }

            return nDocID;
        }

        /// <summary>
        /// Moves a document, page or folder to TargetPos under parent TargetNodeID in three
        /// UPDATEs: open a slot at the target, set the node's parent and position, then close the
        /// gap after SourcePos under SourceNodeParentID. Within one parent, moving position 2 to
        /// target 5 leaves the node at 4, because the last step shifts the node too.
        /// </summary>
        public bool MoveNode(MovingParameters movingParameters, NodeType nodeType)
        {
            ThrowIfNotAuthorized();

            try
            {
                string sTable = "";
                string sParentColumn = "";
                string sNodeIdColumn = "";

                // Any other node type leaves the table and column names empty. The SQL text is
                // then invalid, and the resulting exception is rethrown.
                switch (nodeType)
                {
                    case NodeType.HEFTUNG:
                        sTable = "SYS_DMS_HEFT";
                        sParentColumn = "MAPPEN_ID";
                        sNodeIdColumn = "ID";
                        break;
                    case NodeType.SEITE:
                        sTable = "SYS_DMS_PAGES";
                        sParentColumn = "HEFT_ID";
                        sNodeIdColumn = "SYS_ID";
                        break;
                    case NodeType.MAPPE:
                        sTable = "SYS_MAPPEN";
                        sParentColumn = "STAPEL_ID";
                        sNodeIdColumn = "ID";
                        break;
                }

                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                // The table and column names come only from the fixed switch above. Node IDs and
                // positions are bound as parameters.
                OdbcCommand odbcCommand = new OdbcCommand("UPDATE " + sTable + " SET POS = POS+1 WHERE " + sParentColumn + " = ? AND POS >= ?", _OdbcCon);
                odbcCommand.Parameters.AddWithValue("", movingParameters.TargetNodeID);
                odbcCommand.Parameters.AddWithValue("", movingParameters.TargetPos);

                odbcCommand.ExecuteNonQuery();

                odbcCommand.CommandText = "UPDATE " + sTable + " SET " + sParentColumn + " = ?, POS = ? WHERE " + sNodeIdColumn + " = ?";
                odbcCommand.Parameters.Clear();
                odbcCommand.Parameters.AddWithValue("", movingParameters.TargetNodeID);
                odbcCommand.Parameters.AddWithValue("", movingParameters.TargetPos);
                odbcCommand.Parameters.AddWithValue("", movingParameters.SourceNodeID);

                odbcCommand.ExecuteNonQuery();

                odbcCommand.CommandText = "UPDATE " + sTable + " SET POS = POS-1 WHERE " + sParentColumn + " = ? AND POS > ?";
                odbcCommand.Parameters.Clear();
                odbcCommand.Parameters.AddWithValue("", movingParameters.SourceNodeParentID);
                odbcCommand.Parameters.AddWithValue("", movingParameters.SourcePos);

                odbcCommand.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {

                throw;
            }

        }



        /// <summary>
        /// Deletes TIFF pages whose stored file size is below a threshold, and deletes documents
        /// left with no pages. The threshold is the client setting LEERDOK; when that is -1, the
        /// user setting LEERDOK_TIF is used instead. With neither present, the threshold stays 0,
        /// so no page with a non-negative size is removed. Returns the IDs of the deleted
        /// documents.
        /// </summary>
        public StringArrayResult RemoveBlankPages(string[] DocIds, int nMandNr)
        {
            ThrowIfNotAuthorized();

            StringArrayResult oReturnVal = new StringArrayResult();
            oReturnVal.Error = null;
            oReturnVal.Result = null;

            List<string> lstTmpRemovedDocs = new List<string>();

            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                long tmpSize = 0;
                OdbcCommand odbcc = new OdbcCommand("SELECT WERT FROM SYS_MAND_PREF WHERE MANDANT = ? AND SCHLUESSEL = 'LEERDOK'", _OdbcCon);
                // The parameter name is ignored, because ODBC binds the single '?' by position.
                odbcc.Parameters.AddWithValue("MANDANT", nMandNr);
                object oTmpResult = odbcc.ExecuteScalar();
                if (oTmpResult != null)
                {
                    long.TryParse(oTmpResult.ToString(), out tmpSize);
                }

                if (tmpSize == -1)
                {
                    OdbcCommand odbccNew = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = 'LEERDOK_TIF'", _OdbcCon);
                    odbccNew.Parameters.AddWithValue("", _sKuerzel);
                    oTmpResult = odbccNew.ExecuteScalar();
                    if (oTmpResult != null)
                    {
                        long.TryParse(oTmpResult.ToString(), out tmpSize);
                    }
                }


                foreach (string sDocID in DocIds)
                {
                    PageInfo[] arrPageInfos = Page.GetAllByHeftID(sDocID, _OdbcCon);

                    List<string> lstRemovingPages = new List<string>();

                    foreach (PageInfo singlePageInfo in arrPageInfos)
                    {
                        CPage cPage = CPage.GetFromId(_BaseSystemContext, singlePageInfo.SYS_ID);
                        if (cPage.DocFile.Data.FILESIZE < tmpSize)
                        {
                            // Only files with the extensions TIF, TIFF, DWTIFF or DWTIF, in any
                            // letter case, are removed.
                            if (cPage.DocFile.Data.EXTENSION.ToUpper().Equals("TIF") || cPage.DocFile.Data.EXTENSION.ToUpper().Equals("TIFF") || cPage.DocFile.Data.EXTENSION.ToUpper().Equals("DWTIFF") || cPage.DocFile.Data.EXTENSION.ToUpper().Equals("DWTIF"))
                            {
                                if (cPage.Delete())
                                {
                                    lstRemovingPages.Add(singlePageInfo.SYS_ID);
                                }
                            }
                        }
                    }

                    // A document is deleted only when every page was removed. A document with no
                    // pages at all matches too, since 0 equals 0.
                    if (lstRemovingPages.Count == arrPageInfos.Length)
                    {
                        //Heftung muss gelöscht werden:
                        BoolResult tmpRes = DeleteDocument(sDocID);
                        // The first failed document delete stops the loop and returns only that
                        // error, without the list of documents already removed.
                        if (tmpRes.Error != null)
                        {
                            oReturnVal.Error = tmpRes.Error;
                            oReturnVal.Result = null;
                            return oReturnVal;
                        }
                        else
                        {
                            lstTmpRemovedDocs.Add(sDocID);
                        }

                    }
                }

                oReturnVal.Result = lstTmpRemovedDocs.ToArray();
                return oReturnVal;
            }
            catch (Exception e)
            {
                oReturnVal.Error = new CManageError("Unerwarteter Fehler beim Entfernen der Leerseiten:\n\n" + e.ToString());
                oReturnVal.Result = null;
                return oReturnVal;
            }
        }



        /// <summary>
        /// A flag of 0 deskews each page; any other value rotates it with that flag. Pages loaded
        /// through the passed context that have an annotation file are skipped. With a single page,
        /// that returns an error at once; with several, the skip message becomes the error after
        /// the loop. Otherwise Result stays an empty array.
        /// </summary>
        public StringArrayResult RotateAndSavePages(string[] sPageIDs, int nRotationFlag, UAManagement.Context.CBaseSystemContext baseSystemContext)
        {
            ThrowIfNotAuthorized();

            StringArrayResult oRetVal = new StringArrayResult();
            oRetVal.Result = new string[0];
            oRetVal.Error = null;

            List<string> lstProblemError = new List<string>();

            string sPageErrMsgFlag = string.Empty;

            foreach (string sSinglePageID in sPageIDs)
            {
                CPage tmpPage = CPage.GetFromId(baseSystemContext, sSinglePageID);
                if (tmpPage != null)
                {
                    if (nRotationFlag == 0)
                    {
                        if (tmpPage.AnnoFile != null)
                        {
                            // The single-page check uses the length of the ID array, so one ID
                            // yields an immediate error while a batch continues.
                            if (sPageIDs.Length > 1)
                            {
                                sPageErrMsgFlag = "Einige Seiten konnten nicht aufgerichtet werden, da sich Anmerkungen auf dem Dokument befinden.";
                            }
                            else
                            {
                                oRetVal.Result = null;
                                oRetVal.Error = new CManageError("Die Seite konnte nicht aufgerichtet werden, da sich Anmerkungen auf dem Dokument befinden.");
                                return oRetVal;
                            }
                        }
                        else
                        {
                            BoolResult sTmpRes = tmpPage.DeskewAndSave(_sKuerzel);
                            if (!sTmpRes.Result)
                            {
                                lstProblemError.Add(sTmpRes.Error.ErrorMsg);
                            }
                        }
                    }
                    else
                    {
                        if (tmpPage.AnnoFile != null)
                        {
                            if (sPageIDs.Length > 1)
                            {
                                sPageErrMsgFlag = "Einige Seiten konnten nicht gedreht werden, da sich Anmerkungen auf dem Dokument befinden.";
                            }
                            else
                            {
                                oRetVal.Result = null;
                                oRetVal.Error = new CManageError("Die Seite konnte nicht gedreht werden, da sich Anmerkungen auf dem Dokument befinden.");
                                return oRetVal;
                            }
                        }
                        else
                        {
                            BoolResult sTmpRes = tmpPage.RotateAndSave(nRotationFlag);
                            if (!sTmpRes.Result)
                            {
                                lstProblemError.Add(sTmpRes.Error.ErrorMsg);
                            }
                        }
                    }
                }
                else
                {
                    lstProblemError.Add(sSinglePageID + ": Page-Objekt konnte nicht erstellt werden.");
                }
            }

            if (!string.IsNullOrWhiteSpace(sPageErrMsgFlag))
            {
                oRetVal.Result = null;
                oRetVal.Error = new CManageError(sPageErrMsgFlag);
                return oRetVal;
            }

            return oRetVal;
        }


        /// <summary>
        /// Reads one page: its position, its main file (ART 0) with name, extension, time and size,
        /// the creator's full name, and the IDs of its text (ART 1) and annotation (ART 4) files.
        /// Missing text or annotation IDs become 'Keine'. An empty ID, a missing row or any
        /// exception returns null.
        /// </summary>
        public CPageDescriptionInfo GetPageDescriptionInfo(string sPageId)
        {
            ThrowIfNotAuthorized();

            CPageDescriptionInfo oReturnVal = null;

            if (string.IsNullOrEmpty(sPageId))
            {
                return null;
            }

            string strSql = @"
select SYS_DMS_PAGES.SYS_ID as PAGE_SYS_ID
,SYS_DMS_PAGES.HEFT_ID as HEFT_ID
,SYS_DMS_PAGES.POS as POS
,d.SYS_ID as DOC_SYS_ID
,d.DATEINAME as DOC_DATEINAME
,d.EXTENSION as DOC_EXTENSION
,d.ERSTELLT as DOC_ERSTELLT
,d.FILESIZE as DOC_FILESIZE
,b.FULLNAME as DOC_ERSTELLER
,t.SYS_ID as TXT_SYS_ID
,a.SYS_ID as ANNO_SYS_ID
from SYS_DMS_PAGES
LEFT JOIN SYS_DMS_DOC d ON d.PAGE_ID = SYS_DMS_PAGES.SYS_ID and d.ART = 0
left join BEN_FULLNAME b on b.KUERZEL = d.ERSTELLER
LEFT JOIN SYS_DMS_DOC t ON t.PAGE_ID = SYS_DMS_PAGES.SYS_ID and t.ART = 1
LEFT JOIN SYS_DMS_DOC a ON a.PAGE_ID = SYS_DMS_PAGES.SYS_ID and a.art = 4
WHERE SYS_DMS_PAGES.SYS_ID = ?;
";


            OdbcDataReader sqlreader = null;
            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                OdbcCommand odbcCommand = new OdbcCommand(strSql, _OdbcCon);
                odbcCommand.Parameters.AddWithValue("", sPageId);

                sqlreader = odbcCommand.ExecuteReader();

                if (sqlreader.Read())
                {
                    oReturnVal = new CPageDescriptionInfo() { SYS_ID = sPageId };

                    int nTmpPos = -1;
                    // A position that does not parse leaves POS at the value the new object had.
                    if (int.TryParse(sqlreader["POS"].ToString(), out nTmpPos))
                    {
                        oReturnVal.POS = nTmpPos;
                    }

                    oReturnVal.PDOC_ID = sqlreader["DOC_SYS_ID"].ToString();
                    oReturnVal.PDOC_NAME = sqlreader["DOC_DATEINAME"].ToString();
                    oReturnVal.PDOC_EXTENSION = sqlreader["DOC_EXTENSION"].ToString();
                    oReturnVal.PDOC_CREATOR = sqlreader["DOC_ERSTELLER"].ToString();
                    DateTime tmpCreateDatetim = DateTime.Now;
                    // A NULL or unparsable creation time falls back to now. Either way it is
                    // formatted as dd.MM.yyyy HH:mm.
                    if (!DateTime.TryParse(sqlreader["DOC_ERSTELLT"].ToString(), out tmpCreateDatetim))
                    {
                        tmpCreateDatetim = DateTime.Now;
                    }
                    oReturnVal.PDOC_CREATE_DATATIME =
                        tmpCreateDatetim.ToString("dd.MM.yyyy HH:mm");

                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("DOC_FILESIZE")))
                    {
                        if (int.TryParse(sqlreader["DOC_FILESIZE"].ToString(), out nTmpPos))
                        {
                            // The size is shown in whole kilobytes by integer division, so 5000
                            // bytes gives '4 KB' and anything under 1024 bytes gives '0 KB'.
                            oReturnVal.PDOC_SIZE_KB = string.Format("{0} KB", (nTmpPos / 1024).ToString());
                        }
                    }

                    // Both NULL and empty IDs become 'Keine'. GetRealTreeNodes treats that value
                    // as 'no such file'.
                    oReturnVal.PTXT_ID = (!sqlreader.IsDBNull(sqlreader.GetOrdinal("TXT_SYS_ID")) && !string.IsNullOrEmpty(sqlreader["TXT_SYS_ID"].ToString()))
                        ? sqlreader["TXT_SYS_ID"].ToString() : "Keine";

                    oReturnVal.PANNO_ID = (!sqlreader.IsDBNull(sqlreader.GetOrdinal("ANNO_SYS_ID")) && !string.IsNullOrEmpty(sqlreader["ANNO_SYS_ID"].ToString()))
                        ? sqlreader["ANNO_SYS_ID"].ToString() : "Keine";



                }

                sqlreader.Close();
            }
            catch (Exception ex)
            {
                oReturnVal = null;
            }
            finally
            {
                if (sqlreader != null && sqlreader.IsClosed != true)
                {
                    sqlreader.Close();
                }
            }

            return oReturnVal;
        }

        /// <summary>
        /// Reads one document: its name, its creation time as MODIFY_DATE, the creator's full name,
        /// the four status values, its archive ID and its page count. Status values that are NULL
        /// or do not parse keep their defaults. A missing archive ID becomes 'Keine'. An empty ID,
        /// a missing row or any exception returns null.
        /// </summary>
        public CDocumentDescriptionInfo GetDocDescriptionInfo(string sDocId)
        {
            ThrowIfNotAuthorized();

            CDocumentDescriptionInfo oReturnVal = null;

            if (string.IsNullOrEmpty(sDocId))
            {
                return null;
            }

            // COUNT(sdp.HEFT_ID) counts only joined pages, so a document without pages reports 0
            // rather than 1.
            string strSql = @"
select sdh.ID
      ,sdh.NAME
      ,sdh.STAT_ARC
      ,sdh.STAT_EXP_FIBU
      ,sdh.STAT_EXP_DMS
      ,sdh.STAT_GESP
      ,sdh.ERSTELLT
      ,b.FULLNAME
      ,sdh.ARCHIVID
      ,count(sdp.HEFT_ID) as PAGE_COUNT
      
  from SYS_DMS_HEFT sdh
  left join SYS_DMS_PAGES sdp on (sdh.ID = sdp.HEFT_ID)
  left join BEN_FULLNAME b on b.KUERZEL = sdh.ERSTELLER
  where ID = ?
  group by 
    sdh.ID
      ,sdh.NAME      
      ,sdh.STAT_ARC
      ,sdh.STAT_EXP_FIBU
      ,sdh.STAT_EXP_DMS
      ,sdh.STAT_GESP      
      ,sdh.ERSTELLT
      ,b.FULLNAME
      ,sdh.ARCHIVID
;";


            OdbcDataReader sqlreader = null;
            try
            {

                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                OdbcCommand odbcCommand = new OdbcCommand(strSql, _OdbcCon);
                odbcCommand.Parameters.AddWithValue("", sDocId);

                sqlreader = odbcCommand.ExecuteReader();

                if (sqlreader.Read())
                {
                    oReturnVal = new CDocumentDescriptionInfo() { SYS_ID = sDocId };
                    oReturnVal.NAME = sqlreader["NAME"].ToString();

                    DateTime tmpMoifDate = DateTime.Now;
                    // MODIFY_DATE is set only for a non-NULL ERSTELLT that parses; otherwise it
                    // keeps its default.
                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("ERSTELLT")) && DateTime.TryParse(sqlreader["ERSTELLT"].ToString(), out tmpMoifDate))
                    {
                        oReturnVal.MODIFY_DATE = tmpMoifDate.ToString("dd.MM.yyyy HH:mm");
                    }
                    oReturnVal.CREATOR = sqlreader["FULLNAME"].ToString();
                    int nTmpCount = 0;
                    if (int.TryParse(sqlreader["PAGE_COUNT"].ToString(), out nTmpCount))
                    {
                        oReturnVal.PAGE_COUNT = nTmpCount;
                    }

                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("STAT_EXP_FIBU")) && int.TryParse(sqlreader["STAT_EXP_FIBU"].ToString(), out nTmpCount))
                    {
                        oReturnVal.EXPORT_FIBU_STATE = nTmpCount;
                    }

                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("STAT_EXP_DMS")) && int.TryParse(sqlreader["STAT_EXP_DMS"].ToString(), out nTmpCount))
                    {
                        oReturnVal.EXPORT_DMS_STATE = nTmpCount;
                    }


                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("STAT_GESP")) && int.TryParse(sqlreader["STAT_GESP"].ToString(), out nTmpCount))
                    {
                        oReturnVal.LOCK_STATE = nTmpCount;
                    }

                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("STAT_ARC")) && int.TryParse(sqlreader["STAT_ARC"].ToString(), out nTmpCount))
                    {
                        oReturnVal.ARCHIVE_STATE = nTmpCount;
                    }

                    oReturnVal.ARCHIVE_ID = (!sqlreader.IsDBNull(sqlreader.GetOrdinal("ARCHIVID")) && !string.IsNullOrEmpty(sqlreader["ARCHIVID"].ToString())) ? sqlreader["ARCHIVID"].ToString() : "Keine";
                }

                sqlreader.Close();
            }
            catch (Exception ex)
            {
                oReturnVal = null;
            }
            finally
            {
                if (sqlreader != null && sqlreader.IsClosed != true)
                {
                    sqlreader.Close();
                }
            }

            return oReturnVal;
        }

        /// <summary>
        /// Abfrage aller für die Folder-Detailinfo wichtigen Werte aus der Datenbank
        /// </summary>
        /// <param name="sFolderId"></param>
        /// <returns></returns>
        public CFolderDescriptionInfo GetFolderDescriptionInfo(string sFolderId)
        {
            // Folder counts come from two extra queries on the same command after the reader is
            // closed. The single bound folder ID stays in place for both.
            ThrowIfNotAuthorized();

            if (string.IsNullOrEmpty(sFolderId))
            {
                return null;
            }

            CFolderDescriptionInfo oReturnVal = null;

            string strSql = @"
select ID      
      ,sm.NAME      
      ,ERSTELLT
      ,b.FULLNAME
      ,FolderType
      ,PROJEKTNR
from SYS_MAPPEN sm
left join BEN_FULLNAME b on b.KUERZEL = sm.ERSTELLER
where  ID = ?
;";

            OdbcCommand cmdMain = null;
            OdbcDataReader sqlreader = null;
            object oTmpObj = null;
            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                cmdMain = new OdbcCommand(strSql, _OdbcCon);
                cmdMain.Parameters.AddWithValue("", sFolderId);
                sqlreader = cmdMain.ExecuteReader();

                if (sqlreader.Read())
                {
                    oReturnVal = new CFolderDescriptionInfo() { SYS_ID = sFolderId };
                    oReturnVal.NAME = sqlreader["NAME"].ToString();
                    DateTime tmpModifyData = DateTime.Now;
                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("ERSTELLT")) && DateTime.TryParse(sqlreader["ERSTELLT"].ToString(), out tmpModifyData))
                    {
                        oReturnVal.MODIFY_DATE = tmpModifyData.ToString("dd.MM.yyyy HH:mm");
                    }
                    oReturnVal.CREATOR = sqlreader["FULLNAME"].ToString();

                }

                sqlreader.Close();

                if (oReturnVal != null)
                {

                    // A count is kept only when ExecuteScalar returns int or long. Any other
                    // numeric type leaves DOC_COUNT at its default.
                    cmdMain.CommandText = "select COUNT(*) from SYS_DMS_HEFT where MAPPEN_ID = ?";
                    oTmpObj = cmdMain.ExecuteScalar();
                    if (oTmpObj is int || oTmpObj is long)
                    {
                        oReturnVal.DOC_COUNT = Convert.ToInt32(oTmpObj);
                    }

                    // The WHERE on sdh.MAPPEN_ID drops pages without a document, so only pages of
                    // documents in this folder are counted.
                    cmdMain.CommandText = @"
select COUNT(*) from SYS_DMS_PAGES sdp 
left join SYS_DMS_HEFT sdh on (sdh.ID = sdp.HEFT_ID)
where sdh.MAPPEN_ID = ?;
";
                    oTmpObj = cmdMain.ExecuteScalar();
                    if (oTmpObj is int || oTmpObj is long)
                    {
                        oReturnVal.PAGE_COUNT = Convert.ToInt32(oTmpObj);
                    }
                }




            }
            catch (Exception ex)
            {
                oReturnVal = null;
            }
            finally
            {
                if (sqlreader != null && sqlreader.IsClosed != true)
                {
                    sqlreader.Close();
                }
            }

            return oReturnVal;
        }

        /// <summary>
        /// Reads one stack: its name, creation time, creator and type, followed by folder, document
        /// and page counts. All three count queries reuse the one bound stack ID. An empty ID, a
        /// missing row or any exception returns null.
        /// </summary>
        public CStackDescriptionInfo GetStackDescriptionInfo(string sStackId)
        {
            ThrowIfNotAuthorized();

            if (string.IsNullOrEmpty(sStackId))
            {
                return null;
            }

            CStackDescriptionInfo oReturnVal = null;

            string strSql = @"
select ID, ss.NAME, ERSTELLT, b.FULLNAME , ART
 from SYS_STAPEL ss
 left join BEN_FULLNAME b on b.KUERZEL = ss.ERSTELLER
 where ID =  ?
";



            OdbcCommand cmdMain = null;
            OdbcDataReader sqlreader = null;
            object oTmpObj = null;
            try
            {
                if (_OdbcCon.State != System.Data.ConnectionState.Open) _OdbcCon.Open();

                cmdMain = new OdbcCommand(strSql, _OdbcCon);
                cmdMain.Parameters.AddWithValue("", sStackId);
                sqlreader = cmdMain.ExecuteReader();

                if (sqlreader.Read())
                {
                    oReturnVal = new CStackDescriptionInfo() { SYS_ID = sStackId };
                    oReturnVal.NAME = sqlreader["NAME"].ToString();
                    DateTime tmpModifyData = DateTime.Now;
                    if (!sqlreader.IsDBNull(sqlreader.GetOrdinal("ERSTELLT")) && DateTime.TryParse(sqlreader["ERSTELLT"].ToString(), out tmpModifyData))
                    {
                        oReturnVal.MODIFY_DATE = tmpModifyData.ToString("dd.MM.yyyy HH:mm");
                    }
                    oReturnVal.CREATOR = sqlreader["FULLNAME"].ToString();
                    // ART is parsed as a Stapel.StackTypes name or number. A numeric value parses
                    // even when it is undefined and is stored as that number. Empty or unknown
                    // text throws, and the catch then turns the whole result into null.
                    oReturnVal.TYPE = System.Enum.Parse(typeof(Stapel.StackTypes)
                        , sqlreader["ART"].ToString()).ToString();
                }

                sqlreader.Close();

                if (oReturnVal != null)
                {

                    // The counts are taken only after a row was read, so a missing stack does not
                    // cost three further queries.
                    cmdMain.CommandText = @"
select COUNT(*) 
 from SYS_MAPPEN where STAPEL_ID = ?;";
                    oTmpObj = cmdMain.ExecuteScalar();
                    if (oTmpObj is int || oTmpObj is long)
                    {
                        oReturnVal.FOLDER_COUNT = Convert.ToInt32(oTmpObj);
                    }

                    // Documents are counted through their folder's STAPEL_ID. A document whose
                    // folder is missing falls out under the WHERE.
                    cmdMain.CommandText = @"
select COUNT(*) 
from SYS_DMS_HEFT sdh left join SYS_MAPPEN sm on sdh.MAPPEN_ID = sm.ID
where sm.STAPEL_ID = ?;";
                    oTmpObj = cmdMain.ExecuteScalar();
                    if (oTmpObj is int || oTmpObj is long)
                    {
                        oReturnVal.DOC_COUNT = Convert.ToInt32(oTmpObj);
                    }

                    // Pages are counted through document and folder. The WHERE on sm.STAPEL_ID
                    // makes both left joins behave like inner joins.
                    cmdMain.CommandText = @"
 select COUNT(*)
 from SYS_DMS_PAGES sdp 
 left join SYS_DMS_HEFT sdh on (sdh.ID = sdp.HEFT_ID)
 left join SYS_MAPPEN sm on (sm.ID = sdh.MAPPEN_ID) 
 where  sm.STAPEL_ID = ?;";
                    oTmpObj = cmdMain.ExecuteScalar();
                    if (oTmpObj is int || oTmpObj is long)
                    {
                        oReturnVal.PAGE_COUNT = Convert.ToInt32(oTmpObj);
                    }
                }




            }
            catch (Exception ex)
            {
                oReturnVal = null;
            }
            finally
            {
                if (sqlreader != null && sqlreader.IsClosed != true)
                {
                    sqlreader.Close();
                }
            }

            return oReturnVal;
        }
    }
}
