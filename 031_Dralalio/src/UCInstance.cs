/*
 * Connects the capture module's UI controls (process list, job list, annotating viewer, document
 * stack manager, data panel and input mask) to the stack manager and contexts held by CapInstance,
 * and routes events between them. Each control property uses the same pattern: assigning stores
 * the control and subscribes its events if the instance is already registered, while replacing or
 * nulling it detaches the old one first. OnStart subscribes to the stack manager, loads the stacks
 * and then registers the doc manager, viewer, process and job controls that are already assigned.
 * Jobs and processes fetched from servers are sorted into target stacks, and stacks are created in
 * the database when none exist, before the entries are fetched. The remaining public members are
 * user actions that open dialogs, add, import, export or archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Threading;
using System.ComponentModel;
using System.Collections;


using UAManagement;
using CAbgleich = UAManagement.CAbgleich;

using UAManagement.Archiv;
using UAManagement.Capture;
using UAManagement.Jobs;
using UAManagement.Server;
using common_cs;
using common_cs.Devices;
using common_cs.WFJobManagment;

using Dralalio;
using Dralalio.Common;
using Dralalio.Common.Dlg;
using UACommonDlg;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;
using Dralalio.Context;
using Dralalio.ApproveService;

using Dralalio.Viewer.Controls;
using Dralalio.Viewer.Controls.OCR_Highlighting;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;

using Dralalio.UniCapture.UCDataUICtrl;
using Dralalio.UniCapture.UCInputMaskCtrl;
using Dralalio.Bririvan.UDDataUICtrl;



namespace Dralalio
{
  #region UC-Instanz

  //*************************************************************
  // UC Instanz
  //*************************************************************
  public class UCInstance : CapInstance
  {

    #region VORGANGSKOMPONENTEN

    /// <summary>
    /// Backing field for the process control; the UAVorgang setter assigns it and
    /// UnregisterUCVorgang clears it.
    /// </summary>
    private UACommonDlg.UAVorgangCtrl _UAVorgang = null;

    /// <summary>
    /// Vorgangskomponente;
    /// </summary>
    /// <value></value>
    public UACommonDlg.UAVorgangCtrl UAVorgang
    {
      get
      {
        return _UAVorgang;
      }
      // Null detaches the current control, and the unregister method clears the field itself. A
      // first assignment only stores the control and subscribes at once if the instance is
      // registered; otherwise OnStart subscribes it later. A different control is detached before
      // the new one is stored, so no handlers stay on the old one. Assigning the same instance
      // again does nothing.
      set
      {
        if (value == null)
        {
          if (_UAVorgang != null)
            UnregisterUCVorgang();
          return;
        }

        if (_UAVorgang == null)
        {
          _UAVorgang = value;
          if (SuccessfullRegistered)
            RegisterUCVorgang();
          return;
        }

        if (_UAVorgang != value)
        {
          UnregisterUCVorgang();
          _UAVorgang = value;
          if (SuccessfullRegistered)
            RegisterUCVorgang();
        }
      }
    }

    #endregion

    #region JOBKOMPONENTE

    /// <summary>
    /// Backing field for the job control; the UAJob setter assigns it and UnregisterUCJob clears
    /// it.
    /// </summary>
    UACommonDlg.UAJobCtrl _UAJob = null;

    /// <summary>
    /// Jobkomponente.
    /// </summary>
    /// <value></value>
    public UACommonDlg.UAJobCtrl UAJob
    {
      get
      {
        return _UAJob;
      }
      // Same store, detach and register rules as UAVorgang. OnStart also calls RegisterUCJob when
      // a job control was assigned before the instance started.
      set
      {
        if (value == null)
        {
          if (_UAJob != null)
            UnregisterUCJob();
          return;
        }

        if (_UAJob == null)
        {
          _UAJob = value;
          if (SuccessfullRegistered)
            RegisterUCJob();
          return;
        }

        if (_UAJob != value)
        {
          UnregisterUCJob();
          _UAJob = value;
          if (SuccessfullRegistered)
            RegisterUCJob();
        }
      }
    }

    /// <summary>
    /// Stops the control's refresh timer before detaching anything. Job and workflow events share
    /// the same three handlers, so both families must be removed or workflow events would still
    /// reach this instance. The field is cleared here, which is why the setter assigns the new
    /// control only after this call.
    /// </summary>
    void UnregisterUCJob()
    {
      if (_UAJob == null)
        return;

      _UAJob.TimerStop();

      _UAJob.JobFetchEntry -= _UAJob_JobFetchEntry;
      _UAJob.JobCountNotifyer -= _UAJob_JobCountNotifyer;
      _UAJob.JobNotifyer -= _UAJob_JobNotifyer;
      _UAJob.WorkflowFetchEntry -= _UAJob_JobFetchEntry;
      _UAJob.WorkflowNotifyer -= _UAJob_JobNotifyer;
      _UAJob.WorkflowCountNotifyer -= _UAJob_JobCountNotifyer;
      _UAJob = null;

    }

    /// <summary>
    /// Requires a non-null _UAJob. The module and the three contexts are set before any handler is
    /// attached. Workflow fetch, notify and count events go to the same handlers as jobs, so
    /// workflows pass the same mandant checks and stack sorting in _UAJob_JobFetchEntry.
    /// </summary>
    void RegisterUCJob()
    {
      _UAJob.SetContext(Modul, _SystemContext, _UserContext, _MandantenContext);

      _UAJob.JobFetchEntry += _UAJob_JobFetchEntry;
      _UAJob.JobNotifyer += _UAJob_JobNotifyer;
      _UAJob.JobCountNotifyer += _UAJob_JobCountNotifyer;

      _UAJob.WorkflowFetchEntry += _UAJob_JobFetchEntry;
      _UAJob.WorkflowNotifyer += _UAJob_JobNotifyer;
      _UAJob.WorkflowCountNotifyer += _UAJob_JobCountNotifyer;

    }

    /// <summary>
    /// Passes count updates unchanged to OnJobCountNotifyer.
    /// </summary>
    void _UAJob_JobCountNotifyer(object sender, CJobCountNotifierEventArgs e)
    {
      OnJobCountNotifyer(sender, e);
    }

    /// <summary>
    /// Passes job and workflow notifications unchanged to OnJobNotifyer.
    /// </summary>
    void _UAJob_JobNotifyer(object sender, CJobNotifyEventArgs e)
    {
			OnJobNotifyer(sender, e);
    }
    #endregion

    #region ANNODOCVIEWER

    /// <summary>
    /// Annotierbarer DocView.
    /// </summary>
    /// <value></value>
    public UAAnnDocViewer UAAnnDocViewer
    {
      get
      {
        return _UAAnnDocViewer;
      }
      // Same store, detach and register pattern as the other control properties. OnStart registers
      // a viewer that was assigned before start.
      set
      {
        if (value == null)
        {
          if (_UAAnnDocViewer != null)
            UnregisterAnnDocViewer();
          return;
        }

        if (_UAAnnDocViewer == null)
        {
          _UAAnnDocViewer = value;
          if (SuccessfullRegistered)
            RegisterAnnDocViewer();
          return;
        }

        if (_UAAnnDocViewer != value)
        {

          UnregisterAnnDocViewer();
          _UAAnnDocViewer = value;

          if (SuccessfullRegistered)
            RegisterAnnDocViewer();

        }
      }
    }

    /// <summary>
    /// Context setup and progress enable/disable registration run only while the viewer reports it
    /// is not yet registered, so a viewer assigned again is not configured twice. The stack manager
    /// and all six handlers are attached on every registration. If a data panel exists, it receives
    /// the viewer's GdViewer here, because RegisterDataUI links them only when the viewer is
    /// already present.
    /// </summary>
    private void RegisterAnnDocViewer()
    {
      if (!_UAAnnDocViewer.SuccessfullRegistered)
      {
        _UAAnnDocViewer.SetContext(UniarchModul.UC, _SystemContext, _UserContext, _MandantenContext);
        _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_UAAnnDocViewer);
      }

      _UAAnnDocViewer.StapelManager = _StapelManager;

      _UAAnnDocViewer.PageChanged += _UAAnnDocViewer_PageChanged;
      _UAAnnDocViewer.PageDisplayed += UAAnnDocViewer_PageDisplayed;
      _UAAnnDocViewer.OCRTextCreated += OnOcrTextReceived;
      _UAAnnDocViewer.ToolActivated += _UAAnnDocViewer_ToolActivated;
      _UAAnnDocViewer.PageModified += _UAAnnDocViewer_PageModified;
      _UAAnnDocViewer.SearchTextInDocPressed += _UAAnnDocViewer_SearchTextInDocPressed;

      if (_UADataUI != null)
        _UADataUI.Viewer = _UAAnnDocViewer.GdViewer;
    }

    /// <summary>
    /// Does nothing for a null viewer. Otherwise it detaches the handlers, removes the data panel's
    /// viewer link and the stack manager from the viewer, and clears the field so the setter can
    /// store the replacement.
    /// </summary>
    private void UnregisterAnnDocViewer()
    {
      if (_UAAnnDocViewer != null)
      {
        _UAAnnDocViewer.PageChanged -= _UAAnnDocViewer_PageChanged;
        _UAAnnDocViewer.PageDisplayed -= UAAnnDocViewer_PageDisplayed;
        _UAAnnDocViewer.OCRTextCreated -= OnOcrTextReceived;
        _UAAnnDocViewer.PageModified -= _UAAnnDocViewer_PageModified;
        _UAAnnDocViewer.SearchTextInDocPressed -= _UAAnnDocViewer_SearchTextInDocPressed;

        if (_UADataUI != null)
          _UADataUI.Viewer = null;

        _UAAnnDocViewer.StapelManager = null;
        _UAAnnDocViewer = null;
      }
    }

    #endregion

    #region DOCMANAGER

    /// <summary>
    /// Dokumentenstapelansicht/-verwaltung.
    /// </summary>
    /// <value></value>
    public UADocManagerCtrl.UADocManager UADocManager
    {
      get
      {
        return _UADocManager;
      }
      // Same store, detach and register pattern; OnStart registers a doc manager assigned before
      // start.
      set
      {
        if (value == null)
        {
          if (_UADocManager != null)
            UnregisterDocManager();
          return;
        }

        if (_UADocManager == null)
        {
          _UADocManager = value;
          if (SuccessfullRegistered)
            RegisterDocManager();
          return;
        }

        if (_UADocManager != value)
        {
          UnregisterDocManager();
          _UADocManager = value;
          if (SuccessfullRegistered)
            RegisterDocManager();
        }

      }
    }

    /// <summary>
    /// Requires a non-null _UADocManager. The stack manager is attached on every registration.
    /// Context, the context-menu and before-processing handlers, and progress enable/disable are
    /// set up only while the control reports it is not yet registered, which keeps a reused control
    /// from getting its handlers twice.
    /// </summary>
    void RegisterDocManager()
    {
      _UADocManager.StapelManager = _StapelManager;

      if (!_UADocManager.SuccessfullRegistered)
      {
        _UADocManager.SetContext(UniarchModul.UC, _SystemContext, _UserContext, _MandantenContext);

        _UADocManager.ContextMenuAction += _UADocManager_ContextMenuAction;
        _UADocManager.BeforeDocProcessing += _UADocManager_BeforeDocProcessing;

        _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_UADocManager);
      }
    }

    /// <summary>
    /// Forwards to On_UADocManager_BeforeDocProcessing with the same sender and arguments.
    /// </summary>
    void _UADocManager_BeforeDocProcessing(object sender, CBeforeDocProcessingEventArgs e)
    {
      On_UADocManager_BeforeDocProcessing(sender, e);
    }

    /// <summary>
    /// Saves the navigation view settings while the control is still attached, then detaches the
    /// handlers, unlinks the stack manager and clears the field. A null doc manager is ignored.
    /// </summary>
    void UnregisterDocManager()
    {
      if (_UADocManager != null)
      {
        _UADocManager.SaveNaviViewSettings();

        _UADocManager.ContextMenuAction -= _UADocManager_ContextMenuAction;
        _UADocManager.BeforeDocProcessing -= _UADocManager_BeforeDocProcessing;

        _UADocManager.StapelManager = null;
        _UADocManager = null;
      }
    }

    #endregion

    #region UCVORGANG

    /// <summary>
    /// Requires a non-null _UAVorgang. Context is set before the fetch, notify and count events are
    /// subscribed. The control's Modul is then set from this instance, which is UC.
    /// </summary>
    private void RegisterUCVorgang()
    {
      _UAVorgang.SetContext(this.Modul, _SystemContext, _UserContext, _MandantenContext);
      _UAVorgang.DmsFetchEntry += _UAVorgang_DmsFetchEntry;
      _UAVorgang.DmsNotifyer += _UAVorgang_DmsNotifyer;
      _UAVorgang.DmsCountNotifyer += new EventHandler<CVorgangCountNotifyEventArgs>(_UAVorgang_DmsCountNotifyer);
	  _UAVorgang.Modul = this.Modul;
    }

    void _UAVorgang_DmsCountNotifyer(object sender, CVorgangCountNotifyEventArgs e)
    {
      OnDmsCountNotifyer(sender, e);
    }

    /// <summary>
    /// Writes the number of new process ids to the console, then forwards the event to
    /// OnDmsNotifyer.
    /// </summary>
    void _UAVorgang_DmsNotifyer(object sender, CVorgangNotifyEventArgs e)
    {
      Console.WriteLine(string.Format("Neue Vorgänge Anzahl : {0}", e.VorgangUIds.Count.ToString()));
			OnDmsNotifyer(sender, e);
    }

    /// <summary>
    /// Stops the control's timer before detaching the fetch and notify handlers, then clears the
    /// field. The setter therefore stores a replacement only after this call.
    /// </summary>
    private void UnregisterUCVorgang()
    {
      if (_UAVorgang == null)
        return;

      // Timer stoppen
      _UAVorgang.TimerStop();

      _UAVorgang.DmsFetchEntry -= _UAVorgang_DmsFetchEntry;
      _UAVorgang.DmsNotifyer -= _UAVorgang_DmsNotifyer;
      _UAVorgang = null;
    }
    #endregion

    #region DATAFIELD

    /// <summary>
    /// Data panel backing field. Many handlers in this class check it for null before forwarding,
    /// so they work without a panel.
    /// </summary>
    UCDataUI _UADataUI = null;

    /// <summary>
    /// Datenfelder der Captureansicht:
    /// Dokumententyp für die Registartenlasche.
    /// Docart für die Mischlasche.
    /// Docarteng für die Registerlasche.
    /// Indexfelder je nach ARO.
    /// </summary>
    /// <value></value>
    public UCDataUI UADataUI
    {
      get
      {
        return _UADataUI;
      }
      // Same store, detach and register pattern. OnStart in this class does not call
      // RegisterDataUI, so a panel assigned before registration is wired only when RegisterDataUI
      // is called again.
      set
      {
        if (value == null)
        {
          if (_UADataUI != null)
            UnregisterDataUI();
          return;
        }

        if (_UADataUI == null)
        {
          _UADataUI = value;
          if (SuccessfullRegistered)
            RegisterDataUI();
          return;
        }

        if (_UADataUI != value)
        {
          UnregisterDataUI();
          _UADataUI = value;
          if (SuccessfullRegistered)
            RegisterDataUI();
        }
      }
    }

    /// <summary>
    /// The stack manager is attached on every registration; the rest runs only for a panel that is
    /// not yet registered. In order: progress enable/disable, OCR transmitters of the four
    /// management sections, the standard input mask when none is set, the viewer link and
    /// design-tool handlers, the mask control, SetContext, and then the external accounting object
    /// and the stack manager's active document.
    /// </summary>
    void RegisterDataUI()
    {
      _UADataUI.StapelManager = _StapelManager;


      if (!_UADataUI.SuccessfullRegistered)
      {

        _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_UADataUI);

				//*** Managementtransmitter hinzufügen ***//
				AddOcrTransmitter(_UADataUI.ManagementUC.General);
				AddOcrTransmitter(_UADataUI.ManagementUC.BankingInfo);
				AddOcrTransmitter(_UADataUI.ManagementUC.AuditConfig);
				AddOcrTransmitter(_UADataUI.ManagementUC.Address);
			
        // LoadStdUCInputMask assigns through the InputMask setter, so the mask is registered there
        // only if this instance is already registered.
        if (_InputMask == null)
          LoadStdUCInputMask();

        // The design-tool handlers are attached only together with a viewer, because
        // RuleManager_DesignToolDeactivated sets the viewer's active tool.
        if (_UAAnnDocViewer != null)
        {
          _UADataUI.Viewer = _UAAnnDocViewer.GdViewer;
          _UADataUI.DesignToolActivated += RuleManager_DesignToolActivated;
          _UADataUI.DesignToolDeactivated += this.RuleManager_DesignToolDeactivated;
        }

        if (_InputMask != null && _InputMask is IUDInputMaskTab)
          _UADataUI.LoadInputMaskCtrl(_InputMask as IUDInputMaskTab);

        _UADataUI.SetContext(UniarchModul.UC, _SystemContext, _UserContext, _MandantenContext);

        if (_ExternFibu != null)
          UADataUI.ExternFibu = _ExternFibu;

        // Replays the stack manager's active document id to the panel, so it starts with that
        // document's data instead of waiting for the next selection event.
        if (StapelManager != null)
          _UADataUI.OnDocumentSelected(this, new DocumentSelectedEventArgs(StapelManager.ActiveDocumentUid));

      }
    }

    /// <summary>
    /// Removes the OCR transmitters first, even when no panel is set. It then unlinks the stack
    /// manager from the panel and clears the field.
    /// </summary>
    void UnregisterDataUI()
    {
			DeleteOcrTransmitters();

      if (_UADataUI != null)
      {
        _UADataUI.StapelManager = null;
        _UADataUI = null;
      }
    }

    #endregion

    #region INPUTMASK

    /// <summary>
    /// Maske für die Erfassung der Indexdaten.
    /// </summary>
    /// <value></value>
    public IUDInputMask InputMask
    {
      get
      {
        return _InputMask;
      }
      // Same store, detach and register pattern as the other control properties; OnStart here does
      // not call RegisterInputMask.
      set
      {
        if (value == null)
        {
          if (_InputMask != null)
            UnregisterInputMask();
          return;
        }

        if (_InputMask == null)
        {
          _InputMask = value;
          if (SuccessfullRegistered)
            RegisterInputMask();
          return;
        }

        if (_InputMask != value)
        {
          UnregisterInputMask();
          _InputMask = value;
          if (SuccessfullRegistered)
            RegisterInputMask();
        }
      }
    }

    /// <summary>
    /// Requires a non-null _InputMask. DocStateChanged is always subscribed. The index,
    /// next-document, account and workflow events are subscribed only when a data panel exists and
    /// the mask is an IUDInputMaskTab, so a mask registered before the panel gets none of them. The
    /// workflow event depends on the concrete UCGeneralInputMask type and is reached through the
    /// ISendDocAsARO_WF cast.
    /// </summary>
    void RegisterInputMask()
    {
      _InputMask.DocStateChanged += _InputMask_DocStateChanged;
      if (_UADataUI != null && _InputMask is IUDInputMaskTab)
      {
        _UADataUI.LoadInputMaskCtrl(_InputMask as IUDInputMaskTab);

        if (_InputMask is IIndexChanged)
          (_InputMask as IIndexChanged).IndexChanged += UCInstance_IndexChanged;

        if (_InputMask is ISearchNextVisible)
          (_InputMask as ISearchNextVisible).SearchNextVisible += UCInstance_SearchNextVisible;

        if (_InputMask is IPersonenKontenNrSelected)
          (_InputMask as IPersonenKontenNrSelected).PersonenKontenNrSelected += UCInstance_PersonenKontenNrSelected;

        if (_InputMask is UCGeneralInputMask)
          (_InputMask as ISendDocAsARO_WF).SendDocAsARO_WF += UCInstance_SendDocAsARO_WF;

      }

    }

    /// <summary>
    /// Starts the workflow named in the event for the single document id in the current stack, with
    /// a fixed start text and an empty last argument. Nothing happens, and no message appears, when
    /// there is no current stack.
    /// </summary>
    void UCInstance_SendDocAsARO_WF(object sender, SendDocAsARO_WF_EventArgs e)
    {
      CStack stack = _StapelManager.GetCurrentStack();
      if (stack != null)
      {
        StartWorkflowResult[] results = stack.DMSWorkflowServiceProcessOnDocumentsByWFName(
            new string[] { e.DokID }, 
            e.WF_NAME,
            "Start ordnerabhängigen Workflow",
            "");
        // Failure is reported only when the first result carries an error other than NONE and
        // has an empty WFID. An empty result array counts as sent.
        if (results.Length > 0 && results[0] != null && results[0].Error != StartWorkflowResult.WorkflowError.NONE && results[0].WFID == Guid.Empty)
        {
          // GetWorkflowErrorString turns the first result's error code into the text shown to the
          // user; the handler returns without the success message.
          MessageBox.Show(string.Format("Fehler beim Senden des Workflows\n\nDetails : {0}", WorkflowManager.GetWorkflowErrorString(results[0].Error)), "UC ordnerabhängige Workflows", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        // Also reached when the first result is null, because the failure check above requires a
        // non-null entry.
        MessageBox.Show(string.Format("Heftung versendet."), "UC ordnerabhängige Workflows", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Tells the data panel whether the selected account number is a creditor or a debitor. It
    /// looks up the number as both types in the external accounting's account list. Without a data
    /// panel nothing happens. A zero number or a missing external accounting object resets the
    /// creditor number to 0.
    /// </summary>
    void UCInstance_PersonenKontenNrSelected(object sender, PersonenKontenNrSelectedEventArgs e)
    {
      if (_UADataUI != null)
      {
        long nr = e.PersKontoNr;
        if (nr != 0 && _ExternFibu != null)
        {
          CPersonenkonto pk = _ExternFibu.Konten.GetPersonenkonto(nr, CAbgleich.KontoTyp.Debitor);
          CPersonenkonto dk = _ExternFibu.Konten.GetPersonenkonto(nr, CAbgleich.KontoTyp.Kreditor);
          // pk holds the Debitor lookup and dk the Kreditor lookup. Example for number 70001:
          // found only as Kreditor sets the creditor number; found only as Debitor sets the
          // debitor number; found as both, the creditor number wins; found as neither, the
          // creditor number is set to 0. The debitor number is written only in the second case.
          if (pk == null && dk != null)
            _UADataUI.SelectedKreditorAccountNr = nr;
          else if (pk != null && dk == null)
            _UADataUI.SelectedDebitorAccountNr = nr;
          else if (pk != null && dk != null)
            _UADataUI.SelectedKreditorAccountNr = nr;
          else
            _UADataUI.SelectedKreditorAccountNr = 0;

        }
        else
          _UADataUI.SelectedKreditorAccountNr = 0;
      }
    }

    /// <summary>
    /// Advances to another document after the mask signals it. With AllowNextOnlyByDocComplete_UC
    /// set, nothing happens unless the document from the event exists and its signal light is
    /// GREEN. NextDocModi_UC then picks next-visible or next-visible-unlocked. After that, a GREEN
    /// document is locked if UC_SetLockedAfterSave is on. The doc manager selection is reset only
    /// when the sender is the general input mask. Nothing happens without a stack manager.
    /// </summary>
    void UCInstance_SearchNextVisible(object sender, SearchNextVisibleEventArgs e)
    {

      if (StapelManager != null)
      {

        // Looked up before the active document changes, because the GREEN check and the lock below
        // refer to the document from the event, not the newly active one.
        CCapUDDocument oldDoc = _StapelManager.GetDocumentFromID(e.SerchNextVisible2DocId);


        if (UserContext.Data.AllowNextOnlyByDocComplete_UC)
        {
          if (oldDoc == null || oldDoc.SignalLightState != ThumbSLightState.GREEN)
            return;
        }

        switch (UserContext.Data.NextDocModi_UC)
        {
          case SearchNextDocModi.NEXTVISIBLE:
            StapelManager.SetNextVisibleDocAsActive();
            break;
          case SearchNextDocModi.NEXTVISIBLEUNLOCKED:
            StapelManager.SetNextVisibleUnlockedDocAsActive();
            break;
          // NONE (filter mode) changes no active document here. The lock after save still applies.
          case SearchNextDocModi.NONE:
            break;
        }

        // Example: NEXTVISIBLEUNLOCKED with locking after save enabled and a GREEN document in the
        // event. The next unlocked visible document becomes active first, then the document that
        // was left is set to LOCKED.
        if (oldDoc != null && oldDoc.SignalLightState == ThumbSLightState.GREEN && _UserContext.Data.UC_SetLockedAfterSave)
          oldDoc.GesperrtStatus = EditingState.LOCKED;

        // DocManager updaten wenn Änderungen nur von Man kommen
        if (sender is UCGeneralInputMask)
          UADocManager.ActiveStackResetSelection();
      }
    }

    /// <summary>
    /// Applies changed index values to the stack manager's document; unknown ids are ignored. The
    /// dictionary must contain SYS_ARO, because it is read with the indexer and a missing key
    /// throws. The target ARO is written only when it differs.
    /// </summary>
    void UCInstance_IndexChanged(object sender, DocumentIndexChangedEventArgs e)
    {
      CCapUDDocument doc = _StapelManager.GetDocumentFromID(e.DocId);

      if (doc != null)
      {
        if (doc.ZielARO != e.IndexDictionary["SYS_ARO"])
          doc.ZielARO = e.IndexDictionary["SYS_ARO"];

        // Runs after the ARO assignment, so the mandatory-field check sees the updated target ARO.
        doc.PruefePflichtfelderUC();

        if (e.IndexDictionary.ContainsKey("HEFTNAME"))
        {
          string title = e.IndexDictionary["HEFTNAME"];
          // A HEFTNAME of "Dokument" does not replace a name that already has the default form;
          // any other title renames whenever it differs. Example: title "Dokument" with name
          // "Dokument 12" leaves the name. The same title with name "Rechnung" renames to
          // "Dokument". Title "Lieferung" with name "Dokument 3" renames to "Lieferung".
          if (title != "Dokument" || !Regex.IsMatch(doc.Name, "^Dokument( \\d{1,12})?$"))
            if (doc.Name != title)
              doc.Rename(title);
        }

      }

    }

    /// <summary>
    /// Detaches DocStateChanged and, based on the runtime interface checks, the index,
    /// next-document and account handlers, then clears the field. A null mask is ignored.
    /// </summary>
    void UnregisterInputMask()
    {
      if (_InputMask != null)
      {
        _InputMask.DocStateChanged -= _InputMask_DocStateChanged;
        if (_InputMask is IIndexChanged)
          (_InputMask as IIndexChanged).IndexChanged -= UCInstance_IndexChanged;

        if (_InputMask is ISearchNextVisible)
          (_InputMask as ISearchNextVisible).SearchNextVisible -= UCInstance_SearchNextVisible;

        if (_InputMask is IPersonenKontenNrSelected)
          (_InputMask as IPersonenKontenNrSelected).PersonenKontenNrSelected -= UCInstance_PersonenKontenNrSelected;


        _InputMask = null;
      }
    }

    /// <summary>
    /// Copies the new state from the mask onto the stack manager's document and then tells the doc
    /// manager. An id with no matching document is ignored completely, and the doc manager is not
    /// told about it.
    /// </summary>
    void _InputMask_DocStateChanged(object sender, DocStateChangedEventArgs e)
    {
      CCapUDDocument doc = StapelManager.GetDocumentFromID(e.DocUID);
      if (doc != null)
      {
        doc.DocumentState = e.DocState;
        if (_UADocManager != null)
          _UADocManager.OnDocStateChanged(sender, e);
      }
      
    }

    /// <summary>
    /// Creates the general input mask with UC context and adds each of its OCR transmitters before
    /// assigning it. Because the assignment goes through the InputMask setter, it detaches any
    /// previous mask and registers the new one only if this instance is registered. Always returns
    /// true.
    /// </summary>
    bool LoadStdUCInputMask()
    {
      UCGeneralInputMask udm = new UCGeneralInputMask();
      udm.SetContext(UniarchModul.UC, _SystemContext, _UserContext, _MandantenContext);

			foreach (IOcrTransmitter OCRTransmitter in udm.GetTransmitters())
				AddOcrTransmitter(OCRTransmitter);

			InputMask = udm;

      return true;
    }
    
    #endregion

    #region INSTANCE
    /// <summary>
    /// Konstruktor
    /// </summary>
    public UCInstance()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    public UCInstance(CSystemContext SystemContext, CUserContext UserContext)
      : base(SystemContext, UserContext)
    {
    }

    /// <summary>
    /// Lizenzmodel
    /// </summary>
    public override LicenseModel LicModel
    {
      // This module reports the Single license model.
      get
      {
        return LicenseModel.Single;
      }
    }

    /// <summary>
    /// Modul
    /// </summary>
    public override UniarchModul Modul
    {
      // Fixed to UC. RegisterUCVorgang, RegisterUCJob, HandleFetchJobEntrys and several dialogs
      // read this value.
      get
      {
        return UniarchModul.UC;
      }
    }

    #endregion

    #region JOBS

		/// <summary>
		/// Fetches a job or workflow selected in the job list. For another mandant the user can
		/// switch only when mandant changes are allowed and confirmed. After the switch, mandant
		/// and Kanzlei are compared again before fetching. For the current mandant, a different
		/// Kanzlei shows a mode hint and stops. The doc manager refresh, active-folder change and
		/// tab activation at the end also run when switching was not allowed or was declined.
		/// </summary>
		void _UAJob_JobFetchEntry(object sender, CJobFetchEntryEventArgs e)
    {
      int MandantNr = e.MandNr;

      if (!MandantNr.Equals(_MandantenContext.Data.MandantNr))
      {
        if (_bAllowMandantChange)
        {
          if (MessageBox.Show("Zum Abholen des Jobs muss der Mandant gewechselt werden.\n\nWollen Sie den Mandanten wechseln ?", "Job", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
          {
            // A true result from RequireMandantChange ends the handler here, skipping the refresh
            // and tab steps at the end. The comparison that follows stops the fetch if the context
            // still does not match the job's mandant and Kanzlei.
            if (RequireMandantChange(MandantNr, e.Kanzlei, e.BetriebNr, CMandantChangeRequiredEventArgs.VersandArt.Job))
              return;
            if (!e.MandNr.Equals(_MandantenContext.Data.MandantNr) || !e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei))
              return;


            HandleFetchJobEntrys(e);
          }
        }
        else
        {
          MessageBox.Show("Zum Abholen dieses Jobs müssen Sie vorher den Mandanten wechseln.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      else if (MandantNr.Equals(_MandantenContext.Data.MandantNr))
      {
        // The mandant number is already known to match in this branch, so in effect this compares
        // the Kanzlei.
        if (!e.MandNr.Equals(_MandantenContext.Data.MandantNr) ||
          !e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei))
        {
          // Example: context Kanzlei 0 and job Kanzlei 5 shows the Kanzlei-mode hint. Context
          // Kanzlei 3 and job Kanzlei 5 shows the mandant-mode hint. Nothing is fetched in either
          // case.
          if (_MandantenContext.Data.Kanzlei == 0 && e.Kanzlei > 0)
            MessageBox.Show("Die Kanzlei konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Kanzleimodus.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Information);
          else
            MessageBox.Show("Der Mandant konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Mandantenmodus.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        HandleFetchJobEntrys(e);
      }

      if (_UADocManager != null)
      {
        _UADocManager.UpdateCurrentStapel();
        // Uses the folder value of the first pair in the event's job dictionary as the active
        // folder. This step runs only when a doc manager exists.
        _StapelManager.ActiveFolderUid = e.DicJobFolderID.First().Value;
      }

      if (e.SetDocumentTabAktiv)
        OnDocumentTabAktiv(this, new EventArgs());
    }

    /// <summary>
    /// Sorts every job/folder pair into one of five groups. Each group has one target stack and the
    /// pairs to fetch into it. The groups are fetched in this order: approved, default, standard,
    /// mandant standard, delivery notes. Returns the stack of the first pair placed, or null after
    /// a stack creation or fetch error. Exceptions are shown and caught, and the job list is
    /// refreshed whenever the end of the method is reached.
    /// </summary>
    CStack HandleFetchJobEntrys(CJobFetchEntryEventArgs e)
    {
      CStack fireststack = null;
      try
      {
        // The option comes from the user settings for the module; for any other module it stays
        // null, and approve-server jobs are skipped.
        WorkflowStorageOption option = null;
        switch (Modul)
        {
          case UniarchModul.UD:
            option = UserContext.Data.WorkflowStorageOptionTypUD;
            break;
          case UniarchModul.UC:
            option = UserContext.Data.WorkflowStorageOptionTypUC;
            break;
        }

        // Each group keeps a single Stack, and later pairs of the same group set it again from the
        // same lookup. JobArgs maps each job key to its folder value. The keys come from the
        // event's dictionary, so Add receives no duplicates.
        JobEventArgsToStack defaultJobs = new JobEventArgsToStack();
        JobEventArgsToStack approvedJobs = new JobEventArgsToStack();
        JobEventArgsToStack standardJobs = new JobEventArgsToStack();
        JobEventArgsToStack standardMandantJobs = new JobEventArgsToStack();
        JobEventArgsToStack deliveryNoteJobs = new JobEventArgsToStack();
        DBJobStore jobStore = new DBJobStore(_SystemContext);

        defaultJobs.JobArgs = new System.Collections.Generic.Dictionary<string, string>();
        approvedJobs.JobArgs = new System.Collections.Generic.Dictionary<string, string>();
        standardJobs.JobArgs = new System.Collections.Generic.Dictionary<string, string>();
        standardMandantJobs.JobArgs = new System.Collections.Generic.Dictionary<string, string>();
        deliveryNoteJobs.JobArgs = new System.Collections.Generic.Dictionary<string, string>();
        // Holds the folder value of the first pair placed in any group. Once it is set, later
        // pairs leave both it and fireststack unchanged. At the end it becomes the active folder.
        var strFirstID = string.Empty;

        // One ODBC connection serves the job-info lookups and any stack creation. It is closed
        // when the sorting loop ends, before any group is fetched.
        using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          conn.Open();
          foreach (var jobFolderPair in e.DicJobFolderID)
          {
            JSJobInfo jobInfo = jobStore.GetJobInfo(jobFolderPair.Key, conn);
            // Jobs from servers other than the approve server go straight into the delivery-note
            // or standard group and never use the storage option.
            if (jobInfo.SERVERTYP != WCFServerType.WCFApproveServer)
            {
              // Pairs with IS_LIEFERSCHEIN equal to 1 go into a LIEFERSCHEIN stack of the current
              // user and mandant, found or created below.
              if (jobInfo.IS_LIEFERSCHEIN == 1)
              {
                // Looks up the user's stacks for the current Mandant, Kanzlei and Betrieb. The
                // first stack of type LIEFERSCHEIN is reused. If the lookup reports an error, a
                // new stack is created as if none existed.
                StapelInfos stapels = Stapel.GetBy_User_Mandant_Modul(_UserContext.Data.StrKuerzel,
                                                                      _MandantenContext.Data.MandantNr,
                                                                      _MandantenContext.Data.Kanzlei,
                                                                      _MandantenContext.Data.GlbBetriebNr,
                                                                      1,
                                                                      conn);

                StapelInfo lieferscheine = null;
                if (stapels != null && stapels.Error == null)
                  lieferscheine = stapels.Result.Where(c => c.ART == (long)Stapel.StackTypes.LIEFERSCHEIN).FirstOrDefault();


                if (lieferscheine != null)
                {
                  deliveryNoteJobs.Stack = _StapelManager.GetStackFromID(lieferscheine.ID);
                  deliveryNoteJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                  if (string.IsNullOrWhiteSpace(strFirstID))
                  {
                    strFirstID = jobFolderPair.Value;
                    fireststack = deliveryNoteJobs.Stack;
                  }
                }
                else
                {
                  //Anlegen
                  StapelInfo stap = Stapel.Create(Guid.NewGuid().ToString("N").ToUpper(), _UserContext.Data.StrKuerzel, "Lieferscheine", "Lieferscheine", 
                                                  1, 200000, 
                                                  _MandantenContext.Data.MandantNr, 
                                                  Stapel.StackTypes.LIEFERSCHEIN, 
                                                  DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(),
                                                  _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, 
                                                  string.Empty, 
                                                  string.Empty, 
                                                  -1, 
                                                  conn);

                  // Builds the in-memory stack from the stored record. The ARO uses the mandant
                  // number padded to eight digits; for example, mandant 42 gives
                  // MANDANTEN:00000042:LIEFERSCHEINE. The parent is set to this stack manager.
                  CStackData data = new CStackData();
                  data.ART = stap.ART;
                  data.BESCHREIBUNG = stap.BESCHREIBUNG;
                  data.BETRIEBNR = stap.BETRIEBNR;
                  data.BUPERIODE = stap.BUPERIODE;
                  data.ERSTELLER = stap.ERSTELLER;
                  data.ERSTELLT = stap.ERSTELLT;
                  data.ID = stap.ID;
                  data.KANZLEI = stap.KANZLEI;
                  data.LO_ID = stap.LO_ID;
                  data.MANDNR = stap.MANDNR;
                  data.MODUL = stap.MODUL;
                  data.NAME = stap.NAME;
                  data.PARENT = _StapelManager;
                  data.POS = stap.POS;
                  data.USER_ID = stap.USER_ID;
                  data.ARO = "MANDANTEN:" + _MandantenContext.Data.MandantNr.ToString("00000000") + ":LIEFERSCHEINE";

                  CStack stack = new CStack(data);
                  // The new stack is added to the stack manager before its jobs are fetched, and
                  // it also becomes the delivery-note group's stack.
                  _StapelManager.Add(stack, false);
                  deliveryNoteJobs.Stack = stack;
                  deliveryNoteJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                  if (string.IsNullOrWhiteSpace(strFirstID))
                  {
                    strFirstID = jobFolderPair.Value;
                    fireststack = deliveryNoteJobs.Stack;
                  }
                }
              }
              else
              {
                // Uses whatever stack the stack manager reports as current. If that is null, the
                // pair is collected but the group is skipped at fetch time, because fetching
                // requires a stack.
                standardJobs.Stack = _StapelManager.GetCurrentStack();
                standardJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                if (string.IsNullOrWhiteSpace(strFirstID))
                {
                  strFirstID = jobFolderPair.Value;
                  fireststack = standardJobs.Stack;
                }
              }
              // Skips the storage-option handling below, which applies only to approve-server
              // jobs.
              continue;
            }
            // Without a storage option, approve-server jobs join no group and are not fetched.
            if (option == null)
            {
              continue;
            }
            // Mixed treats approve-server jobs like standard jobs in the current stack. Mandant
            // uses the current mandant's standard stack. Option splits by completion status into
            // stacks named by the option, creating them when missing. Any other storage type
            // places nothing.
            switch (option.WorkflowStorageType)
            {
              case WorkflowStorageOption.WorkflowStorageTypes.Mixed:
                standardJobs.Stack = _StapelManager.GetCurrentStack();
                standardJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                if (string.IsNullOrWhiteSpace(strFirstID))
                {
                  strFirstID = jobFolderPair.Value;
                  fireststack = standardJobs.Stack;
                }
                break;
              case WorkflowStorageOption.WorkflowStorageTypes.Mandant:
                standardMandantJobs.Stack = _StapelManager.GetStandardStackFromCurrentMandant();
                standardMandantJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                if (string.IsNullOrWhiteSpace(strFirstID))
                {
                  strFirstID = jobFolderPair.Value;
                  fireststack = standardMandantJobs.Stack;
                }
                // Makes the stack of the first placed pair active right away, which may be a stack
                // chosen for an earlier group.
                if (fireststack.Guid != _StapelManager.ActiveStackUid)
                  _StapelManager.ActiveStackUid = fireststack.Guid;
                break;
              case WorkflowStorageOption.WorkflowStorageTypes.Option:
                //WFJob
                if (jobInfo.WFCOMPLETEDSTATUS == "Genehmigt")
                {
                  // Reached for status "Genehmigt". The stack named ApprovedContainerName is
                  // searched only while the group has none yet. fireststack is taken from it only
                  // when a matching name is found.
                  approvedJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                  if (approvedJobs.Stack == null)
                    foreach (CStack stackItem in _StapelManager.ItemCollection)
                      if (stackItem.Name == option.ApprovedContainerName)
                      {
                        approvedJobs.Stack = stackItem;
                        if (string.IsNullOrWhiteSpace(strFirstID))
                        {
                          strFirstID = jobFolderPair.Value;
                          fireststack = approvedJobs.Stack;
                        }
                        break;
                      }
                }
                else if (jobInfo.WFCOMPLETEDSTATUS == "Abgelehnt" || string.IsNullOrWhiteSpace(jobInfo.WFCOMPLETEDSTATUS))
                {
                    // Reached for "Abgelehnt" or an empty status, and matched against
                    // RejectedContainerName. Any other status joins no group and is not fetched.
                    defaultJobs.JobArgs.Add(jobFolderPair.Key, jobFolderPair.Value);
                    if (defaultJobs.Stack == null)
                      foreach (CStack stackItem in _StapelManager.ItemCollection)
                        if (stackItem.Name == option.RejectedContainerName)
                        {
                          defaultJobs.Stack = stackItem;
                          if (string.IsNullOrWhiteSpace(strFirstID))
                          {
                            strFirstID = jobFolderPair.Value;
                            fireststack = defaultJobs.Stack;
                          }
                          break;
                        }
                }
                // Checked after every Option pair. When no stack with the configured name exists,
                // one is created and added, so one creation serves all later pairs of that group.
                // A failed creation shows the container name and aborts before anything is
                // fetched.
                if (approvedJobs.Stack == null && approvedJobs.JobArgs.Count > 0)
                {
                  var stap = CreateStackWorkflowStorageOption(option, true, conn);
                  if (stap == null)
                  {
                    MessageBox.Show(string.Format("Fehler beim automatischem Erstellen des Stapels : {0}", option.ApprovedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return null;
                  }
                  approvedJobs.Stack = stap;
                  if (string.IsNullOrWhiteSpace(strFirstID))
                  {
                    strFirstID = jobFolderPair.Value;
                    fireststack = approvedJobs.Stack;
                  }
                }
                if (defaultJobs.Stack == null && defaultJobs.JobArgs.Count > 0)
                {
                    var stap = CreateStackWorkflowStorageOption(option, false, conn);
                    if (stap == null)
                    {
                        MessageBox.Show(string.Format("Fehler beim automatischem Erstellen des Stapels : {0}", option.RejectedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return null;
                    }
                    defaultJobs.Stack = stap;
                    if (string.IsNullOrWhiteSpace(strFirstID))
                    {
                      strFirstID = jobFolderPair.Value;
                      fireststack = defaultJobs.Stack;
                    }
                }

                break;
            }

          }
        }

        // nRet holds the latest fetch result. Each group is fetched only if it has a stack and at
        // least one pair, and -2 or -1 stops the remaining groups. Example: the approved fetch
        // returns -2, the message is shown and null is returned, so standard jobs are not fetched
        // in this call.
        int nRet = 0;

        if (approvedJobs.Stack != null && approvedJobs.JobArgs.Count > 0)
          nRet = approvedJobs.Stack.FetchJobEntry(approvedJobs.JobArgs, UniarchModul.UC, e.CollectingFolder);

        // The two messages show what -2 and -1 stand for here; the same check follows each group's
        // fetch.
        if (nRet == -2)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return null;
        }
        else if (nRet == -1)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }


        if (defaultJobs.Stack != null && defaultJobs.JobArgs.Count > 0)
          nRet = defaultJobs.Stack.FetchJobEntry(defaultJobs.JobArgs, UniarchModul.UC, e.CollectingFolder);

        if (nRet == -2)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return null;
        }
        else if (nRet == -1)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }


        if (standardJobs.Stack != null && standardJobs.JobArgs.Count > 0)
          nRet = standardJobs.Stack.FetchJobEntry(standardJobs.JobArgs, UniarchModul.UC, e.CollectingFolder);

        if (nRet == -2)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return null;
        }
        else if (nRet == -1)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }


        if (standardMandantJobs.Stack != null && standardMandantJobs.JobArgs.Count > 0)
          nRet = standardMandantJobs.Stack.FetchJobEntry(standardMandantJobs.JobArgs, UniarchModul.UC, e.CollectingFolder);

        if (nRet == -2)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return null;
        }
        else if (nRet == -1)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }


        if (deliveryNoteJobs.Stack != null && deliveryNoteJobs.JobArgs.Count > 0)
        {
          if (deliveryNoteJobs.Stack.Guid != _StapelManager.ActiveStackUid)
              _StapelManager.ActiveStackUid = fireststack.Guid;
          nRet = deliveryNoteJobs.Stack.FetchJobEntry(deliveryNoteJobs.JobArgs, UniarchModul.UC, e.CollectingFolder);
        }

        if (nRet == -2)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return null;
        }
        else if (nRet == -1)
        {
          MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }

        // When the first stack is not active, both stack and folder change. When it is already
        // active, the folder is left as it is. With no stack placed, only the folder id is
        // assigned.
        if (fireststack != null)
        {
          if (_StapelManager.ActiveStackUid != fireststack.Guid)
          {
            _StapelManager.ActiveStackUid = fireststack.Guid;
            _StapelManager.ActiveFolderUid = strFirstID;
          }
        }
        else
        {
          _StapelManager.ActiveFolderUid = strFirstID;
        }
      }
        catch (Exception e1)
        {
          // Shows the full exception text. The method then still refreshes the job list and
          // returns the first stack placed so far, which may be non-null.
          MessageBox.Show(string.Format("Es ist ein Problem beim Abholen der Jobs/Workflows aufgetreten.\n\nDetails : {0}", e1.ToString()), "Jobs/Workflows", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

      // Runs after normal completion and after a caught exception, but not after any of the early
      // returns above.
      if (_UAJob != null)
        _UAJob.RefreshEntrys();

      return fireststack;
    }

    /// <summary>
    /// Creates a STANDARD stack named after the approved or the rejected container, depending on
    /// bGenehmigt. The id is a new GUID as 32 upper-case hex digits. The stack uses the stack
    /// manager's module and the current user, mandant, Kanzlei and Betrieb. Returns null when the
    /// result is null or carries an error. Otherwise it returns a CStack that has been added to the
    /// stack manager.
    /// </summary>
    CStack CreateStackWorkflowStorageOption(WorkflowStorageOption storageOption, bool bGenehmigt, OdbcConnection con)
    {
      string stackname = string.Empty;

      if (bGenehmigt)
        stackname = storageOption.ApprovedContainerName;
      else
        stackname = storageOption.RejectedContainerName;

      // The booking period is the month number without padding followed by the four-digit year, so
      // months 1 to 9 give five characters and 10 to 12 give six.
      UAManagement.Capture.StapelInfo stap = UAManagement.Capture.Stapel.Create(Guid.NewGuid().ToString("N").ToUpper(), _UserContext.Data.StrKuerzel, stackname, stackname,
                                                                          (int)_StapelManager.Modul, 200000, _MandantenContext.Data.MandantNr, Stapel.StackTypes.STANDARD, DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(),
                                                                          _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, string.Empty, string.Empty, -1, con);
      if (stap == null || stap.Error != null)
        return null;


      CStackData data = new CStackData();
      data.ART = stap.ART;
      data.BESCHREIBUNG = stap.BESCHREIBUNG;
      data.BETRIEBNR = stap.BETRIEBNR;
      data.BUPERIODE = stap.BUPERIODE;
      data.ERSTELLER = stap.ERSTELLER;
      data.ERSTELLT = stap.ERSTELLT;
      data.ID = stap.ID;
      data.KANZLEI = stap.KANZLEI;
      data.LO_ID = stap.LO_ID;
      data.MANDNR = stap.MANDNR;
      data.MODUL = stap.MODUL;
      data.NAME = stap.NAME;
      data.PARENT = _StapelManager;
      data.POS = stap.POS;
      data.USER_ID = stap.USER_ID;
      data.ARO = stap.ARO;

      CStack stack = new CStack(data);
      _StapelManager.Add(stack, false);

      return stack;
    }

    /// <summary>
    /// Pairs one target stack with the job/folder entries to fetch into it. Both fields are public
    /// and are set directly by HandleFetchJobEntrys.
    /// </summary>
    class JobEventArgsToStack
    {
      public CStack Stack;
      public Dictionary<string, string> JobArgs;
    }

    /// <summary>
    /// Fetches processes into the current stack. For another mandant it uses the same
    /// allowed-and-confirmed switch as jobs, keeping the current Betrieb. It sets e.Cancel when
    /// switching is not allowed, when no current stack exists, when the comparison after the switch
    /// fails, or when the fetch returns -2. Declining the confirmation neither cancels nor fetches.
    /// For the current mandant the Kanzlei is not compared.
    /// </summary>
    void _UAVorgang_DmsFetchEntry(object sender, CDmsFetchEntryEventArgs e)
    {
      if (!e.MandNr.Equals(_MandantenContext.Data.MandantNr))
      {
        if (_bAllowMandantChange)
        {
          if (MessageBox.Show("Zum Abholen dieses Vorganges muss der Mandant gewechselt werden.\n\nWollen Sie den Mandanten wechseln ?", "Vorgang", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
          {
            if (RequireMandantChange(e.MandNr, e.Kanzlei, _MandantenContext.Data.GlbBetriebNr, CMandantChangeRequiredEventArgs.VersandArt.Vorgang))
              return;

            CStack stack = 	_StapelManager.GetCurrentStack();
            if (stack==null)
	          {
		          MessageBox.Show("Standard Stapel konnte nicht gefunden werden.", "Standard Stapel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		          e.Cancel = true;
		          return;
	          }

            if (!e.MandNr.Equals(_MandantenContext.Data.MandantNr) || !e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei))
            {
              e.Cancel = true;
              return;
            }

            // The current stack fetches with its own Guid as the target. A -2 result cancels the
            // event, but the process list and the doc manager are still refreshed afterwards.
            if (_StapelManager.GetCurrentStack().FetchDMSEntry(e.VorgangsInfos.ToArray(), e.Abholer, stack.Guid) ==	-2)
            {
	            MessageBox.Show("Fehler beim Initialisieren des Zielstapels.", "Vorgang abholen", MessageBoxButtons.OK, MessageBoxIcon.Error);
	            e.Cancel = true;
            }

            if (_UAVorgang != null)
              _UAVorgang.RefreshEntrys();

            if (_UADocManager != null)
              _UADocManager.UpdateCurrentStapel();
          }
        }
        else
        {
          MessageBox.Show("Zum Abholen dieses Vorganges müssen Sie vorher den Mandanten wechseln.", "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
          e.Cancel = true;
        }
      }
      else
      {
        // welcher Stapel ist aktiv ?
        CStack targetStapel = _StapelManager.GetCurrentStack();
        if (targetStapel == null)
        {
          MessageBox.Show("Standard Stapel konnte nicht gefunden werden.", "Standard Stapel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        // Example: with a BANKING stack active, a warning names the stack type and nothing is
        // fetched, refreshed or activated. The same applies to INTERNAL and CASH_BOOK stacks.
        if (targetStapel.StackType == Stapel.StackTypes.BANKING || targetStapel.StackType == Stapel.StackTypes.INTERNAL || targetStapel.StackType == Stapel.StackTypes.CASH_BOOK)
        {
          MessageBox.Show(string.Format("Der Vorgang kann nicht in den aktuellen Stapel (Typ : {0}) aufgenommen werden.", targetStapel.StackTypeDescription), "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        // A -2 result shows the error and returns before the refresh and tab activation. e.Cancel
        // stays untouched in this branch.
        if (_StapelManager.GetCurrentStack().FetchDMSEntry(e.VorgangsInfos.ToArray(), e.Abholer, targetStapel.Guid) == -2)
        {
          MessageBox.Show("Fehler beim Initialisieren des Zielstapels.", "Vorgang abholen", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (this._UAVorgang != null)
          this._UAVorgang.RefreshEntrys();

        if (this._UADocManager != null)
          this._UADocManager.UpdateCurrentStapel();
      }

      // Reached only by paths that did not return early, including a declined confirmation.
      if (e.SetDocumentTabAktiv)
        OnDocumentTabAktiv(this, new EventArgs());
    }

    /// <summary>
    /// Requires a doc manager; sends its selected documents as a job.
    /// </summary>
    public void JobStarten()
    {
      _UADocManager.SelectedDocsAsJobSenden();
    }
    #endregion

    #region EVENTHANDLER

    /// <summary>
    /// Handles only page-level actions and identifies the action by the sender's string form.
    /// "Aufrichten" deskews the viewer's image, and "Bild speichern" saves the current file. Other
    /// texts are ignored, and without a viewer both actions do nothing.
    /// </summary>
    void _UADocManager_ContextMenuAction(object sender, CContextMenuEventArgs e)
    {
      if (e.ContainerType==Common.UAContainerType.Page)
			{
        string Action = sender.ToString();

        switch (Action)
        {
          case "Aufrichten":
            if (_UAAnnDocViewer != null)
              _UAAnnDocViewer.Viewer.Deskew();
            break;
          case "Bild speichern":
            if (_UAAnnDocViewer != null)
              _UAAnnDocViewer.SaveCurrentFile();
            break;
        }
			}
    }

    /// <summary>
    /// The base start runs first, then a standard external accounting object is created if none was
    /// assigned. All stack manager handlers are attached before LoadStacksInitial runs. The data
    /// panel and input mask are not registered here.
    /// </summary>
    protected override void OnStart()
    {
      base.OnStart();

      if (_ExternFibu == null)
        CreateStdExternFibu();

      _StapelManager.ActiveObjectChanged += new EventHandler<ActiveObjectChangedArgs>(_StapelManager_ActiveObject);
      _StapelManager.DocSelected += new EventHandler<DocumentSelectedEventArgs>(_StapelManager_DocumentSelected);
      _StapelManager.PageSelected += new PageSelectedEventHandler(_StapelManager_PageSelected);
      _StapelManager.StackModified += new EventHandler<StackChangedEventArgs>(_StapelManager_StackModified);
      _StapelManager.StackCreated += new EventHandler<StackChangedEventArgs>(_StapelManager_StackCreated);
      _StapelManager.StackDeleted += new EventHandler<UACommonUD.StackChangedEventArgs>(_StapelManager_StackDeleted);
      _StapelManager.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(_StapelManager_DocStateChanged);
      _StapelManager.DMSProcessCreated += new EventHandler<DmsProcessCreatedEventArgs>(_StapelManager_DMSProcessCreated);
      _StapelManager.SetNextVisibleDoc += new EventHandler<CancelEventArgs>(_StapelManager_SetNextVisibleDoc);
      _StapelManager.SetNextVisibleUnlockedDoc += new EventHandler<CancelEventArgs>(_StapelManager_SetNextVisibleUnlockedDoc);

      // Loads the stacks only after all stack manager handlers above are in place.
      _StapelManager.LoadStacksInitial();

      // Registrieren nach LoadStacksInitial
      if (_UADocManager != null)
        RegisterDocManager();

      if (_UAAnnDocViewer != null)
        RegisterAnnDocViewer();

      if (_UAVorgang != null)
        RegisterUCVorgang();

      if (_UAJob != null)
        RegisterUCJob();

      // Copies the stored user setting into the field and the stack manager directly, not through
      // ArchiveAsPdfFlag, so the user setting is not written back.
      _bArchiveAsPdfFlag = _UserContext.Data.ARCHIV_PDF_UC;
      _StapelManager.ArchiveAsPdfFlag = _bArchiveAsPdfFlag;

      GetScanOptions();

      //--- File Watch ---
      _Watcher = new UADirWatcher(UniarchModul.UC, _SystemContext, _UserContext, _MandantenContext.Data, true, 8192);
      // Watcher events keep the doc manager's watch-file alert up to date. The same watcher
      // instance is then handed to the stack manager.
      _Watcher.FileCreated += Data_WatcherFileCreated;
      _Watcher.FileDeleted += Data_Watcher_FileDeleted;
      _StapelManager.Watcher = _Watcher;
    }

    /// <summary>
    /// Removes the deleted path from its directory's watch list when it is listed. Invoke then runs
    /// the alert on the doc manager's UI thread, which WinForms requires when this handler is
    /// called from another thread.
    /// </summary>
    void Data_Watcher_FileDeleted(object sender, FileSystemEventArgs e)
    {
      string dir = Path.GetDirectoryName(e.FullPath);
      if(Watcher.DicWatchFiles.ContainsKey(dir) && Watcher.DicWatchFiles[dir].Contains(e.FullPath))
        Watcher.DicWatchFiles[dir].Remove(e.FullPath);

      if (_UADocManager != null)
        _UADocManager.Invoke((MethodInvoker)(() => _UADocManager.WatchFilesAlert(Watcher.DicWatchFiles)));
    }

    /// <summary>
    /// A LIEFERSCHEIN (delivery note) stack shows the goods-receipt and management parts of the mask, and every
    /// other stack hides them.
    /// </summary>
    void _StapelManager_ActiveObject(object sender, ActiveObjectChangedArgs e)
    {
      // Runs on every active-object change. It shows the viewer, forwards to the doc manager and
      // the job control, sets the mask's fixed ARO, and updates the OCR view state.
      if (_UAAnnDocViewer != null)
        _UAAnnDocViewer.Visible = true;

      if (_UADocManager != null)
        _UADocManager.OnActiveObjectChangedArgs(e);


      if (_UADataUI != null)
      {
        CStack stack = _StapelManager.GetCurrentStack();
        if (stack != null && stack.StackType == Stapel.StackTypes.LIEFERSCHEIN)
        {
          if (_InputMask != null && _InputMask is UCGeneralInputMask)
            (_InputMask as UCGeneralInputMask).SetWareneingangVisible(true);
          _UADataUI.SetManagementVisible(true, _MandantenContext);
        }
        else
        {
          if (_InputMask != null && _InputMask is UCGeneralInputMask)
            (_InputMask as UCGeneralInputMask).SetWareneingangVisible(false);
          _UADataUI.SetManagementVisible(false, _MandantenContext);
        }
      }

      if (_UAJob != null)
        _UAJob.OnActiveChanged(sender, e);

      // Only a mask with the extended interface gets a fixed ARO, set from the stack whose Guid
      // matches the event. Cash-book, banking, internal and delivery-note stacks pass their own
      // ARO; every other type passes an empty string. Example: activating a STANDARD stack passes
      // "", while activating a BANKING stack passes that stack's ARO.
      if (_InputMask != null && _InputMask is IUDInputMaskExt && _StapelManager != null && !string.IsNullOrEmpty(e.StackUID))
      {
        foreach (var iItem in _StapelManager.ItemCollection)
        {
          if (iItem is CStack && (iItem as CStack).Guid == e.StackUID)
          {
            switch ((iItem as CStack).StackType)
            {
              case Stapel.StackTypes.CASH_BOOK:
              case Stapel.StackTypes.BANKING:
              case Stapel.StackTypes.INTERNAL:
              case Stapel.StackTypes.LIEFERSCHEIN:
                (_InputMask as IUDInputMaskExt).SetFixedAro((iItem as CStack).ARO);
                break;
              default:
                (_InputMask as IUDInputMaskExt).SetFixedAro("");
                break;
            }
          }
        }
      }

      // The stack manager and viewer values are read with null-conditional access, so missing
      // parts give null ids. The OCR view is redrawn only when the current search context is
      // marked dirty.
      _OCRViewController.SetCurViewState(_StapelManager?.ActivePageUid, _StapelManager?.ActiveDocumentUid, _UAAnnDocViewer?.StrHeftId, GetDocTextAccessProvider());

      if (_OCRViewController?.Context?.CurSearchContext != null && _OCRViewController.Context.CurSearchContext.ViewIsDirty)
        OnUpdateOCRViewSingleDocView(_OCRViewController.Context.CurSearchContext, _OCRViewController.DocTextProvider.Highlighter);
    }

    /// <summary>
    /// Passes a new event args object, carrying only the selected document id, to the data panel.
    /// </summary>
    void _StapelManager_DocumentSelected(object sender, DocumentSelectedEventArgs args)
    {
      DocumentSelectedEventArgs e = new DocumentSelectedEventArgs(args.SelectedDocUID);

      if (_UADataUI != null)
        _UADataUI.OnDocumentSelected(sender, e);
    }

    /// <summary>
    /// Shows the selected page of the given document in the viewer; ignored without a viewer.
    /// </summary>
    void _StapelManager_PageSelected(object sender, PageSelectedEventArgs args)
    {
      if (this._UAAnnDocViewer == null)
        return;

      _UAAnnDocViewer.ShowPage(args.DocUID, args.PageUID);
    }

    void _StapelManager_StackDeleted(object sender, UACommonUD.StackChangedEventArgs e)
    {
    }

    /// <summary>
    /// Calls the doc manager without a null check, so a doc manager must be assigned whenever a
    /// stack is created.
    /// </summary>
    void _StapelManager_StackCreated(object sender, UACommonUD.StackChangedEventArgs e)
    {
      _UADocManager.OnStackCreated(e.UID);
    }

    /// <summary>
    /// Forwards state changes to the doc manager first, then to the input mask; each is skipped
    /// when it is not set.
    /// </summary>
    void _StapelManager_DocStateChanged(object sender, DocStateChangedEventArgs e)
    {
      if (_UADocManager != null)
        _UADocManager.OnDocStateChanged(sender, e);

      if (_InputMask != null)
        _InputMask.OnDocStateChanged(sender, e);

    }

    /// <summary>
    /// Returns -5 and changes nothing while this instance is not registered. After a non-negative
    /// base result for a mandant number above 0, the mandant folders are created on a new ODBC
    /// connection using the accounting system and database type. An error is shown, but the base
    /// result is still returned. Mandant 0 skips the folder step.
    /// </summary>
    protected override int SetMandant(int nMandantNr, int nKanzlei, int nBetriebNr, string sBeschr, bool mandSync = true, int maxKontoLenght = -1)
    {
      if (!_bSuccessfullRegistered)
        return -5;

      int nRet = base.SetMandant(nMandantNr, nKanzlei, nBetriebNr, sBeschr, mandSync, maxKontoLenght);

      if (nRet >= 0)
        if (nMandantNr > 0)
        {
          using (OdbcConnection con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD))
          {
            CManageError err = MandFolderSync.CreateMandantenFolder(nMandantNr, nKanzlei,
                                                                    _SystemContext.Data.Fibu,
                                                                    _SystemContext.Data.DBContext.DbType, con);
            if (err != null)
            {
              SystemContext.Resources.MessageBox.Show(string.Format("Fehler beim Abgleichen mit dem Basisregal!\n\nFehler: {0}", err.ErrorMsg), "Mandantenmanager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
        }
      return nRet;
    }

    /// <summary>
    /// Passes the stack manager's request to the doc manager; the cancel flag is not changed.
    /// </summary>
    void _StapelManager_SetNextVisibleUnlockedDoc(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (_UADocManager != null)
        _UADocManager.SetNextVisibleUnlockedDoc();
    }

    /// <summary>
    /// Passes the stack manager's request to the doc manager; the cancel flag is not changed.
    /// </summary>
    void _StapelManager_SetNextVisibleDoc(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (_UADocManager != null)
        _UADocManager.SetNextVisibleDoc();
    }

    /// <summary>
    /// After a DMS process is created, refreshes the doc manager's current stack and the process
    /// list.
    /// </summary>
    void _StapelManager_DMSProcessCreated(object sender, DmsProcessCreatedEventArgs e)
    {
      if (_UADocManager != null)
        _UADocManager.UpdateCurrentStapel();

      if (_UAVorgang != null)
        _UAVorgang.RefreshEntrys();
    }

    /// <summary>
    /// Forwards the change to the doc manager. Then, for content changes with folder details, it
    /// walks folders, documents and pages to notify the input mask. Created, deleted and changed
    /// documents map to OnDocCreated, OnDocDeleted and OnDocModified, and a rename counts as
    /// modified. For a deleted folder, only its deleted documents are reported.
    /// </summary>
    void _StapelManager_StackModified(object sender, StackChangedEventArgs e)
    {
      if (_UADocManager != null)
        _UADocManager.UpdateManager(e);


      if (_InputMask != null && e.Action == CONTAINER_ACTION.CONTENT_CHANGED && e.ChangedFolders != null)
      {
        foreach (FolderChangedEventArgs f in e.ChangedFolders)
        {
          if (f != null)
          {
            if (f.Action == CONTAINER_ACTION.CONTENT_CHANGED)
            {
              if (f.ChangedDocs != null)
              {
                foreach (DocChangedEventArgs d in f.ChangedDocs)
                {
                  switch (d.Action)
                  {
                    case CONTAINER_ACTION.CREATED:
                      _InputMask.OnDocCreated(this, d);
                      break;
                    case CONTAINER_ACTION.DELETED:
                      _InputMask.OnDocDeleted(this, d);
                      break;
                    case CONTAINER_ACTION.CONTENT_CHANGED:
                      _InputMask.OnDocModified(this, d);
                      break;
                    case CONTAINER_ACTION.RENAMED:
                      _InputMask.OnDocModified(this, d);
                      break;
                  }

                  // Page create, delete, drop and undelete actions, and page-level delete or
                  // undelete, count as relevant. After all pages of the document have been
                  // checked, one relevant change reruns its mandatory-field check once. Example:
                  // two deleted pages still lead to a single check.
                  bool anyRelevantPageChange = false;
                  if (d.ChangedPages != null)
                    foreach (PageChangedEventArgs p in d.ChangedPages)
                    {
                      if (p != null)
                      {
                        if (p.Action == CONTAINER_ACTION.CREATED || p.Action == CONTAINER_ACTION.DELETED || p.Action == CONTAINER_ACTION.DROP ||  p.Action == CONTAINER_ACTION.UNDELETE)
                          anyRelevantPageChange = true;
                        if (p.Doc_Action == PAGE_ACTION.PAGE_DELETED || p.Doc_Action == PAGE_ACTION.PAGE_UNDELETED)
                          anyRelevantPageChange = true;

                        if (p.PageUID.Equals(_StapelManager.ActivePageUid))
                        {
                          // Assigns the active page id to itself when that page was deleted,
                          // undeleted or had its barcode corrected, so the stack manager's setter
                          // runs again for the same page.
                          if (p.Doc_Action == PAGE_ACTION.PAGE_DELETED || p.Doc_Action == PAGE_ACTION.PAGE_UNDELETED || p.Doc_Action == PAGE_ACTION.DECODED_BARCODE_CORRECTED)
                            _StapelManager.ActivePageUid = _StapelManager.ActivePageUid;
                        }
                      }
                    }

                  if (anyRelevantPageChange)
                  {
                    CCapUDDocument capDoc = _StapelManager.GetDocumentFromID(d.UID);
                    if (capDoc != null)
                      capDoc.PruefePflichtfelderUC();
                  }
                }
              }
            }
            else if (f.Action == CONTAINER_ACTION.DELETED)
            {
              if (f.ChangedDocs != null)
              {
                foreach (DocChangedEventArgs d in f.ChangedDocs)
                {
                  if (d.Action == CONTAINER_ACTION.DELETED)
                    _InputMask.OnDocDeleted(this, d);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Only sets the disposed flag.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!disposed)
      {

      }
      disposed = true;
    }

    #endregion

    #region USERACTION

    /// <summary>
    /// Lets the user pick several files, starting in the last add directory if it still exists, or
    /// else the personal folder. All picked files are added to the current stack in one call. The
    /// directory of the last picked file becomes the new start directory. With the delete query
    /// enabled and a Yes answer, each source file that still exists is deleted, and any failures
    /// lead to one warning.
    /// </summary>
    public void AddFiles()
    {
      System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
      openFileDialog1.Multiselect = true;
      openFileDialog1.Filter = "Alle Dateien (*.*)|*.*|Bilder|*.tif;*.tiff|PDF-Dateien|*.pdf|Docuware|*.dwtiff";

      if (Directory.Exists(_UserContext.Data.Dir_FileAdd))
        openFileDialog1.InitialDirectory = _UserContext.Data.Dir_FileAdd;
      else
        openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);


      // For OEM setups, the dialog restores the process's current directory after it closes.
      if (_SystemContext.Data.OEM != UAManagement.OEM_TYPE.NONE)
        openFileDialog1.RestoreDirectory = true;

      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        // Processes pending window messages, such as repaints of the area the dialog covered,
        // before the files are added.
        Application.DoEvents();

        List<string> list = new List<string>();
        bool bLeerDok = _UserContext.Data.LEERDOK > 0;

        string curdocIDStapel1 = "";

        foreach (string file in openFileDialog1.FileNames)
        {
          list.Add(file);
          // Overwritten for each file, so it ends as the directory of the last entry in FileNames.
          curdocIDStapel1 = Path.GetDirectoryName(file);
        }

        _UserContext.Data.Dir_FileAdd = curdocIDStapel1;

        // Requires a current stack, because the result of GetCurrentStack is used without a null
        // check.
        StapelManager.GetCurrentStack().AddFile(list);

        //---Delete source files?---
        if (openFileDialog1.FileNames.Length > 0 && ShowDelSourceFilesQry)
        {
          string msg = "Sollen die Ursprungsdateien gelöscht werden?";
          string title = "Ursprungsdateien löschen";
          if (MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            bool hasErrors = false;
            foreach (string file in openFileDialog1.FileNames)
            {
              try
              {
                if (File.Exists(file))
                  File.Delete(file);
              }
              catch (Exception) { hasErrors = true; }
            }

            if(hasErrors)
              MessageBox.Show("Es konnten nicht alle Ursprungsdateien gelöscht werden.", title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        //--------------------------
      }
    }

    /// <summary>
    /// Archives the current stack and does nothing without one. When the mask has the extended
    /// interface and reports unsaved data, archiving needs a Yes to a warning whose default button
    /// is No. Any other mask, or none, archives without asking.
    /// </summary>
    public void Archive()
    {
      CStack stack = StapelManager.GetCurrentStack();
      if (stack == null)
        return;
      if (_InputMask != null && _InputMask is IUDInputMaskExt)
      {
        if (!(_InputMask as IUDInputMaskExt).DirtyFlag)
        {
          stack.Archivieren();
        }
        else
        {
          if (MessageBox.Show("Es befinden sich nicht gespeicherte Daten in der Erfassung.\n\nSoll der Vorgang fortgesetzt werden?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            stack.Archivieren();
        }
      }
      else
        stack.Archivieren();
    }

    /// <summary>
    /// A stored interval of 0 is shown in the dialog as 300000. After OK, the chosen interval and
    /// start flag are saved and applied to the process control's timer, which must be assigned at
    /// that point.
    /// </summary>
    public void DlgDMSSettings()
    {
      int nInterval = _UserContext.Data.UC_Vorgang_RefreshInterval;
      if (nInterval == 0)
        nInterval = 300000;

      DlgVorgangOptions dlg = new DlgVorgangOptions(_UserContext.Data.StrKuerzel, UniarchModul.UC, nInterval, _UserContext.Data.UC_VORGAENGE_ONSTART);
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        Console.WriteLine("Selected RefreshInterval : {0}", dlg.RefreshInterval);
        _UserContext.Data.UC_Vorgang_RefreshInterval = dlg.RefreshInterval;
        _UserContext.Data.UC_VORGAENGE_ONSTART = dlg.ShowOnStart;
        UAVorgang.SetTimerInterval(dlg.RefreshInterval);
      }
    }

    /// <summary>
    /// Like the process settings, a stored 0 is shown as 300000. After OK it also saves the mandant
    /// filter flag. When a job control exists, the interval is applied to server polling and the
    /// control's timer, and the entries are reloaded.
    /// </summary>
    public void DlgJobSettings()
    {
      int nInterval = _UserContext.Data.UC_Job_RefreshInterval;
      if (nInterval == 0)
        nInterval = 300000;


      DlgJobOptions dlg = new DlgJobOptions(_UserContext.Data.StrKuerzel, UniarchModul.UC, nInterval, _UserContext.Data.UC_JOBS_ONSTART, _UserContext.Data.EnableJobCtrlMandFilterUC);
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        Console.WriteLine("Selected RefreshInterval : {0}", dlg.RefreshInterval);
        _UserContext.Data.UC_Job_RefreshInterval = dlg.RefreshInterval;
        _UserContext.Data.UC_JOBS_ONSTART = dlg.ShowOnStart;
        _UserContext.Data.EnableJobCtrlMandFilterUC = dlg.FilterCurrentMandant;
        if (UAJob != null)
        {
          SetJobServerPoolingInterval(dlg.RefreshInterval);
          UAJob.SetJobCtrlTimerInterval(dlg.RefreshInterval);
          UAJob.RefreshJobEntrys();
        }
      }
    }

    /// <summary>
    /// After OK, ReInitializeServer is called on the job control if one is assigned.
    /// </summary>
    public void WCFServerSettings()
    {
      DlgServerManager dlg = new DlgServerManager(_SystemContext, _UserContext, UniarchModul.UC);


      if (dlg.ShowDialog() == DialogResult.OK)
        if (_UAJob != null)
        {
          _UAJob.ReInitializeServer();
        }
    }

    /// <summary>
    /// Any page change in the viewer refreshes the doc manager's current stack.
    /// </summary>
    void _UAAnnDocViewer_PageChanged(string strPageID)
    {
      if (_UADocManager == null)
        return;

      _UADocManager.UpdateCurrentStapel();
    }

    void _UAAnnDocViewer_PageModified(object sender, PageModifiedEventArgs e)
    {
      if (_UADocManager == null)
        return;
    }

    /// <summary>
    /// Tells the data panel which page the viewer is displaying.
    /// </summary>
    void UAAnnDocViewer_PageDisplayed(object sender, PageDisplayedEventArgs args)
    {
      if (_UADataUI == null)
        return;

      _UADataUI.UpdatePageUID(args.PageUID);
    }

    /// <summary>
    /// Activating any viewer tool turns off the data panel's design tool, so the two are not active
    /// at the same time.
    /// </summary>
    void _UAAnnDocViewer_ToolActivated(object sender, ToolActivatedEventArgs e)
    {
      if (UADataUI != null && e.ActiveTool != Tool.NONE)
        _UADataUI.ActiveDesignTool = false;
    }

    /// <summary>
    /// Viewer tool saved by RuleManager_DesignToolActivated. It starts as NONE and is written only
    /// when a design tool replaces a viewer tool other than NONE.
    /// </summary>
    Dralalio.Common.Tool _AnnDocViewerTool = Dralalio.Common.Tool.NONE;

    /// <summary>
    /// Saves the viewer's active tool and sets the viewer to NONE while the design tool is in use.
    /// RuleManager_DesignToolDeactivated puts the saved tool back.
    /// </summary>
    void RuleManager_DesignToolActivated(object sender, System.EventArgs e)
    {
      if (_UAAnnDocViewer != null && _UAAnnDocViewer.ActiveTool != Common.Tool.NONE)
      {
        _AnnDocViewerTool = _UAAnnDocViewer.ActiveTool;
        _UAAnnDocViewer.ActiveTool = Common.Tool.NONE;
      }
    }

    /// <summary>
    /// Restores the saved viewer tool; a viewer must be assigned.
    /// </summary>
    void RuleManager_DesignToolDeactivated(object sender, System.EventArgs e)
    {
      _UAAnnDocViewer.ActiveTool = _AnnDocViewerTool;
    }


    /// <summary>
    /// Copy of the user's PDF archive setting, loaded in OnStart and changed through
    /// ArchiveAsPdfFlag.
    /// </summary>
    bool _bArchiveAsPdfFlag = false;

    /// <summary>
    /// Flag für das Archivieren als Pdf.
    /// </summary>
    /// <value></value>
    public bool ArchiveAsPdfFlag
    {
      get
      {
        return _bArchiveAsPdfFlag;
      }
      // Writes the user setting, the field and, when present, the stack manager in one step so all
      // three hold the same value.
      set
      {
        _UserContext.Data.ARCHIV_PDF_UC = value;
        _bArchiveAsPdfFlag = value;
        if (_StapelManager != null)
          _StapelManager.ArchiveAsPdfFlag = value;
      }
    }

    /// <summary>
    /// Verarbeitung des aktuellen Stapels mit Meldung.
    /// </summary>
    public void ClearCurrentStackWithMsg()
    {
      // Does nothing for an empty current stack. Otherwise ClearStackMsg receives the stack and
      // the doc manager's filter result.
      if (IsCurrentStackEmpty())
        return;

      CStack stack = _StapelManager.GetCurrentStack();
      bool bNoData = CurrentStackHasFilteredDoc();

      CStack.ClearStackMsg(_SystemContext, stack, bNoData);
    }

    /// <summary>
    /// Gibt es im aktuellen Stapel ein gefiltertes Dokument ?
    /// Ohne Filter wird immer true zurückgegeben.
    /// </summary>
    /// <returns></returns>
    public bool CurrentStackHasFilteredDoc()
    {
      // Stays true when no doc manager is assigned.
      bool bNoData = true;
      if (_UADocManager != null)
        bNoData = _UADocManager.CurrentStackHasFilteredDoc();
      return bNoData;
    }

    /// <summary>
    /// Zeigt die Autosave-Einstellungen
    /// </summary>
    public void ShowDlgDocAutosaveSetting()
    {
      var dlg = new DlgAutoSave(UniarchModul.UC, _UserContext);
      dlg.ShowDialog();
    }

    public void ExternDMS()
    {
      DlgDmsExpIni dlg = new DlgDmsExpIni(this.Modul, _SystemContext, _UserContext);
      dlg.ShowDialog();
    }

    /// <summary>
    /// Zeigt den Dialog für die Einstellungen der Textfelder der Capture.
    /// </summary>
    public void TextFieldSettings()
    {
      DlgTextFeldUC dlg = new DlgTextFeldUC(_SystemContext, _MandantenContext);
      dlg.ShowDialog();
    }

    public void DlgVerarbeitungsOptionen()
    {
      DlgAppSettings dlg = new DlgAppSettings(_SystemContext.Data.ClassifierSettings, "Optionen");
      dlg.ShowDialog();
    }

    /// <summary>
    /// Dialog für Einstellung der Anzeige im Dokumentenstapelmanager
    /// </summary>
    public void EditDocManSettings()
    {
      // ExpandAll is called before the modal dialog is shown and again after it closes.
      DlgAppSettings dlg = new DlgAppSettings(_UserContext.Data.DocManLayoutUC, "Dokumentenverwaltung Einstellungen");
      dlg.ExpandAll();
      dlg.ShowDialog();
      dlg.ExpandAll();
    }

    /// <summary>
    /// Flag für die Abfrage die Ursprungsdaten nach einem Einfügevorgang
    /// zu löschen.
    /// </summary>
    /// <value></value>
    public bool ShowDelSourceFilesQry
    {
      get
      {
        return _UserContext.Data.ShowDelSourceFilesQryUC;
      }
      set
      {
        _UserContext.Data.ShowDelSourceFilesQryUC = value;
      }
    }

    /// <summary>
    /// Projektfeld anzeigen
    /// </summary>
    public bool ShowProjekte
    {
      get
      {
        return _UserContext.Data.UC_ShowProjectField;
      }
      set
      {
        _UserContext.Data.UC_ShowProjectField = value;
      }
    }

    /// <summary>
    /// Imports a .udd3 or .udd2 file into the stack manager, using a temporary per-user directory.
    /// The extension is checked again after the dialog, because a typed file name can bypass the
    /// filter. Afterwards the temporary directory is deleted if it exists, and any failure to
    /// delete it is ignored.
    /// </summary>
    public void ImportUDD()
    {
      OpenFileDialog openFileDialog1 = new OpenFileDialog();
      openFileDialog1.Filter = "UDD3-Dateien| *.udd3|UDD2-Dateien| *.udd2";
      openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

      if (this._SystemContext.Data.OEM != UAManagement.OEM_TYPE.NONE)
        openFileDialog1.RestoreDirectory = true;

      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        if (!UAManagement.Helpers.CHelpFunctions.HasFileValidExtension(openFileDialog1.FileName, new string[] { "udd2", "udd3" }))
        {
          MessageBox.Show("Die Dateiendung wird in diesem Kontext nicht unterstützt.", "Datei", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }
        string uidDir = CHelpers.GetUIDTempDir(_UserContext);
        CUDD2 udd = new CUDD2(_SystemContext, _UserContext, _MandantenContext, uidDir, _ExternFibu, true, UniarchModul.UC);

        string strInfo = "";
        // ToUpper lets both ".udd3" and ".UDD3" take the UDD3 import; any other name that passed
        // the check above takes the UDD2 import.
        if (Path.GetExtension(openFileDialog1.FileName).ToUpper() == ".UDD3")
          udd.ImportUDD3_UD(openFileDialog1.FileName, _StapelManager, out strInfo);
        else
          udd.ImportUDD2_UD(openFileDialog1.FileName, _StapelManager, out strInfo);

        // The import's information text is shown only when it is not empty.
        if (!String.IsNullOrEmpty(strInfo))
          MessageBox.Show(strInfo, "UDD Import");

        if (Directory.Exists(uidDir))
        {
          try
          {
            Directory.Delete(uidDir, true);
          }
          catch (Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// Each parameterless export entry point here calls the matching overload with null.
    /// </summary>
    public void ExportXML()
    {
      ExportXML(null);
    }

		public void ExportXMLV2()
		{
			ExportXMLV2(null);
		}

	  public void ExportXMLV3()
		{
			ExportXMLV3(null);
		}

    public void ExportXML_VALLERA()
    {
      ExportXML_VALLERA(null);
    }

	  public void ExportXMLV5()
	  {
		  ExportXMLV5(null);
	  }

	  public void ExportXMLV6() {
		  ExportXMLV6(null);
	  }

	  public void ExportXMLV7() {
		  ExportXMLV7(null);
	  }

	  public void ExportXMLV8() {
		  ExportXMLV8(null);
	  }

	  public void ExportXMLV9() {
		  ExportXMLV9(null);
	  }

    public void ExportXMLV10()
    {
      ExportXMLV10(null);
    }

    public void ExportXMLV11()
    {
      ExportXMLV11(null);
    }

    public void ExportXMLV12()
    {
      ExportXMLV12(null);
    }

    /// <summary>
    /// Exports the current stack's goods-receipt data as CSV and shows the report. On failure, the
    /// error message is appended below the report and shown as a warning. Does nothing without a
    /// stack manager or a current stack.
    /// </summary>
    public void ExportWareneingangCSV()
    {
      if (_StapelManager == null)
        return;
      CStack stack = _StapelManager.GetCurrentStack();
      if (stack == null)
        return;

      CExportCSV_Wareneingang csv = new CExportCSV_Wareneingang(this._StapelManager.MandantContext);
      if (csv.ExpStapel(stack))
      {
				string strForm = csv.GetReport();
				string strCaption = String.Format("{0} Export Wareneingang", Application.ProductName);
				MessageBox.Show(strForm, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
      {
        string strForm = csv.GetReport() + System.Environment.NewLine + csv.ErrorMessage;
				string strCaption = String.Format("{0} Export Wareneingang", Application.ProductName);
				MessageBox.Show(strForm, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    public void SetNextSettings()
    {
      DlgNextDoc dlg = new DlgNextDoc(_UserContext, Modul);
      dlg.ShowDialog();
    }

    /// <summary>
    /// These selection helpers return false, or null for the getters, when no doc manager is
    /// assigned; otherwise they return the doc manager's result.
    /// </summary>
    public bool SetSelectedDocs(List<string> strlDocIDs, bool bAddToCurrentSelection)
    {
      return _UADocManager == null ? false : _UADocManager.SetSelectedDocs(strlDocIDs, bAddToCurrentSelection);
    }

    public bool SetSelectedFolder(List<string> strlFolderIDs, bool bAddToCurrentSelection)
    {
      return _UADocManager == null ? false : _UADocManager.SetSelectedFolder(strlFolderIDs, bAddToCurrentSelection);
    }

    public bool SetSelectedPages(List<string> strlPageIDs, bool bAddToCurrentSelection)
    {
      return _UADocManager == null ? false : _UADocManager.SetSelectedPages(strlPageIDs, bAddToCurrentSelection);
    }

    public string[] GetSelectedDocIDs()
    {
      return _UADocManager == null ? null : _UADocManager.GetSelectedDocIDs();
    }

    public string[] GetSelectedFolderIDs()
    {
      return _UADocManager == null ? null : _UADocManager.GetSelectedFolderIDs();
    }

    public string[] GetSelectedPageIDs()
    {
      return _UADocManager == null ? null : _UADocManager.GetSelectedPageIDs();
    }
    #endregion

    #region OTRUNTIMEVERSION

    /// <summary>
    /// Reads the VER key of the UC section from the Bririvan ini file, with "0.0.0" as the default.
    /// The Version constructor throws if the stored text is not a valid version string.
    /// </summary>
    public override Version GetVersion()
    {
      string path = UAManagement.Helpers.CHelpFunctions.GetBririvanIniPath();
      string ver = UAManagement.Helpers.CHelpFunctions.GetValueFromBririvanIni("VER", "UC", "0.0.0", path);
      return new Version(ver);
    }

    #endregion VersionOT
  }

  #endregion UC-Instanz
}
