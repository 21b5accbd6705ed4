/*
 * Defines the MDI child forms of a document viewer: a stapled-document viewer window, a job list,
 * a published-documents browser and a journal window. HeftViewWnd holds references to sibling
 * windows and shared state that its creator passes in through InitializeExternView or the
 * Set/Reset methods; on activation it asks those siblings to select the row for m_strDocUID. When
 * a HeftViewWnd built with the flag true is closed, it disposes itself and builds a replacement
 * built with false. It re-registers the replacement in the shared dictionary of open documents and
 * moves the replacement's tab according to the user's VIEW_TREFFER setting. The other three forms
 * each host one docked control laid out in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinTree;

using UVApplicationClient;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.Workflow;
using Dralalio.Search.SearchReport;
using UAManagement.AuditTrail;
using Dralalio.UACommon;
using common_cs.Reporter;
using common_cs.BarcodeEnums;

using SearchReportCtrl;
using SearchReportCtrl.JobLib;
using SearchReportCtrl.ViewTreeNodes;
using Dralalio.UACommonUD;

using DocViewerCtrl = Dralalio.Viewer.Controls.DocViewerCtrl;




namespace UAView
{
  /// <summary>
  /// Hosts one DocViewer that fills the form; the windows, contexts, MDI manager and dictionary
  /// referenced below are created elsewhere and only stored here.
  /// </summary>
  public class HeftViewWnd : Form
  {
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Form m_uaview = null;
    private UltraTabbedMdiManager     m_mdiManager = null;
    /// <summary>
    /// Shared with the creator; maps a document ID to the form showing it, and FormClosed swaps the
    /// closing form's entry for its replacement.
    /// </summary>
    private Dictionary<string, System.Windows.Forms.Form> m_dicOffeneHeftungen = null;
    /// <summary>
    /// When true, closing this form builds a replacement constructed with false; a false form
    /// closes without a replacement, so the swap happens once per chain.
    /// </summary>
    private Boolean bExternOrIntern = false;
    private SearchReportWnd           m_searchReportWnd = null;
    private JournalWnd                _JournalWnd = null;
    private SEPAJournalWnd            _SEPAJournalWnd = null;
    private PublishedDocsWnd          _publishedDocsWnd = null;

    private WiedervorlagenWnd  _WiedervorlagenWnd = null;

    /// <summary>
    /// UID that Activated passes to the search report, journal and SEPA journal; FormClosed sets
    /// the replacement's value from the viewer's StrHeftID.
    /// </summary>
    public string m_strDocUID = null;

    /// <summary>
    /// When true, Activated leaves the search report's selection alone; the two flags below do the
    /// same for the journal and SEPA journal.
    /// </summary>
    private Boolean _bSkipSearchReportActivation = false;

    Dralalio.Context.CSystemContext _SystemContext = null;
    Dralalio.Context.CUserContext   _UserContext   = null;

    /// <summary>
    /// Logs the flag only when CReport.bLogging is set, builds the designer controls, then stores
    /// the flag that FormClosed checks.
    /// </summary>
    public HeftViewWnd(Boolean ExternOrIntern)
    {
      //LOGGING
      CReport.LogStatus @__status = delegate(string message)
      {
        CReport.ReportStatus(message);
      };
      //LOGGING
      if (CReport.bLogging)
        __status(string.Format("HeftViewWnd - ExternOrIntern : {0}", ExternOrIntern));

      InitializeComponent();
      bExternOrIntern = ExternOrIntern;
    }


    public bool SkipSearchReportActivation
    {
      set { _bSkipSearchReportActivation = value; }
      get { return _bSkipSearchReportActivation; }
    }


    Boolean _bSkipJournalActivatio = false;
    public bool SkipJournalActivatio
    {
      set { _bSkipJournalActivatio = value; }
      get { return _bSkipJournalActivatio; }
    }

    Boolean _bSkipSEPAJournalActivation = false;
    public bool SkipSEPAJournalActivation
    {
      set { _bSkipSEPAJournalActivation = value; }
      get { return _bSkipSEPAJournalActivation; }
    }

    /// <summary>
    /// Short overload: stores only the contexts, host form, MDI manager, dictionary and search
    /// report; the journal, SEPA journal, published-docs and Wiedervorlagen references keep their
    /// current values (null unless a setter ran).
    /// </summary>
    public void InitializeExternView(CSystemContext systemContext,
                                     CUserContext   userContext,
                                     System.Windows.Forms.Form uaview,
                                     UltraTabbedMdiManager     mdiManager,
                                     Dictionary<string, System.Windows.Forms.Form> dicOffeneHeftungen,
                                     SearchReportWnd           searchReportWnd)
    {
      //LOGGING
      CReport.LogStatus @__status = delegate(string message)
      {
        CReport.ReportStatus(message);
      };
      //LOGGING
      if (CReport.bLogging)
        __status(string.Format("HeftViewWnd - InitializeExternView"));

      _SystemContext = systemContext;
      _UserContext   = userContext;
      m_uaview = uaview;
      m_mdiManager = mdiManager;
      m_dicOffeneHeftungen = dicOffeneHeftungen;
      m_searchReportWnd = searchReportWnd;
    }

    /// <summary>
    /// Full overload; FormClosed uses it to hand every reference on to the replacement window.
    /// </summary>
    public void InitializeExternView(CSystemContext systemContext,
                                     CUserContext   userContext,
                                     System.Windows.Forms.Form uaview,
                                     UltraTabbedMdiManager      mdiManager,
                                     Dictionary<string, System.Windows.Forms.Form> dicOffeneHeftungen,
                                     SearchReportWnd            searchReportWnd,
                                     JournalWnd                 journalWnd,
                                     SEPAJournalWnd             sepaJournalWnd,
                                     PublishedDocsWnd           publishedDocsWnd,
                                     WiedervorlagenWnd          WiedervorlagenWndIn)
    {
      //LOGGING
      CReport.LogStatus @__status = delegate(string message)
      {
        CReport.ReportStatus(message);
      };
      //LOGGING
      if (CReport.bLogging)
        __status(string.Format("HeftViewWnd - InitializeExternView"));

      _SystemContext = systemContext;
      _UserContext   = userContext;
      m_uaview             = uaview;
      m_mdiManager         = mdiManager;
      m_dicOffeneHeftungen = dicOffeneHeftungen;
      m_searchReportWnd    = searchReportWnd;
      _JournalWnd          = journalWnd;
      _SEPAJournalWnd      = sepaJournalWnd;
      _publishedDocsWnd    = publishedDocsWnd;
      _WiedervorlagenWnd   = WiedervorlagenWndIn;
    }

    /// <summary>
    /// The Set/Reset pairs let the host attach or detach sibling windows later; after a Reset,
    /// Activated skips that window through its null checks.
    /// </summary>
    public void SetJournalWnd(JournalWnd journalWnd)
    {
      _JournalWnd = journalWnd;
    }

    public void ResetJournalWnd()
    {
      _JournalWnd = null;
    }

    public void SetSepaJournalWnd(SEPAJournalWnd sepaJournalWnd)
    {
      _SEPAJournalWnd = sepaJournalWnd;
    }

    public void SetPublishedDocsWnd(PublishedDocsWnd publishedDocsWnd)
    {
      _publishedDocsWnd = publishedDocsWnd;
    }

    public void ResetPublishedDocsWnd()
    {
      _publishedDocsWnd = null;
    }

    public void SetWiedervorlagenWnd(WiedervorlagenWnd WiedervorlagenWndIn)
    {
      _WiedervorlagenWnd = WiedervorlagenWndIn;
    }

    public void ResetWiedervorlagenWnd()
    {
      _WiedervorlagenWnd = null;
    }


    public void ResetSepaJournalWnd()
    {
      _SEPAJournalWnd = null;
    }


    /// <summary>
    /// Runs only for a form built with the flag true. It rebuilds the viewer in a fresh form with
    /// the same document, replaces this form in the dictionary and positions the new tab.
    /// </summary>
    private void HeftViewWnd_FormClosed(object sender, FormClosedEventArgs e)
    {
      //LOGGING
      CReport.LogStatus @__status = delegate(string message)
      {
        CReport.ReportStatus(message);
      };
      //LOGGING
      if (CReport.bLogging)
        __status(string.Format("HeftViewWnd_FormClosed - ExternOrIntern : {0}", bExternOrIntern));

      // we have to open a new form
      if (bExternOrIntern == true)
      {
        HeftViewWnd newheftungswnd = new HeftViewWnd(false);

        // References and the document ID are copied into locals before Dispose so they can be
        // passed to the replacement.
        Dralalio.Context.CSystemContext systemContext    = _SystemContext;
        Dralalio.Context.CUserContext   userContext      = _UserContext;
        UltraTabbedMdiManager            mdiManager       = m_mdiManager;
        Dictionary<string, Form>         dicOffeneHeftungen = m_dicOffeneHeftungen;
        SearchReportWnd                  searchReportWnd  = m_searchReportWnd;
        JournalWnd                       journalWnd       = _JournalWnd;
        System.Windows.Forms.Form        uaview           = m_uaview;
        string                           heftungsID       = ucHeftungsViewer1.StrHeftID;

        // Releases this form, then forces a full collection and waits for finalizers before the
        // replacement is configured and shown.
        Dispose();
        GC.Collect();
        GC.WaitForPendingFinalizers();

        
        newheftungswnd.Text = "Heftung";
        newheftungswnd.m_strDocUID = heftungsID;
        // Passes null for the host form, so the replacement's m_uaview stays null; it gets its MDI
        // parent directly a few lines below. The SEPA, published-docs and Wiedervorlagen
        // references are read from this form's fields.
        newheftungswnd.InitializeExternView(systemContext, userContext, null, mdiManager, dicOffeneHeftungen, searchReportWnd, journalWnd, _SEPAJournalWnd, _publishedDocsWnd, _WiedervorlagenWnd);

        // we have to set the context
        newheftungswnd.ucHeftungsViewer1.SetContext(common_cs.UniarchModul.Viewer, systemContext, userContext);
        // The replacement viewer runs as the Viewer module, with the annotation window, picture
        // tool strip and save tool hidden.
        newheftungswnd.ucHeftungsViewer1.AnnotationWindowVisible = false;
        newheftungswnd.ucHeftungsViewer1.DocView.ShowPictureToolStrip = false;
        newheftungswnd.ucHeftungsViewer1.DocView.ToolSaveVisibility   = false;

        newheftungswnd.MdiParent = uaview;

        // VIEW_TREFFER selects placement below: "M", "O" and "I" each move the tab; null or any
        // other value leaves it where the MDI manager put it.
        string strViewTree = userContext.Data.VIEW_TREFFER;

        // BeginUpdate batches the show, document load and tab moves until EndUpdate at the end of
        // this branch.
        mdiManager.BeginUpdate();
        newheftungswnd.Show();
        newheftungswnd.ucHeftungsViewer1.ShowDoc(heftungsID);
        // The entry is replaced only when the ID is already present; an ID that is missing is not
        // added.
        if (dicOffeneHeftungen.ContainsKey(heftungsID) == true)
        {
          dicOffeneHeftungen.Remove(heftungsID);
          dicOffeneHeftungen.Add(heftungsID, newheftungswnd);
        }

        // Placement only happens when more than one tab group exists; with a single group the new
        // tab stays in it.
        if (mdiManager.TabGroups.Count > 1)
        {
          DocViewerHelper htemp = new DocViewerHelper(mdiManager);
          // Viewer tabs are collected in the group keyed "heftgroup"; the lookup gives null before
          // such a group exists.
          MdiTabGroup group = htemp.GetGroupFromKey("heftgroup");
          MdiTab newTab = htemp.GetMdiTabFromForm(newheftungswnd);

          // All placement is skipped once the search report window has been disposed.
          if (searchReportWnd.IsDisposed == false)
          {
            if (strViewTree != null)
            {
              // Example: with two groups and no "heftgroup", "M" moves the tab into a new group
              // placed after group 0 with vertical orientation, and that group is then keyed
              // "heftgroup". A later replacement finds it and just moves into it.
              if (strViewTree == "M")
              {
                if (group == null)
                {
                  group = newTab.MoveToNewGroup(mdiManager.TabGroups[0], RelativePosition.After, Orientation.Vertical);
                }
                else
                {
                  newTab.MoveToGroup(group);

                  // Drops the dictionary entry for the ID only when it points to a form other than
                  // the replacement.
                  if (dicOffeneHeftungen.ContainsKey(ucHeftungsViewer1.StrHeftID) == true && dicOffeneHeftungen[ucHeftungsViewer1.StrHeftID] != newheftungswnd)
                  {
                    dicOffeneHeftungen.Remove(ucHeftungsViewer1.StrHeftID);
                  }
                }
              }
              else if (strViewTree == "O")
              {
                if (group == null)
                {
                  // "O" does the same as "M", but the new group uses horizontal orientation.
                  group = newTab.MoveToNewGroup(mdiManager.TabGroups[0], RelativePosition.After, Orientation.Horizontal);
                }
                else
                {
                  newTab.MoveToGroup(group);

                  if (dicOffeneHeftungen.ContainsKey(ucHeftungsViewer1.StrHeftID) == true && dicOffeneHeftungen[ucHeftungsViewer1.StrHeftID] != newheftungswnd)
                  {
                    dicOffeneHeftungen.Remove(ucHeftungsViewer1.StrHeftID);
                  }
                }
              }
              else if (strViewTree == "I")
              {
                // "I" moves the tab into the last group; the group from the lookup is not changed,
                // so it is only re-keyed if it already existed.
                newTab.MoveToGroup(MdiTabGroupPosition.Last);
                if (dicOffeneHeftungen.ContainsKey(ucHeftungsViewer1.StrHeftID) == true && dicOffeneHeftungen[ucHeftungsViewer1.StrHeftID] != newheftungswnd)
                  dicOffeneHeftungen.Remove(ucHeftungsViewer1.StrHeftID);
              }
            }

            // Keys the group so the next replacement's lookup finds it.
            if (group != null)
            {
              group.Key = "heftgroup";
            }
          }
        }

        (uaview as MainView).SetTrefLstBoundsFromIni();

        // Closes the BeginUpdate started above so the MDI manager applies the changes.
        mdiManager.EndUpdate();
        //LOGGING
        if (CReport.bLogging)
          __status(string.Format("HeftViewWnd_FormClosed - Leave"));
      }
    }

    /// <summary>
    /// Syncs selection in the sibling windows to m_strDocUID whenever this form gains focus. Each
    /// window is touched only if its reference is non-null and its skip flag is false.
    /// </summary>
    private void HeftViewWnd_Activated(object sender, EventArgs e)
    {
      // das eigentliche Fenster !

      if ((m_searchReportWnd != null) && (_bSkipSearchReportActivation == false) )
      {
        m_searchReportWnd.searchReport.ActivateSelectedUID(m_strDocUID);
      }

      if (_JournalWnd != null)
      {
        if (_JournalWnd._uaJouralCtrl1 != null)
        {
          if (_bSkipJournalActivatio == false)
          {
            _JournalWnd._uaJouralCtrl1.ClearSelected();
            // The journal selection is cleared first; a negative row means the UID was not found,
            // so the selection stays empty. The SEPA block below follows the same steps.
            int row = _JournalWnd._uaJouralCtrl1.ActivateSelectedUID(m_strDocUID);
            if (row >= 0)
            {
              _JournalWnd._uaJouralCtrl1.AddSelectedRow(row);
            }
          }
        }
      }
      if (_SEPAJournalWnd != null)
      {
        if (_SEPAJournalWnd._uvSEPAJournalCtrl1 != null)
        {
          if (_bSkipSEPAJournalActivation == false)
          { 

            _SEPAJournalWnd._uvSEPAJournalCtrl1.ClearSelected();
            int row = _SEPAJournalWnd._uvSEPAJournalCtrl1.ActivateSelectedUID(m_strDocUID);
            if (row >= 0)
            {
              _SEPAJournalWnd._uvSEPAJournalCtrl1.AddSelectedRow(row);
            }
          }
        }
      }
    }


    /// <summary>
    /// Disposes the designer container when disposing explicitly, then lets Form release the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Wind."Designe" generierter Code
    /// <summary>
    /// Lays out the viewer docked to fill the form, with a grayscale bitonal filter, edit mode off,
    /// annotation printing and empty path strings. It also wires the Activated and FormClosed
    /// handlers.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeftViewWnd));
      this.ucHeftungsViewer1 = new Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer();
      this.SuspendLayout();
      // 
      // ucHeftungsViewer1
      // 
      this.ucHeftungsViewer1.AllowDrop = true;
      this.ucHeftungsViewer1.BitonalFilter = Dralalio.Common.Bitonal.GRAYSCALE;
      this.ucHeftungsViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucHeftungsViewer1.IsEditMode = false;
      this.ucHeftungsViewer1.Location = new System.Drawing.Point(0, 0);
      this.ucHeftungsViewer1.Name = "ucHeftungsViewer1";
      this.ucHeftungsViewer1.HeftCount = 0;
      this.ucHeftungsViewer1.OpenStaplingExternal = false;
      this.ucHeftungsViewer1.PrintFilter = Dralalio.Common.PrintingModus.ANNOTATIONS;
      this.ucHeftungsViewer1.Size = new System.Drawing.Size(297, 266);
      this.ucHeftungsViewer1.StrAnnPath = "";
      this.ucHeftungsViewer1.StrDokPath = "";
      this.ucHeftungsViewer1.StrHeftID = "";
      this.ucHeftungsViewer1.StrHeftRootDir = "";
      this.ucHeftungsViewer1.StrThmbPath = "";
      this.ucHeftungsViewer1.StrTxtPath = "";
      this.ucHeftungsViewer1.TabIndex = 0;
      // 
      // HeftViewWnd
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(297, 266);
      this.Controls.Add(this.ucHeftungsViewer1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "HeftViewWnd";
      this.Text = "HeftViewWnd";
      this.Activated += new System.EventHandler(this.HeftViewWnd_Activated);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HeftViewWnd_FormClosed);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Public so the host and FormClosed can set context, properties and the shown document on the
    /// viewer directly.
    /// </summary>
    public Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer ucHeftungsViewer1;
  }




  /// <summary>
  /// Hosts a single job archive control set to the UAView module, docked to fill the form and
  /// titled "Jobliste".
  /// </summary>
  public class JobArchivViewWnd : Form
  {
    private System.ComponentModel.IContainer components = null;

    public JobArchivViewWnd()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Wind."Designe" generierter Code
    private void InitializeComponent()
    {
      this.JobArchivCtrl1 = new SearchReportCtrl.UAJobArchivCtrl();
      this.SuspendLayout();
      // 
      // JobArchivCtrl1
      // 
      this.JobArchivCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.JobArchivCtrl1.Location = new System.Drawing.Point(0, 0);
      this.JobArchivCtrl1.Modul = common_cs.UniarchModul.UAView;
      this.JobArchivCtrl1.Name = "JobArchivCtrl1";
      this.JobArchivCtrl1.Size = new System.Drawing.Size(1006, 468);
      this.JobArchivCtrl1.TabIndex = 0;
      // 
      // JobArchivViewWnd
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1006, 468);
      this.Controls.Add(this.JobArchivCtrl1);
      this.Name = "JobArchivViewWnd";
      this.Text = "Jobliste";
      this.ResumeLayout(false);

    }
    #endregion

    public SearchReportCtrl.UAJobArchivCtrl JobArchivCtrl1;
  }




  /// <summary>
  /// Hosts a PublishedDocsCtrl filling the form, plus a data source owned by the components
  /// container.
  /// </summary>
  public class PublishedDocsWnd : Form
  {
    private System.ComponentModel.IContainer components;
    private SearchReportCtrl.PublishedDocsCtrl publishedDocsCtrl1;
    private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;

    /// <summary>
    /// Ein Browser für veröffentlichte Dokumente
    /// </summary>
    public PublishedDocsWnd()
    {
      InitializeComponent();
    }

    private void dtpShowFrom_ValueChanged(object sender, EventArgs e)
    {

    }

    private void label2_Click(object sender, EventArgs e)
    {

    }

    private void label1_Click(object sender, EventArgs e)
    {

    }

    private void dtpShowTo_ValueChanged(object sender, EventArgs e)
    {

    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {

    }

    private void publishedDocsCtrl1_Load(object sender, EventArgs e)
    {

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Designer generierter Code
    /// <summary>
    /// The data source gets one column, "Anzeigefilter", and is created with the components
    /// container, so Dispose releases it. Only the control's Load event is attached here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Anzeigefilter");
      this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
      this.publishedDocsCtrl1 = new SearchReportCtrl.PublishedDocsCtrl();

      ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
      this.SuspendLayout();
      this.ultraDataSource1.Band.Columns.AddRange(new object[] {
            ultraDataColumn1});
      this.publishedDocsCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.publishedDocsCtrl1.Location = new System.Drawing.Point(0, 0);
      this.publishedDocsCtrl1.Name = "publishedDocsCtrl1";
      this.publishedDocsCtrl1.Size = new System.Drawing.Size(595, 301);
      this.publishedDocsCtrl1.TabIndex = 0;
      this.publishedDocsCtrl1.Load += new System.EventHandler(this.publishedDocsCtrl1_Load);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(595, 301);
      this.Controls.Add(this.publishedDocsCtrl1);
      this.MinimumSize = new System.Drawing.Size(416, 100);
      this.Name = "PublishedDocsWnd";
      this.Text = "Dokumentenveröffentlichung";
      ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// The setter replaces only the field; the control already added to Controls stays on the form.
    /// </summary>
    public SearchReportCtrl.PublishedDocsCtrl PublishedDocsCtrl
    {
      get { return this.publishedDocsCtrl1; }
      set { this.publishedDocsCtrl1 = value; }
    }
  }




  /// <summary>
  /// Hosts a journal control that HeftViewWnd reaches through the public field to clear selection
  /// and select rows by UID.
  /// </summary>
  public class JournalWnd : Form
  {
    private System.ComponentModel.IContainer components;

    public UAJournalCtrl _uaJouralCtrl1;

    public JournalWnd()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Designer generierter Code
    /// <summary>
    /// Docks the journal control to fill the form, sets it to the UAView module and titles the form
    /// "Journal".
    /// </summary>
    private void InitializeComponent()
    {
      this._uaJouralCtrl1 = new UAJournalCtrl();
      this.SuspendLayout();
      // 
      // _uaJouralCtrl1
      // 
      this._uaJouralCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this._uaJouralCtrl1.Location = new System.Drawing.Point(0, 0);
      this._uaJouralCtrl1.Modul = common_cs.UniarchModul.UAView;
      this._uaJouralCtrl1.Name = "_uaJouralCtrl1";
      this._uaJouralCtrl1.Size = new System.Drawing.Size(770, 394);
      this._uaJouralCtrl1.TabIndex = 0;
      // 
      // JournalWnd
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(770, 394);
      this.Controls.Add(this._uaJouralCtrl1);
      this.Name = "JournalWnd";
      this.Text = "Journal";
      this.ResumeLayout(false);

    }

    #endregion
  }

}
