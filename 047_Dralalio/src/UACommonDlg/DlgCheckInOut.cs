/*
 * Drives a modal dialog that checks pages of a document out into a local working folder for
 * external editing, and checks them back in or discards them. LoadData must be called first: it
 * stores the contexts and document UID, may offer to release a lock held by an HV-Extern instance,
 * rebuilds the lock options and reads one DocLockDetails per page into _StateLst, which the grid
 * shows. FillLockOptionsFromDB fills _LockTypesMap and _LockVersionsMap, which the two combo boxes
 * and CheckOut later read by index. Each check-out, check-in or discard goes through
 * Dralalio.Common.Archive and then calls LoadData again so grid and buttons match the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data.Odbc;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public partial class DlgCheckInOut : Form
    {
        /// <summary>
        /// Mode that decides what the main action button does and how the selection handler labels
        /// it.
        /// </summary>
        public enum CHECK_INOUT_MODE { CHECK_IN, CHECK_OUT }
        /// <summary>
        /// Lock choices shown in cbLockType; each one stands for the current-version and
        /// all-versions variants of an ArcDocLock lock type.
        /// </summary>
        public enum LOCK_TYPE_COMBO { EDIT, EXCLUSIVE_EDIT };

        /// <summary>
        /// Read by btnCheckInOut_Click and _LockList_AfterSelectChange; starts in check-out mode.
        /// </summary>
        private CHECK_INOUT_MODE _CheckInOutMode = CHECK_INOUT_MODE.CHECK_OUT;
        /// <summary>
        /// Maps the position in cbLockType to its lock choice; keys run 0..Count-1 in the order the
        /// items were added, which CheckOut and cbLockType_SelectedIndexChanged rely on.
        /// </summary>
        private Dictionary<int,LOCK_TYPE_COMBO> _LockTypesMap;
        /// <summary>
        /// Version labels offered for each lock choice, "Alle" before "Aktuelle"; every entry holds
        /// at least one label.
        /// </summary>
        private Dictionary<LOCK_TYPE_COMBO,string[]> _LockVersionsMap;
        private Dralalio.Context.CSystemContext _sysContext;
        private Dralalio.Context.CUserContext _usercontext;

        /// <summary>
        /// Document UID; CheckIn replaces it with the UID returned by the archive.
        /// </summary>
        private string _sDocUID;
        /// <summary>
        /// Document name in upper case with every character outside A-Z and 0-9 turned into an
        /// underscore; part of the working folder name.
        /// </summary>
        private string _sHeftName;
        /// <summary>
        /// One entry per page row read by LoadData; the grid's data source.
        /// </summary>
        private List<DocLockDetails> _StateLst;

        const string sExlEditLockText = "Exklusives Bearbeiten  (Bearbeitung nur durch aktuellen Benutzer)";
        const string sEditLockText = "Bearbeiten (Bearbeitung durch mehrere Benutzer zulassen)";
        const string sVersionAllText = "Alle";
        const string sVersionThisText = "Aktuelle";

        /// <summary>
        /// Sets the default font after InitializeComponent, so it overrides whatever font the
        /// designer code gave the form.
        /// </summary>
        public DlgCheckInOut()
        {
            InitializeComponent();

            // Vorgabe-Schriftart setzen
            Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Entry point for callers: keep the contexts and UID for all later reloads, then load.
        /// Returns false only when the user refuses to release an HV-Extern lock.
        /// </summary>
        public bool LoadData(string sDocUID, Dralalio.Context.CSystemContext sysContext, Dralalio.Context.CUserContext usercontext)
        {
            this._sysContext = sysContext;
            this._usercontext = usercontext;
            this._sDocUID = sDocUID;
            return LoadData();
        }

        private bool LoadData()
        {
            // Opened here and closed on every return path below; the same connection serves the
            // lock check, the lock options and the page query.
            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            Dralalio.UACommon.ArcDocLock.LockState[] states = Dralalio.UACommon.ArcDocLock.GetLockState(_sDocUID, conn, _usercontext.Data.StrKuerzel);
            // A lock whose CheckOutPath is "HVEXTERN" makes the user choose: Yes releases the lock
            // and loading goes on, No closes the connection and returns false so the caller can
            // skip showing the dialog.
            if (Array.Exists(states, (Dralalio.UACommon.ArcDocLock.LockState d) => { return d.CheckOutPath == "HVEXTERN"; }))
            {
                if (MessageBox.Show("Die ausgewählte Heftung wurde von einer HV-Extern-Instanz als gesperrt markiert!\n\n" +
                                    "Wollen Sie die Heftungssperre manuell aufheben?\n\n" +
                                    "Beim manuellen Aufheben der Heftungssperre verliert die aktive HV-Extern-Instanz " +
                                    "den exklusiven Zugriff auf die Heftung!",
                                    "Dralalio", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                {
                    Dralalio.UACommon.ArcDocLock.UnlockDocument(_sDocUID, _usercontext.Data.StrKuerzel, conn);
                }
                else
                {
                    conn.Close();
                    return false;
                }
            }

            // Rebuild the lock options before the page list, so the grid selection handler sees
            // the current cbLockType items.
            FillLockOptionsFromDB(conn);
            _StateLst = new List<DocLockDetails>();

            // The left join keeps every page with ART 0 even when this user has no outsourced
            // copy; PATH is then null. DISTINCT drops duplicate rows produced by the joins.
            string sql = @"
select distinct 
SYS_DOKUMENTE.DATEINAME as NAME,
SYS_OUTSOURCED_DOCS.FILE_PATH as PATH,
SYS_DOKUMENTE.SEITE as PAGE_NUMBER,
SYS_SUCHTAB.A_NAME as HEFT_NAME
FROM SYS_SUCHTAB 
inner join SYS_DOKUMENTE
on (SYS_SUCHTAB.UID_HEFT=SYS_DOKUMENTE.HEFT_ID)
left join SYS_OUTSOURCED_DOCS 
on (SYS_OUTSOURCED_DOCS.KUERZEL=? and SYS_OUTSOURCED_DOCS.LOCK_DOC_UID=SYS_SUCHTAB.UID_THIS and SYS_DOKUMENTE.SEITE=SYS_OUTSOURCED_DOCS.POS) 
where SYS_SUCHTAB.UID_THIS=? and SYS_DOKUMENTE.ART=0 order by SYS_DOKUMENTE.SEITE asc";

            try
            {
                OdbcCommand cmd = new OdbcCommand(sql, conn);
                // ODBC parameters are positional: the short code fills the first "?" (in the
                // join), the UID the second (in WHERE), so this order must match the SQL.
                cmd.Parameters.AddWithValue("", _usercontext.Data.StrKuerzel);
                cmd.Parameters.AddWithValue("", _sDocUID);
                OdbcDataReader queryResults = cmd.ExecuteReader();

                var helper = new common_cs.CHelpers();
                Dictionary<string, Image> iconmap = new Dictionary<string, Image>();

                bool bFilPathsExists = false;
                while (queryResults.Read())
                {
                    // Only set while still empty, so after the first load the name stays fixed
                    // across later reloads.
                    if (String.IsNullOrEmpty(_sHeftName))
                        _sHeftName = Regex.Replace(queryResults["HEFT_NAME"].ToString().ToUpper(), "[^A-Z0-9]", "_");

                    DocLockDetails stateItem = new DocLockDetails();
                    stateItem.Dateiname = queryResults["NAME"].ToString();
                    stateItem.Seite = (int)queryResults["PAGE_NUMBER"];
                    // A null PATH becomes an empty string via DBNull.ToString, so an empty
                    // Arbeitspfad means the page is not checked out by this user.
                    stateItem.Arbeitspfad = queryResults["PATH"].ToString();

                    if (!bFilPathsExists && !String.IsNullOrEmpty(stateItem.Arbeitspfad))
                        bFilPathsExists = true;

                    _StateLst.Add(stateItem);
                }
                // Check-in and discard are offered only when at least one page has a working path.
                btnCheckIn.Enabled = bFilPathsExists;
                btnCancel.Enabled = btnCheckIn.Enabled;

                queryResults.Close();
            }
            catch (Exception e)
            {
                // On a query failure the error is shown, the connection is still closed and the
                // grid shows whatever rows were read; the method still returns true.
                MessageBox.Show("Fehler beim Abfragen des Sperrstatus!\n\nFehlerbeschreibung: " + e.Message, "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            conn.Close();

            _LockList.DataSource = _StateLst;
            // Preselect the first page so the check-out button state is computed at once.
            if (_LockList.Rows.Count > 0)
                _LockList.Selected.Rows.Add(_LockList.Rows[0]);

            // Values not listed here leave the radio buttons as they were.
            switch(_usercontext.Data.ExternEditAction)
            {
                case Context.CUserContextData.EXT_EDIT_ACTION.NO_ACTION:
                    rbNoAction.Checked = true;
                    break;
                case Context.CUserContextData.EXT_EDIT_ACTION.FILE_OPEN:
                    rbFileOpen.Checked = true;
                    break;
                case Context.CUserContextData.EXT_EDIT_ACTION.FOLDER_OPEN:
                    rbFolderOpen.Checked = true;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Overload for callers without a connection: opens one, fills the options and closes it.
        /// </summary>
        public void FillLockOptionsFromDB()
        {
            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();
            FillLockOptionsFromDB(conn);
            conn.Close();
        }

        /// <summary>
        /// Decides which lock types the current user may request and fills cbLockType. No locks:
        /// all four types. User already holds a lock: only that type. Another user holds an
        /// exclusive lock: an error message and no types. Other locks only: the two MULTI types.
        /// </summary>
        public void FillLockOptionsFromDB( OdbcConnection conn )
        {
            // Sperren in der Datenbank abfragen:
            _LockTypesMap = new Dictionary<int, LOCK_TYPE_COMBO>();
            _LockVersionsMap = new Dictionary<LOCK_TYPE_COMBO, string[]>();
            List<Dralalio.UACommon.ArcDocLock.LOCK_TYPE> arrLockTypes = new List<Dralalio.UACommon.ArcDocLock.LOCK_TYPE>();
            Dralalio.UACommon.ArcDocLock.LockState[] states = Dralalio.UACommon.ArcDocLock.GetLockState(_sDocUID, conn, null);
            if (states.Length == 0)
            {
                // Keine Sperren vorhanden:
                arrLockTypes.Add(Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI);
                arrLockTypes.Add(Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS);
                arrLockTypes.Add(Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE);
                arrLockTypes.Add(Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS);
            }
            else
            {
                // Wenn bereits eine Sperre für den Benutzer existiert, dann muss er diese auch aufrechterhalten:
                Dralalio.UACommon.ArcDocLock.LockState owner = Array.Find(states, (Dralalio.UACommon.ArcDocLock.LockState d) => { return d.Kuerzel == _usercontext.Data.StrKuerzel; });
                if (owner != null)
                {
                    arrLockTypes.Add(owner.LockType);
                }
                else
                {
                    // Wenn ein andere Benutzer eine exklusive Sperre aktiv hat, dann ist keine Sperre möglich:
                    Dralalio.UACommon.ArcDocLock.LockState otherUserOwner = Array.Find(states, (Dralalio.UACommon.ArcDocLock.LockState d) => { return d.LockType == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE || d.LockType == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS; });
                    if (otherUserOwner != null)
                    {
                        MessageBox.Show(String.Format("Die angeforderte Datei wurde vom Benutzer '{0}' zum Bearbeiten ausgecheckt!", common_cs.CHelpers.GetCombinedUserString(otherUserOwner.Kuerzel, conn)), "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        arrLockTypes.Add(Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI);
                        arrLockTypes.Add(Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS);
                    }
                }
            }

            // Exclusive entry comes first, at index 0. Example with no locks: index 0 is
            // EXCLUSIVE_EDIT, index 1 is EDIT, each with versions "Alle" and "Aktuelle".
            if (arrLockTypes.Exists((d) => { return d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS || d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE; }))
            {
                _LockTypesMap.Add(0, LOCK_TYPE_COMBO.EXCLUSIVE_EDIT);
                List<string> arrVersions = new List<string>();
                if (arrLockTypes.Exists((d) => { return d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS; }))
                    arrVersions.Add(sVersionAllText);
                if (arrLockTypes.Exists((d) => { return d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE; }))
                    arrVersions.Add(sVersionThisText);
                _LockVersionsMap.Add(LOCK_TYPE_COMBO.EXCLUSIVE_EDIT, arrVersions.ToArray());
            }

            if (arrLockTypes.Exists((d) => { return d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI || d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS; }))
            {
                // Key is the current count, so EDIT lands at index 1 after an exclusive entry,
                // otherwise at index 0. Example: user holds MULTI, giving only EDIT at 0 with
                // versions "Aktuelle".
                _LockTypesMap.Add(_LockTypesMap.Count, LOCK_TYPE_COMBO.EDIT);
                List<string> arrVersions = new List<string>();
                if (arrLockTypes.Exists((d) => { return d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS; }))
                    arrVersions.Add(sVersionAllText);
                if (arrLockTypes.Exists((d) => { return d == Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI; }))
                    arrVersions.Add(sVersionThisText);
                _LockVersionsMap.Add(LOCK_TYPE_COMBO.EDIT, arrVersions.ToArray());
            }

            cbLockType.Items.Clear();
            // Add labels in key order so the combo position equals the map key.
            for (int i = 0; i < _LockTypesMap.Count; i++)
            {
                LOCK_TYPE_COMBO type = _LockTypesMap[i];
                if (type == LOCK_TYPE_COMBO.EXCLUSIVE_EDIT)
                    cbLockType.Items.Add(sExlEditLockText);
                else
                    cbLockType.Items.Add(sEditLockText);
            }

            // Setting SelectedIndex fills cbVersions via cbLockType_SelectedIndexChanged. With one
            // choice the combo is locked to it; with none, check-out is disabled.
            switch (cbLockType.Items.Count)
            {
                case 0:
                    cbLockType.Enabled = false;
                    btnCheckOut.Enabled = false;
                    cbVersions.Enabled = false;
                    break;
                case 1:
                    cbLockType.Enabled = false;
                    cbLockType.SelectedIndex = 0;
                    break;
                default:
                    cbLockType.Enabled = true;
                    cbLockType.SelectedIndex = 0;
                    cbVersions.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Refills cbVersions from _LockVersionsMap for the chosen lock type and selects the first
        /// label; with a single label the box is disabled.
        /// </summary>
        private void cbLockType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbVersions.Items.Clear();

            // Guards calls while the combo has no items.
            if (cbLockType.Items.Count == 0)
                return;

            LOCK_TYPE_COMBO type = _LockTypesMap[cbLockType.SelectedIndex];
            string[] arrVersions = _LockVersionsMap[type];
            foreach( string s in arrVersions )
                cbVersions.Items.Add(s);
            cbVersions.SelectedIndex = 0;

            if (cbVersions.Items.Count == 1)
                cbVersions.Enabled = false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handler of the main action button; dispatches on _CheckInOutMode.
        /// </summary>
        private void btnCheckInOut_Click(object sender, EventArgs e)
        {
            switch (_CheckInOutMode)
            {
                case CHECK_INOUT_MODE.CHECK_IN:
                    CheckIn();
                    break;
                case CHECK_INOUT_MODE.CHECK_OUT:
                    CheckOut();
                    break;
            }
        }

        /// <summary>
        /// Requires exactly one selected row and at least one lock option.
        /// </summary>
        private void CheckIn()
        {
            // Heft-Checkin:
            if (_LockList.Selected.Rows.Count != 1 || cbLockType.Items.Count == 0)
                return;

            foreach (DocLockDetails state in _StateLst)
            {
                // Pages without a working path were not checked out and need no file.
                if (String.IsNullOrEmpty(state.Arbeitspfad))
                    continue;

                // Prüfen, ob die ausgecheckte Datei noch im Arbeitsverzeichnis liegt:
                if (!File.Exists(state.Arbeitspfad))
                {
                    MessageBox.Show(String.Format("Die Datei '{0}' wurde nicht im Arbeitsverzeichnis '{1}' gefunden!", state.Dateiname, state.Arbeitspfad), "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // One missing working file stops the whole check-in before the archive is
                    // called.
                    return;
                }
            }

            Dralalio.Common.Archive archive = new Dralalio.Common.Archive(_sysContext, _usercontext);

            // The archive returns a new UID into _sDocUID; the working folder was named with the
            // old one, so it is kept for the cleanup below.
            var sOldDocUID = _sDocUID;
            var boolResult = archive.CheckIn(_sDocUID, out _sDocUID);
            if (!boolResult.Result)
            { 
                MessageBox.Show(boolResult.Error.ErrorMsg, "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the dialog closes instead of reloading.
                this.Close();
                return;
            }

            // Arbeitsordner nach erfolgreichem Einchecken entfernen:
            var workFolderPath = String.Format("{0} (ID {1})", _sHeftName, sOldDocUID);
            foreach (DocLockDetails item in _StateLst)
            {
                string fullPath = Path.Combine(workFolderPath, item.Dateiname);
                if (item.Arbeitspfad.EndsWith(fullPath))
                {
                    try
                    {
                        // Directory.Delete without the recursive flag throws if the folder is not
                        // empty; the empty catch then leaves the folder, and later pages in the
                        // same folder also land in the catch.
                        Directory.Delete(Path.GetDirectoryName(item.Arbeitspfad));
                    }
                    catch 
                    {
                        // Überspringen
                    }
                }
            }

            // Reload with the new UID so grid, locks and buttons reflect the checked-in state.
            LoadData();
        }

        /// <summary>
        /// Requires exactly one selected row and at least one lock option.
        /// </summary>
        private void CheckOut()
        {
            // Heft-Checkout:
            if (_LockList.Selected.Rows.Count != 1 || cbLockType.Items.Count == 0)
                return;

            LOCK_TYPE_COMBO sel = _LockTypesMap[cbLockType.SelectedIndex];
            // Any version label other than "Aktuelle" counts as all versions.
            bool bAllVersions = (cbVersions.SelectedItem.ToString() != sVersionThisText);

            // EDIT maps to the MULTI types, EXCLUSIVE_EDIT to the EXCLUSIVE types; the version
            // choice picks the plain or the ALL_VERSIONS variant. Example: EDIT with "Alle" gives
            // MULTI_ALL_VERSIONS.
            Dralalio.UACommon.ArcDocLock.LOCK_TYPE lockType;
            if (sel == LOCK_TYPE_COMBO.EDIT)
            {
                if (bAllVersions)
                    lockType = Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS;
                else
                    lockType = Dralalio.UACommon.ArcDocLock.LOCK_TYPE.MULTI;
            }
            else
            {
                if (bAllVersions)
                    lockType = Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS;
                else
                    lockType = Dralalio.UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE;
            }

            // The page handed to the archive is the selected grid row, not every page.
            DocLockDetails state = (DocLockDetails)_LockList.Selected.Rows[0].ListObject;
            string sFolderPath = _usercontext.Data.ExternEditWorkFolder;
            // When the user profile asks for it, the stored work folder is only the starting point
            // of a folder picker; cancelling ends the check-out with nothing changed.
            if (_usercontext.Data.ExternEditAskByCheckedOut)
            {
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                folderBrowser.Description = "Wählen Sie ein Arbeitsverzeichnis aus:";
                folderBrowser.SelectedPath = sFolderPath;
                folderBrowser.ShowNewFolderButton = true;
                folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
                if (folderBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                sFolderPath = folderBrowser.SelectedPath;
            }

            // Result layout: <work folder>\Dralalio-Dokumentenablage\<HEFT> (ID
            // <uid>)\<Dateiname>. Example: "AKTE_7 (ID 4711)\seite1.tif".
            sFolderPath = CreateCheckoutSubfolder(sFolderPath);

            string sFilePath = Path.Combine(sFolderPath, state.Dateiname);

            Dralalio.Common.Archive archive = new Dralalio.Common.Archive(_sysContext, _usercontext);
            FileInfo fileResult;

            // The archive writes the page to sFilePath and returns the written file, whose path is
            // used for opening below.
            var boolResult = archive.CheckOut(_sDocUID, state.Seite, lockType, sFilePath, out fileResult);
            if (boolResult.Result)
            {   // Falls gewünscht die Datei bzw. den Ordner öffnen: 
                // Open the file hidden or its folder in a normal window as chosen; "Keine Aktion"
                // opens nothing.
                if (rbFileOpen.Checked)
                    common_cs.CHelpers.StartProcess(fileResult.FullName, "", "", false, true, true, ProcessWindowStyle.Hidden);
                if (rbFolderOpen.Checked)
                    common_cs.CHelpers.StartProcess(Path.GetDirectoryName(fileResult.FullName), "", "", false, true, false, ProcessWindowStyle.Normal);
            }
            else
            {
                MessageBox.Show(boolResult.Error.ErrorMsg, "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Dialog aktualisieren:
            LoadData();
        }

        /// <summary>
        /// Creates, where missing, the shared subfolder and below it one folder per document named
        /// "&lt;_sHeftName&gt; (ID &lt;_sDocUID&gt;)", and returns that inner path. CheckIn and
        /// btnCancel_Click rebuild the same name to find folders to delete.
        /// </summary>
        string CreateCheckoutSubfolder( string sFolder )
        {
            sFolder = Path.Combine(sFolder, "Dralalio-Dokumentenablage");
            if (!Directory.Exists(sFolder))
                Directory.CreateDirectory(sFolder);

            sFolder = Path.Combine(sFolder, String.Format("{0} (ID {1})", _sHeftName, _sDocUID));
            if (!Directory.Exists(sFolder))
                Directory.CreateDirectory(sFolder);

            return sFolder;
        }

        /// <summary>
        /// Discards the check-out after a confirmation that defaults to No; on success removes the
        /// working folders the same way CheckIn does, then reloads whether or not the archive call
        /// succeeded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Bei diesem Vorgang werden alle ausgelagerten Dateien unwiderruflich gelöscht!\n\n" +
                    "Wollen Sie den Vorgang trotzdem fortsetzen?", "Dralalio", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                return;

            Dralalio.Common.Archive archive = new Dralalio.Common.Archive(_sysContext, _usercontext);

            var boolResult = archive.CheckOutCancel(_sDocUID);
            if (boolResult.Result)
            {
                // Unlike CheckIn, the UID is unchanged here, so the current one matches the folder
                // name.
                var workFolderPath = String.Format("{0} (ID {1})", _sHeftName, _sDocUID);
                foreach (DocLockDetails item in _StateLst)
                {
                    string fullPath = Path.Combine(workFolderPath, item.Dateiname);
                    if (item.Arbeitspfad.EndsWith(fullPath))
                    {
                        try
                        {
                            Directory.Delete(Path.GetDirectoryName(item.Arbeitspfad));
                        }
                        catch
                        {
                            // Überspringen
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(boolResult.Error.ErrorMsg, "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            LoadData();
        }

        /// <summary>
        /// Enables check-out only when lock options exist and the selected page has no working path
        /// yet; gbAction then follows that button, overriding the value set in the switch.
        /// </summary>
        private void _LockList_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            if (_LockList.Selected.Rows.Count != 1)
                return;

            DocLockDetails state = (DocLockDetails)_LockList.Selected.Rows[0].ListObject;
            switch (_CheckInOutMode)
            {
                case CHECK_INOUT_MODE.CHECK_IN:
                    gbAction.Enabled = false;
                    gbLockOptions.Enabled = false;
                    btnCheckOut.Text = "Einchecken";
                    break;
                case CHECK_INOUT_MODE.CHECK_OUT:
                    gbAction.Enabled = true;
                    gbLockOptions.Enabled = true;
                    btnCheckOut.Text = "Auschecken";
                    break;
            }
            btnCheckOut.Enabled = (cbLockType.Items.Count > 0 && String.IsNullOrEmpty(state.Arbeitspfad));
            gbAction.Enabled = btnCheckOut.Enabled;
        }

        private void btnCheckIn_Click(object sender, EventArgs e)
        {
            CheckIn();
        }

        /// <summary>
        /// Double-clicking a page that has a working copy opens the folder containing it.
        /// </summary>
        private void _LockList_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            if (_LockList.Selected.Rows.Count != 1 || cbLockType.Items.Count == 0)
                return;

            DocLockDetails state = (DocLockDetails)_LockList.Selected.Rows[0].ListObject;
            if (!String.IsNullOrEmpty(state.Arbeitspfad))
                common_cs.CHelpers.StartProcess(Path.GetDirectoryName(state.Arbeitspfad), "", "", false, true, false, ProcessWindowStyle.Normal);
        }

        /// <summary>
        /// Hides the IsCheckedOut column of the bound DocLockDetails rows; the indexer expects a
        /// column with exactly that key in the first band.
        /// </summary>
        private void _LockList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            _LockList.DisplayLayout.Bands[0].Columns["IsCheckedOut"].Hidden = true;
        }
    }
}
