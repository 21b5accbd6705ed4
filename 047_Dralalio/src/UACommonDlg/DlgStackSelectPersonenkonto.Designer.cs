using common_cs;
using Infragistics.Win;
using Appearance = Infragistics.Win.Appearance;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
  public class DlgStackSelectPersonenkonto : Form
  {
    private UAFormManager uaFormManager1;
    private System.Windows.Forms.Panel DlgStackSelectPersonenkonto_Fill_Panel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    protected UltraButton btnKonto;
    protected UltraTextEditor edKonto;
    protected UltraLabel ultraLabel8;
    protected UltraLabel ulKonto;
    private UltraFormDockArea _DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left;
    private UltraFormDockArea _DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right;
    private UltraFormDockArea _DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top;
    private UltraFormDockArea _DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom;
    private CapContext _capContext = (CapContext) null;
    private Dralalio.UACommonUD.IExternFibu _externfibu = (Dralalio.UACommonUD.IExternFibu) null;
    private long _nPK_NR = -1;
    private IContainer components = (IContainer) null;

    public long PK_NR
    {
      get
      {
        return this._nPK_NR;
      }
      set
      {
        this._nPK_NR = value;
      }
    }

    public DlgStackSelectPersonenkonto(long nPK_NR, CapContext capContext, Dralalio.UACommonUD.IExternFibu externfibu)
    {
      this.InitializeComponent();
      this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      if (nPK_NR > 0L)
      {
        Dralalio.UACommonUD.Konten.CPersonenkonto personenkonto = externfibu.Konten.GetPersonenkonto(nPK_NR);
        if (personenkonto != null)
        {
          this.edKonto.Text = personenkonto.Nr.ToString();
          this.ulKonto.Text = personenkonto.sDescription;
        }
        else
          this.edKonto.Text = nPK_NR.ToString();
      }
      this._nPK_NR = nPK_NR;
      this._capContext = capContext;
      this._externfibu = externfibu;
    }

    private void btnKonto_Click(object sender, System.EventArgs e)
    {
      Dralalio.UACommonUD.DlgPersonenkonten dlgPersonenkonten = new Dralalio.UACommonUD.DlgPersonenkonten(this._capContext.SystemContext, this._capContext.MandantContext, -1, this._externfibu, Dralalio.UACommonUD.OPTION_ROLE.KREDITOR_DEBITOR, this._capContext.Modul);
      if (dlgPersonenkonten.ShowDialog() != DialogResult.OK)
        return;
      long result;
      long.TryParse(dlgPersonenkonten.Nr, out result);
      this._nPK_NR = result;
      this.edKonto.Text = dlgPersonenkonten.Nr;
      this.ulKonto.Text = dlgPersonenkonten.Description;
    }

    private void edKonto_Leave(object sender, System.EventArgs e)
    {
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      long result = 0;
      long.TryParse(this.edKonto.Text, out result);
      if (result <= 0L)
      {
        this.DialogResult = DialogResult.None;
        return;
      }
      Dralalio.UACommonUD.Konten.CPersonenkonto personenkonto = this._externfibu.Konten.GetPersonenkonto(result);
      if (personenkonto != null)
      {
        this.edKonto.Text = personenkonto.Nr.ToString();
        this.ulKonto.Text = personenkonto.sDescription;
      }
      if (this._capContext.UserContext.Data.KontoNrPruef && !UAManagement.BoolResult.ToBool(UAManagement.Fibu.SachKonto.IsKassenNummer(result, this._capContext.MandantContext.Data.MandantNr, this._capContext.MandantContext.Data.Kanzlei, (int) this._capContext.SystemContext.Data.Fibu, this._capContext.MandantContext.Data.GlbBetriebNr, this._capContext.SystemContext.Data.DBContext.ConnStrUD)))
      {
        this.DialogResult = DialogResult.None;
        return;
      }
      this._nPK_NR = result;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      Appearance appearance1 = new Appearance();
      Appearance appearance2 = new Appearance();
      this.uaFormManager1 = new UAFormManager();
      this.DlgStackSelectPersonenkonto_Fill_Panel = new System.Windows.Forms.Panel();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnKonto = new UltraButton();
      this.edKonto = new UltraTextEditor();
      this.ultraLabel8 = new UltraLabel();
      this.ulKonto = new UltraLabel();
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left = new UltraFormDockArea();
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right = new UltraFormDockArea();
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top = new UltraFormDockArea();
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom = new UltraFormDockArea();
      ((ISupportInitialize) this.uaFormManager1).BeginInit();
      this.DlgStackSelectPersonenkonto_Fill_Panel.SuspendLayout();
      ((ISupportInitialize) this.edKonto).BeginInit();
      this.SuspendLayout();
      this.uaFormManager1.Form = (Form) this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = DefaultableBoolean.True;
      this.DlgStackSelectPersonenkonto_Fill_Panel.Controls.Add((System.Windows.Forms.Control) this.btnOK);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Controls.Add((System.Windows.Forms.Control) this.btnCancel);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Controls.Add((System.Windows.Forms.Control) this.btnKonto);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Controls.Add((System.Windows.Forms.Control) this.edKonto);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Controls.Add((System.Windows.Forms.Control) this.ultraLabel8);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Controls.Add((System.Windows.Forms.Control) this.ulKonto);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Cursor = Cursors.Default;
      this.DlgStackSelectPersonenkonto_Fill_Panel.Dock = DockStyle.Fill;
      this.DlgStackSelectPersonenkonto_Fill_Panel.Location = new Point(8, 32);
      this.DlgStackSelectPersonenkonto_Fill_Panel.Name = "DlgStackSelectPersonenkonto_Fill_Panel";
      this.DlgStackSelectPersonenkonto_Fill_Panel.Size = new Size(273, 129);
      this.DlgStackSelectPersonenkonto_Fill_Panel.TabIndex = 0;
      this.btnOK.Anchor = AnchorStyles.Bottom;
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Location = new Point(49, 93);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.TabIndex = 39;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      this.btnCancel.Anchor = AnchorStyles.Bottom;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(149, 93);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 38;
      this.btnCancel.Text = "Abbrechen";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnKonto.Location = new Point(226, 31);
      this.btnKonto.Name = "btnKonto";
      this.btnKonto.Size = new Size(22, 24);
      this.btnKonto.TabIndex = 35;
      this.btnKonto.TabStop = false;
      this.btnKonto.Tag = (object) "btnKonto";
      this.btnKonto.Text = "...";
      this.btnKonto.Click += new System.EventHandler(this.btnKonto_Click);
      this.edKonto.AutoSize = false;
      this.edKonto.Location = new Point(25, 31);
      this.edKonto.Name = "edKonto";
      this.edKonto.Size = new Size(199, 24);
      this.edKonto.TabIndex = 34;
      this.edKonto.Tag = (object) "Konto";
      this.edKonto.Leave += new System.EventHandler(this.edKonto_Leave);
      appearance1.TextHAlignAsString = "Left";
      appearance1.TextVAlignAsString = "Bottom";
      this.ultraLabel8.Appearance = appearance1;
      this.ultraLabel8.AutoSize = true;
      this.ultraLabel8.Location = new Point(25, 15);
      this.ultraLabel8.Name = "ultraLabel8";
      this.ultraLabel8.Size = new Size(34, 14);
      this.ultraLabel8.TabIndex = 36;
      this.ultraLabel8.Text = "Konto";
      appearance2.TextHAlignAsString = "Right";
      appearance2.TextTrimming = TextTrimming.EllipsisCharacter;
      appearance2.TextVAlignAsString = "Bottom";
      this.ulKonto.Appearance = appearance2;
      this.ulKonto.Location = new Point(25, 61);
      this.ulKonto.Name = "ulKonto";
      this.ulKonto.Size = new Size(223, 14);
      this.ulKonto.TabIndex = 37;
      this.ulKonto.Text = "Konto";
      this.ulKonto.UseMnemonic = false;
      this.ulKonto.WrapText = false;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.DockedPosition = DockedPosition.Left;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.FormManager = (UltraFormManager) this.uaFormManager1;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.Location = new Point(0, 32);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.Name = "_DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left";
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.Size = new Size(8, 129);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.DockedPosition = DockedPosition.Right;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.FormManager = (UltraFormManager) this.uaFormManager1;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.Location = new Point(281, 32);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.Name = "_DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right";
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.Size = new Size(8, 129);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.DockedPosition = DockedPosition.Top;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.FormManager = (UltraFormManager) this.uaFormManager1;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.Location = new Point(0, 0);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.Name = "_DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top";
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.Size = new Size(289, 32);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.FormManager = (UltraFormManager) this.uaFormManager1;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.Location = new Point(0, 161);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.Name = "_DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom";
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.Size = new Size(289, 8);
      this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.CancelButton = (System.Windows.Forms.IButtonControl) this.btnCancel;
      this.ClientSize = new Size(289, 169);
      this.Controls.Add((System.Windows.Forms.Control) this.DlgStackSelectPersonenkonto_Fill_Panel);
      this.Controls.Add((System.Windows.Forms.Control) this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Left);
      this.Controls.Add((System.Windows.Forms.Control) this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Right);
      this.Controls.Add((System.Windows.Forms.Control) this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Top);
      this.Controls.Add((System.Windows.Forms.Control) this._DlgStackSelectPersonenkonto_UltraFormManager_Dock_Area_Bottom);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = nameof (DlgStackSelectPersonenkonto);
      this.ShowIcon = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Personenkonto";
      ((ISupportInitialize) this.uaFormManager1).EndInit();
      this.DlgStackSelectPersonenkonto_Fill_Panel.ResumeLayout(false);
      this.DlgStackSelectPersonenkonto_Fill_Panel.PerformLayout();
      ((ISupportInitialize) this.edKonto).EndInit();
      this.ResumeLayout(false);
    }
  }
}
