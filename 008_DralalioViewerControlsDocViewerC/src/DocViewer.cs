using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using GdPicture;
using System.Diagnostics;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.Misc;
using System.Threading;
using Ionic.Zip;
using common_cs;
using common_cs.GUIControls;
using Dralalio.Common;
using Dralalio.Common.Dlg;
using Dralalio.Context;
using ImageViewerControl;
using UAManagement.Helpers;
using Dralalio.UAAnnotations;
using DocumentViewer;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.UADocPrinter;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Interfaces;
using UAManagement.Jobs;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
	public class DocViewer : DocViewerBase
	{
		public delegate void BeforeArchiveEventHandler(object sender, BeforeArchiveEventArgs args);
		public event DocViewer.BeforeArchiveEventHandler BeforeArchive;
		private UniqueAccess _docAccess;
		private ImageTextRipper m_AreaOCR;
		public delegate void AfterArchiveEventHandler(object sender, AfterArchiveEventArgs args);
		public event DocViewer.AfterArchiveEventHandler AfterArchive;
		public event DocViewer.StaplingStateEventHandler StaplingState;
		public delegate void StaplingStateEventHandler(object sender, StaplingStateEventArgs args);
		public event DocViewer.ArchiveSelectedEventHandler ArchiveSelected;
		public delegate void ArchiveSelectedEventHandler(string ARO);
		private delegate void UpdateDelegate();
		private string _strAName;
		private ErfassungControlUltra.ErfassungsControlUltraContainer erfassungCtrlUltra1;
		private IContainer components;
		public enum ArchiveNewDocumentResult
		{
			CANCELED = 0,
			OK = 1,
			NOT_SUCCESSFULLREGISTERED = -1,
			NO_BASEDOC = -3,
			INCORRECT_DOCUID = -5,
			NO_CONVERT_TO_PDF = -9,
			NO_WRITE_ACCESS = -7,
			INDEX_NOT_FOUND = -10,

			NO_DATA = 101,
			UNKNOWN_ERROR = -1000,			
		}
		public enum ExportDmsNewDocumentResult
		{
			CANCELED = 0,
			OK = 1,
			NOT_SUCCESSFULLREGISTERED = -1,
			NO_BASEDOC = -3,
			INCORRECT_DOCUID = -5,
			NO_CONVERT_TO_PDF = -9,
			NO_WRITE_ACCESS = -7,
			INDEX_NOT_FOUND = -10,

			NO_DATA = 101,
			UNKNOWN_ERROR = -1000,			
		}
		private PrintingModus m_PrintFilter;

		[Description("Gibt an welche Daten beim Drucken mitgedruckt werden.")]
		[Category("Filter")]
		[Browsable(true)]
		public PrintingModus PrintFilter
		{
			get { return m_PrintFilter; }
			set
			{
				if (m_PrintFilter != value)
				{
					m_PrintFilter = value;
					// a designer sets it before SetContext; SetContext then reads the user's own setting
					if (Context.UserContext == null)
						return;
					Context.UserContext.Data.UA_PrintModus = (int)m_PrintFilter;
					if (Context.SystemContext.Data.OEM != OEM_TYPE.NONE)
					{
						Context.UserContext.Data.UD_PrintModus = (int)m_PrintFilter;
					}
				}
			}
		}

		[Browsable(false)]
		public string CurrentARO
		{
			get { return ErfassungCtrlUltra1.CurrentARO; }
		}

		public void SetCtrlE_RechPositionsVisibility(bool bVisibility, bool bIsArchive = false)
		{
			documentControl1.SetCtrlE_RechPositionsVisibility(bVisibility, bIsArchive);
		}

		private void OnStaplingState(StaplingStateEventArgs args)
		{
			if (this.StaplingState != null)
			{
				this.StaplingState(this, args);
			}
		}
		private void OnAfterArchive(AfterArchiveEventArgs e)
		{
			if (this.AfterArchive != null)
			{
				this.AfterArchive(this, e);
			}
		}
		public void InitErfassung()
		{
			this.ErfassungCtrlUltra1.InitErfassung();
		}

		public new bool IsEditMode
		{
			get { return base.IsEditMode; }
			set { base.IsEditMode = value; SetReadOnlyCaptureControl(!value); }
		}

		public ErfassungControlUltra.ErfassungCtrlUltra ErfassungCtrlUltra1
		{
			get { return this.erfassungCtrlUltra1.Erfassung; }
		}


		public DocViewer()
		{
			InitializeComponent();

			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			int widthMin = 95;
			strMessage_MAX_FILES = strMessage_MAX_FILES + "(" + MAX_FILES + ")";
			this.SuspendLayout();
			ultraDockManager1.SuspendLayout();

			// erfassungCtrlUltra1
			this.erfassungCtrlUltra1 = new ErfassungControlUltra.ErfassungsControlUltraContainer();
			this.erfassungCtrlUltra1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.erfassungCtrlUltra1.Erfassung.FieldRightEnabled = false;
			this.erfassungCtrlUltra1.Location = new System.Drawing.Point(0, 18);
			this.erfassungCtrlUltra1.MinimumSize = new System.Drawing.Size(widthMin, 0);
			this.erfassungCtrlUltra1.MaximumSize = new System.Drawing.Size(450, 0);
			this.erfassungCtrlUltra1.Name = "erfassungCtrlUltra1";
			this.erfassungCtrlUltra1.Erfassung.ReadOnly = true;
			this.erfassungCtrlUltra1.Size = new System.Drawing.Size(widthMin, 590);
			this.erfassungCtrlUltra1.TabIndex = 30;
			this.erfassungCtrlUltra1.Erfassung.TabIndex = 31;
			this.erfassungCtrlUltra1.Erfassung.Tag = "DOCVIEWER;ERFASSUNG";
			this.erfassungCtrlUltra1.Tag = "DOCVIEWER;ERFASSUNG";


			DockableControlPane dockableControlErfassung = new DockableControlPane();
			//	
			// dockableControlErfassung
			//
			dockableControlErfassung.Size = new Size(widthMin, 100);
			dockableControlErfassung.MinimumSize = new System.Drawing.Size(widthMin, 0);
			dockableControlErfassung.Text = "Erfassungsansicht";
			dockableControlErfassung.Control = this.erfassungCtrlUltra1;

			DockAreaPane DAPLeft = new DockAreaPane(DockedLocation.DockedLeft);
			DAPLeft.Key = "daErfassung";
			DAPLeft.ChildPaneStyle = ChildPaneStyle.TabGroup;

			DAPLeft.Size = new System.Drawing.Size(195, 608);
			DAPLeft.MinimumSize = new System.Drawing.Size(widthMin, 0);
			DAPLeft.Panes.Add(dockableControlErfassung);
			this.ultraDockManager1.DockAreas.Add(DAPLeft);


			this.ultraDockManager1.PaneFromControl(documentControl1).RepositionToPane(dockableControlErfassung, PanePosition.OverHome);
			DAPLeft.Size = new System.Drawing.Size(widthMin, 608);
			DAPLeft.Size = new System.Drawing.Size(widthMin, 608);
			dockableControlErfassung.Size = new System.Drawing.Size(widthMin, 608);

			var bPinned = dockableControlErfassung.Pinned;
			if (dockableControlErfassung.Pinned)
			{
				dockableControlErfassung.Unpin();
			}

			dockableControlErfassung.FlyoutSize = new System.Drawing.Size(300, 608);

			if (bPinned)
			{
				dockableControlErfassung.Pin();
			}


			this.ultraDockManager1.ResumeLayout();
			this.ResumeLayout();

			Load += new EventHandler(this.DocViewer_Load);
			this.documentControl1.OnTabMoved += this.DocumentControl1_OnTabMoved;
		}

		private void DocumentControl1_OnTabMoved(object sender, ImageViewerTabMovedEventArgs e)
		{
			switch (Context.Modul)
			{
				case UniarchModul.UniDesk:
					Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UD = String.Join(";", e.TabKeys);
					break;
				case UniarchModul.UniClient:
					Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UC = String.Join(";", e.TabKeys);
					break;
				case UniarchModul.DralaLio:
					Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UA = String.Join(";", e.TabKeys);
					break;
				default:
					break;
			}
		}
		private System.Collections.ArrayList alFiles = new System.Collections.ArrayList();
		private void AreaOCR_AreaSelected(object sender, TextAreaSelectedEventArgs args)
		{
			ErfassungCtrlUltra1.setValueActMaskElement(args);
			m_AreaOCR = null;
		}
		private void StartAreaOCR()
		{
			if (m_AreaOCR != null)
				return;
			string tempPath = null;
			string fileName = GetCurrentTextFileName();

			if (!System.IO.File.Exists(fileName))
			{
				fileName = GetCurrentImageFileName();
				tempPath = this.m_strTxtPath;
			}
			m_AreaOCR = new ImageTextRipper(documentControl1.Viewer, true, fileName, false);
			m_AreaOCR.AreaSelected += new ImageTextRipper.TextReceivedEventHandler(this.AreaOCR_AreaSelected);
			m_AreaOCR.TempPath = tempPath;
			m_AreaOCR.SelectArea();
		}

		private void Viewer_KeyUp(object sender, KeyEventArgs e)
		{
			AnnoManagement.Manager.MultiSelectionMode = false;

			if (m_AreaOCR != null)
			{
				if (!m_AreaOCR.SelectionMode)
				{
					m_AreaOCR.AbortSelection();
					m_AreaOCR = null;
				}
			}
		}
		protected override void Viewer_KeyDown(object sender, KeyEventArgs e)
		{

			if (e.KeyCode == Keys.ShiftKey)
			{
				if (m_activeTool == Tool.NONE)
				{
					if (ErfassungCtrlUltra1.hasFocusMaskElement())
					{
						StartAreaOCR();
					}
				}
			}



			base.Viewer_KeyDown(sender, e);
		}

		#region DocViewer*Methods...
		protected override void Start()
		{
			base.Start();


			documentControl1.SetCtrlE_RechPositionsVisibility(Context.SystemContext.Data.EnableInvoicePositionForInstance, Context.Modul == UniarchModul.DralaLio);

			this.ErfassungCtrlUltra1.SetContext(this.Modul, Context.SystemContext, Context.UserContext);


			this.StrDockViewerDMUserConfig = string.Concat(Context.UserContext.Data.StrKuerzel, this._DockManagerConfig);

			documentControl1.Viewer.KeyDown += new System.Windows.Forms.KeyEventHandler(Viewer_KeyDown);
			documentControl1.LocationChanged += documentControl1_LocationChanged;

			documentControl1.Viewer.KeyUp += new System.Windows.Forms.KeyEventHandler(Viewer_KeyUp);


			documentControl1.ViewFilter = new DocumentViewer.ViewerFilter(documentControl1, Context.UserContext, Modul);
			HeftCount = -1;


			//extern !!!!!!!!!!!!!!!!!!!!!!!!!!!!
			if (UserSettingBLDEXTERN)
			{
				this.documentControl1.mnuPDFSignieren.Visible = false;
				this.documentControl1.mnuPrintHeftung.Visible = false;
				this.documentControl1.mnuToggleStamp.Visible = false;
			}
			else
			{
				this.documentControl1.mnuPDFSignieren.Visible = false;
				this.documentControl1.mnuPrintHeftung.Visible = false;
				this.documentControl1.mnuToggleStamp.Visible = false;
			}


			CHelpers.SetInfragisticsCtrlGermanLanguage();


			strScanFiles = new List<string>();

			StampPicturePath = Context.SystemContext.Data.DirectoryContext.DEF_PGM_PATH;
			StampPicturePath += @"\Bin\Res\Stamp\";


			this.PrintFilter = (PrintingModus)Context.UserContext.Data.GetPrintModus(Modul);


			this.InitErfassung();

			String strDockManagerConfig = string.Concat(Context.UserContext.Data.StrKuerzel, this.DockManagerConfig);
			this.LoadDockManagerFromXML(strDockManagerConfig);
			this.ApplyStartParamOnWindows();
		}
		public void ResetLayout(ResetLayoutTypes resetLayoutTypes = ResetLayoutTypes.UserConfiguration)
		{

			string strDockManagerConfig = string.Concat(Context.UserContext.Data.StrKuerzel, this.DockManagerConfig);

			IUserConfigProvider iniProvider = CHelpers.CreateConfigFileProvider(Context.SystemContext, strDockManagerConfig);

			try
			{
				var dRes = iniProvider.Delete();
				if (dRes.Error != null)
				{
					common_cs.GUIControls.DetailMessageBox.Show(string.Format("Fehler beim Zurücksetzen der Fenstereinstellungen."), "Fenstereinstellungen zurücksetzen",
					MessageBoxButtons.OK, MessageBoxIcon.Error, true, dRes.Error.ErrorMsg);
				}
			}
			catch (Exception)
			{ }



			if (resetLayoutTypes == ResetLayoutTypes.UserConfiguration)
			{
				this.ToggleFloatingPanesToDocked(false);
			}
			else if (resetLayoutTypes == ResetLayoutTypes.UserLayout)
			{
				LoadDockManagerFromXML("defaultDM.config");
			}
			else if (resetLayoutTypes == ResetLayoutTypes.All)
			{
				LoadDockManagerFromXML("defaultDM.config");

				ultraDockManager1.AnimationEnabled = false;
				ultraDockManager1.AutoHideDelay = 0;
				ApplyStartParamOnWindows();
				ultraDockManager1.AutoHideDelay = 500;
				ultraDockManager1.AnimationEnabled = true;

			}
		}
		private void ToggleFloatingPanesToDocked(bool bResetUserConfiguration = true)
		{

			if (bResetUserConfiguration)
			{
				string strDockManagerConfig = string.Concat(Context.UserContext.Data.StrKuerzel, this.DockManagerConfig);

				IUserConfigProvider iniProvider = CHelpers.CreateConfigFileProvider(Context.SystemContext, strDockManagerConfig);

				try
				{
					var dRes = iniProvider.Delete();
					if (dRes.Error != null)
					{
						common_cs.GUIControls.DetailMessageBox.Show(string.Format("Fehler beim Zurücksetzen der Fenstereinstellungen."), "Fenstereinstellungen zurücksetzen",
						MessageBoxButtons.OK, MessageBoxIcon.Error, true, dRes.Error.ErrorMsg);
					}
				}
				catch (Exception)
				{ }
			}


			List<DockAreaPane> selectedDZPs = new List<DockAreaPane>();


			foreach (DockAreaPane darea in ultraDockManager1.DockAreas)
			{
				if (darea.DockAreaPane.Panes.Count > 0)
				{
					if (darea.DockAreaPane.Panes[0].DockedState == DockedState.Floating)
					{
						selectedDZPs.Add(darea.DockAreaPane);
					}
				}
			}

			if (selectedDZPs.Count > 0)
			{
				ultraDockManager1.ResumeLayout();
				foreach (var item in selectedDZPs)
				{
					item.ToggleDockState();
				}
				ultraDockManager1.SuspendLayout();
			}
		}
		private void documentControl1_LocationChanged(object sender, EventArgs e)
		{
		}
		private void ApplyStartParamOnWindows()
		{
			this.SuspendLayout();
			this.ultraDockManager1.BeginUpdate();

			switch (this._startParam.AnnoWindow)
			{
				case DocViewerWindowStatus.PinWindow:
					this.PinAnnotationWindow();
					break;
				case DocViewerWindowStatus.UnpinWindow:
					this.UnpinAnnotationWindow();
					break;
				case DocViewerWindowStatus.ShowWindow:
					this.AnnotationWindowVisible = true;
					break;
				case DocViewerWindowStatus.ShowAndPinWindow:
					this.AnnotationWindowVisible = true;
					this.PinAnnotationWindow();
					break;
				case DocViewerWindowStatus.ShowAndUnpinWindow:
					this.AnnotationWindowVisible = true;
					this.UnpinAnnotationWindow();
					break;
				case DocViewerWindowStatus.HideWindow:
					this.AnnotationWindowVisible = false;
					break;
				case DocViewerWindowStatus.KeepOldStatus:
					break;
				case DocViewerWindowStatus.DontAffectWindow:
					break;
				case DocViewerWindowStatus.LoadPinStatusFromConfig:
					break;
				default:
					break;
			}
			switch (this._startParam.CaptureWindow)
			{
				case DocViewerWindowStatus.PinWindow:
					this.PinCaptureControlDockPanel();
					break;
				case DocViewerWindowStatus.UnpinWindow:
					this.UnpinCaptureControlDockPanel();
					break;
				case DocViewerWindowStatus.ShowWindow:
					this.ShowErfassungsControl();
					break;
				case DocViewerWindowStatus.ShowAndPinWindow:
					this.ShowErfassungsControl();
					this.PinCaptureControlDockPanel();
					break;
				case DocViewerWindowStatus.ShowAndUnpinWindow:
					this.ShowErfassungsControl();
					this.UnpinCaptureControlDockPanel();
					break;
				case DocViewerWindowStatus.HideWindow:
					this.HideErfassungsControl();
					break;
				case DocViewerWindowStatus.KeepOldStatus:
					break;
				case DocViewerWindowStatus.DontAffectWindow:
					break;
				case DocViewerWindowStatus.LoadPinStatusFromConfig:
					break;
				default:
					break;
			}
			switch (this._startParam.CompoundWindow)
			{
				case DocViewerWindowStatus.PinWindow:
					this.PinCompoundDockPanel();
					break;
				case DocViewerWindowStatus.UnpinWindow:
					this.UnpinCompoundDockPanel();
					break;
				case DocViewerWindowStatus.ShowWindow:
					this.ShowCompoundWindow();
					break;
				case DocViewerWindowStatus.ShowAndPinWindow:
					this.ShowCompoundWindow();
					this.PinCompoundDockPanel();
					break;
				case DocViewerWindowStatus.ShowAndUnpinWindow:
					this.ShowCompoundWindow();
					this.UnpinCompoundDockPanel();
					break;
				case DocViewerWindowStatus.HideWindow:
					this.HideCompoundWindow();
					break;
				case DocViewerWindowStatus.KeepOldStatus:
					break;
				case DocViewerWindowStatus.DontAffectWindow:
					break;
				case DocViewerWindowStatus.LoadPinStatusFromConfig:
					break;
				default:
					break;
			}
			switch (this._startParam.DocViewWindow)
			{
				case DocViewerWindowStatus.PinWindow:
					this.PinDocViewPanel();
					break;
				case DocViewerWindowStatus.UnpinWindow:
					this.UnpinDocViewDockPanel();
					break;
				case DocViewerWindowStatus.ShowWindow:
					this.ShowDocViewWindow();
					break;
				case DocViewerWindowStatus.ShowAndPinWindow:
					this.ShowDocViewWindow();
					this.PinDocViewPanel();
					break;
				case DocViewerWindowStatus.ShowAndUnpinWindow:
					this.ShowDocViewWindow();
					this.UnpinDocViewDockPanel();
					break;
				case DocViewerWindowStatus.HideWindow:
					this.HideDocViewWindow();
					break;
				case DocViewerWindowStatus.KeepOldStatus:
					break;
				case DocViewerWindowStatus.DontAffectWindow:
					break;
				case DocViewerWindowStatus.LoadPinStatusFromConfig:
					break;
				default:
					break;
			}

			this.ultraDockManager1.EndUpdate();
			this.ResumeLayout(false);
		}
		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (!bAlreadyExists)
			{
				try
				{
					this.HeftungsBar.BeginUpdate();
					Image newImage = null;
					for (int i = 0; i < HeftungsBar.Groups[0].Items.Count; i++)
					{
						HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = newImage;
					}
					this.HeftungsBar.EndUpdate();
				}
				catch (Exception)
				{
				}



				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}

				GC.Collect();
				GC.WaitForPendingFinalizers();



				try
				{
					if (StrHeftID.Length > 0)
					{
						DirectoryInfo di = new DirectoryInfo(this.StrHeftRootDir);
						if (di.Exists)
						{
							di.Delete(true);
						}
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
				}
				catch (Exception)
				{
					DirectoryInfo di = new DirectoryInfo(this.StrHeftRootDir);
					try
					{
						if (di.Exists)
						{
							di.Delete(true);
						}
					}
					catch (Exception)
					{
					}
				}
				UnloadUVDocCompoundViewer();
				base.Dispose(disposing);
				try
				{
					this.documentControl1.Dispose();
				}
				catch (Exception)
				{ }
			}
		}
		#endregion
		public override int SendStapling(bool bSendOptionIndex, bool bSendOptionDMS)
		{
			Email m = new Email();
			m.Login(this.Handle);


			Context.SystemContext.Resources.ProgressInfo.Start(0, GetHeftungsBarDocCount() * 2, "Dateien vorbereiten");


			List<string> strList = GetListFromStaplingView(true);
			if(strList.Count == 0)
			{
				return -1;
			}

			foreach (var item in strList)
			{
				m.AddAttachment(item);
				Context.SystemContext.Resources.ProgressInfo.Step(title: Path.GetFileName(item));
			}

			Context.SystemContext.Resources.ProgressInfo.Stop();


			if (bSendOptionIndex)
			{
				this.ErfassungCtrlUltra1.printIndex();
				m.AddAttachment(Context.UserContext.Data.DEF_TMP + "\\" + StrHeftID + ".htm");
			}


			m.Send(m_strHeftID, "", Email.MailFlag.AddAttachmentForEachPageRange | Email.MailFlag.UseAttachmentAsHeftung);
			m.Logout();


			return 0;
		}
		public override int SendStaplingAsZip(bool bSendOptionIndex, bool bSendOptionDMS)
		{

			Zipper zipper = new Zipper();

			Context.SystemContext.Resources.ProgressInfo.BarCount = 2;
			Context.SystemContext.Resources.ProgressInfo.Start(0, GetHeftungsBarDocCount() * 2, "Dateien vorbereiten");

			List<string> strList = GetListFromStaplingView(true);

			if (strList.Count == 0)
			{
				return -1;
			}



			foreach (var item in strList)
			{
				zipper.AddItem(item, StrHeftID);
				Context.SystemContext.Resources.ProgressInfo.Step(title: item);
			}


			if (IsProgressBarPresent())
			{
				this.ProgressBar.Value = 0;
			}


			if (bSendOptionIndex)
			{
				this.ErfassungCtrlUltra1.printIndex();
				zipper.AddItem(Context.UserContext.Data.DEF_TMP + "\\" + StrHeftID + ".htm", "Indexdaten");
			}




			string zipPath = Context.UserContext.Data.DEF_TMP + "\\ARCVIEW\\" + this.StrHeftID + ".zip";


			if (this.IsProgressBarPresent())
			{
				this.ProgressBar.Minimum = 0;
			}

			Context.SystemContext.Resources.ProgressInfo.Start2(0, strList.Count, "Dateien komprimieren");

			zipper.SaveProgress += zip_SaveProgress;
			zipper.Save(zipPath);

			Context.SystemContext.Resources.ProgressInfo.Stop2();
			Context.SystemContext.Resources.ProgressInfo.Stop();

			string toSendPath = zipPath;

			Email m = new Email();

			m.Login(this.Handle);
			m.AddAttachment(toSendPath);
			m.Send(m_strHeftID, "", Email.MailFlag.AddAttachmentForEachPageRange | Email.MailFlag.UseAttachmentAsHeftung);
			m.Logout();
			try
			{


				System.IO.File.Delete(zipPath);
			}
			catch (Exception)
			{
				return -2;
			}

			return 0;
		}
		private void zip_SaveProgress(object sender, SaveProgressEventArgs e)
		{
			if (e.CurrentEntry != null)
			{
				if (e.TotalBytesToTransfer == e.BytesTransferred && e.BytesTransferred != 0)
				{
					Context.SystemContext.Resources.ProgressInfo.Step2(-1, System.IO.Path.GetFileName(e.CurrentEntry.FileName));
				}
			}
		}

		private List<String> GetListFromStaplingView(bool bHandleProgress = false)
		{
			List<String> sl = new List<String>();

			foreach (UltraExplorerBarItem t in HeftungsBar.Groups[0].Items)
			{
				if (!new FileInfo(StrDokPath + t.Text).Exists)
				{
					StrHeftID = StrHeftID.Replace("Ext_", "");
					documentControl1.GetDocumentFromID(Context.SystemContext, StrHeftID, t.Index + 1, StrDokPath, null, null, null, null);
				}
				if (bHandleProgress)
				{
					Context.SystemContext.Resources.ProgressInfo.Step();
				}

				sl.Add(Path.Combine(StrDokPath, t.Text));
			}
			return sl;
		}
		public override void PrintStapling(bool bWithAnnotations, bool bWithIndex, bool bWithDMS)
		{
			if (bWithAnnotations)
				this.PrintFilter = PrintingModus.ANNOTATIONS;
			if (bWithIndex)
				this.PrintFilter = this.PrintFilter | PrintingModus.INDEX;
			if (bWithDMS)
				this.PrintFilter = this.PrintFilter | PrintingModus.DMS;
			this.PrintStapling2();
		}
		public override void PrintStapling2()
		{
			UADocument docPrint = new UADocument();

			UADocIndex docIndex;

			foreach (UltraExplorerBarItem t in HeftungsBar.Groups[0].Items)
			{
				string imagePath = Path.Combine(StrDokPath, t.Text.ToString());

				//wenn es keine datei gibt temporäre datei erstellen
				if (!File.Exists(imagePath))
				{
					GetFileFromName(t.ToString());
				}

				//kopplungen überprüfen
				string ocrPath = Path.Combine(StrTxtPath, Path.ChangeExtension(t.Text.ToString(), ".TXT"));
				if (!File.Exists(ocrPath)) ocrPath = null;

				string thumbsPath = Path.Combine(StrThmbPath, Path.ChangeExtension(t.Text.ToString(), ".BMP"));
				if (!File.Exists(thumbsPath)) thumbsPath = null;

				string annPath = Path.Combine(StrAnnPath, Path.ChangeExtension(StrAnnPath + @"\" + t.Text.ToString(), ".ANN"));
				if (!File.Exists(annPath)) annPath = null;

				//dokument zusammenbauen
				docPrint.AddPage(imagePath, ocrPath, null, thumbsPath, annPath);
			}

			//hierin befindet sich die Heftung die gedruckt werden soll

			docIndex = GetIndexDataCaptureControl();
			if (docIndex != null)
			{
				docPrint.SetDocIndex(docIndex);
				docPrint.GetDocIndex().DocUID = StrHeftID;
			}

			docPrint.DocPath = StrHeftRootDir;


			PrintingModus lastPrintModus = DlgPrintOptionss.GetUserPrintFilterSettings(Context.UserContext, Modul, false, false);

			CPrinter printer = new
				CPrinter(Context.UserContext, lastPrintModus, null, this.Handle, this.Modul);

			printer.ExpDocument(docPrint);
		}

		public void PrintDocument()
		{
			UADocument docPrint = new UADocument();

			string strDokImage = this.HeftungsBar.Groups[0].Items[this.HeftungsBar.Groups[0].Items.IndexOf(documentControl1.Filename)].ToString();

			//mit dem Namen des Bilddokumentes auf die anderen Dateipfade zugreifen
			string strDokOCRPath = Path.Combine(StrTxtPath, Path.ChangeExtension(strDokImage, ".TXT"));
			if (!File.Exists(strDokOCRPath)) strDokOCRPath = null;
			string strDokThmbPath = Path.Combine(StrThmbPath, Path.ChangeExtension(strDokImage, ".BMP"));
			if (!File.Exists(strDokThmbPath)) strDokThmbPath = null;
			string strDokAnnPath = Path.ChangeExtension(Path.Combine(StrAnnPath, strDokImage), ".ANN");
			if (!File.Exists(strDokAnnPath)) strDokAnnPath = null;

			//fehlermeldung wird nicht weitergegeben. 

			string imagePath = Path.Combine(StrDokPath, strDokImage);

			if (!docPrint.AddPage(imagePath, strDokOCRPath, null, strDokThmbPath, strDokAnnPath))
			{
				return;
			}

			PrintingModus lastPrintModus = DlgPrintOptionss.GetUserPrintFilterSettings(Context.UserContext, Modul, true, false);

			PrintingModus currentPrintModus = PrintingModus.NONE;
			if (lastPrintModus.IsFlagIncluded(PrintingModus.ANNOTATIONS))
				currentPrintModus |= PrintingModus.ANNOTATIONS;


			CPrinter printer = new
				CPrinter(Context.UserContext, currentPrintModus, null, this.Handle, this.Modul);

			printer.ExpPageUnion(docPrint.DocPages[0], StrHeftRootDir);


		}
		public void PrintDocument(bool bWithAnnotations)
		{
			if (bWithAnnotations)
			{
				this.PrintFilter = this.PrintFilter | PrintingModus.ANNOTATIONS;
			}
			else
			{
				this.PrintFilter = this.PrintFilter & ~PrintingModus.ANNOTATIONS;

			}
			this.PrintDocument();
		}

		#region ContextMenu Heftungsbar
		private ContextMenu CreateDropDownMenu()
		{
			ContextMenu contextMenu1 = new ContextMenu();
			MenuItem bla_Genehmigt = new MenuItem();
			MenuItem bla_Zugeordnet = new MenuItem();
			MenuItem bla_Geprueft = new MenuItem();
			//	
			// contextMenu1
			//
			contextMenu1.MenuItems.AddRange(new MenuItem[] { bla_Genehmigt, bla_Zugeordnet, bla_Geprueft });
			//	
			// bla_Genehmigt
			//
			bla_Genehmigt.Index = 0;
			bla_Genehmigt.Text = "Genehmigt";
			//	
			// bla_Zugeordnet
			//
			bla_Zugeordnet.Index = 1;
			bla_Zugeordnet.Text = "Zugeordnet";
			//	
			// bla_Geprueft
			//
			bla_Geprueft.Index = 2;
			bla_Geprueft.Text = "Geprüft";


			return contextMenu1;
		}
		#endregion

		private void CheckDockManagerWindows()
		{
		}
		private void PaintDocFrame(int i, ImageHelper imgHelper)
		{
			Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
			using (Pen pen = new Pen(Color.Black, 0))
			{
				imgHelper.PaintThumbFrame(img, pen);
			}
		}

		public void ClearExtStaplingFolders()
		{
			DirectoryInfo dir = new DirectoryInfo(Context.UserContext.Data.DEF_TMP + @"\ARCVIEW\");
			if (dir.Exists)
			{
				foreach (var item in dir.GetDirectories())
				{
					if (item.FullName.Contains("Ext_"))
					{
						try
						{
							item.Delete(true);
							GC.Collect();
							GC.WaitForPendingFinalizers();
						}
						catch (Exception)
						{ }
					}
				}
			}
		}

		public void PinCaptureControlDockPanel()
		{
			DockableControlPane pane1 = this.ultraDockManager1.ControlPanes[this.erfassungCtrlUltra1];
			if (pane1 != null)
			{
				try
				{
					pane1.Pin();
				}
				catch (Exception)
				{
				}
			}
		}

		public void UnpinCaptureControlDockPanel()
		{
			DockableControlPane pane1 = this.ultraDockManager1.ControlPanes[this.erfassungCtrlUltra1];
			if ((pane1 != null) && (pane1.DockedState == DockedState.Docked))
			{
				try
				{
					pane1.Unpin();
				}
				catch (Exception)
				{
				}
			}
		}

		public bool StatusPinCaptureControlDockPanel()
		{
			return this.ultraDockManager1.ControlPanes[this.erfassungCtrlUltra1].Pinned;
		}

		protected override void SetFirstFileCreateTime(DateTime dt)
		{
			base.SetFirstFileCreateTime(dt);
			ErfassungCtrlUltra1.FirstFileCreationTime = _dtFirstFileCreationTime;
		}
		private void ultraDockManager1_AfterToggleDockState_1(object sender, PaneEventArgs e)
		{
			this.SaveDockManagerAsXML(System.IO.Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_DATA, Context.UserContext.Data.StrKuerzel + this._DockManagerConfig));
		}

		private void ultraDockManager1_AfterDockChange_1(object sender, PaneEventArgs e)
		{
			if (!this.ultraDockManager1.IsUpdating)
			{
				this.SaveDockManagerAsXML(System.IO.Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_DATA, Context.UserContext.Data.StrKuerzel + this._DockManagerConfig));
			}
		}

		#region LoadStapling
		private int LoadStapling(string strDocID, string strKuerzel)
		{
			string strDokPath = "";

			bool bFirstFile;
			string strFirstFile;
			int i;
			Bitmap thumbBmp;
			StreamReader thmbReader = null;

			if (bOpenExtern)
			{
				strDokPath = "Ext_";
				strDocID = strDocID.Replace("Ext_", "");
			}
			_DocUID = strDocID;

			SuchTabTypedExt suchtab = null;
			try
			{
				Tuple<FelderbeschrBase, string> feldbes = new Tuple<FelderbeschrBase, string>(new FelderbeschrBase("UID_THIS", (int)enumMaskenElemente.ARC_FELD_STRING), strDocID);
				bool bSuccess = false;

				STT_GLB_SETTINGS glbsettings = STT_GLB_SETTINGS.FromUserContext(Context.UserContext);

				if (Context.UserContext.Data.SystemContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.ShowArchivedRECH))
				{
					using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
					{
						conn.Open();

						if (new WorkflowManager(Context.UserContext.Data.SystemContext).HasWorkflowArchivRechercheAccess(Context.UserContext.Data.StrKuerzel, strDocID, conn))
						{
							bSuccess = true;
						}
					}
				}
				if (bSuccess)
				{
					suchtab = new SuchSysTabWfRecherche(new FelderbeschrBase[] { feldbes.Item1, new FelderbeschrBase("A_NAME", (int)enumMaskenElemente.ARC_FELD_STRING), new FelderbeschrBase("UID_HEFT", (int)enumMaskenElemente.ARC_FELD_STRING) }, new Tuple<FelderbeschrBase, string>[] { feldbes }, 1, true, Context.UserContext, false);
				}
				else
				{
					suchtab = new SuchTabTypedExt(new FelderbeschrBase[] { feldbes.Item1, new FelderbeschrBase("A_NAME", (int)enumMaskenElemente.ARC_FELD_STRING), new FelderbeschrBase("UID_HEFT", (int)enumMaskenElemente.ARC_FELD_STRING) }, new Tuple<FelderbeschrBase, string>[] { feldbes }, 1, true, glbsettings, false);
				}

				if (suchtab.Rows.Count != 1)
				{
					using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
					{
						conn.Open();

						if (!JobArchiv.IsUIDFromJobArchivARO(strDocID, conn))
						{
							throw new Exception("Überprüfen Sie bitte die Rechte auf Feld- und Ordnerebene!");
						}
						if(!Gruppe.IsUserInGroup(Context.UserContext.Data.StrKuerzel, "Archivierte Jobs", conn).Result)
						{
							throw new Exception("Überprüfen Sie bitte die Rechte auf Feld- und Ordnerebene!");
						}

						var info = JobArchiv.GetHeftViewerBaseInfo(strDocID, conn);

						strDokPath += info.UID_HEFT;
						_strAName = info.A_NAME;
					}
				}
				else
				{
					strDokPath += suchtab.Rows[0][2]?.ToString();
					_strAName = suchtab.Rows[0][1].ToString();
				}
			}
			catch (Exception)
			{
				if (_docAccess != null)
				{
					_docAccess.RealeaseAccess();
				}

				var arcExists = Archive.ArcDocExist(strDocID, this.Context.SystemContext.Data.DBContext.ConnStrUD);

				if (arcExists.Error == null && !arcExists.Result)
				{
					return (int)eLoadDocError.IsMissingInDB;
				}

				return (int)eLoadDocError.NotSuccessfullRegistered;
			}

			_docAccess = new UniqueAccess(Context.UserContext.Data.StrKuerzel + "_" + strDokPath);

			this.ClearAnnotations();
			this.UnloadStapling();
			if (!_docAccess.CreateAccess())
			{
				try
				{
					_docAccess.RealeaseAccess();

				}
				catch
				{
				}
				bAlreadyExists = true;
				return (int)eLoadDocError.NoWriteAccess;
			}

			using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
			{
				if (!CSysOrigin.CanViewOrigins(this.Context.UserContext))
				{
					this.CanViewOrigins = false;
				}
				else
				{
					this.CanViewOrigins = true;
				}
				conn.Open();
				this._originInfos = CSysOrigin.GetById(strDocID, conn);
			}

			if (!CreateDirLoadData(strDokPath, strKuerzel))
			{
				return (int)eLoadDocError.NoWriteAccess;
			}

			FileInfo fiIndex = new FileInfo(string.Format("{0}\\{1}", StrThmbPath, "Index.dat"));

			FileInfo fiThmbIndex = null;
			if (File.Exists(string.Format("{0}\\{1}", StrThmbPath, "thmbidx.dat")))
				fiThmbIndex = new FileInfo(string.Format("{0}\\{1}", StrThmbPath, "thmbidx.dat"));


			bFirstFile = false;
			strFirstFile = string.Empty;
			i = 0;



			this.HeftungsBar.BeginUpdate();
			this.HeftungsBar.BeginInit();
			this.SuspendLayout();

			thumbBmp = null;

			if (fiThmbIndex != null)
				thmbReader = new StreamReader(File.OpenRead(string.Format("{0}\\{1}", StrThmbPath, "thmbidx.dat")), Encoding.Default);

			if (fiIndex.Exists)
			{
				StreamReader indexreader = new StreamReader(File.OpenRead(string.Format("{0}\\{1}", StrThmbPath, "Index.dat")), Encoding.Default);

				string lineDocImage;

				while ((lineDocImage = indexreader.ReadLine()) != null)
				{
					if (bFirstFile == false)
					{
						strFirstFile = lineDocImage;
						bFirstFile = true;
					}

					UltraExplorerBarItem iNewItem = new UltraExplorerBarItem();
					iNewItem.Text = lineDocImage;
					iNewItem.Key = StrDokPath + lineDocImage;
					iNewItem.Tag = "heftung";

					if (!File.Exists(iNewItem.Key))
					{
						string filenameRecoveredOCRResult = "Wiederhergestellter Volltext.txt";
						if (File.Exists(StrDokPath + "\\" + filenameRecoveredOCRResult))
						{
							iNewItem.ToolTipText = string.Format("Ursprünglicher Dateiname:  \"{0}\"", lineDocImage);
							lineDocImage = filenameRecoveredOCRResult;
							iNewItem.Text = lineDocImage;
							iNewItem.Key = StrDokPath + lineDocImage;
						}
					}
					else
					{
						FileInfo fileInfo = new System.IO.FileInfo(StrDokPath + lineDocImage);

						long fileSize = fileInfo.Length;
						float kiloByteSize = fileInfo.Length / 1024;

						Console.WriteLine("File Size: " + fileSize.ToString() + " bytes (" + kiloByteSize.ToString() + " KB)");

						if (GetHeftungsBarDocCount() == 0)
							this.SetFirstFileCreateTime(fileInfo.CreationTime);

						iNewItem.ToolTipText = string.Format("Name: {0}\nDatum: {1}\nGröße: {2}KB ({3} Bytes)\n", fileInfo.Name, fileInfo.CreationTime.ToString(), kiloByteSize.ToString(), fileInfo.Length.ToString());
					}

					HeftungsBar.Groups[0].Items.Add(iNewItem);

					int indexOf = lineDocImage.LastIndexOf('.');

					string firstTokenFile = "";
					string secoundTokenFile = "";

					if(indexOf == -1)
					{
						firstTokenFile = lineDocImage;
					}
					else
					{
						firstTokenFile = lineDocImage.Substring(0, lineDocImage.LastIndexOf('.'));
						var arr = lineDocImage.Split('.');
						secoundTokenFile = arr[arr.Length - 1].ToUpper();
					}

					String pfad2 = null;
					string imagePath = string.Empty;


					if (thmbReader != null)
					{
						if ((fiThmbIndex != null) && (fiThmbIndex.Exists))
						{
							imagePath = thmbReader.ReadLine();
							GetThmbForFileExt(i, ref thumbBmp, Path.GetFileNameWithoutExtension(imagePath), secoundTokenFile, ref pfad2);
						}
					}
					else
					{
						GetThmbForFileExt(i, ref thumbBmp, firstTokenFile, secoundTokenFile, ref pfad2);
					}

					ImageHelper imgHelper = new ImageHelper();

					this.PaintDocFrame(i, imgHelper);
					i++;
				}
				 
				if (indexreader != null)
				{
					indexreader.Close();
				}
				if (thmbReader != null)
				{
					thmbReader.Close();
				}
			}

			if (!fiIndex.Exists || fiIndex.Length == 0)
			{
				string filenameRecoveredOCRResult = "Wiederhergestellter Volltext.txt";

				string lineDocImage = filenameRecoveredOCRResult;


				UltraExplorerBarItem iNewItem = new UltraExplorerBarItem();
				iNewItem.Text = filenameRecoveredOCRResult;
				iNewItem.Key = StrDokPath + filenameRecoveredOCRResult;
				iNewItem.Tag = "heftung";
				strFirstFile = filenameRecoveredOCRResult;

				if (File.Exists(StrDokPath + "\\" + filenameRecoveredOCRResult))
				{
					iNewItem.ToolTipText = string.Format(filenameRecoveredOCRResult);
					lineDocImage = filenameRecoveredOCRResult;
					iNewItem.Text = lineDocImage;
					iNewItem.Key = StrDokPath + lineDocImage;
				}

				HeftungsBar.Groups[0].Items.Add(iNewItem);




				int indexOf = lineDocImage.LastIndexOf('.');

				var firstTokenFile = "";
				var secoundTokenFile = "";

				if (indexOf == -1)
				{
					firstTokenFile = lineDocImage;
				}
				else
				{
					firstTokenFile = lineDocImage.Substring(0, lineDocImage.LastIndexOf('.'));
					var arr = lineDocImage.Split('.');
					secoundTokenFile = arr[arr.Length - 1].ToUpper();
				}

				String pfad2 = null;
				GetThmbForFileExt(i, ref thumbBmp, firstTokenFile, secoundTokenFile, ref pfad2);



			}


			this.HeftCount = i;

			HeftungsBar.Groups[0].Text = string.Format("HeftID : {0}", StrHeftID);

			this.HeftungsBar.EndUpdate();
			this.HeftungsBar.EndInit();
			this.ResumeLayout();

			try
			{
				//hier main fenster aktivieren
				this.ultraDockManager1.ControlPanes[this.documentControl1].Activate();
			}
			catch (Exception)
			{
			}



			string strXMLHash = "";
			if (Context.SystemContext != null)
			{
				Dralalio.UACommon.ZUGPFeRDIndex archIM = new Dralalio.UACommon.ZUGPFeRDIndex(Context.SystemContext.Data.GetBaseSystemContext(), _DocUID);

				if (archIM.TransferFromArchive(_DocUID))
				{
					Dralalio.UACommon.ZUGPFeRDIndexInfo archIF = archIM.GetInfoData();
					if (!String.IsNullOrWhiteSpace(archIF.XMLData))
					{
						strXMLHash = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName() + ".xml");
						System.IO.File.WriteAllText(strXMLHash, archIF.XMLData);

						new ImageViewerControl.XRechnungViewSetting(strXMLHash, Dralalio.Context.CUserContext.GetSecondaryViewPosFromSettings(Context.UserContext.Data.StrKuerzel, UniarchModul.DralaLio, Context.SystemContext.Data.DBContext.ConnStrUD), _DocUID, Context.UserContext.Data.StrKuerzel, Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, Context.MandantContext.Data.GlbBetriebNr, Context.SystemContext.Data.Fibu, Context.SystemContext.Data.UKNR_InUse, Context.SystemContext.Data.KoSITWarningsAsError, false);
					}
				}


			}

			try
			{
				if (System.IO.File.Exists(strXMLHash))
				{
					System.IO.File.Delete(strXMLHash);
				}
			}
			catch (Exception)
			{
			}

			HeftungsBar.Groups[0].Items[0].Checked = true;
			SetHeftIDCaptureControl(strDocID);

			try
			{
				thumbBmp.Dispose();
			}
			catch (Exception)
			{
			}




			if (!this.IsEditMode)//extern
			{
				this.StandardViewFilter = (StandardView)Context.UserContext.Data.UAViewSTD;
				this.BitonalFilter = (Bitonal)Context.UserContext.Data.UAViewBITONAL;
			}
			else
			{
				this.StandardViewFilter = (StandardView)Context.UserContext.Data.HVExternSTD;
				this.BitonalFilter = (Bitonal)Context.UserContext.Data.HVEBITONAL;
			}

			this.UpdateControls();

			this.HeftungsBar_ItemClick(this, new ItemEventArgs(HeftungsBar.Groups[0].Items[0]));

			return 0;
		}
		#endregion
		public void EditStaplingWithHVExtern()
		{
			Blowfish bfLw = new Blowfish("<BLOWFISH-KEY>");

			string strLoginData =  Context.UserContext.Data.StrKuerzel + ";" + Context.UserContext.Data.StrPasswd;
			string strCrypLogin = bfLw.Encrypt(strLoginData);

			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			Process.Start(Context.SystemContext.Data.DirectoryContext.Exe.UNIHVE, string.Format("--uid={0} --user={1} --edit={2} --unidesini={3}", StrHeftID.Replace("Ext_", ""), strCrypLogin, "true", Context.SystemContext.Data.DirectoryContext.UnidesIniPath));
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void UnloadStapling()
		{

			if (_docAccess != null)
			{
				_docAccess.RealeaseAccess();
			}
			HeftungsBar.Groups[0].Text = string.Format(@"HeftID");
			Image newImage = null;

			for (int i = 0; i < HeftungsBar.Groups[0].Items.Count; i++)
			{
				if (HeftungsBar != null)
					HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = newImage;

			}

			//Datei unserer Heftungsbar löschen

			if (HeftungsBar != null)
			{
				Console.WriteLine(@"Count Groups : " + HeftungsBar.Groups.Count);
				Console.WriteLine(@"Count Items in Group[0] : " + HeftungsBar.Groups[0].Items.Count);


				HeftungsBar.BeginUpdate();

				foreach (UltraExplorerBarItem item in HeftungsBar.Groups[0].Items)
				{
					HeftungsBar.Groups[0].Items.Remove(item);
				}

				if (HeftungsBar.Groups[0].Items.Count > 0)
				{
					foreach (UltraExplorerBarItem item in HeftungsBar.Groups[0].Items)
					{
						HeftungsBar.Groups[0].Items.Remove(item);

					}

				}


				HeftungsBar.Groups[0].Items.Clear();
				HeftungsBar.EndUpdate();

			}
			documentControl1.UnloadDocument();

			GC.Collect();
			GC.WaitForPendingFinalizers();


			if (StrHeftID.Length > 0)
			{
				DirectoryInfo di = new DirectoryInfo(this.StrHeftRootDir);
				try
				{
					if (di.Exists)
					{
						di.Delete(true);
					}
				}
				catch (Exception)
				{
					int c = 0;
					while (c != 4)
					{
						Thread.Sleep(1000);

						try
						{
							if (di.Exists)
							{
								di.Delete(true);
							}
							break;
						}
						catch (Exception)
						{
							c = c + 1;
							Thread.Sleep(150);
						}
					}
				}
			}
		}

		public void UnloadUVDocCompoundViewer()
		{
			UnloadStapling();
		}

		public bool ShowDoc(string docUID, List<string> selIndexFieldsValue)
		{
			m_selIndexFieldsValue = selIndexFieldsValue;
			return ShowDoc(docUID);
		}

		public bool ShowDoc(string docUID, out int nErrorStatus)
		{
			if (docUID.Equals(""))
			{
				nErrorStatus = -1;
				return false;
			}

			string strHeftID = docUID.Replace("Ext_", "");
			SetHeftIDCaptureControl(strHeftID);

			if (docUID.Contains("exec://:ADD:"))
			{
				docUID = docUID.Remove(0, 12);
				if (docUID.Contains(":"))
				{
					List<string> docUIDs = new Archive(Context.SystemContext, Context.UserContext).AddToUADocUID(docUID);
					if (docUIDs == null || docUIDs.Count == 0)
					{
						MessageBox.Show("Es wurde keine HeftungsID gefunden.", "DocViewer");
						nErrorStatus = -2;
						return false;
					}
					docUID = docUIDs[0];
				}
			}

			if (docUID.Contains("UA:"))
			{
				docUID = docUID.Remove(0, 3);
			}

			int nResult = LoadStapling(docUID, Context.UserContext.Data.StrKuerzel);
			nErrorStatus = nResult;
			return nResult == 0;
		}

		public bool ShowDoc(string docUID)
		{
			if (docUID.Contains("exec://:ADD:"))
			{
				docUID = docUID.Remove(0, 12);
				if (docUID.Contains(":"))
				{
					List<string> docUIDs = new Archive(Context.SystemContext, Context.UserContext).AddToUADocUID(docUID);
					if (docUIDs == null || docUIDs.Count == 0)
					{
						MessageBox.Show("Es wurde keine HeftungsID gefunden.", "DocViewer");
						return false;
					}
					docUID = docUIDs[0];
				}
			}

			if (docUID.Contains("UA:"))
			{
				docUID = docUID.Remove(0, 3);
			}

			return LoadStapling(docUID, Context.UserContext.Data.StrKuerzel) == 0;
		}

		public void Reset()
		{
			this.documentControl1.txtOCRText.Text = "";
			base.FullTextTabVisible = false;

			this.ErfassungCtrlUltra1.Reset();
		}
		public ArchiveNewDocumentResult ArchiveNewDocument(string docUID = null)
		{
			if (String.IsNullOrEmpty(docUID))
			{
				if (String.IsNullOrEmpty(_DocUID) == false)
				{
					docUID = _DocUID;
				}
				else
				{
					docUID = this.StrHeftID;
				}
			}


			if (Context.UserContext.Data.ARCHIV_PDF_HVE)
			{
				this.OcrAll();
			}

			List<string> arrImages = GetPageList();

			//fuer Extern wird noch hinzugefuegt!!!
			StrHeftID = StrHeftID.Replace("Ext_", "");
			UADocument doc = new UADocument(docUID);

			//indexdatenfelder aus der capturecontrol holen
			UADocIndex docIndex = GetIndexDataCaptureControl();
			if (docIndex != null)
			{
				if (!string.IsNullOrEmpty(this._strAName))
				{
					docIndex.SetIndexField("A_NAME", this._strAName);
				}

				doc.SetDocIndex(docIndex);
				doc.GetDocIndex().DocUID = docUID;
			}

			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


			ArchiveNewDocumentResult result;

			foreach (string fName in arrImages)
			{
				GetFileFromName(fName);
			}

			//kopieren in ein Bearbeitungsverzeichnis

			string tempPath = Context.UserContext.Data.DEF_TMP + "\\ARCVIEW\\ArcTmp_" + GenerateRandomCode();
			CopyFolder(StrHeftRootDir, tempPath);

			if (this.IsProgressBarPresent())
			{
				this.ProgressBar.Value = 0;
				this.ProgressBar.Minimum = 0;
				this.ProgressBar.Maximum = arrImages.Count;
			}

			foreach (string t in arrImages)
			{
				//Zu archierendes Dokument(e) werden mit den unten stehenden Variablen zusammengesetzt
				//und werden für das Zwischenspeichern im Archiv "temp" gesichert 
				string imagePath = tempPath + @"\_ocrin\" + t.ToString();
				string ocrPath = tempPath + @"\_ocrout\" + Path.ChangeExtension(t.ToString(), ".txt");
				string thumbsPath = tempPath + @"\thmb\" + Path.ChangeExtension(t.ToString(), ".bmp");
				string annPath = tempPath + @"\rdata\" + Path.ChangeExtension(t.ToString(), ".ann");

				if (!CheckFileExist(imagePath)) imagePath = null;
				if (!CheckFileExist(ocrPath)) ocrPath = null;
				if (!CheckFileExist(thumbsPath)) thumbsPath = null;
				if (!CheckFileExist(annPath)) annPath = null;

				doc.AddPage(imagePath, ocrPath, null, thumbsPath, annPath);
				//Progressbar
				if (this.IsProgressBarPresent())
				{
					this.ProgressBar.Value += 1;
					this.ProgressBar.Update();
				}
			}

			var archive = new Archive(this.Context.SystemContext, this.Context.UserContext);



			if (this.BeforeArchive != null)
			{
				BeforeArchiveEventArgs argsBefore = new BeforeArchiveEventArgs(arrImages.Count, docIndex);
				argsBefore.UADocument = doc;

				this.BeforeArchive(this, argsBefore);

				if (argsBefore.Cancel)
				{
					return ArchiveNewDocumentResult.CANCELED;
				}
				if (argsBefore.Resume)
				{
					return ArchiveNewDocumentResult.NO_DATA;
				}
			}

			doc.ArchiveAsPDF = Context.UserContext.Data.ARCHIV_PDF_HVE;


			DlgWaitForFinished dlgWait = null;
			if (doc.ArchiveAsPDF)
			{
				dlgWait = new DlgWaitForFinished();
				dlgWait.Show(this);
			}




			result = ArchiveNewDocumentResult.UNKNOWN_ERROR;
			if (!Enum.TryParse<ArchiveNewDocumentResult>(archive.ArchiveNewDocument(doc).ToString(), out result))
			{
				result = ArchiveNewDocumentResult.UNKNOWN_ERROR;
			}

			if (doc.ArchiveAsPDF)
			{
				dlgWait.Close();
			}

			try
			{
				DirectoryInfo tempDi = new DirectoryInfo(tempPath);
				if (tempDi.Exists)
					tempDi.Delete(true);
			}
			catch (Exception)
			{
			}

			if (this.IsProgressBarPresent())
			{
				this.ProgressBar.Value = 0;
			}

			AfterArchiveEventArgs argsAfter = new AfterArchiveEventArgs(doc.GetDocIndex().DocUID, Context.UserContext.Data.StrKuerzel, this.CurrentARO, (int)result);
			OnAfterArchive(argsAfter);




			StaplingStateEventArgs argsSStapling;
			this.UnloadStapling();

			this.bOpenExtern = true;

			string docUID2 = "Ext_" + doc.GetDocIndex().DocUID;
			this.LoadStapling(docUID2, this.Context.UserContext.Data.StrKuerzel);
			argsSStapling = new StaplingStateEventArgs(StateStapling.ReadyToArchiv);
			this.OnStaplingState(argsSStapling);

			return result;
		}
	
		public ExportDmsNewDocumentResult ArchivierenExtern(string docUID = null)
		{
			ExportDmsNewDocumentResult newDocumentResult = ExportDmsNewDocumentResult.OK;
			
			if (string.IsNullOrEmpty(docUID))
			{
				if (!string.IsNullOrEmpty(this._DocUID))
					docUID = this._DocUID;
				else
					docUID = StrHeftID;
			}
			
			if (!string.IsNullOrEmpty(docUID))
			{
				Archive arc = new Archive(Context.SystemContext, Context.UserContext);
				string title = "Export Externes DMS";
				BoolResult result = new BoolResult();

				DoWorkEventHandler fakeDoWork = (sender, e) => result = arc.ArcDocToExtDms(docUID);

				using (BusyIndicator.ShowCursorWait(this))
				{
					if (base.IsProgressBarPresent() || this.Context.SystemContext.Resources.UseDialogResources)
					{
						if (base.GetPageList().Count > 10)
						{							
							BusyIndicator.ShowDlgFuzzyWait(fakeDoWork, 250);
						}
						else
						{
							fakeDoWork(null, null);
						}
					}
					else
					{
						fakeDoWork(null, null);
					}
				}
				
				if (!result.Result)
				{
					System.Windows.Forms.MessageBox.Show(this, (string)("Der Exportvorgang 'Externes DMS' war nicht erfolgreich. " + Environment.NewLine + ((result.Error != null) ? result.Error.ErrorMsg : "")), title);
				}
				else
				{
					string destPath = Context.SystemContext.Data.DirectoryContext.ExtDMSPath;
					if (!CHelpers.IsRechnung(this.CurrentARO, out int _, out int _))
						destPath = Context.SystemContext.Data.DirectoryContext.ExtDMSPathUC;


					System.Windows.Forms.MessageBox.Show(this, "Es wurden 1 von 1 Heftungen in Verzeichnis '" + destPath + "' exportiert.", title);
				}
			}
			
			return newDocumentResult;
		}

		private void HideErfassungsControl()
		{
			DockableControlPane pane1 = this.ultraDockManager1.ControlPanes[this.erfassungCtrlUltra1];
			if (pane1 != null)
			{
				pane1.Closed = true;
			}
		}

		private void ShowErfassungsControl()
		{
			DockableControlPane pane1 = this.ultraDockManager1.ControlPanes[this.erfassungCtrlUltra1];
			if (pane1 != null)
			{
				pane1.Closed = false;
			}
		}
		public void SetHeftIDCaptureControl(string strDocID)
		{
			this.ErfassungCtrlUltra1.showIndex(strDocID);


		}
		public void SetReadOnlyCaptureControl(bool bMode)
		{
			this.ErfassungCtrlUltra1.ReadOnly = bMode;
		}

		public bool GetAcquisitionHtml()
		{
			return this.ErfassungCtrlUltra1.printIndex();
		}
		public UADocIndex GetIndexDataCaptureControl()
		{
			return this.ErfassungCtrlUltra1.getCapchedIndex();
		}

		private void PrintDisableNotices()
		{
			Context.UserContext.Data.UVDruckOptionenBemerkungen = false;
		}

		private bool GetStatusPrintNotices()
		{
			return Context.UserContext.Data.UVDruckOptionenBemerkungen;
		}

		private void PrintEnableIndexData()
		{
			Context.UserContext.Data.UVDruckOptionenIndexdaten = true;
		}

		private void PrintDisableIndexData()
		{
			Context.UserContext.Data.UVDruckOptionenIndexdaten = false;
		}

		private bool GetStatusPrintIndexData()
		{
			return Context.UserContext.Data.UVDruckOptionenIndexdaten;
		}

		private void PrintEnableDMSData()
		{
			Context.UserContext.Data.UVDruckOptionenDMSDaten = true;
		}

		private void PrintDisableDMSData()
		{
			Context.UserContext.Data.UVDruckOptionenDMSDaten = false;
		}

		private long readLastScanNr()
		{
			long nr;
			try
			{
				StreamReader sr = new StreamReader(Application.StartupPath + @"\LSNR.DAT");
				nr = Convert.ToInt32(sr.ReadLine());
				sr.Close();
			}
			catch (Exception)
			{
				nr = 1;
				writeLastScanNr(nr);
			}
			return nr;
		}
		private void writeLastScanNr(long nr)
		{
			StreamWriter sw = new StreamWriter(Application.StartupPath + @"\LSNR.DAT");
			sw.WriteLine(nr.ToString());
			sw.Flush();
			sw.Close();
		}
		internal bool CheckFileExist(string strFullPath)
		{
			if (strFullPath == null)
				return false;

			FileInfo f = new FileInfo(strFullPath);
			if (f.Exists) return true;

			return false;
		}

		#region Startparameter - Handling...
		#region Handling



		private void UpdateImageViewer()
		{
		}

		#endregion
		#endregion

		#region ImageViewer-Element event methods
		private void Viewer_DoubleClick(object sender, EventArgs e)
		{
		}
		#endregion

		#region DocViewer-Element event methods
		private void DocViewer_Load(object sender, EventArgs e)
		{
			((GdPicture.GdViewer)documentControl1.Viewer).EnableMenu = false;
			this.ErfassungCtrlUltra1.evArchiveReady += erfassungCtrlUltra1_evArchiveReady;
			this.ErfassungCtrlUltra1.ArchiveSelected += new ErfassungControlUltra.ErfassungCtrlUltra.ArchiveSelectedEventHandler(erfassungCtrlUltra1_ArchiveSelected);
			this.documentControl1.SetHelpVisibility(false);
		}

		private void erfassungCtrlUltra1_ArchiveSelected(string ARO)
		{
			if(ArchiveSelected != null)
			{
				ArchiveSelected(ARO);
			}
		}
		#endregion
		private void HeftungsBar_SizeChanged(object sender, EventArgs e)
		{
		}

		private void erfassungCtrlUltra1_SizeChanged(object sender, EventArgs e)
		{
		}

		private void ultraDockManager1_AfterToggleDockState(object sender, PaneEventArgs e)
		{
		}

		private void HeftungsBar_ItemDropped(object sender, ItemDroppedEventArgs e)
		{
		}

		private void ultraDockManager1_AfterDockChange(object sender, PaneEventArgs e)
		{
			
		}
		private List<UA_FILE> GetDocListDisplay()
		{
			List<UA_FILE> listDocs = new List<UA_FILE>();
			if (IsEditMode)
			{
				UA_FILE fileData;
				foreach (var documentName in GetPageList())
				{
					GetFileFromName(documentName);
					MD5Std prov = new MD5Std();
					string strMD5 = prov.MD5FileChecksum(StrDokPath + documentName);

					fileData.strName = documentName;
					fileData.strPath = StrDokPath;
					fileData.strHash = strMD5;
					listDocs.Add(fileData);
				}
			}
			return listDocs;
		}

		private List<UA_FILE> GetDocListFromArchive()
		{
			List<UA_FILE> listDocs = new List<UA_FILE>();
			if (this.IsEditMode)
			{
				UA_FILE fileData;
				OdbcConnection conn = new OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD);
				string heftID = StrHeftID.Replace("Ext_", "");
				OdbcCommand cmd = new OdbcCommand("select SYS_DOKUMENTE.LO_ID,SYS_LAGERORTE.PATH,  DATEINAME, MD5 from SYS_DOKUMENTE  left join SYS_LAGERORTE on (SYS_LAGERORTE.LO_ID = SYS_DOKUMENTE.LO_ID) where HEFT_ID=? and ART=0", conn);
				cmd.Parameters.AddWithValue("HEFT_ID", heftID);

				OdbcDataReader reader = null;

				try
				{
					conn.Open();
					reader = cmd.ExecuteReader();
				}
				catch (OdbcException e)
				{
					System.Windows.Forms.MessageBox.Show(e.ToString());
					return null;
				}

				try
				{
					while (reader.Read())
					{
						fileData.strName = reader["Dateiname"].ToString();
						fileData.strPath = reader["PATH"].ToString();
						fileData.strHash = reader["MD5"].ToString();
						listDocs.Add(fileData);
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					reader.Close();
					conn.Close();
				}
			}
			return listDocs;
		}
		private StateStapling CheckChangesDocuments()
		{
			//thmbidx.dat und Index.dat anpassen
			List<UA_FILE> modifiedDocs = new List<UA_FILE>();
			if (this.IsEditMode)
			{
				var intemDocs = GetDocListDisplay();
				var archiveDocs = GetDocListFromArchive();

				if (intemDocs.Count < archiveDocs.Count)
				{
					return StateStapling.StaplingWithModifedContent;
				}

				foreach (UA_FILE inViewItem in intemDocs)
				{

					UA_FILE archiveItem = new UA_FILE { strHash = "", strName = "", strPath = "" };
					archiveItem = archiveDocs.Find(file => file.strName == inViewItem.strName);
					if (!string.IsNullOrEmpty(archiveItem.strName))
					{
						if (archiveItem.strHash != inViewItem.strHash)
						{
							modifiedDocs.Add(inViewItem);
							return StateStapling.StaplingWithModifedContent;
						}
					}
					else
					{
						modifiedDocs.Add(inViewItem);
						return StateStapling.StaplingWithModifedContent;
					}
				}

				string message = "";
				foreach (var item in modifiedDocs)
				{
					message = message + "\t" + item.strName;
					message = message + "\n";
				}
			}
			return StateStapling.StaplingWithModifedContent;
		}

		private void documentControl1_SizeChanged(object sender, EventArgs e)
		{
		}

		private void erfassungCtrlUltra1_evArchiveReady(object sender, EventArgs e)
		{
			StaplingStateEventArgs argsSStapling = new StaplingStateEventArgs(StateStapling.StaplingWithModifedContent);
			OnStaplingState(argsSStapling);
		}

		private void ultraDockManager1_AfterPaneButtonClick(object sender, CancelablePaneButtonEventArgs e)
		{

		}


		private PrintingModus GetPrintFilterFromUserIni()
		{
			PrintingModus printFilter = PrintingModus.NONE;

			printFilter = PrintingModus.NONE;
			if (Context.UserContext.Data.UVDruckOptionenBemerkungen)
				printFilter += (int)PrintingModus.ANNOTATIONS;
			if (Context.UserContext.Data.UVDruckOptionenIndexdaten)
				printFilter += (int)PrintingModus.INDEX;
			if (Context.UserContext.Data.UVDruckOptionenDMSDaten)
				printFilter += (int)PrintingModus.DMS;

			return printFilter;
		}

		private void ultraDockManager1_AfterPaneButtonClick(object sender, PaneButtonEventArgs e)
		{
		}

		private void HeftungsBar_ContextMenuInitializing(object sender, CancelableContextMenuInitializingEventArgs e)
		{
		}

		internal void OnMenuItemClicked(object sender, EventArgs e)
		{
		}

		private void HeftungsBar_NavigationContextMenuInitializing(object sender, CancelableNavigationContextMenuInitializingEventArgs e)
		{
		}

		private void HeftungsBar_ItemClick_1(object sender, ItemEventArgs e)
		{
		}

		private void HeftungsBar_MouseClick(object sender, MouseEventArgs e)
		{

			if (this.DisableItemContextMenu == true)
				return;


			UltraExplorerBarItem iItem = ((UltraExplorerBar)sender).ItemFromPoint(e.X, e.Y);

			((UltraExplorerBar)sender).ContextMenu.MenuItems.Clear();


			if (Context.UserContext.Data.CanExport)
			{
				Infragistics.Win.IGControls.IGMenuItem iSaveAs = new Infragistics.Win.IGControls.IGMenuItem();

				iSaveAs.Click += new System.EventHandler(SaveAs_Click);
				iSaveAs.Index = 0;
				iSaveAs.Text = "Speichern unter...";
				iSaveAs.Tag = iItem;

				((UltraExplorerBar)sender).ContextMenu.MenuItems.Add(iSaveAs);
			}


			if (Context.UserContext.Data.CanSendAsEMail)
			{
				Infragistics.Win.IGControls.IGMenuItem iSendAsEMail = new Infragistics.Win.IGControls.IGMenuItem();
				iSendAsEMail.Click += new System.EventHandler(SendAsEMail_Click);
				iSendAsEMail.Index = 0;
				iSendAsEMail.Text = "Senden als E-Mail";
				iSendAsEMail.Tag = iItem;

				((UltraExplorerBar)sender).ContextMenu.MenuItems.Add(iSendAsEMail);
			}

			try
			{
				if (iItem != null)
				{
					if (String.IsNullOrWhiteSpace(iItem.ToolTipText))
					{
						FileInfo fileInfo = new System.IO.FileInfo(iItem.Key);

						long fileSize = fileInfo.Length;
						float kiloByteSize = fileInfo.Length / 1024;

						iItem.ToolTipText = string.Format("Name: {0}\nDatum: {1}\nGröße: {2}KB ({3} Bytes)\n", fileInfo.Name, fileInfo.CreationTime.ToString(), kiloByteSize.ToString(), fileInfo.Length.ToString());
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void SaveAs_Click(object sender, System.EventArgs e)
		{
			var barItem = (UltraExplorerBarItem)(sender as MenuItem).Tag;
			string strFilename = barItem.Text;

			GetFileFromName(strFilename);

			FileInfo f = new FileInfo(Path.Combine(StrDokPath, barItem.Text.ToString()));



			if (f.Exists)
			{
				SaveFileDialog saveDialog = new SaveFileDialog();
				var strExt = Path.GetExtension(f.Name).Replace(".", "").ToCharArray();
				var strFilt = new string(strExt);
				if (strExt.Length > 0)
				{
					strExt[0] = char.ToUpper(strExt[0]);
					saveDialog.Filter = string.Format("{0} Files|*.{1}", new string(strExt, 0, strExt.Length), strFilt);
				}
				saveDialog.FilterIndex = 1;
				saveDialog.OverwritePrompt = true;
				saveDialog.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				saveDialog.FileName = Path.GetFileName(f.Name);

				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{

					try
					{
						System.IO.File.Copy(f.FullName, saveDialog.FileName, true);
					}
					catch (Exception ex)
					{
						DetailMessageBox.Show("Es ist ein Fehler beim Kopieren der Datei aufgetreten.", "Fehler",
					MessageBoxButtons.OK, MessageBoxIcon.Error, true, ex.ToString());
					}

				}
			}
		}

		private void SendAsEMail_Click(object sender, System.EventArgs e)
		{
			var barItem = (UltraExplorerBarItem)(sender as MenuItem).Tag;
			string strFilename = barItem.Text;

			GetFileFromName(strFilename);

			Email m = new Email();

			try
			{
				FileInfo f = new FileInfo(Path.Combine(StrDokPath, barItem.Text.ToString()));

				if (f.Exists)
				{

					m.Login(this.Handle);
					m.AddAttachment(f.FullName);
					m.Send("", "");
				}
			}
			catch (Exception ex)
			{
				DetailMessageBox.Show("Es ist ein Fehler beim Senden aufgetreten.", "Fehler",
					MessageBoxButtons.OK, MessageBoxIcon.Error, true, ex.ToString());
			}
			finally
			{
				m.Logout();
			}
		}

		private void documentControl1_SizeChanged_1(object sender, EventArgs e)
		{
			if (this.SuccessfullRegistered && !this.ultraDockManager1.IsUpdating)
			{
				this.SaveDockManagerAsXML(Context.UserContext.Data.StrKuerzel + this._DockManagerConfig);
			}
		}

		private void ultraDockManager1_AfterDockChange_2(object sender, PaneEventArgs e)
		{
			this.SaveDockManagerAsXML(Context.UserContext.Data.StrKuerzel + this._DockManagerConfig);
		}

		public void SetVisibilityKoSITTab(bool bVisible)
		{
			this.erfassungCtrlUltra1.SetKoSITTabVisibility(bVisible);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocViewer));
			((System.ComponentModel.ISupportInitialize)(this.HeftungsBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
			this._DocViewerAutoHideControl.SuspendLayout();
			this.dockableWindow2.SuspendLayout();
			this.dockableWindow4.SuspendLayout();
			this.windowDockingArea2.SuspendLayout();
			this.SuspendLayout();
			// 
			// documentControl1
			// 
			this.documentControl1.MinimumSize = new System.Drawing.Size(150, 0);
			this.documentControl1.SizeChanged += new System.EventHandler(this.documentControl1_SizeChanged_1);
			// 
			// HeftungsBar
			// 
			this.HeftungsBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.HeftungsBar.GroupSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
			this.HeftungsBar.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
			appearance1.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.HeftungsBar.GroupSettings.AppearancesLarge.ActiveAppearance = appearance1;
			appearance2.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.HeftungsBar.GroupSettings.AppearancesSmall.ActiveAppearance = appearance2;
			this.HeftungsBar.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.SmallImagesWithText;
			this.HeftungsBar.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.HeftungsBar.ItemSettings.AppearancesSmall.CheckedAppearance = appearance3;
			this.HeftungsBar.ItemSettings.HotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.HeftungsBar.Margins.ForceSerialization = true;
			this.HeftungsBar.ContextMenuInitializing += new Infragistics.Win.UltraWinExplorerBar.ContextMenuInitializingEventHandler(this.HeftungsBar_ContextMenuInitializing);
			this.HeftungsBar.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.HeftungsBar_ItemClick_1);
			this.HeftungsBar.NavigationContextMenuInitializing += new Infragistics.Win.UltraWinExplorerBar.NavigationContextMenuInitializingEventHandler(this.HeftungsBar_NavigationContextMenuInitializing);
			this.HeftungsBar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HeftungsBar_MouseClick);
			// 
			// ultraDockManager1
			// 
			this.ultraDockManager1.DefaultGroupSettings.ForceSerialization = true;
			this.ultraDockManager1.DefaultPaneSettings.ForceSerialization = true;
			this.ultraDockManager1.AfterToggleDockState += new Infragistics.Win.UltraWinDock.PaneEventHandler(this.ultraDockManager1_AfterDockChange_1);
			this.ultraDockManager1.AfterDockChange += new Infragistics.Win.UltraWinDock.PaneEventHandler(this.ultraDockManager1_AfterDockChange_2);
			// 
			// dockableWindow1
			// 
			this.dockableWindow1.Size = new System.Drawing.Size(731, 584);
			// 
			// windowDockingArea6
			// 
			this.windowDockingArea6.Location = new System.Drawing.Point(794, 0);
			// 
			// windowDockingArea2
			// 
			this.windowDockingArea2.Size = new System.Drawing.Size(731, 608);
			// 
			// DocViewer
			// 
			this.HeftCount = -1;
			this.Name = "DocViewer";
			((System.ComponentModel.ISupportInitialize)(this.HeftungsBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
			this._DocViewerAutoHideControl.ResumeLayout(false);
			this.dockableWindow2.ResumeLayout(false);
			this.dockableWindow4.ResumeLayout(false);
			this.windowDockingArea2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
