/*
 * Hosts a panel for editing the recognition rules of a Mask. It shows a list of field types, one
 * rule-item view for the selected type, and a combo box of numbered alternatives for that type.
 * Setting RuleMask saves and unlocks the previous mask, loads the new mask's rules from the
 * database, fills the field-type list through the overridable MapFieldIDsToIndex and selects its
 * first row. Selecting a type snapshots its rules as a rollback point. SetViewToRule then pushes
 * the chosen alternative into the RuleDesigner drawn over the page viewer and into the item view.
 * UpdateData pulls edits back into the mask, and SaveData checks them, asks, then writes them to
 * the database or rolls back. Rules for which RuleData.IsBetragRule holds are paired with one
 * Waehrung rule that is created, saved, restored and deleted along with them, and UpdatePage loads
 * a page's image and OCR text into the designer through a per-instance temp folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolTip;
using Dralalio;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Controls;
using Dralalio.UACommonUD.Rules;
using UAManagement.Context;
using UAManagement.Fibu;
using UARegel.RuleItemViews;
using RulePartData = Dralalio.UACommonUD.RulePartData;
using System.Runtime.CompilerServices;
using Dralalio.Annotationen;
using UARegel.RuleManager;

namespace UARegel
{
    /// <summary>
    /// Derived classes adapt it through MapFieldIDsToIndex, CreateRuleItemView,
    /// GetRuleItemViewFromViewPool, CreateRuleData, UpdateRuleData, UpdateView, IsDirty, SaveData
    /// and SaveDataToDB. The base versions give an empty field list and a StdRuleItemViewer.
    /// </summary>
    public class UARuleManager : UVComponent, ISDKRuleManager
	{
        /// <summary>
        /// These field type numbers get special handling: a Betrag rule also compares the paired
        /// Waehrung rule in IsDirty, and Netto1 and Brutto1 may hold more alternatives in
        /// UpdateView.
        /// </summary>
        private const int BetragFieldType = 3;
        private const int WaehrungFieldType = 14;
        private const int Netto1FieldType = 24;
        private const int Brutto1FieldType = 33;

		/// <summary>
		/// Field type currently shown. It is -1 until a type is selected and again after a new mask
		/// is set; while it is negative, SetRuleToSelectedIndex saves nothing and UpdateData skips
		/// UpdateRuleData.
		/// </summary>
		protected int _CurFieldType = -1;
        /// <summary>
        /// When the current field type equals this value, SaveData warns about rules whose anchor
        /// has an empty search area.
        /// </summary>
        protected FieldType _KennungType;
        /// <summary>
        /// Maps a list row index to its field type. It is rebuilt from _FieldTypeNameMap whenever a
        /// row is added or removed, because row indexes shift.
        /// </summary>
        protected Dictionary<int, int> _IndexFieldTypeMap = new Dictionary<int, int>();
        /// <summary>
        /// Maps a field type to its display name. AddIndexField keeps both keys and names unique,
        /// which the row lookups by name depend on.
        /// </summary>
        protected Dictionary<int, string> _FieldTypeNameMap = new Dictionary<int, string>();
        private RuleDesigner _RuleDesigner;
        /// <summary>
        /// Clones of the current type's rules taken by SetRollbackPoint. Null means the type had no
        /// rules, so Rollback deletes the type instead of restoring it; IsDirty also compares
        /// against these.
        /// </summary>
        private List<RuleData> _oldRules = new List<RuleData>();
        /// <summary>
        /// Clone of Waehrung alternative 0, captured only when a Betrag type becomes the rollback
        /// point.
        /// </summary>
        private RuleData _oldWKZ;
        private Dictionary<string, SysBuVorschlagInfos> _oldKostenaufteilungen = new Dictionary<string, SysBuVorschlagInfos>();
        /// <summary>
        /// Zero-based index of the alternative shown in the designer and the combo box.
        /// </summary>
        protected int _CurAlternativeIndex;
        /// <summary>
        /// True while UpdateView fills and selects the combo box. It stops the SelectedIndexChanged
        /// handler from re-entering through AlternativeRButtonChanged.
        /// </summary>
        private bool _ViewUpdateMode;

        /// <summary>
        /// While inactive, the mask is parked in _InaktiveMask and RuleMask is null, so its lock is
        /// released. Reactivating reloads the mask from its key fields.
        /// </summary>
        private bool _Active = true;
        private Mask _InaktiveMask;

        /// <summary>
        /// IDs from the last UpdatePage call. _LoadedInDesignerPageID is the page whose OCR file
        /// the designer holds, and the Active setter compares it when deciding whether to reload.
        /// </summary>
        private string _CurDocID;
        private string _CurPageID;
        private string _LoadedInDesignerPageID;
        /// <summary>
        /// Per-instance folder under the user's temp path, named by a GUID without hyphens in upper
        /// case. Page files are extracted into it, and Dispose deletes it recursively.
        /// </summary>
        private string _TempDir;
        private CStackManager _StapelManager;

        /// <summary>
        /// Created in Start with the Fibu data and the connection string; an unknown custom field
        /// type is reported in a message box.
        /// </summary>
        protected MaskView maskView;
        /// <summary>
        /// Looked up first by GetRuleItemView; cleared together with the pool whenever a new mask
        /// is set.
        /// </summary>
        protected Dictionary<int, IRuleItemView> _FieldTypeRuleItemViewMap = new Dictionary<int, IRuleItemView>();
        /// <summary>
        /// Searched by GetRuleItemViewFromViewPool before a new item view is created.
        /// </summary>
        protected List<IRuleItemView> _RuleItmeViewPool = new List<IRuleItemView>();
        /// <summary>
        /// The view currently placed in pRuleViewContainer. It is null until a type is first shown,
        /// which is why most callers check it.
        /// </summary>
        protected IRuleItemView _CurRuleItemView;

        private System.ComponentModel.IContainer components;
        protected ScrollingListBox fieldTypeList;
        private System.Windows.Forms.Label label3;
        private UltraButton ubtn_Save;
        protected UltraToolTipManager ultraToolTipManager1;
        private System.Windows.Forms.GroupBox _AlternativeGroup;
        private System.Windows.Forms.Button _rbtnOptionNeu;
        private System.Windows.Forms.Button _rbtnOptionDelete;
        private System.Windows.Forms.Panel pRuleViewContainer;
        private System.Windows.Forms.ComboBox cbAlternative;

        /// <summary>
        /// Source of documents and pages for UpdatePage; it must be set before a page is drawn.
        /// </summary>
        public CStackManager StapelManager
        {
            get
            {
                return _StapelManager;
            }

            set
            {
                _StapelManager = value;
            }
        }


        protected Mask _RuleMask;

        public Mask RuleMask
        {
            get
            {
                return _RuleMask;
            }
            // The order matters. Pending edits of the old mask are saved with a prompt and its
            // lock released before any state is reset. Clearing _oldRules and _oldWKZ keeps a
            // rollback from applying the old mask's snapshot to the new one.
            set
            {
                SaveData(true, false, false);
                Unlock();
                _CurFieldType = -1;
                _oldRules = null;
                _oldWKZ = null;
                DeleteRule();
                // Item views are dropped so the next selection builds views for the new mask.
                _RuleItmeViewPool.Clear();
                _FieldTypeRuleItemViewMap.Clear();
                _RuleMask = value;
                // A null mask leaves all controls disabled; this is how hiding, disabling or
                // deactivating the control releases a mask.
                if(_RuleMask == null)
                {
                    DisableAll();
                }
                else
                {
                    EnableAll();
                    // Rules are loaded before the list is filled so the owner-drawn rows can show
                    // in bold the types that already have a stored rule.
                    _RuleMask.LoadRulesFromDB(Context.SystemContext.Data.DBContext.ConnStrUD);
                    MapFieldIDsToIndexAndAddToList();
                    // Selecting row 0 raises SelectedIndexChanged; because _CurFieldType was just
                    // reset to -1, the handler loads that type's rule once it has been attached in
                    // Start.
                    if (_IndexFieldTypeMap.Count > 0)
                    {
                        SelectRule(_IndexFieldTypeMap[0]);
                    }
                }
				// Repaints the rows so their bold and gray state follows the new mask.
				fieldTypeList.Invalidate();
            }
        }

        /// <summary>
        /// The item view is enabled as well, if one exists; DisableAll mirrors this.
        /// </summary>
        protected virtual void EnableAll()
        {
            fieldTypeList.Enabled = true;
            if(_CurRuleItemView != null)
            {
                _CurRuleItemView.EnableAll();
            }
            ubtn_Save.Enabled = true;
            _rbtnOptionNeu.Enabled = true;
            _rbtnOptionDelete.Enabled = true;
            cbAlternative.Enabled = true;
        }

        /// <summary>
        /// Write-only switch for the owner of the control, mapped to EnableAll or DisableAll.
        /// </summary>
        public bool EnableRuleManager
        {
            set
            {
                if (value)
                {
                    EnableAll();
                }
                else
                {
                    DisableAll();
                }
            }
        }

        protected virtual void DisableAll()
        {
            fieldTypeList.Enabled = false;
            ubtn_Save.Enabled = false;
            _rbtnOptionNeu.Enabled = false;
            _rbtnOptionDelete.Enabled = false;
            cbAlternative.Enabled = false;
            // Called without rules, it empties the alternatives combo box.
            UpdateOptionsView();
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.DisableAll();
            }
        }

        /// <summary>
        /// Clears the names, the row map and the visible rows together so the three stay
        /// consistent.
        /// </summary>
        protected void ClearIndexFields()
        {
            _FieldTypeNameMap.Clear();
            _IndexFieldTypeMap.Clear();
            fieldTypeList.Items.Clear();
        }

        /// <summary>
        /// Ignores a type whose number or name is already present. Otherwise it appends the name
        /// and rebuilds the row map by looking up each name's row. For example, adding "B" with
        /// type 5 after "A" with type 3 gives row 0 → 3 and row 1 → 5.
        /// </summary>
        protected void AddIndexField(string sFieldName, int iFieldType)
        {
            if(!_FieldTypeNameMap.ContainsKey(iFieldType) && !_FieldTypeNameMap.ContainsValue(sFieldName))
            {
                fieldTypeList.Items.Add(sFieldName);
                _FieldTypeNameMap.Add(iFieldType, sFieldName);
                _IndexFieldTypeMap.Clear();
                foreach(KeyValuePair<int, string> entry in _FieldTypeNameMap)
                {
                    _IndexFieldTypeMap.Add(fieldTypeList.Items.IndexOf(entry.Value), entry.Key);
                }
            }
        }

        /// <summary>
        /// Removes the row and rebuilds the map, so later rows move up by one. For example,
        /// removing type 3 from rows [3, 5] leaves row 0 → 5.
        /// </summary>
        protected void DeleteIndexField(int iFieldType)
        {
            if (_FieldTypeNameMap.ContainsKey(iFieldType))
            {
                int iIndex = fieldTypeList.Items.IndexOf(_FieldTypeNameMap[iFieldType]);
                fieldTypeList.Items.RemoveAt(iIndex);
                _FieldTypeNameMap.Remove(iFieldType);
                _IndexFieldTypeMap.Clear();
                foreach (KeyValuePair<int, string> entry in _FieldTypeNameMap)
                {
                    _IndexFieldTypeMap.Add(fieldTypeList.Items.IndexOf(entry.Value), entry.Key);
                }
            }
        }

        /// <summary>
        /// The base class receives the licence models Standard and Premium. The control starts
        /// disabled until a mask is set.
        /// </summary>
        public UARuleManager() : base(new List<LicenseModel>() { LicenseModel.Standard, LicenseModel.Premium })
		{
			InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            DisableAll();
            Load += new EventHandler(UARuleManager_Load);
		}

        private void UARuleManager_Load(object sender, EventArgs e)
        {
            // The button icons are replaced only when the DPI factor differs from 1; at standard
            // scaling the designer images stay.
            var scaleFactor = CDPI_AwareHelper.GetDPIFactor(this);
            if (scaleFactor != 1)
            {
                CDPI_AwareHelper.SetIcon(scaleFactor, _rbtnOptionNeu, CDPI_AwareHelper.IconKey.Add);
                CDPI_AwareHelper.SetIcon(scaleFactor, _rbtnOptionDelete, CDPI_AwareHelper.IconKey.Delete);
                CDPI_AwareHelper.SetIcon(scaleFactor, ubtn_Save, CDPI_AwareHelper.IconKey.Save);
            }
        }

        /// <summary>
        /// Becoming disabled, through the rule in UpdateDrawRuleOnImage, drops the mask.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateDrawRuleOnImage();
        }

        /// <summary>
        /// Becoming hidden drops the mask the same way.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            UpdateDrawRuleOnImage();
        }

        public void UpdateDrawRuleOnImage()
        {
            // Rules are drawn only when the control is visible, enabled and has a mask. This sets
            // the field only; the designer's visibility follows it when the Viewer setter next
            // applies DrawRuleOnImage.
            _DrawRuleOnImage = Visible && Enabled && RuleMask != null;
            if (!_DrawRuleOnImage)
            {
                // Setting RuleMask to null runs its setter, which saves with a prompt and unlocks
                // the mask.
                RuleMask = null;
            }
        }

        /// <summary>
        /// Fills the list and selects row 0 before the SelectedIndexChanged handler is attached, so
        /// this first selection does not load a rule.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            maskView = new MaskView(Context.SystemContext.Data.Fibu, Context.SystemContext.Data.DBContext.ConnStrUD);
            maskView.CustomFieldTypeUnknown += delegate (object sender, string message) {MessageBox.Show(message);};
            MapFieldIDsToIndexAndAddToList();
            if(fieldTypeList.Items.Count > 0)
            {
                fieldTypeList.SelectedIndex = 0;
            }
            fieldTypeList.SelectedIndexChanged += new EventHandler(this.RuleClasses_SelectedIndexChanged);
            // Tooltips stay visible for 20000 ms.
            ultraToolTipManager1.AutoPopDelay = 20000;
            // Each instance gets its own folder, so extracted page files of two panels do not
            // collide.
            _TempDir = Context.UserContext.Data.DEF_TMP + "\\" + Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            SetToolTipText();
        }

        /// <summary>
        /// Sets the item view's tooltips, then German texts for the save, delete and new buttons.
        /// </summary>
        protected virtual void SetToolTipText()
        {
            if(_CurRuleItemView != null)
            {
                _CurRuleItemView.SetToolTipText(ultraToolTipManager1);
            }
            UltraToolTipInfo ultraToolTipInfo1 = new UltraToolTipInfo();
            ultraToolTipInfo1.ToolTipText = "Regel speichern";
            ultraToolTipManager1.SetUltraToolTip(ubtn_Save, ultraToolTipInfo1);
            ultraToolTipInfo1 = new UltraToolTipInfo();
            ultraToolTipInfo1.ToolTipText = "Regel löschen";
            ultraToolTipManager1.SetUltraToolTip(_rbtnOptionDelete, ultraToolTipInfo1);
            ultraToolTipInfo1 = new UltraToolTipInfo();
            ultraToolTipInfo1.ToolTipText = "Regel anlegen";
            ultraToolTipManager1.SetUltraToolTip(_rbtnOptionNeu, ultraToolTipInfo1);
        }

        /// <summary>
        /// The base clears the row map and the list and returns null, so no rows appear. Overrides
        /// return a map of field type to display name.
        /// </summary>
        protected virtual Dictionary<int, string> MapFieldIDsToIndex()
        {
            _IndexFieldTypeMap.Clear();
            fieldTypeList.Items.Clear();
            return null;
        }

        /// <summary>
        /// Each pair goes through AddIndexField, so a repeated type or name is dropped.
        /// </summary>
        private void MapFieldIDsToIndexAndAddToList()
        {
            Dictionary<int, string> dic = MapFieldIDsToIndex();
            if(dic != null)
            {
                foreach (KeyValuePair<int, string> entry in dic)
                {
                    AddIndexField(entry.Value, entry.Key);
                }
            }
        }

        /// <summary>
        /// Forwards to the designer, tagged with the page ID last passed to UpdatePage.
        /// </summary>
        public bool SetNewDocByImage(string fileName, string tempFileName)
        {
            return _RuleDesigner.SetNewDocByImageFile(fileName, tempFileName, _CurPageID);
        }

        public void SetNewDocByOCR(string imgName, string ocrName)
        {
            _RuleDesigner.SetNewDocByOCRFile(imgName, ocrName, _CurPageID);
        }

        /// <summary>
        /// Delegates to the designer and does nothing before a Viewer has been set.
        /// </summary>
        public void DeleteRule()
        {
            if (_RuleDesigner != null)
            {
                _RuleDesigner.DeleteRule();
            }
        }

        private UAGdViewer _Viewer;

        public UAGdViewer Viewer
        {
            get
            {
                return _Viewer;
            }
            // Each non-null viewer gets a new RuleDesigner with its events wired, and the stored
            // drawing flag is reapplied so the designer's visibility matches the state computed
            // earlier.
            set
            {
                _Viewer = value;
                if (_Viewer != null)
                {
                    _RuleDesigner = new RuleDesigner(_Viewer, null);
                    _RuleDesigner.SelectedRulePartChanged += new RuleDesigner.SelectedRulePartChangedEventHandler(_RuleDesigner_SelectedRulePartChanged);
                    _RuleDesigner.PatternTextCreated += new RuleDesigner.PatternTextCreatedEventHandler(_RuleDesigner_PatternTextCreated);
                    _RuleDesigner.AchorTextCreated += new RuleDesigner.PatternTextCreatedEventHandler(_RuleDesigner_AchorTextCreated);
                    _RuleDesigner.AnchorSearchAreaCreated += new EventHandler<EventArgs>(_RuleDesigner_AnchorSearchAreaCreated);
                    _RuleDesigner.AnchorSearchAreaDeleted += new EventHandler<EventArgs>(_RuleDesigner_AnchorSearchAreaDeleted);
                    DrawRuleOnImage = _DrawRuleOnImage;
                }
                else
                {
                    // disable all
                    DisableAll();
                    DeleteRule();
                }
            }
        }

        /// <summary>
        /// When the designer removes the anchor search area, the view is told that no local search
        /// area exists.
        /// </summary>
        private void _RuleDesigner_AnchorSearchAreaDeleted(object sender, EventArgs e)
        {
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.LokalAnchorSearchArea = false;
            }
        }

        /// <summary>
        /// DesignToolActivated is raised when a design tool is taken up. DesignToolDeactivated is
        /// raised at the end of every SaveData call that has a mask.
        /// </summary>
        public event EventHandler DesignToolActivated;
        public event EventHandler<EventArgs> DesignToolDeactivated;
        
        /// <summary>
        /// Last rule part reported by the designer; used to react only to real changes.
        /// </summary>
        RulePart _SelectedRulePart;

        /// <summary>
        /// Any report from the designer turns design mode on and raises DesignToolActivated. Only a
        /// different part resets the tool buttons and tells the view which part is now active.
        /// </summary>
        private void _RuleDesigner_SelectedRulePartChanged(object sender, RulePart selectedRulePart)
        {
            ActiveDesignTool = true;
            if (DesignToolActivated != null)
            {
                DesignToolActivated(this, new EventArgs());
            }
            if (_SelectedRulePart != selectedRulePart)
            {
                _SelectedRulePart = selectedRulePart;
                UncheckedDesignToolBtns();
                if (_CurRuleItemView != null)
                {
                    _CurRuleItemView.ActiveRule = selectedRulePart;
                }
            }
        }

        /// <summary>
        /// The view asks to edit its active part. For AnchorSearchArea, AnchorArea and
        /// PatternSearchArea, design mode is turned on, the event raised and the part opened in the
        /// designer; other parts are ignored.
        /// </summary>
        private void view_DesignToolActivationChanged(object sender, EventArgs e)
        {
            if(_CurRuleItemView != null)
            {
                switch(_CurRuleItemView.ActiveRule)
                {
                    case RulePart.AnchorSearchArea:
                        ActiveDesignTool = true;
                        if (DesignToolActivated != null)
                        {
                            DesignToolActivated(this, new EventArgs());
                        }
                        _RuleDesigner.EditRulePart(RulePart.AnchorSearchArea);
                        break;
                    case RulePart.AnchorArea:
                        ActiveDesignTool = true;
                        if (DesignToolActivated != null)
                        {
                            DesignToolActivated(this, new EventArgs());
                        }
                        _RuleDesigner.EditRulePart(RulePart.AnchorArea);
                        break;
                    case RulePart.PatternSearchArea:
                        ActiveDesignTool = true;
                        if (DesignToolActivated != null)
                        {
                            DesignToolActivated(this, new EventArgs());
                        }
                        _RuleDesigner.EditRulePart(RulePart.PatternSearchArea);
                        break;
                }
            }
        }

        /// <summary>
        /// Walks rows 0 to Count-1, which relies on the row map having contiguous keys as
        /// AddIndexField builds it. An unknown type leaves the selection unchanged.
        /// </summary>
        public void SelectRule(int fieldType)
        {
            for (int i = 0; i < _IndexFieldTypeMap.Count; i++)
            {
                if( _IndexFieldTypeMap[i] == fieldType)
                {
                    fieldTypeList.SetSelected(i, true);
                    break;
                }
            }
        }

        private void FieldTypeList_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Row height is the floored height of a sample with tall and descending letters in the
            // list font.
            e.ItemHeight = (int)Math.Floor(e.Graphics.MeasureString("ABCy", fieldTypeList.Font).Height);
        }

        /// <summary>
        /// Rows are drawn only while the list is enabled and the index is mapped; otherwise the row
        /// stays blank.
        /// </summary>
        private void fieldTypeList_DrawItem(object sender, DrawItemEventArgs e)
        {
			if (fieldTypeList.Enabled && e.Index >= 0 && e.Index < _IndexFieldTypeMap.Count)
            {
                e.DrawBackground();
                e.DrawFocusRectangle();
                FontStyle style = e.Font.Style;
                int curFieldType = _IndexFieldTypeMap[e.Index];
                Brush brush = null;
                if(_RuleMask == null)
                {
                    brush = Brushes.LightGray;
                }
                else
                {
                    RuleData rd = _RuleMask.GetRule(curFieldType);
                    // A type is shown in bold when the mask holds a rule for it with an Id of zero
                    // or more.
                    if(rd != null && rd.Id >= 0)
                    {
                        style = FontStyle.Bold;
                    }
                    brush = Brushes.Black;
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        brush = Brushes.White;
                    }
                }
                if (brush != null)
                {
                    e.Graphics.DrawString(fieldTypeList.Items[e.Index].ToString(), new System.Drawing.Font(e.Font, style), brush, e.Bounds, StringFormat.GenericDefault);
                }
            }
        }
        
        /// <summary>
        /// Ignores -1 and unmapped rows. Reselecting the type already shown does not reload it.
        /// </summary>
        private void RuleClasses_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_IndexFieldTypeMap.ContainsKey(fieldTypeList.SelectedIndex))
            {
                return;
            }
            int curFieldType = _IndexFieldTypeMap[fieldTypeList.SelectedIndex];
            if (_CurFieldType != curFieldType)
            {
                SetRuleToSelectedIndex();
            }
        }
        
        /// <summary>
        /// Before leaving a type, its edits are saved with a prompt and rolled back if invalid. The
        /// snapshot of the new type is taken before SetViewToRule may add an empty rule, so a type
        /// without rules rolls back by deletion.
        /// </summary>
        private void SetRuleToSelectedIndex()
        {
			if (_RuleMask == null)
            {
				return;
            }
            if (_CurFieldType >= 0)
            {
                SaveData(true, true, false);
            }
            int curFieldType = _IndexFieldTypeMap[fieldTypeList.SelectedIndex];
            SetRollbackPoint(curFieldType);
            SetViewToRule(curFieldType, 0);
            fieldTypeList.Invalidate();
        }

        /// <summary>
        /// bAsk shows a yes/no prompt before saving. bRollbackIfUnvalid restores the snapshot when
        /// the user declines or the rule is incomplete. bRefreshListView repaints the list after a
        /// database write.
        /// </summary>
        public virtual void SaveData(bool bAsk, bool bRollbackIfUnvalid, bool bRefreshListView)
		{
			if (_RuleMask == null)
            {
				return;
            }
            // Designer and view edits are first copied into the mask so IsDirty sees them.
            UpdateData();
            if (IsDirty())
            {
                DialogResult result = DialogResult.Yes;
                if (bAsk)
                {
                    result = MessageBox.Show("Die Regeln wurden geändert.\nWollen Sie die Änderungen übernehmen?", "Regelmanager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                if (result == DialogResult.Yes)
                {
                    // Starts at 1 for "complete". The loop stops at the first rule whose
                    // IsCompleteRule is not positive and keeps that value; rules after it are not
                    // checked for the warnings.
                    int complete = 1;
                    List<RuleData> rules = _RuleMask.GetRules(_CurFieldType);
                    if(rules != null)
                    {
                        bool keyword2 = false;
                        bool keyword3 = false;
                        for (int i = 0; i < rules.Count && complete > 0; i++)
                        {
                            complete = rules[i].IsCompleteRule();
                            // Warns once when a rule of the Kennung type searches its anchor with
                            // an empty search area.
                            if (!keyword2 && _CurFieldType == (int)_KennungType)
                            {
                                if (rules[i].Anker.Bereich.IsEmpty)
                                {
                                    keyword2 = true;
                                }
                            }

                            if (!keyword3)
                            {
                                // Warns once for any anchor text shorter than 5 characters; for
                                // example, a 3-character text such as "Nr." triggers it. These
                                // warnings do not stop the save.
                                if (rules[i].Anker.TextMuster.Length < 5)
                                {
                                    keyword3 = true;
                                }
                            }
                        }
                        if(keyword2)
                        {
                            MessageBox.Show("Die Suche einer Kennung im gesamten Dokument\nerhöht die Analysezeit und beinhaltet die Gefahr\nvon Mehrdeutigkeiten!\n\nWenn möglich geben Sie bitte einen Suchbereich an!", "Regelmanager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        if (keyword3)
                        {
                            MessageBox.Show("Sehr kurze Suchbegriffe erhöhen die Gefahr\nvon Mehrdeutigkeiten!\n\nWenn möglich, geben Sie bitte einen längeren Suchbegriff an!", "Regelmanager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    // A null rule list also counts as complete and is saved.
                    if (complete == 1)
                    {
                        SaveDataToDB(bRefreshListView);
                    }
                    else
                    {
                        string sError = "Die aktuelle Regeländerung kann nicht übernommen werden.\n";
                        // For a match rule, a missing anchor (-1) is reported as a missing search
                        // pattern (-2). Other codes produce only the first line of the message.
                        if(complete == -1 && RuleData.IsMatchRule(_CurFieldType))
                        {
                             complete = -2;
                        }
                        if (complete == -2)
                        {
                            sError += "Das Suchmuster wurde nicht definiert.";
                        }
                        else if (complete == -1)
                        {
                            sError += "Das Ankermuster wurde nicht definiert.";
                        }
                        MessageBox.Show(sError, "Regelmanager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if(bRollbackIfUnvalid)
                        {
                            Rollback(_CurFieldType);
                        }
                    }
                }
                else if(bRollbackIfUnvalid)
                {
                    Rollback(_CurFieldType);
                }
            }
            // Raised whether or not anything changed, so listeners can end a design tool after any
            // save attempt.
            if (DesignToolDeactivated != null)
            {
                DesignToolDeactivated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Both lists null means the references are equal, so the result is not dirty. One null or
        /// different counts means dirty; the same count is decided by IsEqual for each pair. After
        /// SetRollbackPoint the snapshot is a separate list, so the element check normally decides.
        /// </summary>
        protected virtual bool IsDirty()
        {
            bool bDirty = false;
            List<RuleData> rules = _RuleMask.GetRules(_CurFieldType);
            if (rules != _oldRules)
            {
                bDirty = true;
                if (rules != null && _oldRules != null)
                {
                    if (rules.Count == _oldRules.Count)
                    {
                        bDirty = false;
                        for (int i = 0; i < rules.Count && !bDirty; i++)
                        {
                            bDirty = !rules[i].IsEqual(_oldRules[i]);
                        }
                    }
                }
                // Only the exact BetragFieldType also compares Waehrung alternative 0 with its
                // snapshot, and only when the rules themselves look unchanged.
                if (!bDirty && _CurFieldType == BetragFieldType)
                {
                    RuleData rule = _RuleMask.GetRule(WaehrungFieldType, 0);
                    if (rule != _oldWKZ)
                    {
                        bDirty = true;
                        if (rule != null && _oldWKZ != null)
                        {
                            bDirty = !rule.IsEqual(_oldWKZ);
                        }
                    }
                }
            }
            return bDirty;
        }

        /// <summary>
        /// Restores the snapshot of the type currently shown.
        /// </summary>
        public void Rollback()
        {
            Rollback(_CurFieldType);
        }
        
        /// <summary>
        /// Passes fresh clones to the mask so the snapshot itself never becomes live and can be
        /// restored again.
        /// </summary>
        private void Rollback(int fieldType)
        {
            if(_RuleMask == null)
            {
                return;
            }
            if (_oldRules == null)
            {
                _RuleMask.DeleteRule(fieldType);
            }
            else
            {
                List<RuleData> rules = new List<RuleData>();
                foreach(RuleData rule in _oldRules)
                {
                    rules.Add(rule.Clone());
                }
                _RuleMask.SetRules(rules);
            }
            // The Waehrung rule is restored or deleted alongside, keyed on the type currently
            // shown.
            if (RuleData.IsBetragRule(_CurFieldType))
            {
                if (_oldWKZ == null)
                {
                    _RuleMask.DeleteRule(WaehrungFieldType);
                }
                else
                {
                    _RuleMask.SetRules(new List<RuleData> { _oldWKZ.Clone() });
                }
            }
        }

        /// <summary>
        /// Takes deep copies so later edits to the mask cannot alter the snapshot. _oldWKZ is
        /// refreshed only for Betrag types; for other types it keeps its previous value.
        /// </summary>
        protected void SetRollbackPoint(int selectedType)
        {
            if (_RuleMask == null)
            {
                return;
            }
            _oldRules = null;
            List<RuleData> rules = _RuleMask.GetRules(selectedType);
            if (rules != null)
            {
                _oldRules = new List<RuleData>();
                foreach(RuleData rule in rules)
                {
                    _oldRules.Add(rule.Clone());
                }
            }
            if (RuleData.IsBetragRule(selectedType))
            {
                _oldWKZ = null;
                RuleData rule = _RuleMask.GetRule(WaehrungFieldType, 0);
                if (rule != null)
                {
                    _oldWKZ = rule.Clone();
                }
            }
        }

        /// <summary>
        /// Makes sure the type has a rule and, for Betrag types, a Waehrung rule before any view
        /// reads them.
        /// </summary>
        private void SetViewToRule(int curFieldIndex, int curAlternative)
        {
            if (!_RuleMask.RuleExist(curFieldIndex))
            {
                AddNewRuleToMask(curFieldIndex);
            }
            if (RuleData.IsBetragRule(curFieldIndex) && !_RuleMask.RuleExist(WaehrungFieldType))
            {
                SetStdWKZ();
            }
            _CurFieldType = curFieldIndex;
            _CurAlternativeIndex = curAlternative;
            IRuleItemView itemView = GetRuleItemView();
            // When the type needs another view, the old one is removed from the panel and disposed
            // before the new one takes its place.
            if(itemView != _CurRuleItemView)
            {
                pRuleViewContainer.Controls.Remove((Control)_CurRuleItemView);
                pRuleViewContainer.Controls.Add((Control)itemView);
                ((Control)_CurRuleItemView)?.Dispose();
                _CurRuleItemView = itemView;
            }
            // Split views return to their standard sub-view on every switch.
            if(_CurRuleItemView is UmsatzSplitView)
            {
                ((UmsatzSplitView)_CurRuleItemView).SetStdItemViewActive();
            }
            if (_CurRuleItemView is KostenSplitView)
            {
                ((KostenSplitView)_CurRuleItemView).SetStdItemViewActive();
            }
            List<RuleData> rules = _RuleMask.GetRules(_CurFieldType);
            // An alternative index beyond the list returns without refreshing the designer or the
            // view.
            if (rules == null || _CurAlternativeIndex >= rules.Count)
            {
                return;
            }
            UpdateView();
        }

        /// <summary>
        /// Looks first in the per-type map, then in the pool, and only then creates a view. Only
        /// newly created views are configured and subscribed, so handlers are not attached twice.
        /// </summary>
        private IRuleItemView GetRuleItemView()
        {
            if (!_FieldTypeRuleItemViewMap.TryGetValue(_CurFieldType, out IRuleItemView view))
            {
                view = GetRuleItemViewFromViewPool(_CurFieldType);
                if (view == null)
                {
                    view = CreateRuleItemView( _CurFieldType);
                    UserControl control = (UserControl)view;
                    control.Dock = DockStyle.None;
                    control.TabIndex = 0;
                    control.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                    control.AutoSize = true;
                    view.SetToolTipText(ultraToolTipManager1);
                    view.LocalSearchAreaStateChanged += new EventHandler<EventArgs>(view_LocalSearchAreaStateChanged);
                    view.DesignToolActivationChanged += new EventHandler<EventArgs>(view_DesignToolActivationChanged);
                    view.ViewDataChanged += new EventHandler<EventArgs>(View_ViewDataChanged);
                }
            }
            return view;
        }

        /// <summary>
        /// Any change in the view makes a round trip: it is stored into the mask, then the designer
        /// and the view are redrawn from the mask.
        /// </summary>
        private void View_ViewDataChanged(object sender, EventArgs e)
        {
            UpdateData();
            UpdateView();
        }

        protected virtual IRuleItemView CreateRuleItemView(int curFieldType)
        {
            return new StdRuleItemViewer() { Dock = DockStyle.Fill, TabIndex = 0 };
        }

        protected virtual IRuleItemView GetRuleItemViewFromViewPool(int curFieldType)
        {
            return _RuleItmeViewPool.Find(v => v is StdRuleItemViewer); 
        }
        
        /// <summary>
        /// Appends a new alternative for the type. Kennung1 is fixed at 81, Kennung2 repeats the
        /// field type, and the name comes from the list if the type is listed.
        /// </summary>
        private void AddNewRuleToMask(int fieldTypeIndex)
        {
            RuleData rule = CreateRuleData(fieldTypeIndex);
            rule.FeldArt = fieldTypeIndex;
            rule.Kennung1 = 81;
            rule.Kennung2 = rule.FeldArt;
            if(_FieldTypeNameMap.ContainsKey(fieldTypeIndex))
            {
                rule.FeldName = _FieldTypeNameMap[fieldTypeIndex];
            }
            _RuleMask.AddRule(rule);
            if (RuleData.IsBetragRule(fieldTypeIndex) && !_RuleMask.RuleExist(WaehrungFieldType))
            {
                SetStdWKZ();
            }
        }

        protected virtual RuleData CreateRuleData(int fieldTypeIndex)
        {
            return new RuleData();
        }

        private void SetStdWKZ()
        {
            RuleData rule = CreateStdWKZ();
            _RuleMask.AddRule( rule);
        }

        /// <summary>
        /// Default Waehrung rule whose search pattern is the text "EUR".
        /// </summary>
        private static RuleData CreateStdWKZ()
        {
            return new RuleData()
            {
                FeldArt = WaehrungFieldType,
                Kennung1 = 70,
                Kennung2 = WaehrungFieldType,
                Muster = new RulePartData()
                {
                    TextMuster = "EUR"
                }
            };
        }

        /// <summary>
        /// Saves the mask header with the user's abbreviation, then the current type's rules and,
        /// for Betrag types, the Waehrung rules. The snapshot is then retaken, so IsDirty reports
        /// clean afterwards.
        /// </summary>
        protected virtual void SaveDataToDB(bool refreshListView)
        {
            if(_RuleMask == null)
            {
                return;
            }
            _RuleMask.SaveMaskToDB(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel);
            _RuleMask.SaveRulesToDB(Context.SystemContext.Data.DBContext.ConnStrUD, _CurFieldType);
            if (RuleData.IsBetragRule(_CurFieldType))
            {
                _RuleMask.SaveRulesToDB(Context.SystemContext.Data.DBContext.ConnStrUD, WaehrungFieldType);
            }
            SetRollbackPoint(_CurFieldType);
            if (refreshListView)
            {
                fieldTypeList.Invalidate();
            }
        }

        /// <summary>
        /// The designer's rule object holds the current alternative. A non-empty rule is written to
        /// the mask; an empty or missing one deletes that alternative.
        /// </summary>
        private void UpdateData()
        {
            if (_RuleMask == null)
            {
                return;
            }
            RuleData data = _RuleDesigner.Rule;
            if(data != null && _CurFieldType >= 0)
            {
                UpdateRuleData(data);
            }
            if (data != null && !data.IsEmptyRule() && _CurFieldType >= 0)
            {
                if (RuleData.IsBetragRule(_CurFieldType))
                {
                    RuleData rd = _RuleMask.GetRule(WaehrungFieldType, 0);
                    if(rd != null)
                    {
                        // The pattern part is read, given the view's currency text and assigned
                        // back before the Waehrung rule is stored at alternative 0.
                        RulePartData rp = rd.Muster;
                        if(_CurRuleItemView != null)
                        {
                            rp.TextMuster = _CurRuleItemView.WKZ;
                        }
                        rd.Muster = rp;
                        _RuleMask.SetRule(rd, 0);
                    }
                }
                _RuleMask.SetRule(data, _CurAlternativeIndex);
            }
            else
            {
                _RuleMask.DeleteRule(_CurFieldType, _CurAlternativeIndex);
                if (RuleData.IsBetragRule(_CurFieldType))
                {
                    // The Waehrung rule is removed only when no remaining rule list starts with a
                    // Betrag rule, so other Betrag types keep it.
                    if (!_RuleMask.Rules.Exists(x => x != null && x.Count > 0 && RuleData.IsBetragRule(x[0].FeldArt)))
                    {
                        _RuleMask.DeleteRule(WaehrungFieldType, 0);
                    }
                }
            }
        }
        
        /// <summary>
        /// Anchor and pattern texts come trimmed from the view; the view then copies its own fields
        /// into the rule.
        /// </summary>
        protected virtual void UpdateRuleData(RuleData newRule)
        {
            RulePartData rp = newRule.Anker;
            if(_CurRuleItemView != null)
            {
                rp.TextMuster = _CurRuleItemView.AnkerText.Trim();
            }
            newRule.Anker = rp;
            rp = newRule.Muster;
            if (_CurRuleItemView != null)
            {
                rp.TextMuster = _CurRuleItemView.MusterText.Trim();
            }
            newRule.Muster = rp;
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.UpdateData(newRule);
            }
        }

        /// <summary>
        /// Makes sure the type and the shown alternative exist, hands that rule to the designer and
        /// the view, then rebuilds the alternatives box and the button states.
        /// </summary>
        protected virtual void UpdateView()
        {
            if(_RuleMask == null)
            {
                return;
            }
            _ViewUpdateMode = true;
            // rule exists?
            if (!_RuleMask.RuleExist(_CurFieldType))
            {
                AddNewRuleToMask(_CurFieldType);
            }
            // alternative exists?
            List<RuleData> rules = _RuleMask.GetRules(_CurFieldType);
            // If the alternative index lies past the end, one empty alternative is appended.
            if(rules.Count < _CurAlternativeIndex + 1)
            {
                AddNewRuleToMask(_CurFieldType);
            }
            RuleData rule = rules[_CurAlternativeIndex];
            _RuleDesigner.Rule = rule;
            _RuleDesigner.Invalidate();
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.UpdateView(_CurAlternativeIndex, _CurFieldType, _RuleMask, ultraToolTipManager1);
            }

            UpdateOptionsView(rules, _CurAlternativeIndex);
            // Runs while _ViewUpdateMode is set, so the change event it fires is ignored.
            cbAlternative.SelectedIndex = _CurAlternativeIndex;
            // A new alternative is allowed only when the last one is not empty, and only below 10
            // alternatives, or for Netto1 and Brutto1 below SplitRuleMaxCount. For example, with
            // 10 alternatives of type 3 it is off, while for Netto1 with a maximum of 20 it stays
            // on until 20.
            if(!rules[rules.Count-1].IsEmptyRule())
            {
                _rbtnOptionNeu.Enabled = (rules.Count < 10 || ((_CurFieldType == Netto1FieldType || _CurFieldType == Brutto1FieldType) && rules.Count < Context.SystemContext.Data.SplitRuleMaxCount));
            }
            else
            {
                _rbtnOptionNeu.Enabled = false;
            }
            // Delete is offered only when the shown alternative has content.
            if(rules.Count > 0 && !rule.IsEmptyRule())
            {
                _rbtnOptionDelete.Enabled = true;
            }
            else
            {
                _rbtnOptionDelete.Enabled = false;
            }
            _ViewUpdateMode = false;
        }

		/// <summary>
		/// Lists one entry per alternative in the form "Regel i von n"; for example, 3 rules give
		/// "Regel 1 von 3" to "Regel 3 von 3".
		/// </summary>
		private void UpdateOptionsView(List<RuleData> rules = null, int iOptionIndex = -1)
        {
			cbAlternative.Items.Clear();
            if (rules != null)
            {
                for (int i = 0; i < rules.Count; i++)
                {
                    cbAlternative.Items.Add(string.Format("Regel {0} von {1}", i + 1, rules.Count));
                }
            }
        }

        private void cbAlternative_SelectedIndexChanged(object sender, EventArgs e)
        {
            AlternativeRButtonChanged(cbAlternative.SelectedIndex);
        }

        /// <summary>
        /// Ignored during UpdateView. Otherwise the current alternative's edits are stored before
        /// the chosen one is shown.
        /// </summary>
        private void AlternativeRButtonChanged(int alternative)
		{
			if (_ViewUpdateMode)
            {
				return;
            }
			UpdateData();
			SetViewToRule(_CurFieldType, alternative);
		}

		/// <summary>
		/// Stores the edits, appends an empty alternative and shows it as the last one.
		/// </summary>
		private void OptionNeu_Click(object sender, EventArgs e)
		{
			UpdateData();
			AddNewRuleToMask( _CurFieldType);
            SetViewToRule(_CurFieldType, _RuleMask.GetRules(_CurFieldType).Count - 1);
		}

        /// <summary>
        /// Removes the shown alternative and, for Betrag types, the Waehrung rule, then shows
        /// alternative 0. SetViewToRule recreates an empty rule and the Waehrung rule if none
        /// remain; nothing is written to the database here.
        /// </summary>
        private void OptionDelete_Click(object sender, EventArgs e)
        {
            if (_CurFieldType >= 0)
            {
                _RuleMask.DeleteRule(_CurFieldType, _CurAlternativeIndex);
                if (RuleData.IsBetragRule(_CurFieldType))
                {
                    _RuleMask.DeleteRule(WaehrungFieldType);
                }
                SetViewToRule(_CurFieldType, 0);
            }
        }

		/// <summary>
		/// Saves without a prompt and without rollback, then shows the last alternative. If the
		/// rule is incomplete, a message is shown and the edits stay in the mask.
		/// </summary>
		private void Save_Click(object sender, EventArgs e)
        {
            if (_CurFieldType >= 0)
            {
                UpdateData();
                SaveData(false, false, true);
                int selectedIndex = 0;
                List<RuleData> rules = _RuleMask.GetRules(_CurFieldType);
                if(rules != null && rules.Count > 0)
                {
                    selectedIndex = rules.Count - 1;
                }
                SetViewToRule(_CurFieldType, selectedIndex);
            }
		}
		
        /// <summary>
        /// Designer events are forwarded to the current view when one exists.
        /// </summary>
        private void _RuleDesigner_AnchorSearchAreaCreated(object sender, EventArgs e)
        {
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.OnAnchorSearchAreaCreated();
            }
        }
		
        private void _RuleDesigner_AchorTextCreated(object sender, string textPattern)
        {
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.OnAnchorTextCreated(textPattern);
            }
        }
		
        private void _RuleDesigner_PatternTextCreated(object sender, string textPattern)
        {
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.OnPatternTextCreated(textPattern);
            }
        }

        /// <summary>
        /// Deleting the temp folder and unlocking the mask run in a try block whose errors are
        /// ignored, so disposal of the components continues.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (Directory.Exists(_TempDir))
                {
                    Directory.Delete(_TempDir, true);
                }
                Unlock();
            }
            catch { }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases the database lock that this user's abbreviation holds on the mask.
        /// </summary>
        private void Unlock()
        {
            if(_RuleMask != null)
            {
                _RuleMask.UnlockMask(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel);
            }
        }
		
        public bool Active
        {
            get
            {
                return _Active;
            }
            // Deactivating parks the mask and sets RuleMask to null, which saves with a prompt and
            // unlocks it. Activating reloads the mask by name, client, office, creditor, company
            // number, type and Fibu.
            set 
            {
                if (_Active != value)
                {
                    if (value)
                    {
                        if (RuleMask == null && _InaktiveMask != null)
                        {
                            RuleMask = Mask.LoadOrCreateMask(Context.SystemContext.Data.DBContext.ConnStrUD, _InaktiveMask.Name, Context.UserContext.Data.StrKuerzel, _InaktiveMask.Mandant, _InaktiveMask.Kanzlei, _InaktiveMask.Kreditor, _InaktiveMask.BetriebNr, _InaktiveMask.Art, _InaktiveMask.Fibu, true);
                            _InaktiveMask = null;
                            // Update Page
                            if (_CurPageID != _LoadedInDesignerPageID)
                            {
                                UpdateDrawRuleOnImage();
                                UpdatePage(_CurDocID, _CurPageID);
                            }
                        }
                    }
                    else
                    {
                        if (RuleMask != null)
                        {
                            _InaktiveMask = RuleMask;
                            RuleMask = null;
                        }
                    }
                    _Active = value;
                }
            }
        }

        /// <summary>
        /// A change of the view's local search area sets the designer's anchor search area back to
        /// global.
        /// </summary>
        void view_LocalSearchAreaStateChanged(object sender, EventArgs e)
        {
            _RuleDesigner.SetAnchorSearchAreaToGlobal();
        }

        private bool _DrawRuleOnImage = false;

        public bool DrawRuleOnImage
        {
            get
            {
                return _DrawRuleOnImage;
            }
            // Has no effect before a Viewer exists. Turning drawing on scrolls the panel to the
            // top.
            set
            {
                if (_RuleDesigner == null)
                {
                    return;
                }

                if (value)
                {
                    VerticalScroll.Value = 0;
                }
                _DrawRuleOnImage = value;
                _RuleDesigner.Visible = value;
            }
        }

        private bool _ActiveDesignTool = true;

        public bool ActiveDesignTool
        {
            get
            {
                return _ActiveDesignTool;
            }
            // Passed to the designer's DesignMode; turning it off also resets the tool buttons and
            // ends designer editing.
            set
            {
                _ActiveDesignTool = value;
                if (_RuleDesigner != null)
                {
                    _RuleDesigner.DesignMode = _ActiveDesignTool;
                    if (!_ActiveDesignTool)
                    {
                        UncheckedDesignToolBtns();
                    }
                }
            }
        }

        /// <summary>
        /// Without a successful registration or a page ID, the mask is dropped. Otherwise the IDs
        /// are recorded and page files are loaded only while rules are drawn on the image.
        /// </summary>
        public void UpdatePage(string docID, string pageID)
        {
            if(!SuccessfullRegistered || string.IsNullOrEmpty(pageID))
            {
				RuleMask = null;
                return;
            }
            try
            {
				_CurPageID = pageID;
                _CurDocID = docID;
                if (DrawRuleOnImage)
                {
                    if(!Directory.Exists(_TempDir))
                    {
                        Directory.CreateDirectory(_TempDir);
                    }
                    CCapUDDocument doc = StapelManager.GetDocumentFromID(docID);
                    if (doc == null)
                    {
						// An unknown document clears all page IDs, so a later reactivation
						// compares against empty values.
						_CurPageID = "";
						_CurDocID = "";
						_LoadedInDesignerPageID = "";
                        RuleMask = null;
                        return;
                    }
                    CPage page = doc.GetPageFromID(pageID);
                    if (page == null)
                    {
                        RuleMask = null;
                        return;
                    }
                    // OCR text is created on demand over its own ODBC connection. Errors from it
                    // are ignored, and a page still without text loads nothing.
                    if(page.FullTextFile == null)
                    {
                        using (OdbcConnection con = new OdbcConnection(StapelManager.SystemContext.Data.DBContext.ConnStrUD))
                        {
                            con.Open();
                            try
                            {
                                page.CreateOCRText(Context.UserContext.Data.StrKuerzel, con, 0, false);
                            }
                            catch(Exception)
                            {
                            }
                        }
                    }
                    if(page.FullTextFile != null)
                    {
                        // Both files are extracted into the temp folder and handed to the
                        // designer. The previous OCR file is deleted when the name differs.
                        FileInfo ocrInfo = page.FullTextFile.GetFile(_TempDir);
                        FileInfo imgInfo = page.DocFile.GetFile(_TempDir);
                        string oldOcrName = _RuleDesigner.OCRFileName;
                        _LoadedInDesignerPageID = _CurPageID;
                        SetNewDocByOCR(imgInfo.FullName, ocrInfo.FullName);
                        if (oldOcrName != ocrInfo.FullName && File.Exists(oldOcrName))
                        {
                            File.Delete(oldOcrName);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                RuleMask = null;
                MessageBox.Show(string.Format("Fehler beim Zugriff auf den Volltext der Dokumentenseite!\nHeftung:'{0}'\nSeite:'{1}'\n\nFehlerbeschreibung:\n{2}", docID, pageID, e.Message), "Regel-Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the view's tool buttons and ends any edit in progress in the designer.
        /// </summary>
        public void UncheckedDesignToolBtns()
        {
            if (_CurRuleItemView != null)
            {
                _CurRuleItemView.UncheckedDesignToolBtns();
            }
            _RuleDesigner.AbortEditMode();
        }

        /// <summary>
        /// Scrolling repaints the whole owner-drawn list and writes "Refresh" to the console.
        /// </summary>
        private void fieldTypeList_Scrolled(object sender, ScrollEventArgs e)
        {
            fieldTypeList.Invalidate();
            Console.WriteLine("Refresh");
        }

        /// <summary>
        /// Creates, places and wires the child controls; the button, combo box and list handlers
        /// defined above are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UARuleManager));
            this.label3 = new System.Windows.Forms.Label();
            this.ubtn_Save = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this._AlternativeGroup = new System.Windows.Forms.GroupBox();
            this.cbAlternative = new System.Windows.Forms.ComboBox();
            this._rbtnOptionNeu = new System.Windows.Forms.Button();
            this._rbtnOptionDelete = new System.Windows.Forms.Button();
            this.pRuleViewContainer = new System.Windows.Forms.Panel();
            this.fieldTypeList = new ScrollingListBox();
            this._AlternativeGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Regeltyp";
            // 
            // ubtn_Save
            // 
            appearance1.Image = resources.GetObject("appearance1.Image");
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubtn_Save.Appearance = appearance1;
            this.ubtn_Save.Location = new System.Drawing.Point(221, 173);
            this.ubtn_Save.Name = "ubtn_Save";
            this.ubtn_Save.Size = new System.Drawing.Size(27, 28);
            this.ubtn_Save.TabIndex = 6;
            this.ubtn_Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // _AlternativeGroup
            // 
            this._AlternativeGroup.Controls.Add(this.cbAlternative);
            this._AlternativeGroup.Controls.Add(this._rbtnOptionNeu);
            this._AlternativeGroup.Controls.Add(this._rbtnOptionDelete);
            this._AlternativeGroup.Location = new System.Drawing.Point(3, 162);
            this._AlternativeGroup.Name = "_AlternativeGroup";
            this._AlternativeGroup.Size = new System.Drawing.Size(215, 46);
            this._AlternativeGroup.TabIndex = 15;
            this._AlternativeGroup.TabStop = false;
            this._AlternativeGroup.Text = "Alternativen";
            // 
            // cbAlternative
            // 
            this.cbAlternative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlternative.FormattingEnabled = true;
            this.cbAlternative.Location = new System.Drawing.Point(6, 16);
            this.cbAlternative.Name = "cbAlternative";
            this.cbAlternative.Size = new System.Drawing.Size(143, 21);
            this.cbAlternative.TabIndex = 7;
            this.cbAlternative.SelectedIndexChanged += new System.EventHandler(this.cbAlternative_SelectedIndexChanged);
            // 
            // _rbtnOptionNeu
            // 
            this._rbtnOptionNeu.Image = UARegel.Properties.Resources.New_Add16;
            this._rbtnOptionNeu.Location = new System.Drawing.Point(155, 12);
            this._rbtnOptionNeu.Name = "_rbtnOptionNeu";
            this._rbtnOptionNeu.Size = new System.Drawing.Size(27, 27);
            this._rbtnOptionNeu.TabIndex = 5;
            this._rbtnOptionNeu.UseVisualStyleBackColor = true;
            this._rbtnOptionNeu.Click += new System.EventHandler(this.OptionNeu_Click);
            // 
            // _rbtnOptionDelete
            // 
            this._rbtnOptionDelete.Image = ((System.Drawing.Image)(resources.GetObject("_rbtnOptionDelete.Image")));
            this._rbtnOptionDelete.Location = new System.Drawing.Point(188, 12);
            this._rbtnOptionDelete.Name = "_rbtnOptionDelete";
            this._rbtnOptionDelete.Size = new System.Drawing.Size(24, 27);
            this._rbtnOptionDelete.TabIndex = 6;
            this._rbtnOptionDelete.UseVisualStyleBackColor = true;
            this._rbtnOptionDelete.Click += new System.EventHandler(this.OptionDelete_Click);
            // 
            // pRuleViewContainer
            // 
            this.pRuleViewContainer.AutoSize = true;
            this.pRuleViewContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pRuleViewContainer.Location = new System.Drawing.Point(9, 216);
            this.pRuleViewContainer.MinimumSize = new System.Drawing.Size(239, 300);
            this.pRuleViewContainer.Name = "pRuleViewContainer";
            this.pRuleViewContainer.Size = new System.Drawing.Size(239, 300);
            this.pRuleViewContainer.TabIndex = 16;
            // 
            // fieldTypeList
            // 
            this.fieldTypeList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.fieldTypeList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fieldTypeList.FormattingEnabled = true;
            this.fieldTypeList.Location = new System.Drawing.Point(3, 25);
            this.fieldTypeList.Name = "fieldTypeList";
            this.fieldTypeList.Size = new System.Drawing.Size(245, 121);
            this.fieldTypeList.TabIndex = 0;
            this.fieldTypeList.Scrolled += new System.Windows.Forms.ScrollEventHandler(this.fieldTypeList_Scrolled);
            this.fieldTypeList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.fieldTypeList_DrawItem);
            this.fieldTypeList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.FieldTypeList_MeasureItem);
            // 
            // UARuleManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(250, 495);
            this.AutoSize = true;
            this.Controls.Add(this.pRuleViewContainer);
            this.Controls.Add(this._AlternativeGroup);
            this.Controls.Add(this.ubtn_Save);
            this.Controls.Add(this.fieldTypeList);
            this.Controls.Add(this.label3);
            this.Name = "UARuleManager";
            this.Size = new System.Drawing.Size(286, 679);
            this._AlternativeGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
