/*
 * Shows a StellvertreterCtrl inside a form whose frame is drawn by a UAFormManager with four dock
 * areas. The constructor builds the layout first and then passes the system context and user info
 * to the control. Pressing Escape without modifiers closes the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg.Stellvertreter
{
    public class DlgStellvertreter : Form
    {
        private common_cs.UAFormManager uaFormManager1;
        private Dralalio.Stellvertreter.StellvertreterCtrl stellvertreterCtrl1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStellvertreter_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStellvertreter_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStellvertreter_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom;
        private System.ComponentModel.IContainer components = null;

        public DlgStellvertreter(UAManagement.FENSAREX.UserInfo UsrInfo, Context.CSystemContext sysContext)
        {
            // This has to run first because it creates stellvertreterCtrl1; calling SetContext
            // before it would throw a NullReferenceException.
            InitializeComponent();

            stellvertreterCtrl1.SetContext(sysContext);
            stellvertreterCtrl1.SetUserInfo(UsrInfo);
        }
        /// <summary>
        /// ESC-Taste schließt Fenster
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Only a bare Escape closes the form; with Shift, Ctrl or Alt held, the key goes on to
            // the default handling.
            if ((Control.ModifierKeys == 0) && (keyData == Keys.Escape))
            {
                Close();
                // Returning true marks the key as handled, so the base class does not process it
                // again.
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control sits at (14,38) with size 796x430 inside an 822x482 client area and is
        /// anchored on all sides, so it grows with the form.
        /// </summary>
        private void InitializeComponent()
        {
            uaFormManager1 = new common_cs.UAFormManager();
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            stellvertreterCtrl1 = new Dralalio.Stellvertreter.StellvertreterCtrl();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            uaFormManager1.Form = this;
            uaFormManager1.UseAppStyling = false;
            uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgStellvertreter_UltraFormManager_Dock_Area_Left
            // 
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.Location = new Point(0, 32);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.Name = "_DlgStellvertreter_UltraFormManager_Dock_Area_Left";
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.Size = new Size(8, 442);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgStellvertreter_UltraFormManager_Dock_Area_Right
            // 
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.Location = new Point(814, 32);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.Name = "_DlgStellvertreter_UltraFormManager_Dock_Area_Right";
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.Size = new Size(8, 442);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgStellvertreter_UltraFormManager_Dock_Area_Top
            // 
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.Location = new Point(0, 0);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.Name = "_DlgStellvertreter_UltraFormManager_Dock_Area_Top";
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.Size = new Size(822, 32);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom
            // 
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.Location = new Point(0, 474);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.Name = "_DlgStellvertreter_UltraFormManager_Dock_Area_Bottom";
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.Size = new Size(822, 8);
            _DlgStellvertreter_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // stellvertreterCtrl1
            // 
            stellvertreterCtrl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            stellvertreterCtrl1.AutoScroll = true;
            stellvertreterCtrl1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            stellvertreterCtrl1.Location = new Point(14, 38);
            stellvertreterCtrl1.Name = "stellvertreterCtrl1";
            stellvertreterCtrl1.Size = new Size(796, 430);
            stellvertreterCtrl1.TabIndex = 4;
            // 
            // DlgStellvertreter
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(822, 482);
            this.Controls.Add(stellvertreterCtrl1);
            this.Controls.Add(_DlgStellvertreter_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(_DlgStellvertreter_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(_DlgStellvertreter_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(_DlgStellvertreter_UltraFormManager_Dock_Area_Bottom);
            this.Name = "DlgStellvertreter";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Stellvertretung";
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
