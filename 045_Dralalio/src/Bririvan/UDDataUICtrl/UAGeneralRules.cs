/*
 * A WinForms control that puts two rule managers on one tab control, client (Mandant) rules on the
 * first tab and global rules on the second, and keeps their rule masks and page display in step
 * with the current context. Start hides the tabs that the system settings do not allow and
 * subscribes to client changes. Client changes, tab switches and re-enabling all run
 * UpdateAllData, which reloads both masks and then passes the stored document and page IDs to
 * whichever manager is drawing. Viewer, ActiveDesignTool and StapelManager are forwarded to both
 * managers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using common_cs;
using Dralalio.UACommonUD;
using UARegel;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public class UAGeneralRules : common_cs.UVComponent, IDataUITab, IUpdatable, IExternFibuProperty, IStackManagerProperty
    {
        /// <summary>
        /// Page ID of the shown page. While it is null or empty, both mask updates clear the rule
        /// masks.
        /// </summary>
        private string _PageUID;
        /// <summary>
        /// Document ID stored by OnDocumentSelected and passed to UpdatePage together with the page
        /// ID.
        /// </summary>
        private string _DocUID;

        public UAGeneralRules()
            : base(new List<LicenseModel> { LicenseModel.BM })
        {
            InitializeComponent();

            // Runs after InitializeComponent, so this font replaces whatever the designer code
            // set.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private IExternFibu _ExternFibu = null;
        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set { _ExternFibu = value; }
        }

        /// <summary>
        /// Reads true if either manager has its design tool active. Writing sets both managers.
        /// </summary>
        public bool ActiveDesignTool
        {
            get
            {
                return udGlbRuleManager1.ActiveDesignTool || uaMandRuleManager1.ActiveDesignTool;
            }
            set
            {
                udGlbRuleManager1.ActiveDesignTool = value;
                uaMandRuleManager1.ActiveDesignTool = value;
            }
        }
        /// <summary>
        /// The getter reads only the global manager, while the setter sets both managers.
        /// UpdateMandRuleMask's null check therefore looks at the global manager's viewer.
        /// </summary>
        public UAGdViewer Viewer
        {
            get
            {
                return udGlbRuleManager1.Viewer;
            }
            set
            {
                udGlbRuleManager1.Viewer = value;
                uaMandRuleManager1.Viewer = value;
            }
        }

        /// <summary>
        /// Stores the value and forwards it to each manager that exists.
        /// </summary>
        private CStackManager _stapelManager = null;
        public CStackManager StapelManager
        {
            get { return _stapelManager; }
            set
            {
                _stapelManager = value;
                if (udGlbRuleManager1 != null)
                    udGlbRuleManager1.StapelManager = value;
                if (uaMandRuleManager1 != null)
                    uaMandRuleManager1.StapelManager = value;
            }
        }

        public UARuleManager GlbRuleManager
        {
            get
            {
                return udGlbRuleManager1;
            }
        }
        public UARuleManager MandRuleManager
        {
            get
            {
                return uaMandRuleManager1;
            }
        }

        /// <summary>
        /// Tabs[0] is the Mandant tab and Tabs[1] the Global tab, following the AddRange order in
        /// InitializeComponent. SetContext is called only for a manager whose tab stays visible. If
        /// both are hidden, the tab keyed "Alg. Regeln" in the grandparent is hidden too; this
        /// needs Parent.Parent to be an UltraTabControl, or the cast throws.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            Context.MandantContext.MandantChanged += new EventHandler<EventArgs>(MandantContext_MandantChanged);

            if (!Context.SystemContext.Data.EditingGlobalRules)
            {
                ultraTabControl1.Tabs[1].Visible = false;
            }
            else
            {
                udGlbRuleManager1.SetContext(UniarchModul.None, Context.SystemContext, Context.UserContext, Context.MandantContext);
            }

            if (!Context.SystemContext.Data.EditingGlobalMandRules)
            {
                ultraTabControl1.Tabs[0].Visible = false;
            }
            else
            {
                uaMandRuleManager1.SetContext(UniarchModul.None, Context.SystemContext, Context.UserContext, Context.MandantContext);
            }

            if (!Context.SystemContext.Data.EditingGlobalRules &&
                !Context.SystemContext.Data.EditingGlobalMandRules)
                ((Infragistics.Win.UltraWinTabControl.UltraTabControl)this.Parent.Parent).Tabs["Alg. Regeln"].Visible = false;
        }

        void MandantContext_MandantChanged(object sender, EventArgs e)
        {
            UpdateAllData();
        }

        /// <summary>
        /// Reloads the masks only. Page managers get the new document ID on the next UpdatePageUID.
        /// </summary>
        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            _DocUID = args.SelectedDocUID;
            UpdateMaskData();
        }

        /// <summary>
        /// A tab switch changes which manager gets DrawRuleOnImage, so a full refresh sends the
        /// page to the newly active one.
        /// </summary>
        private void ultraTabControl2_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            UpdateAllData();
        }

        public void UpdateMaskData()
        {
            UpdateMandRuleMask();
            UpdateGlbRuleMask();
        }
        /// <summary>
        /// Masks must load first, because they set the DrawRuleOnImage flags that UpdatePageUID
        /// checks.
        /// </summary>
        public void UpdateAllData()
        {
            UpdateMaskData();
            UpdatePageUID(PageUID);
        }
        private void UpdateMandRuleMask()
        {
            // Returns before DrawRuleOnImage or RuleMask is touched, so both keep their previous
            // values.
            if (Viewer == null) return;

            // Stays false unless this control sits on a tab page whose tab is active, so a hidden
            // host never draws.
            bool isTabActive = false;
            if (Parent is Infragistics.Win.UltraWinTabControl.UltraTabPageControl)
                isTabActive = (Parent as Infragistics.Win.UltraWinTabControl.UltraTabPageControl).Tab.Active;

            // The tab control has only one active tab, so at most one manager draws at a time.
            uaMandRuleManager1.DrawRuleOnImage = ultraTabControl1.ActiveTab == _MandRuleTabPageCtrl.Tab && isTabActive;

            // Clears the mask if any condition fails: not registered, not drawing, no page, client
            // number -1, no user context, QS license, or client rule editing turned off.
            if (!SuccessfullRegistered ||
                !uaMandRuleManager1.DrawRuleOnImage ||
                string.IsNullOrEmpty(_PageUID) ||
                Context.MandantContext.Data.MandantNr == -1 ||
                Context.UserContext == null || Context.UserContext.LicModel == LicenseModel.QS ||
                !Context.SystemContext.Data.EditingGlobalMandRules)
            {
                uaMandRuleManager1.RuleMask = null;
            }
            else
            {
                Mask newMask = null;
                // The mask is keyed by user abbreviation, client number, Kanzlei, GlbBetriebNr and
                // Fibu.
                UAManagement.BoolResult result = Mask.LoadOrCreateMandGlbMask(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel, Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, Context.MandantContext.Data.GlbBetriebNr, Context.SystemContext.Data.Fibu, true, out newMask);
                if (result.Result)
                {
                    uaMandRuleManager1.RuleMask = newMask;
                }
                else
                {
                    uaMandRuleManager1.RuleMask = null;
                    // A message box appears only if the error has non-empty text. Otherwise the
                    // failure only shows as a cleared mask.
                    string msg = result.Error?.ErrorMsg;
                    if (!String.IsNullOrEmpty(msg))
                        MessageBox.Show(msg, "Regelmanager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Same flow as UpdateMandRuleMask, but with no viewer or client number check, and a mask
        /// keyed only by user and Fibu.
        /// </summary>
        private void UpdateGlbRuleMask()
        {
            bool isTabActive = false;
            if (Parent is Infragistics.Win.UltraWinTabControl.UltraTabPageControl)
                isTabActive = (Parent as Infragistics.Win.UltraWinTabControl.UltraTabPageControl).Tab.Active;

            udGlbRuleManager1.DrawRuleOnImage = ultraTabControl1.ActiveTab == _GlbRuleTabPageCtrl.Tab && isTabActive;

            if (!SuccessfullRegistered ||
                !udGlbRuleManager1.DrawRuleOnImage ||
                string.IsNullOrEmpty(_PageUID) ||
                Context.UserContext == null || Context.UserContext.LicModel == LicenseModel.QS ||
                !Context.SystemContext.Data.EditingGlobalRules)
            {
                udGlbRuleManager1.RuleMask = null;
            }
            else
            {
                Mask newMask = null;
                UAManagement.BoolResult result = Mask.LoadOrCreateGlbMask(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel, Context.SystemContext.Data.Fibu, true, out newMask);
                if (result.Result)
                {
                    udGlbRuleManager1.RuleMask = newMask;
                }
                else
                {
                    udGlbRuleManager1.RuleMask = null;
                    string msg = result.Error?.ErrorMsg;
                    if (!String.IsNullOrEmpty(msg))
                        MessageBox.Show(msg, "Regelmanager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Stores the page ID and forwards the document and page IDs only to managers that are
        /// drawing. Example: with the Mandant tab and the host tab both active, only
        /// uaMandRuleManager1 gets UpdatePage, and the global manager keeps its old page.
        /// </summary>
        public void UpdatePageUID(string pageUID)
        {
            _PageUID = pageUID;
            if (udGlbRuleManager1.DrawRuleOnImage)
                udGlbRuleManager1.UpdatePage(DocUID, PageUID);
            if (uaMandRuleManager1.DrawRuleOnImage)
                uaMandRuleManager1.UpdatePage(DocUID, PageUID);
        }
        /// <summary>
        /// Refreshes only on becoming enabled while visible. Disabling leaves the masks as they
        /// are.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Visible && Enabled)
                UpdateAllData();
        }

        /// <summary>
        /// The setter only stores the value. The managers see it after UpdatePageUID or
        /// UpdateAllData, and the mask checks need it to be non-empty.
        /// </summary>
        public string PageUID
        {
            get { return _PageUID; }
            set { _PageUID = value; }
        }
        public string DocUID
        {
            get { return _DocUID; }
            set { _DocUID = value; }
        }

        #region Component Designer generierter Code

        /// <summary>
        /// Component zur Unterstützung des Designers - nicht mit dem Code-Editor bearbeiten.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Die benutzten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base class cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._MandRuleTabPageCtrl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.uaMandRuleManager1 = new UARegel.UAMandRuleManager();
            this._GlbRuleTabPageCtrl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.udGlbRuleManager1 = new UARegel.UDGlbRuleManager();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._MandRuleTabPageCtrl.SuspendLayout();
            this._GlbRuleTabPageCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _MandRuleTabPageCtrl
            // 
            this._MandRuleTabPageCtrl.Controls.Add(this.uaMandRuleManager1);
            this._MandRuleTabPageCtrl.Location = new System.Drawing.Point(1, 23);
            this._MandRuleTabPageCtrl.Name = "_MandRuleTabPageCtrl";
            this._MandRuleTabPageCtrl.Size = new System.Drawing.Size(284, 477);
            // 
            // uaMandRuleManager1
            // 
            this.uaMandRuleManager1.ActiveDesignTool = true;
            this.uaMandRuleManager1.AutoScroll = true;
            this.uaMandRuleManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uaMandRuleManager1.DrawRuleOnImage = false;
            this.uaMandRuleManager1.Location = new System.Drawing.Point(0, 0);
            this.uaMandRuleManager1.Modul = common_cs.UniarchModul.Bririvan;
            this.uaMandRuleManager1.Name = "uaMandRuleManager1";
            this.uaMandRuleManager1.RuleMask = null;
            this.uaMandRuleManager1.Size = new System.Drawing.Size(284, 477);
            this.uaMandRuleManager1.StapelManager = null;
            this.uaMandRuleManager1.TabIndex = 0;
            this.uaMandRuleManager1.Viewer = null;
            // 
            // _GlbRuleTabPageCtrl
            // 
            this._GlbRuleTabPageCtrl.Controls.Add(this.udGlbRuleManager1);
            this._GlbRuleTabPageCtrl.Location = new System.Drawing.Point(-10000, -10000);
            this._GlbRuleTabPageCtrl.Name = "_GlbRuleTabPageCtrl";
            this._GlbRuleTabPageCtrl.Size = new System.Drawing.Size(284, 477);
            // 
            // udGlbRuleManager1
            // 
            this.udGlbRuleManager1.ActiveDesignTool = true;
            this.udGlbRuleManager1.AutoScroll = true;
            this.udGlbRuleManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.udGlbRuleManager1.DrawRuleOnImage = false;
            this.udGlbRuleManager1.Location = new System.Drawing.Point(0, 0);
            this.udGlbRuleManager1.Modul = common_cs.UniarchModul.Bririvan;
            this.udGlbRuleManager1.Name = "udGlbRuleManager1";
            this.udGlbRuleManager1.RuleMask = null;
            this.udGlbRuleManager1.Size = new System.Drawing.Size(284, 477);
            this.udGlbRuleManager1.StapelManager = null;
            this.udGlbRuleManager1.TabIndex = 0;
            this.udGlbRuleManager1.Viewer = null;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.AllowTabClosing = false;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage2);
            this.ultraTabControl1.Controls.Add(this._MandRuleTabPageCtrl);
            this.ultraTabControl1.Controls.Add(this._GlbRuleTabPageCtrl);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl1.Size = new System.Drawing.Size(288, 503);
            this.ultraTabControl1.TabIndex = 3;
            ultraTab1.TabPage = this._MandRuleTabPageCtrl;
            ultraTab1.Text = "Mandant";
            ultraTab2.TabPage = this._GlbRuleTabPageCtrl;
            ultraTab2.Text = "Global";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.Tag = "Alg. Regeln";
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl2_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(284, 477);
            // 
            // UAGeneralRules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "UAGeneralRules";
            this.Size = new System.Drawing.Size(288, 503);
            this._MandRuleTabPageCtrl.ResumeLayout(false);
            this._GlbRuleTabPageCtrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Its Tag "Alg. Regeln" matches the key Start uses to hide the host tab in the
        /// grandparent.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _MandRuleTabPageCtrl;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _GlbRuleTabPageCtrl;
        /// <summary>
        /// Client rule manager on the Mandant tab, index 0.
        /// </summary>
        private UARegel.UAMandRuleManager uaMandRuleManager1;
        /// <summary>
        /// Global rule manager on the Global tab, index 1.
        /// </summary>
        private UARegel.UDGlbRuleManager udGlbRuleManager1;

    }
}
