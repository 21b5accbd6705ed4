/*
 * Dialog that lets the current user choose a lock type and a version scope for one document and
 * then places that lock over ODBC. LoadData stores the document UID and contexts, then
 * FillLockOptionsFromDB reads the existing locks and builds two maps: combo position to
 * LOCK_TYPE_COMBO, and LOCK_TYPE_COMBO to the version texts it allows. Selecting a lock type
 * refills cbVersions from the second map. btnCheckOut_Click maps both selections back to an
 * ArcDocLock.LOCK_TYPE, reuses or creates the user's lock, and ends the dialog with OK or Abort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.OleDb;

namespace Dralalio.UACommonDlg
{
    public partial class DlgLockDocument : Form
    {
        public enum CHECK_INOUT_MODE
        {
            CHECK_IN = 0,
            CHECK_OUT = 1
        }
        /// <summary>
        /// Each entry stands for two ArcDocLock types, and the selected version text chooses
        /// between them in btnCheckOut_Click.
        /// </summary>
        public enum LOCK_TYPE_COMBO // wird in ArcDocLock.LOCK_TYPE ueberfuehrt
        {
            EDIT = 0,
            EXCLUSIVE_EDIT = 1
        } 
        
        /// <summary>
        /// Keys are the item positions in cbLockType and run contiguously from 0. When an exclusive
        /// entry exists it always sits at 0.
        /// </summary>
        Dictionary<int, LOCK_TYPE_COMBO> _LockTypesMap;
        /// <summary>
        /// Version texts are stored with "Alle" before "Aktuelle", so index 0 of cbVersions prefers
        /// all versions whenever that is allowed.
        /// </summary>
        Dictionary<LOCK_TYPE_COMBO, string[]> _LockVersionsMap;

        Dralalio.Context.CSystemContext _sysContext;
        Dralalio.Context.CUserContext _usercontext;
        string _sDocUID;

        const string sExlEditLockText = "Exklusives Bearbeiten  (Bearbeitung nur durch aktuellen Benutzer)";
        const string sEditLockText = "Bearbeiten (Bearbeitung durch mehrere Benutzer zulassen)";

        /// <summary>
        /// These exact strings are both shown in cbVersions and compared against in
        /// btnCheckOut_Click, so the display text decides the lock scope.
        /// </summary>
        const string sVersionAllText = "Alle";
        const string sVersionThisText = "Aktuelle";

        
        public DlgLockDocument()
        {
            this.InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Must run before the dialog is used, because the buttons and the parameterless
        /// FillLockOptionsFromDB read the contexts and UID stored here.
        /// </summary>
        public void LoadData(string sDocUID, Context.CSystemContext sysContext, Context.CUserContext usercontext)
        {
            this._sysContext = sysContext;
            _usercontext = usercontext;
            this._sDocUID = sDocUID;
            this.LoadData();
        }
        void LoadData()
        {
            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();
            FillLockOptionsFromDB(conn);
            conn.Close();
        }


        /// <summary>
        /// Rebuilds the options with the contexts stored by LoadData, so it can only be called
        /// after LoadData.
        /// </summary>
        public void FillLockOptionsFromDB()
        {
            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();
            FillLockOptionsFromDB(conn);
            conn.Close();
        }

        /// <summary>
        /// Four cases follow: no locks offers all four types; a lock by the current user offers
        /// only that lock's type; another user's exclusive lock shows a message and offers nothing;
        /// only non-exclusive locks by others offer the two MULTI types.
        /// </summary>
        public void  FillLockOptionsFromDB(OdbcConnection conn)
        {
            _LockTypesMap = new Dictionary<int, LOCK_TYPE_COMBO>();
            _LockVersionsMap = new Dictionary<LOCK_TYPE_COMBO, string[]>();

            // Datenbank lesen, aktuelle Locks holen
            List<UACommon.ArcDocLock.LOCK_TYPE> vLockComboList = new List<UACommon.ArcDocLock.LOCK_TYPE>();
            UACommon.ArcDocLock.LockState[] vLocks = UACommon.ArcDocLock.GetLockState(_sDocUID, conn, null); // null -> alle Locks
            if (vLocks.Length == 0)  // nicht gelockt
            {
                vLockComboList.Add(UACommon.ArcDocLock.LOCK_TYPE.MULTI);
                vLockComboList.Add(UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS);
                vLockComboList.Add(UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE);
                vLockComboList.Add(UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS);
            }
            else // gelockt?
            {
                UACommon.ArcDocLock.LockState lockstate;
                // Matches the lock's Kuerzel against the current user's StrKuerzel, and the first
                // match decides.
                lockstate = Array.Find(vLocks, delegate(UACommon.ArcDocLock.LockState d) { return d.Kuerzel == _usercontext.Data.StrKuerzel; });

                if (lockstate != null) // gelockt, von mir sperre
                {
                    // Only the user's own existing type is offered, so confirming re-selects the
                    // lock already held.
                    vLockComboList.Add(lockstate.LockType);
                }
                else 
                {
                    // gelockt excl?
                    lockstate = Array.Find(vLocks, d => d.LockType == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE ||
                                                    d.LockType == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS);
                    if (lockstate != null)
                    {
                        // vLockComboList stays empty here, which later leaves both combos and the
                        // button disabled.
                        MessageBox.Show(string.Format("Die angeforderte Datei wurde vom Benutzer '{0}' zum Bearbeiten ausgecheckt!", 
                            common_cs.CHelpers.GetCombinedUserString(lockstate.Kuerzel, conn)),
                            "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    else // zwar gelockt, aber nicht exlusiv: userlist anhängen
                    {
                        vLockComboList.Add(UACommon.ArcDocLock.LOCK_TYPE.MULTI);
                        vLockComboList.Add(UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS);
                    }
                }
            }
            // Example: with no locks, key 0 is EXCLUSIVE_EDIT with ["Alle","Aktuelle"] and key 1
            // is EDIT with the same texts. If the user holds MULTI, only EDIT at key 0 remains,
            // with ["Aktuelle"].
            if (vLockComboList.Exists(d => d == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS || 
                                        d == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE))
            { // exclusives bearbeiten
                _LockTypesMap.Add(0, LOCK_TYPE_COMBO.EXCLUSIVE_EDIT);
                List<string> lockVersions = new List<string>();

                if (vLockComboList.Exists(d => d == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS))
                    lockVersions.Add(sVersionAllText);
                if (vLockComboList.Exists(d => d == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE))
                    lockVersions.Add(sVersionThisText);

                _LockVersionsMap.Add(LOCK_TYPE_COMBO.EXCLUSIVE_EDIT, lockVersions.ToArray());
            }
            if (vLockComboList.Exists(d => d == UACommon.ArcDocLock.LOCK_TYPE.MULTI || d == UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS))
            {
                // Using Count as the key puts EDIT at 1 after an exclusive entry and at 0
                // otherwise, which keeps keys aligned with combo positions.
                _LockTypesMap.Add(_LockTypesMap.Count, LOCK_TYPE_COMBO.EDIT);
                List<string> lockVersions = new List<string>();

                if (vLockComboList.Exists(delegate(UACommon.ArcDocLock.LOCK_TYPE d) { return d == UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS; }))
                    lockVersions.Add(sVersionAllText);
                if (vLockComboList.Exists(d => d == UACommon.ArcDocLock.LOCK_TYPE.MULTI))
                    lockVersions.Add(sVersionThisText);

                _LockVersionsMap.Add(LOCK_TYPE_COMBO.EDIT, lockVersions.ToArray());
            }

            // Combo Inhalt erstellen: LockTypes durchgehen
            this.cbLockType.Items.Clear();
            for (int i = 0; i < _LockTypesMap.Count; i++)
            {
                LOCK_TYPE_COMBO _lock = _LockTypesMap[i];
                if (_lock == LOCK_TYPE_COMBO.EXCLUSIVE_EDIT)
                    this.cbLockType.Items.Add(sExlEditLockText);
                else
                    this.cbLockType.Items.Add(sEditLockText);
            }

            // With a single choice there is nothing to pick, so the lock combo is locked to it.
            if (this.cbLockType.Items.Count == 1)
            {
                this.cbLockType.Enabled = false;
            }
            this.btnCheckOut.Enabled = cbLockType.Items.Count == 0 ? false : true;

            // validity check
            if (this.cbLockType.Items.Count == 0)
            {
                this.cbLockType.Enabled = false;
                this.btnCheckOut.Enabled = false;
                this.cbVersions.Enabled = false;
            }
            else
            {
                // Clearing the items reset the selection to -1, so setting 0 always raises
                // SelectedIndexChanged, which fills cbVersions.
                this.cbLockType.SelectedIndex = 0;
            }
        }

        private void cbLockType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cbVersions.Items.Clear();
            // Clearing cbLockType can raise this event while it has no items, so this guard avoids
            // a map lookup with index -1.
            if (this.cbLockType.Items.Count == 0)
                return;

            LOCK_TYPE_COMBO locktype = _LockTypesMap[this.cbLockType.SelectedIndex];
            string[] sVersions = _LockVersionsMap[locktype];

            foreach (string version in sVersions)
                this.cbVersions.Items.Add(version);

            // Picks the first version, which is "Alle" when that scope is allowed for the chosen
            // type.
            this.cbVersions.SelectedIndex = 0;
            if (this.cbVersions.Items.Count == 1)
                cbVersions.Enabled = false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and the caller sees Abort.
            this.DialogResult = DialogResult.Abort;
        }

        private void btnCheckOut_Click(object sender, EventArgs e)
        {
            if (this.cbLockType.Items.Count == 0)
                return;

            var mappedLockType = _LockTypesMap[this.cbLockType.SelectedIndex];
            // Any selection other than "Aktuelle", including no selection, means all versions.
            // Example: EDIT with "Aktuelle" gives MULTI, and EXCLUSIVE_EDIT with "Alle" gives
            // EXCLUSIVE_ALL_VERSIONS.
            bool bAllVersions = (this.cbVersions.SelectedItem as string) != sVersionThisText;

            UACommon.ArcDocLock.LOCK_TYPE lockType;
            if (mappedLockType == LOCK_TYPE_COMBO.EDIT)
                lockType = bAllVersions ? UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS : UACommon.ArcDocLock.LOCK_TYPE.MULTI;
            else
                lockType = bAllVersions ? UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS : UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE;

            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            // nachschauen ob doch von mir verriegelt
            var loc = UACommon.ArcDocLock.GetLockState(this._sDocUID, conn, this._usercontext.Data.StrKuerzel);
            // A lock the user already holds counts as success without creating a new one.
            bool bResult = Array.Exists(loc, l => l.Kuerzel == this._usercontext.Data.StrKuerzel);

            // bResult now reflects whether LockDocument succeeded.
            if (!bResult) // lock für 'user' anlegen
                bResult = UACommon.ArcDocLock.LockDocument(this._sDocUID, this._usercontext.Data.StrKuerzel, lockType, "HVEXTERN", _sysContext.Data.DBContext.DbType, conn);
            
            if (!bResult) // fehler bei Sperrung
            {
                // welcher user hat eine exklusive Sperre?
                loc = UACommon.ArcDocLock.GetLockState(this._sDocUID, conn, null);
                try
                {
                    if (loc.Length > 0)
                        foreach (UACommon.ArcDocLock.LockState user in loc)
                        {
                            if (lockType == UACommon.ArcDocLock.LOCK_TYPE.MULTI || lockType == UACommon.ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS)
                            {
                                if (user.LockType == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE
                                    || user.LockType == UACommon.ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS)
                                    throw new Exception(
                                        string.Format("Die angeforderte Datei wurde vom Benutzer '{0}' zum exklusiven Bearbeiten ausgecheckt!",
                                        common_cs.CHelpers.GetCombinedUserString(user.Kuerzel, conn)));
                            }
                            else
                            {
                                throw new Exception(string.Format("Die angeforderte Datei wurde vom Benutzer '{0}' zum Bearbeiten ausgecheckt!",
                                    common_cs.CHelpers.GetCombinedUserString(user.Kuerzel, conn)));
                            }
                        }
                    // Reached when no lock exists, or when a MULTI request found no exclusive
                    // holder.
                    throw new Exception("Die angeforderte Datei konnte nicht gesperrt werden!");
                }
                catch (Exception fault)
                {
                    // Every failure message is raised as an exception so that one place shows it,
                    // closes the connection and ends the dialog with Abort.
                    MessageBox.Show(fault.Message, "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    conn.Close();
                    return;
                }
            }
            
            conn.Close();
            // OK means the user now holds a lock on the document, either reused or just created.
            this.DialogResult = DialogResult.OK; // user hat Sperre
        }
    }
}
