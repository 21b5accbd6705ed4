/*
 * Gives one user, _sKuerzel, access to the job server: checking which jobs they may touch,
 * listing, sending, resending, deleting, aborting and picking up jobs, and querying downloadable
 * content. The constructor stores the user code and system context and demands a matching resource
 * secret. The Authorize overloads later set or clear a shared flag, which most job operations
 * check first through ThrowIfNotAuthorized. Job operations usually verify the server connection
 * and then call GetJobsForUser to get the user's job list, acting only on entries whose IDs match
 * the ones requested. Database work uses ODBC connections opened per call from the context's
 * connection string, while server actions go through the job server client. Outcomes come back as
 * BoolResult or PickUpJobResult objects holding a flag and an error, and most exceptions are
 * caught and turned into error text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.DownloadableContent;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Server;
using common_cs;
using WFItemManager = common_cs.WFItemManager;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using Dralalio.UAServiceLib;
using UAManagement.FENSAREX;
using UAServiceDS;
using UAWebCommon.Models;
using UAWebCommon.Models.RequestInfos;
using UAWebCommon.Helpers;

namespace UAWebCommon.JobAccess
{
    /// <summary>
    /// An instance is bound to one user code and one system context for its whole life, so public
    /// methods read _sKuerzel and _baseContext instead of taking them as arguments. Three download
    /// queries are the exception and use a context passed in by the caller.
    /// </summary>
    public class JobAccess
    {
        /// <summary>
        /// Supplies the connection string (ConnStrUD), the database type and the Fibu setting used
        /// by the queries and job-server lookups in this class.
        /// </summary>
        private UAManagement.Context.CBaseSystemContext _baseContext;
        /// <summary>
        /// Gate read by ThrowIfNotAuthorized. The constructor only returns with it set to true. The
        /// Authorize overloads can clear it later, after which guarded methods throw until another
        /// Authorize call sets it again.
        /// </summary>
        private bool _bIsAuthorized = false;
        /// <summary>
        /// User code bound into the SQL, sent to the job server and written into error texts; only
        /// the constructor sets it.
        /// </summary>
        private string _sKuerzel = "";


        /// <summary>
        /// The user code and context are stored before Authorize runs, so the object is complete
        /// when the check happens. A secret that differs from OAuthSettings.GetSecretIDBase64()
        /// raises an exception with the text NOT_AUTHORIZED, and no instance is returned.
        /// </summary>
        public JobAccess(string sRessourceSecretKey, string sKuerzel, CBaseSystemContext baseSystemContext)
        {
            _sKuerzel = sKuerzel;
            _baseContext = baseSystemContext;
            if (!this.Authorize(sRessourceSecretKey))
            {
                throw new Exception("NOT_AUTHORIZED");
            }
        }

        /// <summary>
        /// Raises the same NOT_AUTHORIZED exception as the constructor, so callers of guarded
        /// methods see an exception rather than a BoolResult error when the flag is false.
        /// </summary>
        private void ThrowIfNotAuthorized()
        {
            if (!_bIsAuthorized)
            {
                throw new Exception("NOT_AUTHORIZED");
            }
        }

        /// <summary>
        /// Builds a client for the job server registered in the system database and tests two of
        /// its flags. Result starts true. It turns false with an error if the server is not alive,
        /// and again if it reports shut down. When both hold, the shut-down message replaces the
        /// first because it is checked second. Result and Error always change together here, so
        /// callers that test either one get the same outcome.
        /// </summary>
        public BoolResult CheckJobServerConnection()
        {
            ThrowIfNotAuthorized();

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;

            Dralalio.UACommonUD.UAWCF serverClient = new Dralalio.UACommonUD.UAWCF(Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType));
            if (!serverClient.IsAlive)
            {
                retVal.Error = new CManageError("Es ist ein Problem beim Zugriff auf den Server aufgetreten.");
                retVal.Result = false;
            }
            if (serverClient.IsShutDown)
            {
                retVal.Error = new CManageError("Keine Verbindung zum Job-Server!");
                retVal.Result = false;
            }

            return retVal;
        }

        /// <summary>
        /// Compares the given key with the Base64 secret from OAuthSettings and stores the outcome
        /// in the authorization flag. It returns the same value. A mismatch clears the flag even if
        /// an earlier call had set it.
        /// </summary>
        public bool Authorize(string sRessourceSecretKey)
        {
            if (sRessourceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                this._bIsAuthorized = false;
                return false;
            }
            this._bIsAuthorized = true;

            return true;
        }

        /// <summary>
        /// Checks the secret, then checks whether the given job is visible to this user. Result
        /// starts false and becomes true only when a row with the same ID is read. The flag is
        /// cleared on a secret mismatch or on any exception, and set on a match.
        /// </summary>
        public BoolResult Authorize(string sJobID, string sRessourceSecretKey)
        {
            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = false;

            if (sRessourceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                retVal.Error = new CManageError("Die aktuelle Sitzung ist ungültig!");
                retVal.Result = false;
                this._bIsAuthorized = false;
                return retVal;
            }

            try
            {
                // Selects the distinct jobs with WfModul 0 on the job-server type whose Mandant
                // and Kanzlei appear in the user's MANDANTENRECHTE for the current Fibu, and which
                // reach the user in one of five ways. The left joins attach substitution rows for
                // the addressee in An, group memberships of a group named in An, substitutes of
                // those members, and groups named as substitutes. Cases 3 to 5 also need the
                // substitution's BEGINDATE to ENDDATE range to contain the current time. The joins
                // can repeat a job across several rows, which DISTINCT merges.
                string sqlQuery =
                  @"SELECT  distinct  SYS_DMS_JOBS.ID AS SDJ_ID, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.Kanzlei, SYS_DMS_JOBS.BetriebNr,
                                         SYS_DMS_JOBS.FolderID, SYS_DMS_JOBS.CompanyId, SYS_DMS_JOBS.WfModul, SYS_DMS_JOBS.ZielARO, SYS_DMS_JOBS.Status,
                                         Info, SYS_DMS_JOBS.UserId, SYS_DMS_JOBS.An, SYS_DMS_JOBS.EmpfaengerArt, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.Betreff, 
                                         SYS_DMS_JOBS.SECURITYTOKEN,SYS_DMS_JOBS.NEXTWORKFLOW, SYS_DMS_JOBS.SERVERTYP, SYS_DMS_JOBS.WFCOMPLETEDSTATUS, SYS_DMS_JOBS.WF_ID, SYS_DMS_JOBS.SOURCEMODUL,
                                         SYS_DMS_JOBS.SERVER_ID
                                         
                                         
                                         FROM SYS_DMS_JOBS 
                                         
                                         INNER JOIN MANDANTENRECHTE 
                                         ON (SYS_DMS_JOBS.MandNr = MANDANTENRECHTE.MANDANT and SYS_DMS_JOBS.KANZLEI=MANDANTENRECHTE.KANZLEI)  and (MANDANTENRECHTE.FIBU=? and MANDANTENRECHTE.KUERZEL =?)
                                         
                                         left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
                                         ON (STELLVERTRETER_BENUTZER.KUERZEL = SYS_DMS_JOBS.An )
                                         
                                         left join GRPBEN as STELLVERTRETER_GRUPPE
                                         on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)
                                         
                                         left join GRPBEN as GRUPPE_DIREKT
                                         on (GRUPPE_DIREKT.GRPNAME=SYS_DMS_JOBS.An) 
                                         
                                         left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
                                         ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)
                                         
                                         left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
                                         on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)
                                         
                                         
                                         
                                         
                                         where MANDANTENRECHTE.KUERZEL =? and SYS_DMS_JOBS.WfModul=0  and SYS_DMS_JOBS.SERVERTYP=?
                                         and
                                         (
                                         -- Fall 1 : Benutzer direkt eingeladen --
                                         SYS_DMS_JOBS.An=?
                                         -- Fall 1 ENDE
                                         or 
                                         -- Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe --
                                         GRUPPE_DIREKT.BENKUERZEL=?
                                         -- Fall 2 ENDE
                                         or  
                                         -- Fall Vertretung von Benutzern
                                         (
                                         (
                                         -- Fall 3 : Eingeladen durch Benutzerstellvertretung 
                                         STELLVERTRETER_BENUTZER.NAME=?
                                         -- Fall 3 ENDE
                                         or
                                         -- Fall 4 : Eingeladen durch Gruppenvertretung 
                                         STELLVERTRETER_GRUPPE.BENKUERZEL=?
                                         -- Fall 4 ENDE
                                         )
                                         -- Fall 3 oder 4 ENDE
                                         and
                                         -- Stellvertreterzeitraum für Fall 3 oder 4
                                         (STELLVERTRETER_BENUTZER.BEGINDATE <= ? and STELLVERTRETER_BENUTZER.ENDDATE >= ?)
                                         -- Stellvertreterzeitraum für Fall 3 oder 4 ENDE
                                         )
                                         or
                                         -- Fall 5 Vertretung von Benutzern der Zielgruppe
                                         (
                                         (
                                               GRUPPE_DIREKT_STELLVERTRETER.NAME=?
                                               or
                                               GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
                                               
                                             )  
                                               and 
                                               -- Stellvertreterzeitraum für Fall 5
                                               (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= ? and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= ?)
                                         )
                                         -- Fall 5 ENDE
                                         )";

                // A new connection is opened for each call and disposed when the using block ends.
                using (OdbcConnection odbcConnection = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    OdbcCommand cmd = new OdbcCommand(sqlQuery, odbcConnection);

                    // OdbcCommand binds the ? markers by position, so the names given here are
                    // ignored and only the order counts. The order is: Fibu and user code for the
                    // join, user code and server type for the WHERE, user code for cases 1 to 4,
                    // the current time twice for the case 3 and 4 window, user code twice for case
                    // 5, and the current time twice for its window. The query has 14 markers and
                    // 14 parameters follow. Any marker change in the SQL needs the same change in
                    // this list.
                    cmd.Parameters.AddWithValue("FIBU", (int)this._baseContext.ConContext.Fibu);
                    cmd.Parameters.AddWithValue("KRZ1", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ2", _sKuerzel);

                    cmd.Parameters.AddWithValue("SRV_TYPE", (int)WCFServerType.WCFJobServer);

                    cmd.Parameters.AddWithValue("KRZ3", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ4", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ5", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ6", _sKuerzel);
                    // DateTime.Now is read once per parameter, so the begin and end tests compare
                    // against instants a few ticks apart. Both tests ask whether the substitution
                    // period covers the present.
                    cmd.Parameters.AddWithValue("BeginDt1", DateTime.Now);
                    cmd.Parameters.AddWithValue("EndDt1", DateTime.Now);
                    cmd.Parameters.AddWithValue("KRZ7", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ8", _sKuerzel);
                    cmd.Parameters.AddWithValue("BeginDt2", DateTime.Now);
                    cmd.Parameters.AddWithValue("EndDt2", DateTime.Now);
                    


                    // Every row is read. Result turns true on the first ID equal to sJobID, and
                    // later rows cannot turn it back because no branch here sets it false.
                    // Example: with sJobID 42 and rows 17 then 42, Result ends true.
                    using (OdbcDataReader odbcReader = cmd.ExecuteReader())
                    {
                        while (odbcReader.Read())
                        {
                            // A DBNull ID becomes an empty string and is skipped by the whitespace
                            // check. The match is an ordinal, case-sensitive comparison of the
                            // ID's text form.
                            string sReadJobID = (odbcReader["SDJ_ID"] == System.DBNull.Value ? string.Empty : odbcReader["SDJ_ID"].ToString());
                            if (!string.IsNullOrWhiteSpace(sReadJobID))
                            {
                                if (sReadJobID == sJobID)
                                {
                                    retVal.Result = true;
                                    this._bIsAuthorized = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, becomes the error message,
                // and authorization is withdrawn so that guarded methods throw afterwards.
                retVal.Error = new CManageError(ex.ToString());
                retVal.Result = false;
                this._bIsAuthorized = false;
            }

            return retVal;
        }

        /// <summary>
        /// All-or-nothing check over several jobs. The flag and Result start true and are lowered
        /// when a requested ID is missing from the user's visible jobs. Example: a request for A
        /// and B with visible jobs A and C gives Result false and clears the flag, because B is
        /// missing. An empty request array with a matching secret keeps both true, as long as no
        /// blank ID is read.
        /// </summary>
        public BoolResult Authorize(string[] sArrJobID, string sRessourceSecretKey)
        {
            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;

            this._bIsAuthorized = true;

            if (sRessourceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                retVal.Error = new CManageError("Die aktuelle Sitzung ist ungültig!");
                retVal.Result = false;
                this._bIsAuthorized = false;
                return retVal;
            }

            try
            {
                // Same visibility query as the single-job overload, with the same marker order
                // bound below.
                string sqlQuery =
                  @"SELECT  distinct  SYS_DMS_JOBS.ID AS SDJ_ID, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.Kanzlei, SYS_DMS_JOBS.BetriebNr,
                                         SYS_DMS_JOBS.FolderID, SYS_DMS_JOBS.CompanyId, SYS_DMS_JOBS.WfModul, SYS_DMS_JOBS.ZielARO, SYS_DMS_JOBS.Status,
                                         Info, SYS_DMS_JOBS.UserId, SYS_DMS_JOBS.An, SYS_DMS_JOBS.EmpfaengerArt, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.Betreff, 
                                         SYS_DMS_JOBS.SECURITYTOKEN,SYS_DMS_JOBS.NEXTWORKFLOW, SYS_DMS_JOBS.SERVERTYP, SYS_DMS_JOBS.WFCOMPLETEDSTATUS, SYS_DMS_JOBS.WF_ID, SYS_DMS_JOBS.SOURCEMODUL,
                                         SYS_DMS_JOBS.SERVER_ID
                                         
                                         
                                         FROM SYS_DMS_JOBS 
                                         
                                         INNER JOIN MANDANTENRECHTE 
                                         ON (SYS_DMS_JOBS.MandNr = MANDANTENRECHTE.MANDANT and SYS_DMS_JOBS.KANZLEI=MANDANTENRECHTE.KANZLEI)  and (MANDANTENRECHTE.FIBU=? and MANDANTENRECHTE.KUERZEL =?)
                                         
                                         left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
                                         ON (STELLVERTRETER_BENUTZER.KUERZEL = SYS_DMS_JOBS.An )
                                         
                                         left join GRPBEN as STELLVERTRETER_GRUPPE
                                         on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)
                                         
                                         left join GRPBEN as GRUPPE_DIREKT
                                         on (GRUPPE_DIREKT.GRPNAME=SYS_DMS_JOBS.An) 
                                         
                                         left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
                                         ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)
                                         
                                         left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
                                         on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)
                                         
                                         
                                         
                                         
                                         where MANDANTENRECHTE.KUERZEL =? and SYS_DMS_JOBS.WfModul=0  and SYS_DMS_JOBS.SERVERTYP=?
                                         and
                                         (
                                         -- Fall 1 : Benutzer direkt eingeladen --
                                         SYS_DMS_JOBS.An=?
                                         -- Fall 1 ENDE
                                         or 
                                         -- Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe --
                                         GRUPPE_DIREKT.BENKUERZEL=?
                                         -- Fall 2 ENDE
                                         or  
                                         -- Fall Vertretung von Benutzern
                                         (
                                         (
                                         -- Fall 3 : Eingeladen durch Benutzerstellvertretung 
                                         STELLVERTRETER_BENUTZER.NAME=?
                                         -- Fall 3 ENDE
                                         or
                                         -- Fall 4 : Eingeladen durch Gruppenvertretung 
                                         STELLVERTRETER_GRUPPE.BENKUERZEL=?
                                         -- Fall 4 ENDE
                                         )
                                         -- Fall 3 oder 4 ENDE
                                         and
                                         -- Stellvertreterzeitraum für Fall 3 oder 4
                                         (STELLVERTRETER_BENUTZER.BEGINDATE <= ? and STELLVERTRETER_BENUTZER.ENDDATE >= ?)
                                         -- Stellvertreterzeitraum für Fall 3 oder 4 ENDE
                                         )
                                         or
                                         -- Fall 5 Vertretung von Benutzern der Zielgruppe
                                         (
                                         (
                                               GRUPPE_DIREKT_STELLVERTRETER.NAME=?
                                               or
                                               GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
                                               
                                             )  
                                               and 
                                               -- Stellvertreterzeitraum für Fall 5
                                               (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= ? and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= ?)
                                         )
                                         -- Fall 5 ENDE
                                         )";

                using (OdbcConnection odbcConnection = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    OdbcCommand cmd = new OdbcCommand(sqlQuery, odbcConnection);

                    cmd.Parameters.AddWithValue("FIBU", (int)this._baseContext.ConContext.Fibu);
                    cmd.Parameters.AddWithValue("KRZ1", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ2", _sKuerzel);

                    cmd.Parameters.AddWithValue("SRV_TYPE", (int)WCFServerType.WCFJobServer);

                    cmd.Parameters.AddWithValue("KRZ3", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ4", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ5", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ6", _sKuerzel);
                    cmd.Parameters.AddWithValue("BeginDt1", DateTime.Now);
                    cmd.Parameters.AddWithValue("EndDt1", DateTime.Now);
                    cmd.Parameters.AddWithValue("KRZ7", _sKuerzel);
                    cmd.Parameters.AddWithValue("KRZ8", _sKuerzel);
                    cmd.Parameters.AddWithValue("BeginDt2", DateTime.Now);
                    cmd.Parameters.AddWithValue("EndDt2", DateTime.Now);



                    // Gathers the visible IDs in a set so that each requested ID needs only one
                    // lookup. Duplicate rows collapse here.
                    HashSet<string> readJobIDs = new HashSet<string>();
                    using (OdbcDataReader odbcReader = cmd.ExecuteReader())
                    {
                        while (odbcReader.Read())
                        {
                            string sReadJobID = (odbcReader["SDJ_ID"] == System.DBNull.Value ? string.Empty : odbcReader["SDJ_ID"].ToString());
                            // A blank ID in the result lowers Result but leaves the authorization
                            // flag as it is.
                            if(string.IsNullOrWhiteSpace(sReadJobID))
                            {
                                retVal.Result = false;
                            }
                            else
                            {
                                readJobIDs.Add(sReadJobID);
                            }
                        }
                    }
                    // Runs after the reader has closed, because it needs the complete set. A null
                    // array throws here, and the catch reports the failure.
                    foreach (string jobID in sArrJobID)
                    {
                        if (!readJobIDs.Contains(jobID))
                        {
                            retVal.Result = false;
                            this._bIsAuthorized = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError(ex.ToString());
                retVal.Result = false;
                this._bIsAuthorized = false;
            }

            return retVal;
        }

        /// <summary>
        /// Maps a module number to the storage types sent to the job server when jobs are listed.
        /// UARCHIV always gives Unides. It adds Rechnungseingangsbuch only under FIBU.STANDARD when
        /// the visibility setting is non-zero. REBUDIWA gives Unicapture, and any other module
        /// gives an empty array.
        /// </summary>
        AblageTyp[] GetAblageTypen(int nModul)
        {
            ThrowIfNotAuthorized();

            List<AblageTyp> ablageTypen = new List<AblageTyp>();

            using (OdbcConnection dbConnection = new OdbcConnection(this._baseContext.ConContext.ConnStrUD))
            {
                dbConnection.Open();
                // The int is cast straight to UniarchModul. A value with no matching case falls
                // through and returns an empty array, although the connection has already been
                // opened.
                switch ((UniarchModul)nModul)
                {
                    case UniarchModul.UARCHIV:
                        ablageTypen.Add(AblageTyp.Unides);
                        bool bRebVisible = false;
                        if (this._baseContext.ConContext.Fibu == FIBU.STANDARD)
                        {
                            // The Kanzlei-level value is read first and the global value second,
                            // so a non-empty global value overrides it. Example: Kanzlei 1 with
                            // global 0 gives false, and Kanzlei 1 with an empty global value gives
                            // true.
                            string sValueFromSysPara = CHelpFunctions.GetValueFromSysPara("SYSTEM_JOBCONTROL_REB_VISIBILITY", CHelpFunctions.SysParaValueType.NUMERIC_KANZLEI_LEVEL, dbConnection);
                            if (sValueFromSysPara != string.Empty)
                            {
                                int nValueFromSysPara = 0;
                                // If TryParse fails the value stays 0, so non-numeric text counts
                                // as false. Convert.ToBoolean turns any non-zero int into true, so
                                // 2 also makes the type visible.
                                int.TryParse(sValueFromSysPara, out nValueFromSysPara);
                                bRebVisible = Convert.ToBoolean(nValueFromSysPara);
                            }
                            sValueFromSysPara = CHelpFunctions.GetValueFromSysPara("SYSTEM_JOBCONTROL_REB_VISIBILITY", CHelpFunctions.SysParaValueType.NUMERIC_GLOBAL_LEVEL, dbConnection);
                            if (sValueFromSysPara != string.Empty)
                            {
                                int nValueFromSysPara = 0;
                                int.TryParse(sValueFromSysPara, out nValueFromSysPara);
                                bRebVisible = Convert.ToBoolean(nValueFromSysPara);
                            }
                            if (bRebVisible)
                            {
                                ablageTypen.Add(AblageTyp.Rechnungseingangsbuch);
                            }
                        }
                        break;
                    case UniarchModul.REBUDIWA:
                        ablageTypen.Add(AblageTyp.Unicapture);
                        break;
                }
            }

            return ablageTypen.ToArray();
        }

        /// <summary>
        /// Delegates to JobManager for this user and the stored context. It returns false both when
        /// the call reports false and when it throws.
        /// </summary>
        public bool ResetUnseenFlagsForUser()
        {
            try
            {
                return Dralalio.JobManager.ResetUnseenFlagsForUser(_sKuerzel, _baseContext).Result;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Counts downloadable entries on all servers for this user through the context passed in,
        /// not the stored one. Any exception yields 0, the same value as an empty count.
        /// </summary>
        public int CheckIfDownloadableContentsExists(CBaseSystemContext baseContext)
        {
            int nAmount = 0;
            try
            {
                nAmount = Dralalio.JobManager.GetAmountDownloadableContentEntriesFromAllServers(_sKuerzel, baseContext);
            }
            catch 
            {
                return 0;
            }
            return nAmount;
        }

        /// <summary>
        /// Same pattern as the count above, for entries not yet seen. An exception gives 0.
        /// </summary>
        public int CheckIfUnseenDownloadsExists(CBaseSystemContext baseContext)
        {
            int nAmount = 0;
            try
            {
                nAmount = Dralalio.JobManager.GetAmountUnseenDownloadableContentEntriesFromAllServers(_sKuerzel, baseContext);
            }
            catch 
            {
                return 0;
            }
            return nAmount;
        }

        /// <summary>
        /// Passes the request through with the stored context. Exceptions from JobManager reach the
        /// caller unchanged.
        /// </summary>
        public DownloadFileInfo GetDownloadableContentFilesFromServer(DownloadableContentInfo[] downloadableContentInfos)
        {
            return Dralalio.JobManager.GetDownloadableContentFilesFromServer(downloadableContentInfos, _baseContext);
        }

        /// <summary>
        /// Looks up the downloadable content for each given job ID. It keeps only entries that have
        /// a non-blank FOLDER_REFERENCE_ID and the AUTO_DOWNLOAD_READY state. The out array is
        /// assigned only after the loop, so after an exception it stays null while Result is false.
        /// An empty ID array gives an empty array with Result true.
        /// </summary>
        public BoolResult GetAutoDownloadReadyContentEntries(out DownloadableContentInfo[] downloadableContentInfos, string[] sarrJobIDs)
        {
            downloadableContentInfos = null;
            List<DownloadableContentInfo> returnDownloadableContentInfos = new List<DownloadableContentInfo>();

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;
            try
            {
                foreach (string jobID in sarrJobIDs)
                {
                    // One server lookup per ID. A null reply means there is no content for that
                    // job, and it is skipped without an error.
                    DownloadableContentInfo downloadableContentInfo = Dralalio.JobManager.FindDownloadableContentOnServerByJobID(jobID, _baseContext);
                    if (downloadableContentInfo != null)
                    {
                        if (!string.IsNullOrWhiteSpace(downloadableContentInfo.FOLDER_REFERENCE_ID))
                        {
                            if (downloadableContentInfo.CONTENT_STATE == DownloadableContentState.AUTO_DOWNLOAD_READY)
                            {
                                returnDownloadableContentInfos.Add(downloadableContentInfo);
                            }
                        }
                    }
                }

                downloadableContentInfos = returnDownloadableContentInfos.ToArray();

            }
            catch (Exception ex)
            {
                // The message names the user code and appends the full exception text, so the
                // caller gets one combined error for the whole batch.
                retVal.Error = new CManageError("Unerwarteter Fehler beim Abfragen der vorhandenen Downloads für den Benutzer '" + _sKuerzel + "':\n\n" + ex.ToString());
                retVal.Result = false;
            }
            return retVal;
        }

        /// <summary>
        /// Fetches all entries for this user from all servers through the given context. A non-null
        /// ERROR in the reply is passed on as the error. Otherwise the entry list is copied into
        /// the out array, which stays null when the list is null even though Result is true.
        /// </summary>
        public BoolResult GetDownloadableContentEntriesForUser(out DownloadableContentInfo[] downloadableContentInfos, CBaseSystemContext baseContext)
        {
            downloadableContentInfos = null;

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;
            try
            {
                DownloadableContentInfos infos = Dralalio.JobManager.GetDownloadableContentEntriesFromAllServers(_sKuerzel, baseContext);
                if (infos.ERROR != null)
                {
                    retVal.Error = infos.ERROR;
                    retVal.Result = false;
                }
                else
                {
                    if (infos.ENTRY_LIST != null)
                    {
                        downloadableContentInfos = infos.ENTRY_LIST.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError("Unerwarteter Fehler beim Abfragen der vorhandenen Downloads für den Benutzer '" + _sKuerzel + "':\n\n" + ex.ToString());
                retVal.Result = false;
            }
            return retVal;
        }

        /// <summary>
        /// The BoolResult built here is used only when the JobManager call throws; otherwise the
        /// server's own result is returned as it is.
        /// </summary>
        public BoolResult DeleteDownloadableContentEntryFromServer(DownloadableContentInfo downloadableContentInfo)
        {
            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;
            try
            {
                return Dralalio.JobManager.DeleteDownloadableContentEntryFromServer(downloadableContentInfo, _baseContext);
            }
            catch (Exception ex)
            {
                // The message names the entry by its DOWNLOAD_NAME and appends the exception text.
                retVal.Error = new CManageError("Unerwarteter Fehler beim Löschen des Downloads '" + downloadableContentInfo.DOWNLOAD_NAME + "':\n\n" + ex.ToString());
                retVal.Result = false;
                return retVal;
            }
        }

        /// <summary>
        /// Lists the workflows that can be started for a job module, taken from the job server's
        /// workflow manager for the WF_MODUL cast from nJobModul. wfItems stays null when the
        /// server returns no list or an empty one, and Result stays true in that case.
        /// </summary>
        public BoolResult GetSendableJobs(int nJobModul, out WFItemManager.WFItem[] wfItems)
        {
            ThrowIfNotAuthorized();

            wfItems = null;

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;

            List<WFItemManager.WFItem> lstWF = new List<WFItemManager.WFItem>();

            try
            {
                // This caller tests Error rather than Result. CheckJobServerConnection sets both
                // together, so the outcome is the same.
                BoolResult result2 = this.CheckJobServerConnection();
                if (result2.Error != null)
                {
                    return result2;
                }

                // Looks up the server info again and creates a new client, discarding the out
                // value. If the client or its workflow manager comes back null, the member access
                // throws and the catch reports it.
                lstWF = Dralalio.UACommonUD.UAWCF.GetJobServerClient(Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType), out _).GetWFItemManagerByModul(((WF_MODUL)nJobModul)).Workflows;
                if (lstWF != null)
                {
                    if (lstWF.Count > 0)
                    {
                        wfItems = lstWF.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError(ex.ToString());
                retVal.Result = false;
            }

            return retVal;
        }

        /// <summary>
        /// Starts a job either on an existing folder or on a set of loose documents gathered into a
        /// new folder. Both paths first move the material into the system quick stack for UARCHIV.
        /// They then create a job instance for JOB_MODUL and JOB_NAME, point it at the folder and
        /// run it. If the job cannot be created or run, the moves are undone and an error is
        /// returned.
        /// </summary>
        public BoolResult SendJob(SendJobRequestInfo jobRequestInfo)
        {
            ThrowIfNotAuthorized();

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;

            try
            {
                // A failed connection check is returned unchanged before any folder or document is
                // touched.
                BoolResult result2 = CheckJobServerConnection();
                if (!result2.Result)
                {
                    return result2;
                }

                ServerInfo localServerInfoFromSystemDatabase = Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType);

                // The addressee comes straight from the request: ADDRESSAT gives its kind and
                // ADDRESSAT_NAME its name.
                UA_Adressat uaAdressat = new UA_Adressat();
                uaAdressat.Art = jobRequestInfo.ADDRESSAT;
                uaAdressat.strName = jobRequestInfo.ADDRESSAT_NAME;
                // The quick stack ID is resolved before any move, so both branches can park the
                // folder there while the job is handed to the server.
                string sQuickStackId = CSystemStackManager.GetSystemStackGuid(this._baseContext, UniarchModul.UARCHIV);

                using (OdbcConnection odbcConnection = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    if (jobRequestInfo.IS_FOLDER_JOB)
                    {
                        string sFolderId = jobRequestInfo.FOLDER_ID;

                        // A missing folder and a folder that reports an error are handled
                        // separately; the second message carries the folder ID. Both return before
                        // anything is moved.
                        FolderInfo folderInfo = Folder.GetById(sFolderId, odbcConnection);
                        if (folderInfo == null)
                        {
                            return new BoolResult() { Error = new CManageError(string.Format("Mappe mit ID:{0} existiert nicht.", sFolderId)), Result = false };
                        }
                        if (folderInfo.Error != null)
                        {
                            return new BoolResult() { Error = new CManageError(string.Format("{0} (MappenID:{1})", folderInfo.Error.ErrorMsg, sFolderId)), Result = false };
                        }
                        
                        // The return value of Move is not read. folderInfo keeps describing the
                        // folder for the rollback moves below.
                        Folder.Move(folderInfo, sQuickStackId, odbcConnection);

                        JobManager jm = new JobManager(localServerInfoFromSystemDatabase);
                        // This branch passes the folder's NAME in the position where the other
                        // branch passes JOB_NAME, and gives an empty string array. The folder is
                        // linked through StrFolderGuid on the next line.
                        JobInstanceData ji = new JobInstanceData(jobRequestInfo.MANDNR, jobRequestInfo.ABSENDER_KUERZEL, uaAdressat, folderInfo.NAME, new string[0], UniarchModul.UARCHIV);
                        ji.Data.StrFolderGuid = folderInfo.ID;
                        // A null result means no job instance could be created. A non-null job
                        // supplies the workflow path that DoJob follows next.
                        JobInstance job = jm.CreateJobInstance((WF_MODUL)jobRequestInfo.JOB_MODUL, jobRequestInfo.JOB_NAME, ji);
                        if (job != null)
                        {
                            ji.Data.StrNextWorkFlow = job.WfItem.TypeWFPath;
                            // A null or whitespace return from DoJob counts as failure. The folder
                            // then goes back to the request's STAPEL_ID, which is the only place
                            // this path knows as the folder's earlier stack.
                            if (string.IsNullOrWhiteSpace(jm.DoJob(ji.Data)))
                            {
                                Folder.Move(folderInfo, jobRequestInfo.STAPEL_ID, odbcConnection);
                                retVal.Error = new CManageError("Der Job konnte nicht gestartet werden!");
                                retVal.Result = false;
                            }
                        }
                        else
                        {
                            // The same rollback applies when no job instance was created: the
                            // folder goes back to STAPEL_ID and the error is reported.
                            Folder.Move(folderInfo, jobRequestInfo.STAPEL_ID, odbcConnection);
                            retVal.Error = new CManageError("Der Job konnte nicht gestartet werden!");
                            retVal.Result = false;
                        }
                    }
                    else
                    {
                        FolderInfo responseFolderInfo;
                        string sNwFolderId;

                        // ToString("N") formats the GUID as 32 hex digits with no hyphens, and
                        // this text becomes the new folder's ID.
                        Guid NwGuid = Guid.NewGuid();
                        sNwFolderId = NwGuid.ToString("N");

                        // The new folder is created in the quick stack. A creation error is thrown
                        // and reported by the outer catch before any document has been moved.
                        responseFolderInfo = Folder.Create(sNwFolderId, jobRequestInfo.JOB_NAME, jobRequestInfo.ABSENDER_KUERZEL, FolderTypes.NORMAL, "", sQuickStackId, "", "", odbcConnection, "");
                        if (responseFolderInfo.Error != null)
                        {
                            throw new Exception(string.Format("{0} (MappenID:{1})", responseFolderInfo.Error.ErrorMsg, sNwFolderId));
                        }

                        // Only the keys, which are document IDs, are used for the move into the
                        // new folder. The values hold each document's original stack and are kept
                        // for the rollback.
                        foreach (KeyValuePair<string, string> idpair in jobRequestInfo.ID_LIST)
                        {
                            string sOldDocId = idpair.Key;

                            Document.Move(CDocument.GetDocumentData(_baseContext, sOldDocId), sNwFolderId, odbcConnection);
                        }

                        JobManager jm = new JobManager(localServerInfoFromSystemDatabase);
                        JobInstanceData ji = new JobInstanceData(jobRequestInfo.MANDNR, jobRequestInfo.ABSENDER_KUERZEL, uaAdressat, jobRequestInfo.JOB_NAME, new string[0], UniarchModul.UARCHIV);
                        ji.Data.StrFolderGuid = sNwFolderId;

                        // Same creation step as in the folder branch. Here the folder is the new
                        // one and the job name comes from the request.
                        JobInstance job = jm.CreateJobInstance((WF_MODUL)jobRequestInfo.JOB_MODUL, jobRequestInfo.JOB_NAME, ji);

                        if (job != null)
                        {
                            ji.Data.StrNextWorkFlow = job.WfItem.TypeWFPath;
                            // On failure each document goes back to the stack named in its ID_LIST
                            // value before the new folder is deleted, so the folder is empty when
                            // Folder.Delete runs.
                            if (String.IsNullOrWhiteSpace(jm.DoJob(ji.Data)))
                            {
                                foreach (KeyValuePair<string, string> idpair in jobRequestInfo.ID_LIST)
                                {
                                    string sOldStackId = idpair.Value;
                                    string sOldDocId = idpair.Key;

                                    Document.Move(CDocument.GetDocumentData(_baseContext, sOldDocId), sOldStackId, odbcConnection);
                                }
                                Folder.Delete(responseFolderInfo, odbcConnection, true);
                                retVal.Error = new CManageError("Der Job konnte nicht gestartet werden!");
                                retVal.Result = false;
                            }
                        }
                        else
                        {
                            // Same rollback when no job instance was created: the documents return
                            // to their stacks and the temporary folder is deleted.
                            foreach (KeyValuePair<string, string> idpair in jobRequestInfo.ID_LIST)
                            {
                                string sOldStackId = idpair.Value;
                                string sOldDocId = idpair.Key;
                                Document.Move(CDocument.GetDocumentData(_baseContext, sOldDocId), sOldStackId, odbcConnection);
                            }
                            Folder.Delete(responseFolderInfo, odbcConnection, true);
                            retVal.Error = new CManageError("Der Job konnte nicht gestartet werden!");
                            retVal.Result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the folder-creation error thrown above, become the error
                // text of the result.
                retVal.Error = new CManageError(ex.ToString());
                retVal.Result = false;
            }

            return retVal;
        }

        /// <summary>
        /// Reads the user's job list from the job server as XML and maps every row into a
        /// JSJobInfo. The storage types sent to the server depend on nModul through GetAblageTypen.
        /// An empty XML reply is a success that leaves jobInfos null, and any exception also leaves
        /// it null with Result false. DeleteJobs, ResendJobs, PickUpJobs and AbortJobs all call
        /// this method to find the jobs behind the IDs they receive.
        /// </summary>
        public BoolResult GetJobsForUser(int nModul, out JSJobInfo[] jobInfos)
        {
            ThrowIfNotAuthorized();

            jobInfos = null;

            List<JSJobInfo> lJobInfos = new List<JSJobInfo>();

            BoolResult retVal = new BoolResult();
            retVal.Result = true;
            retVal.Error = null;

            // The connection check runs outside the try, so an exception from it reaches the
            // caller instead of becoming an error result. A failed check is returned unchanged.
            BoolResult result2 = this.CheckJobServerConnection();
            if (!result2.Result)
            {
                return result2;
            }

            try
            {
                using (OdbcConnection odbcConnection = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    ServerInfo localServerInfoFromSystemDatabase = Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType);
                    Dralalio.UAServiceLib.IServiceUA SShuaServiceClient = Dralalio.UACommonUD.UAWCF.GetJobServerClient(localServerInfoFromSystemDatabase, out _);
                    // A null client skips the whole block and returns Result true with jobInfos
                    // still null.
                    if (SShuaServiceClient != null)
                    {
                        DsJobs dsShuaJobs = new DsJobs();


                        // This call passes its own guard, because the same guard has already
                        // passed at the top of this method.
                        AblageTyp[] ablageTypen = GetAblageTypen(nModul);

                        // Sends the user code, the storage types and the context's Fibu. The reply
                        // is XML text, or null or empty when there is nothing to load.
                        string sXmlShuaWFJobs = SShuaServiceClient.GetJobsListWithStellvertreter(_sKuerzel, ablageTypen, this._baseContext.ConContext.Fibu);

                        if (!String.IsNullOrEmpty(sXmlShuaWFJobs))
                        {
                            // The XML is loaded into the typed SYS_DMS_JOBS table of a fresh
                            // DsJobs set. That table's schema decides the column types that the
                            // casts below depend on.
                            TextReader reader = new StringReader(sXmlShuaWFJobs);
                            dsShuaJobs.SYS_DMS_JOBS.ReadXml(reader);
                        }
                        else
                        {
                            retVal.Error = null;
                            retVal.Result = true;
                            return retVal;
                        }

                        lJobInfos = new List<JSJobInfo>();

                        // ToTable copies the view's rows into a new table. No filter or sort is
                        // set, so it holds every loaded row in load order.
                        DataView dvShuaWfJobs = new DataView(dsShuaJobs.SYS_DMS_JOBS);
                        DataTable dtShuaWfJobs = dvShuaWfJobs.ToTable();

                        foreach (DataRow row in dtShuaWfJobs.Rows)
                        {
                            JSJobInfo singleJobInfo = new JSJobInfo();

                            // Text columns map DBNull to an empty string and numeric columns map
                            // it to 0. The direct (int) casts expect Int32 values. A column of
                            // another type throws InvalidCastException, and the catch turns that
                            // into a failed call for the whole list.
                            singleJobInfo.An = (row["AN"] == System.DBNull.Value ? "" : row["AN"].ToString());
                            singleJobInfo.ID = (row["ID"] == System.DBNull.Value ? "" : row["ID"].ToString());
                            singleJobInfo.Info = (row["INFO"] == System.DBNull.Value ? "" : row["INFO"].ToString());
                            singleJobInfo.MandNr = (row["MANDNR"] == System.DBNull.Value ? 0 : (int)row["MANDNR"]);
                            singleJobInfo.Kanzlei = (row["KANZLEI"] == System.DBNull.Value ? 0 : (int)row["KANZLEI"]);
                            singleJobInfo.BetriebNr = (row["BETRIEBNR"] == System.DBNull.Value ? 0 : (int)row["BETRIEBNR"]);
                            singleJobInfo.FolderID = (row["FOLDERID"] == System.DBNull.Value ? "" : row["FOLDERID"].ToString());
                            singleJobInfo.CompanyId = (row["COMPANYID"] == System.DBNull.Value ? "" : row["COMPANYID"].ToString());
                            singleJobInfo.WfModul = (row["WFMODUL"] == System.DBNull.Value ? 0 : (int)row["WFMODUL"]);
                            singleJobInfo.ZielARO = (row["ZIELARO"] == System.DBNull.Value ? "" : row["ZIELARO"].ToString());
                            singleJobInfo.Status = (row["STATUS"] == System.DBNull.Value ? 0 : (int)row["STATUS"]);
                            singleJobInfo.Info = (row["INFO"] == System.DBNull.Value ? "" : row["INFO"].ToString());
                            singleJobInfo.UserId = (row["USERID"] == System.DBNull.Value ? "" : row["USERID"].ToString());
                            singleJobInfo.EmpfaengerArt = (row["EMPFAENGERART"] == System.DBNull.Value ? 0 : (int)row["EMPFAENGERART"]);
                            // ERSTELLT is read through its text form and DateTime.TryParse with
                            // the current culture. Both DBNull and unparseable text give the fixed
                            // fallback DateTime built here.
                            if (row["ERSTELLT"] == System.DBNull.Value)
                            {
                                singleJobInfo.Erstellt = new DateTime(1900, 1, 1);
                            }
                            else
                            {
                                DateTime dtErstellt = new DateTime();
                                if (DateTime.TryParse(row["ERSTELLT"].ToString(), out dtErstellt))
                                {
                                    singleJobInfo.Erstellt = dtErstellt;
                                }
                                else
                                {
                                    singleJobInfo.Erstellt = new DateTime(1900, 1, 1);
                                }
                            }
                            singleJobInfo.Betreff = (row["BETREFF"] == System.DBNull.Value ? "" : row["BETREFF"].ToString());
                            singleJobInfo.SECURITYTOKEN = (row["SECURITYTOKEN"] == System.DBNull.Value ? "" : row["SECURITYTOKEN"].ToString());
                            singleJobInfo.NEXTWORKFLOW = (row["NEXTWORKFLOW"] == System.DBNull.Value ? "" : row["NEXTWORKFLOW"].ToString());
                            // A missing SERVERTYP becomes WCFServerType.NOT_SET rather than 0, so
                            // later comparisons against server types see an explicit unset value.
                            singleJobInfo.SERVERTYP = (WCFServerType)(row["SERVERTYP"] == System.DBNull.Value ? (int)UAManagement.Server.WCFServerType.NOT_SET : (int)row["SERVERTYP"]);
                            singleJobInfo.WFCOMPLETEDSTATUS = (row["WFCOMPLETEDSTATUS"] == System.DBNull.Value ? "" : row["WFCOMPLETEDSTATUS"].ToString());
                            singleJobInfo.WF_ID = (row["WF_ID"] == System.DBNull.Value ? "" : row["WF_ID"].ToString());
                            // SOURCEMODUL is parsed from text rather than cast, so any column type
                            // whose text is numeric works. DBNull or non-numeric text gives 0.
                            if (row["SOURCEMODUL"] == System.DBNull.Value)
                            {
                                singleJobInfo.SOURCEMODUL = 0;
                            }
                            else
                            {
                                int sourcemodul;
                                if (int.TryParse(row["SOURCEMODUL"].ToString(), out sourcemodul))
                                {
                                    singleJobInfo.SOURCEMODUL = sourcemodul;
                                }
                                else
                                {
                                    singleJobInfo.SOURCEMODUL = 0;
                                }
                            }
                            singleJobInfo.SERVER_ID = (row["SERVER_ID"] == System.DBNull.Value ? "" : row["SERVER_ID"].ToString());



                            lJobInfos.Add(singleJobInfo);

                        }
                        // The array is assigned only after every row has been mapped, so a failure
                        // on any row leaves jobInfos null.
                        jobInfos = lJobInfos.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError(ex.ToString());
                retVal.Result = false;
            }

            return retVal;
        }

        /// <summary>
        /// Deletes the user's jobs whose IDs are listed, but only when the job's Status is 4 or 32;
        /// any other status adds a message instead. IDs that are not in the user's job list are
        /// passed over without a message. All messages are returned together, and Result is false
        /// when there is at least one.
        /// </summary>
        public BoolResult DeleteJobs(int nModul, string[] sArrJobID)
        {
            ThrowIfNotAuthorized();

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;

            BoolResult result2 = this.CheckJobServerConnection();
            if (!result2.Result)
            {
                return result2;
            }

            try
            {
                using (OdbcConnection odbcConnection = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    // The client is obtained before the list is fetched. A null client skips the
                    // work and returns Result true.
                    ServerInfo localServerInfoFromSystemDatabase = Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType);
                    Dralalio.UAServiceLib.IServiceUA SShuaServiceClient = Dralalio.UACommonUD.UAWCF.GetJobServerClient(localServerInfoFromSystemDatabase, out _);
                    if (SShuaServiceClient != null)
                    {

                        List<string> lErrors = new List<string>();

                        JSJobInfo[] jobInfos;

                        // The nested call runs its own guard, connection check and server query,
                        // and any failure there is returned unchanged. The list comes through a
                        // separate client, not the one used for deleting.
                        var response = GetJobsForUser(nModul, out jobInfos);
                        if (!response.Result)
                        {
                            return response;
                        }

                        // The outer loop runs over jobs and the inner loop over requested IDs.
                        // Each match therefore causes one DeleteJob call per occurrence of that ID
                        // in sArrJobID.
                        foreach (JSJobInfo job in jobInfos)
                        {
                            foreach (string jobId in sArrJobID)
                            {
                                if (job.ID == jobId)
                                {
                                    if (job.Status == 4 || job.Status == 32)
                                    {
                                        // A server error is collected by its message and does not
                                        // stop the loop, so the remaining jobs are still tried.
                                        BoolResult result = SShuaServiceClient.DeleteJob(job.ID, _sKuerzel, (UniarchModul)nModul);
                                        if (result.Error != null)
                                        {
                                            lErrors.Add(result.Error.ErrorMsg);
                                        }
                                    }
                                    else
                                    {
                                        // The message names the job ID so the caller can tell
                                        // which entry was refused because of its status.
                                        lErrors.Add("Der Job mit der ID '" + job.ID + "' konnte nicht gelöscht werden, da der Status dies nicht zugelassen hat.");
                                    }
                                }
                            }
                        }


                        ((System.ServiceModel.ICommunicationObject)(SShuaServiceClient)).Close();
                        // The service channel is closed just before this point, after all
                        // deletions. Each message gets a leading newline. Example: messages x and
                        // y give the text Fehler beim Löschen:, then a blank line, then x and y on
                        // their own lines.
                        if (lErrors.Count > 0)
                        {
                            string sErrors = String.Empty;
                            foreach (string error in lErrors)
                            {
                                sErrors += "\n" + error;
                            }
                            retVal.Result = false;

                            retVal.Error = new CManageError("Fehler beim Löschen:\n" + sErrors);
                        }
                        else
                        {
                            retVal.Result = true;
                            retVal.Error = null;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(ex.ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Restarts the listed jobs by building fresh job data from each stored job and handing it
        /// to the job server. A job counts as restarted when DoJob returns a non-empty string. The
        /// old job is then deleted on the server, and its archive status is set to Restarted with a
        /// message naming sFullUserName and the current time. A job whose DoJob returns null or
        /// empty stays as it was and adds no error, so bresult can be true even when nothing was
        /// resent.
        /// </summary>
        public BoolResult ResendJobs(int nModul, string sFullUserName, string[] sArrJobIds)
        {
            ThrowIfNotAuthorized();
            BoolResult bresult = new BoolResult();
            bresult.Error = null;
            bresult.Result = true;

            try
            {
                // Here the client is created before the connection check. A null client skips
                // everything and returns Result true.
                IServiceUA SShuaServiceClient = Dralalio.UACommonUD.UAWCF.GetJobServerClient(Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType), out _);
                if (SShuaServiceClient != null)
                {

                    BoolResult result2 = this.CheckJobServerConnection();
                    if (!result2.Result)
                    {
                        return result2;
                    }

                    JSJobInfo[] jobInfos;

                    // The job list is used to find the stored data for each requested ID. A
                    // failure there is returned unchanged.
                    var response = GetJobsForUser(nModul, out jobInfos);
                    if (!response.Result)
                    {
                        return response;
                    }


                    using (OdbcConnection odbcConnection = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                    {
                        odbcConnection.Open();

                        foreach (JSJobInfo job in jobInfos)
                        {
                            foreach (string jobId in sArrJobIds)
                            {
                                if (job.ID == jobId)
                                {
                                    UA_Adressat uaAdressat = new UA_Adressat();
                                    // EmpfaengerArt 0 maps to a person and 1 to a group, both
                                    // named by An. Any other value leaves the addressee as it was
                                    // constructed.
                                    switch (job.EmpfaengerArt)
                                    {
                                        case 0:
                                            uaAdressat.Art = ADRESSAT_ART.Person;
                                            uaAdressat.strName = job.An;
                                            uaAdressat.Name = uaAdressat.strName;
                                            break;
                                        case 1:
                                            uaAdressat.Art = ADRESSAT_ART.Gruppe;
                                            uaAdressat.strName = job.An;
                                            uaAdressat.Name = uaAdressat.strName;
                                            break;
                                        default:
                                            break;
                                    }

                                    // The new job data reuses the stored job's Mandant, Kanzlei,
                                    // BetriebNr, UserId, FolderID, NEXTWORKFLOW and Betreff, so
                                    // the resent job continues at the workflow step recorded for
                                    // the old one. The module comes from nModul, not from the job.
                                    JobData jobData = JobManager.GetJobDataObject(job.MandNr, job.Kanzlei, job.BetriebNr, job.UserId, uaAdressat, job.FolderID, job.NEXTWORKFLOW, job.Betreff, null, (UniarchModul)nModul);
                                    if (!string.IsNullOrEmpty(SShuaServiceClient.DoJob(jobData)))
                                    {
                                        SShuaServiceClient.DeleteJob(job.ID, _sKuerzel, (UniarchModul)nModul);
                                        // Writes through the ODBC connection opened above. The
                                        // message contains DateTime.Now formatted with the current
                                        // culture.
                                        JobArchiv.SetSysJobStatusAndMessage(job.ID, (int)common_cs.JobStatus.Restarted, string.Format("Erneut gestartet von {0} am {1}", sFullUserName, System.DateTime.Now.ToString()), odbcConnection);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bresult.Error = new CManageError(ex.ToString());
                bresult.Result = false;
            }

            return bresult;
        }

        /// <summary>
        /// Nimmt (dauerhaft) einen abgeschlossenen Job vom Server ab.
        /// Im Falle eines Ablagejobs, wird dieser Job der Stapelansicht des angemeldeten Benutzers zugefügt.
        /// </summary>
        public PickUpJobResult PickUpJobs(int nMandNr, int nKanzlei, int nFibu, string sDestStackID, int nModul, string[] sArrJobIds)
        {
            // Returns a PickUpJobResult. Problems with single jobs are collected into ERROR while
            // RESULT stays true. RESULT ends false when the whole call stops: an unknown Mandant,
            // no users for it, a failed job list, or an exception.
            ThrowIfNotAuthorized();

            PickUpJobResult retVal = new PickUpJobResult();
            retVal.ERROR = null;
            retVal.RESULT = true;

            try
            {
                IServiceUA SShuaServiceClient = Dralalio.UACommonUD.UAWCF.GetJobServerClient(Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType), out _);
                if (SShuaServiceClient != null)
                {
                    // A failed check is copied into the result, but the method continues. The
                    // later job-list call runs the same check and returns early if it fails.
                    BoolResult result2 = this.CheckJobServerConnection();
                    if (!result2.Result)
                    {
                        retVal.ERROR = result2.Error;
                        retVal.RESULT = result2.Result;
                    }

                    using (OdbcConnection dbConnection = new OdbcConnection(this._baseContext.ConContext.ConnStrUD))
                    {
                        dbConnection.Open();

                        UserInfo currentUser = null;

                        // The Mandant is found by number, Kanzlei and Fibu. The user record is
                        // looked up among its users only to build a readable name for the status
                        // message.
                        MandantInfo currentMandant = UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei, nFibu, dbConnection);
                        if (currentMandant != null)
                        {
                            UserInfos usersInGroup = User.GetByMandant(currentMandant, dbConnection);
                            if (usersInGroup.Result != null && usersInGroup.Result.Length > 0)
                            {
                                // FirstOrDefault leaves currentUser null when the user code is not
                                // among the Mandant's users, and the status message then uses the
                                // plain code.
                                currentUser = usersInGroup.Result.Where(singleInfo => singleInfo.KUERZEL == this._sKuerzel).FirstOrDefault();
                            }
                            else
                            {
                                retVal.ERROR = new CManageError("Für den Mandanten '" + nMandNr.ToString() + "' konnten keine Benutzer gefunden werden!");
                                retVal.RESULT = false;
                                return retVal;
                            }
                        }
                        else
                        {
                            retVal.ERROR = new CManageError("Der Mandant '" + nMandNr.ToString() + "' konnte nicht gefunden werden!");
                            retVal.RESULT = false;
                            return retVal;
                        }


                        List<KeyValuePair<string, string>> jobsAbholErrors = new List<KeyValuePair<string, string>>();

                        retVal.MANDNR = nMandNr;
                        // The value undefined is replaced by the ID of the user's stack named
                        // Standard for UARCHIV in this Mandant and Kanzlei. The first returned
                        // entry is taken, and an empty or missing result throws into the outer
                        // catch.
                        if (sDestStackID == "undefined")
                        {
                            sDestStackID = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(
                                   _sKuerzel,
                                   nMandNr,
                                   nKanzlei,
                                   (int)UniarchModul.UARCHIV,
                                   0,
                                   "Standard",
                                   null, null, dbConnection).Result[0].ID;
                        }

                        JSJobInfo[] jobInfos;


                        // The job list is fetched after the Mandant and stack checks. A failure
                        // copies its error and flag into the result and returns.
                        var response = GetJobsForUser(nModul, out jobInfos);
                        if (!response.Result)
                        {
                            retVal.ERROR = response.Error;
                            retVal.RESULT = response.Result;
                            return retVal;
                        }

                        // The outer loop runs over requested IDs so that each one can be reported
                        // when not found. The job list is scanned once per ID.
                        foreach (string jobID in sArrJobIds)
                        {
                            bool bFoundJob = false;
                            foreach (JSJobInfo jobInfo in jobInfos)
                            {
                                if (jobInfo.ID == jobID)
                                {
                                    bFoundJob = true;
                                    // STACK_ID and FOLDER_ID are overwritten for every matched
                                    // job, so after several jobs they describe the last match.
                                    retVal.STACK_ID = sDestStackID;
                                    retVal.FOLDER_ID = jobInfo.FolderID;
                                    // Jobs of server type UNI_ARCHIV_LOCAL_JOB count as found but
                                    // are neither moved nor reported as errors.
                                    if (jobInfo.SERVERTYP != WCFServerType.UNI_ARCHIV_LOCAL_JOB)
                                    {
                                        // Info without the capture marker marks a plain storage
                                        // job, whose folder is moved into the destination stack.
                                        // With the marker, the capture branch further down merges
                                        // the job's output back into the working folder or
                                        // document.
                                        if (!jobInfo.Info.Contains(AutoJobTypHelper.CAP_JOB_INFO_MARKER))
                                        {
                                            // Only Finished or Interupted jobs are picked up. Any
                                            // other status is recorded as an error under the job's
                                            // Betreff.
                                            if (jobInfo.Status == (int)common_cs.JobStatus.Finished || jobInfo.Status == (int)common_cs.JobStatus.Interupted)
                                            {
                                                // A folder that cannot be read is recorded with the
                                                // folder's own error message, and the job stays on
                                                // the server.
                                                FolderInfo folderInfo = Folder.GetById(jobInfo.FolderID, dbConnection);
                                                if (folderInfo.Error == null)
                                                {

                                                    // The folder is moved first. Indexing, renaming and
                                                    // the state check then work on the moved folder's
                                                    // ID.
                                                    FolderInfo folderInfoNew = Folder.Move(folderInfo, sDestStackID, dbConnection);

                                                    if (folderInfoNew.Error == null)
                                                    {
                                                        CDocumentData[] docData = Document.GetAllByFolderID(folderInfoNew.ID, dbConnection);

                                                        // Default index values are filled for the whole
                                                        // folder before each document's index is loaded
                                                        // below.
                                                        Dralalio.UACommonUD.CCapUDDocument.CompleteIndexFieldsWithDefaults(folderInfoNew.ID, this._baseContext);

                                                        foreach (CDocumentData singleDoc in docData)
                                                        {
                                                            // Each document's index is loaded. The document is
                                                            // renamed to A_NAME, or to HEFTNAME when A_NAME is
                                                            // blank, and only when the name differs. Example: a
                                                            // document named Scan with A_NAME Rechnung becomes
                                                            // Rechnung, while blank A_NAME and HEFTNAME leave it
                                                            // as Scan.
                                                            CapIndexCollection docIndexCollection = new CapIndexCollection(this._baseContext, singleDoc.ID, false, false, false, false, false, true, false, false, false);
                                                            ((IExtendedDocIndex)docIndexCollection).Load();
                                                            if (!String.IsNullOrWhiteSpace(docIndexCollection.DocIndex.GetIndexField("A_NAME")))
                                                            {
                                                                if (singleDoc.NAME != docIndexCollection.DocIndex.GetIndexField("A_NAME"))
                                                                {
                                                                    Document.Rename(singleDoc.ID, docIndexCollection.DocIndex.GetIndexField("A_NAME"), dbConnection);
                                                                }
                                                            }
                                                            else if (!String.IsNullOrWhiteSpace(docIndexCollection.DocIndex.GetIndexField("HEFTNAME")))
                                                            {
                                                                if (singleDoc.NAME != docIndexCollection.DocIndex.GetIndexField("HEFTNAME"))
                                                                {
                                                                    Document.Rename(singleDoc.ID, docIndexCollection.DocIndex.GetIndexField("HEFTNAME"), dbConnection);
                                                                }
                                                            }

                                                            DocState tempDocState;
                                                            // The mandatory-field check uses the job's Mandant,
                                                            // Kanzlei and BetriebNr and yields a document state,
                                                            // which is saved for that document.
                                                            CapIndexCollection.PruefePflichtfelderUD(singleDoc.ID, this._baseContext, jobInfo.MandNr, jobInfo.Kanzlei, jobInfo.BetriebNr, out tempDocState);
                                                            DocState.SaveDocState2DB(tempDocState, singleDoc.ID, dbConnection);

                                                        }

                                                        // The job is deleted on the server only after all
                                                        // documents are processed. The archive entry is then
                                                        // marked Fetched with the user's combined name, or
                                                        // the plain code, and the current time.
                                                        SShuaServiceClient.JobDelete(jobInfo.ID);

                                                        string sCompleteUserName = "";
                                                        if (currentUser != null)
                                                        {
                                                            sCompleteUserName = currentUser.CombinedUserString;
                                                        }
                                                        else
                                                        {
                                                            sCompleteUserName = _sKuerzel;
                                                        }

                                                        JobArchiv.SetSysJobStatusAndMessage(jobInfo.ID, (int)common_cs.JobStatus.Fetched, string.Format("Abgeholt von {0} am {1}", sCompleteUserName, System.DateTime.Now.ToString()), dbConnection);
                                                    }
                                                    else
                                                    {
                                                        // A failed move is recorded under the job's Betreff
                                                        // with the target stack ID, and the job is left on
                                                        // the server.
                                                        jobsAbholErrors.Add(new KeyValuePair<string, string>(jobInfo.Betreff, "Fehler beim Verschieben der Mappe in den Stapel mit der ID '" + sDestStackID + "'!"));
                                                    }
                                                }
                                                else
                                                {
                                                    jobsAbholErrors.Add(new KeyValuePair<string, string>(jobInfo.Betreff, folderInfo.Error.ErrorMsg));
                                                }

                                            }
                                            else
                                            {
                                                jobsAbholErrors.Add(new KeyValuePair<string, string>(jobInfo.Betreff, "Der Job war weder fertiggestellt noch wurde er unterbrochen."));
                                            }
                                        }
                                        else
                                        {
                                            //Dokumentenverwaltungsablagejob
                                            string sSqlQuery = "";
                                            // The folder capture marker selects SYS_MAPPEN, and
                                            // any other capture job selects SYS_DMS_HEFT. Either
                                            // query finds the record whose WORKING_JOB_ID is this
                                            // job, which the steps below treat as the folder or
                                            // document the job worked on.
                                            bool bIsCapAtomaticWorkingFolderJob = false;
                                            if (jobInfo.Info.Contains(AutoJobTypHelper.CAP_JOB_INFO_MARKER_FOLDER))
                                            {
                                                sSqlQuery = "select ID from SYS_MAPPEN where WORKING_JOB_ID = ?";
                                                bIsCapAtomaticWorkingFolderJob = true;
                                            }
                                            else
                                            {
                                                sSqlQuery = "select ID from SYS_DMS_HEFT where WORKING_JOB_ID = ?";
                                            }

                                            using (OdbcCommand dbCommand = new OdbcCommand(sSqlQuery, dbConnection))
                                            {
                                                // Only the first matching row is read. If there is
                                                // none, the ID stays empty.
                                                dbCommand.Parameters.Clear();
                                                dbCommand.Parameters.AddWithValue("", jobInfo.ID);
                                                string sFolderIdWorkingJob = "";
                                                using (OdbcDataReader folderIdReader = dbCommand.ExecuteReader())
                                                {
                                                    if (folderIdReader.Read())
                                                    {
                                                        sFolderIdWorkingJob = folderIdReader["ID"].ToString();
                                                    }
                                                }

                                                if (bIsCapAtomaticWorkingFolderJob)
                                                {
                                                    // Folder case: only after the server confirms the
                                                    // deletion are the job folder's documents moved into
                                                    // the working folder, by rewriting MAPPEN_ID in
                                                    // SYS_DMS_HEFT. The working folder is then released
                                                    // by clearing WORKING_JOB_ID and resetting
                                                    // FOLDERTYPE to NORMAL.
                                                    if (SShuaServiceClient.JobDelete(jobInfo.ID))
                                                    {
                                                        Dralalio.UACommonUD.CCapUDDocument.CompleteIndexFieldsWithDefaults(jobInfo.FolderID, this._baseContext);

                                                        // The documents are listed before the MAPPEN_ID
                                                        // update. Only their IDs are used afterwards, and
                                                        // the update does not change them.
                                                        CDocumentData[] singleDocData = Document.GetAllByFolderID(jobInfo.FolderID, dbConnection);

                                                        // The same command object is reused.
                                                        // Parameters.Clear is needed before each new text,
                                                        // because markers are positional and old values
                                                        // would otherwise be bound first.
                                                        dbCommand.Parameters.Clear();
                                                        dbCommand.CommandText = "update SYS_DMS_HEFT set MAPPEN_ID = ? where MAPPEN_ID = ?";
                                                        dbCommand.Parameters.AddWithValue("", sFolderIdWorkingJob);
                                                        dbCommand.Parameters.AddWithValue("", jobInfo.FolderID);
                                                        dbCommand.ExecuteNonQuery();

                                                        dbCommand.Parameters.Clear();
                                                        dbCommand.CommandText = "update SYS_MAPPEN set WORKING_JOB_ID = '', FOLDERTYPE = ?  where ID = ?";
                                                        dbCommand.Parameters.AddWithValue("", (int)FolderTypes.NORMAL);
                                                        dbCommand.Parameters.AddWithValue("", sFolderIdWorkingJob);
                                                        dbCommand.ExecuteNonQuery();
                                                        foreach (CDocumentData singleDoc in singleDocData)
                                                        {
                                                            DocState tempDocState;
                                                            CapIndexCollection.PruefePflichtfelderUD(singleDoc.ID, this._baseContext, jobInfo.MandNr, jobInfo.Kanzlei, jobInfo.BetriebNr, out tempDocState);
                                                            DocState.SaveDocState2DB(tempDocState, singleDoc.ID, dbConnection);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Document case: the original document is found by
                                                    // WORKING_JOB_ID. The first document of the job
                                                    // folder takes its place in the original folder, and
                                                    // the original row is deleted. Example: with
                                                    // original document O in folder F and processed
                                                    // document P in job folder J, P's MAPPEN_ID becomes
                                                    // F and O's row is removed.
                                                    CDocumentData[] docData = Document.GetByWorkingJobId(jobInfo.ID, dbConnection);
                                                    if (docData != null)
                                                    {
                                                        string sOldFolderId = jobInfo.FolderID;

                                                        // Here defaults are filled before the server
                                                        // deletion, while the folder case fills them after
                                                        // it.
                                                        Dralalio.UACommonUD.CCapUDDocument.CompleteIndexFieldsWithDefaults(sOldFolderId, this._baseContext);

                                                        if (SShuaServiceClient.JobDelete(jobInfo.ID))
                                                        {
                                                            CDocumentData[] singleDocData = Document.GetAllByFolderID(sOldFolderId, dbConnection);

                                                            // Only the first document of the job folder is
                                                            // moved. The UPDATE also matches the old folder ID,
                                                            // so it changes nothing if that document has already
                                                            // left the folder.
                                                            if (singleDocData != null && singleDocData.Length > 0)
                                                            {
                                                                CDocumentData singleDoc = singleDocData[0];
                                                                string sqlUpdateMappenId = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID=? WHERE MAPPEN_ID=? AND ID=?";
                                                                using (OdbcCommand dbCmdMappenId = new OdbcCommand(sqlUpdateMappenId, dbConnection))
                                                                {
                                                                    dbCmdMappenId.Parameters.AddWithValue("", docData[0].MAPPEN_ID);
                                                                    dbCmdMappenId.Parameters.AddWithValue("", sOldFolderId);
                                                                    dbCmdMappenId.Parameters.AddWithValue("", singleDoc.ID);
                                                                    dbCmdMappenId.ExecuteNonQuery();
                                                                }

                                                                // Removes the original document's row, the one found
                                                                // by WORKING_JOB_ID, now that the processed document
                                                                // has taken its folder slot.
                                                                using (OdbcCommand dbCmd = new OdbcCommand("DELETE FROM SYS_DMS_HEFT WHERE ID = ?", dbConnection))
                                                                {
                                                                    dbCmd.Parameters.AddWithValue("", docData[0].ID);
                                                                    dbCmd.ExecuteNonQuery();
                                                                }

                                                                // The state check runs on the moved document, which
                                                                // now sits in the original folder.
                                                                DocState tempDocState;
                                                                CapIndexCollection.PruefePflichtfelderUD(singleDoc.ID, this._baseContext, jobInfo.MandNr, jobInfo.Kanzlei, jobInfo.BetriebNr, out tempDocState);
                                                                DocState.SaveDocState2DB(tempDocState, singleDoc.ID, dbConnection);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // An unmatched ID is recorded under the ID itself, because there is no
                            // Betreff to use.
                            if (!bFoundJob)
                            {
                                jobsAbholErrors.Add(new KeyValuePair<string, string>(jobID, "Der Job mit der ID '" + jobID + "' konnte nicht von dem Benutzer '" + _sKuerzel + "' abgeholt werden!"));
                            }
                        }

                        // Per-job errors do not lower RESULT, so callers must read ERROR to see
                        // them. With two or more errors, the message starts with the plural
                        // heading and then repeats the singular heading before each job line.
                        if (jobsAbholErrors.Count == 1)
                        {
                            retVal.ERROR = new CManageError("Folgender Job konnte nicht abgeholt werden:\n\nJob: " + jobsAbholErrors[0].Key + " Grund: " + jobsAbholErrors[0].Value);
                            retVal.RESULT = true;
                        }
                        else if (jobsAbholErrors.Count > 1)
                        {
                            string sMessage = "Folgende Jobs konnten nicht abgeholt werden:\n\n";
                            foreach (KeyValuePair<string, string> jobError in jobsAbholErrors)
                            {
                                sMessage = sMessage + "Folgender Job konnte nicht abgeholt werden:\n\nJob: " + jobError.Key + " Grund: " + jobError.Value + "\n";
                            }
                            retVal.ERROR = new CManageError(sMessage);
                            retVal.RESULT = true;
                        }
                        else
                        {
                            retVal.ERROR = null;
                            retVal.RESULT = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.ERROR = new CManageError(ex.ToString());
                retVal.RESULT = false;
            }

            return retVal;
        }

        /// <summary>
        /// Aborts the listed jobs through the job server found in the system database, which is the
        /// same server for every job. A result of -1 or -2 from AbortJobInstance marks that server
        /// as failed, and no further aborts are sent to it; other results are not inspected. Failed
        /// servers are named in the error by NAME, and Result is false when any server failed.
        /// </summary>
        public BoolResult AbortJobs(int nModul, string[] sArrJobIds)
        {
            ThrowIfNotAuthorized();

            BoolResult retVal = new BoolResult();
            retVal.Error = null;
            retVal.Result = true;

            try
            {

                ServerInfo localServerInfoFromSystemDatabase = Dralalio.UACommonUD.UAWCF.GetServerInfo(_baseContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, _baseContext.ConContext.DbType);
                // The client is created only to test it for null. The aborts themselves go through
                // AbortJobInstance with the server info.
                if (Dralalio.UACommonUD.UAWCF.GetJobServerClient(localServerInfoFromSystemDatabase, out _) != null)
                {
                    BoolResult result2 = this.CheckJobServerConnection();
                    if (!result2.Result)
                    {
                        return result2;
                    }

                    JSJobInfo[] jobInfos;

                    // The job list limits aborts to IDs the user can see. A failure is returned
                    // unchanged.
                    var response = GetJobsForUser(nModul, out jobInfos);
                    if (!response.Result)
                    {
                        return response;
                    }

                    using (OdbcConnection dbConnection = new OdbcConnection(this._baseContext.ConContext.ConnStrUD))
                    {
                        dbConnection.Open();

                        // Keyed by server ID so each server is reported once. With the single
                        // server info used here, it holds at most one entry.
                        Dictionary<string, string> failedServerDictionary = new Dictionary<string, string>();

                        foreach (JSJobInfo jobInfo in jobInfos)
                        {
                            foreach (string jobID in sArrJobIds)
                            {
                                if (jobID == jobInfo.ID)
                                {

                                    // Checked before each call, so a server that has failed once
                                    // is skipped for the remaining jobs.
                                    if (!failedServerDictionary.ContainsKey(localServerInfoFromSystemDatabase.ID))
                                    {
                                        // The Result of the returned object carries the numeric
                                        // status that the switch examines.
                                        int nResult = Dralalio.UACommonUD.UAWCF.AbortJobInstance(jobInfo.ID, localServerInfoFromSystemDatabase, _sKuerzel, dbConnection).Result;
                                        switch (nResult)
                                        {
                                            case -2:
                                            case -1:
                                                {
                                                    failedServerDictionary.Add(localServerInfoFromSystemDatabase.ID, localServerInfoFromSystemDatabase.NAME);
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                        }

                        if (failedServerDictionary.Count > 0)
                        {
                            List<string> failedServerList = new List<string>();

                            foreach (KeyValuePair<string, string> failedServerPair in failedServerDictionary)
                            {
                                failedServerList.Add(failedServerPair.Value);
                            }

                            string sMessage = "Jobs von folgenden Servern können nicht abgebrochen werden, da sie nicht erreichbar sind:";

                            // The error text is the heading, a blank line, then one failed server
                            // name per line.
                            retVal.Error = new CManageError(string.Format("{0}\n\n{1}", sMessage, string.Join("\n", failedServerList)));
                            retVal.Result = false;
                        }
                        else
                        {
                            retVal.Error = null;
                            retVal.Result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(ex.ToString());
            }

            return retVal;
        }
    }
}
