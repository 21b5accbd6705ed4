namespace SearchReportCtrl
{
    partial class UAJobArchivCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand jSJobArcInfoBandColumns = new Infragistics.Win.UltraWinGrid.UltraGridBand("JSJobArcInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_EmpfaengerFullName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EmpfaengerFullName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_AbsenderFullName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AbsenderFullName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Mandantenname = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mandantenname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Beendet = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Beendet");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_StatusMessage = new Infragistics.Win.UltraWinGrid.UltraGridColumn("StatusMessage");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_JobArchivActivityInfos = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobArchivActivityInfos");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_MandNr = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MandNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Kanzlei = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kanzlei");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_BetriebNr = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BetriebNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_FolderID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FolderID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_CompanyId = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CompanyId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_WfModul = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WfModul");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_ZielARO = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZielARO", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Status = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Info = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Info");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UserId = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UserId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_An = new Infragistics.Win.UltraWinGrid.UltraGridColumn("An");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_EmpfaengerArt = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EmpfaengerArt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Erstellt = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Erstellt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Betreff = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Betreff");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_SECURITYTOKEN = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SECURITYTOKEN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_EXTMETADATA = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EXTMETADATA");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_NEXTWORKFLOW = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NEXTWORKFLOW");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_SERVERTYP = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SERVERTYP");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_SERVER_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SERVER_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_WF_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WF_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_WFCOMPLETEDSTATUS = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WFCOMPLETEDSTATUS");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_SOURCEMODUL = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SOURCEMODUL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_Error = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_TRYCOUNT = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TRYCOUNT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_TRYCOUNT_TIMESTAMP = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TRYCOUNT_TIMESTAMP");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_IS_RUECKFRAGE = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IS_RUECKFRAGE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_RUECKFRAGE_FROM = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RUECKFRAGE_FROM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_RUECKFRAGE_FROM_FULLNAME = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RUECKFRAGE_FROM_FULLNAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_PK_NR = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PK_NR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_AUTO_JOB_CONTAINER_TYPE = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AUTO_JOB_CONTAINER_TYPE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_AUTO_JOB_TYPE = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AUTO_JOB_TYPE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_CONTAINS_XRECHNUNG = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CONTAINS_XRECHNUNG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_IS_LIEFERSCHEIN = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IS_LIEFERSCHEIN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UnboundEmpfaengerArt = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundEmpfaengerArt", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UnboundStatus = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundStatus", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UnboundBeendet = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundBeendet", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UnboundModul = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundModul", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UnboundMandNr = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundMandNr", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jSJobArcInfo_UnboundKanzlei = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundKanzlei", 5);
            Infragistics.Win.UltraWinGrid.UltraGridBand jobArchivActivityInfosBandColumns = new Infragistics.Win.UltraWinGrid.UltraGridBand("JobArchivActivityInfos", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_ACTIVITY_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ACTIVITY_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_JOB_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JOB_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_START_TIME = new Infragistics.Win.UltraWinGrid.UltraGridColumn("START_TIME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_END_TIME = new Infragistics.Win.UltraWinGrid.UltraGridColumn("END_TIME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_DESCRIPTION = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DESCRIPTION");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_JobArchivHeftInfos = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobArchivHeftInfos");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivActivityInfos_UnboundEND_TIME = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundEND_TIME", 0);
            Infragistics.Win.UltraWinGrid.UltraGridBand jobArchivHeftInfosBandColumns = new Infragistics.Win.UltraWinGrid.UltraGridBand("JobArchivHeftInfos", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_ACTIVITY_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ACTIVITY_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_HEFT_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_ARCHIV_ID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ARCHIV_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_HEFT_NAME = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_NAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_A_NAME = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_NAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_A_ZEIT = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_ZEIT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_A_DATUM = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_DATUM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_A_ZEITPUNKT = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_ZEITPUNKT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn jobArchivHeftInfos_VOLLTEXT = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VOLLTEXT");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAJobArchivCtrl));
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.jSJobArcInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpShowTo = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpShowFrom = new System.Windows.Forms.DateTimePicker();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnResetFilterFulltext = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jSJobArcInfoBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGrid1.DataSource = this.jSJobArcInfoBindingSource;
            jSJobArcInfo_EmpfaengerFullName.Header.Caption = "Adressat";
            jSJobArcInfo_EmpfaengerFullName.Header.VisiblePosition = 8;
            jSJobArcInfo_AbsenderFullName.Header.Caption = "Absender";
            jSJobArcInfo_AbsenderFullName.Header.VisiblePosition = 6;
            jSJobArcInfo_Mandantenname.Header.VisiblePosition = 7;
            jSJobArcInfo_Beendet.Format = "dd/MM/yyyy HH:mm tt";
            jSJobArcInfo_Beendet.Header.VisiblePosition = 16;
            jSJobArcInfo_Beendet.Hidden = true;
            jSJobArcInfo_StatusMessage.Header.Caption = "Benutzeraktivität";
            jSJobArcInfo_StatusMessage.Header.VisiblePosition = 14;
            jSJobArcInfo_StatusMessage.Width = 233;
            jSJobArcInfo_JobArchivActivityInfos.Header.VisiblePosition = 45;
            jSJobArcInfo_ID.Header.VisiblePosition = 17;
            jSJobArcInfo_ID.Hidden = true;
            jSJobArcInfo_MandNr.Header.Caption = "Mandant";
            jSJobArcInfo_MandNr.Header.VisiblePosition = 3;
            jSJobArcInfo_MandNr.Hidden = true;
            jSJobArcInfo_Kanzlei.Header.VisiblePosition = 18;
            jSJobArcInfo_Kanzlei.Hidden = true;
            jSJobArcInfo_BetriebNr.Header.Caption = "Betriebsnummer";
            jSJobArcInfo_BetriebNr.Header.VisiblePosition = 2;
            jSJobArcInfo_FolderID.Header.VisiblePosition = 19;
            jSJobArcInfo_FolderID.Hidden = true;
            jSJobArcInfo_CompanyId.Header.VisiblePosition = 20;
            jSJobArcInfo_CompanyId.Hidden = true;
            jSJobArcInfo_WfModul.Header.VisiblePosition = 21;
            jSJobArcInfo_WfModul.Hidden = true;
            jSJobArcInfo_ZielARO.Header.VisiblePosition = 22;
            jSJobArcInfo_ZielARO.Hidden = true;
            jSJobArcInfo_Status.Header.VisiblePosition = 15;
            jSJobArcInfo_Status.Hidden = true;
            jSJobArcInfo_Info.Header.VisiblePosition = 5;
            jSJobArcInfo_UserId.Header.VisiblePosition = 23;
            jSJobArcInfo_UserId.Hidden = true;
            jSJobArcInfo_An.Header.VisiblePosition = 24;
            jSJobArcInfo_An.Hidden = true;
            jSJobArcInfo_EmpfaengerArt.Header.VisiblePosition = 25;
            jSJobArcInfo_EmpfaengerArt.Hidden = true;
            jSJobArcInfo_Erstellt.Format = "dd/MM/yyyy HH:mm tt";
            jSJobArcInfo_Erstellt.Header.Caption = "Erstellt am";
            jSJobArcInfo_Erstellt.Header.VisiblePosition = 10;
            jSJobArcInfo_Betreff.Header.Caption = "Beschreibung";
            jSJobArcInfo_Betreff.Header.VisiblePosition = 11;
            jSJobArcInfo_SECURITYTOKEN.Header.VisiblePosition = 26;
            jSJobArcInfo_SECURITYTOKEN.Hidden = true;
            jSJobArcInfo_EXTMETADATA.Header.VisiblePosition = 27;
            jSJobArcInfo_EXTMETADATA.Hidden = true;
            jSJobArcInfo_NEXTWORKFLOW.Header.Caption = "Jobs";
            jSJobArcInfo_NEXTWORKFLOW.Header.VisiblePosition = 12;
            jSJobArcInfo_SERVERTYP.Header.VisiblePosition = 28;
            jSJobArcInfo_SERVERTYP.Hidden = true;
            jSJobArcInfo_SERVER_ID.Header.VisiblePosition = 29;
            jSJobArcInfo_SERVER_ID.Hidden = true;
            jSJobArcInfo_WF_ID.Header.VisiblePosition = 30;
            jSJobArcInfo_WF_ID.Hidden = true;
            jSJobArcInfo_WFCOMPLETEDSTATUS.Header.VisiblePosition = 32;
            jSJobArcInfo_WFCOMPLETEDSTATUS.Hidden = true;
            jSJobArcInfo_SOURCEMODUL.Header.VisiblePosition = 34;
            jSJobArcInfo_SOURCEMODUL.Hidden = true;
            jSJobArcInfo_Error.Header.VisiblePosition = 36;
            jSJobArcInfo_Error.Hidden = true;
            jSJobArcInfo_TRYCOUNT.Header.VisiblePosition = 31;
            jSJobArcInfo_TRYCOUNT_TIMESTAMP.Header.VisiblePosition = 33;
            jSJobArcInfo_IS_RUECKFRAGE.Header.VisiblePosition = 35;
            jSJobArcInfo_RUECKFRAGE_FROM.Header.VisiblePosition = 37;
            jSJobArcInfo_RUECKFRAGE_FROM_FULLNAME.Header.VisiblePosition = 38;
            jSJobArcInfo_PK_NR.Header.VisiblePosition = 40;
            jSJobArcInfo_AUTO_JOB_CONTAINER_TYPE.Header.VisiblePosition = 41;
            jSJobArcInfo_AUTO_JOB_TYPE.Header.VisiblePosition = 42;
            jSJobArcInfo_CONTAINS_XRECHNUNG.Header.VisiblePosition = 43;
            jSJobArcInfo_IS_LIEFERSCHEIN.Header.VisiblePosition = 44;
            jSJobArcInfo_UnboundEmpfaengerArt.Header.Caption = "AdressatArt";
            jSJobArcInfo_UnboundEmpfaengerArt.Header.VisiblePosition = 9;
            jSJobArcInfo_UnboundStatus.Header.Caption = "Status";
            jSJobArcInfo_UnboundStatus.Header.VisiblePosition = 13;
            jSJobArcInfo_UnboundBeendet.DataType = typeof(System.DateTime);
            jSJobArcInfo_UnboundBeendet.Format = "dd/MM/yyyy HH:mm tt";
            jSJobArcInfo_UnboundBeendet.Header.Caption = "Beendet";
            jSJobArcInfo_UnboundBeendet.Header.VisiblePosition = 39;
            jSJobArcInfo_UnboundBeendet.Width = 130;
            jSJobArcInfo_UnboundModul.Header.Caption = "Modul";
            jSJobArcInfo_UnboundModul.Header.VisiblePosition = 4;
            jSJobArcInfo_UnboundMandNr.Header.Caption = "Mandant";
            jSJobArcInfo_UnboundMandNr.Header.VisiblePosition = 0;
            jSJobArcInfo_UnboundKanzlei.Header.Caption = "Kanzlei";
            jSJobArcInfo_UnboundKanzlei.Header.VisiblePosition = 1;
            jSJobArcInfoBandColumns.Columns.AddRange(new object[] {
            jSJobArcInfo_EmpfaengerFullName,
            jSJobArcInfo_AbsenderFullName,
            jSJobArcInfo_Mandantenname,
            jSJobArcInfo_Beendet,
            jSJobArcInfo_StatusMessage,
            jSJobArcInfo_JobArchivActivityInfos,
            jSJobArcInfo_ID,
            jSJobArcInfo_MandNr,
            jSJobArcInfo_Kanzlei,
            jSJobArcInfo_BetriebNr,
            jSJobArcInfo_FolderID,
            jSJobArcInfo_CompanyId,
            jSJobArcInfo_WfModul,
            jSJobArcInfo_ZielARO,
            jSJobArcInfo_Status,
            jSJobArcInfo_Info,
            jSJobArcInfo_UserId,
            jSJobArcInfo_An,
            jSJobArcInfo_EmpfaengerArt,
            jSJobArcInfo_Erstellt,
            jSJobArcInfo_Betreff,
            jSJobArcInfo_SECURITYTOKEN,
            jSJobArcInfo_EXTMETADATA,
            jSJobArcInfo_NEXTWORKFLOW,
            jSJobArcInfo_SERVERTYP,
            jSJobArcInfo_SERVER_ID,
            jSJobArcInfo_WF_ID,
            jSJobArcInfo_WFCOMPLETEDSTATUS,
            jSJobArcInfo_SOURCEMODUL,
            jSJobArcInfo_Error,
            jSJobArcInfo_TRYCOUNT,
            jSJobArcInfo_TRYCOUNT_TIMESTAMP,
            jSJobArcInfo_IS_RUECKFRAGE,
            jSJobArcInfo_RUECKFRAGE_FROM,
            jSJobArcInfo_RUECKFRAGE_FROM_FULLNAME,
            jSJobArcInfo_PK_NR,
            jSJobArcInfo_AUTO_JOB_CONTAINER_TYPE,
            jSJobArcInfo_AUTO_JOB_TYPE,
            jSJobArcInfo_CONTAINS_XRECHNUNG,
            jSJobArcInfo_IS_LIEFERSCHEIN,
            jSJobArcInfo_UnboundEmpfaengerArt,
            jSJobArcInfo_UnboundStatus,
            jSJobArcInfo_UnboundBeendet,
            jSJobArcInfo_UnboundModul,
            jSJobArcInfo_UnboundMandNr,
            jSJobArcInfo_UnboundKanzlei});
            jSJobArcInfoBandColumns.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            jSJobArcInfoBandColumns.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            jSJobArcInfoBandColumns.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            jSJobArcInfoBandColumns.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            jSJobArcInfoBandColumns.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            jobArchivActivityInfos_ACTIVITY_ID.Header.VisiblePosition = 3;
            jobArchivActivityInfos_ACTIVITY_ID.Hidden = true;
            jobArchivActivityInfos_JOB_ID.Header.VisiblePosition = 4;
            jobArchivActivityInfos_JOB_ID.Hidden = true;
            jobArchivActivityInfos_START_TIME.Format = "dd/MM/yyyy HH:mm tt";
            jobArchivActivityInfos_START_TIME.Header.Caption = "Beginn";
            jobArchivActivityInfos_START_TIME.Header.VisiblePosition = 0;
            jobArchivActivityInfos_END_TIME.Format = "dd/MM/yyyy HH:mm tt";
            jobArchivActivityInfos_END_TIME.Header.Caption = "Abschluss";
            jobArchivActivityInfos_END_TIME.Header.VisiblePosition = 5;
            jobArchivActivityInfos_END_TIME.Hidden = true;
            jobArchivActivityInfos_DESCRIPTION.Header.Caption = "Beschreibung";
            jobArchivActivityInfos_DESCRIPTION.Header.VisiblePosition = 2;
            jobArchivActivityInfos_JobArchivHeftInfos.Header.VisiblePosition = 6;
            jobArchivActivityInfos_UnboundEND_TIME.DataType = typeof(System.DateTime);
            jobArchivActivityInfos_UnboundEND_TIME.Format = "dd/MM/yyyy HH:mm tt";
            jobArchivActivityInfos_UnboundEND_TIME.Header.Caption = "Abschluss";
            jobArchivActivityInfos_UnboundEND_TIME.Header.VisiblePosition = 1;
            jobArchivActivityInfosBandColumns.Columns.AddRange(new object[] {
            jobArchivActivityInfos_ACTIVITY_ID,
            jobArchivActivityInfos_JOB_ID,
            jobArchivActivityInfos_START_TIME,
            jobArchivActivityInfos_END_TIME,
            jobArchivActivityInfos_DESCRIPTION,
            jobArchivActivityInfos_JobArchivHeftInfos,
            jobArchivActivityInfos_UnboundEND_TIME});
            jobArchivActivityInfosBandColumns.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            jobArchivHeftInfos_ID.Header.VisiblePosition = 0;
            jobArchivHeftInfos_ID.Hidden = true;
            jobArchivHeftInfos_ID.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
            jobArchivHeftInfos_ACTIVITY_ID.Header.VisiblePosition = 1;
            jobArchivHeftInfos_ACTIVITY_ID.Hidden = true;
            jobArchivHeftInfos_HEFT_ID.Header.VisiblePosition = 2;
            jobArchivHeftInfos_HEFT_ID.Hidden = true;
            jobArchivHeftInfos_ARCHIV_ID.Header.VisiblePosition = 3;
            jobArchivHeftInfos_ARCHIV_ID.Hidden = true;
            jobArchivHeftInfos_HEFT_NAME.Header.Caption = "Heftungsname";
            jobArchivHeftInfos_HEFT_NAME.Header.VisiblePosition = 4;
            jobArchivHeftInfos_A_NAME.Header.VisiblePosition = 5;
            jobArchivHeftInfos_A_NAME.Hidden = true;
            jobArchivHeftInfos_A_ZEIT.Header.VisiblePosition = 6;
            jobArchivHeftInfos_A_ZEIT.Hidden = true;
            jobArchivHeftInfos_A_DATUM.Header.VisiblePosition = 7;
            jobArchivHeftInfos_A_DATUM.Hidden = true;
            jobArchivHeftInfos_A_ZEITPUNKT.Header.VisiblePosition = 8;
            jobArchivHeftInfos_A_ZEITPUNKT.Hidden = true;
            jobArchivHeftInfos_VOLLTEXT.Header.VisiblePosition = 9;
            jobArchivHeftInfos_VOLLTEXT.Hidden = true;
            jobArchivHeftInfosBandColumns.Columns.AddRange(new object[] {
            jobArchivHeftInfos_ID,
            jobArchivHeftInfos_ACTIVITY_ID,
            jobArchivHeftInfos_HEFT_ID,
            jobArchivHeftInfos_ARCHIV_ID,
            jobArchivHeftInfos_HEFT_NAME,
            jobArchivHeftInfos_A_NAME,
            jobArchivHeftInfos_A_ZEIT,
            jobArchivHeftInfos_A_DATUM,
            jobArchivHeftInfos_A_ZEITPUNKT,
            jobArchivHeftInfos_VOLLTEXT});
            jobArchivHeftInfosBandColumns.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(jSJobArcInfoBandColumns);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(jobArchivActivityInfosBandColumns);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(jobArchivHeftInfosBandColumns);
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCardArea = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid1.DisplayLayout.Override.SummaryDisplayArea = ((Infragistics.Win.UltraWinGrid.SummaryDisplayAreas)((Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.Bottom | Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.RootRowsFootersOnly)));
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGrid1.Location = new System.Drawing.Point(3, 41);
            this.ultraGrid1.Name = "ultraGrid1";            
            this.ultraGrid1.Size = new System.Drawing.Size(997, 472);
            this.ultraGrid1.TabIndex = 0;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            // 
            // jSJobArcInfoBindingSource
            // 
            this.jSJobArcInfoBindingSource.DataSource = typeof(global::UAManagement.Jobs.JSJobArcInfo);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.ultraGrid1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1003, 516);
            this.tableLayoutPanel1.TabIndex = 45;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.dtpShowTo);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.dtpShowFrom);
            this.panel1.Controls.Add(this.txtSearch);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.btnResetFilterFulltext);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(997, 32);
            this.panel1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 18);
            this.label2.TabIndex = 57;
            this.label2.Text = "Volltextsuche (Archivierte Jobs):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(362, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 54;
            this.label3.Text = "Erstellt von";
            // 
            // dtpShowTo
            // 
            this.dtpShowTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpShowTo.Location = new System.Drawing.Point(538, 9);
            this.dtpShowTo.Name = "dtpShowTo";
            this.dtpShowTo.Size = new System.Drawing.Size(78, 20);
            this.dtpShowTo.TabIndex = 53;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(511, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 52;
            this.label4.Text = "bis";
            // 
            // dtpShowFrom
            // 
            this.dtpShowFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpShowFrom.Location = new System.Drawing.Point(428, 9);
            this.dtpShowFrom.Name = "dtpShowFrom";
            this.dtpShowFrom.Size = new System.Drawing.Size(78, 20);
            this.dtpShowFrom.TabIndex = 51;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(169, 7);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(188, 20);
            this.txtSearch.TabIndex = 44;
            this.txtSearch.Enter += new System.EventHandler(this.txtSearch_Enter);
            this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyUp);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = global::SearchReportCtrl.Properties.Resources.icon31;
            this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.Location = new System.Drawing.Point(624, 7);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnSearch.Size = new System.Drawing.Size(97, 23);
            this.btnSearch.TabIndex = 49;
            this.btnSearch.Text = "Suchen";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnResetFilterFulltext
            // 
            this.btnResetFilterFulltext.Image = ((System.Drawing.Image)(resources.GetObject("btnResetFilterFulltext.Image")));
            this.btnResetFilterFulltext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnResetFilterFulltext.Location = new System.Drawing.Point(726, 7);
            this.btnResetFilterFulltext.Name = "btnResetFilterFulltext";
            this.btnResetFilterFulltext.Size = new System.Drawing.Size(136, 23);
            this.btnResetFilterFulltext.TabIndex = 50;
            this.btnResetFilterFulltext.Text = "Filter zurücksetzen";
            this.btnResetFilterFulltext.UseVisualStyleBackColor = true;
            this.btnResetFilterFulltext.Click += new System.EventHandler(this.btnResetFilterFulltext_Click);
            // 
            // UAJobArchivCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UAJobArchivCtrl";
            this.Size = new System.Drawing.Size(1003, 516);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jSJobArcInfoBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private System.Windows.Forms.BindingSource jSJobArcInfoBindingSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnResetFilterFulltext;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dtpShowTo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpShowFrom;
        private System.Windows.Forms.Label label2;
    }
}
