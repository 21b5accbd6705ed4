/*
 * Shows a dialog where the user held in the given context replaces their password. The OK handler
 * first compares the three text fields and applies the system's password policy. It then calls
 * IsPwdValid to confirm the current password against the user's BENUTZER row, encrypts the new
 * password with the user code, and writes it through User.UpdatePwd. Both database steps open
 * their own ODBC connection from the same user-data connection string taken from the context given
 * to the constructor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using System.Data.Odbc;
using Dralalio.Context;

namespace common_cs
{
  public class DlgChangePwd : Form
  {
    #region Declarations &constructors
    /// <summary>
    /// Supplies the user code, system context, connection string and database type read by the OK
    /// handler; set once in the constructor.
    /// </summary>
    private CUserContext _UserContext = null;

    public DlgChangePwd( CUserContext userContext )
    {
      InitializeComponent();
      // Assigned after InitializeComponent; controls without a font of their own inherit it.
      this.Font = new Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      // Set current user Context.
      this._UserContext = userContext;
    }

    #endregion

    #region Button-Events
    /// <summary>
    /// Checks run from cheapest to dearest: two text comparisons, then the policy, then the
    /// database read. The early returns keep the typed text for correction, while every path that
    /// reaches the database check clears all three fields at the end.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      // Compared as plain strings, so two empty fields also count as equal and are rejected here.
      if ( this.tbCurPwd.Text == this.tbNewPwd.Text )
      {
        MessageBox.Show( "Das neue Passwort muss sich vom alten Passwort unterscheiden!", "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error );
        this.tbNewPwd.Focus();
        return;
      }

      if ( this.tbNewPwd.Text != this.tbNewPwdRepeat.Text )
      {
        MessageBox.Show( "Die Passwörter stimmen nicht überein!", "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error );
        this.tbNewPwdRepeat.Focus();
        return;
      }

      string errorMessage;
      var passwordPolicy = new PasswordPolicy( _UserContext.Data.SystemContext.Data.GetBaseSystemContext() );

      // The policy receives the user code as well as the new text; on failure errorMessage holds
      // the text shown.
      if ( !passwordPolicy.ValidatePassword( _UserContext.Data.StrKuerzel, this.tbNewPwd.Text, out errorMessage ) )
      {
        MessageBox.Show( this, errorMessage, "Passwort", MessageBoxButtons.OK, MessageBoxIcon.Information );
        return;
      }

      if ( this.IsPwdValid( this._UserContext.Data.StrKuerzel, this.tbCurPwd.Text, this._UserContext.Data.SystemContext.Data.DBContext.ConnStrUD ) )
      {
        var enc = new Blowfish( "<BLOWFISH_KEY>" );
        var cryptPwd = string.Empty;
        // DecryptStr in IsPwdValid takes the same user code and key to turn stored values back
        // into clear text.
        cryptPwd = enc.EncryptStr( this._UserContext.Data.StrKuerzel, this.tbNewPwd.Text );

        OdbcConnection conn = new OdbcConnection( this._UserContext.Data.SystemContext.Data.DBContext.ConnStrUD );
        conn.Open();

        UAManagement.FENSAREX.User.UpdatePwd( this._UserContext.Data.StrKuerzel, cryptPwd, conn, this._UserContext.Data.SystemContext.Data.DBContext.DbType );
        conn.Close();

        MessageBox.Show( "Das Passwort wurde erfolgreich aktualisiert!", "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Information );
        // Setting DialogResult closes the modal dialog and reports OK to the caller; on a failed
        // check the dialog stays open.
        this.DialogResult = DialogResult.OK;
      }
      else
      {
        MessageBox.Show( "Das Passwort konnte nicht aktualisiert werden!\nBitte überprüfen Sie Ihre Angaben!", "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
      this.tbCurPwd.Text = "";
      this.tbNewPwd.Text = "";
      this.tbNewPwdRepeat.Text = "";
    }

    /// <summary>
    /// Returns true when strPWD2test equals the decrypted PASSWORT column or, failing that, when
    /// WIN_KTO_PASSWD equals ComputeMD5 of the text. No matching row gives false, and any error
    /// while opening or reading is rethrown as a new general exception.
    /// </summary>
    private bool IsPwdValid( string strKuerzel, string strPWD2test, string sDSN )
    {
      var result = false;

      var connection = new OdbcConnection( sDSN );
      try
      {
        if ( connection.State != ConnectionState.Open )
        {
          connection.Open();
        }

        var cmd = new OdbcCommand( "SELECT * FROM BENUTZER WHERE KUERZEL=?", connection );
        // A null code is sent as an empty string.
        cmd.Parameters.AddWithValue( "@KUERZEL", strKuerzel ?? string.Empty );
        var oDataReader = cmd.ExecuteReader();
        if ( oDataReader.Read() )
        {
          var enc = new Blowfish( "<BLOWFISH_KEY>" );
          var clearPwd = string.Empty;
          var pwd = oDataReader[ "PASSWORT" ].ToString();
          // An empty stored value skips decryption and leaves clearPwd empty for the comparison
          // below.
          if ( !string.IsNullOrEmpty( pwd ) )
          {
            enc.DecryptStr( strKuerzel, pwd, ref clearPwd );
          }

          if ( clearPwd.Equals( strPWD2test ) )
          {
            result = true;
          }
          else
          {
            // Exact string comparison, so the stored value must match ComputeMD5's output
            // character for character, including case.
            result = ( oDataReader[ "WIN_KTO_PASSWD" ].ToString() == MD5Std.ComputeMD5( strPWD2test ) );
          }
        }

        oDataReader.Close();
      }
      catch ( Exception )
      {
        throw new Exception( "Fehler bei der Passwortüberprüfung" );
      }

      return result;
    }

    #endregion

    #region Windows-Generated code
    protected override void Dispose( bool disposing )
    {
      if ( disposing && this.components != null )
      {
        this.components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// AcceptButton makes Enter run btnOK_Click, and CancelButton makes Esc press btnCancel, whose
    /// DialogResult of Cancel closes the dialog without any handler.
    /// </summary>
    private void InitializeComponent()
    {
      ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      tbCurPwd = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      tbNewPwd = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      tbNewPwdRepeat = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      btnOK = new Infragistics.Win.Misc.UltraButton();
      btnCancel = new Infragistics.Win.Misc.UltraButton();
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      uaFormManager1 = new UAFormManager();
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      ((System.ComponentModel.ISupportInitialize)tbCurPwd).BeginInit();
      ((System.ComponentModel.ISupportInitialize)tbNewPwd).BeginInit();
      ((System.ComponentModel.ISupportInitialize)tbNewPwdRepeat).BeginInit();
      ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
      SuspendLayout();
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.Location = new System.Drawing.Point( 36, 45 );
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size( 215, 19 );
      this.ultraLabel1.TabIndex = 20;
      this.ultraLabel1.Text = "Aktuelles Passwort:";
      // 
      // tbCurPwd
      // 
      this.tbCurPwd.Location = new System.Drawing.Point(36, 67);
      this.tbCurPwd.Name = "tbCurPwd";
      this.tbCurPwd.PasswordChar = '*';
      this.tbCurPwd.Size = new System.Drawing.Size(215, 21);
      this.tbCurPwd.TabIndex = 21;
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.Location = new System.Drawing.Point( 36, 98 );
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size( 215, 19 );
      this.ultraLabel2.TabIndex = 22;
      this.ultraLabel2.Text = "Neues Passwort:";
      // 
      // tbNewPwd
      // 
      this.tbNewPwd.Location = new System.Drawing.Point(36, 120);
      this.tbNewPwd.Name = "tbNewPwd";
      this.tbNewPwd.PasswordChar = '*';
      this.tbNewPwd.Size = new System.Drawing.Size(215, 21);
      this.tbNewPwd.TabIndex = 23;
      // 
      // ultraLabel3
      // 
      this.ultraLabel3.Location = new System.Drawing.Point( 36, 151 );
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size( 215, 19 );
      this.ultraLabel3.TabIndex = 24;
      this.ultraLabel3.Text = "Neues Passwort bestätigen:";
      // 
      // tbNewPwdRepeat
      // 
      this.tbNewPwdRepeat.Location = new System.Drawing.Point(36, 173);
      this.tbNewPwdRepeat.Name = "tbNewPwdRepeat";
      this.tbNewPwdRepeat.PasswordChar = '*';
      this.tbNewPwdRepeat.Size = new System.Drawing.Size(215, 21);
      this.tbNewPwdRepeat.TabIndex = 25;
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(59, 224);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 26;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(149, 224);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 27;
      this.btnCancel.Text = "Abbrechen";
      // 
      // _DlgVorgangOptions_UltraFormManager_Dock_Area_Left
      // 
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 191 ) ) ) ), ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point( 0, 32 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Left";
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size( 8, 237 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Enabled = false;
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      this.uaFormManager1.Visible = false;
      // 
      // _DlgVorgangOptions_UltraFormManager_Dock_Area_Right
      // 
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 191 ) ) ) ), ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point( 288, 32 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Right";
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size( 8, 237 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _DlgVorgangOptions_UltraFormManager_Dock_Area_Top
      // 
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 191 ) ) ) ), ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point( 0, 0 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Top";
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size( 296, 32 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom
      // 
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 191 ) ) ) ), ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point( 0, 269 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.Name = "_DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom";
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size( 296, 8 );
      this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // DlgChangePwd
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size( 296, 277 );
      this.Controls.Add( this.btnCancel );
      this.Controls.Add( this.btnOK );
      this.Controls.Add( this.tbNewPwdRepeat );
      this.Controls.Add( this.ultraLabel3 );
      this.Controls.Add( this.tbNewPwd );
      this.Controls.Add( this.ultraLabel2 );
      this.Controls.Add( this.tbCurPwd );
      this.Controls.Add( this.ultraLabel1 );
      this.Controls.Add( this._DlgVorgangOptions_UltraFormManager_Dock_Area_Left );
      this.Controls.Add( this._DlgVorgangOptions_UltraFormManager_Dock_Area_Right );
      this.Controls.Add( this._DlgVorgangOptions_UltraFormManager_Dock_Area_Top );
      this.Controls.Add( this._DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgChangePwd";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Passwort ändern";
      ( (System.ComponentModel.ISupportInitialize)tbCurPwd ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)tbNewPwd ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)tbNewPwdRepeat ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)uaFormManager1 ).EndInit();
      ResumeLayout( false );
      PerformLayout();
    }

    #endregion
    /// <summary>
    /// Never assigned in InitializeComponent, so the null check in Dispose skips it.
    /// </summary>
    private IContainer components;
    private UAFormManager uaFormManager1;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangOptions_UltraFormManager_Dock_Area_Bottom;
    private UltraButton btnCancel;
    private UltraButton btnOK;
    private UltraTextEditor tbNewPwdRepeat;
    private UltraLabel ultraLabel3;
    private UltraTextEditor tbNewPwd;
    private UltraLabel ultraLabel2;
    private UltraTextEditor tbCurPwd;
    private UltraLabel ultraLabel1;
  }
}
