/*
 * Starts a job through JobManager, using the current workflow's system data. Execute picks the
 * recipient from AdrArt, fills in a default description and calls DoJob. A non-blank return counts
 * as acceptance: it leads to a history entry, archiving of the instance, a tracking record and a
 * TORDALIOWorkflow2JobServerException. A blank return logs the failure, marks the job Completed
 * with the error as Info, and sets Result to false.
 */
using System;
using System.Collections.Generic;
using System.Activities;
using System.Data.Odbc;
using Dralalio;
using Dralalio.WindowsAuthentication;
using System.ComponentModel;
using System.Activities.Tracking;
using System.Activities.Presentation.Metadata;
using common_cs.TORDALIO_Exceptions;
using common_cs;
using Dralalio.Context;
using Types;
using Dralalio.UAServiceLib;
using common_cs.WFJobManagment;

namespace ActivityLib.Allgemein
{
  /// <summary>
  /// Starts a named job through the JobManager; once the job server has accepted the job, archives
  /// the workflow instance and ends with an exception.
  /// </summary>
  [Designer(typeof(StartJobDesigner))]
  public sealed class StartJob : NativeActivity<Boolean>
  {
    [Browsable(false)]
    [RequiredArgument]
    public String Job { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public Int32 Modul { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public Int32 AdrArt { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public String Empfaenger { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public String Beschreibung { get; set; }

    protected override void CacheMetadata(NativeActivityMetadata metadata)
    {
      base.CacheMetadata(metadata);
      if (String.IsNullOrEmpty(this.Job))
      {
        metadata.AddValidationError(String.Format("{0} : {1}", this.DisplayName, "Job nicht gesetzt"));
      }
      // An empty Empfaenger is accepted only for AdrArt 1, because that case addresses the
      // workflow's sender instead.
      if (String.IsNullOrEmpty(this.Empfaenger) && this.AdrArt != 1)
      {
        metadata.AddValidationError(String.Format("{0} : {1}", this.DisplayName, "Empfaenger nicht gesetzt"));
      }
    }

    protected override void Execute(NativeActivityContext context)
    {
      Boolean bRetvalue = false;
      CWFData wfData = CWFDataHelper.GetSystemVar(context);
      // When no system data is found, nothing is started and Result is set to false.
      if (wfData != null)
      {
        String sInfo = String.Empty;
        using (OdbcConnection con = new OdbcConnection(wfData.UnidesConnStr))
        {
          con.Open();
          CSystemContext systemContext = new CSystemContext(false);
          WorkflowManager wM = new WorkflowManager(systemContext);
          CWFDataHelper.UpdateIndex(context, wfData, con);
          JobManager jm = new JobManager(systemContext.Data.DBContext);
          UA_Adressat adressat = new UA_Adressat();
          // Values 2 and 3 address Empfaenger as a person or a group. Any other value leaves the
          // addressee as constructed.
          switch (this.AdrArt)
          {
            case 1:
              {
                adressat.Art = ADRESSAT_ART.Person;
                adressat.Name = wfData.Absender;
                break;
              }
            case 2:
              {
                adressat.Art = ADRESSAT_ART.Person;
                adressat.Name = this.Empfaenger;
                break;
              }
            case 3:
              {
                adressat.Art = ADRESSAT_ART.Gruppe;
                adressat.Name = this.Empfaenger;
                break;
              }
          }
          
          // For example, Job "Export" with no description gets "Job Export".
          if(String.IsNullOrWhiteSpace(this.Beschreibung))
          {
            this.Beschreibung = "Job " + this.Job;
          }
          JobData jobdata = JobManager.GetJobDataObject(wfData.MandNr, wfData.Kanzlei, wfData.BetriebNr, wfData.Absender, adressat, wfData.FolderID, this.Job, this.Beschreibung, null, (UniarchModul)this.Modul);
          String sJobReturn = String.Empty;
          // Exceptions from DoJob, the history entry or archiving are all caught here. If DoJob
          // already returned a non-blank value and archiving then threw, sJobReturn stays set and
          // the acceptance branch below still runs.
          try
          {

            sJobReturn = jm.DoJob(jobdata);
            if (!String.IsNullOrWhiteSpace(sJobReturn))
            {
              String sCommentMessage = String.Format("Der Job {0} wurde aus dem Workflow {1} von {2} gestartet",this.Job,wfData.Workflowname,wfData.AbsenderFullname);
              CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), sCommentMessage, WFHistoryEntryType.System, con);
              wM.GetWFInstanceInfo(context.WorkflowInstanceId.ToString(), con).Archivieren("SU", con);
            }
          }
          catch (Exception)
          {
          }
          DBJobStore jobstore = new DBJobStore(systemContext);
          // The tracking record names the job, and then the exception ends the activity, so Result
          // is not set on this path.
          if (!String.IsNullOrWhiteSpace(sJobReturn))
          {
            CustomTrackingRecord record = new CustomTrackingRecord("StartJob");
            record.Data.Add("Result", this.Job);
            context.Track(record);

            throw new TORDALIOWorkflow2JobServerException();


          }
          else
          {
            String sError = String.Format("Fehler beim Starten des Jobs : {0}.", this.Job);

            UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.AntragTORDALIO).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR,sError);

            bRetvalue = false;
            Dictionary<String, Object> parameter = new Dictionary<String, Object>();
            parameter.Add("Status", (Int32)JobStatus.Completed);
            parameter.Add("An", wfData.Absender);
            parameter.Add("WfModul", (Int32)wfData.Modul);
            parameter.Add("Info", sError);
            wM.UpdateJob(context.WorkflowInstanceId.ToString(), parameter);
            CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), sError, WFHistoryEntryType.System, con);
          }
        }
      }
      // bRetvalue is only ever assigned false, so every path that reaches this line completes with
      // Result false.
      this.Result.Set(context, bRetvalue);
    }
  }
}
