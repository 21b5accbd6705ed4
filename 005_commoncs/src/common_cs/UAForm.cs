/*
 * Base form that wraps its content in a fill panel and four dock areas: left, right, top and
 * bottom. All four are bound to one UAFormManager that manages this form. The constructor builds
 * this layout and then sets the form font to Microsoft Sans Serif 8.25 pt.
 */
namespace common_cs;

using System.Drawing;

using System.Windows.Forms;





/// <summary>
/// The base object hierarchy for all Dralalioard forms.
/// </summary>
public class UAForm : Form
{
    private Panel UAForm_Fill_Panel;
    /// <summary>
    /// Is set to manage this form and is the FormManager of all four dock areas below.
    /// </summary>
    private UAFormManager uaFormManager1;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _UAForm_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _UAForm_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _UAForm_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _UAForm_UltraFormManager_Dock_Area_Bottom;
    /// <summary>
    /// Initialization of the visual components.
    /// </summary>
    private void InitializeComponent()
    {
        UAForm_Fill_Panel = new Panel();
        uaFormManager1 = new UAFormManager();
        _UAForm_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        _UAForm_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        _UAForm_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        _UAForm_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        ((System.ComponentModel.ISupportInitialize)this.uaFormManager1).BeginInit();
        this.SuspendLayout();
        this.UAForm_Fill_Panel.Cursor = Cursors.Default;
        this.UAForm_Fill_Panel.Dock = DockStyle.Fill;
        this.UAForm_Fill_Panel.Location = new System.Drawing.Point(8, 31);
        this.UAForm_Fill_Panel.Name = "UAForm_Fill_Panel";
        this.UAForm_Fill_Panel.Size = new System.Drawing.Size(276, 227);
        this.UAForm_Fill_Panel.TabIndex = 0;
        // 
        // uaFormManager1
        // 
        this.uaFormManager1.Form = this;
        // 
        // _UAForm_UltraFormManager_Dock_Area_Left
        // 
        _UAForm_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
        _UAForm_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
        _UAForm_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        _UAForm_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
        _UAForm_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
        _UAForm_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
        _UAForm_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
        _UAForm_UltraFormManager_Dock_Area_Left.Name = "_UAForm_UltraFormManager_Dock_Area_Left";
        _UAForm_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 227);
        // 
        // _UAForm_UltraFormManager_Dock_Area_Right
        // 
        _UAForm_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
        _UAForm_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
        _UAForm_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        _UAForm_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
        _UAForm_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
        _UAForm_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
        _UAForm_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(284, 31);
        _UAForm_UltraFormManager_Dock_Area_Right.Name = "_UAForm_UltraFormManager_Dock_Area_Right";
        _UAForm_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 227);
        // 
        // _UAForm_UltraFormManager_Dock_Area_Top
        // 
        _UAForm_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
        _UAForm_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
        _UAForm_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        _UAForm_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
        _UAForm_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
        _UAForm_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
        _UAForm_UltraFormManager_Dock_Area_Top.Name = "_UAForm_UltraFormManager_Dock_Area_Top";
        _UAForm_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(292, 31);
        // 
        // _UAForm_UltraFormManager_Dock_Area_Bottom
        // 
        _UAForm_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
        _UAForm_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
        _UAForm_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        _UAForm_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
        _UAForm_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
        _UAForm_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
        _UAForm_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 258);
        _UAForm_UltraFormManager_Dock_Area_Bottom.Name = "_UAForm_UltraFormManager_Dock_Area_Bottom";
        _UAForm_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(292, 8);
        // 
        // UAForm
        // 
        this.ClientSize = new System.Drawing.Size(292, 266);
        this.Controls.Add(this.UAForm_Fill_Panel);
        this.Controls.Add(_UAForm_UltraFormManager_Dock_Area_Left);
        this.Controls.Add(_UAForm_UltraFormManager_Dock_Area_Right);
        this.Controls.Add(_UAForm_UltraFormManager_Dock_Area_Top);
        this.Controls.Add(_UAForm_UltraFormManager_Dock_Area_Bottom);
        this.Name = "UAForm";
        this.ShowIcon = false;
        ((System.ComponentModel.ISupportInitialize)this.uaFormManager1).EndInit();
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    public UAForm()
    {
        // Required for Windows Forms Designer support
        InitializeComponent();

        // Change the application font of the forms to ms sans serif 8
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    }
}
