/*
 * Adapts the shared rule manager to this module by overriding the hooks the base class calls.
 * Field IDs are mapped to index entries one way for the delivery-note module and another way for
 * invoices. The UMSATZ_SPLIT and KOSTEN_SPLIT field types get their own rule data and item views,
 * and other types fall back to the base class. Three buttons act on the whole rule set: save it as
 * a template, replace it from a template, or delete all its rules. In the delivery-note module,
 * Start switches the identifying field type and hides those buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using common_cs;

using Infragistics.Win.UltraWinToolTip;

using UAManagement;

using Dralalio;
using Dralalio.UACommonUD;

namespace UARegel
{
	/// <summary>
	/// Benutzeroberfläche für den Upload-Regel-Manager
	/// </summary>
	public partial class UDRuleManager : UARuleManager
	{
		/// <summary>
		/// Passed to each split view only when that view is created, so it must be set before the
		/// first split rule is shown.
		/// </summary>
		IExternFibu _ExternFibu;
		bool _bIsAusgangsrechnung;
		
		public UDRuleManager()
		{
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);

			// Icons are replaced on Load rather than in the constructor because the DPI factor is
			// read from the control itself.
			this.Load += new EventHandler(UDRuleManager_Load);
		}

		void UDRuleManager_Load(object sender, EventArgs e)
		{
			var factor = CDPI_AwareHelper.GetDPIFactor(this);
			// At a factor of 1.0 the images from the resources are kept; at any other factor they
			// are swapped for scaled icons.
			if (factor != 1.0f) {
				CDPI_AwareHelper.SetIcon(factor, ubtnLoadRuleTmpl, CDPI_AwareHelper.IconKey.FolderUp);
				CDPI_AwareHelper.SetIcon(factor, ubtnSaveRuleTmpl, CDPI_AwareHelper.IconKey.Save);
				CDPI_AwareHelper.SetIcon(factor, ubtn_Delete, CDPI_AwareHelper.IconKey.Delete);
			}
		}

		public event EventHandler<EventArgs> RuleSetDeleted;

		#region Eigenschaften...
		public IExternFibu ExternFibu
		{
			get { return _ExternFibu; }
			set { _ExternFibu = value; }
		}

		public bool IsAusgangsrechnung
		{
			get { return _bIsAusgangsrechnung; }
			set { _bIsAusgangsrechnung = value; }
		}

		bool _ShowDebitorRuleType;
		/// <summary>
		/// Legt fest, ob die Regeln für Forderungskonton angezeigt werden sollen.
		/// </summary>
		public bool ShowDebitorRuleType
		{
			// The setter adds or removes the DEBITOR index entry at once, and MapFieldIDsToIndex
			// also reads the stored flag on every remap.
			set
			{
				if (value)
					AddIndexField("Debitor", (int)FieldType.DEBITOR);
				else
				DeleteIndexField((int)FieldType.DEBITOR);
				_ShowDebitorRuleType = value;
			}
			get { return _ShowDebitorRuleType; }
		}

		#endregion

		/// <summary>
		/// Mappt die einzelnen im RuleMask-Objekts enthaltenen Regeln auf einzelne Indizes, so dass
		/// es möglich ist, die Regeln in der Oberfläche entsprechend anzuzeigen und zu verwalten
		/// </summary>
		protected override Dictionary<int, string> MapFieldIDsToIndex()
		{
			ClearIndexFields();

			// Delivery notes use their own mapping, which ignores the mask config, the debtor flag
			// and the outgoing-invoice flag.
			if (Context.Modul == UniarchModul.LIEFERSCHEIN)
				return maskView.MapFieldIDsToIndexUDLieferschein(RuleMask, false);
			
			var cayMaskConfig = Context.SystemContext.Data.GetStaticCustomMaskConfig();
			// The calculation counts as changeable when the OEM is CAY_ or when SBA_EXTERN is set.
			bool bCayCalcIsChangable =
				Context.SystemContext.Data.OEM == OEM_TYPE.CAY_ ||
				Context.SystemContext.Data.SBA_EXTERN;

			return maskView.MapFieldIDsToIndexUDRechnungen(RuleMask,
					cayMaskConfig, bCayCalcIsChangable, ShowDebitorRuleType, IsAusgangsrechnung, false);
		}

		protected override void Start()
		{
			base.Start();
			// Base start-up runs first, so these settings override whatever it set. _KennungType
			// is later used to choose the rule selected after a template is loaded.
			if (Context.Modul == UniarchModul.LIEFERSCHEIN)
			{
			  _KennungType = FieldType.KTO_BELEGNR;
			  ubtnSaveRuleTmpl.Visible = false;
			  ubtnLoadRuleTmpl.Visible = false;
			  ubtn_Delete.Visible = false;
			}
		}

		protected override IRuleItemView GetRuleItemViewFromViewPool(int curFieldType)
		{
			IRuleItemView ruleItemView = null;
			// Pooled views are matched by their concrete type, so Find returns null when no view
			// of that type has been created yet.
			if (curFieldType == (int)FieldType.UMSATZ_SPLIT)
			{
				ruleItemView = _RuleItmeViewPool.Find(v => v is RuleItemViews.UmsatzSplitView);
			}
			else if (curFieldType == (int)FieldType.KOSTEN_SPLIT)
			{
				ruleItemView = _RuleItmeViewPool.Find(v => v is RuleItemViews.KostenSplitView);
			}
			else
			{
				ruleItemView = base.GetRuleItemViewFromViewPool(curFieldType);
			}
			return ruleItemView;
		}

		protected override IRuleItemView CreateRuleItemView(int curFieldType)
		{
			IRuleItemView ruleItemView = null;
			// Split views need the client context and the external accounting link at creation;
			// all other types are built by the base class.
			if (curFieldType == (int)FieldType.UMSATZ_SPLIT)
			{
				var v = new RuleItemViews.UmsatzSplitView();
				v.Initialize(base.Context.MandantContext, _ExternFibu);
				ruleItemView = v;
			}
			else if (curFieldType == (int)FieldType.KOSTEN_SPLIT)
			{
				var v = new RuleItemViews.KostenSplitView();
				v.Initialize(base.Context.MandantContext, _ExternFibu);
				ruleItemView = v;
			}
			else
			{
				ruleItemView = base.CreateRuleItemView(curFieldType);
			}
			return ruleItemView;
		}

		protected override void UpdateView()
		{
			base.UpdateView();
			if (_RuleMask == null)
				return;


			// Reads the rule for the current field type and alternative, after the base class has
			// refreshed the common parts of the view.
			RuleData rule = _RuleMask.GetRule(_CurFieldType, _CurAlternativeIndex);
			if (rule is RuleDataSplit)
			{
				// Each split field is copied from the rule data into the matching property of the
				// view.
				RuleDataSplit splitRuleData = (RuleDataSplit)rule;
				var splitRuleItemViewer = (RuleItemViews.UmsatzSplitView)_CurRuleItemView;
				splitRuleItemViewer.SetKonten(splitRuleData.GKonto, splitRuleData.UKNR);
				splitRuleItemViewer.BU = splitRuleData.BU;
				splitRuleItemViewer.KOST1 = splitRuleData.Kost1;
				splitRuleItemViewer.KOST2 = splitRuleData.Kost2;
				splitRuleItemViewer.BetragTyp = splitRuleData.BetragTyp;
				splitRuleItemViewer.StSatz = splitRuleData.MW;
				splitRuleItemViewer.TEXT = splitRuleData.Text;
				splitRuleItemViewer.BuchungsArt = splitRuleData.BuchungsArt;
			}
		}

		protected override RuleData CreateRuleData(int fieldTypeIndex)
		{
			// Split field types need their specialised rule data; any other index gets the base
			// class's rule data.
			if (fieldTypeIndex == (int)FieldType.UMSATZ_SPLIT)
				return new RuleDataSplit();
			if (fieldTypeIndex == (int)FieldType.KOSTEN_SPLIT)
				return new Dralalio.UACommonUD.Rules.RuleDataKostSplit();
			return base.CreateRuleData(fieldTypeIndex);
		}

		private void ubtnSaveRuleTmpl_Click(object sender, EventArgs e)
		{
			// Regeln egal wie, vorher sichern
			SaveData(true, true, true);
			
			// Saving first, with a prompt and rollback if invalid, means the template is cloned
			// from the stored state rather than from unsaved edits.
			var dlg = new EditRuleSet(Context.SystemContext.Data.DBContext.ConnStrUD, Context.SystemContext.Data.Fibu);
			dlg.Text = "Neue Regelsatz-Vorlage erstellen";
			dlg.EditBoxTitel = "Vorlage-Bezeichnung";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The template mask's internal name is "UD_Vorlage_" followed by the entered name,
				// and it is marked with Mask_Art.RULE_TEMPLATE.
				var mask = Mask.CreateNewMask(
					string.Format("UD_Vorlage_{0}", dlg.RSName),
					dlg.RSName, "", Context.UserContext.Data.StrKuerzel, -2, 0, 0, 0, Mask_Art.RULE_TEMPLATE, Context.SystemContext.Data.Fibu);

				// The template receives clones of the current rules rather than the rule objects
				// themselves.
				mask.Rules = _RuleMask.CloneAllRules(false);

				// The mask row is written first, then its rules, and only then is the mask
				// unlocked.
				mask.SaveMaskToDB(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel);
				mask.SaveRulesToDB(Context.SystemContext.Data.DBContext.ConnStrUD);
				mask.UnlockMask(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel);
			}
		}

		private void ubtnLoadRuleTmpl_Click(object sender, EventArgs e)
		{
			var dlg = new DlgRuleTemplates(Context.SystemContext, Context.UserContext);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (MessageBox.Show(
					string.Format("Wollen Sie den aktuellen Regelsatz durch die\nRegelsatz-Vorlage '{0}' ersetzen?\n\nDer aktuelle Regelsatz wird unwiderruflich gelöscht!", dlg.SelectedMask.Caption),
					"Regel-Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					// The template's rules must be loaded before they can be cloned below.
					dlg.SelectedMask.LoadRulesFromDB(Context.SystemContext.Data.DBContext.ConnStrUD);
					
					// Saving an empty rule list first removes the stored rules, and the second
					// save writes the cloned template rules.
					_RuleMask.Rules.Clear();
					_RuleMask.SaveRulesToDB(Context.SystemContext.Data.DBContext.ConnStrUD);
					_RuleMask.Rules = dlg.SelectedMask.CloneAllRules(false);
					_RuleMask.SaveRulesToDB(Context.SystemContext.Data.DBContext.ConnStrUD);
					// A value of -1 matches no field type, so the following selection of the
					// identifying field type starts from no current rule.
					_CurFieldType = -1;
					SetRollbackPoint((int)_KennungType);
					SelectRule((int)_KennungType);

					dlg.SelectedMask.UnlockMask(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel);
				}
			}
		}

		protected override void EnableAll()
		{
			base.EnableAll();
			// The null checks cover calls made before InitializeComponent has created the buttons.
			if (ubtnLoadRuleTmpl != null)
				ubtnLoadRuleTmpl.Enabled = true;
			if (ubtnSaveRuleTmpl != null)
				ubtnSaveRuleTmpl.Enabled = true;
			if (ubtn_Delete != null)
				ubtn_Delete.Enabled = true;
		}

		protected override void DisableAll()
		{
			base.DisableAll();
			if (ubtnLoadRuleTmpl != null)
				ubtnLoadRuleTmpl.Enabled = false;
			if (ubtnSaveRuleTmpl != null)
				ubtnSaveRuleTmpl.Enabled = false;
			if (ubtn_Delete != null)
				ubtn_Delete.Enabled = false;
		}

		protected override void SetToolTipText()
		{
			base.SetToolTipText();

			// One tooltip is attached per template or delete button through the shared tooltip
			// manager.
			var toolTipSaveRuleTmpl = new UltraToolTipInfo();
			toolTipSaveRuleTmpl.ToolTipText = "Vorlage aus aktuellem Regelsatz erstellen";
			ultraToolTipManager1.SetUltraToolTip(ubtnSaveRuleTmpl, toolTipSaveRuleTmpl);
			
			var toolTipLoadRuleTmpl = new UltraToolTipInfo();
			toolTipLoadRuleTmpl.ToolTipText = "Regelsatz aus einer Vorlage erstellen";
			ultraToolTipManager1.SetUltraToolTip(ubtnLoadRuleTmpl, toolTipLoadRuleTmpl);

			var toolTipDelete = new UltraToolTipInfo();
			toolTipDelete.ToolTipText = "Regelsatz löschen";
			ultraToolTipManager1.SetUltraToolTip(ubtn_Delete, toolTipDelete);
		}

		private void ubtn_Delete_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(
					"Bei diesem Vorgang werden alle Regeln unwiderruflich gelöscht!\n" +
					"Wollen Sie trotzdem fortfahren?",
					"Regelmanager", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
				System.Windows.Forms.DialogResult.Yes)
			{
				// The mask is held locally because _RuleMask is cleared before its rules are
				// emptied and saved.
				var mask = _RuleMask;
				if (mask != null)
				{
					_RuleMask = null;
					mask.Rules.Clear();
					mask.SaveRulesToDB(Context.SystemContext.Data.DBContext.ConnStrUD);
					// Setting the property to null and back to the same, now empty, mask sends it
					// through the RuleMask setter again.
					RuleMask = null;
					RuleMask = mask;
				}
				// Subscribers are notified after every confirmed delete, even when no mask was
				// loaded.
				if (RuleSetDeleted != null)
					RuleSetDeleted.Invoke(this, new EventArgs());
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraButton ubtnSaveRuleTmpl;
		private Infragistics.Win.Misc.UltraButton ubtnLoadRuleTmpl;
		private Infragistics.Win.Misc.UltraButton ubtn_Delete;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDRuleManager));
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      this.ubtnSaveRuleTmpl = new Infragistics.Win.Misc.UltraButton();
      this.ubtnLoadRuleTmpl = new Infragistics.Win.Misc.UltraButton();
      this.ubtn_Delete = new Infragistics.Win.Misc.UltraButton();
      this.SuspendLayout();
      // 
      // ubtnSaveRuleTmpl
      // 
      appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
      this.ubtnSaveRuleTmpl.Appearance = appearance1;
      this.ubtnSaveRuleTmpl.Location = new System.Drawing.Point(252, 22);
      this.ubtnSaveRuleTmpl.Name = "ubtnSaveRuleTmpl";
      this.ubtnSaveRuleTmpl.Size = new System.Drawing.Size(27, 28);
      this.ubtnSaveRuleTmpl.TabIndex = 21;
      this.ubtnSaveRuleTmpl.Click += new System.EventHandler(this.ubtnSaveRuleTmpl_Click);
      // 
      // ubtnLoadRuleTmpl
      // 
      appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
      this.ubtnLoadRuleTmpl.Appearance = appearance2;
      this.ubtnLoadRuleTmpl.Location = new System.Drawing.Point(252, 56);
      this.ubtnLoadRuleTmpl.Name = "ubtnLoadRuleTmpl";
      this.ubtnLoadRuleTmpl.Size = new System.Drawing.Size(28, 28);
      this.ubtnLoadRuleTmpl.TabIndex = 20;
      this.ubtnLoadRuleTmpl.Click += new System.EventHandler(this.ubtnLoadRuleTmpl_Click);
      // 
      // ubtn_Delete
      // 
      appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
      this.ubtn_Delete.Appearance = appearance3;
      this.ubtn_Delete.Location = new System.Drawing.Point(251, 115);
      this.ubtn_Delete.Name = "ubtn_Delete";
      this.ubtn_Delete.Size = new System.Drawing.Size(26, 28);
      this.ubtn_Delete.TabIndex = 22;
      this.ubtn_Delete.Click += new System.EventHandler(this.ubtn_Delete_Click);
      // 
      // UDRuleManager
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.ubtn_Delete);
      this.Controls.Add(this.ubtnSaveRuleTmpl);
      this.Controls.Add(this.ubtnLoadRuleTmpl);
      this.Name = "UDRuleManager";
      this.Size = new System.Drawing.Size(283, 679);
      this.Controls.SetChildIndex(this.fieldTypeList, 0);
      this.Controls.SetChildIndex(this.ubtnLoadRuleTmpl, 0);
      this.Controls.SetChildIndex(this.ubtnSaveRuleTmpl, 0);
      this.Controls.SetChildIndex(this.ubtn_Delete, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion

		
	}
}
