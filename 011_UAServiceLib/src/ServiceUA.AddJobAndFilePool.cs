/*
 * Lists workflow assemblies, checks and records jobs, and moves files into and out of pools on
 * disk for the WCF service. Both workflow listings pick a folder from a category string and return
 * full paths joined by ';'. AddJob checks the addressee against the BENUTZER or GRUPPE tables over
 * ODBC, may redirect the job to the "Administratoren" or "SS500" group, fills in mail addresses
 * and then stores a JSJobInfo in _jobStore. The pool methods read, append and delete files under
 * LO_PATH or strDirPoolName, and UADataInPool keys files by their MD5 hash in the in-memory
 * m_dsJobDB table. Large uploads follow a fixed order: BeginChunk, then TransferChunk once per
 * piece in order, then AddChunkFileItem, which checks the hash and removes the temp folder through
 * DeleteChunk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Security.Cryptography;
using M = common_cs;
using U = Dralalio;
using U_MAN = UAManagement;
using U_JOB = Dralalio.BLL.Jobs;
using U_LOG = UAManagement.Logging;
using U_USR = UAManagement.FENSAREX;
using U_MAIL = UAManagement.Email;
using U_FAULT = common_cs.WFFaults;
using UAManagement;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using System.Text;
using common_cs;
using System.ServiceModel.Channels;
using System.Data;
using UAManagement.FENSAREX;
using UniLight.Thumbnail;
using Dralalio.Scan.Background;
using common_cs.WFItemManager;
using common_cs.WF_RES;
using U_CTX = Dralalio.Context;
using Dralalio.DB;
using Dralalio.Lang;

namespace UAServiceLib
{
    public partial class ServiceUA : IServiceUA
    {
        /// <summary>
        /// Returns in UAWorkflowList every workflow assembly whose "Modul" property equals the
        /// requested module. It loads each assembly that CWFItemManager finds and creates an
        /// instance of the type "UA.Dralalio_WF1". Matching paths are appended with a trailing ';'.
        /// The result is an empty string when nothing matches.
        /// </summary>
        public void GetWorkflowsByModul(M.WF_MODUL modul, string strArt, out string UAWorkflowList)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            Console.WriteLine("Get Worflows for Modul : " + modul);
            string strWorkFlowPath = M.CHelpers.CleanPath(this.serverConfig.Data.WorkflowDirectory);
            UAWorkflowList = "";
            // Only "Rechnungswesen" and "Allgemein" add a subfolder; any other value searches the
            // base directory itself. For example, a base of C:\WF with "Allgemein" gives
            // C:\WF\Allgemein.
            switch (strArt)
            {
                case "Rechnungswesen":
                    strWorkFlowPath = strWorkFlowPath + "\\Rechnungswesen";
                    break;
                case "Allgemein":
                    strWorkFlowPath = strWorkFlowPath + "\\Allgemein";
                    break;
            }
            DirectoryInfo info = new DirectoryInfo(strWorkFlowPath);
            // A missing folder is created so the item manager scans an empty directory and returns
            // no workflows instead of failing.
            if (!info.Exists)
            {
                info.Create();
            }
            CWFItemManager manager = new CWFItemManager(strWorkFlowPath, _SystemContext);
            manager.GetWorkflows(modul);
            foreach (WFItem ctx in manager.Workflows)
            {
                // Assembly.LoadFile loads the assembly from its full path. The workflow type is
                // looked up by this fixed name.
                Type type = Assembly.LoadFile(ctx.WFFullName).GetType("UA.Dralalio_WF1");
                PropertyInfo property = type.GetProperty("Modul");
                object obj2 = null;
                // If the constructor throws, the workflow is skipped without a log line and is
                // left out of the result.
                try
                {
                    obj2 = Activator.CreateInstance(type);
                }
                catch
                {
                    continue;
                }
                // A type without a Modul property is neither added to the list nor logged.
                if (property != null)
                {
                    // The property value is cast to WF_MODUL and compared with the requested
                    // module to decide whether the workflow is included.
                    wfModul = (M.WF_MODUL)property.GetValue(obj2, null);
                    if (wfModul.Equals(modul))
                    {
                        Console.WriteLine(string.Format("Modul : {0} -- {1} wird hinzugefügt", wfModul.ToString(), ctx.WFFullName));
                        // Each match adds its path and a ';'. Two matches give "a.dll;b.dll;", so
                        // callers that split the string get an empty last element.
                        UAWorkflowList = UAWorkflowList + ctx.WFFullName + ";";
                    }
                    else
                    {
                        Console.WriteLine(string.Format("Modul : {0} -- {1} wird ignoriert", wfModul.ToString(), ctx.WFFullName));
                    }

                }
            }
        }

        /// <summary>
        /// Lists workflow assemblies by file name only, with no loading or module filter. It uses
        /// the same folder choice as GetWorkflowsByModul and returns the full paths of the
        /// top-level files joined by ';'.
        /// </summary>
        public void GetWorkFlows(string strArt, out string UAWorkflowList)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            string strWorkFlowPath = M.CHelpers.CleanPath(this.serverConfig.Data.WorkflowDirectory);
            UAWorkflowList = "";
            switch (strArt)
            {
                case "Rechnungswesen":
                    strWorkFlowPath = strWorkFlowPath + "\\Rechnungswesen";
                    break;
                case "Allgemein":
                    strWorkFlowPath = strWorkFlowPath + "\\Allgemein";
                    break;
            }

            DirectoryInfo di = new DirectoryInfo(strWorkFlowPath);
            if (!di.Exists)
            {
                di.Create();
            }

            // Directory.GetFiles returns full paths from this folder only, not from its
            // subfolders. Every file is logged, but only those with the extension ".dll" are
            // returned. The == comparison is case-sensitive, so a file ending in ".DLL" is left
            // out.
            string[] sWFList = Directory.GetFiles(strWorkFlowPath);
            foreach (string sWorkflowName in sWFList)
            {
                Console.WriteLine("WorkflowName : " + sWorkflowName);
                if (Path.GetExtension(sWorkflowName) == ".dll")
                {
                    UAWorkflowList = UAWorkflowList + sWorkflowName + ";";
                }
            }
        }

        /// <summary>
        /// Checks the job's addressee in the database and may rewrite Adressat.Name, Adressat.Art
        /// and Adressat.EMail before storing the job under strInstanceId. Inactive users and groups
        /// go to "Administratoren". Unknown ones go to "SS500", and HandleGroupNotExists is asked
        /// to create that group. strInfo carries a note about any redirection to an inactive
        /// addressee into the stored record.
        /// </summary>
        public void AddJob(JobData jobby, String strInstanceId)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(string.Format("Überprüfe Adressat : {0}", jobby.Adressat.Name));
            Console.ForegroundColor = ConsoleColor.Gray;
            string strInfo = string.Empty;
            // The using block disposes the connection on every path. If Open fails, the exception
            // goes to the caller before any job is stored.
            using (var dbCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    dbCon.Open();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Only Person and Gruppe are checked. For any other Art the addressee and its mail
                // stay as given, and the job is stored with an empty Info.
                switch (jobby.Adressat.Art)
                {
                    case ADRESSAT_ART.Person:
                        string strKuerzel = string.Empty;
                        // Names of the form "[AB] - user1" give the two-letter short code "AB". If
                        // the text starts with "[" but does not match, for example "[ABC] - x",
                        // strKuerzel stays empty and the lookup below finds no row for a real
                        // code.
                        if (jobby.Adressat.Name.StartsWith("["))
                        {
                            Regex rgx = new Regex(@"\[(?<Kuerzel>[a-zA-Z]{2})\] - (?<Benutzerkennung>.*)");

                            MatchCollection match = rgx.Matches(jobby.Adressat.Name);
                            if (match.Count > 0)
                            {
                                Console.ForegroundColor = ConsoleColor.Yellow;
                                Console.WriteLine(string.Format("Kürzel : {0}", match[0].Groups["Kuerzel"].Value));
                                Console.WriteLine(string.Format("Benutzerkennung : {0}", match[0].Groups["Benutzerkennung"].Value));
                                Console.ForegroundColor = ConsoleColor.Gray;

                                strKuerzel = match[0].Groups["Kuerzel"].Value;
                            }
                        }
                        else
                        {
                            // A name without the leading "[" is used whole as the short code.
                            strKuerzel = jobby.Adressat.Name;
                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine(string.Format("Kürzel : {0}", strKuerzel));
                            Console.ForegroundColor = ConsoleColor.Gray;
                        }


                        // ODBC binds '?' placeholders by position, so the empty parameter name is
                        // enough.
                        OdbcCommand cmdByKuerzel = new OdbcCommand(string.Format("SELECT * FROM BENUTZER WHERE KUERZEL=?"), dbCon);
                        cmdByKuerzel.Parameters.AddWithValue("", strKuerzel);

                        OdbcDataReader recByKuerzel;
                        try
                        {
                            recByKuerzel = cmdByKuerzel.ExecuteReader();
                        }
                        catch (Exception dbEx)
                        {
                            throw new FaultException<U_FAULT.DatabaseFault>(new U_FAULT.DatabaseFault("Überprüfung des Empfängers.", dbEx.Message, dbEx.ToString()));
                        }
                        bool bReceiverOK = false;
                        string strMail = "";
                        // There are three outcomes. An INAKTIV value of 1 redirects the job to the
                        // group "Administratoren". An active row marks the receiver as valid and
                        // captures its EMAIL column. A missing row renames the addressee to
                        // "SS500".
                        if (recByKuerzel.Read())
                        {
                            if ((int)recByKuerzel["INAKTIV"] == 1)
                            {
                                // This lookup runs on its own connection while recByKuerzel still
                                // holds a reader on dbCon. The note uses the combined user string
                                // when the lookup succeeds and the raw Name otherwise. The lookup
                                // is keyed by the full Name, not by strKuerzel.
                                using (var tempDBCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    tempDBCon.Open();
                                    UAManagement.FENSAREX.UserInfo info1 = UAManagement.FENSAREX.User.GetById(jobby.Adressat.Name, tempDBCon);
                                    if (info1 != null && info1.Error == null)
                                    {
                                        strInfo = string.Format("Adressat {0} ist Inaktiv Job wird auf die Administratoren weitergeleitet", info1.CombinedUserString);
                                    }
                                    else
                                    {
                                        strInfo = string.Format("Adressat {0} ist Inaktiv Job wird auf die Administratoren weitergeleitet", jobby.Adressat.Name);
                                    }
                                }

                                LogServiceLog("Der angegebene Benutzer ist Inaktiv, Job wird an Gruppe \"Administratoren\" weitergeleitet.", U_LOG.LogEntryType.Warning);

                                // The job now goes to a group, so Art changes as well. bReceiverOK
                                // stays false, so the mail addresses below come from "SS500", not
                                // from the administrators.
                                jobby.Adressat.Name = "Administratoren";
                                jobby.Adressat.Art = ADRESSAT_ART.Gruppe;
                                Console.ForegroundColor = ConsoleColor.Yellow;
                                Console.WriteLine("Adressat ist Inaktiv Job wird auf die Administratoren weitergeleitet");
                                Console.ForegroundColor = ConsoleColor.Gray;
                            }
                            else
                            {
                                Console.ForegroundColor = ConsoleColor.Yellow;
                                Console.WriteLine("Adressat : OK");
                                Console.ForegroundColor = ConsoleColor.Gray;
                                bReceiverOK = true;
                                strMail = recByKuerzel["EMAIL"].ToString();
                            }
                        }
                        else
                        {
                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine("Adressat : Fehler");
                            Console.ForegroundColor = ConsoleColor.Gray;
                            bReceiverOK = false;
                            // Art stays Person here, and only the name changes. The new name
                            // "SS500" is passed on, so HandleGroupNotExists tries to create that
                            // group and mails a notice to the user "SU".
                            jobby.Adressat.Name = "SS500";
                            LogServiceLog("Der angegebene Benutzer existiert nicht, Job wird an Gruppe \"SS500\" weitergeleitet.", U_LOG.LogEntryType.Warning);
                            HandleGroupNotExists(jobby.Adressat.Name, jobby.StrNextWorkFlow, jobby.DtErstelltAm, jobby.StrAbsender, dbCon);
                        }
                        // The reader is closed before GetCombinedUserEmailsFromGroup reuses dbCon.
                        recByKuerzel.Close();
                        // Only an active, existing user gets their own address. Inactive and
                        // unknown users both get the combined mail addresses of the "SS500" group
                        // members.
                        if (bReceiverOK)
                        {
                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine("Email des Benutzers : " + strMail);
                            Console.ForegroundColor = ConsoleColor.Gray;
                            bReceiverOK = false;
                            jobby.Adressat.EMail = strMail;
                        }
                        else
                        {
                            //SS500 Benutzer bekommen eine Mail
                            jobby.Adressat.EMail = M.CHelpers.GetCombinedUserEmailsFromGroup("SS500", dbCon);

                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine("Email der Benutzer der Gruppe : " + jobby.Adressat.EMail);
                            Console.ForegroundColor = ConsoleColor.Gray;
                            bReceiverOK = false;
                        }
                        break;
                    // The group path mirrors the person path: it looks up GRUPPE by name,
                    // redirects inactive groups and creates "SS500" for unknown ones. Art is
                    // already Gruppe, so only Name changes.
                    case ADRESSAT_ART.Gruppe:
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine(string.Format("Gruppe : {0}", jobby.Adressat.Name));
                        Console.ForegroundColor = ConsoleColor.Gray;

                        OdbcCommand cmdByGroupname = new OdbcCommand("SELECT * FROM GRUPPE WHERE NAME=? ", dbCon);
                        // A null group name is sent as an empty string, so the query still runs
                        // with a bound parameter.
                        cmdByGroupname.Parameters.AddWithValue("", jobby.Adressat.Name ?? string.Empty);
                        OdbcDataReader recByGroupname = null;

                        try
                        {
                            recByGroupname = cmdByGroupname.ExecuteReader();
                        }
                        catch (Exception dbEx)
                        {
                            throw new FaultException<U_FAULT.DatabaseFault>(new U_FAULT.DatabaseFault("Überprüfung der Gruppe.", dbEx.Message, dbEx.ToString()));
                        }

                        bool bGroupOk = false;
                        if (recByGroupname.Read())
                        {
                            // An inactive group is redirected to "Administratoren". Unlike the
                            // person path, strInfo uses the raw name without a user lookup.
                            if ((int)recByGroupname["INAKTIV"] == 1)
                            {
                                strInfo = string.Format("Adressat {0} ist Inaktiv Job wird auf die Administratoren weitergeleitet", jobby.Adressat.Name);
                                LogServiceLog("Die angegebene Gruppe ist Inaktiv, Job wird an Gruppe \"Administratoren\" weitergeleitet.", U_LOG.LogEntryType.Warning);
                                jobby.Adressat.Name = "Administratoren";
                                Console.ForegroundColor = ConsoleColor.Yellow;
                                Console.WriteLine("Adressat ist Inaktiv Job wird auf die Administratoren weitergeleitet");
                                Console.ForegroundColor = ConsoleColor.Gray;
                            }
                            else
                            {
                                Console.ForegroundColor = ConsoleColor.Yellow;
                                Console.WriteLine("Adressat : OK");
                                Console.ForegroundColor = ConsoleColor.Gray;
                                bGroupOk = true;
                            }
                        }
                        else
                        {
                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine("Adressat : Fehler....Neuer Adressat \"SS500\"");
                            Console.ForegroundColor = ConsoleColor.Gray;
                            jobby.Adressat.Name = "SS500";
                            LogServiceLog("Die angegebene Gruppe existiert nicht, Job wird an Gruppe \"SS500\" weitergeleitet.", U_LOG.LogEntryType.Warning);
                            HandleGroupNotExists(jobby.Adressat.Name, jobby.StrNextWorkFlow, jobby.DtErstelltAm, jobby.StrAbsender, dbCon);
                        }
                        recByGroupname.Close();
                        // Only an active group uses its own members' addresses. An inactive or
                        // unknown group gets the addresses of the "SS500" members.
                        if (bGroupOk)
                        {
                            jobby.Adressat.EMail = M.CHelpers.GetCombinedUserEmailsFromGroup(jobby.Adressat.Name, dbCon);

                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine("Email der Benutzer der Gruppe : " + jobby.Adressat.EMail);
                            Console.ForegroundColor = ConsoleColor.Gray;
                            bGroupOk = false;
                        }
                        else
                        {
                            //SS500 Benutzer bekommen eine Mail

                            jobby.Adressat.EMail = M.CHelpers.GetCombinedUserEmailsFromGroup("SS500", dbCon);

                            Console.ForegroundColor = ConsoleColor.Yellow;
                            Console.WriteLine("Email der Benutzer der Gruppe : " + jobby.Adressat.EMail);
                            Console.ForegroundColor = ConsoleColor.Gray;
                            bGroupOk = false;
                        }
                        break;

                } // end case

                // The connection is closed before the job record is built, so the writes to the
                // job store below do not depend on dbCon.
                dbCon.Close();

                string strId = System.Guid.NewGuid().ToString("N");

                // The record uses the possibly redirected Name and Art. Erstellt is the server's
                // local time now, not jobby.DtErstelltAm. ID is the caller's strInstanceId, so the
                // caller owns the job's identity.
                var info = new UAManagement.Jobs.JSJobInfo();
                {
                    info.UserId = jobby.StrAbsender;
                    info.NEXTWORKFLOW = jobby.StrNextWorkFlow;
                    info.An = jobby.Adressat.Name;
                    info.Erstellt = DateTime.Now;
                    info.ID = strInstanceId;
                    info.Status = 1;
                    info.Info = strInfo;
                    int tmpInt = 0;
                    // A mandant that is not numeric, null or empty becomes 0. For example, "0042"
                    // gives 42 and "12a" gives 0.
                    int.TryParse(jobby.StrMandant, out tmpInt);
                    info.MandNr = tmpInt;
                    info.FolderID = jobby.StrFolderGuid;
                    info.Kanzlei = jobby.Kanzlei;
                    info.BetriebNr = jobby.BetriebNr;
                    info.WfModul = jobby.WFModul;
                    info.EmpfaengerArt = (int)jobby.Adressat.Art;
                    info.Betreff = jobby.StrBeschreibung;
                    info.SERVER_ID = this.serverConfig.Data.EndPoint.ServerId;
                }
                try
                {
                    // A store failure is reported through ReportCriticalError and not thrown, so
                    // the caller receives no error and the method goes on.
                    _jobStore.AddJob(info, UAManagement.Server.WCFServerType.WCFJobServer);
                }
                catch (Exception ex)
                {
                    this.ReportCriticalError(string.Format("Fehler beim hinzufügen des Jobs.", ex.ToString()));
                }
                // The connection string is written back into the job object after the store
                // attempt, whether or not that attempt succeeded.
                jobby.StrDSNUADMS = _SystemContext.Data.DBContext.ConnStrUADMS;

            }
        }

        /// <summary>
        /// Tries to create sGroupName with the description "Automatisch erstellt", then mails the
        /// user "SU" a success or failure report. The report shows the sender's combined user
        /// string when it can be resolved and the raw id otherwise. A mail that cannot be sent is
        /// written to the service log as Critical, so the notice is not lost.
        /// </summary>
        private void HandleGroupNotExists(string sGroupName, string sWorkflow, DateTime dtErstellt, string sAbsender, OdbcConnection con)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            // The status is printed as a left-aligned 30-character label followed by a
            // right-aligned 5-character result on the same console line.
            Console.Write("{0, -30}", "Group not exists...try create");

            string sAbsenderName = sAbsender;
            UserInfo userAbsender = User.GetById(sAbsender, con);
            if (userAbsender != null && userAbsender.Error == null)
            {
                sAbsenderName = userAbsender.CombinedUserString;
            }
            var newGruppe = Gruppe.Create(sGroupName, "Automatisch erstellt", null, con);
            // Success is judged only by a non-null result with no Error set. Anything else takes
            // the failure path.
            if (newGruppe != null && newGruppe.Error == null)
            {
                Console.WriteLine("{0, 5}", "OK");

                string sMessage = string.Format("Bei dem Job {0} ist die Gruppe {1} als Empfänger eingetragen und wurde dadurch automatisch vom JobServer erstellt.\n\nJob Details :\n"
                                                + "Erstellt : {2}\n" + "Absender : {3}",
                                                sWorkflow, sGroupName, dtErstellt, sAbsenderName);
                if (!TrySendEmail("SU", "JobServer Information", sMessage, con))
                {
                    LogServiceLog("Fehler beim senden der Benachrichtigungs EMail an der Administrator. \nNachrichtentext : " + sMessage, U_LOG.LogEntryType.Critical);
                }
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");

                string sMessage = string.Format("Der JobServer hat versucht die Gruppe : {0} automatisch anzulegen. Job Details\n"
                                                + "An : {1}\n" + "Erstellt : {2}\n" + "Job : {3}\n" + "Von : {4}",
                                                sGroupName, sGroupName, dtErstellt, sWorkflow, sAbsenderName);
                if (!TrySendEmail("SU", "JobServer Fehler", sMessage, con))
                {
                    LogServiceLog("Fehler beim senden der Benachrichtigungs EMail an der Administrator. \nNachrichtentext : " + sMessage, U_LOG.LogEntryType.Critical);
                }
            }
            Console.ForegroundColor = ConsoleColor.Gray;
        }

        /// <summary>
        /// Sends a mail to the user with short code sKuerzel and returns false only when that user
        /// has no address or when sending fails. Both failures are also logged to the Workflow log.
        /// If the user lookup itself fails, nothing is sent and the method returns true, so callers
        /// log nothing.
        /// </summary>
        private bool TrySendEmail(string sKuerzel, string sSubject, string sMessage, OdbcConnection con)
        {
            var info = UAManagement.FENSAREX.User.GetById(sKuerzel, con);
            if (info != null && info.Error == null)
            {
                if (string.IsNullOrWhiteSpace(info.EMAIL))
                {
                    U_LOG.LogPool.Get(U_LOG.ProductName.Workflow)
                          .WriteLogEntry(U_LOG.LogEntryType.Error, string.Format("Fehler beim senden der EMail Benachrichtigung an : {0} \nDetails dem Benutzer ist keine EMail Adresse zugeordnet", info.CombinedUserString));
                    return false;
                }
                var info1 = UAManagement.Email.StandardSMTPMail.Send(info.EMAIL, sSubject, sMessage, con);
                // The console label is written after Send returns, so the label and the OK or
                // Failure result share one line.
                Console.Write("{0, -30}", string.Format("EMail wird an ({0}){1} gesendet", info.KUERZEL, info.EMAIL));
                if (!info1.Result)
                {
                    // The console result falls back to "Not Set" when the result carries no error
                    // object.
                    Console.WriteLine("{0, 5}", "Failure" + ((info1.Error != null) ? info1.Error.ErrorMsg : "Not Set"));
                    U_LOG.LogPool.Get(U_LOG.ProductName.Workflow)
                            .WriteLogEntry(U_LOG.LogEntryType.Error, string.Format("Fehler beim senden der EMail Benachrichtigungan : {0} \nDetails : {1}", info.EMAIL, (info1.Error != null) ? info1.Error.ErrorMsg : ""));
                    return false;
                }
                Console.WriteLine("{0, 5}", "OK");
            }
            return true;
        }

        /// <summary>
        /// Logs the call and returns true; any reply at all shows the client that the service
        /// answered.
        /// </summary>
        public bool UAConnectTest()
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            return true;
        }
        /// <summary>
        /// UAGuidDataInPool
        /// </summary>
        /// <param name="DataBytes">Byte-Array with Data from Client</param>
        public string UAGuidDataInPool(byte[] DataBytes, string strFullFileName)
        {
            // A plain upload is treated as DOK_ART.DOC, so it is stored under the "_ocrin" folder
            // of the pool.
            return UAGuidDataInPoolFromDokArt(DataBytes, strFullFileName, U_MAN.DOK_ART.DOC);
        }

        /// <summary>
        /// Appends DataBytes to a file in the pool subfolder chosen by dokArt and returns the full
        /// path. TEXT maps to "_ocrout", THUMBNAIL to "thmb", RDATA and ANNOTATION to "RDATA", and
        /// DOC or any other value to "_ocrin". For example, THUMBNAIL with "x.bmp" writes
        /// LO_PATH\thmb\x.bmp.
        /// </summary>
        public string UAGuidDataInPoolFromDokArt(byte[] DataBytes, string strFullFileName, U_MAN.DOK_ART dokArt)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            Console.WriteLine(strFullFileName);
            string sPath = "_ocrin";
            switch (dokArt)
            {
                case U_MAN.DOK_ART.DOC:
                    sPath = "_ocrin";
                    break;
                case U_MAN.DOK_ART.DOK_ART_TEXT:
                    sPath = "_ocrout";
                    break;
                case U_MAN.DOK_ART.DOK_ART_RDATA:
                    sPath = "RDATA";
                    break;
                case U_MAN.DOK_ART.DOK_ART_THUMBNAIL:
                    sPath = "thmb";
                    break;
                case U_MAN.DOK_ART.DOK_ART_ANNOTATION:
                    sPath = "RDATA";
                    break;
            }
            // Path.Combine returns strFullFileName alone when it is rooted, and "..\" parts can
            // leave the folder. The combined path is therefore checked against the subfolder
            // before any write.
            string strPathToSave = Path.Combine(this._SystemContext.Data.LoContext.LO_PATH, sPath, strFullFileName);
            try
            {
                // A path outside the subfolder raises ArgumentException. The catch below turns it
                // into a FileOperationFault like any I/O error.
                if (!IsPathInsideDirectory(Path.Combine(this._SystemContext.Data.LoContext.LO_PATH, sPath), strPathToSave))
                    throw new ArgumentException("Die Datei liegt nicht im Pool.", "strFullFileName");
                // FileMode.Append creates the file or extends it, so sending the same name again
                // adds bytes instead of replacing them. Write(byte[]) writes raw bytes, so the
                // encoding has no effect on them.
                BinaryWriter bw = new BinaryWriter(File.Open(strPathToSave, FileMode.Append), Encoding.Default);
                bw.Write(DataBytes);
                bw.Close();
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("Fehler beim Datei-Zugriff auf : {0}", strPathToSave), U_LOG.LogEntryType.Error);
                throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = ex.ToString() });
            }
            return strPathToSave;
        }

        /// <summary>
        /// Reads the whole file LO_PATH\&lt;id&gt;.&lt;ext&gt; into memory. It reads from the pool
        /// root, not from a subfolder. For example, "abc" and "tif" read LO_PATH\abc.tif.
        /// </summary>
        public byte[] UAGuidDataAusPool(string strFileID, string strExtension, string strDSN)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            string strPathToLoad = Path.Combine(_SystemContext.Data.LoContext.LO_PATH, strFileID + "." + strExtension);
            Console.WriteLine("GetFile aus DataPool : " + strPathToLoad);
            byte[] bContent = null;
            try
            {
                // The combined path must stay inside LO_PATH. A rooted id or "..\" parts are
                // rejected and reported as a FileOperationFault.
                if (!IsPathInsideDirectory(_SystemContext.Data.LoContext.LO_PATH, strPathToLoad))
                    throw new ArgumentException("Die Datei liegt nicht im Pool.", "strFileID");
                bContent = File.ReadAllBytes(strPathToLoad);
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("Fehler beim Zugriff auf die Datei :{0}\nFileId : {1} - Extension : {2}", strPathToLoad, strFileID, strExtension), U_LOG.LogEntryType.Error);
                throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = ex.ToString() });
            }
            return bContent;
        }

        /// <summary>
        /// Reports whether the file for a guid exists, using a fixed subfolder and extension per
        /// kind. DOC uses _ocrin\&lt;guid&gt;.tif, TEXT uses _ocrout\&lt;guid&gt;.txt, RDATA uses
        /// rdata\&lt;guid&gt;.txt, THUMBNAIL uses thmb\&lt;guid&gt;.bmp and ANNOTATION uses
        /// rdata\&lt;guid&gt;.ann. A null or empty guid returns false without touching the disk.
        /// </summary>
        public bool FileExists(string strGuid, U_MAN.DOK_ART dokArt, string strDSN)
        {
            if (string.IsNullOrEmpty(strGuid))
                return false;

            string strFileLocation = string.Empty;
            switch (dokArt)
            {
                case U_MAN.DOK_ART.DOC:
                    strFileLocation = this._SystemContext.Data.LoContext.LO_PATH + "\\_ocrin\\" + strGuid + ".tif";
                    break;
                case U_MAN.DOK_ART.DOK_ART_TEXT:
                    strFileLocation = this._SystemContext.Data.LoContext.LO_PATH + "\\_ocrout\\" + strGuid + ".txt";
                    break;
                case U_MAN.DOK_ART.DOK_ART_RDATA:
                    strFileLocation = this._SystemContext.Data.LoContext.LO_PATH + "\\rdata\\" + strGuid + ".txt";
                    break;
                case U_MAN.DOK_ART.DOK_ART_THUMBNAIL:
                    strFileLocation = this._SystemContext.Data.LoContext.LO_PATH + "\\thmb\\" + strGuid + ".bmp";
                    break;
                case U_MAN.DOK_ART.DOK_ART_ANNOTATION:
                    strFileLocation = this._SystemContext.Data.LoContext.LO_PATH + "\\rdata\\" + strGuid + ".ann";
                    break;
            }
            try
            {
                if (File.Exists(strFileLocation))
                    return true;
            }
            catch (Exception ex)
            {
                ReportCriticalError(string.Format("Fehler beim Datei-Zugriff auf : {0} - Exception : {1}", strFileLocation, ex.ToString()));
                throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = ex.ToString() });
            }
            return false;
        }

        /// <summary>
        /// Deletes LO_PATH\&lt;id&gt;.&lt;ext&gt; and returns 0 on success or -1 on any error,
        /// including a path outside the pool. File.Delete does not throw for a missing file in an
        /// existing folder, so that case also returns 0.
        /// </summary>
        public int UAGuidDeleteDataAusPool(string strFileID, string strExtension, string sDSN)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            string strPathToLoad = Path.Combine(_SystemContext.Data.LoContext.LO_PATH, strFileID + "." + strExtension);
            Console.WriteLine("GetFile aus DataPool : " + strPathToLoad);
            try
            {
                if (!IsPathInsideDirectory(_SystemContext.Data.LoContext.LO_PATH, strPathToLoad))
                    throw new ArgumentException("Die Datei liegt nicht im Pool.", "strFileID");
                File.Delete(strPathToLoad);
            }
            catch (Exception)
            {
                LogServiceLog(string.Format("Fehler beim Löschen der Datei.\nFileID : {0}\nExtension : {1}\nPfad : {2}", strFileID, strExtension, strPathToLoad), U_LOG.LogEntryType.Error);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Files: those put into the pool by UADataInPool (ID = their hash), for UADataAusPool and
        /// UATxtDataAusPool. Jobs stays empty: the jobs live in the job store (_jobStore).
        /// </summary>
        private readonly UAServiceDS.JobDB m_dsJobDB = new UAServiceDS.JobDB();

        /// <summary>
        /// Stores uploaded bytes in strDirPoolName under their MD5 hash plus the original extension
        /// and returns the hash as the file id. Both the pool folder and its TXT subfolder are
        /// created on demand. A row in m_dsJobDB.Files records the hash, original name and folder,
        /// and UADataAusPool and UATxtDataAusPool later resolve the id through that row.
        /// </summary>
        public string UADataInPool(byte[] DataBytes, string strFileName)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            Console.WriteLine(strFileName);
            if (!Directory.Exists(strDirPoolName))
            {
                Directory.CreateDirectory(strDirPoolName);
            }
            if (!Directory.Exists(strDirPoolName + "\\TXT"))
            {
                Directory.CreateDirectory(strDirPoolName + "\\TXT");
            }
            MD5CryptoServiceProvider md5Crypro = new MD5CryptoServiceProvider();
            // BitConverter gives uppercase pairs such as "A1-B2-...". Dropping the dashes leaves a
            // 32-character hex id, so a file "scan.tif" is saved as <pool>\<32 hex>.tif.
            string strHashvalue = BitConverter.ToString(md5Crypro.ComputeHash(DataBytes));
            strHashvalue = strHashvalue.Replace("-", "");
            string strPathToSave = strDirPoolName + "\\" + strHashvalue + Path.GetExtension(strFileName);
            try
            {
                // The file is opened in append mode, so writing content whose hash and extension
                // already exist adds the bytes to the end of the existing file.
                BinaryWriter bw = new BinaryWriter(File.Open(strPathToSave, FileMode.Append), Encoding.Default);
                bw.Write(DataBytes);
                bw.Close();
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("Fehler beim Zugriff auf die Datei : {0}", strPathToSave), U_LOG.LogEntryType.Error);
                throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = ex.ToString() });
            }
            // A row is added only for a new hash, so identical content uploaded under another name
            // keeps the first name, and with it the first extension, in the table.
            if (m_dsJobDB.Files.FindByID(strHashvalue) == null)
                m_dsJobDB.Files.Rows.Add(strHashvalue, strFileName, strDirPoolName, strHashvalue);
            return strHashvalue;
        }

        /// <summary>
        /// Rebuilds the stored path from the table row as Dir\Hash plus the extension of the
        /// recorded name and returns the whole file. It only works for ids added by UADataInPool in
        /// this in-memory table.
        /// </summary>
        public byte[] UADataAusPool(string strFileID)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            byte[] bContent = null;
            UAServiceDS.JobDB.FilesRow fileRow = m_dsJobDB.Files.FindByID(strFileID);
            string strDir = fileRow.Dir;
            string strExt = Path.GetExtension(fileRow.Name);
            // The path is rebuilt from the row, not from the caller's text. The client therefore
            // chooses only an id, never a path.
            string strPathToLoad = string.Format("{0}\\{1}{2}", strDir, fileRow.Hash, strExt);
            try
            {
                bContent = File.ReadAllBytes(strPathToLoad);
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("Fehler beim Zugriff auf die Datei : {0} ", strPathToLoad), U_LOG.LogEntryType.Error);
                Console.WriteLine(string.Format("UADataAusPool:Konnte die datei:\"{0}\" nicht versenden.", strPathToLoad));
                throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = ex.ToString() });
            }
            Console.WriteLine(string.Format("Datei \"{0}\" wird abgeholt!", fileRow.Name));
            return bContent;
        }

        /// <summary>
        /// Returns the full-text file Dir\_ocrin\&lt;hash&gt;.txt for an id from UADataInPool. A
        /// missing text file is logged and raised as a FileOperationFault saying the full text was
        /// not found, so the method never returns bytes for that case.
        /// </summary>
        public byte[] UATxtDataAusPool(string strFileID)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            byte[] bContent = null;
            UAServiceDS.JobDB.FilesRow fileRow = m_dsJobDB.Files.FindByID(strFileID);
            string strDir = fileRow.Dir;
            string strExt = Path.GetExtension(fileRow.Name);
            string strPathTxt = string.Format("{0}\\_ocrin\\{1}.txt", strDir, fileRow.Hash);
            if (File.Exists(strPathTxt))
            {
                try
                {
                    bContent = File.ReadAllBytes(strPathTxt);
                }
                catch (Exception ex)
                {
                    LogServiceLog(string.Format("Fehler beim Zugriff auf die Volltext-Datei.\nFileID : {0}\nPfad : {1}", strFileID, strPathTxt), U_LOG.LogEntryType.Error);
                    Console.WriteLine(string.Format("UADataAusPool:Konnte die datei:\"{0}\" nicht versenden.", strPathTxt));
                    throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = ex.ToString() });
                }
            }
            else
            {
                string ret = "FNF"; //File Not Found
                bContent = new ASCIIEncoding().GetBytes(ret);
                LogServiceLog(string.Format("Fehler beim Zugriff auf die Datei : {0} ", strPathTxt), U_LOG.LogEntryType.Error);
                throw new FaultException<U_FAULT.FileOperationFault>(new U_FAULT.FileOperationFault() { Reason = "Volltext konnte nicht gefunden werden." });
            }
            Console.WriteLine(string.Format("Datei \"{0}\" wird abgeholt!", fileRow.Name));
            return bContent;
        }

        /// <summary>
        /// Appends Data to the file named by the full path Dateiname if it lies inside LO_PATH. It
        /// returns false instead of throwing when the path is outside the pool or any write fails.
        /// </summary>
        public bool SendOcrData(string Dateiname, string strID, byte[] Data)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            try
            {
                if (!IsPathInsideDirectory(_SystemContext.Data.LoContext.LO_PATH, Dateiname))
                    return false;
                BinaryWriter bw = new BinaryWriter(File.Open(Dateiname, FileMode.Append), Encoding.Default);
                bw.Write(Data);
                bw.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only formats the first input and output names into a message. Empty arrays throw
        /// IndexOutOfRangeException.
        /// </summary>
        public string DoOcr(string[] Input, string[] Output)
        {
            return string.Format("OCR: {0} -> {1}", Input[0], Output[0]);
        }

        /// <summary>
        /// Echoes the value back in a formatted string.
        /// </summary>
        public string GetData(int value)
        {
            return string.Format("You entered: {0}", value);
        }

        /// <summary>
        /// Overwrites NPrioritaet with a fixed value and returns the same job object it was given.
        /// </summary>
        public JobData GetOcrData(JobData OcrJob)
        {
            OcrJob.NPrioritaet = 123;
            return OcrJob;
        }

        /// <summary>
        /// Writes a job's new status to _jobStore. A failure is logged and raised to the WCF caller
        /// as an XMLFault that carries the message and full exception text.
        /// </summary>
        private void SaveDataSet(string sWFID, JobStatus status)
        {
            try
            {
                _jobStore.UpdateJobStatus(sWFID, status);
            }
            catch (Exception ex)
            {
                LogServiceLog(string.Format("Fehler beim speichern des DataSets.\n{0}", ex.ToString()), U_LOG.LogEntryType.Error);
                throw new FaultException<U_FAULT.XMLFault>(new U_FAULT.XMLFault("Speichern des DataSet's.", ex.Message, ex.ToString()));
            }
        }

        /// <summary>
        /// Closes the semaphore when the service object is finalized. Exceptions are swallowed
        /// because an exception escaping a finalizer ends the process.
        /// </summary>
        ~ServiceUA()
        {
            try
            {
                this._semaphore.Close();
            }
            catch (Exception)
            {
                return;
            }

        }

        /// <summary>
        /// Starts a chunked upload by returning a new 32-character hex id, with no dashes, together
        /// with the client's expected MD5. Nothing is written to disk yet; the temp folder appears
        /// with the first TransferChunk.
        /// </summary>
        public Chunk BeginChunk(string sMD5)
        {
            // Fragment-ID
            System.Guid guid = System.Guid.NewGuid();
            string chunkID = guid.ToString("N");
            // Antwort-Nachricht an den Client zusammenstellen und senden
            Chunk response = new Chunk();
            response.ID = chunkID;
            response.MD5 = sMD5;
            return response;
        }

        /// <summary>
        /// Appends one piece to DEF_TMP\&lt;id&gt;\&lt;id&gt;.tmp, creating the folder on first
        /// use. Pieces are joined in arrival order, so a client must send them one after another.
        /// Errors come back in the result with the exception message instead of being thrown.
        /// </summary>
        public U_MAN.BoolResult TransferChunk(Chunk chunk, byte[] Bytes)
        {
            U_MAN.BoolResult result = new U_MAN.BoolResult();

            string folderID = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, chunk.ID);
            try
            {
                // chunk.ID comes from the client, so the combined folder is checked to stay inside
                // DEF_TMP before anything is created.
                if (!IsPathInsideDirectory(_SystemContext.Data.DirectoryContext.DEF_TMP, folderID))
                    throw new ArgumentException("Der Chunk liegt nicht im temporären Verzeichnis.", "chunk");
                if (!Directory.Exists(folderID))
                {
                    Directory.CreateDirectory(folderID);
                }
                using (FileStream fs = new FileStream(Path.Combine(folderID, chunk.ID + ".tmp"), FileMode.Append))
                {
                    fs.Write(Bytes, 0, Bytes.Length);
                }
                result.Result = true;
            }
            catch (Exception ex)
            {
                ReportCriticalError(string.Format("Fehler beim Transfer des Chunks : {0}", chunk.ID));
                result.Result = false;
                result.Error = new CManageError(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Finishes a chunked upload. It checks that the temp folder and file exist, compares the
        /// client's MD5 with CHelpers.ComputeHash of the assembled file, hands the bytes to
        /// AddFileItemEx for the page and then removes the temp folder. On any failure the folder
        /// is kept and the error message is returned in the result.
        /// </summary>
        public U_MAN.BoolResult AddChunkFileItem(string sPageId, U_MAN.DOK_ART dokArt, Chunk chunk, string sFullFilename, string sErsteller)
        {
            PrintInfo(new System.Diagnostics.StackTrace(), string.Format("ChunkId : {0}", chunk.ID), string.Format("Filename : {0}", sFullFilename));

            U_MAN.BoolResult response = new U_MAN.BoolResult();
            string folderID = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, chunk.ID);
            try
            {
                if (!IsPathInsideDirectory(_SystemContext.Data.DirectoryContext.DEF_TMP, folderID) || !Directory.Exists(folderID))
                {
                    throw new Exception("Directory existiert nicht");
                }

                string sourceFile = Path.Combine(folderID, chunk.ID + ".tmp");
                if (!File.Exists(sourceFile))
                {
                    throw new Exception("File existiert nicht");
                }
                // check md5
                if (!chunk.MD5.Equals(CHelpers.ComputeHash(sourceFile)))
                {
                    throw new Exception("MD5 Prüfsumme stimmt nicht überein");
                }

                response = AddFileItemEx(sPageId, dokArt, File.ReadAllBytes(sourceFile), sFullFilename, sErsteller);
                if (!response.Result)
                {
                    throw new Exception("Fehler beim hinzufügen der Datei zur Page");
                }
                // The DeleteChunk result replaces the add result. If cleanup fails, the method
                // reports false even though the file was already added to the page.
                response = this.DeleteChunk(chunk);
            }
            catch (Exception ex)
            {
                ReportCriticalError(string.Format("Fehler beim abschließen der ChunkId : {0} - MD5 : {1}", chunk.ID, chunk.MD5));
                response.Result = false;
                response.Error = new CManageError(ex.Message);
            }
            return response;
        }

        /// <summary>
        /// Removes a chunk's temp folder and all its contents. A folder outside DEF_TMP is refused
        /// with an error. A folder that is already gone counts as success, so calling this twice,
        /// or after an earlier AddChunkFileItem, still returns true.
        /// </summary>
        public U_MAN.BoolResult DeleteChunk(Chunk chunk)
        {
            U_MAN.BoolResult result = new U_MAN.BoolResult();
            string sPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_TMP, chunk.ID);

            if (!IsPathInsideDirectory(_SystemContext.Data.DirectoryContext.DEF_TMP, sPath))
            {
                result.Result = false;
                result.Error = new CManageError("Der Chunk liegt nicht im temporären Verzeichnis.");
            }
            else if (Directory.Exists(sPath))
            {
                try
                {
                    Directory.Delete(sPath, true);
                    result.Result = true;
                }
                catch (Exception ex)
                {
                    result.Result = false;
                    result.Error = new CManageError(ex.Message);
                }
            }
            else
                result.Result = true;
            return result;
        }



    }
}
