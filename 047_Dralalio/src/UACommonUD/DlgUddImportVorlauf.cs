/*
 * A preview dialog shown before importing an exchange file. It displays the header data of a
 * CUDD2.UDD_Vorlauf read-only and, when CHelpers.IsMandKanzFolder accepts the file's target
 * folder, offers a client picker. On load it opens an ODBC connection to check the folder, the
 * user's access to it and the file's client, and preselects that client only when all three checks
 * pass. Picking another client warns if the matching folder is missing or locked. On Apply the
 * dialog sets DialogResult and, after the user confirms a differing client, writes it to
 * MandantForImport for the caller.
 */
using common_cs;
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UAManagement.Context;
using UAManagement.Fibu;

namespace Dralalio.UACommonUD
{
  public class DlgUddImportVorlauf : Form
  {
    #region Felder
    private CBaseSystemContext _cBaseSystemContext = null;
    /// <summary>
    /// Header being previewed; its MandantForImport is set here when the user confirms a different
    /// client.
    /// </summary>
    private CUDD2.UDD_Vorlauf _uddVorlauf          = null;

    /// <summary>
    /// The abbreviation is used for folder access checks; the name only appears in warning text.
    /// </summary>
    private string _sUsrKuerzel = "";
    private string _sUsrName    = "";
    #endregion Felder

    #region Steuerelemente
    private UAFormManager uaFormManager1;
    private Panel DlgUddImportVorlauf_Fill_Panel;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom;
    private Infragistics.Win.Misc.UltraButton ubtnCancel;
    private Infragistics.Win.Misc.UltraButton ubtnApply;
    private Panel panel1;
    private TextBox tbUser;
    private Label lUser;
    private TextBox tbMandKanz;
    private Label lMandantKanz;
    private TextBox tbUddDocCount;
    private Label lUddDocCount;
    private Label lApplyAs;
    private TextBox tbExportedOn;
    private Label lExportedOn;
    private TextBox tbBookingPeriod;
    private Label lBookingPeriod;
    private Dralalio.Controls.CtrlSelectionMandant ctrlSelectionMandant1;
    private IContainer components = null;
    #endregion Steuerelemente

    #region Konstruktor
    /// <summary>
    /// The context supplies the ODBC connection string and the Fibu value used for the client
    /// lookup and picker.
    /// </summary>
    public DlgUddImportVorlauf(CBaseSystemContext cBaseSystemContext, CUDD2.UDD_Vorlauf uddVorlauf, string sUsrKuerzel, string sUsrName)
    {
      _cBaseSystemContext = cBaseSystemContext;
      _uddVorlauf = uddVorlauf;

      _sUsrKuerzel = sUsrKuerzel;
      _sUsrName    = sUsrName;

      InitializeComponent();

      this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);

      this.Load += new EventHandler(DlgUddImportVorlauf_Load);
      // Subscribed after InitializeComponent because the picker control is created there.
      ctrlSelectionMandant1.MandantSelected += CtrlSelectionMandant1_MandantSelected;
    }
    #endregion Konstruktor

    /// <summary>
    /// Derives the destination folder by swapping the file's client segment for the selected one.
    /// For example, MandantNR 42 gives ":00000042:", and with client 7 selected every ":00000042:"
    /// in TargetARO becomes ":00000007:". If the segment is absent the path is unchanged. This
    /// handler only warns; the selection is kept either way.
    /// </summary>
    private void CtrlSelectionMandant1_MandantSelected(object sender, Dralalio.Controls.MandantSelectedEventArgs e)
    {
      string sSourceMandNr = ":" + _uddVorlauf.MandantNR.ToString("00000000") + ":";
      string sDestMandNr   = ":" + (ctrlSelectionMandant1.SelectedMamdantInfo as MandatBasisInfo).MANDANTENNR.ToString("00000000") + ":";
      string sTargetAro = _uddVorlauf.TargetARO.Replace(sSourceMandNr, sDestMandNr).ToUpper();

      using (OdbcConnection con = new OdbcConnection(_cBaseSystemContext.ConContext.ConnStrUD))
      {
        con.Open();

        string sMsg = string.Empty;

        // Access is checked only for an existing folder; a missing folder gets its own message
        // instead.
        bool isExist = IsAroExist(sTargetAro, con);
        if (isExist)
        {
          bool bAllowed = CUDD2.AROAccessAllowed(sTargetAro, _sUsrKuerzel, con);
          if (!bAllowed)
            sMsg = $"Der aktuelle Benutzer ({_sUsrKuerzel} - {_sUsrName}) besitzt unzureichende Berechtigung für Archivordner [{sTargetAro}]";
        }
        else
          sMsg = $"Der zugehörige Ordner {sTargetAro} existiert nicht.";

        if (!string.IsNullOrEmpty(sMsg))
        {
          MessageBox.Show(sMsg, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    /// <summary>
    /// Fills the read-only fields, then decides whether the client picker is shown and whether it
    /// starts preselected.
    /// </summary>
    private void DlgUddImportVorlauf_Load(object sender, EventArgs e)
    {
      tbUser.Text = _uddVorlauf.Benutzerkürzel + " - " + _uddVorlauf.Benutzername;
      tbUser.ReadOnly = true;

      tbExportedOn.Text = _uddVorlauf.ExportedOn;
      tbExportedOn.ReadOnly = true;

      tbBookingPeriod.Text = _uddVorlauf.BookingPeriod;
      tbBookingPeriod.ReadOnly = true;

      tbUddDocCount.Text = _uddVorlauf.DocCount.ToString();
      tbUddDocCount.ReadOnly = true;

      // Uses a five-digit format for display, e.g. 42 becomes "00042 - name", while folder paths
      // use eight digits.
      tbMandKanz.Text = _uddVorlauf.MandantNR.ToString("00000") + " - " + _uddVorlauf.MandantName;
      tbMandKanz.ReadOnly = true;

      bool isMandKanzFolder = false;
      bool aroAccessAllowed = false;
      using (OdbcConnection con = new OdbcConnection(_cBaseSystemContext.ConContext.ConnStrUD))
      {
        con.Open();

        // With a null or empty TargetARO both flags stay false, so the picker is hidden.
        if (string.IsNullOrEmpty(_uddVorlauf.TargetARO) == false)
        {
          bool isFolderExist = false;
          isFolderExist = IsAroExist(_uddVorlauf.TargetARO, con);

          isMandKanzFolder = CHelpers.IsMandKanzFolder(_uddVorlauf.TargetARO);
          if (isFolderExist)
          {
            // Berechtigung für Ordner überprüfen
            aroAccessAllowed = CUDD2.AROAccessAllowed(_uddVorlauf.TargetARO, _sUsrKuerzel, con);
          }
        }

        if (isMandKanzFolder)
        {
          bool isMandantenExist = false;

          // ODBC binds the ? placeholders by position, so the parameters below must keep this
          // order and can have empty names.
          string sMandantenSql = @"select MANDANTENNR, KANZLEI, BESCHR  from MANDANTEN where MANDANTENNR = ? and KANZLEI = ? and FIBU = ?";
          using (OdbcCommand cmdMandanten = new OdbcCommand(sMandantenSql, con))
          {
            cmdMandanten.Parameters.AddWithValue("", _uddVorlauf.MandantNR);
            cmdMandanten.Parameters.AddWithValue("", _uddVorlauf.Kanzlei);
            cmdMandanten.Parameters.AddWithValue("", (int)_cBaseSystemContext.ConContext.Fibu);
            using (OdbcDataReader rdrMandanten = cmdMandanten.ExecuteReader())
            {
              if (rdrMandanten.Read())
              {
                isMandantenExist = true;
              }
            }
          }

          // The picker is initialised even without a preselection; Apply then refuses to continue
          // until the user picks a client.
          ctrlSelectionMandant1.InitializeControl(_cBaseSystemContext.ConContext.ConnStrUD, _sUsrKuerzel, _cBaseSystemContext.ConContext.Fibu, false);
          if (isMandantenExist && aroAccessAllowed)
          {
            ctrlSelectionMandant1.SetMandantSelected(_uddVorlauf.MandantNR, _uddVorlauf.Kanzlei, _uddVorlauf.BetriebNr, false);
          }
        }
        else
        {
          lApplyAs.Visible = false;
          ctrlSelectionMandant1.Visible = false;
          // Shrinks the form by 44 pixels to close the gap left by the hidden label and picker.
          this.Size = new Size(this.Size.Width, this.Size.Height - 44);
        }
      }

      // A positive Kanzlei value switches the label text from the combined caption to the office
      // caption.
      if (_uddVorlauf.Kanzlei > 0) 
      {
        lMandantKanz.Text = "Kanzlei:";
      }
    }

    /// <summary>
    /// Returns true when ORDNER has at least one row with this ARO. It uses the caller's open
    /// connection and leaves it open.
    /// </summary>
    private static bool IsAroExist(string sAro2Check, OdbcConnection con)
    {
      bool isFolderExist = false;
      string sSql = "select ARO from ORDNER WHERE ARO = ?";
      using (OdbcCommand cmd = new OdbcCommand(sSql, con))
      {
        cmd.Parameters.AddWithValue("", sAro2Check);
        using (OdbcDataReader rdr = cmd.ExecuteReader())
        {
          isFolderExist = rdr.Read();
        }
      }
      return isFolderExist;
    }

    /// <summary>
    /// Targets that do not start with MANDANTEN: or KANZLEI: and end with one of the three invoice
    /// suffixes close with OK without any client check. The comparison ignores case because of
    /// ToUpper. Otherwise a client must be selected. If it differs from the file's client,
    /// answering No cancels the dialog. When the clients match, MandantForImport is left untouched.
    /// </summary>
    private void UbtnApply_Click(object sender, EventArgs e)
    {
      // Keine Mandant Import
      if (_uddVorlauf.TargetARO == null ||
          !(_uddVorlauf.TargetARO.ToUpper().StartsWith("MANDANTEN:") || _uddVorlauf.TargetARO.ToUpper().StartsWith("KANZLEI:")) || 
          !(_uddVorlauf.TargetARO.ToUpper().EndsWith(":RECHNUNGEN") || _uddVorlauf.TargetARO.ToUpper().EndsWith(":EINGANGSRECHNUNGEN") || _uddVorlauf.TargetARO.ToUpper().EndsWith(":AUSGANGSRECHNUNGEN")))
      {
        DialogResult = DialogResult.OK;
        return;
      }

      if (ctrlSelectionMandant1.SelectedMamdantInfo == null)
      {
        MessageBox.Show(this, "Bitte wählen Sie einen Mandanten aus.", "Mandant", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      if (_uddVorlauf.MandantNR != (ctrlSelectionMandant1.SelectedMamdantInfo as MandatBasisInfo).MANDANTENNR)
      {
        string sMsg = $"Der ausgewählte Mandant ({((MandatBasisInfo)ctrlSelectionMandant1.SelectedMamdantInfo).MANDANTENNR} - {((MandatBasisInfo)ctrlSelectionMandant1.SelectedMamdantInfo).BESCHR}) " +
                      $"stimmt nicht mit dem Mandanten aus der Austauschdatei ({_uddVorlauf.MandantNR} - {_uddVorlauf.MandantName}).{System.Environment.NewLine}Wollen Sie trotzdem fortfahren? ";

        DialogResult res = MessageBox.Show(this, sMsg, "Abweichender Mandant", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        // Abbruch des Imports
        if (res == DialogResult.No || res == DialogResult.Cancel)
        {
          DialogResult = DialogResult.Cancel;
          return;
        }
        // Only the client number and office number of the selection are carried into the import.
        _uddVorlauf.MandantForImport = new CUDD2.Mnd4Imp() { MandantNR = ( ctrlSelectionMandant1.SelectedMamdantInfo as MandatBasisInfo).MANDANTENNR, KanzleiNr = ( ctrlSelectionMandant1.SelectedMamdantInfo as MandatBasisInfo).KANZLEI };
      }

      DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer
    /// <summary>
    /// Designer layout. The Cancel button closes the dialog through its DialogResult property,
    /// while Importieren runs UbtnApply_Click. The picker and the "Übernehmen als:" label are the
    /// bottom row that the Load handler hides.
    /// </summary>
    private void InitializeComponent()
    {
      this.uaFormManager1 = new UAFormManager();
      this.DlgUddImportVorlauf_Fill_Panel = new Panel();
      this.panel1 = new Panel();
      this.ctrlSelectionMandant1 = new Dralalio.Controls.CtrlSelectionMandant();
      this.tbExportedOn = new TextBox();
      this.lExportedOn = new Label();
      this.tbBookingPeriod = new TextBox();
      this.lBookingPeriod = new Label();
      this.lApplyAs = new Label();
      this.tbUser = new TextBox();
      this.lUser = new Label();
      this.tbMandKanz = new TextBox();
      this.lMandantKanz = new Label();
      this.tbUddDocCount = new TextBox();
      this.lUddDocCount = new Label();
      this.ubtnApply = new Infragistics.Win.Misc.UltraButton();
      this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      ((ISupportInitialize)(this.uaFormManager1)).BeginInit();
      this.DlgUddImportVorlauf_Fill_Panel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Enabled = false;
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      this.uaFormManager1.Visible = false;
      // 
      // DlgUddImportVorlauf_Fill_Panel
      // 
      this.DlgUddImportVorlauf_Fill_Panel.Controls.Add(this.panel1);
      this.DlgUddImportVorlauf_Fill_Panel.Cursor = Cursors.Default;
      this.DlgUddImportVorlauf_Fill_Panel.Dock = DockStyle.Fill;
      this.DlgUddImportVorlauf_Fill_Panel.Location = new Point(8, 32);
      this.DlgUddImportVorlauf_Fill_Panel.Name = "DlgUddImportVorlauf_Fill_Panel";
      this.DlgUddImportVorlauf_Fill_Panel.Size = new Size(390, 249);
      this.DlgUddImportVorlauf_Fill_Panel.TabIndex = 0;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.ctrlSelectionMandant1);
      this.panel1.Controls.Add(this.tbExportedOn);
      this.panel1.Controls.Add(this.lExportedOn);
      this.panel1.Controls.Add(this.tbBookingPeriod);
      this.panel1.Controls.Add(this.lBookingPeriod);
      this.panel1.Controls.Add(this.lApplyAs);
      this.panel1.Controls.Add(this.tbUser);
      this.panel1.Controls.Add(this.lUser);
      this.panel1.Controls.Add(this.tbMandKanz);
      this.panel1.Controls.Add(this.lMandantKanz);
      this.panel1.Controls.Add(this.tbUddDocCount);
      this.panel1.Controls.Add(this.lUddDocCount);
      this.panel1.Controls.Add(this.ubtnApply);
      this.panel1.Controls.Add(this.ubtnCancel);
      this.panel1.Cursor = Cursors.Default;
      this.panel1.Dock = DockStyle.Fill;
      this.panel1.Location = new Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(390, 249);
      this.panel1.TabIndex = 14;
      // 
      // ctrlSelectionMandant1
      // 
      this.ctrlSelectionMandant1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.ctrlSelectionMandant1.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      this.ctrlSelectionMandant1.Location = new Point(138, 168);
      this.ctrlSelectionMandant1.Name = "ctrlSelectionMandant1";
      this.ctrlSelectionMandant1.Size = new Size(242, 21);
      this.ctrlSelectionMandant1.TabIndex = 20;
      // 
      // tbExportedOn
      // 
      this.tbExportedOn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tbExportedOn.Location = new Point(138, 45);
      this.tbExportedOn.Name = "tbExportedOn";
      this.tbExportedOn.Size = new Size(242, 20);
      this.tbExportedOn.TabIndex = 19;
      // 
      // lExportedOn
      // 
      this.lExportedOn.AutoSize = true;
      this.lExportedOn.Location = new Point(12, 48);
      this.lExportedOn.Name = "lExportedOn";
      this.lExportedOn.Size = new Size(71, 13);
      this.lExportedOn.TabIndex = 18;
      this.lExportedOn.Text = "Exportiert am:";
      // 
      // tbBookingPeriod
      // 
      this.tbBookingPeriod.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tbBookingPeriod.Location = new Point(138, 71);
      this.tbBookingPeriod.Name = "tbBookingPeriod";
      this.tbBookingPeriod.Size = new Size(242, 20);
      this.tbBookingPeriod.TabIndex = 17;
      // 
      // lBookingPeriod
      // 
      this.lBookingPeriod.AutoSize = true;
      this.lBookingPeriod.Location = new Point(12, 74);
      this.lBookingPeriod.Name = "lBookingPeriod";
      this.lBookingPeriod.Size = new Size(81, 13);
      this.lBookingPeriod.TabIndex = 16;
      this.lBookingPeriod.Text = "Buchungsraum:";
      // 
      // lApplyAs
      // 
      this.lApplyAs.AutoSize = true;
      this.lApplyAs.Location = new Point(12, 176);
      this.lApplyAs.Name = "lApplyAs";
      this.lApplyAs.Size = new Size(87, 13);
      this.lApplyAs.TabIndex = 14;
      this.lApplyAs.Text = "Übernehmen als:";
      // 
      // tbUser
      // 
      this.tbUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tbUser.Location = new Point(138, 19);
      this.tbUser.Name = "tbUser";
      this.tbUser.Size = new Size(242, 20);
      this.tbUser.TabIndex = 13;
      // 
      // lUser
      // 
      this.lUser.AutoSize = true;
      this.lUser.Location = new Point(12, 22);
      this.lUser.Name = "lUser";
      this.lUser.Size = new Size(58, 13);
      this.lUser.TabIndex = 12;
      this.lUser.Text = "Bearbeiter:";
      // 
      // tbMandKanz
      // 
      this.tbMandKanz.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tbMandKanz.Location = new Point(138, 123);
      this.tbMandKanz.Name = "tbMandKanz";
      this.tbMandKanz.Size = new Size(242, 20);
      this.tbMandKanz.TabIndex = 11;
      // 
      // lMandantKanz
      // 
      this.lMandantKanz.AutoSize = true;
      this.lMandantKanz.Location = new Point(12, 126);
      this.lMandantKanz.Name = "lMandantKanz";
      this.lMandantKanz.Size = new Size(91, 13);
      this.lMandantKanz.TabIndex = 10;
      this.lMandantKanz.Text = "Mandant/Kanzlei:";
      // 
      // tbUddDocCount
      // 
      this.tbUddDocCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tbUddDocCount.Location = new Point(138, 97);
      this.tbUddDocCount.Name = "tbUddDocCount";
      this.tbUddDocCount.Size = new Size(242, 20);
      this.tbUddDocCount.TabIndex = 9;
      // 
      // lUddDocCount
      // 
      this.lUddDocCount.AutoSize = true;
      this.lUddDocCount.Location = new Point(12, 100);
      this.lUddDocCount.Name = "lUddDocCount";
      this.lUddDocCount.Size = new Size(118, 13);
      this.lUddDocCount.TabIndex = 8;
      this.lUddDocCount.Text = "Anzahl der Dokumente:";
      // 
      // ubtnApply
      // 
      this.ubtnApply.Anchor = AnchorStyles.Bottom;
      this.ubtnApply.Location = new Point(117, 213);
      this.ubtnApply.Name = "ubtnApply";
      this.ubtnApply.Size = new Size(75, 23);
      this.ubtnApply.TabIndex = 1;
      this.ubtnApply.Text = "Importieren";
      this.ubtnApply.Click += new EventHandler(this.UbtnApply_Click);
      // 
      // ubtnCancel
      // 
      this.ubtnCancel.Anchor = AnchorStyles.Bottom;
      this.ubtnCancel.DialogResult = DialogResult.Cancel;
      this.ubtnCancel.Location = new Point(198, 213);
      this.ubtnCancel.Name = "ubtnCancel";
      this.ubtnCancel.Size = new Size(75, 23);
      this.ubtnCancel.TabIndex = 1;
      this.ubtnCancel.Text = "Abbrechen";
      // 
      // _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left
      // 
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.Location = new Point(0, 32);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.Name = "_DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left";
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.Size = new Size(8, 249);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right
      // 
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.Location = new Point(398, 32);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.Name = "_DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right";
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.Size = new Size(8, 249);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top
      // 
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.Location = new Point(0, 0);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.Name = "_DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top";
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.Size = new Size(406, 32);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom
      // 
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.Location = new Point(0, 281);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.Name = "_DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom";
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.Size = new Size(406, 8);
      this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // DlgUddImportVorlauf
      // 
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new Size(406, 289);
      this.Controls.Add(this.DlgUddImportVorlauf_Fill_Panel);
      this.Controls.Add(this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._DlgUddImportVorlauf_UltraFormManager_Dock_Area_Bottom);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgUddImportVorlauf";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Austauschdatei Vorlauf";
      ((ISupportInitialize)(this.uaFormManager1)).EndInit();
      this.DlgUddImportVorlauf_Fill_Panel.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion Designer
  }
}
