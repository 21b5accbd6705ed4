/*
 * Loads, saves and evaluates one escalation level of a workflow: its record from
 * WFESCALATIONLEVELS and its ordered escalation actions from WFUSED_ESCALATIONS. GetById reads the
 * level row, then its assignments in POS order, and builds each action through
 * EscalationAction.CreateFromDB. AssignEscalations writes the assignments and replaces the
 * in-memory list. GetExecutableEscalations and SetAsExecuted both rely on
 * EscalationAlreadyExecuted and WFEXECUTED_ESCALATIONS: the first returns due actions not yet
 * recorded for an instance, and the second records one and refuses a repeat. Most methods open the
 * passed connection themselves if it is not open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Runtime.Serialization;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;

namespace Types.Escalation
{
    /// <summary>
    /// Definiert einen Eskalationslevel in einem Workflow
    /// </summary>
    [DataContract]
    public class Escalationlevel : ICloneable
    {
        /// <summary>
        /// Level record (ID, WFID, DESCRIPTION, ESCALATIONLEVEL, ESCALATIONTICKS); Clone shares
        /// this same object.
        /// </summary>
        private EscalationlevelData m_data;

        [DataMember]
        public EscalationlevelData Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// Order is POS order when filled by GetById and array order when filled by
        /// AssignEscalations.
        /// </summary>
        private EscalationActionCollection m_AssignedCollection;
        [DataMember]
        public EscalationActionCollection AssignedCollection
        {
            get { return m_AssignedCollection; }
            set { m_AssignedCollection = value; }
        }

        #region Constructors
        /// <summary>
        /// Definiert einen Eskalationslevel in einem Workflow
        /// </summary>
        /// <param name="data"></param>
        public Escalationlevel(EscalationlevelData data)
        {
            // Starts empty so the Count checks in GetExecutableEscalations and SetAsExecuted work
            // on a new level.
            m_AssignedCollection = new EscalationActionCollection();
            m_data = data;
        }
        #endregion Constructors

        #region Functions
        /// <summary>
        /// Liefert Basisobjekt<see cref="Escalationlevel"/> basierend auf der Id zurück
        /// </summary>
        /// <param name="sEscalationLevelId"> Die zuermittelnde Id des EscalationLevels</param>
        /// <param name="con"> Geöffneter Odbc-Connection int die Datenbank</param>
        public static Escalationlevel GetById(string sEscalationLevelId, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            EscalationlevelData data = new EscalationlevelData();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from WFESCALATIONLEVELS where ID=?";
            cmd.Parameters.AddWithValue("", sEscalationLevelId);

            OdbcDataReader dr = null;
            Escalationlevel el = null;
            try
            {
                dr = cmd.ExecuteReader();
                // If several rows matched, the last one wins; if none matched, data keeps its
                // defaults and a level is still built. The (int) and (long) casts throw on DBNull
                // or another column type, which the catch turns into a null result.
                while (dr.Read())
                {
                    data.ID = dr["ID"].ToString();
                    data.WFID = dr["WFID"].ToString();
                    data.DESCRIPTION = dr["DESCRIPTION"].ToString();
                    data.ESCALATIONLEVEL = (int)dr["ESCALATIONLEVEL"];
                    data.ESCALATIONTICKS = (long)dr["ESCALATIONTICKS"];
                }
                // Closed here so the next command can run on the same connection.
                if (dr != null && !dr.IsClosed)
                    dr.Close();

                el = new Escalationlevel(data);
                #region Lade AssignedCollection
                cmd = new OdbcCommand("", con);
                // Because of the left join, an assignment whose escalation row is missing yields a
                // DBNull ESCALATIONTYP; the (int) cast then throws and GetById returns null for
                // the whole level.
                cmd.CommandText = "select WFUSED_ESCALATIONS.ESCALATIONID, WFESCALATIONS.ESCALATIONTYP\r\n" +
                                    "from WFUSED_ESCALATIONS \r\n" +
                                    "left join WFESCALATIONS on  WFUSED_ESCALATIONS.ESCALATIONID = WFESCALATIONS.ID\r\n" +
                                    "where WFUSED_ESCALATIONS.ESCALATIONLEVELID = ?\r\n" +
                                    "order by WFUSED_ESCALATIONS.POS";
                cmd.Parameters.AddWithValue("", sEscalationLevelId);
                // IDs and types are buffered first, so the reader is closed before CreateFromDB
                // issues its own commands on the connection.
                List<Tuple<string, EscalationTypes>> escalations = new List<Tuple<string, EscalationTypes>>();

                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    EscalationTypes type = (EscalationTypes)(int)dr["ESCALATIONTYP"];
                    escalations.Add(new Tuple<string, EscalationTypes>(dr["ESCALATIONID"].ToString(), type));
                }
                if (dr != null && !dr.IsClosed)
                    dr.Close();

                foreach (Tuple<string, EscalationTypes> tup in escalations)
                {
                    // A null action is skipped without any error, so the collection can be shorter
                    // than the number of assignment rows.
                    EscalationAction action = EscalationAction.CreateFromDB(tup.Item1, tup.Item2, con);
                    if (action != null)
                    {
                        // Every loaded action is tagged with the level's own workflow ID.
                        action.WorkflowID = data.WFID;
                        el.AssignedCollection.Add(action);
                    }
                }

                #endregion Lade AssignedCollection
            }
            catch (Exception)
            {
                // Any failure in either query or in building actions yields null; Load skips such
                // levels.
                return null;
            }
            finally
            {
                // Closes the second reader when an exception left it open.
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }

            return el;
        }

        /// <summary>
        /// Upserts one WFUSED_ESCALATIONS row per action, keyed by level ID and escalation ID, with
        /// POS set to the array index; for [A, B, C] the positions are 0, 1, 2. A failed row does
        /// not stop the loop, and br.Error keeps the last failure. Rows for actions not in the
        /// array are left alone, which is why Edit deletes them first.
        /// </summary>
        public BoolResult AssignEscalations(EscalationAction[] eaCollection, OdbcConnection con)
        {
            BoolResult br = new BoolResult();
            int pos = 0;
            bool allOk = true;
            foreach (EscalationAction action in eaCollection)
            {
                CDbFunctions.SQL_PARA[] paraExist = new CDbFunctions.SQL_PARA[]
                {   new CDbFunctions.SQL_PARA("ESCALATIONLEVELID", Data.ID, false),
                    new CDbFunctions.SQL_PARA("ESCALATIONID", action.ID, false)};

                CDbFunctions.SQL_PARA[] paraInsert = new CDbFunctions.SQL_PARA[]
                {   new CDbFunctions.SQL_PARA("ESCALATIONLEVELID", Data.ID, false),
                    new CDbFunctions.SQL_PARA("ESCALATIONID", action.ID, false),
                    new CDbFunctions.SQL_PARA("POS", pos, false)
                };

                br.Result = CDbFunctions.InsertOrUpdateTable("WFUSED_ESCALATIONS", paraExist, paraInsert, con);
                if (!br.Result)
                {
                    allOk = false;
                    br.Error = new CManageError("Problem beim aktualisieren des Datensatzes.");
                }
                pos++;
            }

            // The in-memory list is replaced even when some database writes failed.
            AssignedCollection.Clear();
            foreach (EscalationAction action in eaCollection)
            {
                AssignedCollection.Add(action);
            }
            // Needed because br.Result only reflected the last row after the loop.
            br.Result = allOk;
            return br;
        }


        /// <summary>
        /// Liefert die nächste Eskalationsstufe für den angegebenen Workflow zurück.
        /// </summary>
        /// <param name="sWorkflowId">Die Workflow-Id des Workflows für den die nächste Eskalationsstufe ermittelt werden soll</param>
        /// <param name="con"> Geöffneter Odbc-Connection int die Datenbank</param>
        public static int GetNextEscalationLevel(string sWorkflowId, OdbcConnection con)
        {
            // Counts existing levels of the workflow and adds one, so three levels give 4. This
            // matches the next free number only while levels are numbered 1..n without gaps, which
            // Delete keeps by renumbering.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select COUNT(*) from WFESCALATIONLEVELS where WFID=?";
            cmd.Parameters.AddWithValue("", sWorkflowId);
            return Convert.ToInt32(cmd.ExecuteScalar()) + 1;
        }

        public object Clone()
        {
            // Shallow copy: the clone shares both the data object and the same action collection,
            // so changes through one show in the other.
            return new Escalationlevel(m_data) { AssignedCollection = this.AssignedCollection };
        }

        /// <summary>
        /// Liefet die anstehenden Eskalationen zu diesem Eskalationslevel zurück.
        /// </summary>
        /// <param name="sInstanceId">Die Workflow-Instanz.</param>
        /// <param name="dtErstellt">Der Zeitpunkt des Starts des Workflows</param>
        /// <param name="dtServerTime">Der aktuelle Server-Zeitpunkt</param>
        /// <param name="con">Der Connection für die DB-Operation</param>
        /// <returns>Die aktuell anstehenden Eskalationen bzw. <c>NULL</c> wenn diese noch nicht (oder nicht mehr) anstehen.</returns>
        public List<EscalationAction> GetExecutableEscalations(string sInstanceId, DateTime dtErstellt, DateTime dtServerTime, OdbcConnection con)
        {
            // No assignments give null, whereas assignments that are not yet due or all executed
            // give an empty list.
            if (m_AssignedCollection.Count == 0)
                return null;

            ObservableCollection<EscalationAction> m_CurrentAssigned = new ObservableCollection<EscalationAction>();
            #region ermitteln, welche Eskalationen bereits ausgeführt wurden und welche auszuführen sind
            foreach (EscalationAction action in m_AssignedCollection)
            {

                // Due time is workflow start plus ESCALATIONTICKS in 100-nanosecond ticks;
                // 36,000,000,000 ticks is one hour after dtErstellt. The time test is the same for
                // every action, so either all are candidates or none, and the database check only
                // runs once the level is due.
                DateTime dtEsc = dtErstellt.AddTicks(Data.ESCALATIONTICKS);
                if (dtServerTime >= dtEsc && !this.EscalationAlreadyExecuted(action.ID, sInstanceId, this.Data.WFID, con).Result)
                {
                    m_CurrentAssigned.Add(action);
                }
            }
            #endregion
            return m_CurrentAssigned.ToList();
        }

        /// <summary>
        /// A workflow counts as finished unless its job status is InProgess. This includes the case
        /// where no job row exists, because the status then stays 0 (no state).
        /// </summary>
        private bool WorkflowFinished(string sInstanceId, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sInstanceId);
            common_cs.JobStatus initialStatus = (common_cs.JobStatus)0;
            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                if (dr.Read())
                {
                    // Status is read as an integer column and cast to the job status enum.
                    initialStatus = (common_cs.JobStatus)(int)dr["Status"];
                }
            }
            if (initialStatus == common_cs.JobStatus.InProgess)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Records one execution of an action for a workflow instance, storing the level's
        /// ESCALATIONLEVEL in the PHASE column. It does not check that the action belongs to this
        /// level. With no assignments it returns a fresh BoolResult without writing anything.
        /// </summary>
        public BoolResult SetAsExecuted(EscalationAction action, string sInstanceId, string sWorkflowId, bool bWithError, OdbcConnection con)
        {
            BoolResult br = new BoolResult();

            if (con.State != ConnectionState.Open)
                con.Open();

            if (m_AssignedCollection.Count == 0) // => RETURN
                return br;
            try
            {
                #region ausführen
                if (m_AssignedCollection.Count == 0) //=> RETURN
                {
                    return br;
                }

                // br is replaced by the check's result; a true result means already recorded, and
                // its message becomes the exception caught below, so a repeat ends with Result
                // false.
                br = this.EscalationAlreadyExecuted(action.ID, sInstanceId, sWorkflowId, con);
                if (br.Result)   //=> EXCEPTION
                {
                    throw new Exception(br.Error.ErrorMsg);
                }

                OdbcCommand cmdInsert = new OdbcCommand("", con);
                cmdInsert.CommandText = "insert into WFEXECUTED_ESCALATIONS(ESCALATIONID, WFID, WFINSTANCEID, ESCALATIONLEVELID,  PHASE, WITHERROR) values (?,?,?,?,?,?)";
                cmdInsert.Parameters.AddWithValue("", action.ID);
                cmdInsert.Parameters.AddWithValue("", sWorkflowId);
                cmdInsert.Parameters.AddWithValue("", sInstanceId);
                cmdInsert.Parameters.AddWithValue("", Data.ID);
                cmdInsert.Parameters.AddWithValue("", Data.ESCALATIONLEVEL);
                cmdInsert.Parameters.AddWithValue("", bWithError);
                // Zero inserted rows is turned into an exception and so into Result false with
                // this message.
                if (cmdInsert.ExecuteNonQuery() == 0)
                {
                    throw new Exception("Fehler beim einfügen des Datensatzes in die Tabelle ausgeführte Eskalationen.");
                }
                br.Result = true;
                #endregion ausführen
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(ex.Message);
            }

            return br;
        }

        /// <summary>
        /// Result true means a matching row exists, and Error then holds an explanatory message;
        /// false means not yet executed. The level ID always comes from this.Data.ID, while the
        /// workflow ID is the caller's: GetExecutableEscalations passes Data.WFID, SetAsExecuted
        /// passes its own argument, so both see the same rows only when these agree.
        /// </summary>
        private BoolResult EscalationAlreadyExecuted(string sEscalationId, string sInstanceId, string sWorkflowId, OdbcConnection con)
        {
            BoolResult br = new BoolResult();

            if (con.State != ConnectionState.Open)
                con.Open();
            OdbcCommand cmdExist = new OdbcCommand("", con);
            cmdExist.CommandText = "select COUNT(*) from WFEXECUTED_ESCALATIONS where ESCALATIONLEVELID = ? and WFID=? and ESCALATIONID=? and WFINSTANCEID=?";
            cmdExist.Parameters.AddWithValue("", this.Data.ID);
            cmdExist.Parameters.AddWithValue("", sWorkflowId);
            cmdExist.Parameters.AddWithValue("", sEscalationId);
            cmdExist.Parameters.AddWithValue("", sInstanceId);
            if (Convert.ToInt32(cmdExist.ExecuteScalar()) > 0)
                {
                br.Error = new CManageError("Diese Eskalation wurde für diesen Workflow schon ausgeführt.");
                br.Result = true;
            }
            else
            {
                br.Result = false;
            }

            return br;
        }
        #endregion Functions
    }
}
