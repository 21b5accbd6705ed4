using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using common_cs;

using Dralalio.UACommonUD;

namespace UARegel
{
	/// <summary>
	/// Benutzeroberfläche für den Upload-Regel-Manager
	/// </summary>
	public partial class UCRuleManager : UARuleManager
	{
		//Flag, das eine Änderung der Seitenzahl signalisiert
		private bool _bFixPageCountChanged;

		public UCRuleManager()
		{
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		}

				/// <summary>
		/// Mappt die einzelnen im RuleMask-Objekts enthaltenen Regeln auf einzelne Indizes, so dass
		/// es möglich ist, die Regeln in der Oberfläche entsprechend anzuzeigen und zu verwalten
		/// </summary>
		protected override Dictionary<int, string> MapFieldIDsToIndex()
		{
			if (RuleMask == null || string.IsNullOrEmpty(RuleMask.Aro))
				return null;

			ClearIndexFields();
			return maskView.MapFieldIDsToIndexUC(RuleMask);
	  }

		protected override IRuleItemView GetRuleItemViewFromViewPool(int curFieldType)
		{
			return _RuleItmeViewPool.Find(v => v is RuleItemViews.UCStdRuleItemView);
		}

		protected override IRuleItemView CreateRuleItemView(int curFieldType)
		{
			return new RuleItemViews.UCStdRuleItemView();
		}

	  protected override void UpdateRuleData(RuleData newRule)
		{
			base.UpdateRuleData(newRule);

		  if (_RuleMask != null)
		  {
			  RuleItemViews.UCStdRuleItemView ruleView = null;
			  if (_CurRuleItemView != null)
				  ruleView = (RuleItemViews.UCStdRuleItemView)_CurRuleItemView;
			  else
			  return;

			  // A FixPages value of 0 means a variable page count. Any positive value is a fixed
			  // number of pages.
			  int oldFixPageValue = _RuleMask.FixPages;

			  if (ruleView.VariablePages)
				  _RuleMask.FixPages = 0;
			  else
			  {
				  int n = 0;
				  // If parsing fails, n stays 0. An empty, non-numeric or overflowing entry is
				  // therefore stored as a variable page count.
				  int.TryParse(ruleView.FixPageCount, out n);
				  _RuleMask.FixPages = n;
			  }

				// The flag is set only when the stored value actually changes, so re-entering the
				// same count does not make the mask dirty.
				if (oldFixPageValue != _RuleMask.FixPages)
					_bFixPageCountChanged = true;
		  }
	  }

	  protected override void UpdateView()
	  {
		  base.UpdateView();

		  if (_RuleMask != null)
		  {
			  RuleItemViews.UCStdRuleItemView ruleView = null;
			  if (_CurRuleItemView != null)
				  ruleView = (RuleItemViews.UCStdRuleItemView)_CurRuleItemView;
			  else
				  return;

			  if (_RuleMask.FixPages > 0)
			  {
				  ruleView.VariablePages = false;
				  ruleView.FixPageCount = _RuleMask.FixPages.ToString();
			  }
			  else
			  {
				  ruleView.VariablePages = true;
				  // In variable mode the box is preset to "1", so switching to fixed mode starts
				  // with one page.
				  ruleView.FixPageCount = "1";
			  }
		  }
	  }

		protected override bool IsDirty()
		{
			// A page-count change counts as unsaved only while the selected field type is
			// _KennungType.
			return base.IsDirty() ||
						 (_bFixPageCountChanged && _CurFieldType == (int)_KennungType);
	  }

		public override void SaveData(bool bAsk, bool bRollbackIfUnvalid, bool bRefreshListView)
		{
			base.SaveData(bAsk, bRollbackIfUnvalid, bRefreshListView);
			_bFixPageCountChanged = false;
		}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
	
		#region Vom Komponenten-Designer generierter Code

		private IContainer components;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UCRuleManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "UCRuleManager";
			this.Size = new System.Drawing.Size(270, 679);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
	}
}
