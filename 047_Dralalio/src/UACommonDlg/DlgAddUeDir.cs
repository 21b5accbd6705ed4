/*
 * A modal dialog that collects a directory to watch, a free-text description and an auto-import
 * flag. The path is typed in or chosen with a folder browser. Pressing OK checks it in order: it
 * must be non-empty, not already a key in the watcher's DicWatchFiles, an existing directory, and
 * its files must be listable. Only when every check passes are the path and description copied
 * into Dir and Description. Callers read Dir, Description and AutoImport after ShowDialog returns
 * OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.IO;

using Dralalio.Properties;
using common_cs;
using Dralalio.UACommon;
using Infragistics.Win;

namespace Dralalio.UACommonDlg
{
	/// <summary>
	/// Zusammenfassung für DlgAddUeDir.
	/// </summary>
	public class DlgAddUeDir : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays String.Empty until OK validation succeeds, so a cancelled dialog leaves Dir empty.
		/// </summary>
		string _sDir = String.Empty;

		// Hinzufügen der Ueberwachungsverzeichnis-Beschreibung
		string _sDescription = String.Empty;

		/// <summary>
		/// Used only by btnOK_Click for the duplicate check. It must be non-null by the time the
		/// user presses OK with a non-empty path.
		/// </summary>
		UADirWatcher _watcher = null;    // Wichtig, um prüfen zu können ob das Ueberwachungs-Verzeichnis schon vorhanden ist

		public string Dir
		{ // Verzeichnis
			get { return this._sDir; }
			internal set { this._sDir = value; }
		}
		public string Description
		{ // Beschreibung
			get { return this._sDescription; }
			internal set { this._sDescription = value; }
		}

		public bool AutoImport
		{
			// Reads the checkbox live rather than a value captured at OK, so it reports the box's
			// state even after Cancel.
			get { return this.cbAutoimport.Checked; }
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		public DlgAddUeDir(UADirWatcher watcher)
		{
			this.InitializeComponent();
			// Runs after InitializeComponent, so this font replaces any font the designer code set
			// on the form.
			this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

			_watcher = watcher; // Parameter zuweisen
		} // DlgAddUeDir


		/// <summary>
		/// Verzeichnisdialog öffnen
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.RootFolder = Environment.SpecialFolder.Desktop;

			if (dlg.ShowDialog() == DialogResult.OK)
			{   // OK
				DirectoryInfo directoryInfo = new DirectoryInfo(dlg.SelectedPath);

				try
				{
					// Called only to probe read access; the file list is discarded. An
					// UnauthorizedAccessException shows a warning and returns before the text box
					// is filled, so the previous path stays in place.
					directoryInfo.GetFiles();
				}
				catch (UnauthorizedAccessException)
				{
					MessageBox.Show("Fehler beim Zugriff auf das ausgewählte Verzeichnis.\n\nBitte stellen Sie sicher das Sie auf dieses Verzeichnis lese und schreibrechte haben.", "Verzeichnis-Zugriff", MessageBoxButtons.OK, MessageBoxIcon.Warning); // MessageBox.Show
					return;
				} // catch 

				this.txtUeDirPath.Text = dlg.SelectedPath;
			} // if ( dlg.ShowDialog() == DialogResult.OK )
		} // btnBrowse_Click


		/// <summary>
		/// beenden
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (String.IsNullOrEmpty(txtUeDirPath.Text))
			{
				MessageBox.Show("Bitte geben Sie ein Überwachungs-Verzeichnis an.", "Fehlende Eingaben", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// btnOK carries DialogResult.OK from the designer, so the form would close on
				// click. Resetting the result to None keeps the dialog open so the user can
				// correct the input. The other failure branches do the same.
				this.DialogResult = DialogResult.None;

			} // if
			else if (_watcher.DicWatchFiles.ContainsKey(txtUeDirPath.Text))
			{   // Das Ueberwachungs-Verzeichnis ist schon vorhanden
				MessageBox.Show("Das Überwachungs-Verzeichnis ist schon vorhanden.", "Überwachungs-Verzeichnis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;

			} // else if
			else if (!Directory.Exists(txtUeDirPath.Text))
			{
				MessageBox.Show("Kein Zugriff auf das angegebene Verzeichnis.\n\nBitte geben Sie ein gültiges Verzeichnis an.", "Überwachungs-Verzeichnis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
			} // else if
			else
			{
				// Test, ob das Verzeichnis bearbeitbar ist (es erfolgt wohl kein Test in der Klasse DirectoryInfo analog zu FileStream)
				DirectoryInfo directoryInfo = new DirectoryInfo(txtUeDirPath.Text);

				// Same access probe as in btnBrowse_Click, repeated here because a typed path
				// never passed through the browser check.
				try
				{
					directoryInfo.GetFiles();
				}
				catch (UnauthorizedAccessException)
				{
					MessageBox.Show("Fehler beim Zugriff auf das ausgewählte Verzeichnis.\n\nBitte stellen Sie sicher das Sie auf dieses Verzeichnis lese und schreibrechte haben.", "Verzeichnis-Zugriff", MessageBoxButtons.OK, MessageBoxIcon.Warning); // MessageBox.Show
					this.DialogResult = DialogResult.None;
					return;
				} // catch 

				// daten zuweisen
				_sDir = txtUeDirPath.Text;
				// Reached only after all checks pass, so Dir and Description are set together or
				// not at all.
				_sDescription = txtBeschreibung.Text;
			} // else

		} // btnOK_Click


		/// <summary>
		/// Überwachungsverzeichnis schließen
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Escape:
					// Setting Cancel closes a modal form. The key is still passed to the base
					// handler afterwards.
					this.DialogResult = DialogResult.Cancel;
					break;
			} // case
			return base.ProcessCmdKey(ref msg, keyData);
		} // ProcessCmdKey


		/// <summary>
		/// Verwendete Ressourcen freigeben
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components can be null here because InitializeComponent never assigns it.
			if (disposing && components != null)
			{
				components.Dispose();
			} // if
			base.Dispose(disposing);
		} // Dispose


		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Bound to this form in InitializeComponent, and all four dock areas reference it as their
		/// FormManager.
		/// </summary>
		private UAFormManager uaFormManager1;
		private IContainer components = null;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private UltraPanel DlgAddUeDir_Fill_Panel;
		private UltraButton btnCancel;
		private UltraButton btnOK;
		private UltraLabel ultraLabel1;
		private UltraTextEditor txtUeDirPath;
		private System.Windows.Forms.Button btnBrowse;
		private UltraLabel ultraLabel2;
		private UltraTextEditor txtBeschreibung;   // Label und TextFeld
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddUeDir_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddUeDir_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddUeDir_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddUeDir_UltraFormManager_Dock_Area_Bottom;
		private CheckBox cbAutoimport;

		/// <summary>
		/// Die Windows Form-Designer unterstützte Methode
		/// </summary>
		private void InitializeComponent()
		{
			this.DlgAddUeDir_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
			this.cbAutoimport = new System.Windows.Forms.CheckBox();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.txtBeschreibung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtUeDirPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgAddUeDir_Fill_Panel.ClientArea.SuspendLayout();
			this.DlgAddUeDir_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUeDirPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgAddUeDir_Fill_Panel
			// 
			// 
			// DlgAddUeDir_Fill_Panel.ClientArea
			// 
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.cbAutoimport);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel2);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.txtBeschreibung);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.btnCancel);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.btnOK);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel1);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.txtUeDirPath);
			this.DlgAddUeDir_Fill_Panel.ClientArea.Controls.Add(this.btnBrowse);
			this.DlgAddUeDir_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgAddUeDir_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgAddUeDir_Fill_Panel.Location = new System.Drawing.Point(4, 28);
			this.DlgAddUeDir_Fill_Panel.Name = "DlgAddUeDir_Fill_Panel";
			this.DlgAddUeDir_Fill_Panel.Size = new System.Drawing.Size(466, 221);
			this.DlgAddUeDir_Fill_Panel.TabIndex = 0;
			// 
			// cbAutoimport
			// 
			this.cbAutoimport.AutoSize = true;
			this.cbAutoimport.Location = new System.Drawing.Point(20, 139);
			this.cbAutoimport.Name = "cbAutoimport";
			this.cbAutoimport.Size = new System.Drawing.Size(189, 17);
			this.cbAutoimport.TabIndex = 3;
			this.cbAutoimport.Text = "Autoimport von Belegen beim Start";
			this.cbAutoimport.UseVisualStyleBackColor = true;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(16, 51);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(100, 14);
			this.ultraLabel2.TabIndex = 6;
			this.ultraLabel2.Text = "Beschreibung : ";
			// 
			// txtBeschreibung
			// 
			this.txtBeschreibung.Location = new System.Drawing.Point(16, 67);
			this.txtBeschreibung.Multiline = true;
			this.txtBeschreibung.Name = "txtBeschreibung";
			this.txtBeschreibung.Size = new System.Drawing.Size(429, 63);
			this.txtBeschreibung.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(281, 185);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Abbrechen";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(105, 185);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(16, 7);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(129, 14);
			this.ultraLabel1.TabIndex = 2;
			this.ultraLabel1.Text = "Überwachungspfad :";
			// 
			// txtUeDirPath
			// 
			this.txtUeDirPath.Location = new System.Drawing.Point(16, 23);
			this.txtUeDirPath.Name = "txtUeDirPath";
			this.txtUeDirPath.Size = new System.Drawing.Size(402, 21);
			this.txtUeDirPath.TabIndex = 0;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Image = global::Dralalio.Properties.Resources.Lupe;
			this.btnBrowse.Location = new System.Drawing.Point(419, 22);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(26, 23);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// _DlgAddUeDir_UltraFormManager_Dock_Area_Left
			// 
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.Name = "_DlgAddUeDir_UltraFormManager_Dock_Area_Left";
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 221);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgAddUeDir_UltraFormManager_Dock_Area_Right
			// 
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(470, 28);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.Name = "_DlgAddUeDir_UltraFormManager_Dock_Area_Right";
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 221);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgAddUeDir_UltraFormManager_Dock_Area_Top
			// 
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.Name = "_DlgAddUeDir_UltraFormManager_Dock_Area_Top";
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(474, 28);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgAddUeDir_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 249);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAddUeDir_UltraFormManager_Dock_Area_Bottom";
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(474, 4);
			this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgAddUeDir
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(474, 253);
			this.Controls.Add(this.DlgAddUeDir_Fill_Panel);
			this.Controls.Add(this._DlgAddUeDir_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgAddUeDir_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgAddUeDir_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgAddUeDir_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAddUeDir";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Überwachungspfad hinzufügen";
			this.DlgAddUeDir_Fill_Panel.ClientArea.ResumeLayout(false);
			this.DlgAddUeDir_Fill_Panel.ClientArea.PerformLayout();
			this.DlgAddUeDir_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUeDirPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);

		} // void InitializeComponent()
		#endregion Vom Windows Form-Designer

	} // public class DlgAddUeDir : System.Windows.Forms.Form

} // namespace Dralalio.UACommonDlg
