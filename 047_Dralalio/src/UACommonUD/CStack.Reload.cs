/*
 * Rebuilds this stack's tree of folders, documents and pages from one joined query whose rows
 * arrive sorted by folder, document and page. Each row is compared with the IDs of the row before
 * it to decide whether a new folder, document or page starts, and the row's file columns fill a
 * slot on the current page. Pages that end up without a main document file are collected during
 * the load and handled in `finally`: the document row is flagged in the database, the gap is
 * logged, and an error placeholder file is attached. SplitDocument separately moves each page
 * after the first item of a document into its own new document in the same folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UAManagement;
using Dralalio.Context;
using UAManagement.Capture;
using System.Data.Odbc;
using Dralalio.Common;
using UAManagement.Jobs;
using UAManagement.Helpers;
using common_cs;
using UAManagement.Logging;

namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        #region Methods

        /// <summary>
        /// Stack wird aus der DB geladen
        /// </summary>
        public void Reload()
        {
            // Messages are suppressed while the structure is rebuilt and cleared again in finally,
            // also when the load throws.
            SuspressMessage = true;
            // Created only when the first page without a main document file turns up, so it stays
            // null on a complete load and the `finally` block skips the repair step.
            List<CPage> pagesToDestruct = null;
            try
            {
                // Datenbankverbindung auf machen
                OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
                // If the connection cannot open, the caller gets only this fixed message.
                try
                {
                    conn.Open();

                }
                catch (Exception ex)
                {
                    throw new Exception("StackManager : \n\nKonnte Verbindung zur Datenbank nicht herstellen.");
                }

                // One row per file record of each page. A folder with no documents still yields
                // one row whose document and page columns are null. The loop below depends on the
                // ORDER BY keeping each folder's, document's and page's rows next to each other.
                // The chain and e-invoice subqueries use DISTINCT so that each document ID matches
                // at most one row from them.
                string strSQL = @"SELECT 
	            SYS_MAPPEN.ID as MAPPEN_ID
	            ,SYS_MAPPEN.STAPEL_ID as MAPPEN_STAPEL_ID 
	            ,SYS_MAPPEN.NAME as MAPPEN_NAME
	            ,SYS_MAPPEN.POS as MAPPEN_POS
	            ,SYS_MAPPEN.ERSTELLT as MAPPE_ERSTELLT
	            ,SYS_MAPPEN.ERSTELLER as MAPPEN_ERSTELLER
                ,SYS_MAPPEN.FolderType as MAPPEN_TYPE
                ,SYS_MAPPEN.INFO as MAPPEN_INFO
,SYS_MAPPEN.ARO as MAPPEN_ARO
,SYS_MAPPEN.WORKING_JOB_ID as MAPPEN_WORKING_JOB_ID
,SYS_MAPPEN.ERROR_FLAG as MAPPEN_ERROR_FLAG
	            ,SYS_DMS_HEFT.ID as HEFT_ID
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
                ,SYS_DMS_HEFT.PROJEKTNR as HEFT_PROJEKTNR
                ,SYS_DMS_HEFT.READ_ONLY as HEFT_READ_ONLY
                ,SYS_DMS_HEFT.LOCKED as HEFT_LOCKED
                ,SYS_DMS_HEFT.LOCK_TIME as HEFT_LOCK_TIME
                ,SYS_DMS_HEFT.DOCFIX as HEFT_DOCFIX
                ,SYS_DMS_HEFT.SEPA_STATE as HEFT_SEPA_STATE
                ,SYS_DMS_HEFT.WF_BEGIN_ARCHIVID as HEFT_WF_BEGIN_ARCHIVID
                ,SYS_DMS_HEFT.WF_END_ARCHIVID as HEFT_WF_END_ARCHIVID
                ,SYS_DMS_HEFT.WORKING_JOB_ID as HEFT_WORKING_JOB_ID
                ,SYS_DMS_HEFT.WF_HAS_USERNOTE as HEFT_WF_HAS_USERNOTE
                ,SYS_DMS_HEFT.RG_ART as HEFT_ART
                ,scd.PREDECESSOR as HEFT_HAS_CHAIN
                ,kosit.COUNT_ERRORS as KERR
                ,kosit.COUNT_WARNINGS as KWARN
                ,xranno.DOC_UID as HEFT_HAS_ERANNO
                ,SYS_DMS_HEFT.GMI_UID as HEFT_GMI_GUID
	            , SYS_DMS_PAGES.SYS_ID as PAGE_ID
	            , SYS_DMS_PAGES.HEFT_ID as DOC_HEFT_ID
	            ,SYS_DMS_PAGES.POS as DOC_SEITE  
                ,SYS_DMS_PAGES.ORGINAL as DOC_ORIGINID  
	            ,SYS_DMS_DOC.SYS_ID as DOC_ID
	            ,SYS_DMS_DOC.VERSION as DOC_VERSION
	            ,SYS_DMS_DOC.ARO as DOC_ARO
	            ,SYS_DMS_DOC.SEG as DOC_SEG
	            ,SYS_DMS_DOC.OFFS as DOC_OFFS
	            ,SYS_DMS_DOC.ART as DOC_ART
	            ,SYS_DMS_DOC.LO_ID as DOC_LO_ID
	            ,SYS_DMS_DOC.DATEINAME as DOC_DATEINAME
	            ,SYS_DMS_DOC.MD5 as DOC_MD5
	            ,SYS_DMS_DOC.EXTENSION as DOC_EXTENSION
	            ,SYS_DMS_DOC.ERSTELLT as DOC_ERSTELLT
	            ,SYS_DMS_DOC.FILESIZE as DOC_FILESIZE
	            ,SYS_DMS_DOC.ERSTELLER as DOC_ERSTELLER
                ,SYS_DMS_DOC.PAGE_ID as DOC_PAGEID 
	            ,SYS_LO_ART.SYS_ID as LO_ART_SYS_ID
	            ,SYS_LO_ART.NAME as LO_ART_NAME
	            ,SYS_LO_ART.BESCHREIBUNG as LO_ART_BESCHREIBUNG
	            ,SYS_LO_ART.PATH as LO_ART_PATH
	            ,SYS_LO_ART.Kuerzel as LO_ART_Kuerzel
	            ,SYS_LO_ART.PWD as LO_ART_PWD
	            ,SYS_LO_ART.IP as LO_ART_IP
	            ,SYS_LO_ART.PORT as LO_ART_PORT
	            ,SYS_LO_ART.BINDING as LO_ART_BINDING
	            ,SYS_LO_ART.TYP as LO_ART_TYP
	            ,SYS_LO_ART.Archiv as LO_ART_Archiv
	            ,SYS_LO_ART.MODUL as LO_ART_MODUL  
	            ,SYS_LAGERORTE.LO_ID as LAGERORTE_LO_ID
	            ,SYS_LAGERORTE.PATH as LAGERORTE_PATH
	            ,SYS_LAGERORTE.NAME as LAGERORTE_NAME
	            ,SYS_LAGERORTE.SEGSIZE as LAGERORTE_SEGSIZE
	            ,SYS_LAGERORTE.LO_ART_ID as LAGERORTE_LO_ART_ID
	            ,SYS_LAGERORTE.ZUS_INFO1 as LAGERORTE_ZUS_INFO1
            FROM SYS_MAPPEN 
                LEFT JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
                LEFT JOIN SYS_DMS_PAGES ON SYS_DMS_HEFT.ID = SYS_DMS_PAGES.HEFT_ID
                LEFT JOIN SYS_DMS_DOC ON SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID
                LEFT JOIN SYS_LAGERORTE ON SYS_DMS_DOC.LO_ID = SYS_LAGERORTE.LO_ID
                LEFT JOIN SYS_LO_ART ON SYS_LAGERORTE.LO_ART_ID = SYS_LO_ART.SYS_ID
                LEFT JOIN (select distinct  PREDECESSOR from SYS_CHAIN_DOCUMENTS ) as scd on (SYS_DMS_HEFT.ID = scd.PREDECESSOR)
                left join SYS_KOSIT_VALIDATION_INDEX as kosit on (SYS_DMS_HEFT.ID = kosit.HEFT_ID) 
                left join (SELECT DISTINCT SYS_XRECH_POSITIONS.UID AS DOC_UID FROM SYS_XRECH_ANNO INNER JOIN SYS_XRECH_POSITIONS ON (SYS_XRECH_ANNO.X_RECH_POSITION_ID = SYS_XRECH_POSITIONS.ID)) as xranno on (xranno.DOC_UID = SYS_DMS_HEFT.ID )
            WHERE SYS_MAPPEN.STAPEL_ID = ?
            ORDER BY SYS_MAPPEN.POS, SYS_MAPPEN.ID, SYS_DMS_HEFT.POS, SYS_DMS_HEFT.ID,  SYS_DMS_PAGES.POS, SYS_DMS_PAGES.SYS_ID";

                // Counts rows over the same base joins, without the chain, validation and
                // annotation joins. The count only decides whether a progress bar is shown.
                // Because of the GROUP BY, a stack without folders returns no row at all.
                string strSqlCount = @"SELECT COUNT(SYS_MAPPEN.STAPEL_ID) AS anzahl
FROM         SYS_MAPPEN LEFT OUTER JOIN
                      SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID LEFT OUTER JOIN
                      SYS_DMS_PAGES ON SYS_DMS_HEFT.ID = SYS_DMS_PAGES.HEFT_ID LEFT OUTER JOIN
                      SYS_DMS_DOC ON SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID LEFT OUTER JOIN
                      SYS_LAGERORTE ON SYS_DMS_DOC.LO_ID = SYS_LAGERORTE.LO_ID LEFT OUTER JOIN
                      SYS_LO_ART ON SYS_LAGERORTE.LO_ART_ID = SYS_LO_ART.SYS_ID
WHERE     (SYS_MAPPEN.STAPEL_ID = ?)
GROUP BY SYS_MAPPEN.STAPEL_ID";
                OdbcCommand cmd4cnt = new OdbcCommand(strSqlCount, conn);
                // ODBC binds `?` placeholders by position, so the parameter name is empty. A null
                // Guid is bound as an empty string.
                cmd4cnt.Parameters.AddWithValue("", this.Guid ?? string.Empty);
                var i4cnt = cmd4cnt.ExecuteScalar();
                int nItemCnt = 0;
                // A missing result (no rows) or a value that is not an integer counts as 0. For
                // example, a stack with 150 joined rows gets nItemCnt 150 and shows no progress
                // bar.
                if (i4cnt == null || !Int32.TryParse(i4cnt.ToString(), out nItemCnt)) nItemCnt = 0;


                // If the query fails, the full text of the original exception is wrapped into the
                // new message.
                OdbcCommand cmd = null;
                OdbcDataReader rdr = null;
                try
                {
                    //Abfrage wird an die Datenbank gesand
                    cmd = new OdbcCommand(strSQL, conn);
                    cmd.Parameters.AddWithValue("", this.Guid ?? string.Empty);
                    rdr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    throw new Exception("CStack::ReloadStack : \n\n" + ex.ToString());
                }

                // Rebuilt on every reload. It collects working-job IDs from JOB_WORKING folders
                // and from documents that have a WORKING_JOB_ID.
                _ListWorkingAutoJobsFunc = new List<AutoJobInfo>();
                // IDs of the previous row. They start empty so that the first row with a non-empty
                // ID always opens a new node.
                String mappen_id = "";
                String heft_Id = "";
                String pageSysId = "";
                // The progress bar is used only when more than 200 rows are expected; for example,
                // 201 rows show it and 200 do not.
                int cProgressBarLimit = 200;
                if (nItemCnt > cProgressBarLimit)
                    if (_SystemContext.Resources != null)
                        if (_SystemContext.Resources.ProgressInfo != null)
                        {
                            _SystemContext.Resources.ProgressInfo.BarCount = 1;
                            _SystemContext.Resources.ProgressInfo.Start(0, nItemCnt, $"Stapel {Name} laden", true);
                        }


                // The existing folders are dropped before the rows are read, so the stack holds
                // only what the query returns.
                _collection.Clear();
                CFolder folder = null;
                CCapUDDocument heft = null;
                CCapUDDocument prevheft = null;
                CPage page = null;
                string progTxt = string.Empty;
                while (rdr.Read())
                {
                    if (nItemCnt > cProgressBarLimit)
                        if (_SystemContext.Resources != null)
                            if (_SystemContext.Resources.ProgressInfo != null)
                            {
                                // Steps once per row. progTxt is updated only after this call when
                                // a new folder starts, so the first row of a folder still shows
                                // the previous folder's name.
                                _SystemContext.Resources.ProgressInfo.Step(-1, progTxt, true);
                            }


                    // A new folder starts only when the ID differs from the previous row and is
                    // not empty. Later rows of the same folder skip this block.
                    if (mappen_id != rdr["MAPPEN_ID"].ToString() && !String.IsNullOrEmpty(rdr["MAPPEN_ID"].ToString()))
                    {
                        progTxt = rdr["MAPPEN_NAME"].ToString();
                        folder = new CFolder(rdr["MAPPEN_ID"].ToString(), rdr["MAPPEN_NAME"].ToString(), rdr["MAPPEN_STAPEL_ID"].ToString(), this.StackManager.ConvertINT32(rdr["MAPPEN_POS"].ToString(), -1), this, this.Modul);
                        folder.AutoOCR = AutoOCR;
                        folder.AutoAnalyse = AutoAnalyse;
                        folder.Ersteller = rdr["MAPPEN_ERSTELLER"].ToString();

                        // Enum.Parse throws on a null or unknown folder type, which aborts the
                        // whole reload.
                        folder.FolderType = (FolderTypes)Enum.Parse(typeof(FolderTypes), rdr["MAPPEN_TYPE"].ToString());
                        folder.ARO = rdr["MAPPEN_ARO"].ToString();
                        folder.WORKING_JOB_ID = rdr["MAPPEN_WORKING_JOB_ID"].ToString();
                        folder.INFO = rdr["MAPPEN_INFO"].ToString();
                        // A direct cast, so the column must come back as an int. A null value
                        // would throw here.
                        folder.ERROR_FLAG = (int)rdr["MAPPEN_ERROR_FLAG"];
                        if (folder.FolderType == FolderTypes.JOB_WORKING)
                        {
                            _ListWorkingAutoJobsFunc.Add(new AutoJobInfo() { NODE_TYPE = NodeType.MAPPE, WORKING_JOB_ID = folder.WORKING_JOB_ID });
                        }

                        this.Add(folder, true);
                    }
                    // Updated on every row so the comparison above always looks at the immediately
                    // preceding row.
                    mappen_id = rdr["MAPPEN_ID"].ToString();

                    // A new document starts when HEFT_ID changes and is not null. The folder-only
                    // rows of empty folders never reach this block.
                    if (heft_Id != rdr["HEFT_ID"].ToString() && !String.IsNullOrEmpty(rdr["HEFT_ID"].ToString()))
                    {
                        CDocumentData heftdata = new CDocumentData();

                        heftdata.ARCHIVID = rdr["HEFT_ARCHIVID"].ToString();

                        Int32 tmpIntHeft = 0;
                        // On failure TryParse sets the out value to 0, so any unparseable or null
                        // numeric column below becomes 0. tmpIntHeft is reused for several fields
                        // for this reason.
                        Int32.TryParse(rdr["HEFT_ERROR_FLAG"].ToString(), out tmpIntHeft);
                        heftdata.ERROR_FLAG = tmpIntHeft;
                        heftdata.ERSTELLER = rdr["HEFT_ERSTELLER"].ToString();
                        object hDt = rdr["HEFT_ERSTELLT"];
                        DateTime dt;
                        // If the creation date cannot be parsed, ERSTELLT keeps its default value.
                        if (DateTime.TryParse(hDt.ToString(), out dt))
                            heftdata.ERSTELLT = dt;

                        Int32 fromMulti = 0;
                        Int32.TryParse(rdr["HEFT_FROM_MULTITIFF"].ToString(), out fromMulti);
                        heftdata.FROM_MULTITIFF = fromMulti;
                        Int32.TryParse(rdr["HEFT_HAS_ALL_DATA"].ToString(), out tmpIntHeft);
                        heftdata.HAS_ALL_DATA = tmpIntHeft;
                        heftdata.ID = rdr["HEFT_ID"].ToString();
                        // The folder from the current or an earlier row of the same folder. The
                        // sort order guarantees this is the folder that owns the document.
                        heftdata.MAPPEN_ID = folder.Guid;
                        heftdata.NAME = rdr["HEFT_NAME"].ToString();
                        Int32.TryParse(rdr["HEFT_POS"].ToString(), out tmpIntHeft);
                        heftdata.POS = tmpIntHeft;
                        Int32.TryParse(rdr["HEFT_SIGNAL_STATE"].ToString(), out tmpIntHeft);
                        heftdata.SIGNAL_STATE = tmpIntHeft;
                        heftdata.STAPEL_ID = Guid;
                        Int32 tmpInt = 0;
                        Int32.TryParse(rdr["HEFT_STAT_ARC"].ToString(), out tmpInt);
                        heftdata.STAT_ARC = tmpInt;
                        Int32.TryParse(rdr["HEFT_STAT_EXP_DMS"].ToString(), out tmpInt);
                        heftdata.STAT_EXP_DMS = tmpInt;
                        Int32.TryParse(rdr["HEFT_STAT_EXP_FIBU"].ToString(), out tmpInt);
                        heftdata.STAT_EXP_FIBU = tmpInt;
                        Int32.TryParse(rdr["HEFT_STAT_GESP"].ToString(), out tmpInt);
                        heftdata.STAT_GESP = tmpInt;
                        heftdata.ZIELARO = rdr["HEFT_ZIELARO"].ToString();
                        // Only the exact string "1" counts as true. Null, "0" and any other value
                        // give false.
                        heftdata.READ_ONLY = rdr["HEFT_READ_ONLY"].ToString().Equals("1");
                        heftdata.DOCFIX = rdr["HEFT_DOCFIX"].ToString().Equals("1");
                        heftdata.PROJEKTNR = rdr["HEFT_PROJEKTNR"].ToString();
                        heftdata.LOCKED = rdr["HEFT_LOCKED"].ToString();
                        heftdata.WF_BEGIN_ARCHIVID = rdr["HEFT_WF_BEGIN_ARCHIVID"].ToString();
                        heftdata.WF_END_ARCHIVID = rdr["HEFT_WF_END_ARCHIVID"].ToString();
                        heftdata.LOCK_TIME = null;
                        // A lock time that is not null but cannot be cast to DateTime is silently
                        // ignored, so LOCK_TIME stays null.
                        if (rdr["HEFT_LOCK_TIME"] != DBNull.Value)
                        {
                            try
                            {
                                heftdata.LOCK_TIME = (DateTime?)rdr["HEFT_LOCK_TIME"];
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        // In the DatCap module, a document that is writable and whose target
                        // archive the user cannot access is forced read-only and given STAT_GESP
                        // 1. This happens only in memory, after the values have been read.
                        if (!heftdata.READ_ONLY && !string.IsNullOrEmpty(heftdata.ZIELARO))
                        {
                            if (Modul == UniarchModul.DatCap)
                            {
                                if (!_UserContext.Data.UserAccessibleCapAROs.ContainsKeyNonCasesensitive(heftdata.ZIELARO))
                                {
                                    heftdata.STAT_GESP = 1;
                                    heftdata.READ_ONLY = true;

                                }
                            }
                        }

                        Int32.TryParse(rdr["HEFT_SEPA_STATE"].ToString(), out tmpInt);
                        heftdata.SEPA_STATE = tmpInt;
                        heftdata.WORKING_JOB_ID = rdr["HEFT_WORKING_JOB_ID"].ToString();
                        // The chain subquery returns a value only when this document appears as a
                        // predecessor, so a non-null column means the document has a successor.
                        heftdata.HAS_CHAIN = !rdr.IsDBNull(rdr.GetOrdinal("HEFT_HAS_CHAIN"));
                        heftdata.HAS_ERANNO = !rdr.IsDBNull(rdr.GetOrdinal("HEFT_HAS_ERANNO"));

                        Int32.TryParse(rdr["HEFT_GMI_GUID"].ToString(), out tmpInt);
                        heftdata.GMI_UID = tmpInt;

                        // True only when the column is present and exactly 1. Null or any other
                        // number gives false.
                        heftdata.WF_HAS_USERNOTE = (rdr["HEFT_WF_HAS_USERNOTE"] == System.DBNull.Value ? 0 : (int)rdr["HEFT_WF_HAS_USERNOTE"] == 1 ? 1 : 0) ==1;

                        // A null RG_ART defaults to DocContainerArt.STANDARD.
                        heftdata.ART = rdr["HEFT_ART"] == System.DBNull.Value ? DocContainerArt.STANDARD : (DocContainerArt)rdr["HEFT_ART"];
                        // The validation columns are null when there is no validation index row,
                        // and in that case the counts keep their defaults.
                        if (rdr["KERR"] != System.DBNull.Value)
                            heftdata.KositCountErr = (int)rdr["KERR"];
                        if (rdr["KWARN"] != System.DBNull.Value)
                            heftdata.KositCountWarn = (int)rdr["KWARN"];

                        if (!String.IsNullOrEmpty(heftdata.WORKING_JOB_ID))
                            _ListWorkingAutoJobsFunc.Add(new AutoJobInfo() { NODE_TYPE = NodeType.HEFTUNG, WORKING_JOB_ID = heftdata.WORKING_JOB_ID });

                        heft = new CCapUDDocument(heftdata, folder, this.Modul, AutoOCR, AutoAnalyse);
                        // Reset so that the first page row of this document is always recognised
                        // as a new page.
                        pageSysId = "";
                        folder.Add(heft, true);
                    }
                    heft_Id = rdr["HEFT_ID"].ToString();



                    if (pageSysId != rdr["PAGE_ID"].ToString() && !String.IsNullOrEmpty(rdr["PAGE_ID"].ToString()))
                    {
                        CPageData pageData = new CPageData();
                        int iVal = -1;
                        bool isOkPosVal = Int32.TryParse(rdr["DOC_SEITE"].ToString(), out iVal);
                        // A page whose position is not an integer aborts the whole reload with
                        // both IDs in the message.
                        if (!isOkPosVal)
                            throw new Exception($"Fehler beim Initialisieren von der Seitenreihenfolge.\n\nPageId : {rdr["PAGE_ID"].ToString()}\nHeftId : {rdr["HEFT_ID"].ToString()}");
                        pageData.POS = iVal;
                        pageData.HEFT_ID = rdr["HEFT_ID"].ToString();
                        pageData.SYS_ID = rdr["PAGE_ID"].ToString();
                        pageSysId = rdr["PAGE_ID"].ToString();

                        pageData.ORGINAL = rdr["DOC_ORIGINID"].ToString();

                        // Before the next page is created, the previous page is checked. Its rows
                        // are complete by now, so a missing DocFile means no ART 0 row came.
                        // prevheft, not heft, is flagged because at a document boundary the
                        // previous page belongs to the earlier document.
                        if (page != null)
                        {
                            if (page?.DocFile == null)
                            {
                                prevheft.ERROR_FLAG = 1;
                                if (pagesToDestruct == null) pagesToDestruct = new List<CPage>();
                                pagesToDestruct.Add(page);
                            }
                        }

                        // Created without file items. The file rows handled below fill its slots.
                        page = new CPage(this._SystemContext.Data.GetBaseSystemContext(),
                            pageData, null, null, null, null);


                        heft.Add(page, true);
                        // Remembers the owner of the page just added, for the missing-file check
                        // when the next page starts or after the loop.
                        prevheft = heft;
                    }



                    // Runs for every row that has a page, including the row that created it. Rows
                    // whose file columns are null fail the DOC_ART parse and attach nothing.
                    if (!String.IsNullOrEmpty(rdr["PAGE_ID"].ToString()) && !string.IsNullOrEmpty(rdr["DOC_Seite"].ToString()))
                    {
                        Int16 dokArt;
                        if (Int16.TryParse(rdr["DOC_ART"].ToString(), out dokArt))
                            if (!String.IsNullOrEmpty(rdr["DOC_ART"].ToString()))

                                switch (dokArt)
                                {
                                    // Art 0 is the main document file. It is the only slot checked
                                    // for the missing-page handling.
                                    case 0:
                                        CFileItemData dd = new CFileItemData();
                                        dd.SYS_ID = rdr["DOC_ID"].ToString();
                                        dd.DATEINAME = rdr["DOC_DATEINAME"].ToString();
                                        dd.MD5 = rdr["DOC_MD5"].ToString();
                                        dd.SYS_ID = rdr["DOC_ID"].ToString();
                                        dd.EXTENSION = rdr["DOC_EXTENSION"].ToString();
                                        // On failure DateTime.TryParse sets its out value to
                                        // DateTime.MinValue, so an unparseable date ends up as
                                        // MinValue rather than 1900-01-01. The same holds in the
                                        // other cases.
                                        DateTime erstDatoTmp1 = new DateTime(1900, 1, 1);
                                        DateTime.TryParse(rdr["DOC_ERSTELLT"].ToString(), out erstDatoTmp1);
                                        dd.ERSTELLT = erstDatoTmp1;
                                        dd.ART = 0;
                                        dd.ARO = rdr["DOC_ARO"].ToString();

                                        int intSize = 0;

                                        var parseOk = Int32.TryParse(rdr["DOC_FILESIZE"].ToString(), out intSize);
                                        // A missing or non-integer size is stored as 0.
                                        if (parseOk == false) dd.FILESIZE = 0; else dd.FILESIZE = intSize;
                                        dd.ERSTELLER = rdr["DOC_ERSTELLER"].ToString();
                                        page.DocFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), dd);

                                        break;
                                    // Art 1 fills the full-text slot, with the same size fallback
                                    // as art 0.
                                    case 1:
                                        CFileItemData ft = new CFileItemData();
                                        ft.DATEINAME = rdr["DOC_DATEINAME"].ToString();
                                        ft.MD5 = rdr["DOC_MD5"].ToString();
                                        ft.SYS_ID = rdr["DOC_ID"].ToString();
                                        ft.EXTENSION = rdr["DOC_EXTENSION"].ToString();
                                        DateTime erstDatoTmp2 = new DateTime(1900, 1, 1);
                                        DateTime.TryParse(rdr["DOC_ERSTELLT"].ToString(), out erstDatoTmp2);
                                        ft.ERSTELLT = erstDatoTmp2;
                                        ft.ART = 1;

                                        int intSize4Txt = 0;

                                        var parseOk4Txt = Int32.TryParse(rdr["DOC_FILESIZE"].ToString(), out intSize4Txt);
                                        if (parseOk4Txt == false) ft.FILESIZE = 0; else ft.FILESIZE = intSize4Txt;
                                        ft.ERSTELLER = rdr["DOC_ERSTELLER"].ToString();
                                        page.FullTextFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), ft);

                                        break;
                                    // Art 2 fills the RDataFile slot. No file size is read for
                                    // this kind.
                                    case 2:
                                        CFileItemData rd = new CFileItemData();
                                        rd.DATEINAME = rdr["DOC_DATEINAME"].ToString();
                                        rd.MD5 = rdr["DOC_MD5"].ToString();
                                        rd.SYS_ID = rdr["DOC_ID"].ToString();
                                        rd.EXTENSION = rdr["DOC_EXTENSION"].ToString();
                                        DateTime erstDatoTmp3 = new DateTime(1900, 1, 1);
                                        DateTime.TryParse(rdr["DOC_ERSTELLT"].ToString(), out erstDatoTmp3);
                                        rd.ERSTELLT = erstDatoTmp3;
                                        rd.ART = 2;
                                        rd.ERSTELLER = rdr["DOC_ERSTELLER"].ToString();
                                        page.RDataFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), rd);
                                        break;
                                    // Art 3 fills the thumbnail slot, with the same size fallback
                                    // as art 0.
                                    case 3:
                                        CFileItemData tmp = new CFileItemData();
                                        tmp.ART = 3;
                                        tmp.DATEINAME = rdr["DOC_DATEINAME"].ToString();
                                        tmp.MD5 = rdr["DOC_MD5"].ToString();
                                        tmp.SYS_ID = rdr["DOC_ID"].ToString();
                                        tmp.EXTENSION = rdr["DOC_EXTENSION"].ToString();
                                        DateTime erstDatoTmp4 = new DateTime(1900, 1, 1);
                                        DateTime.TryParse(rdr["DOC_ERSTELLT"].ToString(), out erstDatoTmp4);
                                        tmp.ERSTELLT = erstDatoTmp4;
                                        int intSize4Thumb = 0;
                                        var parseOk4Thumb = Int32.TryParse(rdr["DOC_FILESIZE"].ToString(), out intSize4Thumb);
                                        if (parseOk4Thumb == false) tmp.FILESIZE = 0; else tmp.FILESIZE = intSize4Thumb;
                                        tmp.ERSTELLER = rdr["DOC_ERSTELLER"].ToString();
                                        page.ThumbFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), tmp);
                                        break;
                                    // Art 4 fills the annotation slot, again without a file size.
                                    // Any art value outside 0 to 4 is ignored.
                                    case 4:
                                        CFileItemData an = new CFileItemData();

                                        an.ART = 4;
                                        an.DATEINAME = rdr["DOC_DATEINAME"].ToString();
                                        an.MD5 = rdr["DOC_MD5"].ToString();
                                        an.SYS_ID = rdr["DOC_ID"].ToString();
                                        an.EXTENSION = rdr["DOC_EXTENSION"].ToString();
                                        DateTime erstDato = new DateTime(1900, 1, 1);
                                        DateTime.TryParse(rdr["DOC_ERSTELLT"].ToString(), out erstDato);
                                        an.ERSTELLT = erstDato;
                                        an.ERSTELLER = rdr["DOC_ERSTELLER"].ToString();
                                        page.AnnoFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), an);
                                        break;
                                }
                    }


                    // Updated on every row so consecutive file rows of the same page are not
                    // treated as new pages.
                    pageSysId = rdr["PAGE_ID"].ToString();
                }
                // The last page of the load is never followed by another page, so it gets the same
                // missing-file check here.
                if (page != null)
                {
                    if (page?.DocFile == null)
                    {
                        prevheft.ERROR_FLAG = 1;
                        if (pagesToDestruct == null) pagesToDestruct = new List<CPage>();
                        pagesToDestruct.Add(page);
                    }
                }
                rdr.Close();
                conn.Close();
              
            }
            catch (Exception ex1)
            {
                // Rethrown after the finally block below has run its repair and cleanup steps.
                throw ex1;
            }
            finally
            {

                // Runs even when the load threw, for the pages queued up to that point. One
                // connection serves all queued pages. Each page's document row is set to
                // ERROR_FLAG 1, the gap is logged, and an error placeholder is added as the page's
                // original file. An exception for one page is swallowed so the remaining pages are
                // still handled.
                if (pagesToDestruct?.Count > 0)
                {
                    using (OdbcConnection connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        connection.Open();
                        foreach (CPage page in pagesToDestruct)
                        {
                            try
                            {
                                string strUpd = $"update SYS_DMS_HEFT set ERROR_FLAG =? where ID=?";
                                using (OdbcCommand zuaktUpdDateCmd = new OdbcCommand(strUpd, connection))
                                {
                                    zuaktUpdDateCmd.Parameters.AddWithValue("", 1);
                                    zuaktUpdDateCmd.Parameters.AddWithValue("", page.Data.HEFT_ID);
                                    zuaktUpdDateCmd.ExecuteNonQuery();
                                }


                                CStackManager.LogMsg("Bei der Visualisierung der Heftung mit ID: " + page.Data.HEFT_ID + " wurde das Fehlen der darzustellenden Seite mit ID: " + page.Data.SYS_ID + " festgestellt!", UAManagement.Logging.LogEntryType.ERROR, _modul);
                                page.AddFileItem(CPage.GetERROR_PAGE_File(), UAManagement.DOK_ART.ORGINAL, "SU");
                            }
                            catch (Exception ex)
                            {
                            }

                        }
                    }
                }

                // Cleared here so it is reset whether or not the load succeeded.
                SuspressMessage = false;
                // Stop is called even when the progress bar was never started for a small batch,
                // and also when the load throws.
                if (_SystemContext.Resources != null)
                    if (_SystemContext.Resources.ProgressInfo != null)
                        _SystemContext.Resources.ProgressInfo.Stop();
            }

            // Reached only after a load without an exception. Listeners are told the stack's
            // content changed.
            IsStructLoaded = true;
            OnStackModified(new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid));

        }

        /// <summary>
        /// Gives every page after item 0 of the document its own new document, inserted at
        /// consecutive positions starting at the old document's position, and returns 0 in every
        /// case. For example, a document at position 3 with items 0 to 3 yields three new
        /// documents, created with positions 3, 4 and 5.
        /// </summary>
        public int SplitDocument(string strFolderUID, string strDocumentUID)
        {
            CCapUDDocument newHeft;
            CCapUDDocument oldHeft = GetDocumentFromID(strDocumentUID);
            int iPos = oldHeft.Pos;

            // The pages are collected first and moved afterwards, because MovePage changes
            // oldHeft.ItemCollection while the second loop runs.
            List<CPage> pagesToSplitted = new List<CPage>();
            List<String> pagesToSplittedGuids = new List<string>();

            for (int i = 1; i < oldHeft.ItemCollection.Count; i++)
            {
                pagesToSplitted.Add(oldHeft.ItemCollection[i] as CPage); // item 0 ist Fake-Seite
                pagesToSplittedGuids.Add((oldHeft.ItemCollection[i] as CPage).Data.SYS_ID);
            }

            // A document holding only item 0 has nothing to split, and the folder is left
            // untouched.
            if (pagesToSplittedGuids.Count == 0)
            {
                return 0;
            }




            CFolder parent = oldHeft.Parent as CFolder;
            // Paired with Update and EndUpdate after the loop, so the folder is refreshed once
            // rather than after every new document.
            parent.BeginUpdate();
            string docName = "";
            // New documents are named "Beleg" in BelegCap and "Dokument" in every other module.
            if (Modul == UniarchModul.BelegCap)
            {
                docName = "Beleg";
            }
            else docName = "Dokument";

            for (int i = 0; i < pagesToSplitted.Count; i++)
            {
                newHeft = new CCapUDDocument(null, docName, parent, _modul, iPos);

                parent.AddDocument(newHeft, iPos);

                // Each new document starts with a red signal and copies the folder's OCR and
                // analysis settings.
                newHeft.SignalLightState = ThumbSLightState.RED;
                newHeft.AutoAnalyse = parent.AutoAnalyse;
                newHeft.AutoOCR = parent.AutoOCR;
                // In BelegCap the target archive path uses the office number when it is positive,
                // and otherwise the client number, padded to eight digits. For example, 42 becomes
                // "00000042".
                if (this.Modul == UniarchModul.BelegCap)
                {
                    if (_MandantContext.Data.Kanzlei > 0)
                        newHeft.ZielARO = "Kanzlei:" + _MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                    else
                        newHeft.ZielARO = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                }



                // The page is looked up again in the old document by SYS_ID and moved to the end
                // of the new document, which is empty at this point.
                oldHeft.MovePage(oldHeft.GetPageFromID(pagesToSplitted[i].Data.SYS_ID), newHeft, newHeft.ItemCollection.Count + 1);

                iPos++;
            }


            parent.Update();
            parent.EndUpdate();

            return 0;
        }


        #endregion
    }
}
