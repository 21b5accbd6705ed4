// Added for the build: the UAJournalCtrl members UAView calls (MainView.MenuStates/.ToolClick/.DockAndTabEvents, HeftViewWnd) to
// follow the open document in the bookings journal and to switch the system (archive) fields, in
// the forms the other journals have (UVSEPAJournal, UAJournalMaskCtrl). Rows of the main grid are
// UAJournalMainAddInfo; HEFT_ID is the document UID (UID_THIS).
using common_cs;
using Infragistics.Win.UltraWinGrid;

namespace Dralalio.UACommonUD
{
    public partial class UAJournalCtrl
    {
        /// <summary>Shows or hides the archive fields (archived by, date, time, folder).</summary>
        public bool ShowSystemFields
        {
            get { return _bShowSystemFields; }
            set
            {
                _bShowSystemFields = value;
                if (_ugMain.DisplayLayout == null || _ugMain.DisplayLayout.Bands.Count == 0)
                    return;
                foreach (string key in new[] { "A_NAME", "A_DATUM", "A_ZEIT", "AROEXT" })
                {
                    if (_ugMain.DisplayLayout.Bands[0].Columns.Exists(key))
                        _ugMain.DisplayLayout.Bands[0].Columns[key].Hidden = !value;
                }
            }
        }

        /// <summary>Activates the row of the document; its row index, or -1 when it is not listed.</summary>
        public int ActivateSelectedUID(string strDocUID)
        {
            for (int i = 0; i < _ugMain.Rows.Count; i++)
            {
                UAJournalMainAddInfo info = _ugMain.Rows[i].ListObject as UAJournalMainAddInfo;
                if (info != null && strDocUID == info.HEFT_ID)
                {
                    _ugMain.Rows[i].Activated = true;
                    return i;
                }
            }
            _ugMain.ActiveRow = null;
            return -1;
        }

        public void ClearSelected()
        {
            _ugMain.Selected.Rows.Clear();
        }

        public void AddSelectedRow(int i)
        {
            if (!this.Disposing)
                _ugMain.Selected.Rows.Add(_ugMain.Rows[i]);
        }
    }
}
