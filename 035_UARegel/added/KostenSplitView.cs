// Own class that the first commit lacks (UDRuleManager creates it for rules of field kind
// KOSTEN_SPLIT, the account assignment suggestion, FELD_ART 33): the rule view of a cost split.
// Like UmsatzSplitView it shows the standard rule view (anchor and pattern) on its first tab; the
// second tab edits the booking lines of the suggestion (SysVorschlagInfo) the rule points to.
// The rule's pattern text holds the suggestion's UID (RuleDataKostSplit.VorschlagUID), so
// MusterText gives that UID back instead of a search pattern.
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Rules;
using UAManagement.Fibu;

namespace UARegel.RuleItemViews
{
    public class KostenSplitView : RuleItemView, IRuleItemView
    {
        private readonly TabControl _tabControl;
        private readonly TabPage _tabRule;
        private readonly StdRuleItemViewer _stdRuleItemViewer;
        private readonly DataGridView _gridLines;
        private readonly BindingList<SysBuVorschlagInfo> _lines = new BindingList<SysBuVorschlagInfo>();

        private CMandantContext _MandContext;
        private IExternFibu _ExternFibu;
        private string _VorschlagUID = string.Empty;
        private Sys_Konten_VorschlagInfo _KontoVorschlag;

        public KostenSplitView()
        {
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

            _stdRuleItemViewer = new StdRuleItemViewer { Dock = DockStyle.Fill };
            _tabRule = new TabPage("Regel");
            _tabRule.Controls.Add(_stdRuleItemViewer);

            _gridLines = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = true,
                AllowUserToAddRows = true,
                AllowUserToDeleteRows = true,
                DataSource = _lines
            };
            _lines.AllowNew = true;
            _gridLines.DataBindingComplete += (s, e) => SetColumnHeaders();
            _gridLines.CellValueChanged += (s, e) => OnViewDataChanged();
            _gridLines.UserDeletedRow += (s, e) => OnViewDataChanged();
            TabPage tabLines = new TabPage("Kontierung");
            tabLines.Controls.Add(_gridLines);

            _tabControl = new TabControl { Dock = DockStyle.Fill };
            _tabControl.TabPages.Add(_tabRule);
            _tabControl.TabPages.Add(tabLines);
            Controls.Add(_tabControl);
            Size = new System.Drawing.Size(261, 349);

            _stdRuleItemViewer.LocalSearchAreaStateChanged += (s, e) => LocalSearchAreaStateChanged?.Invoke(s, e);
            _stdRuleItemViewer.DesignToolActivationChanged += (s, e) => DesignToolActivationChanged?.Invoke(s, e);
            _stdRuleItemViewer.ViewDataChanged += (s, e) => ViewDataChanged?.Invoke(s, e);
        }

        public void Initialize(CMandantContext mandContext, IExternFibu fibu)
        {
            _MandContext = mandContext;
            _ExternFibu = fibu;
        }

        public void SetStdItemViewActive()
        {
            _tabControl.SelectedTab = _tabRule;
        }

        private void SetColumnHeaders()
        {
            foreach (DataGridViewColumn col in _gridLines.Columns)
            {
                switch (col.DataPropertyName)
                {
                    case "POS": col.HeaderText = "Pos."; break;
                    case "GKONTO": col.HeaderText = "Gegenkonto"; break;
                    case "BU": col.HeaderText = "BU"; break;
                    case "KOST1": col.HeaderText = "Kost 1"; break;
                    case "KOST2": col.HeaderText = "Kost 2"; break;
                    case "UKNR": col.HeaderText = "UKNR"; col.Visible = _MandContext != null && _MandContext.Data.SystemContext.Data.UKNR_InUse; break;
                    case "TEXT": col.HeaderText = "Text"; break;
                    case "ART": col.HeaderText = "Art"; break;
                    case "WERT": col.HeaderText = "Wert"; break;
                    case "STEUER_SATZ": col.HeaderText = "Steuersatz"; break;
                }
            }
        }

        private void OnViewDataChanged()
        {
            ViewDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #region IRuleItemView

        public void UpdateView(int selOptionIndex, int iFieldType, Mask mask, UltraToolTipManager toolManager)
        {
            _stdRuleItemViewer.UpdateView(selOptionIndex, iFieldType, mask, toolManager);

            _lines.Clear();
            _KontoVorschlag = null;
            _VorschlagUID = string.Empty;
            RuleDataKostSplit rule = mask.GetRules(iFieldType)[selOptionIndex] as RuleDataKostSplit;
            if (rule == null)
                return;

            _VorschlagUID = rule.VorschlagUID ?? string.Empty;
            if (rule.VorschlagInfo != null)
            {
                _KontoVorschlag = rule.VorschlagInfo.KontoVorschlag;
                if (rule.VorschlagInfo.Buchungsvorschlaege != null)
                {
                    foreach (SysBuVorschlagInfo line in rule.VorschlagInfo.Buchungsvorschlaege.OrderBy(l => l.POS))
                        _lines.Add(line.Clone());
                }
            }
        }

        /// <summary>
        /// Writes the booking lines into the rule. A rule that gets its first lines also gets a new
        /// suggestion UID, and the suggestion is created in the database, because saving the mask
        /// only updates existing suggestions.
        /// </summary>
        public void UpdateData(RuleData newRule)
        {
            RuleDataKostSplit rule = newRule as RuleDataKostSplit;
            if (rule == null)
                return;

            SysBuVorschlagInfo[] lines = _lines.Where(l => l != null).ToArray();
            for (int i = 0; i < lines.Length; i++)
                lines[i].POS = i + 1;

            if (lines.Length == 0 && string.IsNullOrEmpty(_VorschlagUID))
                return;

            bool bNew = string.IsNullOrEmpty(_VorschlagUID);
            if (bNew)
                _VorschlagUID = Guid.NewGuid().ToString("N").ToUpper();
            if (_KontoVorschlag == null)
                _KontoVorschlag = new Sys_Konten_VorschlagInfo();

            SysVorschlagInfo info = new SysVorschlagInfo { KontoVorschlag = _KontoVorschlag, Buchungsvorschlaege = lines };
            info.UID = _VorschlagUID;

            if (bNew && _MandContext != null)
            {
                using (OdbcConnection con = new OdbcConnection(_MandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    SysVorschlagInfo created = CSysVorschlag.Create(info, con);
                    if (created.Error != null)
                        MessageBox.Show(this, created.Error.ErrorMsg, "Regel-Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            rule.VorschlagUID = _VorschlagUID;
            rule.VorschlagInfo = info;
        }

        public void OnAnchorSearchAreaCreated()
        {
            _stdRuleItemViewer.OnAnchorSearchAreaCreated();
        }

        public void OnAnchorTextCreated(string sText)
        {
            _stdRuleItemViewer.OnAnchorTextCreated(sText);
        }

        public void OnPatternTextCreated(string sText)
        {
            _stdRuleItemViewer.OnPatternTextCreated(sText);
        }

        public void SetToolTipText(UltraToolTipManager ultraToolTipManager)
        {
            _stdRuleItemViewer.SetToolTipText(ultraToolTipManager);
        }

        public void UncheckedDesignToolBtns()
        {
            _stdRuleItemViewer.UncheckedDesignToolBtns();
        }

        public void EnableAll()
        {
            _stdRuleItemViewer.EnableAll();
            Enabled = true;
        }

        public void DisableAll()
        {
            _stdRuleItemViewer.DisableAll();
            Enabled = false;
        }

        public string AnkerText
        {
            get { return _stdRuleItemViewer.AnkerText; }
            set { _stdRuleItemViewer.AnkerText = value; }
        }

        /// <summary>The UID of the suggestion, which the rule keeps as its pattern text.</summary>
        public string MusterText
        {
            get { return _VorschlagUID; }
            set { _VorschlagUID = value ?? string.Empty; }
        }

        public string WKZ
        {
            get { return _stdRuleItemViewer.WKZ; }
            set { _stdRuleItemViewer.WKZ = value; }
        }

        public bool LokalAnchorSearchArea
        {
            get { return _stdRuleItemViewer.LokalAnchorSearchArea; }
            set { _stdRuleItemViewer.LokalAnchorSearchArea = value; }
        }

        public RulePart ActiveRule
        {
            get { return _stdRuleItemViewer.ActiveRule; }
            set { _stdRuleItemViewer.ActiveRule = value; }
        }

        public event EventHandler<EventArgs> ViewDataChanged;
        public event EventHandler<EventArgs> LocalSearchAreaStateChanged;
        public event EventHandler<EventArgs> DesignToolActivationChanged;

        #endregion
    }
}
