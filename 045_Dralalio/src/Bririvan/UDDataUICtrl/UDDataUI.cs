/*
 * Hosts a tab control with pages for data capture, RP, eRP (key "Kosit"), management and general
 * rules, and passes shared state down to the controls on those pages. The ExternFibu and
 * StapelManager setters, and Start's context handoff, walk each page's direct children and hand
 * each matching one the value. In Standard OEM mode, Start hides the tabs behind a recent-mandants
 * control until a mandant is chosen or revived. A selected document is fanned out to IUpdatable
 * children, and the eRP page shows only when a database lookup finds an XRechnung or ZUGFeRD
 * container. Design-tool activation events from three rule managers are re-raised as this
 * control's own events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;

using Infragistics.Win.UltraWinEditors;

using common_cs;
using Dralalio.Context;
using UAManagement;
using UAManagement.Capture;
using UARegel;
using Dralalio.UACommonUD;
using Infragistics.Win.UltraWinTabControl;
using System.Data.Odbc;


namespace Dralalio.Bririvan.UDDataUICtrl
{
    /// <summary>
    /// Implements ISearchNextVisible by handing subscriptions straight to the RP control.
    /// </summary>
    public class UDDataUI : UVComponent, ISearchNextVisible
    {
        /// <summary>
        /// Holds the last document UID set by OnDocumentSelected, or whatever was written through
        /// DocUID.
        /// </summary>
        private string _DocUID;

        private IExternFibu _ExternFibu = null;
        /// <summary>
        /// The setter reaches only the direct children of each tab page, and only when it runs. A
        /// mask loaded later through LoadInputMaskCtrl does not receive the value until it is set
        /// again.
        /// </summary>
        public IExternFibu ExternFibu
        {
            get
            {
                return _ExternFibu;
            }
            set
            {
                _ExternFibu = value;

                foreach (UltraTabPageControl page in ultraTabControl1.Controls)
                {
                    foreach (Object ctrl in page.Controls)
                    {

                        if (ctrl is IExternFibuProperty)
                            (ctrl as IExternFibuProperty).ExternFibu = value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the display Text of the active tab, not its Key, or an empty string when no tab
        /// is active. Text and Key differ for "Kosit" (shown as "eRP") and "Alg. Regeln" (shown as
        /// "Allg. Regeln").
        /// </summary>
        public string GetTabAktiv()
        {
            foreach (UltraTabPageControl page in ultraTabControl1.Controls)
            {
                UltraTab tab = page.Tab;

                if (tab != null)
                {
                    if (tab.Active)
                        return tab.Text;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the active page and returns the sub-tab reported by the first Management control
        /// on it. The result is empty when no tab is active or the page holds no Management. The
        /// foreach casts every child to IDataUITab, so each control on the active page must
        /// implement it.
        /// </summary>
        public string GetSubTabAktiv()
        {
            foreach (UltraTabPageControl page in ultraTabControl1.Controls)
            {
                UltraTab tab = page.Tab;
                if (tab != null)
                {
                    if (tab.Active)
                    {
                        foreach (IDataUITab tabObj in page.Controls)
                        {
                            if (tabObj is ManagementCtrl.Management)
                            {
                                ManagementCtrl.Management management1 = tabObj as ManagementCtrl.Management;
                                string activeTab = management1.GetTabActiv;
                                return activeTab;

                            }

                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Matches a tab by Text or Key and selects it before any sub-tab handling. If the page has
        /// no Management, the loop goes on and the method can return false after the tab is already
        /// selected. For example, ("RP", "") selects RP and returns true, while ("RP", "x") selects
        /// RP and returns false, because that page holds rp1, not a Management.
        /// </summary>
        public bool TrySetVerwaltungTabAktiv(string strTab, string strSubTab)
        {
            foreach (UltraTabPageControl page in ultraTabControl1.Controls)
            {
                UltraTab tab = page.Tab;

                if (tab != null)
                {
                    if (tab.Text.Equals(strTab) || (tab.Key == strTab))
                    {
                        tab.Selected = true;

                        if (string.IsNullOrEmpty(strSubTab))
                            return true;

                        foreach (Object ctrl in page.Controls)
                        {
                            if (ctrl is ManagementCtrl.Management)
                            {
                                ManagementCtrl.Management management1 = ctrl as ManagementCtrl.Management;
                                management1.SetTabActiv = strSubTab;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Works like ExternFibu: stores the value, then pushes it to every direct page child that
        /// implements IStackManagerProperty.
        /// </summary>
        private CStackManager _stapelManager = null;
        public CStackManager StapelManager
        {
            get
            {
                return _stapelManager;
            }
            set
            {
                _stapelManager = value;
                foreach (UltraTabPageControl page in ultraTabControl1.Controls)
                {
                    foreach (Object ctrl in page.Controls)
                        if (ctrl is IStackManagerProperty)
                            (ctrl as IStackManagerProperty).StapelManager = value;
                }
            }
        }

        public string DocUID
        {
            get { return _DocUID; }
            set { _DocUID = value; }
        }


        /// <summary>
        /// Set only by a successful LoadInputMaskCtrl; until then it is null.
        /// </summary>
        private IUDInputMaskTab _InputMask;
        public IUDInputMaskTab InputMask
        {
            get
            {
                return _InputMask;
            }
        }

        /// <summary>
        /// Set only by LoadInputSplitMaskCtrl. That mask goes onto the same page as the main input
        /// mask.
        /// </summary>
        private IUDInputMaskTab _InputSplitMask;
        public IUDInputMaskTab InputSplitMask
        {
            get
            {
                return _InputSplitMask;
            }
        }

        /// <summary>
        /// StyleManager_StyleChanged returns early when the current scheme equals this value.
        /// </summary>
        private Infragistics.Win.Office2007ColorScheme _currentTheme = Infragistics.Win.Office2007ColorScheme.Default;


        #region Login Dialog

        /// <summary>
        /// Created only in Standard OEM mode by InitLastMandantsCtrl; null otherwise, so each use
        /// checks for null.
        /// </summary>
        private UDUserLastMandantsCtrl _udUserLastMandantsCtrl1 = null;
        public event EventHandler<Dralalio.Context.LastMandanDataEventArgs> ReviveMandant;

        private ContextMenuStrip _helpMenue = null;

        #endregion


        #region Init
        /// <summary>
        /// InitializeComponent must run before the subscriptions below, because Management and
        /// GeneralRules return the controls it creates. All three rule managers feed the same pair
        /// of handlers.
        /// </summary>
        public UDDataUI() : base(new List<LicenseModel>(new LicenseModel[] { LicenseModel.MODUL_UD }))
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));


            Infragistics.Win.AppStyling.StyleManager.StyleChanged += StyleManager_StyleChanged;

            Management.RuleManager.DesignToolActivated += new EventHandler(RuleManager_DesignToolActivated);
            Management.RuleManager.DesignToolDeactivated += new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);

            GeneralRules.GlbRuleManager.DesignToolActivated += new EventHandler(RuleManager_DesignToolActivated);
            GeneralRules.GlbRuleManager.DesignToolDeactivated += new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);

            GeneralRules.MandRuleManager.DesignToolActivated += new EventHandler(RuleManager_DesignToolActivated);
            GeneralRules.MandRuleManager.DesignToolDeactivated += new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);

        }

        /// <summary>
        /// Swaps the help image for the four known color schemes and leaves it unchanged for any
        /// other. These are the unscaled resources; UDDataUI_Load picks DPI-scaled ones.
        /// </summary>
        private void StyleManager_StyleChanged(object sender, Infragistics.Win.AppStyling.StyleChangedEventArgs e)
        {
            if (Infragistics.Win.AppStyling.StyleManager.Office2007ColorScheme == _currentTheme)
                return;

            switch (Infragistics.Win.AppStyling.StyleManager.Office2007ColorScheme)
            {
                case Infragistics.Win.Office2007ColorScheme.Black:
                    label1.Image = Properties.Resources.hilfe3_black;
                    break;

                case Infragistics.Win.Office2007ColorScheme.Blue:
                    label1.Image = Properties.Resources.hilfe3_blue;
                    break;

                case Infragistics.Win.Office2007ColorScheme.Default:
                    label1.Image = Properties.Resources.hilfe3;
                    break;

                case Infragistics.Win.Office2007ColorScheme.Silver:
                    label1.Image = Properties.Resources.hilfe3_silver;
                    break;

            }
        }


        /// <summary>
        /// Must run after the context is available, since every step reads base.Context.
        /// </summary>
        protected override void Start()
        {
            if (base.Context.MandantContext.IsDefaultMandantObject())
            {

            }


            //Fill the ctrl's of the tabpages with Context
            foreach (UltraTabPageControl page in ultraTabControl1.Controls)
            {
                // The foreach casts each page child to UVComponent, so every control placed on a
                // tab page must derive from it.
                foreach (UVComponent ctrl in page.Controls)
                    ctrl.SetContext(base.Modul,base.Context.SystemContext,base.Context.UserContext,base.Context.MandantContext);
            }

            base.Context.MandantContext.MandantChanged += new EventHandler<EventArgs>(MandantContext_MandantChanged);

            // Only Standard OEM builds start with the tabs hidden behind the recent-mandants list.
            if (this.Context.SystemContext.Data.OEM == OEM_TYPE.Standard)
                InitLastMandantsCtrl();


            // Scan-client mode opens on the capture tab and switches to the VisualStudio2005 tab
            // style.
            if (this.Context.SystemContext.Data.ScanClientModusUD)
            {
                ultraTabControl1.Tabs["Erfassung"].Selected = true;
                this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
            }


        }

        /// <summary>
        /// Shows the tab control on the first mandant change after it was hidden, and hides the
        /// recent-mandants control if one exists. Later changes do nothing, because the tabs are
        /// already visible.
        /// </summary>
        void MandantContext_MandantChanged(object sender, EventArgs e)
        {
            if (!ultraTabControl1.Visible)
            {
                ultraTabControl1.Visible = true;
                if (_udUserLastMandantsCtrl1 != null)
                    _udUserLastMandantsCtrl1.Visible = false;
            }
        }
        #endregion

        #region Login Management Ctrl under the MandantenListCtrl
        /// <summary>
        /// Hides the tabs and adds a fill-docked control built from the user's recent mandants. The
        /// two take turns being visible rather than overlapping.
        /// </summary>
        private void InitLastMandantsCtrl()
        {
            ultraTabControl1.Visible = false;

            this._udUserLastMandantsCtrl1 = new UDUserLastMandantsCtrl();
            this._udUserLastMandantsCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._udUserLastMandantsCtrl1.Location = new System.Drawing.Point(0, 0);
            this._udUserLastMandantsCtrl1.Name = "udUserLastMandantsCtrl1";
            this._udUserLastMandantsCtrl1.Size = new System.Drawing.Size(295, 677);
            this._udUserLastMandantsCtrl1.TabIndex = 0;

            CUserLastMandants lastMandantData = this.Context.UserContext.Data.UserLastMandants;

            this._udUserLastMandantsCtrl1.InitButtons(lastMandantData.GetLastMandants());

            _udUserLastMandantsCtrl1.ReviveMandant += new EventHandler<LastMandanDataEventArgs>(udUserLastMandantsCtrl1_ReviveMandant);

            this.Controls.Add(this._udUserLastMandantsCtrl1);
            _udUserLastMandantsCtrl1.Update();

        }


        /// <summary>
        /// Shows the tabs again, then re-raises the event with this control as sender and the same
        /// event data.
        /// </summary>
        void udUserLastMandantsCtrl1_ReviveMandant(object sender, LastMandanDataEventArgs e)
        {
            this.ultraTabControl1.Visible = true;
            if (ReviveMandant != null)
            {
                ReviveMandant(this, e);
            }

        }

        /// <summary>
        /// Moves focus into the recent-mandants control only while it exists and is visible.
        /// </summary>
        public void SetFocusOnLastMandantsCtrl()
        {
            if (_udUserLastMandantsCtrl1 != null && _udUserLastMandantsCtrl1.Visible)
                _udUserLastMandantsCtrl1.SelectNextControl(_udUserLastMandantsCtrl1, true, true, true, true);

        }
        #endregion

        #region Load InputMask
        /// <summary>
        /// Returns false only when the mask is not a UserControl, since LoadCtrlToTabPage always
        /// returns true. Each successful call adds another DoJumpToRP handler to the mask if it
        /// supports jumping.
        /// </summary>
        public bool LoadInputMaskCtrl(IUDInputMaskTab inputMask)
        {
            bool bSuccess = true;

            if (!(inputMask is UserControl))
                bSuccess = false;

            else if (LoadCtrlToTabPage((UserControl)inputMask, this.inputMaskTabPage))
            {
                this._InputMask = inputMask;

                if (_InputMask is IUDInputMaskRP_Jump)
                {
                    (_InputMask as IUDInputMaskRP_Jump).DoJumpToRP += new EventHandler<EventArgs>(UDDataUI_DoJumpToRP);
                }

            }
            else bSuccess = false;

            return bSuccess;
        }

        /// <summary>
        /// Selects the RP tab with no sub-tab, so TrySetVerwaltungTabAktiv returns as soon as the
        /// tab is selected.
        /// </summary>
        void UDDataUI_DoJumpToRP(object sender, EventArgs e)
        {
            this.TrySetVerwaltungTabAktiv("RP", "");
        }



        /// <summary>
        /// Uses the same page as LoadInputMaskCtrl. Both masks are docked Fill there, and InputMask
        /// is left unchanged.
        /// </summary>
        public bool LoadInputSplitMaskCtrl(IUDInputMaskTab inputSplitMask)
        {
            bool bSuccess = true;

            if (!(inputSplitMask is UserControl))
                bSuccess = false;

            else if (LoadCtrlToTabPage((UserControl)inputSplitMask, this.inputMaskTabPage))
            {
                this._InputSplitMask = inputSplitMask;
            }
            else bSuccess = false;

            return bSuccess;
        }
        #endregion

        /// <summary>
        /// Docks the control on the page and makes the page's tab visible; the capture tab starts
        /// hidden in InitializeComponent. Always returns true.
        /// </summary>
        private bool LoadCtrlToTabPage(UserControl ctrl, UltraTabPageControl tabPage)
        {

            ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
            ctrl.Location = new System.Drawing.Point(0, 0);
            ctrl.Size = new System.Drawing.Size(276, 563);
            ctrl.TabIndex = 0;
            tabPage.Controls.Add(ctrl);
            tabPage.Tab.Visible = true;


            return true;
        }




        private void udInputMask1_Load(object sender, System.EventArgs e)
        {

        }

        private void management1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Every IUpdatable child gets the document except the ERP_HTML one. For that one, the
        /// "Kosit" tab is first shown or hidden by a database lookup, and it is notified only when
        /// the tab is visible.
        /// </summary>
        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            foreach (UltraTabPageControl page in ultraTabControl1.Controls)
            {
                foreach (Object ctrl in page.Controls)
                {
                    if (ctrl is IUpdatable)
                    {
                        if (ctrl is ERP_HTML)
                        {
                            ultraTabControl1.Tabs["Kosit"].Visible = IsERechnung(args.SelectedDocUID);

                            if ((ultraTabControl1.Tabs["Kosit"].Visible))
                            {
                                (ctrl as IUpdatable).OnDocumentSelected(this, args);
                            }
                        }
                        else
                            (ctrl as IUpdatable).OnDocumentSelected(this, args);
                    }
                }
            }
            // Stored after all children were notified, so while they handle the event DocUID still
            // returns the previous document.
            _DocUID = args.SelectedDocUID;

        }

        /// <summary>
        /// Opens a new ODBC connection on the UD connection string for each call, reads the
        /// container type for the GUID, and returns true only for XRECHNUNG or ZUGFERD. The using
        /// block closes the connection; errors from Open or the query propagate to the caller.
        /// </summary>
        private bool IsERechnung(string selectedDocUID)
        {
            using (OdbcConnection odbcConn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();
                DocContainerArt containerArt = UAManagement.Capture.Document.GetArtByGuid(odbcConn, selectedDocUID);
                return containerArt == DocContainerArt.XRECHNUNG || containerArt == DocContainerArt.ZUGFERD;
            }
        }


        /// <summary>
        /// Passes the page UID to both the management and general-rules controls.
        /// </summary>
        public void UpdatePageUID(string pageUID)
        {
            Management.UpdatePageUID(pageUID);
            GeneralRules.UpdatePageUID(pageUID);
        }



        /// <summary>
        /// The getter reads only the management rule manager's viewer; the setter writes both it
        /// and the general-rules control.
        /// </summary>
        public UAGdViewer Viewer
        {
            get
            {
                return Management.RuleManager.Viewer;
            }
            set
            {
                Management.RuleManager.Viewer = value;
                GeneralRules.Viewer = value;
            }
        }


        public event EventHandler DesignToolActivated;
        public event EventHandler<EventArgs> DesignToolDeactivated;

        /// <summary>
        /// The getter checks the management and global rule managers only; the mandant rule manager
        /// is not consulted, though its events are still forwarded.
        /// </summary>
        public bool ActiveDesignTool
        {
            get
            {
                return Management.RuleManager.ActiveDesignTool || GeneralRules.GlbRuleManager.ActiveDesignTool;
            }
            set
            {

                Management.RuleManager.ActiveDesignTool = value;
                GeneralRules.ActiveDesignTool = value;

            }
        }

        /// <summary>
        /// Re-raised with this control as sender and new EventArgs, so subscribers never see which
        /// rule manager fired.
        /// </summary>
        void RuleManager_DesignToolDeactivated(object sender, EventArgs e)
        {
            if (DesignToolDeactivated != null)
                DesignToolDeactivated(this, new EventArgs());
        }

        void RuleManager_DesignToolActivated(object sender, EventArgs e)
        {

            if (DesignToolActivated != null)
                DesignToolActivated(this, new EventArgs());
        }




        /// <summary>
        /// Adding or removing a handler here subscribes it on rp1 directly; this control never
        /// raises the event itself.
        /// </summary>
        public event EventHandler<SearchNextVisibleEventArgs> SearchNextVisible
        {
            add
            {
                rp1.SearchNextVisible += value;

            }
            remove
            {
                rp1.SearchNextVisible -= value;

            }
        }

        public Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl.Management Management
        {
            get
            {
                return this._management1;
            }
        }

        public UAGeneralRules GeneralRules
        {
            get
            {
                return this.uaGeneralRules1;
            }
        }

        /// <summary>
        /// Switches on the tab Key, not its Text. The RP and "Kosit" tabs trigger no refresh.
        /// </summary>
        private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {

            switch (e.Tab.Key.ToString())
            {
                case "Verwaltung":
                    this._management1.UpdatePersKontoNr();
                    this._management1.OnVisibleOrEnableChanged();
                    break;

                case "Alg. Regeln":
                    this.uaGeneralRules1.UpdateAllData();
                    break;

                case "Erfassung":
                    // The cast yields null when no input mask is loaded or it does not implement
                    // IGeneralInputMaskSelected, and then nothing is called.
                    if ((this._InputMask as IGeneralInputMaskSelected) != null)
                    {
                        (this._InputMask as IGeneralInputMaskSelected).OnGeneralSected();
                    }
                    break;

            }
        }

        /// <summary>
        /// A right-click opens a menu at the label's bottom-left corner, in screen coordinates. The
        /// menu is built once and reused. Any other button opens the manuals directly.
        /// </summary>
        private void lblHelp_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point point = new Point(0, label1.Height);
                point = label1.PointToScreen(point);

                if (_helpMenue == null)
                {
                    _helpMenue = new ContextMenuStrip();
                    _helpMenue.Items.Add("Hilfe").Click += new EventHandler(UserManuals_Click);
                    _helpMenue.Items.Add("Fehlerprotokollierung").Click += new EventHandler(SupportTool);
                }

                _helpMenue.Show(point);
            }
            else
            {
                OpenUserManuals();
            }
        }

        /// <summary>
        /// The help string must hold at least three ';'-separated parts, which are passed out of
        /// order. For example, "a;b;c" calls getHelpFromHelpFile("a", "c", this, "b", iniPath).
        /// Nothing opens unless the control is registered.
        /// </summary>
        private void OpenUserManuals()
        {
            string strPath =
                      CHelpers.GetModuleHelpString(Context.Modul, Context.SystemContext, this);

            string[] pathKeyItems = strPath.Split(new char[] { ';' });
            if (this.SuccessfullRegistered)
                CHelpers.getHelpFromHelpFile(pathKeyItems[0], pathKeyItems[2], this, pathKeyItems[1], Context.SystemContext.Data.DirectoryContext.BririvanIniPath);
        }

        /// <summary>
        /// Switches the session to the FC ping interval, marks the session FC_ENABLED, and starts
        /// the configured executable with the support-tool switch. Any exception is swallowed, so
        /// the menu click cannot throw.
        /// </summary>
        private void SupportTool(object sender, System.EventArgs e)
        {
            try
            {
                this.Context.SystemContext.Data.SessionMng.UpdatePingInterval(this.Context.SystemContext.Data.SessionMng.PingIntevalFC);
                CSessionMng.UpdateSessionInfo(this.Context?.SystemContext?.Data.SessionUID, "FC_ENABLED", this.Context?.SystemContext?.Data?.DBContext?.ConnStrUD);
                Process.Start(this._Context.SystemContext.Data.DirectoryContext.Exe.UNIAM, "--ShowSupportTool=true");
            }
            catch
            {

            }
        }

        private void UserManuals_Click(object sender, EventArgs e)
        {
            OpenUserManuals();
        }

        private void lblHelp_Click(object sender, EventArgs e)
        {

        }

        public void RefreshManagmentKontoInputMasks()
        {
            this._management1.RefreshInputMasks();
        }


        /// <summary>
        /// Picks a help image scaled by the DPI factor and sizes the label to match. With an
        /// unknown scheme, the designer image stays and the label is sized to it.
        /// </summary>
        private void UDDataUI_Load(object sender, EventArgs e)
        {
            float factor = CDPI_AwareHelper.GetDPIFactor(this);


            switch (Infragistics.Win.AppStyling.StyleManager.Office2007ColorScheme)
            {
                case Infragistics.Win.Office2007ColorScheme.Black:
                    label1.Image = CDPI_AwareHelper.GetHelpButtonImage2ThemeKeyByFactor(Infragistics.Win.Office2007ColorScheme.Black, factor);
                    break;

                case Infragistics.Win.Office2007ColorScheme.Blue:
                    label1.Image = CDPI_AwareHelper.GetHelpButtonImage2ThemeKeyByFactor(Infragistics.Win.Office2007ColorScheme.Blue, factor);
                    break;

                case Infragistics.Win.Office2007ColorScheme.Default:
                    label1.Image = CDPI_AwareHelper.GetHelpButtonImage2ThemeKeyByFactor(Infragistics.Win.Office2007ColorScheme.Default, factor);
                    break;

                case Infragistics.Win.Office2007ColorScheme.Silver:
                    label1.Image = CDPI_AwareHelper.GetHelpButtonImage2ThemeKeyByFactor(Infragistics.Win.Office2007ColorScheme.Silver, factor);
                    break;

            }

            label1.Size = new Size(label1.Image.Size.Width, label1.Image.Size.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer verwaltete Komponenten

        /// <summary>
        /// Designer layout. The tab keys "Erfassung", "RP", "Kosit", "Verwaltung" and "Alg. Regeln"
        /// are looked up by string elsewhere in this class, so renaming them breaks those lookups.
        /// The capture tab starts hidden until a mask is loaded.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab _inputMaskTab;
            Infragistics.Win.UltraWinTabControl.UltraTab _rpTab;
            Infragistics.Win.UltraWinTabControl.UltraTab _ultraTabPageControl1Tab;
            Infragistics.Win.UltraWinTabControl.UltraTab _verwaltungTab;
            Infragistics.Win.UltraWinTabControl.UltraTab _generalRulesTab;
            Infragistics.Win.UltraWinTabControl.UltraTabPageControl managementTabPage;
            this._management1 = new ManagementCtrl.Management();
            this.inputMaskTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.rpTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.rp1 = new Dralalio.Bririvan.UDDataUICtrl.RP();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.generalRulesTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.uaGeneralRules1 = new Dralalio.Bririvan.UDDataUICtrl.UAGeneralRules();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.label1 = new System.Windows.Forms.Label();           
            this.erp1 = new Dralalio.Bririvan.UDDataUICtrl.ERP_HTML();
            managementTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            managementTabPage.SuspendLayout();
            this.rpTabPage.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.generalRulesTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // managementTabPage
            // 
            managementTabPage.Controls.Add(this._management1);
            managementTabPage.Location = new System.Drawing.Point(-10000, -10000);
            managementTabPage.Name = "managementTabPage";
            managementTabPage.Size = new System.Drawing.Size(344, 651);
            // 
            // _management1
            // 
            this._management1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._management1.AutoScroll = true;
            this._management1.DocUID = null;
            this._management1.ExternFibu = null;
            this._management1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._management1.Location = new System.Drawing.Point(0, 0);
            this._management1.MandantInfo = null;
            this._management1.Modul = UniarchModul.ud;
            this._management1.Name = "_management1";
            this._management1.OdbcConn = null;
            this._management1.PageUID = null;
            this._management1.Size = new System.Drawing.Size(346, 651);
            this._management1.StapelManager = null;
            this._management1.TabIndex = 0;
            this._management1.Load += new System.EventHandler(this.management1_Load);
            // 
            // inputMaskTabPage
            // 
            this.inputMaskTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.inputMaskTabPage.Name = "inputMaskTabPage";
            this.inputMaskTabPage.Size = new System.Drawing.Size(344, 651);
            // 
            // rpTabPage
            // 
            this.rpTabPage.Controls.Add(this.rp1);
            this.rpTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.rpTabPage.Name = "rpTabPage";
            this.rpTabPage.Size = new System.Drawing.Size(344, 651);
            // 
            // rp1
            // 
            this.rp1.AutoScroll = true;
            this.rp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rp1.ExternFibu = null;
            this.rp1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rp1.Location = new System.Drawing.Point(0, 0);
            this.rp1.Modul = UniarchModul.ud;
            this.rp1.Name = "rp1";
            this.rp1.Size = new System.Drawing.Size(344, 651);
            this.rp1.StapelManager = null;
            this.rp1.TabIndex = 0;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.erp1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl1.Name = "tpERP";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(344, 651);
            // 
            // generalRulesTabPage
            // 
            this.generalRulesTabPage.Controls.Add(this.uaGeneralRules1);
            this.generalRulesTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.generalRulesTabPage.Name = "generalRulesTabPage";
            this.generalRulesTabPage.Size = new System.Drawing.Size(344, 651);
            // 
            // uaGeneralRules1
            // 
            this.uaGeneralRules1.ActiveDesignTool = true;
            this.uaGeneralRules1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uaGeneralRules1.DocUID = null;
            this.uaGeneralRules1.ExternFibu = null;
            this.uaGeneralRules1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uaGeneralRules1.Location = new System.Drawing.Point(0, 0);
            this.uaGeneralRules1.Modul = UniarchModul.ud;
            this.uaGeneralRules1.Name = "uaGeneralRules1";
            this.uaGeneralRules1.PageUID = null;
            this.uaGeneralRules1.Size = new System.Drawing.Size(344, 651);
            this.uaGeneralRules1.StapelManager = null;
            this.uaGeneralRules1.TabIndex = 0;
            this.uaGeneralRules1.Viewer = null;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.AllowTabClosing = false;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.inputMaskTabPage);
            this.ultraTabControl1.Controls.Add(this.rpTabPage);
            this.ultraTabControl1.Controls.Add(managementTabPage);
            this.ultraTabControl1.Controls.Add(this.generalRulesTabPage);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(348, 677);
            this.ultraTabControl1.TabIndex = 0;
            _inputMaskTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            _rpTab = new Infragistics.Win.UltraWinTabControl.UltraTab();            
            _ultraTabPageControl1Tab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            _verwaltungTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            _generalRulesTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            _inputMaskTab,
            _rpTab,
            _ultraTabPageControl1Tab,
            _verwaltungTab,
            _generalRulesTab});
            this.ultraTabControl1.Tag = "";
            this.ultraTabControl1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // _inputMaskTab
            // 
            _inputMaskTab.Key = "Erfassung";
            _inputMaskTab.TabPage = this.inputMaskTabPage;
            _inputMaskTab.Text = "Erfassung";
            _inputMaskTab.Visible = false;
            // 
            // _rpTab
            // 
            _rpTab.Key = "RP";
            _rpTab.TabPage = this.rpTabPage;
            _rpTab.Text = "RP";
            // 
            // _ultraTabPageControl1Tab
            // 
            _ultraTabPageControl1Tab.Key = "Kosit";
            _ultraTabPageControl1Tab.TabPage = this.ultraTabPageControl1;
            _ultraTabPageControl1Tab.Text = "eRP";
            // 
            // _verwaltungTab
            // 
            _verwaltungTab.Key = "Verwaltung";
            _verwaltungTab.TabPage = managementTabPage;
            _verwaltungTab.Text = "Verwaltung";
            // 
            // _generalRulesTab
            // 
            _generalRulesTab.Key = "Alg. Regeln";
            _generalRulesTab.TabPage = this.generalRulesTabPage;
            _generalRulesTab.Text = "Allg. Regeln";
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(344, 651);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Image = Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.hilfe3;
            this.label1.Location = new System.Drawing.Point(323, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 12);
            this.label1.TabIndex = 1;
            this.label1.Click += new System.EventHandler(this.lblHelp_Click);
            this.label1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblHelp_MouseUp);
            // 
            // erp1
            // 
            this.erp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.erp1.ExternFibu = null;
            this.erp1.Location = new System.Drawing.Point(0, 0);
            this.erp1.Modul = UniarchModul.ud;
            this.erp1.Name = "erp1";
            this.erp1.Size = new System.Drawing.Size(344, 651);
            this.erp1.StapelManager = null;
            this.erp1.TabIndex = 0;
            // 
            // UDDataUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ultraTabControl1);
            this.MinimumSize = new System.Drawing.Size(295, 0);
            this.Name = "UDDataUI";
            this.Size = new System.Drawing.Size(348, 677);
            this.Load += new System.EventHandler(this.UDDataUI_Load);
            managementTabPage.ResumeLayout(false);
            this.rpTabPage.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.generalRulesTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its Controls collection also contains the shared-controls page, so loops over it meet
        /// that page as well as the five tab pages.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl inputMaskTabPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl rpTabPage;
        private Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl.Management _management1;
        private RP rp1;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl generalRulesTabPage;
        private UAGeneralRules uaGeneralRules1;
        /// <summary>
        /// Page for the "Kosit" tab (text "eRP"), named "tpERP". It hosts erp1, whose visibility
        /// depends on the selected document.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private ERP_HTML erp1;
        #endregion

    }
}
