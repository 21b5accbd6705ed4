/*
 * Resolves an archived document for a user and fills a list of per-page file records for one page
 * or all pages. AuthorizeDocAccess must run first: it checks the user's short code, finds the
 * document's HEFT_ID and stores it with that code. SetDocPageAccess(int) then picks a page, where
 * 0 means all pages and a positive number means one page. GetPageUnions reads the version and page
 * count from SYS_DOKUMENTE and calls the native v0HoleDokSilent under a static lock. It then
 * builds the records either from database rows or from an Index.dat list. Later calls rely on the
 * stored HEFT_ID and short code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dralalio;
using Dralalio.Common;
using System.Data.Odbc;
using System.IO;
using System.Threading;
using UAManagement.Helpers;
using UAWebCommon.Helpers;
using common_cs;
using Dralalio.UACommonUD.UADocPrinter;
using Dralalio.Context;
namespace UAWebCommon.DocAccess
{
    public class ArcPageUnionAccessor : DocPageUnionAccessor
    {
        /// <summary>
        /// HEFT_ID of the document that AuthorizeDocAccess resolved; null or empty makes
        /// GetPageUnions return DOC_NOT_EXIST.
        /// </summary>
        private string _DocHeftUID;
        /// <summary>
        /// User short code from the last successful AuthorizeDocAccess; the PDF printer and the
        /// index lookup use it.
        /// </summary>
        private string _Kuerzel;
        /// <summary>
        /// Page selector set by SetDocPageAccess(int): 0 takes every page, a positive value takes
        /// that page number. It starts at -1 until a page is chosen.
        /// </summary>
        private int _PageIndex = -1;

        /// <summary>
        /// Native fetch taking the HEFT_ID, the page index and one target directory per file kind;
        /// GetPageUnions treats any non-zero return as failure and always passes 1 for bSilence.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll")]
        private static extern int v0HoleDokSilent( string szUID, int nSeite, string szDokPath, string szTxtPath, string szThmbPath, string szAnnoPath,string szIdxPath,  int bSilence );
        /// <summary>
        /// ODBC connection string used by every query except the PDF option lookup.
        /// </summary>
        private string _sConn = null;
       

        /// <summary>
        /// Static lock object, so native fetches are serialized across all instances in the
        /// process, not just within one accessor.
        /// </summary>
        private static object SEG_ACCESS = new object();

             
        /// <summary>
        /// With no connection string given, a fresh connection context is initialised with null
        /// arguments and its ConnStrUD is used instead.
        /// </summary>
        public ArcPageUnionAccessor(string sConn = null)
        {

            if(sConn == null)
            {
                UAManagement.CConnectionContext con = new UAManagement.CConnectionContext();
                con.Init(null, null);
                _sConn = con.ConnStrUD;
            }
            else
            {
                _sConn = sConn;
            }
            
         

        }
        /// <summary>
        /// Returns OK with the records in pages, or an error code with pages left as an empty
        /// array; pages is only replaced just before OK. The directory arguments decide which file
        /// kinds are fetched and where their paths point. sTmp replaces sIdxDir for documents whose
        /// minimum version is not 1.
        /// </summary>
        public ReadDocPageResult GetPageUnions(out PAGE_UNION_EXT[] pages, string sTmp, string sDocDir = null, string sVTDir = null, string sThmbDir = null, string sAnnoDir = null, string sIdxDir = null)
        {
            pages = new PAGE_UNION_EXT[] { };
            if (String.IsNullOrEmpty(_DocHeftUID))
            {
                return ReadDocPageResult.DOC_NOT_EXIST;
            }
            using (OdbcConnection Con = new OdbcConnection(_sConn))
            {
                Con.Open();
                string sqlCmdString =
                    "select min(VERSION) as VERSION, max(SEITE) as P_COUNT from SYS_DOKUMENTE where HEFT_ID = ?";
                OdbcCommand Cmd = new OdbcCommand(sqlCmdString,
                                                  Con);
                // ODBC binds parameters by position, so the empty name is fine: the value fills
                // the single ? placeholder.
                Cmd.Parameters.AddWithValue("", _DocHeftUID);
                int nDocVers = -1;
                int nPageCount = 0;

                using (OdbcDataReader RecSet = Cmd.ExecuteReader())
                {
                    // An aggregate query normally yields one row even with no matches, so a
                    // missing row is reported as a database error rather than a missing document.
                    if (!RecSet.Read())
                    {
                        return ReadDocPageResult.DB_ERROR;
                    }
                   

                    // -1 is the fallback for both values; a VERSION of -1 is taken below as no
                    // document for this HEFT_ID.
                    nDocVers = CDbFunctions.ConvertDBValueSafe<int>(RecSet["VERSION"], -1, false);
                    nPageCount = CDbFunctions.ConvertDBValueSafe<int>(RecSet["P_COUNT"], -1, false);


                }
               



                if (nDocVers == -1)
                {
                    return ReadDocPageResult.DOC_NOT_EXIST;
                }

               
                // Only version-1 documents keep the caller's index directory; for all others the
                // index target becomes sTmp before the native call and the path building.
                if (nDocVers != 1)
                {
                    
                    sIdxDir = sTmp;
                }

                // Only an upper bound is checked: with a page count of 5, page 6 gives
                // PAGE_NOT_EXIST, while 0 passes and means all pages.
                if (_PageIndex > nPageCount)
                {
                    return ReadDocPageResult.PAGE_NOT_EXIST;
                }
                try
                {

                    // Segmenthole muss gesperrt werden, da es keine ReadOnly Lockings verarbeiten kann
                    // Dies war ein sehr schlecht umgesetztes MultiThreading Verhalten dieser DLL.
                    // Symptom war ein akzeptiertes Link, aber erst die zweite URLAnfrage hat funktioniert.
                    lock (SEG_ACCESS)
                    {
                        bool fetchFailed = false;
                        // The fetch runs on its own thread with a maximum stack size of 4194304
                        // bytes (4 MiB). An exception on that thread would not reach this method,
                        // so the delegate catches it and only sets fetchFailed.
                        Thread getDocThread = new Thread(delegate () {
                            try
                            {
                                if (v0HoleDokSilent(_DocHeftUID, _PageIndex, sDocDir, sVTDir, sThmbDir, sAnnoDir, sIdxDir, (int)1) != 0)
                                {
                                    fetchFailed = true;
                                }
                            }
                            catch (Exception)
                            {
                                fetchFailed = true;
                            }
                        }, 4194304);
                        getDocThread.Start();

                        // Join blocks until the native call ends, so the lock stays held for the
                        // whole fetch and fetchFailed is final when it is read.
                        getDocThread.Join();
                        if (fetchFailed)
                        {
                            return ReadDocPageResult.SEG_ACCESS_ERROR;
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // Failures around the lock or the thread, such as a thread that cannot be
                    // created, map to the same code as a failed native fetch.
                    return ReadDocPageResult.SEG_ACCESS_ERROR;
                }

                                   
                

                sqlCmdString = "SELECT SEITE,ART, MD5, DATEINAME, VERSION FROM SYS_DOKUMENTE WHERE HEFT_ID = ?";

                // Page number is an int, so formatting it into the SQL yields only digits; 0 or
                // less adds no page filter.
                if (_PageIndex > 0)
                {
                    sqlCmdString += String.Format(" AND SEITE = {0}", _PageIndex);
                }


                // ART filter built from the non-empty directories: doc gives 0, full text 1,
                // thumbnail 3, annotation 4. Example: doc and thumbnail directories only give
                // "0,3".
                string artWhereInCmd = "";

                if (!String.IsNullOrEmpty(sDocDir))
                {
                    artWhereInCmd += "0";
                }
                if (!String.IsNullOrEmpty(sVTDir))
                {
                    artWhereInCmd += (artWhereInCmd != "" ? "," : "") + "1";
                }
                if (!String.IsNullOrEmpty(sThmbDir))
                {
                    artWhereInCmd += (artWhereInCmd != "" ? "," : "") +"3";
                }

                if (!String.IsNullOrEmpty(sAnnoDir))
                {
                    artWhereInCmd += (artWhereInCmd != "" ? "," : "") +"4";
                }
                sqlCmdString += String.Format(" AND ART in ({0}) ORDER BY SEITE ASC", artWhereInCmd);


                OdbcCommand cmdId = new OdbcCommand(sqlCmdString, Con);
                cmdId.Parameters.AddWithValue("", _DocHeftUID);
                OdbcDataReader res = cmdId.ExecuteReader();

                List<PAGE_UNION_EXT> unionPagesByArchivFileSytem = new List<PAGE_UNION_EXT>();


                // No matching rows at all gives PAGE_ITEM_NOT_EXIST, before either branch runs.
                if (res.Read())
                {

                    
                    // Version 1 builds the records from the database rows. Any other version
                    // ignores those rows after this check and uses the Index.dat list from the
                    // thumbnail directory.
                    if (nDocVers == 1)
                    {

                        // Dokument liegt nur verstreut vor, also kein VTstamm
                        
                        int nLastSeite = 1;
                        // Rows arrive sorted by SEITE, so all kinds for one page land in the same
                        // record until the page number changes.
                        PAGE_UNION_EXT pagUnion = new PAGE_UNION_EXT();

                        do
                        {
                            int nSeite = Convert.ToInt16(res["SEITE"].ToString());

                            #region Ein weiterer Treffer?
                            // When all pages are fetched, a new entry is started whenever the page
                            // number rises, so gaps in the numbering still give separate entries.
                            if (_PageIndex == 0 && nLastSeite < nSeite)
                            {
                                // Trace with pages 1 and 2: rows of page 1 fill pagUnion; the
                                // first row of page 2 pushes that record and starts a new one; the
                                // last record is added after the loop. With one page selected,
                                // every row goes into a single record.
                                nLastSeite = nSeite;
                                unionPagesByArchivFileSytem.Add(pagUnion);
                                pagUnion = new PAGE_UNION_EXT();
                            }
                            #endregion


                            string sMD5 = res["MD5"].ToString();
                            string sDateiName = res["DATEINAME"].ToString();
                            string sExtentsion = Path.GetExtension(sDateiName);

                            // ART 0, 1, 3 and 4 rows only come back when their directory was
                            // non-empty, because of the filter above, so the Length calls below
                            // read a set directory. ART 2 uses sIdxDir.
                            switch (Convert.ToInt16(res["ART"].ToString()))
                            {
                                case 0:
                                    // Long names are cut so directory plus name stays near 249
                                    // characters: with a 200-character directory and a
                                    // 60-character name, nTrim is 49 and the name becomes its
                                    // first 49 characters plus "~" plus the extension. Cuts
                                    // leaving 5 or fewer characters are skipped.
                                    if (sDocDir.Length + sDateiName.Length > 249)
                                    {
                                        int nTrim = 249 - sDocDir.Length;
                                        if(nTrim > 5)
                                            sDateiName = sDateiName.Substring(0, nTrim) + "~" + sExtentsion;
                                    }
                                    break;
                                case 1:
                                    if (sVTDir.Length + sDateiName.Length > 249)
                                    {
                                        int nTrim = 249 - sVTDir.Length;
                                        if (nTrim > 5)
                                            sDateiName = sDateiName.Substring(0, nTrim) + "~" + sExtentsion;
                                    }
                                    break;
                                case 2:
                                    if (sIdxDir.Length + sDateiName.Length > 249)
                                    {
                                        int nTrim = 249 - sIdxDir.Length;
                                        if (nTrim > 5)
                                            sDateiName = sDateiName.Substring(0, nTrim) + "~" + sExtentsion;
                                    }
                                    break;
                                case 3:
                                    if (sThmbDir.Length + sDateiName.Length > 249)
                                    {
                                        int nTrim = 249 - sThmbDir.Length;
                                        if (nTrim > 5)
                                            sDateiName = sDateiName.Substring(0, nTrim) + "~" + sExtentsion;
                                    }
                                    break;
                                case 4:
                                    if (sAnnoDir.Length + sDateiName.Length > 249)
                                    {
                                        int nTrim = 249 - sAnnoDir.Length;
                                        if (nTrim > 5)
                                            sDateiName = sDateiName.Substring(0, nTrim) + "~" + sExtentsion;
                                    }
                                    break;
                            }


                            // Stores hash, name and full path in the file slot for the row's kind;
                            // the path uses the name as trimmed above.
                            switch (Convert.ToInt16(res["ART"].ToString()))
                            {
                                case 0:
                                    pagUnion.page.fDocFile.strHash = sMD5;
                                    pagUnion.page.fDocFile.strName = sDateiName;
                                    pagUnion.page.fDocFile.strPath = sDocDir + "\\" + sDateiName;
                                    break;
                                case 1:
                                    pagUnion.page.fFullTextFile.strHash = sMD5;
                                    pagUnion.page.fFullTextFile.strName = sDateiName;
                                    pagUnion.page.fFullTextFile.strPath = sVTDir + "\\" + sDateiName;
                                    break;
                                case 2:
                                    pagUnion.page.fRDataFile.strHash = sMD5;
                                    pagUnion.page.fRDataFile.strName = sDateiName;
                                    pagUnion.page.fRDataFile.strPath = sIdxDir + "\\" + sDateiName;
                                    break;
                                case 3:
                                    pagUnion.page.fThumbFile.strHash = sMD5;
                                    pagUnion.page.fThumbFile.strName = sDateiName;
                                    pagUnion.page.fThumbFile.strPath = sThmbDir + "\\" + sDateiName;
                                    break;
                                case 4:
                                    pagUnion.page.fAnnoFile.strHash = sMD5;
                                    pagUnion.page.fAnnoFile.strName = sDateiName;
                                    pagUnion.page.fAnnoFile.strPath = sAnnoDir + "\\" + sDateiName;
                                    break;

                            }
                        }
                        while (res.Read());
                        // Connection is closed here, inside the using block, so Dispose at its end
                        // finds it already closed.
                        res.Close();
                        Con.Close();


                        // Adds the last record, which the in-loop push never reaches.
                        unionPagesByArchivFileSytem.Add(pagUnion);

                    }
                    else
                    {
                        res.Close();
                        Con.Close();
                       
                        // Einzelseiten liegen im Dokumentenstamm
                     
                        using (StreamReader rd = new StreamReader(System.IO.File.OpenRead(string.Format("{0}\\Index.dat", sThmbDir)), Encoding.Default))
                        {
                            string sDateiName;
                            string sPath;
                            string sTemp;
                            PAGE_UNION_EXT pagUnion;
                            int nI = 0;

                            while ((sTemp = rd.ReadLine()) != null)
                            {
                                // With _PageIndex 0 the short-circuit skips ++nI and every line is
                                // taken. With a positive index, nI counts lines from 1: index 3
                                // keeps only the third line.
                                if (_PageIndex != 0 && _PageIndex != ++nI) continue;

                                pagUnion = new PAGE_UNION_EXT();

                                sDateiName = sTemp;
                                sPath = string.Format("{0}\\{1}", sDocDir, sDateiName);
                                if (System.IO.File.Exists(sPath))
                                {
                                    pagUnion.page.fDocFile.strName = sDateiName;
                                    pagUnion.page.fDocFile.strPath = sPath;
                                }

                                // Related files share the document file's base name: for "p1.tif"
                                // the code looks for p1.txt, p1.bmp and p1.ann in the full-text,
                                // thumbnail and annotation directories.
                                sDateiName = Path.GetFileNameWithoutExtension(sTemp) + ".txt";
                                sPath = string.Format("{0}\\{1}", sVTDir, sDateiName);
                                if (System.IO.File.Exists(sPath))
                                {
                                    pagUnion.page.fFullTextFile.strName = sDateiName;
                                    pagUnion.page.fFullTextFile.strPath = sPath;
                                }

                                // These records never get an index data file.
                                pagUnion.page.fRDataFile.strName = null;
                                pagUnion.page.fRDataFile.strPath = null;

                                sDateiName = Path.GetFileNameWithoutExtension(sTemp) + ".bmp";
                                sPath = string.Format("{0}\\{1}", sThmbDir, sDateiName);
                                if (System.IO.File.Exists(sPath))
                                {
                                    pagUnion.page.fThumbFile.strName = sDateiName;
                                    pagUnion.page.fThumbFile.strPath = sPath;
                                }

                                sDateiName = Path.GetFileNameWithoutExtension(sTemp) + ".ann";
                                sPath = string.Format("{0}\\{1}", sAnnoDir, sDateiName);
                                if (System.IO.File.Exists(sPath))
                                {
                                    pagUnion.page.fAnnoFile.strName = sDateiName;
                                    pagUnion.page.fAnnoFile.strPath = sPath;
                                }

                                unionPagesByArchivFileSytem.Add(pagUnion);
                            }

                            res.Close();
                        }
                    }
                }
                else
                {
                    return ReadDocPageResult.PAGE_ITEM_NOT_EXIST;
                }

          
                pages = unionPagesByArchivFileSytem.ToArray();
            }

            return ReadDocPageResult.OK;
        }

        /// <summary>
        /// Always throws: pages here are only addressed by number through the int overload.
        /// </summary>
        public bool SetDocPageAccess(string pageUID)
        {
            throw new NotSupportedException("Archivsystem unterstützt keine Adressierung der Dokumentenseiten mittels GUID. Verwenden stattdessen die Methode SetDocPageAccess(string sKuerzel, string docUID, int pageNumber)!");
        }

        public bool SetDocPageAccess(int pageNumber)
        {
            // Any int is accepted and reported as success; range checks happen later in
            // GetPageUnions.
            _PageIndex = pageNumber;
            return true;
        }

        /// <summary>
        /// Returns true and stores the HEFT_ID and short code when the document can be reached
        /// through the user's folder table or through workflow archive research access.
        /// </summary>
        public bool AuthorizeDocAccess(string sKuerzel, string docUID)
        {
            // The short code is formatted into the table name {0}_ORDNER, so anything but letters,
            // digits and underscore is rejected. "AB_1" reads AB_1_ORDNER. A null code passes this
            // check.
            if (sKuerzel != null && sKuerzel.Any(ch => !char.IsLetterOrDigit(ch) && ch != '_'))
            {
                return false;
            }
            string    theDocUID = null;
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();
            using (OdbcConnection conn = new OdbcConnection(_sConn))
            {
                conn.Open();

                using (OdbcCommand cmd = new OdbcCommand(String.Format("select UID_HEFT as SST_HEFT_UID from SYS_SUCHTAB inner join {0}_ORDNER on ({0}_ORDNER.ARO = SYS_SUCHTAB.ARO) where UID_THIS = ?", sKuerzel), conn))
                {
                    // A null docUID is sent as DBNull instead of null.
                    cmd.Parameters.AddWithValue("", (object)docUID ?? DBNull.Value);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            theDocUID = reader["SST_HEFT_UID"].ToString();
                           
                        }
                    }
                }
                // Cleared before the decision, so a rejected call leaves no document from an
                // earlier call.
                _DocHeftUID = null;
                if (String.IsNullOrEmpty(theDocUID) && String.IsNullOrEmpty(theDocUID))
                {
                    bool registered = false;
                    

                    Dralalio.WorkflowManagerBase wfManager = new Dralalio.WorkflowManagerBase(machineSettings.BaseSystemContext);
                    // Fallback when the folder lookup found nothing: access granted by the
                    // workflow manager counts as authorization.
                    if(wfManager.HasWorkflowArchivRechercheAccess(sKuerzel, docUID, conn))
                    {
                        registered = true;
                    }
                    if (!registered)
                    {
                        return false;
                    }
                    // The workflow path has no HEFT_ID from SYS_SUCHTAB, so docUID itself stands
                    // in as the HEFT_ID.
                    theDocUID = (docUID); // erfüllt Feld SST_HEFT_UID
                }
            }              
            // Ergebnis-Parameter eintragen
            _DocHeftUID = theDocUID;
            _Kuerzel = sKuerzel;         
            return true;
        }
      
        /// <summary>
        /// Returns true when at least one job row matches the user's client rights and invitation
        /// rules; any error while the query runs gives false.
        /// </summary>
        private bool Check4AccessStellvertreterMandantRights(string UserKuerzel, System.Data.Odbc.OdbcConnection con)
        {
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings(); 
            OdbcCommand odbcCommand = null;
            
           

            // The deputy period is compared against the database's current time, not the local
            // clock.
            System.Nullable<System.DateTime> currentTime = CDbFunctions.GetDBTime(machineSettings.BaseSystemContext.ConContext.DbType, con);
            

            odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText
                = "SELECT  distinct  SYS_DMS_JOBS.ID, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.Kanzlei, SYS_DMS_JOBS.BetriebNr,\r\n"
                  + "SYS_DMS_JOBS.FolderID, SYS_DMS_JOBS.CompanyId, SYS_DMS_JOBS.WfModul, SYS_DMS_JOBS.ZielARO, SYS_DMS_JOBS.Status,\r\n"
                  + "Info, SYS_DMS_JOBS.UserId, SYS_DMS_JOBS.An, SYS_DMS_JOBS.EmpfaengerArt, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.Betreff, \r\n"
                  + "SYS_DMS_JOBS.SECURITYTOKEN,SYS_DMS_JOBS.NEXTWORKFLOW, SYS_DMS_JOBS.SERVERTYP, SYS_DMS_JOBS.WFCOMPLETEDSTATUS, SYS_DMS_JOBS.WF_ID, SYS_DMS_JOBS.SOURCEMODUL,\r\n"
                  + "SYS_DMS_JOBS.SERVER_ID\r\n\r\n\r\n"
                  + "FROM SYS_DMS_JOBS \r\n\r\n"
                  + "INNER JOIN MANDANTENRECHTE \r\n"
                  + "ON (SYS_DMS_JOBS.MandNr = MANDANTENRECHTE.MANDANT and SYS_DMS_JOBS.KANZLEI=MANDANTENRECHTE.KANZLEI)  " +
                  "and (MANDANTENRECHTE.FIBU=? and MANDANTENRECHTE.KUERZEL =?)\r\n\r\n"
                  + "left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER\r\n"
                  + "ON (STELLVERTRETER_BENUTZER.KUERZEL = SYS_DMS_JOBS.An )\r\n\r\n"
                  + "left join GRPBEN as STELLVERTRETER_GRUPPE\r\n"
                  + "on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)\r\n\r\n"
                  + "left join GRPBEN as GRUPPE_DIREKT\r\n"
                  + "on (GRUPPE_DIREKT.GRPNAME=SYS_DMS_JOBS.An) \r\n\r\n"
                  + "left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER\r\n"
                  + "ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)\r\n\r\n"
                  + "left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE\r\n"
                  + "on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)\r\n\r\n\r\n\r\n\r\n"
                  + "where  MANDANTENRECHTE.KUERZEL =? and (SYS_DMS_JOBS.WfModul=0 or SYS_DMS_JOBS.WfModul=1  or SYS_DMS_JOBS.WfModul=2)  and SYS_DMS_JOBS.SERVERTYP=4\r\n" +
                  "and \r\n" +
                  "(\r\n" +
                  "-- Fall 1 : Benutzer direkt eingeladen --\r\n" +
                  "SYS_DMS_JOBS.An=?\r\n" +
                  "-- Fall 1 ENDE\r\n" +
                  "or \r\n" +
                  "-- Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe --\r\n" +
                  "GRUPPE_DIREKT.BENKUERZEL=?\r\n" +
                  "-- Fall 2 ENDE\r\n" +
                  "or  \r\n" +
                  "-- Fall Vertretung von Benutzern\r\n" +
                  "(\r\n" +
                  "(\r\n" +
                  "-- Fall 3 : Eingeladen durch Benutzerstellvertretung \r\n" +
                  "STELLVERTRETER_BENUTZER.NAME=?\r\n" +
                  "-- Fall 3 ENDE\r\n" +
                  "or\r\n" +
                  "-- Fall 4 : Eingeladen durch Gruppenvertretung \r\n" +
                  "STELLVERTRETER_GRUPPE.BENKUERZEL=?\r\n" +
                  "-- Fall 4 ENDE\r\n" +
                  ")\r\n" +
                  "-- Fall 3 oder 4 ENDE\r\n" +
                  "and\r\n" +
                  "-- Stellvertreterzeitraum für Fall 3 oder 4\r\n" +
                  "(STELLVERTRETER_BENUTZER.BEGINDATE <= ? and STELLVERTRETER_BENUTZER.ENDDATE >= ?)\r\n" +
                  "-- Stellvertreterzeitraum für Fall 3 oder 4 ENDE\r\n" +
                  ")\r\n" +
                  "or\r\n" +
                  "-- Fall 5 Vertretung von Benutzern der Zielgruppe\r\n" +
                  "(\r\n" +
                  "(\r\n" +
                  "      GRUPPE_DIREKT_STELLVERTRETER.NAME=?\r\n" +
                  "      or\r\n" +
                  "      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?\r\n" +
                  "      \r\n" +
                  "    )  \r\n" +
                  "      and \r\n" +
                  "      -- Stellvertreterzeitraum für Fall 5\r\n" +
                  "      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= ? and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= ?)\r\n" +
                  ")\r\n" +
                  "-- Fall 5 ENDE\r\n" +
                  ")";

            // Positional ODBC parameters must follow the ? order in the SQL: FIBU, six short codes
            // (rights join, rights filter, case 1, case 2, cases 3 and 4), the case 3/4 period
            // twice, two short codes for case 5, then the case 5 period twice.
            odbcCommand.Parameters.AddWithValue("", (int)machineSettings.BaseSystemContext.ConContext.Fibu);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", currentTime.Value);
            odbcCommand.Parameters.AddWithValue("", currentTime.Value);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", UserKuerzel);
            odbcCommand.Parameters.AddWithValue("", currentTime.Value);
            odbcCommand.Parameters.AddWithValue("", currentTime.Value);

            try
            {
                using (OdbcDataReader reader = odbcCommand.ExecuteReader())
                {
                    // The first row is enough; the method returns true without reading further.
                    while (reader.Read())
                    {
                        return true;

                    }
                }
            }
            catch (Exception ec)
            {

            }

            return false;
        }


        /// <summary>
        /// Highest SEITE stored for the document; 0 is the fallback passed when the value cannot be
        /// converted.
        /// </summary>
        public int GetAllDocPageCount()
        {
            int nGelieferteSeiten = 0;

            using (OdbcConnection conn = new OdbcConnection(_sConn))
            {
                conn.Open();
                using (OdbcCommand cmdGetMaxSeite = new OdbcCommand("select max(SEITE) from SYS_DOKUMENTE where HEFT_ID=?", conn))
                {
                    cmdGetMaxSeite.Parameters.AddWithValue("", _DocHeftUID);
                    nGelieferteSeiten = CDbFunctions.ConvertDBValueSafe<int>(cmdGetMaxSeite.ExecuteScalar(), 0, false);
                }
            }
            return nGelieferteSeiten;
        }

        /// <summary>
        /// Pages are delivered as file records through GetPageUnions, so no page object is returned
        /// here.
        /// </summary>
        public Dralalio.UACommonUD.CPage GetPage()
        {
            return null;
        }

        /// <summary>
        /// Pages here have no UID, matching the string overload of SetDocPageAccess.
        /// </summary>
        public string GetSelectedDocPageUID()
        {
            return "";
        }

        /// <summary>
        /// Returns the raw selector: -1 before any SetDocPageAccess call, 0 for all pages.
        /// </summary>
        public int GetSelectedDocPageIndex()
        {
            return _PageIndex;
        }

        /// <summary>
        /// Creates a PDF printer for the stored short code, with options taken from that user's web
        /// PDF settings.
        /// </summary>
        public CPdfPrinter GetPdfPrinter(string sPdfFileName)
        {
            CUserContext userCOntext = new CUserContext();
            CSystemContext systemContext = new CSystemContext();
            userCOntext.Build(systemContext, "0000000000000000", _Kuerzel, "", LicenseModel.ModulWebClient);

            
            PrintingModus printerModus = PrintingModus.NONE;
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();
            // These settings are read through the global machine settings connection, not through
            // _sConn.
            using (OdbcConnection Con = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                Con.Open();
// UV_WEB_PDF_OPTION_ANNO
// UV_WEB_PDF_OPTION_INDEX
// UV_WEB_PDF_OPTION_DMS

string FistString;
string sMod;
// Option: Mit Anmerkungen
UAManagement.FENSAREX.User.LoadUserSetting(_Kuerzel, "UV_WEB_PDF_OPTION_ANNO", out FistString, out sMod, Con);
               // Each setting equal to "1" adds its flag: ANNO "1", INDEX "0" and DMS "1" give
               // ANNOTATIONS | DMS; any other value leaves the flag out.
               if(FistString == "1"){
                printerModus |= PrintingModus.ANNOTATIONS;
               }

// Option: Mit Indexdaten
UAManagement.FENSAREX.User.LoadUserSetting(_Kuerzel, "UV_WEB_PDF_OPTION_INDEX", out FistString, out sMod, Con);
               if(FistString == "1"){
                printerModus |= PrintingModus.INDEX;
               }

// Option: Mit DMS
UAManagement.FENSAREX.User.LoadUserSetting(_Kuerzel, "UV_WEB_PDF_OPTION_DMS", out FistString, out sMod, Con);
               if(FistString == "1"){
                printerModus |= PrintingModus.DMS;
               }
            } 
            return new CPdfPrinter(sPdfFileName, userCOntext, printerModus, UniarchModul.ModulWeb);
        }

        /// <summary>
        /// Delegates to the archive index reader with the stored HEFT_ID and short code; the
        /// connection is disposed once the result is returned.
        /// </summary>
        public UADocIndex GetDocIndex()
        {
            using (OdbcConnection conn = new OdbcConnection(_sConn))
            {
                conn.Open();
                return Dralalio.Common.Archive.GetIdx(_DocHeftUID, _Kuerzel, conn);

            }
            
            
           
        }

        /// <summary>
        /// Annotations from the archive are always offered read-only, whatever the user.
        /// </summary>
        public AnnoAccessRights GetAnnoAccessRights()
        {
            AnnoAccessRights accessRights = new AnnoAccessRights();
            accessRights.Mode = AccessMode.READONLY;
            return accessRights;


        }
        
    }
}
