// Own class that the first commit lacks: the "Verwaltung" page of the data panels (UDDataUI,
// UCDataUI). It shows the master data of the personal account chosen in the input mask on the
// pages Allgemein, Adresse, Bank (BankingInf) and Prüfung (AuditConfig), and the account's rule
// set in the rule manager (page Regeln), built like UAGeneralRules next to it. The input mask
// chooses the account through SelectedKreditorAccountNr / SelectedDebitorAccountNr.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using common_cs;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Rules;
using UARegel;

namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
    public class Management : UVComponent, IDataUITab, IUpdatable, IExternFibuProperty, IStackManagerProperty
    {
        private readonly TabControl _tabControl;
        private readonly TabPage _rulePage;
        private readonly StammdatenInf _general;
        private readonly StammdatenInf _address;
        private readonly BankingInf _bankingInfo;
        private readonly AuditConfig _auditConfig;
        private readonly UDRuleManager _ruleManager;

        private IExternFibu _ExternFibu;
        private CStackManager _stapelManager;
        private ManagementRoleModels _role = ManagementRoleModels.KREDITOR_ROLE;
        private long _selectedAccountNr;
        private ManagementData _data;

        public Management()
            : base(new List<LicenseModel> { LicenseModel.ManagementRulesAndBooking })
        {
            _general = StammdatenInf.CreateGeneral();
            _address = StammdatenInf.CreateAddress();
            _bankingInfo = new BankingInf();
            _auditConfig = new AuditConfig();
            _ruleManager = new UDRuleManager { Dock = DockStyle.Fill, AutoScroll = true, DrawRuleOnImage = false };

            _tabControl = new TabControl { Dock = DockStyle.Fill };
            AddPage("Allgemein", _general);
            AddPage("Adresse", _address);
            AddPage("Bank", _bankingInfo);
            AddPage("Prüfung", _auditConfig);
            _rulePage = AddPage("Regeln", _ruleManager);
            _tabControl.SelectedIndexChanged += (s, e) => OnVisibleOrEnableChanged();
            Controls.Add(_tabControl);

            _general.DoSaveAll += (s, e) => SaveAll();
            _address.DoSaveAll += (s, e) => SaveAll();
            _bankingInfo.DoSaveAll += (s, e) => SaveAll();
            _auditConfig.DoSaveAll += (s, e) => SaveAll();
        }

        private TabPage AddPage(string text, Control ctrl)
        {
            TabPage page = new TabPage(text) { Name = text, AutoScroll = true };
            if (ctrl.Dock == DockStyle.None)
                ctrl.Dock = DockStyle.Top;
            page.Controls.Add(ctrl);
            _tabControl.TabPages.Add(page);
            return page;
        }

        #region pages

        public UAOcrTransmitterCtrl General { get { return _general; } }
        public UAOcrTransmitterCtrl Address { get { return _address; } }
        public BankingInf BankingInfo { get { return _bankingInfo; } }
        public AuditConfig AuditConfig { get { return _auditConfig; } }
        public UDRuleManager RuleManager { get { return _ruleManager; } }

        /// <summary>Text of the selected page ("Allgemein", "Adresse", "Bank", "Prüfung", "Regeln").</summary>
        public string GetTabActiv
        {
            get { return _tabControl.SelectedTab != null ? _tabControl.SelectedTab.Text : string.Empty; }
        }

        /// <summary>Selects the page with this text; an unknown text changes nothing.</summary>
        public string SetTabActiv
        {
            set
            {
                foreach (TabPage page in _tabControl.TabPages)
                {
                    if (page.Text.Equals(value) || page.Name.Equals(value))
                    {
                        _tabControl.SelectedTab = page;
                        return;
                    }
                }
            }
        }

        #endregion

        #region data of the panel

        public string DocUID { get; set; }
        public string PageUID { get; set; }

        /// <summary>The client whose accounts are shown; built from the client context when not given.</summary>
        public MandantInfo MandantInfo { get; set; }

        /// <summary>Connection the panel may share; the pages open their own ones.</summary>
        public OdbcConnection OdbcConn { get; set; }

        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set
            {
                _ExternFibu = value;
                _general.ExternFibu = value;
                _address.ExternFibu = value;
                _bankingInfo.ExternFibu = value;
                _auditConfig.ExternFibu = value;
                _ruleManager.ExternFibu = value;
            }
        }

        public CStackManager StapelManager
        {
            get { return _stapelManager; }
            set
            {
                _stapelManager = value;
                _ruleManager.StapelManager = value;
            }
        }

        /// <summary>Shows the creditor account with this number (0: none).</summary>
        public long SelectedKreditorAccountNr
        {
            get { return _role == ManagementRoleModels.KREDITOR_ROLE ? _selectedAccountNr : 0; }
            set { SelectAccount(ManagementRoleModels.KREDITOR_ROLE, value); }
        }

        /// <summary>Shows the debtor account with this number (0: none).</summary>
        public long SelectedDebitorAccountNr
        {
            get { return _role == ManagementRoleModels.DEBITOR_ROLE ? _selectedAccountNr : 0; }
            set { SelectAccount(ManagementRoleModels.DEBITOR_ROLE, value); }
        }

        private void SelectAccount(ManagementRoleModels role, long nr)
        {
            bool changed = role != _role || nr != _selectedAccountNr;
            _role = role;
            _selectedAccountNr = nr;
            if (changed && Visible && Enabled)
                UpdatePersKontoNr();
        }

        #endregion

        protected override void Start()
        {
            base.Start();
            foreach (UVComponent page in new UVComponent[] { _general, _address, _bankingInfo, _auditConfig, _ruleManager })
                page.SetContext(Context.Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
            if (Context.MandantContext != null)
                Context.MandantContext.MandantChanged += (s, e) => { MandantInfo = null; UpdatePersKontoNr(); };
        }

        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            DocUID = args.SelectedDocUID;
        }

        /// <summary>Loads the selected account into the pages and its rule set into the rule manager.</summary>
        public void UpdatePersKontoNr()
        {
            if (!SuccessfullRegistered || Context.MandantContext == null || Context.MandantContext.Data.MandantNr == -1)
            {
                ShowData(null);
                _ruleManager.RuleMask = null;
                return;
            }

            ManagementData md = null;
            if (_selectedAccountNr != 0 && _ExternFibu != null)
            {
                md = new ManagementData
                {
                    ExternFibu = _ExternFibu,
                    MandInfo = GetMandantInfo(),
                    ManagementRoleModel = _role
                };
                md.Load(_selectedAccountNr, Context.SystemContext.Data.DBContext.ConnStrUD);
            }
            ShowData(md);
            UpdateRuleMask();
        }

        private MandantInfo GetMandantInfo()
        {
            if (MandantInfo == null)
            {
                var mc = Context.MandantContext.Data;
                MandantInfo = new MandantInfo(mc.MandantNr, mc.Kanzlei, (int)Context.SystemContext.Data.Fibu) { BetriebsNr = mc.GlbBetriebNr };
            }
            return MandantInfo;
        }

        private void ShowData(ManagementData md)
        {
            _data = md;
            _bankingInfo.ManagementRoleModel = _role;
            _general.UpdateData(md);
            _address.UpdateData(md);
            _bankingInfo.UpdateData(md);
            _auditConfig.UpdateData(md);
        }

        /// <summary>
        /// The creditor's rule set is loaded only while the Regeln page is shown, like the general
        /// rules; then the manager also draws on the current page.
        /// </summary>
        private void UpdateRuleMask()
        {
            _ruleManager.DrawRuleOnImage = Visible && _tabControl.SelectedTab == _rulePage;
            if (!_ruleManager.DrawRuleOnImage || _role != ManagementRoleModels.KREDITOR_ROLE || _selectedAccountNr == 0
                || string.IsNullOrEmpty(PageUID) || Context.UserContext == null || Context.UserContext.LicModel == LicenseModel.QS)
            {
                _ruleManager.RuleMask = null;
                return;
            }

            var mc = Context.MandantContext.Data;
            int modul = Context.Modul == UniarchModul.LIEFERSCHEIN ? 1 : 0;
            Mask mask;
            UAManagement.BoolResult result = new MaskView(Context.SystemContext.Data.Fibu, Context.SystemContext.Data.DBContext.ConnStrUD)
                .GetRuleMask(modul, (int)ManagementRoleModels.KREDITOR_ROLE, mc.MandantNr, mc.Kanzlei, _selectedAccountNr, mc.GlbBetriebNr,
                    Context.SystemContext.Data.Fibu, 0, Context.UserContext.Data.StrKuerzel, out mask);
            _ruleManager.RuleMask = result.Result ? mask : null;
            if (!result.Result && result.Error != null && !string.IsNullOrEmpty(result.Error.ErrorMsg))
                MessageBox.Show(result.Error.ErrorMsg, "Regelmanager", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (_ruleManager.RuleMask != null)
                _ruleManager.UpdatePage(DocUID, PageUID);
        }

        public void UpdatePageUID(string pageUID)
        {
            PageUID = pageUID;
            if (_ruleManager.DrawRuleOnImage)
            {
                if (_ruleManager.RuleMask == null)
                    UpdateRuleMask();
                else
                    _ruleManager.UpdatePage(DocUID, PageUID);
            }
        }

        /// <summary>Called when the page becomes visible or another sub-page is chosen.</summary>
        public void OnVisibleOrEnableChanged()
        {
            if (Visible && Enabled)
                UpdateRuleMask();
            else
                _ruleManager.DrawRuleOnImage = false;
        }

        /// <summary>Reads the shown account again, e.g. after it was changed in an account dialog.</summary>
        public void RefreshInputMasks()
        {
            if (_data != null)
            {
                _data.Refresh(Context.SystemContext.Data.DBContext.ConnStrUD);
                ShowData(_data);
            }
        }

        /// <summary>Every page takes its editors into the record; the account is exported once at the end.</summary>
        private void SaveAll()
        {
            if (_data == null)
                return;
            _general.Save(false);
            _address.Save(false);
            _auditConfig.Save(false);
            _bankingInfo.Save(true);
        }
    }
}
