/*
 * Escalation action that, when it fires, pulls a running workflow instance back to a user, a group
 * or its sender. FetchBackEscalationData holds the receiver settings. Save, Load and Delete keep
 * these settings in WFFETCHBACK_ESCALATION next to the base escalation row handled by
 * EscalationAction, always working on the base row first. Execute reads the instance from
 * SYS_DMS_JOBS and asks the WorkflowManager for the pull-back. It then removes the instance's step
 * and invited-user rows and the external-user deep links tied to it.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Runtime.Serialization;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;

namespace Types.Escalation
{
    [DataContract]
    public class FetchBackEscalationData
    {
        [DataMember]
        public string ID { get; set; }
        /// <summary>
        /// Receiver kind as Execute reads it: 0 means a user, 2 means a group, and any other value
        /// sends the instance back to its sender.
        /// </summary>
        [DataMember]
        public int ReceiveTyp { get; set; }
        /// <summary>
        /// User or group id, depending on ReceiveTyp; Execute does not use it in the sender case.
        /// </summary>
        [DataMember]
        public string Receiver { get; set; }
    }

    [DataContract]
    public class FetchBackEscalationAction : EscalationAction
    {
        private FetchBackEscalationData _data;
        [DataMember]
        public FetchBackEscalationData Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Copies ReceiveTyp and Receiver into the held instance, creating that instance on
                // first set. The caller's object is not kept and its ID is not copied. value must
                // not be null, since its fields are read directly.
                if (_data == null)
                    _data = new FetchBackEscalationData();
                _data.ReceiveTyp = value.ReceiveTyp;
                _data.Receiver = value.Receiver;
                OnPropertyChanged(this, new PropertyChangedEventArgs("Data"));
            }
        }


        public static FetchBackEscalationAction Create(string sBeschreibung, bool bIncludePostBackWF, bool bExecuteOnFinished, FetchBackEscalationData data, OdbcConnection con)
        {
            FetchBackEscalationAction action = new FetchBackEscalationAction();
            // A null or empty data.ID gets a new GUID in N format, which is 32 hex digits without
            // hyphens; data itself must not be null.
            action.ID = String.IsNullOrEmpty(data.ID) ? Guid.NewGuid().ToString("N") : data.ID;
            action.Data = data;
            action.Description = sBeschreibung;
            action.IncludePostBackWorkflows = bIncludePostBackWF;
            action.EscalationType = EscalationTypes.FETCHBACK;
            action.IsUsed = false;
            action.ExecuteOnFinishedState = bExecuteOnFinished;

            // Returns null when saving fails.
            if (!action.Save(con).Result)
                return null;
            return action;
        }

        public override BoolResult Save(OdbcConnection con)
        {
            BoolResult br = new BoolResult();

            // The base escalation row is written first; if that fails, the detail row is not
            // written.
            br = base.Save(con);

            if (!br.Result)
                return br;

            // The detail row is keyed by escalation id, one row per action.
            CDbFunctions.SQL_PARA[] paraExists = new CDbFunctions.SQL_PARA[]{new CDbFunctions.SQL_PARA("ESCALATIONID", ID, false)};
            System.Collections.Generic.List<CDbFunctions.SQL_PARA> paraInsert = new System.Collections.Generic.List<CDbFunctions.SQL_PARA>();
            paraInsert.Add(new CDbFunctions.SQL_PARA("ESCALATIONID", ID, false));
            paraInsert.Add(new CDbFunctions.SQL_PARA("RECEIVERTYP", Data.ReceiveTyp, false));
            paraInsert.Add(new CDbFunctions.SQL_PARA("RECEIVER", Data.Receiver, false));

            br.Result = CDbFunctions.InsertOrUpdateTable("WFFETCHBACK_ESCALATION", paraExists, paraInsert.ToArray(), con);

            if (!br.Result)
            {
                br.Error = new CManageError("Problem beim Aktualisieren des Datensatzes der Eskalationsregel.");
            }

            return br;
        }

        public override BoolResult Execute(string sWFInstanceId, OdbcConnection con)
        {
            // Two nested try blocks: the inner one records a detailed message in this.Error and
            // rethrows, and the outer one turns any exception into Result false. Failures of the
            // WorkflowManager call return early instead, so this.Error is left unchanged for them.
            BoolResult br = new BoolResult();
            OdbcDataReader dr = null;
            try
            {
                bool bBasicSuccess = false;
                try
                {
                    OdbcCommand cmd = new OdbcCommand("", con);
                    cmd.CommandText = "select USERID, FOLDERID, STATUS, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", sWFInstanceId);

                    dr = cmd.ExecuteReader();
                    /*
                     * JOUrsprung einholen
                     */
                    string sOwner = string.Empty,
                        sWFVorgangsOrdnerId = string.Empty;
                    common_cs.JobStatus eWFVorgangsStatus = (common_cs.JobStatus)0;
                    int iSendenModulId = -1;

                    // An unknown instance id aborts the action through the catch blocks.
                    if (dr.Read())
                    {
                        sWFVorgangsOrdnerId = dr["FOLDERID"].ToString();
                        eWFVorgangsStatus = (common_cs.JobStatus)dr["STATUS"];
                        // This is a direct int cast, so a DBNull SOURCEMODUL throws and ends in
                        // the outer catch.
                        iSendenModulId = (int)dr["SOURCEMODUL"];
                    }
                    else
                    {
                        throw new Exception(String.Format("Es ist keine Workflow-Instanz mit der InstanzId : {0} vorhanden.", sWFInstanceId));
                    }
                    // A row has been read at this point, so only a stored value of -1 reaches this
                    // branch.
                    if (iSendenModulId == -1)
                    {
                        throw new Exception(String.Format("Das Absende-Modul für die InstanzId : {0} konnte nicht definiert werden.", sWFInstanceId));
                    }

                    // The reader is closed before cmd is reused for the statements below.
                    if (dr != null && !dr.IsClosed)
                        dr.Close();


                    #region Abbruch-Workflow ausführen

                    Dralalio.Context.CSystemContext sc = new Dralalio.Context.CSystemContext(false);
                    BoolResult s_asb = null;
                    try
                    {
                        Dralalio.WorkflowManager wm = new Dralalio.WorkflowManager(sc);
                        // ReceiveTyp 0 calls GetBackToByEscalation with Receiver, and 2 calls the
                        // group variant. A value of 1 or any other value falls to
                        // GetBackToSenderByEscalation, which does not take Receiver.
                        switch (_data.ReceiveTyp)
                        {
                            case 0: //User
                                s_asb = wm.GetBackToByEscalation(sWFInstanceId, _data.Receiver, this.Description);
                                break;
                            case 2: //Gruppe
                                s_asb = wm.GetBackToGroupByEscalation(sWFInstanceId, _data.Receiver, this.Description);
                                break;
                            default:
                                s_asb = wm.GetBackToSenderByEscalation(sWFInstanceId, this.Description);
                                break;
                        }
                    }
                    catch (Exception errAbb)
                    {
                        // Exceptions from the pull-back are logged and returned at once, so the
                        // clean-up below is skipped.
                        LogPool.Get(ProductName.Workflow, "").WriteLogEntry(LogEntryType.ERROR, "Fehler beim Abbrechen der WorkflowInstanz : " + errAbb.ToString(), null);
                        br.Result = false;
                        br.Error = new CManageError(errAbb.ToString());
                        return br;
                    }
                    // An error reported by the manager also stops before any rows are deleted.
                    if (s_asb.Error != null)
                    {
                        LogPool.Get(ProductName.Workflow, "").WriteLogEntry(LogEntryType.ERROR, "Fehler beim Abbrechen der WorkflowInstanz : " + s_asb.Error.ErrorMsg, null);
                        br.Result = false;
                        br.Error = new CManageError(s_asb.Error.ErrorMsg);
                        return br;
                    }

                    // The same cmd is reused for each statement, so its parameters are cleared
                    // before each new one.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from WFSTEPS where WF_ID=?";
                    cmd.Parameters.AddWithValue("", sWFInstanceId);
                    cmd.ExecuteNonQuery();

                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
                    cmd.Parameters.AddWithValue("", sWFInstanceId);
                    cmd.ExecuteNonQuery();

                    string sPath = string.Empty;
                    cmd.Parameters.Clear();
                    // Reads the first SYS_DMS_HEFT id for the instance's folder.
                    cmd.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
                    cmd.Parameters.AddWithValue("", sWFVorgangsOrdnerId);
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        sPath = dr["ID"].ToString();
                    }
                    if (dr != null && !dr.IsClosed)
                        dr.Close();
                    #endregion Abbruch-Workflow ausführen

                    // Errors in the external-user clean-up are swallowed, so they never make the
                    // action fail once the pull-back has succeeded.
                    try
                    {
                        #region Löschen des Externen-Benutzers und der verbunden DeepLinkId's
                        if (UAManagement.Fibu.WorkflowExternUser.IsInUseFromWorkflowId(sWFInstanceId, con).Result)
                        {
                            // Deep-link ids are fetched before ArchiveDeepLinkData runs, and each
                            // one is then deleted.
                            string[] sDeepLinkIds = UAManagement.Fibu.WorkflowExternUser.GetDeepLinkIDsFromWorkflowId(sWFInstanceId, con);
                            UAManagement.Fibu.WorkflowExternUser.ArchiveDeepLinkData(sWFInstanceId, con);

                            if (sDeepLinkIds != null)
                            {
                                foreach (string sDeepLinkId in sDeepLinkIds)
                                {
                                    UAManagement.Fibu.WorkflowExternUser.DeleteDeepLinkID2Workflow(sDeepLinkId, con);
                                }
                            }
                        }
                        #endregion Löschen des Externen-Benutzers und der verbunden DeepLinkId's
                    }
                    catch (Exception)
                    {
                    }

                    // Success is marked only after every step above has run.
                    bBasicSuccess = true;
                    br.Result = true;
                }
                catch (Exception ex)
                {
                    string errMsg = string.Empty;
                    if (!bBasicSuccess)
                    {
                        errMsg = String.Format("Fehler beim ändern des Empfängers.\nEingestellter Empfänger : {0}\nEmpfängerart : {1}",
                            _data.Receiver, _data.ReceiveTyp == 1 ? "Benutzer" : "Gruppe");
                    }
                    // Message to Detail von Error anhängen
                    string errDetailMessage = ex.Message;
                    // When an inner exception is present, its message replaces the outer one as
                    // the detail.
                    if (ex.InnerException != null)
                    {
                        errDetailMessage = ex.InnerException.Message;
                    }
                    this.Error = new CManageError(String.Format("{0}\n\nFehlermeldung im Detail : {1}", errMsg, errDetailMessage));
                    // Rethrown with the message only, which the outer catch copies into br.Error.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    if (dr != null && !dr.IsClosed)
                        dr.Close();
                }
            }
            catch (Exception errExecute)
            {
                br.Result = false;
                br.Error = new CManageError(errExecute.Message);
            }

            return br;
        }

        /// <summary>
        /// base.Load fills the common fields, including m_type; any escalation type other than
        /// FETCHBACK returns null.
        /// </summary>
        public override EscalationAction Load(string sEscalationGuid, OdbcConnection con)
        {
            base.Load(sEscalationGuid, con);
            if (this.m_type != EscalationTypes.FETCHBACK)
                return null;
            FetchBackEscalationData data = new FetchBackEscalationData();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from WFFETCHBACK_ESCALATION where ESCALATIONID=?";
            cmd.Parameters.AddWithValue("", sEscalationGuid);

            OdbcDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                // With no detail row the data stays empty but this is still returned; with several
                // rows the last one wins.
                while (dr.Read())
                {
                    data.ID = dr["ESCALATIONID"].ToString();
                    data.ReceiveTyp = (int)dr["RECEIVERTYP"];
                    data.Receiver = dr["RECEIVER"].ToString();
                }
                // Assigned to the field directly, bypassing the Data setter, so the ID is kept and
                // no PropertyChanged is raised.
                _data = data;
                return this;
            }
            catch (Exception)
            {
                // Read errors give null.
                return null;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
        }

        public override BoolResult Delete(OdbcConnection con)
        {
            // The base row is deleted first, and the detail row is removed only when base.Delete
            // reports no Error.
            BoolResult br = base.Delete(con);
            if (br.Error != null)
            {
                return br;
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from WFFETCHBACK_ESCALATION where ESCALATIONID=?";
            cmd.Parameters.AddWithValue("", this.m_sID);
            // A missing detail row counts as failure.
            if (cmd.ExecuteNonQuery() > 0)
            {
                br.Result = true;
            }
            else
            {
                br.Result = false;
                br.Error = new CManageError("Fehler beim Löschen des Eskalationsdatensatzes.");
            }

            return br;
        }
    }
}
