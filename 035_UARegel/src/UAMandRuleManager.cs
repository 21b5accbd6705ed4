/*
 * Rule-manager panel that, on each save, records in the system context whether two rules of the
 * mask are complete and then hands the save to the base class. Apart from that step and the font
 * setting, it only sizes the inherited field-type list.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.UACommonUD;

#endregion Using Directives

namespace UARegel
{
    public class UAMandRuleManager : UDGlbRuleManager
    {
        #region Component Designer generiert
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Component Designer generiert

        #region Constructor & Dispose

        public UAMandRuleManager() : base ()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }
        #endregion Constructor & Dispose

        #region Private- Methoden

        /// <summary>
        /// The rules at GetRule(6, 0) and GetRule(7, 0) set MandRuleBeleg1Active and
        /// MandRuleBeleg2Active. A flag is true only when its rule exists and IsCompleteRule()
        /// returns 1, so a missing rule or any other result, such as 0, gives false. Both flags are
        /// written before base.SaveDataToDB runs.
        /// </summary>
        protected override void SaveDataToDB(bool refreshListView)
        {
            RuleData d = this._RuleMask.GetRule(6, 0);
            ((common_cs.BaseModulContext)this.Context).SystemContext.Data.MandRuleBeleg1Active = (d != null && d.IsCompleteRule() == 1);

            d = this._RuleMask.GetRule(7, 0);
            ((common_cs.BaseModulContext)this.Context).SystemContext.Data.MandRuleBeleg2Active = (d != null && d.IsCompleteRule() == 1);

            
            base.SaveDataToDB(refreshListView);
        }
        #endregion Private- Methoden

        #region Component Designer generiert

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed disposal releases the designer container; the base class always runs
            // its own Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // fieldTypeList
            // 
            this.fieldTypeList.Size = new System.Drawing.Size(236, 134);
            // 
            // UAMandRuleManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "UAMandRuleManager";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion Component Designer generiert
    }
}
