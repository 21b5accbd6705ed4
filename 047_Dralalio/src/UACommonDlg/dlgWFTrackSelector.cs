/*
 * A dialog that lists workflow instances as buttons, oldest first. The constructor loads one info
 * record per instance ID in parallel through the WorkflowManager. It sorts the records by Erstellt
 * and hands them to BuildItems, which adds one button per record to a top-down scrolling panel.
 * The OK button closes the dialog with DialogResult.OK.
 */
using common_cs;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Dralalio.UACommonDlg
{
    public class DlgWFTrackSelector : System.Windows.Forms.Form
    {
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgWFTrackSelector_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFTrackSelector_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFTrackSelector_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFTrackSelector_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FlowLayoutPanel panelInstances;
        private System.ComponentModel.IContainer components = null;

        public DlgWFTrackSelector(WorkflowManager wm, string[] instanceIDs)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 

            ConcurrentBag<CWFInstanceInfo> instanceInfos = new ConcurrentBag<CWFInstanceInfo>();

            // Each lookup runs on a pool thread, and ConcurrentBag accepts the concurrent adds.
            // The call blocks until every lookup is done, and an exception in any lookup comes out
            // of the constructor as an AggregateException.
            Parallel.ForEach(instanceIDs, (instanceId) =>
           {
               instanceInfos.Add(wm.GetWFInstanceInfo(instanceId));
           });

            
            // The bag keeps no fixed order, so this sort alone sets the button order; e.g. records
            // created at 10:00 and 09:00 are shown 09:00 first. The buttons are built here on the
            // constructor's thread, after all lookups have finished.
            BuildItems(instanceInfos.OrderBy(c => c.Erstellt).ToArray());
        }

        private void BuildItems(CWFInstanceInfo[] cWFInstanceInfo)
        {
            foreach (var item in cWFInstanceInfo)
            {
                panelInstances.Controls.Add(BuildButton(item));
            }
        }

        /// <summary>
        /// The whole info record is kept in Tag, and the caption is the workflow name.
        /// </summary>
        private System.Windows.Forms.Button BuildButton(CWFInstanceInfo info)
        {
            System.Windows.Forms.Button button = new System.Windows.Forms.Button();
            button.Name = "button1";
            button.Size = new System.Drawing.Size(305, 31);
            button.Tag = info;
            button.TabIndex = 0;
            button.Text = info.WFInfo.Name;
            button.UseVisualStyleBackColor = true;

            return button;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgWFTrackSelector_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelInstances = new System.Windows.Forms.FlowLayoutPanel();
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgWFTrackSelector_Fill_Panel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // uaFormManager1
            //
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            //
            // DlgWFTrackSelector_Fill_Panel
            //
            this.DlgWFTrackSelector_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgWFTrackSelector_Fill_Panel.Controls.Add(this.groupBox1);
            this.DlgWFTrackSelector_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgWFTrackSelector_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgWFTrackSelector_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgWFTrackSelector_Fill_Panel.Name = "DlgWFTrackSelector_Fill_Panel";
            this.DlgWFTrackSelector_Fill_Panel.Size = new System.Drawing.Size(347, 398);
            this.DlgWFTrackSelector_Fill_Panel.TabIndex = 0;
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(136, 355);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panelInstances);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(327, 337);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Workflow-Instanzen";
            //
            // panelInstances
            //
            this.panelInstances.AutoScroll = true;
            this.panelInstances.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInstances.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelInstances.Location = new System.Drawing.Point(3, 16);
            this.panelInstances.Margin = new System.Windows.Forms.Padding(0);
            this.panelInstances.Name = "panelInstances";
            this.panelInstances.Size = new System.Drawing.Size(321, 318);
            this.panelInstances.TabIndex = 0;
            //
            // _DlgWFTrackSelector_UltraFormManager_Dock_Area_Left
            //
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.Name = "_DlgWFTrackSelector_UltraFormManager_Dock_Area_Left";
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 398);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            //
            // _DlgWFTrackSelector_UltraFormManager_Dock_Area_Right
            //
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(351, 28);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.Name = "_DlgWFTrackSelector_UltraFormManager_Dock_Area_Right";
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 398);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            //
            // _DlgWFTrackSelector_UltraFormManager_Dock_Area_Top
            //
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.Name = "_DlgWFTrackSelector_UltraFormManager_Dock_Area_Top";
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(355, 28);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            //
            // _DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom
            //
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 426);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.Name = "_DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom";
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(355, 4);
            this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            //
            // DlgWFTrackSelector
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(355, 430);
            this.Controls.Add(this.DlgWFTrackSelector_Fill_Panel);
            this.Controls.Add(this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgWFTrackSelector_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWFTrackSelector";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Durchlaufende Workflow-Instanzen";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgWFTrackSelector_Fill_Panel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
