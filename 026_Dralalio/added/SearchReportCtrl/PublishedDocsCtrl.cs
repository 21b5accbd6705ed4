// Own control that the first commit lacks (038 ViewWindows.PublishedDocsWnd, MainView.SearchAndContainerWindows
// PublishedDocsContainerOn): the list of published documents (deep links) of UAView. It hosts the
// existing hit-list variant SearchReportPublishedDocsGrid under a small filter bar (period, issuer,
// only active ones); "Anzeigen" sets the grid's filter and runs the search. SetContext passes the
// contexts on to the grid; SearchReport gives the grid to the caller, which listens to DocSelected.
using System;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;

namespace SearchReportCtrl
{
    public class PublishedDocsCtrl : UserControl
    {
        private readonly SearchReportPublishedDocsGrid _grid = new SearchReportPublishedDocsGrid();
        private readonly DateTimePicker _dtFrom = new DateTimePicker();
        private readonly DateTimePicker _dtTo = new DateTimePicker();
        private readonly TextBox _tbOwner = new TextBox();
        private readonly CheckBox _cbActive = new CheckBox();
        private readonly Button _btnShow = new Button();
        private CSystemContext _SystemContext;

        public PublishedDocsCtrl()
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, WrapContents = false };
            _dtFrom.Format = DateTimePickerFormat.Short;
            _dtFrom.Value = DateTime.Today.AddYears(-1);
            _dtFrom.Width = 100;
            _dtTo.Format = DateTimePickerFormat.Short;
            _dtTo.Value = DateTime.Today.AddYears(1);
            _dtTo.Width = 100;
            _tbOwner.Width = 100;
            _cbActive.Text = "nur aktive";
            _cbActive.Checked = true;
            _cbActive.AutoSize = true;
            _btnShow.Text = "Anzeigen";
            _btnShow.Click += (s, e) => ShowPublishedDocs();
            bar.Controls.AddRange(new Control[]
            {
                new Label { Text = "Von", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _dtFrom,
                new Label { Text = "Bis", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _dtTo,
                new Label { Text = "Veröffentlicht von", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _tbOwner,
                _cbActive, _btnShow
            });
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
            Controls.Add(bar);
        }

        public SearchReportPublishedDocsGrid SearchReport
        {
            get { return _grid; }
        }

        public void SetContext(UniarchModul modul, CSystemContext systemContext, CUserContext userContext)
        {
            _SystemContext = systemContext;
            _grid.SetContext(modul, systemContext, userContext);
        }

        private void ShowPublishedDocs()
        {
            if (_SystemContext == null)
                return;
            _grid.SetFilter(_dtFrom.Value.Date, _dtTo.Value.Date.AddDays(1).AddSeconds(-1), _tbOwner.Text.Trim(), _cbActive.Checked, _SystemContext.Data.DBContext.DbType);
            _grid.UpdateSearchReport();
        }
    }
}
