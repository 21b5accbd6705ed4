using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using common_cs;

using Dralalio.UACommonUD;

namespace UARegel
{
	public partial class UDGlbRuleManager : UARuleManager
	{
		public UDGlbRuleManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		}

		/// <summary>
		/// Mappt die einzelnen im RuleMask-Objekts enthaltenen Regeln auf einzelne Indizes, so dass
		/// es möglich ist, die Regeln in der Oberfläche entsprechend anzuzeigen und zu verwalten
		/// </summary>
		protected override Dictionary<int, string> MapFieldIDsToIndex()
		{
			// Cleared first so index fields from a previously mapped mask do not remain.
			ClearIndexFields();

			return maskView.MapFieldIDsToIndexUDGlb(RuleMask, Context.UserContext.Data.ADATA_AUTOBELEG, false);
		}

		protected override void SaveDataToDB(bool refreshListView)
		{
			RuleData rb = _RuleMask.GetRule((int)FieldType.MODUL_BEL1, 0);;
			// Each flag is true only when the rule exists and IsCompleteRule returns exactly 1.
			// Only alternative 0 is checked.
			Context.SystemContext.Data.GlobalRuleBeleg1Active = rb != null && rb.IsCompleteRule() == 1;
			rb = _RuleMask.GetRule((int)FieldType.MODUL_BEL2, 0);
			Context.SystemContext.Data.GlobalRuleBeleg2Active = rb != null && rb.IsCompleteRule() == 1;
			// The flags are set before the base save so they are current when the data is written.
			base.SaveDataToDB(refreshListView);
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

		private IContainer components;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UDGlbRuleManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "UDGlbRuleManager";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
