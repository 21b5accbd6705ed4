/*
 * Hosts a three-tab panel and passes settings down to the controls on its pages. Setting
 * ExternFibu or StapelManager, starting the component, or selecting a document walks every tab
 * page and hands the value to each child that supports it. Because that walk happens only when the
 * value is set, a mask loaded afterwards does not receive earlier values. Design-tool events from
 * the rules page and the management page are raised again from this control, and switching tabs
 * refreshes the management or rules child. Capture masks are supplied from outside and placed on
 * the capture page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl;
using common_cs;
using Dralalio.Context;
using Infragistics.Win;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;
using Dralalio.UACommonUD;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.AppStyling;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Bririvan.UDDataUICtrl.Properties;

namespace Dralalio.UniCapture.UCDataUICtrl
{
    public partial class UCDataUI : UVComponent
    {
        /// <summary>
        /// Registers exactly one license model with the base component.
        /// </summary>
        public UCDataUI()
            : base(new List<LicenseModel> { LicenseModel.ManagementRulesAndBooking })
        {
            InitializeComponent();

            
            // Sets the font after InitializeComponent, so it replaces whatever the designer
            // applied, and children that inherit the font follow it.
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            // Subscribes to the application-wide style change so the help icon can follow the
            // color scheme.
            StyleManager.StyleChanged += StyleManager_StyleChanged;

            // Both rule managers share the same two handlers, so a design tool in either one
            // raises this control's events.
            management1.RuleManager.DesignToolActivated += RuleManager_DesignToolActivated;
            management1.RuleManager.DesignToolDeactivated += RuleManager_DesignToolDeactivated;
            ucRegel1.RuleManager.DesignToolActivated += RuleManager_DesignToolActivated;
            ucRegel1.RuleManager.DesignToolDeactivated += RuleManager_DesignToolDeactivated;
            Load += UCDataUI_Load;
        }

        /// <summary>
        /// Picks the help icon for the current scheme and DPI factor, then resizes the label to the
        /// image so a larger scaled image is not clipped to the designer's 12x12 size.
        /// </summary>
        private void UCDataUI_Load(object sender, EventArgs e)
        {
            var factor = CDPI_AwareHelper.GetDPIFactor(this);
            this.label1.Image = CDPI_AwareHelper.GetHelpButtonImage2ThemeKeyByFactor(StyleManager.Office2007ColorScheme, factor);
            this.label1.Size = new Size(this.label1.Image.Size.Width, this.label1.Image.Size.Height);

        }

        private void StyleManager_StyleChanged(object sender, StyleChangedEventArgs e)
        {
            // Nothing changes while the scheme still equals _currentTheme.
            if (StyleManager.Office2007ColorScheme == _currentTheme)
            {
                return;
            }
            float factor = CDPI_AwareHelper.GetDPIFactor(this);
            // The fixed resource images are swapped only at a factor of 1.25 or lower: a factor of
            // 1.0 or 1.25 swaps the image, while 1.5 keeps the image chosen in Load. A scheme with
            // no case below also keeps the current image.
            if (factor <= 1.25f)
            {
                switch (StyleManager.Office2007ColorScheme)
                {
                    case Office2007ColorScheme.Black:
                        this.label1.Image = Resources.hilfe3_black;
                        break;

                    case Office2007ColorScheme.Blue:
                        this.label1.Image = Resources.hilfe3_blue;
                        break;

                    case Office2007ColorScheme.SystemDefault:
                        this.label1.Image = Resources.hilfe3;
                        break;
                    case Office2007ColorScheme.Silver:
                        this.label1.Image = Resources.hilfe3_silver;
                        break;
                }
            }

        }

        /// <summary>
        /// Hands the module and the system, user and mandant contexts to the children on every
        /// page. The foreach cast requires every direct child of each page to be a UVComponent.
        /// </summary>
        protected override void Start()
        {
            foreach (UltraTabPageControl _page in ultraTabControl1.Controls)
            {
            foreach (UVComponent item in _page.Controls)
            {
                item.SetContext(this.Modul, base.Context.SystemContext, 
                    base.Context.UserContext, base.Context.MandantContext);
            }
            }
        }
        /// <summary>
        /// Lade Eingabemaske in Regiter Erfassung.
        /// </summary>
        public bool LoadInputMaskCtrl(IUDInputMaskTab inputMask)
        {
            // Returns false without changing anything if the mask is not a UserControl. Otherwise
            // the result is true, because LoadCtrlToTabPage always succeeds.
            bool bResult = true;

            if (!(inputMask is UserControl))
                return false;

            if (LoadCtrlToTabPage(inputMask as UserControl, inputMaskTabPage))
            {
                this._InputMask = inputMask;
            }
            else
                bResult = false;
            return bResult;
        }

        /// <summary>
        /// Lade Eingabemaske in Regiter Erfassung.
        /// </summary>
        public bool LoadInputSplitMaskCtrl(IUDInputMaskTab inputSplitMask)
        {
            bool bResult = true;

            if (!(inputSplitMask is UserControl))
                return false;

            // The split mask goes onto the same capture page as the main mask, and both are docked
            // to Fill there.
            if (LoadCtrlToTabPage(inputSplitMask as UserControl, this.inputMaskTabPage))
            {
                this._InputSplitMask = inputSplitMask;
            }
            else
                bResult = false;
            return bResult;
        }

        /// <summary>
        /// Prepares the control to fill the page with a 276x142 minimum and scrolling, adds it, and
        /// shows the page's tab, which the designer hides at start. Always returns true.
        /// </summary>
        private bool LoadCtrlToTabPage(UserControl ctrl, UltraTabPageControl tabPage)
        {
            ctrl.Dock = DockStyle.Fill;
            ctrl.MinimumSize = new System.Drawing.Size(276, 142);
            ctrl.AutoScroll = true;
            ctrl.TabIndex = 0;

            tabPage.Controls.Add(ctrl);
            tabPage.Tab.Visible = true;
            return true;
        }

        private void udInputMask1_Load(object sender, EventArgs e)
        {

        }

        private void management1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each IUpdatable child receives the args before _DocUID is updated, so while a child
        /// handles the call, DocUID still returns the previous document.
        /// </summary>
        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            foreach (UltraTabPageControl _page in ultraTabControl1.Controls)
            {
            foreach (var c in _page.Controls)
                if (c is Dralalio.Bririvan.UDDataUICtrl.IUpdatable)
                {
                    (c as Dralalio.Bririvan.UDDataUICtrl.IUpdatable).OnDocumentSelected(this, args);
                }
            }
            _DocUID = args.SelectedDocUID;
        }

        private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // Verwaltung refreshes the account number and visibility state. Regeln first marks the
            // rules control active, then loads the selected rule and updates its page, in that
            // order.
            switch (e.Tab.Key)
            {
                case "Verwaltung":
                    management1.UpdatePersKontoNr();
                    management1.OnVisibleOrEnableChanged();
                    break;
                case "Regeln":
                    ucRegel1.TabIsActive = true;
                    ucRegel1.LoadCurSelectedRule();
                    ucRegel1.UpdatePage();
                    break;
            }

            // Any other tab clears the flag, so the rules control counts as active only while
            // Regeln is selected.
            if (e.Tab.Key != "Regeln")
                this.ucRegel1.TabIsActive = false;
        }

        private void lblHelp_Click(object sender, EventArgs e)
        {
            // The help string is split at ';' and needs at least three parts: parts 0 and 2 become
            // the first two arguments and part 1 the fourth. Help is looked up only when
            // SuccessfullRegistered is true.
            string strHelp = CHelpers.GetModuleHelpString(Context.Modul, Context.SystemContext, this);

            string[] HelpToken = strHelp.Split(';');
            if (SuccessfullRegistered)
                CHelpers.getHelpFromHelpFile(HelpToken[0], HelpToken[2], this, HelpToken[1], Context.SystemContext.Data.DirectoryContext.UnidesIniPath);
        }

        public IExternFibu ExternFibu
        {
            get
            {
                return _ExternFibu;
            }
            set
            {
                // Stores the value, then pushes it to each IExternFibuProperty child on the pages
                // that exist at this moment.
                _ExternFibu = value;
                foreach (UltraTabPageControl _page in ultraTabControl1.Controls)
                {
                foreach (Control ctrl in _page.Controls)
                {
                    if (ctrl is IExternFibuProperty)
                    {
                        (ctrl as IExternFibuProperty).ExternFibu = value;
                    }
                }
                }
            }
        }
        public Management ManagementUC
        {
            get
            {
                return this.management1;
            }
        }
        /// <summary>
        /// Gives the management control the mandant's contexts, then shows either Verwaltung or
        /// Regeln, never both. If either tab is not found, nothing is changed.
        /// </summary>
        public void SetManagementVisible(bool bVisible, CMandantContext mc)
        {
            UltraTab ut = this.ultraTabControl1.Tabs["Verwaltung"];
            UltraTab ut2 = this.ultraTabControl1.Tabs["Regeln"];
            if (ut != null && ut2 != null)
            {
                management1.SetContext(UniarchModul.UDDatenUICtrl, mc.Data.SystemContext, mc.Data.UserContext, mc);
                ut.Visible = bVisible;
                ut2.Visible = (!bVisible);


            }
        }
        /// <summary>
        /// Matches the tab by its visible Text, not its Key, and selects the first page that
        /// matches. With an empty sub-tab it returns true at once. Otherwise it passes the sub-tab
        /// to the first Management control on that page. If no page has a matching tab, or no
        /// matching page holds a Management control, it returns false.
        /// </summary>
        public bool TrySetVerwaltungTabAktiv(string strTab, string strSubTab)
        {
            foreach (UltraTabPageControl _page in ultraTabControl1.Controls)
            {
                UltraTab ut = _page.Tab;
                if (ut != null)
                {
                    if (ut.Text.Equals(strTab))
                    {
                        ut.Selected = true;
                        if (string.IsNullOrEmpty(strSubTab))
                            return true;

                        foreach (Control ctrl in _page.Controls)
                        {
                            if (ctrl is Management)
                            {
                                Management mgnt = ctrl as Management;
                                mgnt.SetTabActiv = strSubTab;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;

        }
        public CStackManager StapelManager
        {
            get
            {
                return _stapelManager;
            }
            set
            {
                // Same pattern as ExternFibu: the value is stored and pushed once to each
                // IStackManagerProperty child.
                _stapelManager = value;
                foreach (UltraTabPageControl _page in ultraTabControl1.Controls)
                {
                foreach (Control ctrl in _page.Controls)
                {
                    if (ctrl is IStackManagerProperty)
                        (ctrl as IStackManagerProperty).StapelManager = value;
                }
                }

            }
        }
        public UCRegel UCRule
        {
            get
            {
                return this.ucRegel1;
            }
        }

        /// <summary>
        /// OnDocumentSelected also overwrites this value.
        /// </summary>
        public string DocUID
        {
            get
            {
                return _DocUID;
            }
            set
            {
                _DocUID = value;
            }
        }
        public IUDInputMaskTab InputMask
        {
            get
            {
                return this._InputMask;
            }
        }

        public IUDInputMaskTab InputSplitMask
        {
            get
            {
                return this._InputSplitMask;
            }
        }

        private void inputMaskTabPage_Paint(object sender, PaintEventArgs e)
        {

        }

        public UAGdViewer Viewer
        {
            get
            {
                // Reads only the management rule manager's viewer. The setter assigns the same
                // viewer to both rule managers, so they match as long as it is set through here.
                return management1.RuleManager.Viewer;
            }
            set
            {
                management1.RuleManager.Viewer = value;
                ucRegel1.RuleManager.Viewer = value;
            }
        }

        /// <summary>
        /// Raises the event again with this control as sender and new EventArgs, so subscribers
        /// cannot tell which rule manager fired it.
        /// </summary>
        private void RuleManager_DesignToolDeactivated(object sender, EventArgs e)
        {
            if (null != DesignToolDeactivated)
                DesignToolDeactivated(this, new EventArgs());
        }
        private void RuleManager_DesignToolActivated(object sender, EventArgs e)
        {
            if (null != DesignToolActivated)
                DesignToolActivated(this, new EventArgs());
        }

        /// <summary>
        /// Both rule managers receive the same page UID.
        /// </summary>
        public void UpdatePageUID(string pageUID)
        {
            management1.UpdatePageUID(pageUID);
            ucRegel1.UpdatePageUID(pageUID);
        }
        public event EventHandler DesignToolActivated;
        public event EventHandler<System.EventArgs> DesignToolDeactivated;

        /// <summary>
        /// Reads true if either rule manager has a design tool active. Setting it applies the same
        /// value to both.
        /// </summary>
        public bool ActiveDesignTool
        {
            get
            { return ucRegel1.RuleManager.ActiveDesignTool || management1.RuleManager.ActiveDesignTool; }
            set
            {
                ucRegel1.RuleManager.ActiveDesignTool = value;
                management1.RuleManager.ActiveDesignTool = value;
            }
        }

        /// <summary>
        /// Passes straight through to the management control, which holds the value.
        /// </summary>
        public long SelectedKreditorAccountNr
        {
            get
            {
               return management1.SelectedKreditorAccountNr;
            }
            set
            {
                management1.SelectedKreditorAccountNr = value;
            }
        }


        /// <summary>
        /// Passes straight through to the management control, like SelectedKreditorAccountNr.
        /// </summary>
        public long SelectedDebitorAccountNr
        {
            get
            {
                return management1.SelectedDebitorAccountNr;
            }
            set
            {
                management1.SelectedDebitorAccountNr = value;
            }
        }

        /// <summary>
        /// Set by the DocUID setter and by OnDocumentSelected.
        /// </summary>
        private string _DocUID;
        private IUDInputMaskTab _InputMask;
        private IUDInputMaskTab _InputSplitMask;
        private IExternFibu _ExternFibu = null;
        private CStackManager _stapelManager = null;
        /// <summary>
        /// Starts as the default scheme. StyleManager_StyleChanged compares the current scheme
        /// against it.
        /// </summary>
        private Office2007ColorScheme _currentTheme = default(Office2007ColorScheme);
    }
}
