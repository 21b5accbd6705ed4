/*
 * Lists the checked-out documents through the embedded search report and lets the user open one
 * for check-in or check-out. The public LoadData must be called first: it stores the module and
 * contexts, sets up the report, hooks its DocSelected event and runs the first search. Each
 * selected document opens DlgCheckInOut modally with the stored contexts. The search runs again
 * once that dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Context;
using Infragistics.Win.UltraWinGrid;
using System.Data.Common;
using Infragistics.Win;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using System.IO;
using File = System.IO.File;

using common_cs;


namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Dlg CheckOutOverview - Übersicht über die ausgecheckten Heftungen, von der aus eine Heftung zum Ein- oder Auschecken geöffnet werden kann.
    /// </summary>
    public partial class DlgCheckOutOverview : Form
    {

        CSystemContext _sysContext = null;
        CUserContext _usercontext = null;

        UniarchModul _Modul;



        /// <summary>
        /// Konstruktor
        /// </summary>
        public DlgCheckOutOverview()
        {

            InitializeComponent();

            // Set after InitializeComponent, so it applies to the fully built form.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        public void LoadData(UniarchModul modul, CSystemContext sysContext, CUserContext usercontext)
        {
            _sysContext   = sysContext;
            _usercontext = usercontext;
            _Modul = modul;

            this.searchReportCheckedOut1.SetContext(_Modul, _sysContext, _usercontext);
            searchReportCheckedOut1.ShowSystemFields = true;
            searchReportCheckedOut1.SearchLastRevisionDocs = true;
            // Overrides the designer's true, so the version report is off in this dialog.
            searchReportCheckedOut1.EnableVersionReport = false;

            this.searchReportCheckedOut1.SetMaskSearchMode("", "");



            // Subscribed only here, so selecting a row does nothing until LoadData has run.
            searchReportCheckedOut1.DocSelected += new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventHandler(searchReportCheckedOut1_DocSelected);

            LoadData();
        }

        void searchReportCheckedOut1_DocSelected(object sender, Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs args)
        {
            string sDocUID = args.docUID;
            OpenEdit(sDocUID);
        }


        private void OpenEdit(string sDocUID)
        {
            DlgCheckInOut docOverview = new DlgCheckInOut();
            // The edit dialog is shown only when it could load the document, but the list is
            // refreshed in either case.
            if (docOverview.LoadData(sDocUID, _sysContext, _usercontext))
            {
                docOverview.ShowDialog();
            }
            LoadData();

        }


        private void LoadData()
        {

            // Reruns the search, then invalidates both the control and the form so the new results
            // are painted.
            this.searchReportCheckedOut1.UpdateSearchReport();

            this.searchReportCheckedOut1.Invalidate();
            this.Invalidate();
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            DlgExternEditOptions dlg = new DlgExternEditOptions(this._usercontext);
            dlg.ShowDialog();
        }

    }
}
