/*
 * Hands a job off to an external handler and suspends the workflow until that handler resumes it.
 * Execute refreshes the workflow index, reads the key data from UAK_DATA, creates a bookmark and
 * passes the job details to the IExternJobEventExtension of the workflow host. Resuming that
 * bookmark runs OnReadComplete. A true payload archives the workflow instance and ends the
 * activity with an exception. Any other payload completes the activity with Result false.
 */
using System;
using System.Collections.Generic;
using System.Activities;
using System.IO;
using Dralalio;
using Dralalio.WindowsAuthentication;
using System.ComponentModel;
using System.Activities.Tracking;
using common_cs.TORDALIO_Exceptions;
using Types;
using common_cs;
using System.Data.Odbc;
using System.Activities.Presentation.Metadata;
using ActivityLib.Extensions;
using UAManagement.Context;
using UAManagement.DB;
using Dralalio.Context;

namespace ActivityLib.Allgemein
{
  [Designer(typeof(StartExternJobDesigner))]
  public sealed class StartExternJob : NativeActivity<bool>
  {
    [Browsable(false)]
    [RequiredArgument]
    public Byte[] UAK_DATA { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public String UAK { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public String JobDescription { get; set; }
    [Browsable(false)]
    [RequiredArgument]
    public Int32 Modul { get; set; }

    [Browsable(false)]
    [RequiredArgument]
    public String BOOKMARK_ID { get; set; }

    /// <summary>
    /// Only UAK is checked here. If it is null or empty, a validation error is reported, prefixed
    /// with the activity's DisplayName.
    /// </summary>
    protected override void CacheMetadata(NativeActivityMetadata metadata)
    {
      base.CacheMetadata(metadata);
      if (String.IsNullOrEmpty(this.UAK))
      {
        metadata.AddValidationError(String.Format("{0} : {1}", this.DisplayName, "UAK Datei ist nicht gesetzt"));
      }
    }

    /// <summary>
    /// This must return true because Execute creates a bookmark, and the workflow runtime refuses
    /// bookmarks from activities that cannot go idle.
    /// </summary>
    protected override Boolean CanInduceIdle { get { return true; } }

    /// <summary>
    /// This is the bookmark callback, and state is the resume payload. Convert.ToBoolean turns null
    /// into false and parses "True" or "False" strings; any other string throws.
    /// </summary>
    void OnReadComplete(NativeActivityContext context, Bookmark bookmark, Object state)
    {
      Boolean complete = Convert.ToBoolean(state);
      CSystemContext systemContext = new CSystemContext(false);

      if (complete)
      {
        CWFData wfData = CWFDataHelper.GetSystemVar(context);

        CryptIni.ReadKeyData(new MemoryStream(this.UAK_DATA));

        WorkflowManager wM = new WorkflowManager(systemContext);
        using(OdbcConnection con = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
        {
          con.Open();
          // The instance is looked up and archived with "SU" on the open connection, then the
          // exception ends the activity, so Result is set only when the payload is false.
          CWFInstanceInfo parameter = wM.GetWFInstanceInfo(context.WorkflowInstanceId.ToString(), con);
          parameter.Archivieren("SU", con);
          throw new TORDALIOWorkflow2ExternJobException();
        }
      }
      context.SetValue(Result,complete);
    }

    protected override void Execute(NativeActivityContext context)
    {
      // The "N" format gives 32 hex digits without hyphens, which are then upper-cased. The
      // bookmark name is "ExternJob_" followed by those 32 characters.
      String bookmarkId = System.Guid.NewGuid().ToString("N").ToUpper();
      this.BOOKMARK_ID = bookmarkId;

      CWFData wfData = CWFDataHelper.GetSystemVar(context);
      using (OdbcConnection con = new OdbcConnection(new CSystemContext(false).Data.DBContext.ConnStrUD))
      {
        con.Open();
        CWFDataHelper.UpdateIndex(context.DataContext, context.WorkflowInstanceId.ToString(), wfData, con);
      }
      
      CryptIni.KEY_DATA_SS500 data = CryptIni.ReadKeyData(new MemoryStream(this.UAK_DATA));
      // Without a description, one is built as "Job", the workflow file name with revision
      // handling, directory and extension stripped, and the current time in the German general
      // short date/time pattern.
      if (String.IsNullOrWhiteSpace(this.JobDescription))
      {
        String wfname = Path.GetFileNameWithoutExtension(RevisionHelper.GetFileNameWithoutRev(data.sWorkflow));
        this.JobDescription = String.Format("Job {0} {1}", wfname, DateTime.Now.ToString("g",new System.Globalization.CultureInfo("de-DE")));
      }
      
      // e.BookMarkId below is built from the same id, and the extension must resume with exactly
      // this name to reach OnReadComplete.
      context.CreateBookmark("ExternJob_" + bookmarkId, new BookmarkCallback(OnReadComplete));

      IExternJobEventExtension externJob = context.GetExtension<IExternJobEventExtension>();

      // Name is set before the switch, so it holds sEmpfaenger for every nArt. Values 1 and 2 give
      // Person and 3 gives Gruppe; any other value leaves Art as the constructor set it.
      UA_Adressat _empfaenger = new UA_Adressat();
      _empfaenger.Name = data.sEmpfaenger;
      switch (data.nArt)
      {
        case 1:
          {
            _empfaenger.Art = ADRESSAT_ART.Person;
            _empfaenger.Name = data.sEmpfaenger;
            break;
          }
        case 2:
          {
            _empfaenger.Art = ADRESSAT_ART.Person;
            _empfaenger.Name = data.sEmpfaenger;
            break;
          }
        case 3:
          {
            _empfaenger.Art = ADRESSAT_ART.Gruppe;
            _empfaenger.Name = data.sEmpfaenger;
            break;
          }
      }

      ExternJobEventArgs e = new ExternJobEventArgs();
      e.WF_InstanceId = context.WorkflowInstanceId.ToString();
      e.BookMarkId = "ExternJob_" + bookmarkId;
      e.JobDescription = this.JobDescription;
      e.UAK_DATA = this.UAK_DATA;
      e.BetriebNr = data.nBetriebNr;
      e.JobName = data.sWorkflow;
      e.Kanzlei = data.nKanzleiNr;
      e.MandNr = data.nMandNr;
      e.nModul = this.Modul;
      e.UAAdressat = _empfaenger;
      // After the handoff, Execute returns with the bookmark still open, so the workflow idles
      // until the bookmark is resumed.
      externJob.SetData(e);
    }

    /// <summary>
    /// Builds an error text from the workflow file name and the details, writes it to the log, and
    /// marks the job Completed. The job is addressed to the sender and carries the text as Info.
    /// The same text is added as a system history entry on the given connection.
    /// </summary>
    private static void SetErrorOnWorkflow(NativeActivityContext context, CryptIni.KEY_DATA_SS500 keydata, CWFData data, OdbcConnection con, WorkflowManager wm, String sDetails)
    {
          String sError = String.Format("Fehler beim Starten des Jobs : {0}.\n{1}", Path.GetFileName(keydata.sWorkflow), sDetails);

          UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.AntragTORDALIO).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR,sError);

          Dictionary<String, Object> parameter = new Dictionary<String, Object>();
          parameter.Add("Status", (Int32)JobStatus.Completed);
          parameter.Add("An", data.Absender);
          parameter.Add("WfModul", (Int32)data.Modul);
          parameter.Add("Info", sError);
          wm.UpdateJob(context.WorkflowInstanceId.ToString(), parameter);
          CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), sError, WFHistoryEntryType.System, con);
    }
  }
}
