/*
 * Shows one user's substitute entries in an Infragistics grid and lets them be added, edited and
 * deleted through DlgAddStellvertreter. SetContext must run first, because it opens the ODBC
 * connection. SetUserInfo then loads the entries by KUERZEL and binds them to the grid as a
 * CBenutzerStellvertreter list. Add, edit and delete change that bound list, copy it back into
 * StellvertreterInfos.StellvertreterInfo and raise DataChanged. InitializeRow fills the display
 * cells and sets Tag 1 on rows that end at 23:59:59; the edit and delete checks read that tag.
 * Disposal closes the connection and disposes the bound list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dralalio.Context;
using UAManagement;
using UAManagement.FENSAREX;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using System.Data.Odbc;

namespace Dralalio.Stellvertreter
{
    public partial class StellvertreterCtrl : UserControl
    {
        /// <summary>
        /// SystemContext
        /// </summary>
        private CSystemContext m_sysContext = null;

        /// <summary>
        /// Database Connection
        /// </summary>
        private OdbcConnection m_con = null;

        /// <summary>
        /// The grid's data source. It is replaced on every reload (SetUserInfo, F5, or a rejected
        /// edit) and disposed together with the control.
        /// </summary>
        private BenManCtrl.Entitys.CBenutzerStellvertreter m_bsv = null;

        /// <summary>
        /// Set only by SetUserInfo when its argument is not null. Adding, editing and F5 read
        /// KUERZEL from it, so SetUserInfo must have run first.
        /// </summary>
        private UserInfo m_UsrInfo = null;

        private bool m_bIsDirty = false;

        /// <summary>
        /// The loaded entry set. After each add, edit or delete its StellvertreterInfo array is
        /// rebuilt from the bound list, so the next dialog receives the current entries.
        /// </summary>
        private CStellvertreterInfos StellvertreterInfos = null;

        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// Status on Control has changes occured.
        /// </summary>
        public bool IsDirty { get { return m_bIsDirty; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public StellvertreterCtrl()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font replaces whatever font the designer
            // assigned.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.Disposed += StellvertreterCtrl_Disposed;
            ugStellvertreter.KeyDown += ugStellvertreter_KeyDown;
            this.Load += StellvertreterCtrl_Load;
        }
        /// <summary>
        /// Grid LoadEvent Preferences sorting Gridcolum-BeginDateTime
        /// </summary>
        /// <param name="sender">StellvertreterCtrl</param>
        /// <param name="e">EventArgs</param>
        private void StellvertreterCtrl_Load(object sender, EventArgs e)
        {
            // The second argument requests descending order, so the latest-starting entry comes
            // first. UpdateControlStatus and SetUserInfo then select that row as Rows[0].
            ugStellvertreter.DisplayLayout.Bands[0].SortedColumns.Add("BeginDateTime", true);
        }

        private void ugStellvertreter_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 reloads the entries from the database and rebinds the grid, the same way
            // SetUserInfo does. It does not update the button states.
            if (e.KeyData == Keys.F5)
            {
                // Refresh Entries
                StellvertreterInfos = CStellvertreter.GetById(m_UsrInfo.KUERZEL, m_con);
                m_bsv = new BenManCtrl.Entitys.CBenutzerStellvertreter(StellvertreterInfos, m_sysContext);
                ugStellvertreter.DataSource = m_bsv;
                ugStellvertreter.Rows.Refresh(RefreshRow.RefreshDisplay, true);
            }
        }
        /// <summary>
        /// Raises DataChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnDataChanged(object sender, EventArgs e)
        {
            // Subscribers always receive this control as sender and a new EventArgs, whatever
            // arguments were passed in.
            if (DataChanged != null)
                this.DataChanged(this, new EventArgs());
        }

        private void ctrl_Leave(object sender, EventArgs e)
        {
        }

        private void StellvertreterCtrl_Disposed(object sender, EventArgs e)
        {
            if (m_con != null)
            {
                // The connection is closed only when it is not already closed. The null check
                // covers a control that is disposed before SetContext ran.
                if (m_con.State != ConnectionState.Closed)
                    m_con.Close();
            }
            if (m_bsv != null)
                m_bsv.Dispose();
        }

        /// <summary>
        /// Sets the system context and opens the database connection.
        /// </summary>
        /// <param name="sysContext">CSystemContext</param>
        /// <returns>BoolResult</returns>
        public BoolResult SetContext(CSystemContext sysContext)
        {
            // Result starts as true. Any exception in the block below sets it to false and stores
            // the exception message.
            BoolResult result = new BoolResult() { Result = true };

            m_sysContext = sysContext;

            try
            {
                // This check sits inside the try, so a null context comes back as a failed
                // BoolResult rather than as an exception to the caller.
                if (m_sysContext == null)
                    throw new Exception("SystemContext darf nicht null sein.");

                m_con = new OdbcConnection(m_sysContext.Data.DBContext.ConnStrUD);
                try
                {
                    m_con.Open();
                }
                catch (Exception)
                {
                    // The driver's error is replaced by this fixed message, so only this text
                    // reaches result.Error.
                    throw new Exception("Fehler beim öffnen der Datenbankverbindung.");
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new UAManagement.CManageError(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// A null argument leaves the control unchanged. Otherwise the method enables Add, loads
        /// and binds the entries, and selects the first row. Edit and Delete are enabled only when
        /// at least one entry exists.
        /// </summary>
        public void SetUserInfo(UserInfo usrInfo)
        {
            if (usrInfo != null)
            {
                btnAdd.Enabled = true;
                StellvertreterInfos = CStellvertreter.GetById(usrInfo.KUERZEL, m_con);
                m_bsv = new BenManCtrl.Entitys.CBenutzerStellvertreter(StellvertreterInfos, m_sysContext);
                ugStellvertreter.DataSource = m_bsv;
                m_UsrInfo = usrInfo;

                // A null or empty entry array disables Edit and Delete. The grid is still bound to
                // the empty list.
                if (StellvertreterInfos.StellvertreterInfo != null)
                {
                    if (StellvertreterInfos.StellvertreterInfo.Count() > 0)
                    {
                        SetStatusEditButtons(true);
                        ugStellvertreter.Selected.Rows.Clear();
                        ugStellvertreter.Selected.Rows.Add(ugStellvertreter.Rows[0]);
                        ugStellvertreter.ActiveRow = ugStellvertreter.Selected.Rows[0];
                    }
                    else
                        SetStatusEditButtons(false);
                }
                else
                    SetStatusEditButtons(false);
            }
            // This runs after loading, so a user with INAKTIV == 1 ends up with Add, Edit and
            // Delete disabled even when entries exist.
            if (usrInfo != null)
            {
                if (usrInfo.INAKTIV == 1)
                {
                    btnAdd.Enabled = false; SetStatusEditButtons(false);
                }
            }
        }

        private void SetStatusEditButtons(bool bEnabled)
        {
            btnEdit.Enabled = bEnabled;
            btnDelete.Enabled = bEnabled;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Passing null as the third argument opens the dialog for a new entry; btnEdit_Click
            // passes the selected entry instead. The current entries and the connection are also
            // handed over.
            DlgAddStellvertreter dlg = new DlgAddStellvertreter(m_UsrInfo.KUERZEL, m_sysContext.Data.Fibu, null ,StellvertreterInfos.StellvertreterInfo, m_con);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                BenManCtrl.Entitys.CBenutzerStellvertreter BSV = (BenManCtrl.Entitys.CBenutzerStellvertreter)ugStellvertreter.DataSource;
                BSV.Add(dlg.StellvertreterInfo);

                // Copies the grown list back, so the next dialog and StellvertreterInfos see the
                // new entry.
                StellvertreterInfos.StellvertreterInfo = BSV.ToArray();
                // FireInitializeRow makes the grid run InitializeRow again, so the new row gets
                // its type, identifier, status cell and Tag.
                ugStellvertreter.Rows.Refresh(RefreshRow.FireInitializeRow);
                UpdateControlStatus();

                this.OnDataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Selects the first row and enables Edit and Delete according to
        /// IsStellvertreterItemAktiv. Here the stored EndDateTime is passed as it is, without the
        /// Tag adjustment. An empty grid disables both buttons.
        /// </summary>
        private void UpdateControlStatus()
        {
            if (ugStellvertreter.Rows.Count > 0)
            {

                ugStellvertreter.Selected.Rows.Clear();
                ugStellvertreter.Selected.Rows.Add(ugStellvertreter.Rows[0]);
                ugStellvertreter.ActiveRow = ugStellvertreter.Selected.Rows[0];
                CStellvertreterInfo sviINFO = (CStellvertreterInfo)ugStellvertreter.ActiveRow.ListObject;

                SetStatusEditButtons(IsStellvertreterItemAktiv((DateTime)sviINFO.BeginDateTime, (DateTime)sviINFO.EndDateTime));
            }
            else
                SetStatusEditButtons(false);
        }

        /// <summary>
        /// Returns true when the begin or the end lies in the future. Example: begin yesterday and
        /// end tomorrow gives true; both in the past gives false. Planned and running entries
        /// therefore both count, and only finished ones return false.
        /// </summary>
        private bool IsStellvertreterItemAktiv(DateTime BeginDateTime, DateTime EndDateTime)
        {
            DateTime bDT = (DateTime)BeginDateTime;
            DateTime eDT = (DateTime)EndDateTime;
            DateTime nowDT = DateTime.Now;
            if ((bDT > nowDT) || (eDT > nowDT))
                return true;
            else
                return false;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {

            // The list index is read before the dialog opens, so the edited result replaces the
            // entry at the same list position.
            int iActiveIndex = ugStellvertreter.ActiveRow.ListIndex;
            CStellvertreterInfo stvVON = (CStellvertreterInfo)ugStellvertreter.ActiveRow.ListObject;
            
            // InitializeRow sets Tag to 1 when the end time is 23:59:59. For such rows the end is
            // rebuilt as 23:59:59 on the same day; otherwise EndDateTime is used unchanged.
            int tag = 0;
            if (ugStellvertreter.ActiveRow.Tag != null)
            {
                tag = (int)ugStellvertreter.ActiveRow.Tag;
            }
            DateTime? endDate = null;
            if (tag == 1)
                endDate = new DateTime(((DateTime)stvVON.EndDateTime).Year, ((DateTime)stvVON.EndDateTime).Month, ((DateTime)stvVON.EndDateTime).Day, 23, 59, 59);
            else
                endDate = (DateTime)stvVON.EndDateTime;
            // Editing is allowed only for entries that are planned or still running.
            if (IsStellvertreterItemAktiv((DateTime)stvVON.BeginDateTime, (DateTime)endDate))
            {
                DlgAddStellvertreter dlg = new DlgAddStellvertreter(m_UsrInfo.KUERZEL, m_sysContext.Data.Fibu, stvVON, StellvertreterInfos.StellvertreterInfo, m_con);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    BenManCtrl.Entitys.CBenutzerStellvertreter BSV = (BenManCtrl.Entitys.CBenutzerStellvertreter)ugStellvertreter.DataSource;
                    BSV[iActiveIndex] = dlg.StellvertreterInfo;

                    StellvertreterInfos.StellvertreterInfo = BSV.ToArray();
                    ugStellvertreter.Rows.Refresh(RefreshRow.RefreshDisplay, true);

                    this.OnDataChanged(this, new EventArgs());

                }
            }
            else
            {
                // A finished entry cannot be edited. After the message the entries are reloaded
                // from the database and rebound, so the grid shows their current state.
                MessageBox.Show("Der Eintrag ist nicht mehr Aktiv und kann nicht mehr bearbeitet werden.", "Stellvertreter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Refresh !!!
                StellvertreterInfos = CStellvertreter.GetById(m_UsrInfo.KUERZEL, m_con);
                m_bsv = new BenManCtrl.Entitys.CBenutzerStellvertreter(StellvertreterInfos, m_sysContext);
                ugStellvertreter.DataSource = m_bsv;
                ugStellvertreter.Rows.Refresh(RefreshRow.RefreshDisplay, true);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            BenManCtrl.Entitys.CBenutzerStellvertreter BSV = (BenManCtrl.Entitys.CBenutzerStellvertreter)ugStellvertreter.DataSource;
            CStellvertreterInfo stvVON = (CStellvertreterInfo)ugStellvertreter.ActiveRow.ListObject;
            
            int tag = 0;
            if (ugStellvertreter.ActiveRow.Tag != null)
            {
                tag = (int)ugStellvertreter.ActiveRow.Tag;
            }
            DateTime? endDate = null;
            if (tag == 1)
                endDate = new DateTime(((DateTime)stvVON.EndDateTime).Year, ((DateTime)stvVON.EndDateTime).Month, ((DateTime)stvVON.EndDateTime).Day, 23, 59, 59);
            else
                endDate = (DateTime)stvVON.EndDateTime;

            if (IsStellvertreterItemAktiv((DateTime)stvVON.BeginDateTime, (DateTime)endDate))
            {
                // The confirmation text shows the entry through its ToString. Answering No leaves
                // the list untouched.
                DialogResult result = MessageBox.Show(String.Format("Stellvertreter Informationen\n\n{0}\n\nWollen Sie diese Stellvertretung löschen ?", stvVON.ToString()), "Stellvertretung", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;

                // Removes the entry object taken from the active row. The array is then rebuilt
                // from the shortened list, and the first remaining row is selected.
                BSV.Remove(stvVON);
                ugStellvertreter.Rows.Refresh(RefreshRow.RefreshDisplay, true);
                StellvertreterInfos.StellvertreterInfo = BSV.ToArray();
                UpdateControlStatus();

                this.OnDataChanged(this, new EventArgs());
            }
            else
            {
                MessageBox.Show("Der Eintrag ist nicht mehr Aktiv und kann nicht gelöscht werden.", "Stellvertreter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs for each row the grid initialises and fills the display-only cells from the bound
        /// entry. The Exists checks skip any part whose column the band does not have.
        /// </summary>
        private void ugStellvertreter_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row.Cells != null)
            {
                if (e.Row.Band.Columns.Exists("StellvertreterTyp"))
                {
                    // Only BENUTZER and GRUPPE are mapped. Any other type leaves sviTyp as it was.
                    switch (e.Row.Cells["StellvertreterTyp"].Text)
                    {
                        case "BENUTZER":
                            e.Row.Cells["sviTyp"].Value = "Benutzer";
                            break;
                        case "GRUPPE":
                            e.Row.Cells["sviTyp"].Value = "Gruppe";
                            break;
                    }

                    e.Row.Cells["sviIdentifier"].Value = e.Row.Cells["StellvertreterFullname"].Text;
                }
                if (e.Row.Band.Columns.Exists("EndDateTime"))
                {
                    DateTime eDatum = (DateTime)e.Row.Cells["EndDateTime"].Value;
                    // Marks entries that end at the end of a day. Rows with any other end time
                    // keep a null Tag, which the other methods read as 0.
                    if (eDatum.Hour == 23 && eDatum.Minute == 59 && eDatum.Second == 59)
                    {
                            e.Row.Tag = 1;
                    }
                }
                if (e.Row.Band.Columns.Exists("sviAktiv"))
                {

                    DateTime eDatum = (DateTime)e.Row.Cells["EndDateTime"].Value;
                    // The status is Aktiv while the entry is running, Geplant when the begin lies
                    // in the future, and Erledigt otherwise, which covers entries whose end has
                    // passed.
                    if (CheckAktiv(e.Row))
                    {
                        e.Row.Cells["sviAktiv"].Appearance.Image = Properties.Resources.StatusGruen31;
                        e.Row.Cells["sviAktiv"].Value = " Aktiv";
                    }
                    else if (((DateTime)e.Row.Cells["BeginDateTime"].Value) > DateTime.Now)
                    {
                        e.Row.Cells["sviAktiv"].Appearance.Image = Properties.Resources.StatusGelb2;
                        e.Row.Cells["sviAktiv"].Value = " Geplant";
                    }
                    else
                    {
                        e.Row.Cells["sviAktiv"].Appearance.Image = Properties.Resources.StausRot21;
                        e.Row.Cells["sviAktiv"].Value = " Erledigt";
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the begin lies before now and the end does not. Example: begin an hour
        /// ago and end in an hour gives true; a begin exactly equal to now gives false because of
        /// &gt;=. A null row returns true.
        /// </summary>
        private bool CheckAktiv(UltraGridRow row)
        {
            bool bAktiv = true;
            if (row != null)
            {
                DateTime eDatum = (DateTime)row.Cells["EndDateTime"].Value;
                DateTime sDatum = (DateTime)row.Cells["BeginDateTime"].Value;
                if (row.Tag != null && (int)row.Tag == 1)
                    eDatum = new DateTime(eDatum.Year, eDatum.Month, eDatum.Day, 23, 59, 59);

                if (eDatum < DateTime.Now || sDatum >= DateTime.Now)
                    bAktiv = false;
            }
            return bAktiv;
        }

        private void ugStellvertreter_AfterRowActivate(object sender, EventArgs e)
        {
            if (ugStellvertreter.ActiveRow != null)
            {
                DateTime StartDatum = (DateTime)ugStellvertreter.ActiveRow.Cells["BeginDateTime"].Value;
                DateTime EndDatum = (DateTime)ugStellvertreter.ActiveRow.Cells["EndDateTime"].Value;
                DateTime Nowdatum = DateTime.Now;
                if (ugStellvertreter.ActiveRow.Tag != null && (int)ugStellvertreter.ActiveRow.Tag == 1)
                    EndDatum = new DateTime(EndDatum.Year, EndDatum.Month, EndDatum.Day, 23, 59, 59);
                // Edit and Delete are enabled when the user is not inactive and the row begins or
                // ends in the future. A null m_UsrInfo counts as not inactive.
                if ((m_UsrInfo == null || m_UsrInfo.INAKTIV != 1) && ((StartDatum > Nowdatum) || (EndDatum > Nowdatum)))
                    SetStatusEditButtons(true);
                else
                    SetStatusEditButtons(false);
            }
        }
    }
}
