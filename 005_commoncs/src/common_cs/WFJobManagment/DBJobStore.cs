/*
 * Stores workflow jobs in the SYS_DMS_JOBS table over ODBC and keeps a matching row in SYS_JOBS
 * for some of them. Each public method without a connection argument opens a connection from
 * ConnStrUD, passes it to the overload that takes one, and closes it afterwards. Those overloads
 * run positional '?' commands, so values must be added in exactly the order their columns are
 * listed. Reads turn database rows into either JSJobInfo objects or detached JobDB.JobsRow rows.
 * The three polling methods split the open jobs of a server: those with TRYCOUNT 0 and a
 * TimeLineTable start option, those with TRYCOUNT 0 and no such option, and retried jobs whose
 * waiting time has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Jobs;
using UAManagement.Server;
using Dralalio.Context;
using System.Data;
using UAServiceDS;
using System.Data.SqlClient;
using UAManagement.Helpers;
using UAManagement.Logging;
using common_cs.WFItemManager;
using JobsRow = UAServiceDS.JobDB.JobsRow;

namespace common_cs.WFJobManagment
{
    /// <summary>
    /// Implements the DBJobStoreBase overrides on top of ODBC. It keeps no state of its own beyond
    /// the base's _SystemContext, which supplies the connection string.
    /// </summary>
    public class DBJobStore : DBJobStoreBase
    {
        
        /// <summary>
        /// The system context is passed to the base. Every wrapper method later reads
        /// _SystemContext.Data.DBContext.ConnStrUD from it, so it must carry a usable database
        /// context.
        /// </summary>
        public DBJobStore(CSystemContext systemContext) : base(systemContext) 
        {
        }

        /// <summary>
        /// Wrapper that creates a new connection for one insert. The connection is closed only if
        /// it is still open afterwards. An exception from Open or from the inner call propagates to
        /// the caller without a close.
        /// </summary>
        public override JobStoreResult AddJob(JSJobInfo jobRow, WCFServerType srvTyp)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JobStoreResult result = AddJob(jobRow, srvTyp, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// Builds a 24-value insert for SYS_DMS_JOBS and, for plain jobs, a 22-value insert for
        /// SYS_JOBS. Both are filled side by side in one pass. ODBC ignores the empty parameter
        /// names and binds purely by position, so any change to a column list needs the matching
        /// AddWithValue moved to the same slot.
        /// </summary>
        public override JobStoreResult AddJob(JSJobInfo jobRow, WCFServerType srvTyp, OdbcConnection con)
        {
            // A closed caller-supplied connection is reopened here. The method never closes it, so
            // the caller keeps ownership.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // Only jobs with both auto-job fields at 0 get a SYS_JOBS row. For example, container
            // type 0 with job type 0 gives true and both tables are written. Container type 3 with
            // job type 0 gives false, and only SYS_DMS_JOBS is written.
            bool insertIntoOuterTable = jobRow.AUTO_JOB_CONTAINER_TYPE == 0 && jobRow.AUTO_JOB_TYPE == 0;

            OdbcCommand insertCommand = new OdbcCommand("", con);
            // Twenty-four columns and twenty-four placeholders. The AddWithValue calls below
            // follow this order from ID through IS_LIEFERSCHEIN.
            insertCommand.CommandText = "INSERT INTO SYS_DMS_JOBS(ID, MANDNR, KANZLEI, BETRIEBNR, FOLDERID, COMPANYID, WFMODUL, ZIELARO, Status, Info, UserId, An, EmpfaengerArt, Erstellt, Betreff, SECURITYTOKEN, EXTMETADATA,NEXTWORKFLOW, SERVERTYP, SERVER_ID, PK_NR, AUTO_JOB_CONTAINER_TYPE, AUTO_JOB_TYPE, IS_LIEFERSCHEIN ) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            insertCommand.Parameters.Clear();
            insertCommand.Parameters.AddWithValue("", jobRow.ID);

            // The command object is always created, but it only gets text and parameters, and is
            // only executed, when insertIntoOuterTable is true.
            OdbcCommand outerInsertCommand = new OdbcCommand("", con);
            if (insertIntoOuterTable)
            {
                // This list has 22 columns. It omits the three auto/delivery-note columns and puts
                // Beendet just before PK_NR, which is why the outer command's last two values are
                // added separately further down.
                outerInsertCommand.CommandText = "INSERT INTO SYS_JOBS(ID, MANDNR, KANZLEI, BETRIEBNR, FOLDERID, COMPANYID, WFMODUL, ZIELARO, Status, Info, UserId, An, EmpfaengerArt, Erstellt, Betreff, SECURITYTOKEN, EXTMETADATA,NEXTWORKFLOW, SERVERTYP, SERVER_ID,Beendet, PK_NR) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                outerInsertCommand.Parameters.Clear();
                outerInsertCommand.Parameters.AddWithValue("", jobRow.ID);
            }

            
            //Mandant Nr = Mandant
            insertCommand.Parameters.AddWithValue("", jobRow.MandNr);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.MandNr); }

            //Kanzlei Nr = Kanzlei
            insertCommand.Parameters.AddWithValue("", jobRow.Kanzlei);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.Kanzlei); }

            // Betrieb Nr. = Betrieb
            insertCommand.Parameters.AddWithValue("", jobRow.BetriebNr);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.BetriebNr); }

            // FolderID 
            insertCommand.Parameters.AddWithValue("", jobRow.FolderID);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.FolderID); }

            // CompanyId
            insertCommand.Parameters.AddWithValue("", "");
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", ""); }



            // Translates WfModul, a WF_MODUL value, into a CWorkflow.WorkflowModul value for the
            // WFMODUL column. Rechungswesen maps to MANDANT and Allgemein maps to BUCHHALTUNG. 0
            // is decided by MandNr below. For any other WfModul value none of these branches adds
            // a parameter.
            if (jobRow.WfModul == (int)WF_MODUL.Rechungswesen)
            {
                insertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.MANDANT);
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.MANDANT); }
            }
            else if (jobRow.WfModul == (int)WF_MODUL.Allgemein)
            {
                insertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.BUCHHALTUNG);
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.BUCHHALTUNG); }
            }
            else if(jobRow.WfModul == 0)
            {
                // An unset module is inferred from the client number. MandNr 42 gives MANDANT, and
                // MandNr 0 gives BUCHHALTUNG.
                int man = jobRow.MandNr;
                if (man != 0)
                {
                    insertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.MANDANT);
                    if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.MANDANT); }
                }
                else
                {
                    insertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.BUCHHALTUNG);
                    if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)CWorkflow.WorkflowModul.BUCHHALTUNG); }
                }
            }

            // ZielARO
            insertCommand.Parameters.AddWithValue("", "");
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", ""); }

            insertCommand.Parameters.AddWithValue("", jobRow.Status);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.Status); }

            // A null Info becomes an empty string so the column never receives a null from this
            // path.
            insertCommand.Parameters.AddWithValue("", (jobRow.Info ?? ""));
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (jobRow.Info ?? "")); }

            // UserId is the sender; it is stored unchanged in both tables.
            insertCommand.Parameters.AddWithValue("", jobRow.UserId); // from
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.UserId); }

            // A combined user string in An is reduced to the short code returned by
            // CUserContext.GetKuerzelFromCombinedUserString before storing. Any other value is
            // stored as given. The console lines only trace which branch was taken.
            if (CHelpers.IsCombinedUserString(jobRow.An))
            {
                Console.Write("Kombinierter Benutzerstring : ");
                insertCommand.Parameters.AddWithValue("", CUserContext.GetKuerzelFromCombinedUserString(jobRow.An)); // to
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", CUserContext.GetKuerzelFromCombinedUserString(jobRow.An)); }
                Console.WriteLine("{0}", CUserContext.GetKuerzelFromCombinedUserString(jobRow.An));
            }
            else
            {
                Console.WriteLine("Kein Kombinierter Benutzerstring : {0}", jobRow.An);
                insertCommand.Parameters.AddWithValue("", jobRow.An); // to
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.An); }
            }


            // An unknown recipient kind is resolved from the form of An: a combined user string
            // gives USER_TO_GRP, anything else gives USER_TO_USER. Any explicit EmpfaengerArt is
            // stored unchanged. The check tests the original An, not the reduced short code.
            if (jobRow.EmpfaengerArt == (int)Empfaenger_Art.Unbekannt)
            {
                if (CHelpers.IsCombinedUserString(jobRow.An))
                {
                    insertCommand.Parameters.AddWithValue("", (int)Empfaenger_Art.USER_TO_GRP); // EmpfaengerArt
                    if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)Empfaenger_Art.USER_TO_GRP); }
                }
                else
                {
                    insertCommand.Parameters.AddWithValue("", (int)Empfaenger_Art.USER_TO_USER); // EmpfaengerArt
                    if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)Empfaenger_Art.USER_TO_USER); }
                }
            }
            else
            {
                insertCommand.Parameters.AddWithValue("", jobRow.EmpfaengerArt); // EmpfaengerArt
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.EmpfaengerArt); }
            }
            

            // Erstellt is the local time of the insert, not a value from jobRow. DateTime.Now is
            // read separately for each command, so the two rows' timestamps can differ slightly.
            insertCommand.Parameters.AddWithValue("", DateTime.Now);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", DateTime.Now); }
            // When Betreff is null or empty, the subject falls back to the workflow file name
            // without its extension. For example, NEXTWORKFLOW "Approve.xaml" gives "Approve".
            if (string.IsNullOrEmpty(jobRow.Betreff))
            {
                insertCommand.Parameters.AddWithValue("", System.IO.Path.GetFileNameWithoutExtension(jobRow.NEXTWORKFLOW)); // BETREFF
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", System.IO.Path.GetFileNameWithoutExtension(jobRow.NEXTWORKFLOW)); }
            }
            else
            {
                insertCommand.Parameters.AddWithValue("", jobRow.Betreff); // BETREFF
                if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.Betreff); }
            }

            // SECURITYTOKEN is always inserted as an empty string in both tables.
            insertCommand.Parameters.AddWithValue("", ""); // SECURITYTOKEN
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", ""); }

            // SYS_DMS_JOBS receives jobRow.EXTMETADATA, while the SYS_JOBS row receives an empty
            // string in the same column.
            insertCommand.Parameters.AddWithValue("", jobRow.EXTMETADATA);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", ""); }

            insertCommand.Parameters.AddWithValue("", jobRow.NEXTWORKFLOW);
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.NEXTWORKFLOW); }

            // SERVERTYP comes from the srvTyp argument, not from jobRow.SERVERTYP.
            insertCommand.Parameters.AddWithValue("", (int)srvTyp); // SERVERTYP
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", (int)srvTyp); }

            insertCommand.Parameters.AddWithValue("", jobRow.SERVER_ID); // SERVER_ID
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.SERVER_ID); }

            // Beendet in SYS_JOBS starts at a fixed default DateTime. UpdateJobStatus and
            // UpdateJobDBRow later overwrite it with the current time.
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", new DateTime(1900, 1, 1)); }

            // These four values complete the 24 of SYS_DMS_JOBS. The outer command's PK_NR is
            // added after its Beendet value, matching its column list.
            insertCommand.Parameters.AddWithValue("", jobRow.PK_NR); // PK_NR
            insertCommand.Parameters.AddWithValue("", jobRow.AUTO_JOB_CONTAINER_TYPE);
            insertCommand.Parameters.AddWithValue("", jobRow.AUTO_JOB_TYPE);
            insertCommand.Parameters.AddWithValue("", jobRow.IS_LIEFERSCHEIN); // IS_LIEFERSCHEIN
            if (insertIntoOuterTable) { outerInsertCommand.Parameters.AddWithValue("", jobRow.PK_NR); }

            // Both inserts share one try block and run without a transaction. If the SYS_DMS_JOBS
            // insert succeeds and the SYS_JOBS insert throws, the first row stays in the database
            // and QUERY_ERROR is returned.
            try
            {
                insertCommand.ExecuteNonQuery();
                if (insertIntoOuterTable)
                { outerInsertCommand.ExecuteNonQuery(); }
            }
            catch (Exception ex)
            {
                // Insert errors are only written to the console. The caller learns of them solely
                // through QUERY_ERROR.
                Console.WriteLine("Fehler beim einfügen des Datensatzes in die JobTabelle. {0}", ex.ToString());
                return JobStoreResult.QUERY_ERROR;
            }

            Console.WriteLine("Result : {0}", JobStoreResult.OK.ToString());
            return JobStoreResult.OK;
        }
        
        /// <summary>
        /// Wrapper that opens its own connection for a single status change and closes it if it is
        /// still open.
        /// </summary>
        public override JobStoreResult UpdateJobStatus(string sID, JobStatus status)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JobStoreResult result = UpdateJobStatus(sID, status, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// First checks that the ID exists in SYS_DMS_JOBS. If it does not, nothing is updated and
        /// OK is returned. Otherwise it writes the status to SYS_DMS_JOBS, then writes the status
        /// and a Beendet time to SYS_JOBS.
        /// </summary>
        public override JobStoreResult UpdateJobStatus(string sID, JobStatus status, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "SELECT ID FROM SYS_DMS_JOBS WHERE ID = ?";
            command.Parameters.AddWithValue("", sID);
            OdbcDataReader dataReader = command.ExecuteReader();
            if (dataReader.Read())
            {
                // The reader must be closed before the same connection runs the UPDATE, because an
                // ODBC connection allows only one open data reader at a time.
                if (!dataReader.IsClosed)
                {
                    dataReader.Close();
                }

                // The command object is reused, so its text and parameters are replaced rather
                // than a new command being created.
                command.CommandText = "UPDATE SYS_DMS_JOBS SET STATUS = ? WHERE ID = ?";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("", (int)status);
                command.Parameters.AddWithValue("", sID);

                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // A failed SYS_DMS_JOBS update returns before SYS_JOBS is touched.
                    return JobStoreResult.QUERY_ERROR;
                }

                // gleichen Eintrag in der Tabelle SYS_JOBS aktualisieren
                command.CommandText = "UPDATE SYS_JOBS SET Beendet = ? , STATUS=? WHERE ID = ?";
                // The previous two parameters must be cleared, or the three new values would be
                // bound after them and the placeholders would take the old ones.
                command.Parameters.Clear();
                // Beendet is stamped with the current time on every status change made through
                // this method, whatever the new status is.
                command.Parameters.AddWithValue("", DateTime.Now);
                command.Parameters.AddWithValue("", (int)status);
                command.Parameters.AddWithValue("", sID);

                try
                {
                    // When no SYS_JOBS row exists for the ID, as for auto jobs that AddJob does
                    // not mirror, this affects zero rows without throwing, so the result is still
                    // OK. An error here comes after SYS_DMS_JOBS was already updated.
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return JobStoreResult.QUERY_ERROR;
                }
            }
            // Covers the not-found path, where the reader was not closed inside the if block.
            if (!dataReader.IsClosed)
            {
                dataReader.Close();
            }
            return JobStoreResult.OK;
        }

        /// <summary>
        /// Wrapper that opens a connection, delegates to DeleteJobFromDB and closes the connection
        /// if it is still open.
        /// </summary>
        public override JobStoreResult DeleteJob(string sID)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JobStoreResult result = DeleteJob(sID, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// Static so it can be called without a store instance. It removes the job only from
        /// SYS_DMS_JOBS; the SYS_JOBS row is left untouched. An ID that is not found returns OK.
        /// </summary>
        public static JobStoreResult DeleteJobFromDB(string sID, OdbcConnection con)
        {

            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            OdbcCommand command = new OdbcCommand("", con);


            command.CommandText = "SELECT ID FROM SYS_DMS_JOBS WHERE ID = ?";
            command.Parameters.AddWithValue("", sID);
            OdbcDataReader dataReader = command.ExecuteReader();
            // The existence check runs outside any try, so an error in the SELECT propagates to
            // the caller instead of becoming QUERY_ERROR.
            if (dataReader.Read())
            {
                if (!dataReader.IsClosed)
                {
                    dataReader.Close();
                }

                command.CommandText = "DELETE FROM SYS_DMS_JOBS WHERE ID = ?";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("", sID);


                try
                {
                    // The DELETE is run through ExecuteReader. Failures are logged through LogPool
                    // under ProductName.DOC_PS with the job ID and reported as QUERY_ERROR.
                    command.ExecuteReader();
                }
                catch (Exception exi)
                {
                    LogPool.Get(ProductName.DOC_PS, "").WriteLogEntry(LogEntryType.ERROR, string.Format("Fehler beim Löschen des Jobs: {0} - Details : {1}", sID, exi.ToString()));
                    return JobStoreResult.QUERY_ERROR;
                }
            }

            if (!dataReader.IsClosed)
            {
                dataReader.Close();
            }

            return JobStoreResult.OK;
        }

        /// <summary>
        /// The instance method delegates to the static DeleteJobFromDB so both entry points share
        /// one implementation.
        /// </summary>
        public override JobStoreResult DeleteJob(string sID, OdbcConnection con)
        {
            return DeleteJobFromDB(sID, con);
        }

        /// <summary>
        /// Wrapper that fills result through the inner call, copies the rows into a list, closes
        /// the connection and returns an array.
        /// </summary>
        public override JobsRow[] GetUncompletedJobs(string sServerId, out JobStoreResult result)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            List<JobsRow> lst = new List<JobsRow>();
            lst.AddRange(GetUncompletedJobs(sServerId, out result, con));

            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Runs the same selection as GetUncompletedJobs but keeps the opposite rows: only jobs
        /// whose workflow display name matches a TimeLineTable start option of the same module.
        /// Together the two methods split the TRYCOUNT 0 jobs of a server, with no overlap and
        /// nothing left out.
        /// </summary>
        public override JobsRow[] GetJobsWithTimeLine(string sServerId, out JobStoreResult result, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // Start options are loaded once per call, before the try block. An error while loading
            // them therefore propagates instead of setting QUERY_ERROR. A null result means no row
            // can match, so this method then returns an empty array.
            var allSysJobStartArr = CSysJobStartOption.GetAll(con);

            List<JobsRow> lst = new List<JobsRow>();
            result = JobStoreResult.OK;
            try
            {
                OdbcCommand uncompletedCommand = new OdbcCommand("", con);
                // Selects jobs of the given server that have a next workflow, are neither
                // Completed nor Interupted, and have TRYCOUNT 0, oldest Erstellt first. Rows with
                // a non-zero TRYCOUNT are handled by GetJobsWithUnfinishedTryCount instead.
                uncompletedCommand.CommandText = "SELECT * FROM SYS_DMS_JOBS WHERE NEXTWORKFLOW IS NOT NULL AND (Status <> ? AND Status <> ? AND TRYCOUNT=0) AND SERVER_ID=? order by Erstellt asc";
                uncompletedCommand.Parameters.AddWithValue("", (int)JobStatus.Completed);
                uncompletedCommand.Parameters.AddWithValue("", (int)JobStatus.Interupted);
                uncompletedCommand.Parameters.AddWithValue("", sServerId);
                OdbcDataReader dataReader = uncompletedCommand.ExecuteReader();

                // The JobDB instance serves only as a factory. NewJobsRow rows are never added to
                // its table, so the returned rows are detached.
                JobDB unfinished = new JobDB();
                while (dataReader.Read())
                {
                    // Each returned row gets a fresh 32-character hexadecimal GUID without hyphens
                    // as its own ID. The job's database ID is carried in WFInstanceID.
                    string locid = Guid.NewGuid().ToString("N");
                    JobsRow row = unfinished.Jobs.NewJobsRow();
                    row.Absender = dataReader["USERID"].ToString();
                    row.NextWorkFlow = dataReader["NEXTWORKFLOW"].ToString();
                    row.Adressat = dataReader["AN"].ToString();
                    // ErstelltAm is the time of this read, not the stored Erstellt value.
                    row.ErstelltAm = DateTime.Now;
                    row.WFInstanceID = dataReader["ID"].ToString();
                    row.Status = dataReader["STATUS"].ToString();
                    row.ID = locid;
                    row.MandantNr = dataReader["MANDNR"].ToString();
                    row.FolderGuid = dataReader["FOLDERID"].ToString();
                    // These are direct casts, so a NULL in KANZLEI, BETRIEBNR, WFMODUL or
                    // EmpfaengerArt throws. The catch below then sets QUERY_ERROR and the rows
                    // collected so far are still returned.
                    row.Kanzlei = (int)dataReader["KANZLEI"];
                    row.BetriebNr = (int)dataReader["BETRIEBNR"];
                    row.WFModul = (int)dataReader["WFMODUL"];
                    row.ExtMetaData = dataReader["ExtMetaData"].ToString();

                    // Only USER_TO_GRP maps to a group recipient; every other stored kind,
                    // including unknown, becomes a user recipient.
                    if ((int)dataReader["EmpfaengerArt"] == (int)Empfaenger_Art.USER_TO_GRP)
                    {
                        row.AdressatArt = (int)CWorkflow.Empfaenger.Group;
                    }
                    else
                    {
                        row.AdressatArt = (int)CWorkflow.Empfaenger.User;
                    }

                    // The stored module value is shifted by one to get a WF_MODUL value; for
                    // example, a stored 1 becomes WF_MODUL value 2. The WFItem built from the
                    // workflow path and that module supplies WFDisplayName for the lookup.
                    var tmpWFModul = (WF_MODUL)(row.WFModul + 1);
                    WFItem wfItem = new WFItem(row.NextWorkFlow, tmpWFModul);

                    CSysJobStartOptionInfo foundJsoInfo = null;
                    if (allSysJobStartArr != null)
                    {
                        // A match needs the same display name, the TimeLineTable start option, and
                        // a Modul equal to the unshifted stored WFModul. FirstOrDefault returns
                        // null when none match.
                        foundJsoInfo = allSysJobStartArr.Where(c => c.JobDisplayName == wfItem.WFDisplayName
                            && c.StartOption == JobStartOption.TimeLineTable
                            && (int)c.Modul == row.WFModul
                        ).FirstOrDefault();
                    }


                    if (foundJsoInfo != null)
                    {
                        lst.Add(row);
                    }




                }
                if (!dataReader.IsClosed)
                {
                    dataReader.Close();
                }
            }
            catch (Exception)
            {
                // On any error inside the try, the caller gets QUERY_ERROR together with whatever
                // rows were added before the failure.
                result = JobStoreResult.QUERY_ERROR;
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Copies one reader row into an existing JSJobInfo with null-safe defaults: empty string
        /// for text, 0 for numbers, and a fixed default DateTime for missing or unparsable times.
        /// SERVERTYP falls back to value 0, and TRYCOUNT is the one column read without a DBNull
        /// check.
        /// </summary>
        private void BuildObjectsFromDbReader(OdbcDataReader dataReader, JSJobInfo newJobInfo)
        {
            newJobInfo.An = dataReader["AN"] == DBNull.Value ? "" : dataReader["AN"].ToString();
            newJobInfo.ID = dataReader["ID"] == DBNull.Value ? "" : dataReader["ID"].ToString();
            newJobInfo.Info = dataReader["INFO"] == DBNull.Value ? "" : dataReader["INFO"].ToString();
            newJobInfo.MandNr = dataReader["MANDNR"] == DBNull.Value ? 0 : (int)dataReader["MANDNR"];
            newJobInfo.Kanzlei = dataReader["KANZLEI"] == DBNull.Value ? 0 : (int)dataReader["KANZLEI"];
            newJobInfo.BetriebNr = dataReader["BETRIEBNR"] == DBNull.Value ? 0 : (int)dataReader["BETRIEBNR"];
            newJobInfo.FolderID = dataReader["FOLDERID"] == DBNull.Value ? "" : dataReader["FOLDERID"].ToString();
            newJobInfo.CompanyId = dataReader["COMPANYID"] == DBNull.Value ? "" : dataReader["COMPANYID"].ToString();
            newJobInfo.WfModul = dataReader["WFMODUL"] == DBNull.Value ? 0 : (int)dataReader["WFMODUL"];
            newJobInfo.ZielARO = dataReader["ZIELARO"] == DBNull.Value ? "" : dataReader["ZIELARO"].ToString();
            newJobInfo.Status = dataReader["STATUS"] == DBNull.Value ? 0 : (int)dataReader["STATUS"];
            newJobInfo.Info = dataReader["INFO"] == DBNull.Value ? "" : dataReader["INFO"].ToString();
            newJobInfo.UserId = dataReader["USERID"] == DBNull.Value ? "" : dataReader["USERID"].ToString();
            newJobInfo.EmpfaengerArt = dataReader["EMPFAENGERART"] == DBNull.Value ? 0 : (int)dataReader["EMPFAENGERART"];
            // Erstellt is read through ToString and DateTime.TryParse, so it depends on the
            // current culture's date format. A value that does not parse falls back to the fixed
            // default instead of throwing.
            if (dataReader["ERSTELLT"] == DBNull.Value)
            {
                newJobInfo.Erstellt = new DateTime(1900, 1, 1);
            }
            else
            {
                DateTime erstelltAm = new DateTime();
                if (DateTime.TryParse(dataReader["ERSTELLT"].ToString(), out erstelltAm))
                {
                    newJobInfo.Erstellt = erstelltAm;
                }
                else
                {
                    newJobInfo.Erstellt = new DateTime(1900, 1, 1);
                }
            }

            newJobInfo.Betreff = dataReader["BETREFF"] == DBNull.Value ? "" : dataReader["BETREFF"].ToString();
            newJobInfo.SECURITYTOKEN = dataReader["SECURITYTOKEN"] == DBNull.Value ? "" : dataReader["SECURITYTOKEN"].ToString();
            newJobInfo.NEXTWORKFLOW = dataReader["NEXTWORKFLOW"] == DBNull.Value ? "" : dataReader["NEXTWORKFLOW"].ToString();
            // A NULL SERVERTYP becomes WCFServerType value 0.
            newJobInfo.SERVERTYP = (WCFServerType)(dataReader["SERVERTYP"] == DBNull.Value ? 0 : (int)dataReader["SERVERTYP"]); //0,1
            newJobInfo.WFCOMPLETEDSTATUS = dataReader["WFCOMPLETEDSTATUS"] == DBNull.Value ? "" : dataReader["WFCOMPLETEDSTATUS"].ToString();
            newJobInfo.WF_ID = dataReader["WF_ID"] == DBNull.Value ? "" : dataReader["WF_ID"].ToString();
            newJobInfo.SOURCEMODUL = dataReader["SOURCEMODUL"] == DBNull.Value ? 0 : (int)dataReader["SOURCEMODUL"];
            newJobInfo.SERVER_ID = dataReader["SERVER_ID"] == DBNull.Value ? "" : dataReader["SERVER_ID"].ToString();
            // Unlike the other columns here, a NULL TRYCOUNT throws an InvalidCastException.
            newJobInfo.TRYCOUNT = (int)dataReader["TRYCOUNT"];
            // TRYCOUNT_TIMESTAMP uses the same NULL and parse fallback as Erstellt.
            if (dataReader["TRYCOUNT_TIMESTAMP"] == DBNull.Value)
            {
                newJobInfo.TRYCOUNT_TIMESTAMP = new DateTime(1900, 1, 1);
            }
            else
            {
                DateTime retryDT = new DateTime();
                if (DateTime.TryParse(dataReader["TRYCOUNT_TIMESTAMP"].ToString(), out retryDT))
                {
                    newJobInfo.TRYCOUNT_TIMESTAMP = retryDT;
                }
                else
                {
                    newJobInfo.TRYCOUNT_TIMESTAMP = new DateTime(1900, 1, 1);
                }
            }
        }

        /// <summary>
        /// Returns the open TRYCOUNT 0 jobs of a server that have no TimeLineTable start option for
        /// their workflow and module. Those that do have one are returned by GetJobsWithTimeLine
        /// instead. The row building and the error handling are the same as there.
        /// </summary>
        public override JobsRow[] GetUncompletedJobs(string sServerId, out JobStoreResult result, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // If GetAll returns null, no row finds an option, so every selected row is kept.
            var allSysJobStartArr = CSysJobStartOption.GetAll(con);

            List<JobsRow> lst = new List<JobsRow>();
            result = JobStoreResult.OK;
            try
            {
                OdbcCommand uncompletedCommand = new OdbcCommand("", con);
                uncompletedCommand.CommandText = "SELECT * FROM SYS_DMS_JOBS WHERE NEXTWORKFLOW IS NOT NULL AND (Status <> ? AND Status <> ? AND TRYCOUNT=0) AND SERVER_ID=? order by Erstellt asc";
                uncompletedCommand.Parameters.AddWithValue("", (int)JobStatus.Completed);
                uncompletedCommand.Parameters.AddWithValue("", (int)JobStatus.Interupted);
                uncompletedCommand.Parameters.AddWithValue("", sServerId);
                OdbcDataReader dataReader = uncompletedCommand.ExecuteReader();


                JobDB unfinished = new JobDB();
                while (dataReader.Read())
                {
                    string locid = Guid.NewGuid().ToString("N");
                    JobsRow row = unfinished.Jobs.NewJobsRow();
                    row.Absender = dataReader["USERID"].ToString();
                    row.NextWorkFlow = dataReader["NEXTWORKFLOW"].ToString();
                    row.Adressat = dataReader["AN"].ToString();
                    row.ErstelltAm = DateTime.Now;
                    row.WFInstanceID = dataReader["ID"].ToString();
                    row.Status = dataReader["STATUS"].ToString();
                    row.ID = locid;
                    row.MandantNr = dataReader["MANDNR"].ToString();
                    row.FolderGuid = dataReader["FOLDERID"].ToString();
                    row.Kanzlei = (int)dataReader["KANZLEI"];
                    row.BetriebNr = (int)dataReader["BETRIEBNR"];
                    row.WFModul = (int)dataReader["WFMODUL"];
                    row.ExtMetaData = dataReader["ExtMetaData"].ToString();

                    if ((int)dataReader["EmpfaengerArt"] == (int)Empfaenger_Art.USER_TO_GRP)
                    {
                        row.AdressatArt = (int)CWorkflow.Empfaenger.Group;
                    }
                    else
                    {
                        row.AdressatArt = (int)CWorkflow.Empfaenger.User;
                    }

                    var tmpWFModul = (WF_MODUL)(row.WFModul + 1);
                    WFItem wfItem = new WFItem(row.NextWorkFlow, tmpWFModul);

                    CSysJobStartOptionInfo foundJsoInfo = null;
                    if (allSysJobStartArr != null)
                    {
                        // As in GetJobsWithTimeLine, the module is compared too. A TimeLineTable
                        // option with the same display name under the same module removes the job
                        // from this list.
                        foundJsoInfo = allSysJobStartArr.Where(c => c.JobDisplayName == wfItem.WFDisplayName
                            && c.StartOption == JobStartOption.TimeLineTable
                            && (int)c.Modul == row.WFModul
                        ).FirstOrDefault();
                    }


                    // Keeps only jobs without a matching TimeLineTable option. For example, a job
                    // whose display name has such an option under the same module is left out here
                    // and returned by GetJobsWithTimeLine.
                    if (foundJsoInfo == null)
                    {
                        lst.Add(row);
                    }




                }
                if (!dataReader.IsClosed)
                {
                    dataReader.Close();
                }
            }
            catch (Exception)
            {
                result = JobStoreResult.QUERY_ERROR;
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Wrapper that opens a connection for a partial update and closes it if it is still open.
        /// </summary>
        public override JobStoreResult UpdateJob(string sID, Dictionary<string, object> data)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JobStoreResult result = UpdateJob(sID, data, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// Builds "UPDATE SYS_DMS_JOBS SET k1 = ?, k2 = ?" from the dictionary. Column names and
        /// parameters are added in the same loop, so their order always matches, whatever order the
        /// dictionary enumerates in. Zero affected rows still returns OK.
        /// </summary>
        public override JobStoreResult UpdateJob(string sID, Dictionary<string, object> data, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "UPDATE SYS_DMS_JOBS SET ";
            foreach (KeyValuePair<string, object> pair in data)
            {
                // Keys are inserted into the SQL text, so each must look like a plain identifier.
                // "STATUS" passes, while "STATUS=1 --" fails and returns QUERY_ERROR before
                // anything runs.
                if (pair.Key == null || !Regex.IsMatch(pair.Key, "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    return JobStoreResult.QUERY_ERROR;
                }

                command.CommandText += string.Format("{0} = ?, ", pair.Key);

                // An INFO key, in any letter case, has its value converted to a string and cut to
                // 256 characters. All other values are passed as they are.
                if (pair.Key != null && pair.Key.ToUpper() == "INFO")
                {
                    int InfoLength = 256;
                    string InfoBuffer = UAManagement.Helpers.CHelpFunctions.TruncateString(pair.Value.ToString(), InfoLength);
                    command.Parameters.AddWithValue("", InfoBuffer);
                }
                else
                {
                    command.Parameters.AddWithValue("", pair.Value);
                }
            }
            // After the loop the text ends in ", ". Trim removes the space so the comma is
            // detected, and Remove drops the last two characters. For example, "SET STATUS = ?,
            // INFO = ?, " becomes "SET STATUS = ?, INFO = ?". With an empty dictionary nothing is
            // removed and the statement becomes "SET  WHERE ID = ?", which is not valid SQL, so
            // execution throws and QUERY_ERROR is returned.
            if (command.CommandText.Trim().EndsWith(","))
            {
                command.CommandText = command.CommandText.Remove(command.CommandText.Length - 2);
            }
            command.CommandText += " WHERE ID = ?";
            // The ID is the last positional parameter because its placeholder is the last one in
            // the text.
            command.Parameters.AddWithValue("", sID);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return JobStoreResult.QUERY_ERROR;
            }

            return JobStoreResult.OK;
        }

        /// <summary>
        /// Wrapper that opens a connection, reads one job by ID and closes the connection. It
        /// returns null when the ID is unknown.
        /// </summary>
        public override JSJobInfo GetJobInfo(string sID)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JSJobInfo jobInfo = GetJobInfo(sID, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return jobInfo;
        }

        public override JSJobInfo GetJobInfo(string sID, OdbcConnection con)
        {
            return GetJobInfoObject(sID, con);
        }

        /// <summary>
        /// Works in two phases. It first collects the IDs that match all five filters, then loads
        /// each job with GetJobInfoObject. The using block closes the reader before the per-ID
        /// queries, because the connection cannot run them while a reader is open. With no matches
        /// it returns an empty array.
        /// </summary>
        public static JSJobInfo[] GetJobInfoObjects(int mandantNr, int kanzleiNr, int betriebNr, int jobStatus, int autoJobType, OdbcConnection con)
        {
            List<JSJobInfo> objList = new List<JSJobInfo>();

            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            
            List<string> ids = new List<string>();

            using (OdbcCommand cmd = new OdbcCommand("SELECT ID FROM SYS_DMS_JOBS WHERE MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND STATUS=? AND AUTO_JOB_TYPE=?", con))
            {
                cmd.Parameters.AddWithValue("", mandantNr);
                cmd.Parameters.AddWithValue("", kanzleiNr);
                cmd.Parameters.AddWithValue("", betriebNr);
                cmd.Parameters.AddWithValue("", jobStatus);
                cmd.Parameters.AddWithValue("", autoJobType);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ids.Add(reader["ID"].ToString());
                    }
                }
            }

            foreach (string id in ids)
            {
                objList.Add(GetJobInfoObject(id, con));
            }

            return objList.ToArray();
        }

        /// <summary>
        /// Reads the job with the given ID into a new JSJobInfo, or returns null when no row
        /// exists. The integer columns and Erstellt are cast directly, so NULLs there throw. Only
        /// TRYCOUNT_TIMESTAMP, PK_NR and the last four columns have fallbacks.
        /// </summary>
        public static JSJobInfo GetJobInfoObject(string sID, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed) { con.Open(); }

            JSJobInfo row = null;
            using (OdbcCommand command = new OdbcCommand("", con))
            {
                command.CommandText = "select * from SYS_DMS_JOBS where ID=?";
                command.Parameters.AddWithValue("", sID);
                using (OdbcDataReader dataReader = command.ExecuteReader())
                {
                    if (dataReader.Read())
                    {
                        row = new JSJobInfo();

                        row.An = dataReader["An"].ToString(); //0
                        row.Betreff = dataReader["Betreff"].ToString(); //1
                        row.BetriebNr = (int)dataReader["BetriebNr"]; //2
                        row.CompanyId = dataReader["CompanyId"].ToString(); //3
                        row.EmpfaengerArt = (int)dataReader["EmpfaengerArt"]; //4
                        row.Erstellt = (DateTime)dataReader["Erstellt"]; //5
                        row.EXTMETADATA = dataReader["EXTMETADATA"].ToString(); //6
                        row.FolderID = dataReader["FolderID"].ToString(); //7
                        row.ID = dataReader["ID"].ToString(); //8
                        row.WF_ID = dataReader["WF_ID"].ToString(); //9
                        row.Info = dataReader["Info"].ToString(); //10
                        row.Kanzlei = (int)dataReader["Kanzlei"]; //11
                        row.MandNr = (int)dataReader["MandNr"]; //12
                        row.NEXTWORKFLOW = dataReader["NEXTWORKFLOW"].ToString(); //13
                        row.SECURITYTOKEN = dataReader["SECURITYTOKEN"].ToString(); //14
                        row.SERVERTYP = (WCFServerType)dataReader["SERVERTYP"]; //0,1 //15
                        row.Status = (int)dataReader["Status"]; //16
                        row.UserId = dataReader["UserId"].ToString(); //17
                        row.SERVER_ID = dataReader["SERVER_ID"].ToString(); //18
                        // PK_NR goes through a string parse, so a NULL or non-numeric value
                        // becomes -1. For example, DBNull gives "" and then -1, while 1234 gives
                        // 1234.
                        long result;
                        if (long.TryParse(dataReader["PK_NR"].ToString(), out result))
                        {
                            row.PK_NR = result;
                        }
                        else
                        {
                            row.PK_NR = -1;
                        }

                        // For WCFApproveServer jobs the source module is taken from WfModul; for other
                        // server types it comes from the SOURCEMODUL column.
                        if (row.SERVERTYP == WCFServerType.WCFApproveServer)
                        {
                            row.SOURCEMODUL = (int)dataReader["WfModul"]; //19
                        }
                        else
                        {
                            row.SOURCEMODUL = (int)dataReader["SOURCEMODUL"]; //19
                        }

                        // Any exception while reading WFCOMPLETEDSTATUS is swallowed, for example
                        // an IndexOutOfRangeException when the column is not in the result. The
                        // property then keeps the value the new JSJobInfo started with.
                        try
                        {
                            if (dataReader["WFCOMPLETEDSTATUS"] == System.DBNull.Value)
                            {
                                row.WFCOMPLETEDSTATUS = string.Empty; //20
                            }
                            else
                            {
                                row.WFCOMPLETEDSTATUS = dataReader["WFCOMPLETEDSTATUS"].ToString(); //20
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // A NULL TRYCOUNT throws an InvalidCastException here, while
                        // TRYCOUNT_TIMESTAMP below falls back to the fixed default when it is NULL
                        // or unparsable.
                        row.TRYCOUNT = (int)dataReader["TRYCOUNT"]; //21
                        if (dataReader["TRYCOUNT_TIMESTAMP"] == DBNull.Value)
                        {
                            row.TRYCOUNT_TIMESTAMP = new DateTime(1900, 1, 1); //22
                        }
                        else
                        {
                            DateTime retryTime = new DateTime();
                            if (DateTime.TryParse(dataReader["TRYCOUNT_TIMESTAMP"].ToString(), out retryTime))
                            {
                                row.TRYCOUNT_TIMESTAMP = retryTime;
                            }
                            else
                            {
                                row.TRYCOUNT_TIMESTAMP = new DateTime(1900, 1, 1);
                            }
                        }

                        row.WfModul = (int)dataReader["WfModul"]; //23
                        row.ZielARO = dataReader["ZielARO"].ToString(); //24
                        // The auto-job container type, auto-job type, XRechnung flag and
                        // delivery-note flag all default to 0 when NULL. This matches the 0 test
                        // AddJob uses to decide on the SYS_JOBS mirror.
                        if (dataReader["AUTO_JOB_CONTAINER_TYPE"] == DBNull.Value)
                        {
                            row.AUTO_JOB_CONTAINER_TYPE = 0;
                        }
                        else
                        {
                            row.AUTO_JOB_CONTAINER_TYPE = (int)dataReader["AUTO_JOB_CONTAINER_TYPE"];
                        }

                        if (dataReader["AUTO_JOB_TYPE"] == DBNull.Value)
                        {
                            row.AUTO_JOB_TYPE = 0;
                        }
                        else
                        {
                            row.AUTO_JOB_TYPE = (int)dataReader["AUTO_JOB_TYPE"];
                        }

                        if (dataReader["CONTAINS_XRECHNUNG"] == DBNull.Value)
                        {
                            row.CONTAINS_XRECHNUNG = 0;
                        }
                        else
                        {
                            row.CONTAINS_XRECHNUNG = (int)dataReader["CONTAINS_XRECHNUNG"];
                        }

                        if (dataReader["IS_LIEFERSCHEIN"] == DBNull.Value)
                        {
                            row.IS_LIEFERSCHEIN = 0;
                        }
                        else
                        {
                            row.IS_LIEFERSCHEIN = (int)dataReader["IS_LIEFERSCHEIN"];
                        }
                    }
                }
            }
            return row;
        }

        

        /// <summary>
        /// Wrapper that opens a connection for a full row update and closes it if it is still open.
        /// It returns the same object, with Error set on failure.
        /// </summary>
        public override JSJobInfo UpdateJob(JSJobInfo jobInfo)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JSJobInfo jobInfoResult = UpdateJob(jobInfo, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return jobInfoResult;
        }

        /// <summary>
        /// The instance override delegates to the static UpdateJobDBRow.
        /// </summary>
        public override JSJobInfo UpdateJob(JSJobInfo jobInfo, OdbcConnection con)
        {
            return UpdateJobDBRow(jobInfo, con);
        }
        /// <summary>
        /// Overwrites 24 columns of the SYS_DMS_JOBS row with this ID from jobInfo, so every field
        /// must be filled, not only the changed ones. It does not open the connection itself, so
        /// callers must pass an open one. Failures are reported through jobInfo.Error rather than
        /// by exceptions, and the same object is returned.
        /// </summary>
        public static JSJobInfo UpdateJobDBRow(JSJobInfo jobInfo, OdbcConnection con)
        {
            using (OdbcCommand command = new OdbcCommand("", con))
            {
                // The embedded line breaks are only whitespace inside the SQL. The order of the
                // SET list is the order of the 24 values below, with ID as the 25th value for the
                // WHERE clause.
                command.CommandText = "update SYS_DMS_JOBS set " +
                "An=?,\r\n" +
                "Betreff=?,\r\n" +
                "BetriebNr=?,\r\n" +
                "CompanyId=?,\r\n" +
                "EmpfaengerArt=?,\r\n" +
                "EXTMETADATA=?,\r\n" +
                "FolderID=?,\r\n" +
                "Info=?,\r\n" +
                "Kanzlei=?,\r\n" +
                "MandNr=?,\r\n" +
                "NEXTWORKFLOW=?,\r\n" +
                "SECURITYTOKEN=?,\r\n" +
                "SERVERTYP=?,\r\n" +
                "Status=?,\r\n" +
                "UserId=?,\r\n" +
                "WfModul=?,\r\n" +
                "ZielARO=?,\r\n" +
                "TRYCOUNT=?,\r\n" +
                "TRYCOUNT_TIMESTAMP=?,\r\n" +
                "PK_NR=?,\r\n" +
                "AUTO_JOB_CONTAINER_TYPE=?,\r\n" +
                "AUTO_JOB_TYPE=?,\r\n" +
                "CONTAINS_XRECHNUNG=?,\r\n" +
                "IS_LIEFERSCHEIN=?" +
                "\r\nwhere ID=?";

                
                command.Parameters.AddWithValue("", jobInfo.An); //0
                command.Parameters.AddWithValue("", jobInfo.Betreff); //1
                command.Parameters.AddWithValue("", jobInfo.BetriebNr); //2
                // CompanyId and SECURITYTOKEN are cut to 63 characters and Info to 254 before
                // binding. UpdateJob with a dictionary cuts Info to 256 instead.
                command.Parameters.AddWithValue("", CHelpFunctions.TruncateString(jobInfo.CompanyId, 63)); //3
                command.Parameters.AddWithValue("", jobInfo.EmpfaengerArt); //4
                command.Parameters.AddWithValue("", jobInfo.EXTMETADATA); //5
                command.Parameters.AddWithValue("", jobInfo.FolderID); //6
                command.Parameters.AddWithValue("", CHelpFunctions.TruncateString(jobInfo.Info, 254)); //7
                command.Parameters.AddWithValue("", jobInfo.Kanzlei); //8
                command.Parameters.AddWithValue("", jobInfo.MandNr); //9
                command.Parameters.AddWithValue("", jobInfo.NEXTWORKFLOW); //10
                command.Parameters.AddWithValue("", CHelpFunctions.TruncateString(jobInfo.SECURITYTOKEN, 63)); //11
                command.Parameters.AddWithValue("", jobInfo.SERVERTYP); //12
                command.Parameters.AddWithValue("", jobInfo.Status); //13
                command.Parameters.AddWithValue("", jobInfo.UserId); //14
                command.Parameters.AddWithValue("", jobInfo.WfModul); //15
                command.Parameters.AddWithValue("", jobInfo.ZielARO); //16
                command.Parameters.AddWithValue("", jobInfo.TRYCOUNT); //17
                command.Parameters.AddWithValue("", jobInfo.TRYCOUNT_TIMESTAMP); //18

                command.Parameters.AddWithValue("", jobInfo.PK_NR); //19
                command.Parameters.AddWithValue("", jobInfo.AUTO_JOB_CONTAINER_TYPE); //20
                command.Parameters.AddWithValue("", jobInfo.AUTO_JOB_TYPE); //21

                command.Parameters.AddWithValue("", jobInfo.CONTAINS_XRECHNUNG); //22
                command.Parameters.AddWithValue("", jobInfo.IS_LIEFERSCHEIN); //23


                // ID is bound last to fill the WHERE placeholder.
                command.Parameters.AddWithValue("", jobInfo.ID);

                try
                {
                    // When no row matches the ID, Error is set but execution continues into the
                    // switch. SYS_JOBS can therefore still be stamped for a job whose SYS_DMS_JOBS
                    // row was not found.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        jobInfo.Error = new CManageError("Daten konnten nicht aktualisiert werden");
                    }

                    // wenn der Status des Jobs Abgeschlossen, Fehler, Beendet oder Interupted ist, den Beendetsatus in der anderen Tabelle auch setzen
                    switch ((JobStatus)jobInfo.Status)
                    {
                        // Completed, Error, Finished and Interupted stamp Beendet in SYS_JOBS with
                        // the current time. Other statuses leave SYS_JOBS alone. Unlike
                        // UpdateJobStatus, the status itself is not copied to SYS_JOBS here.
                        case JobStatus.Completed:
                        case JobStatus.Error:
                        case JobStatus.Finished:
                        case JobStatus.Interupted:

                            command.CommandText = "UPDATE SYS_JOBS SET Beendet = ? WHERE ID = ?";
                            // The command object is reused, so its 25 old parameters must be
                            // cleared before the two new ones are bound.
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("", DateTime.Now);
                            command.Parameters.AddWithValue("", jobInfo.ID);
                            
                            try
                            {
                                command.ExecuteNonQuery();
                            }
                            catch (Exception exda)
                            {
                                // An error in the SYS_JOBS update replaces any Error already set
                                // by the zero-rows check above.
                                jobInfo.Error = new CManageError(string.Format("Daten konnten nicht aktualisiert werden (SYS_JOBS): {0}", exda.Message));
                            }
                            break;

                    }


                }
                catch (Exception exe)
                {
                    // Catches errors from the main update; the SYS_JOBS step is then skipped.
                    jobInfo.Error = new CManageError(string.Format("Daten konnten nicht aktualisiert werden : {0}", exe.Message));
                }
            }

            return jobInfo;
        }

        /// <summary>
        /// Wrapper that opens a connection, looks a job up by folder ID and closes the connection.
        /// </summary>
        public override JSJobInfo GetJobInfoByFolderId(string sID)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JSJobInfo jobInfo = GetJobInfoByFolderId(sID, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return jobInfo;
        }

        /// <summary>
        /// Performs the same column mapping as GetJobInfoObject but selects by FolderID. With no
        /// ORDER BY, when several jobs share a folder only the first row the database returns is
        /// read. It does not reopen a closed connection, and it returns null when nothing matches.
        /// </summary>
        public override JSJobInfo GetJobInfoByFolderId(string sID, OdbcConnection con)
        {
            JSJobInfo row = null;
            using (OdbcCommand command = new OdbcCommand("", con))
            {
                command.CommandText = "select * from SYS_DMS_JOBS where FolderID=?";
                command.Parameters.AddWithValue("", sID);
                using (OdbcDataReader dataReader = command.ExecuteReader())
                {
                    if (dataReader.Read())
                    {
                        row = new JSJobInfo();

                        row.An = dataReader["An"].ToString();
                        row.Betreff = dataReader["Betreff"].ToString();
                        row.BetriebNr = (int)dataReader["BetriebNr"];
                        row.CompanyId = dataReader["CompanyId"].ToString();
                        row.EmpfaengerArt = (int)dataReader["EmpfaengerArt"];
                        row.Erstellt = (DateTime)dataReader["Erstellt"];
                        row.EXTMETADATA = dataReader["EXTMETADATA"].ToString();
                        row.FolderID = dataReader["FolderID"].ToString();
                        row.ID = dataReader["ID"].ToString();
                        row.WF_ID = dataReader["WF_ID"].ToString();
                        row.Info = dataReader["Info"].ToString();
                        row.Kanzlei = (int)dataReader["Kanzlei"];
                        row.MandNr = (int)dataReader["MandNr"];
                        row.NEXTWORKFLOW = dataReader["NEXTWORKFLOW"].ToString();
                        row.SECURITYTOKEN = dataReader["SECURITYTOKEN"].ToString();
                        row.SERVERTYP = (WCFServerType)dataReader["SERVERTYP"]; //0,1
                        row.Status = (int)dataReader["Status"];
                        row.UserId = dataReader["UserId"].ToString();
                        row.SERVER_ID = dataReader["SERVER_ID"].ToString();
                        long result;
                        // As in GetJobInfoObject, a NULL or non-numeric PK_NR becomes -1.
                        if (long.TryParse(dataReader["PK_NR"].ToString(), out result))
                        {
                            row.PK_NR = result;
                        }
                        else
                        {
                            row.PK_NR = -1;
                        }

                        // Approve-server jobs take SOURCEMODUL from WfModul; other server types
                        // read the SOURCEMODUL column.
                        if (row.SERVERTYP == WCFServerType.WCFApproveServer)
                        {
                            row.SOURCEMODUL = (int)dataReader["WfModul"];
                        }
                        else
                        {
                            row.SOURCEMODUL = (int)dataReader["SOURCEMODUL"];
                        }

                        // Any error reading WFCOMPLETEDSTATUS is ignored and the property keeps
                        // its initial value.
                        try
                        {
                            if (dataReader["WFCOMPLETEDSTATUS"] == System.DBNull.Value)
                            {
                                row.WFCOMPLETEDSTATUS = string.Empty;
                            }
                            else
                            {
                                row.WFCOMPLETEDSTATUS = dataReader["WFCOMPLETEDSTATUS"].ToString();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        row.TRYCOUNT = (int)dataReader["TRYCOUNT"];
                        if (dataReader["TRYCOUNT_TIMESTAMP"] == DBNull.Value)
                        {
                            row.TRYCOUNT_TIMESTAMP = new DateTime(1900, 1, 1);
                        }
                        else
                        {
                            DateTime retryTime = new DateTime();
                            if (DateTime.TryParse(dataReader["TRYCOUNT_TIMESTAMP"].ToString(), out retryTime))
                            {
                                row.TRYCOUNT_TIMESTAMP = retryTime;
                            }
                            else
                            {
                                row.TRYCOUNT_TIMESTAMP = new DateTime(1900, 1, 1);
                            }
                        }

                        row.WfModul = (int)dataReader["WfModul"];
                        row.ZielARO = dataReader["ZielARO"].ToString();
                        if (dataReader["AUTO_JOB_CONTAINER_TYPE"] == DBNull.Value)
                        {
                            row.AUTO_JOB_CONTAINER_TYPE = 0;
                        }
                        else
                        {
                            row.AUTO_JOB_CONTAINER_TYPE = (int)dataReader["AUTO_JOB_CONTAINER_TYPE"];
                        }

                        if (dataReader["AUTO_JOB_TYPE"] == DBNull.Value)
                        {
                            row.AUTO_JOB_TYPE = 0;
                        }
                        else
                        {
                            row.AUTO_JOB_TYPE = (int)dataReader["AUTO_JOB_TYPE"];
                        }

                        if (dataReader["CONTAINS_XRECHNUNG"] == DBNull.Value)
                        {
                            row.CONTAINS_XRECHNUNG = 0;
                        }
                        else
                        {
                            row.CONTAINS_XRECHNUNG = (int)dataReader["CONTAINS_XRECHNUNG"];
                        }

                        if (dataReader["IS_LIEFERSCHEIN"] == DBNull.Value)
                        {
                            row.IS_LIEFERSCHEIN = 0;
                        }
                        else
                        {
                            row.IS_LIEFERSCHEIN = (int)dataReader["IS_LIEFERSCHEIN"];
                        }
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Wrapper that opens its own connection for GetJobsWithTimeLine, sets result through it
        /// and closes the connection.
        /// </summary>
        public override JobsRow[] GetJobsWithTimeLine(string sServerId, out JobStoreResult result)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            List<JobsRow> lst = new List<JobsRow>();
            lst.AddRange(GetJobsWithTimeLine(sServerId, out result, con));

            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return lst.ToArray();
        }


        /// <summary>
        /// -------------------------------------------
        /// In der DB Tabelle SYS_DMS_JOBS können nun auch die Spalten 'TRYCOUNT' und 'TRYCOUNT_TIMESTAMP' genutzt werden um nach fehlgeschlagenen Jobs automatisch
        /// einen erneuten Aufruf des EBs zu starten.
        /// Szenario : 
        /// Ein EB ist fehlgeschlagen. Da die Jobs vom WF-Server behandelt werden, bekommt der Admin keine Information Über den Fehler und der Job bleibt einfach
        /// stehen. 
        /// -------------------------------------------
        /// </summary>
        /// <param name="sServerId"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public override JobsRow[] GetJobsWithUnfinishedTryCount(string sServerId, OdbcConnection con)
        {
            // Returns retried jobs whose waiting time has passed. The TRYCOUNT value selects the
            // waiting time, and TRYCOUNT_TIMESTAMP marks the last attempt. The connection is used
            // as given and is not opened here.
            List<JobsRow> lst = new List<JobsRow>();

            var allSysJobStartArr = CSysJobStartOption.GetAll(con);

            // Any exception while querying or reading ends the scan silently. The rows gathered so
            // far are returned, and there is no result flag to report the failure.
            try
            {
                OdbcCommand uncompletedCommand = new OdbcCommand("", con);
                // The same filter as the TRYCOUNT 0 queries except that TRYCOUNT must be non-zero,
                // so these rows never appear in GetUncompletedJobs or GetJobsWithTimeLine.
                uncompletedCommand.CommandText = "SELECT * FROM SYS_DMS_JOBS WHERE NEXTWORKFLOW IS NOT NULL AND (Status <> ? AND Status <> ? AND TRYCOUNT<>0) AND SERVER_ID=? order by Erstellt asc";
                uncompletedCommand.Parameters.AddWithValue("", (int)JobStatus.Completed);
                uncompletedCommand.Parameters.AddWithValue("", (int)JobStatus.Interupted);
                uncompletedCommand.Parameters.AddWithValue("", sServerId);
                OdbcDataReader dataReader = uncompletedCommand.ExecuteReader();


                JobDB unfinished = new JobDB();
                while (dataReader.Read())
                {
                    // START_FORCE
                    bool bStartForce = false;
                    // A NULL TRYCOUNT throws here and ends the scan through the empty catch.
                    int tryCount = (int)dataReader["TRYCOUNT"];
                    // A missing or unparsable timestamp becomes the fixed default DateTime. That
                    // lies far in the past, so any waiting time counts as elapsed and such a job
                    // is due at once.
                    DateTime dtLastTry = new DateTime(1900, 1, 1);
                    if (dataReader["TRYCOUNT_TIMESTAMP"] == DBNull.Value)
                    {
                        dtLastTry = new DateTime(1900, 1, 1);
                    }
                    else
                    {
                        DateTime tryDT = new DateTime();
                        if (DateTime.TryParse(dataReader["TRYCOUNT_TIMESTAMP"].ToString(), out tryDT))
                        {
                            dtLastTry = tryDT;
                        }
                        else
                        {
                            dtLastTry = new DateTime(1900, 1, 1);
                        }
                    }
                    // adhoc, alle 30 minuten
                    switch (tryCount)
                    {
                        case (int)AUTO_WORKFLOW_RETRY_MIN_TIME_LINE.IMMEDIATELY:
                            DateTime nowTime1 = DateTime.Now;
                            DateTime time2ExecRetry1 = dtLastTry.AddMinutes(30);
                            if (nowTime1 >= time2ExecRetry1)
                            {
                                Console.WriteLine(string.Format("Starting {0}  -  Time2Execute : {1}", nowTime1, time2ExecRetry1));
                                bStartForce = true;
                            }
                            break;

                        case (int)AUTO_WORKFLOW_RETRY_MIN_TIME_LINE.AFTER_ONE_HOUR:
                            DateTime nowTime2 = DateTime.Now;
                            DateTime time2ExecRetry2 = dtLastTry.AddMinutes(60);
                            if (nowTime2 >= time2ExecRetry2)
                            {
                                Console.WriteLine(string.Format("Starting {0}  -  Time2Execute : {1}", nowTime2, time2ExecRetry2));
                                bStartForce = true;
                            }
                            break;

                        case (int)AUTO_WORKFLOW_RETRY_MIN_TIME_LINE.AFTER_TWO_HOURS:
                            DateTime nowTime3 = DateTime.Now;
                            DateTime time2ExecRetry3 = dtLastTry.AddMinutes(120);
                            if (nowTime3 >= time2ExecRetry3)
                            {
                                Console.WriteLine(string.Format("Starting {0}  -  Time2Execute : {1}", nowTime3, time2ExecRetry3));
                                bStartForce = true;
                            }
                            break;
                    }
                    // A GUID is generated for every row read, even when the row is skipped.
                    string locid = Guid.NewGuid().ToString("N");

                    // Due rows are mapped like the other polling methods: the database ID goes to
                    // WFInstanceID, a fresh GUID to ID, and ErstelltAm gets the current time.
                    if (bStartForce)
                    {
                        JobsRow row = unfinished.Jobs.NewJobsRow();
                        row.Absender = dataReader["USERID"].ToString();
                        row.NextWorkFlow = dataReader["NEXTWORKFLOW"].ToString();
                        row.Adressat = dataReader["AN"].ToString();
                        row.ErstelltAm = DateTime.Now;
                        row.WFInstanceID = dataReader["ID"].ToString();
                        row.Status = dataReader["STATUS"].ToString();
                        row.ID = locid;
                        row.MandantNr = dataReader["MANDNR"].ToString();
                        row.FolderGuid = dataReader["FOLDERID"].ToString();
                        row.Kanzlei = (int)dataReader["KANZLEI"];
                        row.BetriebNr = (int)dataReader["BETRIEBNR"];
                        row.WFModul = (int)dataReader["WFMODUL"];
                        row.ExtMetaData = dataReader["ExtMetaData"].ToString();


                        // As in the other polling methods, only USER_TO_GRP yields a group
                        // recipient.
                        if ((int)dataReader["EmpfaengerArt"] == (int)Empfaenger_Art.USER_TO_GRP)
                        {
                            row.AdressatArt = (int)CWorkflow.Empfaenger.Group;
                        }
                        else
                        {
                            row.AdressatArt = (int)CWorkflow.Empfaenger.User;
                        }
                        Console.WriteLine("=> Starting " + row.NextWorkFlow + "  -  ID : " + row.WFInstanceID);
                        lst.Add(row);

                    }
                    // END_FORCE
                }
                if (!dataReader.IsClosed)
                {
                    dataReader.Close();
                }
            }
            catch (Exception)
            {
            }

            return lst.ToArray();


        }

        /// <summary>
        /// Unlike the other wrappers, this one disposes the connection through using, so it is
        /// released even when an exception escapes.
        /// </summary>
        public override JobsRow[] GetJobsWithUnfinishedTryCount(string sServerId)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                List<JobsRow> lst = new List<JobsRow>();
                lst.AddRange(GetJobsWithUnfinishedTryCount(sServerId, con));
                return lst.ToArray();
            }
        }



        /// <summary>
        /// Wrapper that opens a connection for AddWorkflow and closes it if it is still open.
        /// </summary>
        public override JobStoreResult AddWorkflow(JSJobInfo jobinfo)
        {
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            JobStoreResult result = AddWorkflow(jobinfo, con);
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// Inserts a 20-column SYS_DMS_JOBS row only. There is no SYS_JOBS mirror and no PK_NR,
        /// auto-job or delivery-note values. The connection must already be open, because this
        /// overload does not open it.
        /// </summary>
        public override JobStoreResult AddWorkflow(JSJobInfo jobRow, OdbcConnection con)
        {
            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "INSERT INTO SYS_DMS_JOBS(ID, MANDNR, KANZLEI, BETRIEBNR, FOLDERID, COMPANYID, WFMODUL, ZIELARO, Status, Info, UserId, An, EmpfaengerArt, Erstellt, Betreff, SECURITYTOKEN, EXTMETADATA,NEXTWORKFLOW, SERVERTYP, SERVER_ID) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            command.Parameters.Clear();
            command.Parameters.AddWithValue("", jobRow.ID);
            command.Parameters.AddWithValue("", jobRow.MandNr);
            command.Parameters.AddWithValue("", jobRow.Kanzlei);
            command.Parameters.AddWithValue("", jobRow.BetriebNr);
            command.Parameters.AddWithValue("", jobRow.FolderID);
            command.Parameters.AddWithValue("", "");
            // WFMODUL is always 1 here, whatever jobRow.WfModul holds, and ZIELARO after it is
            // always empty.
            command.Parameters.AddWithValue("", 1);
            command.Parameters.AddWithValue("", "");
            command.Parameters.AddWithValue("", jobRow.Status);
            command.Parameters.AddWithValue("", (jobRow.Info ?? ""));
            command.Parameters.AddWithValue("", jobRow.UserId); // from
            // An and EmpfaengerArt are resolved exactly as in AddJob: a combined user string is
            // reduced to its short code, and an unknown kind is derived from the form of An.
            if (CHelpers.IsCombinedUserString(jobRow.An))
            {
                Console.Write("Kombinierter Benutzerstring : ");
                command.Parameters.AddWithValue("", CUserContext.GetKuerzelFromCombinedUserString(jobRow.An)); // to
                Console.WriteLine("{0}", CUserContext.GetKuerzelFromCombinedUserString(jobRow.An));
            }
            else
            {
                Console.WriteLine("Kein Kombinierter Benutzerstring : {0}", jobRow.An);
                command.Parameters.AddWithValue("", jobRow.An); // to
            }


            if (jobRow.EmpfaengerArt == (int)Empfaenger_Art.Unbekannt)
            {
                if (CHelpers.IsCombinedUserString(jobRow.An))
                {
                    command.Parameters.AddWithValue("", (int)Empfaenger_Art.USER_TO_GRP); // EmpfaengerArt
                }
                else
                {
                    command.Parameters.AddWithValue("", (int)Empfaenger_Art.USER_TO_USER); // EmpfaengerArt
                }
            }
            else
            {
                command.Parameters.AddWithValue("", jobRow.EmpfaengerArt); // EmpfaengerArt
            }

            // Erstellt is the local insert time. An empty Betreff falls back to the workflow file
            // name without its extension, as in AddJob.
            command.Parameters.AddWithValue("", DateTime.Now);
            if (string.IsNullOrEmpty(jobRow.Betreff))
            {
                command.Parameters.AddWithValue("", System.IO.Path.GetFileNameWithoutExtension(jobRow.NEXTWORKFLOW)); // BETREFF
            }
            else
            {
                command.Parameters.AddWithValue("", jobRow.Betreff); // BETREFF
            }

            command.Parameters.AddWithValue("", ""); // SECURITYTOKEN
            command.Parameters.AddWithValue("", jobRow.EXTMETADATA);
            command.Parameters.AddWithValue("", jobRow.NEXTWORKFLOW);
            // SERVERTYP is always the fixed value 4 in this insert, not taken from jobRow.
            command.Parameters.AddWithValue("", 4); // SERVERTYP
            // A null SERVER_ID is stored as an empty string, so a job added this way matches none
            // of the SERVER_ID filters of the polling queries unless a server ID is empty.
            command.Parameters.AddWithValue("", (jobRow.SERVER_ID ?? "")); // SERVER_ID


            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                Console.WriteLine("Fehler beim einfügen des Datensatzes in die JobTabelle. {0}", ex.ToString());
                // As in AddJob, the error goes only to the console and the caller sees
                // QUERY_ERROR.
                return JobStoreResult.QUERY_ERROR;
            }

            Console.WriteLine("Result : {0}", JobStoreResult.OK.ToString());
            return JobStoreResult.OK;
        }
    }
}
