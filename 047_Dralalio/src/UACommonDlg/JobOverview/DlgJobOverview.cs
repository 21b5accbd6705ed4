/*
 * Shows a read-only grid of jobs for the current user and lets F5 reload it. The constructor
 * stores the user context, builds the controls and hooks the grid's InitializeLayout and
 * InitializeRow events. Initialize loads the job list through JobManager and binds it as the
 * grid's DataSource. The grid then raises InitializeLayout, which sets formats and sort order and
 * hides raw columns, and InitializeRow for each row, which fills the unbound display columns from
 * the bound job object. The context must not be null, because both Initialize and the layout
 * handler read through it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using UAManagement;
using Dralalio.Context;

namespace Dralalio.UACommonDlg.JobOverview
{
    public class DlgJobOverview : System.Windows.Forms.Form
    {
        private Infragistics.Win.UltraWinGrid.UltraGrid gridJobOverview;

        /// <summary>
        /// Supplies the database context used for loading and the Fibu setting that decides whether
        /// the Kanzlei and BetriebNr columns stay visible.
        /// </summary>
        private CUserContext _usrContext = null;
        /// <summary>
        /// Because the designer gives this button DialogResult.Cancel and makes it the form's
        /// CancelButton, both OK and Escape close the dialog with Cancel.
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DlgJobOverview(CUserContext sysContext)
        {
            _usrContext = sysContext;
            // Must run before the event subscriptions below, because gridJobOverview is created
            // here and would still be null before this call.
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            // Both handlers must be attached before Initialize sets the DataSource; otherwise the
            // unbound columns stay empty and the raw columns stay visible.
            gridJobOverview.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(GridJobOverview_InitializeRow);
            gridJobOverview.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(GridJobOverview_InitializeLayout);
        }

       
        /// <summary>
        /// "Erstellt", "Info", "Job", "Betreff" and "MandNr" are indexed without an Exists check,
        /// so the bound job type must expose them or indexing throws. In the format, HH is the
        /// 24-hour hour and tt still appends the AM/PM designator.
        /// </summary>
        private void GridJobOverview_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            gridJobOverview.DisplayLayout.Bands[0].Columns["Erstellt"].Format = "dd/MM/yyyy HH:mm tt";
            gridJobOverview.DisplayLayout.Bands[0].Columns["Erstellt"].Width = 160;
            gridJobOverview.DisplayLayout.Bands[0].Columns["Info"].Width = 280;
            gridJobOverview.DisplayLayout.Bands[0].Columns["Job"].Width = 280;
            gridJobOverview.DisplayLayout.Bands[0].Columns["Betreff"].Width = 280;
            gridJobOverview.DisplayLayout.Bands[0].Columns["Betreff"].Header.Caption = "Beschreibung";

            // Sorts ascending by MandNr without grouping (the arguments are descending = false and
            // groupBy = false). The column is hidden further down, but rows keep this order, and
            // the visible Mandant column shows the same number.
            gridJobOverview.DisplayLayout.Bands[0].SortedColumns.Add("MandNr", false,false);

            // Hides raw properties that InitializeRow re-presents through unbound columns, such as
            // AN, SERVER_NAME, Modul and Status, along with fields that are not shown at all. The
            // Exists guards let a data source that lacks some of them bind without throwing.
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("AN"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["AN"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("ServerId"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["ServerId"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("SECURITYTOKEN"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["SECURITYTOKEN"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("EXTMETADATA"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["EXTMETADATA"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("FolderID"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["FolderID"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("ServerTyp"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["ServerTyp"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("Error"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["Error"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("InstanceID"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["InstanceID"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("AN_BEN_FULLNAME"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["AN_BEN_FULLNAME"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("FROM_FULLNAME"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["FROM_FULLNAME"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("SERVER_NAME"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["SERVER_NAME"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("EmpfaengerArt"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["EmpfaengerArt"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("MAND_NAME"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["MAND_NAME"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("CompanyId"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["CompanyId"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("Absender"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["Absender"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("Modul"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["Modul"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("WfModul"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["WfModul"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("MandNr"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["MandNr"].Hidden = true;
            if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("Status"))
                gridJobOverview.DisplayLayout.Bands[0].Columns["Status"].Hidden = true;

            // Kanzlei stays visible only for DATEV, and BetriebNr only for DORRINEX.
            if (_usrContext.Data.SystemContext.Data.Fibu != FIBU.DATEV)
            {
                if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("Kanzlei"))
                    gridJobOverview.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
            }
            // The two checks are independent, so a Fibu that is neither value hides both columns.
            if (_usrContext.Data.SystemContext.Data.Fibu != FIBU.DORRINEX)
            {
                if (gridJobOverview.DisplayLayout.Bands[0].Columns.Exists("BetriebNr"))
                    gridJobOverview.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
            }



            // Overrides the designer's band setting of Always; this wins because the layout
            // handler runs after the designer code.
            gridJobOverview.DisplayLayout.Bands[0].Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;

        }

        /// <summary>
        /// Runs once per bound row and writes readable values into the designer's unbound columns.
        /// </summary>
        private void GridJobOverview_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
           

            // The DataSource items must be JobInstanceInfoExt, or this cast throws for every row.
            JobInstanceInfoExt job = (JobInstanceInfoExt)e.Row.ListObject;

            // EmpfaengerArt 0 shows the user's full name as "Benutzer". Any other value, for
            // example 1, shows AN as "Gruppe". The two conditions are complements, so exactly one
            // branch runs.
            if (((int)job.EmpfaengerArt == 0))
            {
                e.Row.Cells["UnboundColumn_AN"].Value = job.AN_BEN_FULLNAME;
                e.Row.Cells["UnboundColumn_AdressatArt"].Value = "Benutzer";

            }
            else if (((int)job.EmpfaengerArt != 0))
            {
                e.Row.Cells["UnboundColumn_AN"].Value = job.AN;
                e.Row.Cells["UnboundColumn_AdressatArt"].Value = "Gruppe";
            }

            e.Row.Cells["UnboundColumn_SERVERNAME"].Value = job.SERVER_NAME;
            e.Row.Cells["UnboundColumn_MAND_NAME"].Value = job.MAND_NAME;
            e.Row.Cells["UnboundColumn_Absender"].Value = job.FROM_FULLNAME;

            // Only Modul 0 maps to "Unides"; every other value shows "Unicapture".
            if ((int)job.Modul == 0)
            {
                e.Row.Cells["UnboundColumn_Modul"].Value = "Unides";
            }
            else
            {
                e.Row.Cells["UnboundColumn_Modul"].Value = "Unicapture";
            }

            // A MandNr of -1 leaves Mandant blank, while 12, for example, shows 12.
            if ((int)job.MandNr == -1)
            {
                e.Row.Cells["UnboundColumn_Mandant"].Value = null;
            }
            else
            {
                e.Row.Cells["UnboundColumn_Mandant"].Value = job.MandNr;
            }

            // Only the listed single codes get text. A value such as 2, or a combination such as
            // 5, falls to default and the status cell is not written.
            switch ((int)job.Status)
            {
                case 1:
                    e.Row.Cells["UnboundStatus"].Value = "In Bearbeitung";
                    break;
                case 4:
                    e.Row.Cells["UnboundStatus"].Value = "Fertig";
                    break;
                case 8:
                    e.Row.Cells["UnboundStatus"].Value = "Reinitialisiert";
                    break;
                case 16:
                    e.Row.Cells["UnboundStatus"].Value = "Wartend";
                    break;
                case 32:
                    e.Row.Cells["UnboundStatus"].Value = "Abgebrochen";
                    break;
                case 64:
                    e.Row.Cells["UnboundStatus"].Value = "Fehler";
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Rebinds the grid with fresh data, which also re-fires both handlers. The returned result
        /// is built as true with no message and does not reflect what the manager returned.
        /// Exceptions from JobManager are not caught here and propagate to the caller.
        /// </summary>
        public BoolResult Initialize()
        {
            BoolResult boResult = new BoolResult(true, null);

            JobManager joMan = new JobManager(_usrContext.Data.SystemContext.Data.DBContext);

            JobOverviewInfos JobInfos = joMan.GetJobOverview(_usrContext);

            // BeginUpdate and EndUpdate suspend grid painting while the DataSource is swapped, so
            // rows are drawn once after the rebind.
            gridJobOverview.BeginUpdate();
            gridJobOverview.DataSource = JobInfos.Result;
            gridJobOverview.EndUpdate();

            return boResult;
        }

        /// <summary>
        /// Needed alongside the form's handler: KeyPreview is not set, so the form's KeyDown does
        /// not see keys while the grid has focus. KeyData must equal F5 exactly, so Shift+F5 or
        /// Ctrl+F5 does not refresh.
        /// </summary>
        private void gridJobOverview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.F5))
                Initialize();
        }

        /// <summary>
        /// Covers F5 when focus is on a control other than the grid, such as the OK button.
        /// </summary>
        private void DlgJobOverview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.F5))
                Initialize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Designer erstellter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgJobOverview));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_AN", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_SERVERNAME", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_AdressatArt", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_MAND_NAME", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_Absender", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_Modul", 5);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundColumn_Mandant", 6);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundStatus", 7);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this.gridJobOverview = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridJobOverview)).BeginInit();
            this.SuspendLayout();
            // 
            // gridJobOverview
            // 
            this.gridJobOverview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.gridJobOverview.DisplayLayout.AddNewBox.Appearance = appearance2;
            this.gridJobOverview.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance8.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridJobOverview.DisplayLayout.AddNewBox.ButtonAppearance = appearance8;
            this.gridJobOverview.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.gridJobOverview.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            ultraGridColumn9.Header.Caption = "An";
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn11.Header.Caption = "Servername";
            ultraGridColumn11.Header.VisiblePosition = 5;
            ultraGridColumn12.Header.Caption = "AdressatArt";
            ultraGridColumn12.Header.VisiblePosition = 3;
            ultraGridColumn10.Header.Caption = "Mandantenname";
            ultraGridColumn10.Header.VisiblePosition = 1;
            ultraGridColumn13.Header.Caption = "Absender";
            ultraGridColumn13.Header.VisiblePosition = 4;
            ultraGridColumn14.Header.Caption = "Modul";
            ultraGridColumn14.Header.VisiblePosition = 6;
            ultraGridColumn3.Header.Caption = "Mandant";
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn4.Header.Caption = "Status";
            ultraGridColumn4.Header.VisiblePosition = 7;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn9,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn10,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridBand1.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            ultraGridBand1.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Always;
            this.gridJobOverview.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridJobOverview.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobOverview.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("gridJobOverview.DisplayLayout.FixedHeaderOffImage")));
            this.gridJobOverview.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("gridJobOverview.DisplayLayout.FixedHeaderOnImage")));
            this.gridJobOverview.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("gridJobOverview.DisplayLayout.FixedRowOffImage")));
            this.gridJobOverview.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("gridJobOverview.DisplayLayout.FixedRowOnImage")));
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.Name = "Trebuchet MS";
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridJobOverview.DisplayLayout.GroupByBox.Appearance = appearance3;
            this.gridJobOverview.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridJobOverview.DisplayLayout.MaxColScrollRegions = 1;
            this.gridJobOverview.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridJobOverview.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridJobOverview.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.gridJobOverview.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.gridJobOverview.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobOverview.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gridJobOverview.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridJobOverview.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobOverview.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.gridJobOverview.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.gridJobOverview.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.gridJobOverview.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.gridJobOverview.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            appearance5.FontData.Name = "Verdana";
            appearance5.TextHAlignAsString = "Left";
            this.gridJobOverview.DisplayLayout.Override.CellAppearance = appearance5;
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance6.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance6.ImageBackground")));
            appearance6.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance6.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridJobOverview.DisplayLayout.Override.CellButtonAppearance = appearance6;
            this.gridJobOverview.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.gridJobOverview.DisplayLayout.Override.FilterCellAppearance = appearance7;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance9.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.gridJobOverview.DisplayLayout.Override.FilterClearButtonAppearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance10.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridJobOverview.DisplayLayout.Override.FilterRowPromptAppearance = appearance10;
            this.gridJobOverview.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance11.FontData.BoldAsString = "True";
            appearance11.FontData.Name = "Trebuchet MS";
            appearance11.FontData.SizeInPoints = 10F;
            appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance11.TextHAlignAsString = "Left";
            appearance11.ThemedElementAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this.gridJobOverview.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gridJobOverview.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridJobOverview.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            this.gridJobOverview.DisplayLayout.Override.RowAppearance = appearance12;
            appearance13.BackColor = System.Drawing.Color.White;
            this.gridJobOverview.DisplayLayout.Override.RowSelectorAppearance = appearance13;
            this.gridJobOverview.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            appearance14.ForeColor = System.Drawing.Color.Black;
            this.gridJobOverview.DisplayLayout.Override.SelectedCellAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance15.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance14.ImageBackground")));
            appearance15.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance15.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridJobOverview.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this.gridJobOverview.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridJobOverview.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridJobOverview.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridJobOverview.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridJobOverview.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridJobOverview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridJobOverview.Location = new System.Drawing.Point(5, 6);
            this.gridJobOverview.Name = "gridJobOverview";
            this.gridJobOverview.Size = new System.Drawing.Size(827, 440);
            this.gridJobOverview.TabIndex = 1;
            this.gridJobOverview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridJobOverview_KeyDown);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(388, 463);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(753, 473);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "AktualisierenF5";
            // 
            // DlgJobOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(840, 498);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridJobOverview);
            this.Name = "DlgJobOverview";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Jobs";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgJobOverview_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridJobOverview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
