/*
 * Represents an escalation rule stored in the WFESCALATIONS table over ODBC, and raises change
 * notifications for data binding. The static factory creates the concrete subclass for a type.
 * Load then fills the fields from the row and sets IsUsed by counting references in
 * WFUSED_ESCALATIONS. Save inserts or updates the row keyed by ID. Delete removes it only when
 * nothing references it, and subclasses supply Execute. Save, Load, Delete and the in-use check
 * open a closed connection themselves and leave it open afterwards.
 */
using System;
using System.Data.Odbc;

using Dralalio;
using UAManagement.Helpers;

using UAManagement;
using Dralalio.DB;

using System.Runtime.Serialization;
using System.ComponentModel;


namespace Types.Escalation
{
  [DataContract]
  public abstract class EscalationAction : IManageInfo, INotifyPropertyChanged
  {
    /// <summary>
    /// Stored as its integer value in the ESCALATIONTYP column.
    /// </summary>
    protected EscalationTypes m_type;
    private string m_sDescription = string.Empty;
    private bool m_IncludePostBackWorkflows = false;
    private bool m_ExecuteOnFinishedState = false;
    private bool m_bIsUsed = false;

    /// <summary>
    /// Key for every query here: the load, the upsert, the delete and the usage count all filter on
    /// this value.
    /// </summary>
    protected string m_sID = string.Empty;
    /// <summary>
    /// Neither Save nor Load reads or writes this value, so it exists only in memory and in
    /// serialized copies.
    /// </summary>
    protected string m_sWorkflowID = string.Empty;

    #region abstract methods

    /// <summary>
    /// Implemented by each subclass for one workflow instance; the outcome is reported through the
    /// returned BoolResult.
    /// </summary>
    public abstract BoolResult Execute(string sWFInstanceId, OdbcConnection con);
    #endregion

    public EscalationAction()
    {
    }


    #region properties

    [DataMember]
    public virtual EscalationTypes EscalationType
    {
      get { return m_type; }
      set
      {
        m_type = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("EscalationType"));
      }
    }


    [DataMember]
    public string Description
    {
      get { return m_sDescription; }
      set
      { 
        m_sDescription = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("Description"));
      }
    }

    [DataMember]
    public bool IncludePostBackWorkflows
    {
      get { return m_IncludePostBackWorkflows; }
      set
      {
        m_IncludePostBackWorkflows = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("IncludePostBackWorkflows"));
      }
    }

    [DataMember]
    public bool ExecuteOnFinishedState
    {
      get { return m_ExecuteOnFinishedState; }
      set
      {
        m_ExecuteOnFinishedState = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("ExecuteOnFinishedState"));
      }
    }

    [DataMember]
    public bool IsUsed
    {
      get { return m_bIsUsed; }
      set
      {
        m_bIsUsed = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("IsUsed"));
      }
    }   

    [DataMember]
    public string ID
    {
      get { return m_sID; }
      set
      {
        m_sID = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("ID"));
      }
    }

    [DataMember]
    public string WorkflowID
    {
      get { return m_sWorkflowID; }
      set
      { 
        m_sWorkflowID = value;
        OnPropertyChanged(this, new PropertyChangedEventArgs("WorkflowID"));
      }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Opens a dedicated connection and closes it after loading. The result is null when no row has
    /// the given ID.
    /// </summary>
    public static EscalationAction CreateFromDB(string sEscalationGuid, EscalationTypes type, string sConnstrUD)
    {
      OdbcConnection con = new OdbcConnection(sConnstrUD );
      con.Open();

      EscalationAction result = CreateFromDB(sEscalationGuid, type, con);
      con.Close();
      return result;
    }

    /// <summary>
    /// Only NOTIFY and FETCHBACK are mapped to a class. Any other type leaves result null, and
    /// calling Load on it throws a NullReferenceException.
    /// </summary>
    public static EscalationAction CreateFromDB(string sEscalationGuid, EscalationTypes type, OdbcConnection con)
    {
      EscalationAction result = null;
      switch( type)
      {
        case EscalationTypes.NOTIFY:
          result = new NotifyEscalationAction();
          break;

        case EscalationTypes.FETCHBACK:
          result = new FetchBackEscalationAction();
          break;
      }

      // Load returns either this same instance or null, so the factory yields null for an unknown
      // ID.
      return result.Load(sEscalationGuid, con); 
    }

    /// <summary>
    /// Catches every exception and puts its message into the returned result's Error instead of
    /// throwing. IsUsed and WorkflowID are not written.
    /// </summary>
    public virtual BoolResult Save(OdbcConnection con)
    {
      BoolResult result = new BoolResult();
      try
      {
        if (con.State == System.Data.ConnectionState.Closed)
        {
          try
          {
            con.Open();
          }
          catch (Exception )
          {
            // Replaces the original exception. The outer catch then turns this message into
            // result.Error, so the caller sees a false Result.
            throw new Exception("Fehler beim öffnen der Datenbankverbindung.");
          }
        }

        // ID alone selects the row to update, and the update list repeats ID so that an inserted
        // row receives it too.
        CDbFunctions.SQL_PARA[] sqlPara_key = new CDbFunctions.SQL_PARA[1];
        sqlPara_key[0] = new CDbFunctions.SQL_PARA("ID", ID, false);
        CDbFunctions.SQL_PARA[] sqlPara_update = new CDbFunctions.SQL_PARA[5];
        sqlPara_update[0] = new CDbFunctions.SQL_PARA("ID", ID, false);
        sqlPara_update[1] = new CDbFunctions.SQL_PARA("ESCALATIONTYP", (int)m_type, false);
        sqlPara_update[2] = new CDbFunctions.SQL_PARA("DESCRIPTION", m_sDescription, false);
        // Booleans are persisted as 1 or 0, matching the parse in Load, where only 1 counts as
        // true.
        sqlPara_update[3] = new CDbFunctions.SQL_PARA("INCLUDE_POSTBACKWF", m_IncludePostBackWorkflows? 1: 0, false);
        sqlPara_update[4] = new CDbFunctions.SQL_PARA("EXECUTE_ON_STATE_FINISHED", m_ExecuteOnFinishedState ? 1 : 0, false);

        result.Result = CDbFunctions.InsertOrUpdateTable("WFESCALATIONS", sqlPara_key, sqlPara_update, con);
        if (!result.Result)
        {
          result.Error = new CManageError("Problem beim aktualisieren des Datensatzes.");
        }
      }
      catch (Exception e)
      {
        result.Error = new CManageError(e.Message);
      }
      return result;
    }//public virtual BoolResult Save(OdbcConnection con)

    /// <summary>
    /// Overwrites the fields of this instance directly, so no PropertyChanged is raised for them.
    /// Only IsUsed raises it, at the end. Returns null when no row matches.
    /// </summary>
    public virtual EscalationAction Load(string sEscalationGuid, OdbcConnection con)
    {
      if (con.State == System.Data.ConnectionState.Closed)
      {
        con.Open();
      }

      OdbcCommand cmd = new OdbcCommand("", con);
      cmd.CommandText = "select WFESCALATIONS.ID, WFESCALATIONS.ESCALATIONTYP,  WFESCALATIONS.DESCRIPTION, WFESCALATIONS.INCLUDE_POSTBACKWF, WFESCALATIONS.EXECUTE_ON_STATE_FINISHED from WFESCALATIONS where WFESCALATIONS.ID=?";
      cmd.Parameters.AddWithValue("", sEscalationGuid);
      OdbcDataReader dr = null;

      try
      {
        dr = cmd.ExecuteReader();
        if (dr.Read())
        {
          m_sID = dr["ID"].ToString();
          // Direct unboxing cast: the column's boxed type must match the enum's underlying type,
          // or an InvalidCastException is thrown.
          m_type = (EscalationTypes)dr["ESCALATIONTYP"];
          m_sDescription = dr["DESCRIPTION"].ToString();
          if (dr["INCLUDE_POSTBACKWF"] == DBNull.Value)
          {
            //Fixwert in der neuen Tabellenspalte auf "True" bzw. bei DB-Update kam "0" (früherer Defaultwert zu den Eskalations-Actions NotifyEscalationAction und FetchBackEscalationAction)!
            if (this is NotifyEscalationAction)
              m_IncludePostBackWorkflows = true;
            else
              m_IncludePostBackWorkflows = false;
          }
          else
          {
            // If parsing fails, TryParse sets the value to 0, so the -1 start never survives. For
            // example, "1" gives true, while "0", "2" or text gives false.
            int intIncludePostBackWf = -1;
            int.TryParse(dr["INCLUDE_POSTBACKWF"].ToString(), out intIncludePostBackWf);
            m_IncludePostBackWorkflows = (intIncludePostBackWf == 1 ? true : false);
          }
          if (dr["EXECUTE_ON_STATE_FINISHED"] == DBNull.Value)
          {
            // A NULL here defaults to true for every subclass, unlike INCLUDE_POSTBACKWF, whose
            // default depends on the subclass.
            m_ExecuteOnFinishedState = true;
          }
          else
          {
            int intExecuteOnFinished = -1;
            int.TryParse(dr["EXECUTE_ON_STATE_FINISHED"].ToString(), out intExecuteOnFinished);
            m_ExecuteOnFinishedState = (intExecuteOnFinished == 1 ? true : false);
          }
        }
        else
        {
          return null;
        }
      }
      finally
      {
        // Runs on every exit path, including the early return of null, so the reader never stays
        // open on the shared connection.
        if (dr != null && !dr.IsClosed)
        {
          dr.Close();
        }
      }

      // Runs only after the reader is closed, on the same connection. It goes through the property
      // setter, so listeners are notified.
      IsUsed = IsEscalationInUse(con);

      return this;
    }

    /// <summary>
    /// Exceptions from opening the connection or running the commands are not caught here, unlike
    /// in Save. Refusals are reported through Result and Error.
    /// </summary>
    public virtual BoolResult Delete(OdbcConnection con)
    {
      BoolResult result = new BoolResult();
      if (con.State == System.Data.ConnectionState.Closed)
      {
        con.Open();
      }

      if (!IsEscalationInUse(con))
      {
        // only delete if the escalation is not in use
        OdbcCommand cmdDel = new OdbcCommand("", con);
        cmdDel.CommandText = "delete from WFESCALATIONS where ID=?";
        cmdDel.Parameters.AddWithValue("", m_sID);
        // Zero affected rows, for example when m_sID has no matching row, counts as a failure.
        if (cmdDel.ExecuteNonQuery() > 0)
        {
          result.Result = true;
          // Keeps the bound state consistent after a successful delete.
          IsUsed = false;
        }
        else
        {
          result.Result = false;
          result.Error = new CManageError("Fehler beim Löschen des Eskalationsdatensatzes.");
        }
      }
      else
      {
        result.Result = false;
        result.Error = new CManageError("Die Eskalationsregel wird von einem Workflow benutzt und kann nicht gelöscht werden.");
      }

      return result;
    }//public virtual BoolResult Delete(OdbcConnection con)

    /// <summary>
    /// Counts the WFUSED_ESCALATIONS rows that reference m_sID.
    /// </summary>
    protected bool IsEscalationInUse(OdbcConnection con)
    {
      if (con.State == System.Data.ConnectionState.Closed)
      {
        con.Open();
      }

      OdbcCommand cmd = new OdbcCommand("", con);
      cmd.CommandText = "select COUNT(*) from WFUSED_ESCALATIONS where ESCALATIONID=?";
      cmd.Parameters.AddWithValue("", m_sID);
      int cnt = -1;
      object o = cmd.ExecuteScalar();
      // Returns "not used" only when a count comes back, parses and equals 0. A null or unparsable
      // scalar is treated as in use, which blocks Delete; a count of 3 also returns true.
      if (o != null && int.TryParse(o.ToString(), out cnt) && cnt == 0)
      {// it is not used
        return false;
      }
      else
      {// in use
        return true;
      }
    }//protected bool IsEscalationInUse(OdbcConnection con)

    #endregion public methods
    #region Interface IManageInfo Implementation
    /// <summary>
    /// Save and Delete report their errors on the returned BoolResult, not through this property.
    /// </summary>
    [DataMember]
    public CManageError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }

    #endregion
    #region Membervariablen
    private CManageError _Error;
    #endregion
    #region INotifyPropertyChanged Implementation
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Always passes this as the sender, whatever is given in the sender argument.
    /// </summary>
    protected void OnPropertyChanged(object sender, PropertyChangedEventArgs arg)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, arg);
      }
    }
    #endregion INotifyPropertyChanged Implementation
  }
}
