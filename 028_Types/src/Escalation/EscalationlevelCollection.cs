/*
 * Holds the escalation levels of one workflow in memory and keeps them in step with
 * WFESCALATIONLEVELS and WFUSED_ESCALATIONS. Load clears the list and rebuilds it by reading level
 * IDs in ascending ESCALATIONLEVEL order and calling Escalationlevel.GetById for each. AddNew and
 * Edit write the level row with WFID and ESCALATIONLEVEL as the existence key and then store
 * assignments through Escalationlevel.AssignEscalations. Delete removes a level and its
 * assignments and renumbers the remaining levels from 1 in list order, so that order must match
 * ascending level numbers.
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
    [DataContract]
    public class EscalationLevelCollection
    {
        private ObservableCollection<Escalationlevel> m_escalationlevels;
        [DataMember]
        public Escalationlevel[] Escalationlevels
        {
            // Returns a copy, so changing the array does not change the collection, though its
            // elements are the same level objects.
            get { return m_escalationlevels.ToArray(); }
        }

        public EscalationLevelCollection()
        {
            m_escalationlevels = new ObservableCollection<Escalationlevel>();
        }
        #region Functions
        /// <summary>
        /// Liefert alle Eskalationsstufen zu einem Workflow zurück
        /// </summary>
        /// <param name="sWorkflowId">Die Id des Workflows für den die Eskalationsstufen ermittelt werden sollen</param>
        /// <param name="con">Der geöffnete Odbc-Connection</param>
        /// <returns></returns>
        public BoolResult Load(string sWorkflowId, OdbcConnection con)
        {
            // Cleared before any query, so a failed load leaves the list empty or partly filled.
            m_escalationlevels.Clear();
            BoolResult br = new BoolResult();

            if (con.State != ConnectionState.Open)
                con.Open();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from WFESCALATIONLEVELS where WFID=? order by ESCALATIONLEVEL asc";
            cmd.Parameters.AddWithValue("", sWorkflowId);

            OdbcDataReader dr = null;
            // IDs are buffered so the reader is closed before GetById runs its own commands on the
            // connection.
            List<string> lstEscLvl = new List<string>();
            try
            {
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    lstEscLvl.Add(dr["ID"].ToString());
                }
                if (dr != null && !dr.IsClosed)
                    dr.Close();
                
                foreach (string sEscLvl in lstEscLvl)
                {
                    // A level that fails to load is skipped and Load still reports success.
                    Escalationlevel temp = Escalationlevel.GetById(sEscLvl, con);
                    if (temp != null)
                        m_escalationlevels.Add(temp);
                }

                br.Result = true;
            }
            catch (Exception)
            {
                // Any failure while listing or loading sets Result false with a message naming the
                // workflow ID.
                br.Error = new CManageError(String.Format("Fehler beim Ermitteln der Eskalationsstufen für die WorkflowId : {0}", sWorkflowId));
                br.Result = false;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }

            return br;
        }

        /// <summary>
        /// Deletes the level row, then its assignment rows, then renumbers the rest. A null level
        /// sets an error and returns without touching the database.
        /// </summary>
        public BoolResult Delete(Escalationlevel el, OdbcConnection con)
        {
            BoolResult br = new BoolResult();
            if (el == null)
            {
                br.Error = new CManageError("Das zu löschende Element darf nicht null sein");
                return br;
            }
            if (con.State != ConnectionState.Open)
                con.Open();
            EscalationlevelData data = new EscalationlevelData();
            // Preset to true; each later step can only set it to false.
            br.Result = true;

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from WFESCALATIONLEVELS where ID=?";
            cmd.Parameters.AddWithValue("", el.Data.ID);
            // Zero deleted level rows marks failure but the method still goes on to the assignment
            // rows.
            if (cmd.ExecuteNonQuery() == 0)
            {
                br.Result = false;
                br.Error = new CManageError("Fehler beim Löschen des Datensatzes.");
            }

            OdbcCommand cmdDelUsed = new OdbcCommand("", con);
            cmdDelUsed.CommandText = "delete from WFUSED_ESCALATIONS where ESCALATIONLEVELID=?";
            cmdDelUsed.Parameters.AddWithValue("", el.Data.ID);
            // Zero deleted assignment rows counts as failure only when the in-memory level has
            // assignments; then the method returns before the level leaves the list and before
            // renumbering.
            if (cmdDelUsed.ExecuteNonQuery() == 0 && el.AssignedCollection.Count > 0)
            {
                br.Result = false;
                br.Error = new CManageError("Fehler beim Löschen des Datensatzes.");
                return br;
            }

            // Eskalationsstufen des Workflows neu nummerieren
            m_escalationlevels.Remove(el);
            // Numbers are reassigned 1, 2, ... in list order; with levels 1, 2, 3 and level 2
            // deleted, level 1 stays 1 and level 3 is rewritten as 2, located by its old number.
            int iEscalationLevel = 1;
            foreach (Escalationlevel level in Escalationlevels)
            {
                CDbFunctions.SQL_PARA[] paraExist = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("WFID", level.Data.WFID, false), 
                                                                                new CDbFunctions.SQL_PARA("ESCALATIONLEVEL", level.Data.ESCALATIONLEVEL, false)};
                CDbFunctions.SQL_PARA[] paraArr = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("ESCALATIONLEVEL", iEscalationLevel, false)};
                if (!CDbFunctions.InsertOrUpdateTable("WFESCALATIONLEVELS", paraExist, paraArr, con))
                {
                    // A failed update returns null instead of a BoolResult, leaving earlier levels
                    // already renumbered.
                    return null;
                }
                level.Data.ESCALATIONLEVEL = iEscalationLevel;
                iEscalationLevel++;
            }

            return br;
        }

        /// <summary>
        /// Writes the level row, stores its assignments and appends the level to the list. Null
        /// data returns null.
        /// </summary>
        public Escalationlevel AddNew(EscalationlevelData data, EscalationAction[] eaCollection, OdbcConnection con)
        {
            if (data == null)
                return null;
            Escalationlevel el = new Escalationlevel(data);
            CDbFunctions.SQL_PARA[] paraExist = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("WFID", data.WFID, false), 
                                                                            new CDbFunctions.SQL_PARA("ESCALATIONLEVEL", data.ESCALATIONLEVEL, false)};
            CDbFunctions.SQL_PARA[] paraInsert = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("ID", data.ID, false),
                                                                             new CDbFunctions.SQL_PARA("WFID", data.WFID, false), 
                                                                             new CDbFunctions.SQL_PARA("DESCRIPTION", data.DESCRIPTION, false),
                                                                             new CDbFunctions.SQL_PARA("ESCALATIONLEVEL", data.ESCALATIONLEVEL, false), 
                                                                             new CDbFunctions.SQL_PARA("ESCALATIONTICKS", data.ESCALATIONTICKS, false)};
            if (!CDbFunctions.InsertOrUpdateTable("WFESCALATIONLEVELS", paraExist, paraInsert, con))
            {
                return null;
            }
            // The assignment result is ignored, so the level is added to the list even if some
            // assignment rows failed.
            el.AssignEscalations(eaCollection, con);
            m_escalationlevels.Add(el);
            return el;
        }

        /// <summary>
        /// Rewrites the level row, deletes all of its assignment rows and writes the given actions
        /// back through the loaded level with the same ID, so positions restart at 0 and omitted
        /// actions drop out.
        /// </summary>
        public BoolResult Edit(EscalationlevelData data, EscalationAction[] eaCollection, OdbcConnection con)
        {
            BoolResult br = new BoolResult();

            if (con.State != ConnectionState.Open)
                con.Open();

            CDbFunctions.SQL_PARA[] paraExist = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("WFID", data.WFID, false), 
                                                                            new CDbFunctions.SQL_PARA("ESCALATIONLEVEL", data.ESCALATIONLEVEL, false)};
            CDbFunctions.SQL_PARA[] paraInsert = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("ID", data.ID, false),
                                                                             new CDbFunctions.SQL_PARA("WFID", data.WFID, false),
                                                                             new CDbFunctions.SQL_PARA("DESCRIPTION", data.DESCRIPTION, false), 
                                                                             new CDbFunctions.SQL_PARA("ESCALATIONLEVEL", data.ESCALATIONLEVEL, false), 
                                                                             new CDbFunctions.SQL_PARA("ESCALATIONTICKS", data.ESCALATIONTICKS, false)};
            br.Result = CDbFunctions.InsertOrUpdateTable("WFESCALATIONLEVELS", paraExist, paraInsert, con);

            if (!br.Result)
            {
                // An update failure is recorded, but assignment rows are still deleted and
                // rewritten.
                br.Error = new CManageError("Problem beim aktualisieren des Datensatzes.");
            }

            OdbcCommand cmdDelUsed = new OdbcCommand("", con);
            cmdDelUsed.CommandText = "delete from WFUSED_ESCALATIONS where ESCALATIONLEVELID=?";
            cmdDelUsed.Parameters.AddWithValue("", data.ID);
            // Zero deleted rows is an error only when the loaded level had assignments, as in
            // Delete.
            if (cmdDelUsed.ExecuteNonQuery() == 0 && m_escalationlevels.Any(c => c.Data.ID.Equals(data.ID) && c.AssignedCollection.Count > 0))
            {
                br.Result = false;
                br.Error = new CManageError("Fehler beim Löschen des Datensatzes.");
            }

            foreach (Escalationlevel escLvl in Escalationlevels)
            {
                if (escLvl.Data.ID.Equals(data.ID))
                {
                    // If no loaded level has this ID, the assignment rows deleted above are not
                    // written back.
                    escLvl.Data = data;
                    BoolResult brAssign = escLvl.AssignEscalations(eaCollection, con);
                    // An earlier error is kept; the assignment result only replaces br when all
                    // previous steps succeeded.
                    if (br.Result)
                        br = brAssign;
                    // Only the first level with a matching ID is updated.
                    break;
                }
            }

            return br;
        }

        #endregion Functions
    }
}
