/*
 * Builds a WinForms base dialog for a DMS entry (DMS-Auftrag): the user picks a recipient group or
 * user, sees their own Kuerzel and the current Mandant, and can choose a target Mandant. The
 * constructor stores the contexts and calls InitGroupAndUserUnides, which picks a query method by
 * _modul and fills cbxAn with ValueListItems that carry the ReceiveType in DataValue and the group
 * name or Kuerzel in Tag. Toggling the radio buttons refills cbxAn and rebuilds the target Mandant
 * list through InitToolMandant, which reads the selected item back. Derived dialogs fill in the
 * empty virtual hooks and call WriteDMSEntry, which inserts one SYS_DMS_INFO2 row and sets
 * _strDMSUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio.DB;
using Dralalio.UACommonDlg;
using Infragistics.Win;
using Dralalio.Context;
using common_cs;
using UAManagement.Fibu;
using UAManagement.FENSAREX;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Holds the shared recipient and Mandant logic; the virtual methods with empty bodies are the
    /// points where derived dialogs add their own behaviour.
    /// </summary>
    public class DlgVorgangsBase : Form
    {
        #region members

        /// <summary>
        /// The members take their default values, GROUP = 0 and USER = 1, and are stored as ints in
        /// each item's DataValue.
        /// </summary>
        protected enum ReceiveType { GROUP, USER };

        /// <summary>
        /// Empty until WriteDmsEntryUC runs; after that it holds the U_ID of the row just written.
        /// </summary>
        public string StrDMSUID
        {
            get { return _strDMSUID; }
        }

        /// <summary>
        /// _sBetreff is never assigned in this class, so this stays empty unless a derived class
        /// sets it.
        /// </summary>
        public string Betreff
        {
            get { return _sBetreff; }
        }

        // the context
        protected CSystemContext _SystemContext = null;
        /// <summary>
        /// With the parameterless constructor all three contexts stay null; most query and write
        /// methods dereference them without checking.
        /// </summary>
        protected CMandantContext _MandantContext = null;
        protected CUserContext _UserContext = null;

        /// <summary>
        /// Chooses the query path in InitGroupAndUserUnides and is written into the MODUL column of
        /// the entry; for unknown only the placeholder item is listed.
        /// </summary>
        protected UniarchModul _modul = UniarchModul.unknown;
        protected string _strDMSUID = string.Empty;
        protected string _sBetreff = string.Empty;

        /// <summary>
        /// Neither target field is assigned here; both stay null unless a derived class sets them,
        /// and they are exposed through TargetMandantNr and TargetKanzleiNr.
        /// </summary>
        protected int? _nTargetMandant = null;
        protected int? _nTargetKanzlei = null;



        #endregion

        /// <summary>
        /// Builds only the controls: no contexts, no cbxAn handler, and the recipient and Mandant
        /// lists are not filled.
        /// </summary>
        public DlgVorgangsBase()
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        }


        /// <summary>
        /// InitializeComponent has to run first because it creates cbxAn, the radio buttons and
        /// edMandVon, which the following steps use.
        /// </summary>
        public DlgVorgangsBase(CSystemContext SystemContext, CUserContext UserContext, CMandantContext MandantContext, UniarchModul modul)
        {
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);

            _SystemContext = SystemContext;
            _MandantContext = MandantContext;
            _UserContext = UserContext;
            _modul = modul;

            // SelectionChangeCommitted fires only on user selection, so the programmatic
            // selections elsewhere in this class never reach this handler.
            cbxAn.SelectionChangeCommitted += OnCbxAn_SelectionChangeCommitted;

            // add users sorted
            InitGroupAndUserUnides();
            // InitVonMandant is virtual, so a derived override runs here before the derived
            // constructor's body.
            InitVonMandant();
        }

        

        /// <summary>
        /// Rebuilds cbxAn from scratch: the placeholder first, then groups or users depending on
        /// rbGroups, loaded from the query pair that matches _modul, and finally selects index 0.
        /// </summary>
        private void InitGroupAndUserUnides()
        {
            List<string> groups = new List<string>();
            List<string> users = new List<string>();
            cbxAn.Items.Clear();

            int index = -1;

            // The placeholder has DataValue -1 and an empty Tag; InitToolMandant recognises it by
            // its DisplayText.
            cbxAn.Items.AddRange(new object[] { new ValueListItem() { Tag = "", DisplayText = "Auswählen...", DataValue = index } });

            // wv uses the rights-filtered queries; dms and rz list every active group or user.
            if (_modul == UniarchModul.wv)
            {
                // initi now for UD
                if (rbGroups.Checked)
                {
                    groups = GetGroupsUD();
                }
                else
                {
                    users = GetUserUD();
                }
            }
            else if (_modul == UniarchModul.dms || _modul == UniarchModul.rz)
            {
                if (rbGroups.Checked)
                {
                    groups = GetGroupsUC();
                }
                else
                {
                    users = GetUserUC();
                }
            }

            if (rbGroups.Checked)
            {
                foreach (string gName in groups)
                {
                    AddComboItem(gName, gName, Resource1.icon19, HAlign.Left, HAlign.Left, ReceiveType.GROUP, cbxAn);
                }
            }
            else
            {
                foreach (string userName in users)
                {
                    // User entries come in as "NAME;KUERZEL"; for example "Name;ABC" is shown as
                    // "Name (ABC)" and tagged "ABC". A name that contains ';' would shift the
                    // fields.
                    string[] arr = userName.Split(';');

                    // direkt abändern. alles andere wäre nur unnötiger Aufwand
                    string vlItem = string.Format("{0} ({1})", arr[0], arr[1]);
                    AddComboItem(vlItem, arr[1], Resource1.icon19, HAlign.Left, HAlign.Left, ReceiveType.USER, cbxAn);
                }
            }

            // user standardwert
            cbxAn.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike AddComboItem, DataValue here is the name string rather than a ReceiveType int,
        /// and Tag is empty.
        /// </summary>
        protected void AddSeperatorItem(string strName, System.Drawing.Image image, ComboBox cb)
        {
            //add seperator item
            ValueListItem vItem = new ValueListItem();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.Image = image;

            vItem.Appearance = appearance;
            vItem.DataValue = strName;
            vItem.DisplayText = strName;
            vItem.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            vItem.Appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
            vItem.Tag = "";

            cb.Items.AddRange(new object[] { vItem });

        }

        /// <summary>
        /// SetSelectedRecipient and InitToolMandant read DataValue as the int ReceiveType and Tag
        /// as the lookup key.
        /// </summary>
        protected void AddComboItem(string strName, string strKuerzel, Bitmap bitmap, HAlign TextHAlign, HAlign ImageHAlign, ReceiveType type, ComboBox cb)
        {
            ValueListItem vItem = new ValueListItem();

            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.Image = bitmap;

            vItem.Appearance = appearance;
            vItem.DataValue = (int)type;
            vItem.DisplayText = strName;
            vItem.Appearance.TextHAlign = TextHAlign;
            vItem.Appearance.ImageHAlign = ImageHAlign;
            vItem.Tag = strKuerzel;

            cb.Items.Add(vItem);
        }

        #region query groups and users

        /// <summary>
        /// Returns the names of active groups with GROUPTYPE 1 that have both SCHREIBEN and LESEN
        /// rights on the current Mandant's invoice ARO. The list is empty when either context is
        /// null. The query count is one plus one per group.
        /// </summary>
        private List<string> GetGroupsUD()
        {
            List<string> lstUniGroups = new List<string>();
            if (_SystemContext != null)
            {
                OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
                // The ODBC placeholders "?" used below are bound by position, so the order of
                // AddWithValue calls must match the order of the "?" marks; the empty parameter
                // names are ignored.
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM GRUPPE where INAKTIV=0 and GROUPTYPE=1", conn);

                DataTable GRUPPE = QuerySQL(cmd, "GRUPPE");
                conn.Close();

                if (_MandantContext != null)
                {
                    foreach (DataRow dRow in GRUPPE.Rows)
                    {
                        string strAro;

                        // KanzleiModus decides the ARO prefix. Example: Mandant 42 outside Kanzlei
                        // mode with another Fibu gives "MANDANTEN:00000042:RECHNUNGEN".
                        if (_MandantContext.Data.KanzleiModus)
                        {
                            strAro = "KANZLEI";
                        }
                        else
                        {
                            strAro = "MANDANTEN";
                        }

                        string sMandNr = _MandantContext.Data.MandantNr.ToString("00000000");
                        // The connection was closed above; DataAdapter.Fill in QuerySQL opens a
                        // closed connection and closes it again, so the reused cmd still works.
                        cmd.Parameters.Clear();
                        if (_SystemContext.Data.Fibu == FIBU.FIBU_ED)
                        {
                            cmd.CommandText = "SELECT * FROM GRUPPENRECHTE WHERE NAME=? AND (ARO=? OR ARO=?)" +
                            " AND SCHREIBEN='J' AND LESEN='J'";
                            cmd.Parameters.AddWithValue("", dRow["NAME"].ToString());
                            // In the format string {1} is the ARO prefix and {0} the eight-digit
                            // number; FIBU_ED accepts rights on either incoming or outgoing
                            // invoices.
                            cmd.Parameters.AddWithValue("", string.Format("{1}:{0}:EINGANGSRECHNUNGEN", sMandNr, strAro));
                            cmd.Parameters.AddWithValue("", string.Format("{1}:{0}:AUSGANGSRECHNUNGEN", sMandNr, strAro));
                        }
                        else
                        {
                            cmd.CommandText = "SELECT * FROM GRUPPENRECHTE WHERE NAME=? AND ARO=?" +
                            " AND SCHREIBEN='J' AND LESEN='J'";
                            cmd.Parameters.AddWithValue("", dRow["NAME"].ToString());
                            cmd.Parameters.AddWithValue("", string.Format("{1}:{0}:RECHNUNGEN", sMandNr, strAro));
                        }

                        DataTable GPRBEN = QuerySQL(cmd, "GRPBEN");

                        // These two group names are left out even when they have matching rights.
                        if (GPRBEN.Rows.Count > 0 && dRow["NAME"].ToString() != "Original-Leser" && dRow["NAME"].ToString() != "Archivierte Jobs")
                            lstUniGroups.Add(dRow["NAME"].ToString());
                    }

                }

            }

            return lstUniGroups;
        }

        /// <summary>
        /// Lists every active GROUPTYPE 1 group with no rights filter, reading from the same
        /// ConnStrUD database.
        /// </summary>
        private List<string> GetGroupsUC()
        {
            // group dialog
            List<string> lstUniGroups = new List<string>();
            if (_SystemContext != null)
            {
                OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM GRUPPE where INAKTIV=0 and GROUPTYPE=1", conn);

                DataTable GRUPPE = QuerySQL(cmd, "GRUPPE");
                conn.Close();


                if (_SystemContext != null)
                {
                    foreach (DataRow dRow in GRUPPE.Rows)
                    {
                        lstUniGroups.Add(dRow["NAME"].ToString());
                    }
                }
            }


            return lstUniGroups;
        }

        /// <summary>
        /// For each active user in name order, checks each group membership from GRPBEN and adds
        /// "NAME;KUERZEL" once if any group has read and write rights on the invoice ARO. Both
        /// _SystemContext and _MandantContext must be non-null.
        /// </summary>
        private List<string> GetUserUD()
        {
            List<string> lstUniGroups = new List<string>();

            // user dialog

            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conn.Open();
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER where INAKTIV=0 ORDER BY NAME ", conn);
            DataTable BENUTZER = QuerySQL(cmd, "BENUTZER");
            conn.Close();

            if (_SystemContext != null)
            {
                foreach (DataRow dRow in BENUTZER.Rows)
                {
                    string strName = dRow["NAME"].ToString();
                    string strKuerzel = dRow["KUERZEL"].ToString();

                    // Show depended on user rights 
                    cmd.Parameters.Clear();
                    // cmd is reused for every sub-query; Parameters.Clear before each new
                    // CommandText keeps the positional bindings from piling up.
                    cmd.CommandText = "SELECT * FROM GRPBEN WHERE BENKUERZEL=?";
                    cmd.Parameters.AddWithValue("", strKuerzel);
                    DataTable GRPBEN = QuerySQL(cmd, "GRPBEN");
                    foreach (DataRow dRow2 in GRPBEN.Rows)
                    {
                        string strAro;

                        // Like GetGroupsUD, but the rights are checked on the user's membership
                        // group name GRPNAME rather than on the row name.
                        if (_MandantContext.Data.KanzleiModus)
                        {
                            strAro = "KANZLEI";
                        }
                        else
                        {
                            strAro = "MANDANTEN";
                        }

                        string sMandNr = _MandantContext.Data.MandantNr.ToString("00000000");
                        cmd.Parameters.Clear();
                        if (_SystemContext.Data.Fibu == FIBU.FIBU_ED)
                        {
                            cmd.CommandText = "SELECT * FROM GRUPPENRECHTE WHERE NAME=? AND (ARO=? OR ARO=?)" +
                            " AND SCHREIBEN='J' AND LESEN='J'";
                            cmd.Parameters.AddWithValue("", dRow2["GRPNAME"].ToString());
                            cmd.Parameters.AddWithValue("", string.Format("{1}:{0}:EINGANGSRECHNUNGEN", sMandNr, strAro));
                            cmd.Parameters.AddWithValue("", string.Format("{1}:{0}:AUSGANGSRECHNUNGEN", sMandNr, strAro));
                        }
                        else
                        {
                            cmd.CommandText = "SELECT * FROM GRUPPENRECHTE WHERE NAME=? AND ARO=?" +
                            " AND SCHREIBEN='J' AND LESEN='J'";
                            cmd.Parameters.AddWithValue("", dRow2["GRPNAME"].ToString());
                            cmd.Parameters.AddWithValue("", string.Format("{1}:{0}:RECHNUNGEN", sMandNr, strAro));
                        }


                        DataTable GRPBEN_R = QuerySQL(cmd, "GRUPPENRECHTE");
                        // The Contains check stops a user from being added again when several of
                        // their groups qualify.
                        if (GRPBEN_R.Rows.Count > 0)
                            if (!lstUniGroups.Contains(strName + ";" + strKuerzel))
                                lstUniGroups.Add(strName + ";" + strKuerzel);
                    }
                }

            }



            return lstUniGroups;
        }

        /// <summary>
        /// Returns every active user as "NAME;KUERZEL" in name order, with no rights filter; only
        /// exact duplicate pairs are skipped.
        /// </summary>
        private List<string> GetUserUC()
        {
            List<string> lstUniGroups = new List<string>();

            // user dialog

            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conn.Open();
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER where INAKTIV=0 ORDER BY NAME", conn);
            DataTable BENUTZER = QuerySQL(cmd, "BENUTZER");
            conn.Close();

            if (_SystemContext != null)
            {
                foreach (DataRow dRow in BENUTZER.Rows)
                {
                    string strName = dRow["NAME"].ToString();
                    string strKuerzel = dRow["KUERZEL"].ToString();

                    if (!lstUniGroups.Contains(strName + ";" + strKuerzel))
                        lstUniGroups.Add(strName + ";" + strKuerzel);
                }

            }

            return lstUniGroups;

        }


        #endregion


        /// <summary>
        /// Runs the command into a new DataTable named tableName. The name labels the table and
        /// does not affect the query. Any failure is rethrown as ApplicationException with the
        /// original exception's text added to the message, not as an inner exception.
        /// </summary>
        internal DataTable QuerySQL(OdbcCommand cmd, string tableName)
        {
            OdbcDataAdapter adapter = new OdbcDataAdapter(cmd);
            DataTable dtDaten = new DataTable(tableName);
            try
            {
                adapter.Fill(dtDaten);
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException("Kann adapter.Fill nicht durchführen (DataAdapter)" + ex.ToString());
            }

            return dtDaten;
        }


        /// <summary>
        /// Shows the sender as "[Kuerzel] - UserName" in the disabled txtVon; without a user
        /// context the field stays empty.
        /// </summary>
        private void DlgVorgangsBase_Load(object sender, EventArgs e)
        {
            if (_UserContext != null)
            {
                txtVon.Text = "[" + _UserContext.Data.StrKuerzel + "] - " + _UserContext.Data.StrUserName;
            }

        }

        #region properties

        public int? TargetMandantNr
        {
            get { return _nTargetMandant; }
        }

        public int? TargetKanzleiNr
        {
            get { return _nTargetKanzlei; }
        }

        #endregion

        /// <summary>
        /// Always writes for the Mandant of _MandantContext, converted to int, and passes every
        /// other argument through unchanged.
        /// </summary>
        protected int WriteDMSEntry(string strBetreff, string strVon, object strAn, string strFolderUID,
                DateTime dtFaelligAm, bool bWichtig, bool bAnfrage, int nEmpfaengerArt,
                int nKanzlei, int nBetriebNr, string sZielARO, string sInfo, DateTime dtUm)
        {
            // bis wir einen Kanzlei Mandanten aussuchen können
            int nMandNr = Convert.ToInt32(_MandantContext.Data.MandantNr);
            return WriteDmsEntryUC(strBetreff, strVon, strAn, strFolderUID,
                dtFaelligAm, bWichtig, bAnfrage, nEmpfaengerArt,
                nKanzlei, nBetriebNr, sZielARO, sInfo, dtUm, nMandNr);
        }

        /// <summary>
        /// Opens its own connection, builds one new SYS_DMS_INFO2 row in a fresh typed dataset and
        /// inserts it with the table adapter. It returns 0 when it finishes, and errors propagate
        /// as exceptions. As a side effect it overwrites _strDMSUID.
        /// </summary>
        protected int WriteDmsEntryUC(string strBetreff, string strVon, object strAn, string strFolderUID,
                DateTime dtFaelligAm, bool bWichtig, bool bAnfrage, int nEmpfaengerArt,
                int nKanzlei, int nBetriebNr, string sZielARO, string sInfo, DateTime dtUm, int nMandNr)
        {
            OdbcConnection Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            Connection.Open();
            DsDMS ds = new DsDMS();

            DsDMSTableAdapters.SYS_DMS_INFO2TableAdapter daDms = new DsDMSTableAdapters.SYS_DMS_INFO2TableAdapter();
            daDms.Connection = Connection;

            // DMS Eintrag für den Empfänger hinzufügen
            DsDMS.SYS_DMS_INFO2Row dmsRowEmpf = ds.SYS_DMS_INFO2.NewSYS_DMS_INFO2Row();

            // The recipient is stored as strAn.ToString(), so callers may pass a group name, a
            // Kuerzel or another object.
            dmsRowEmpf.AN = strAn.ToString();
            dmsRowEmpf.ANSICHT = "0";
            // A request (bAnfrage) is marked FIX "1"; otherwise "0".
            if (bAnfrage)
                dmsRowEmpf.FIX = "1";
            else
                dmsRowEmpf.FIX = "0";

            dmsRowEmpf.ARO = sZielARO;
            dmsRowEmpf.ART = 0;
            dmsRowEmpf.BETREFF = strBetreff;
            dmsRowEmpf.EMPFAENGER_ART = nEmpfaengerArt;
            dmsRowEmpf.ERSTELLER = strVon;
            dmsRowEmpf.ERSTELLT = DateTime.Now;
            // Combines the calendar date of dtFaelligAm with the hour, minute and second of dtUm;
            // milliseconds are dropped.
            DateTime dt2 = new DateTime(dtFaelligAm.Year, dtFaelligAm.Month, dtFaelligAm.Day, dtUm.Hour, dtUm.Minute, dtUm.Second);
            // The sentinel date leaves FAELLIG unset. The comparison is exact, so a sentinel that
            // carries a time of day is treated as a real due date.
            if (!dtFaelligAm.Equals(new DateTime(1900, 1, 1)))
                dmsRowEmpf.FAELLIG = dt2;
            dmsRowEmpf.FOLDER_ID = strFolderUID;
            dmsRowEmpf.INFO = sInfo;
            // LETZTE_AENDERUNG receives the raw dtFaelligAm, including the sentinel value, not the
            // current time.
            dmsRowEmpf.LETZTE_AENDERUNG = dtFaelligAm;
            dmsRowEmpf.MANDANTENNR = nMandNr;
            // fehler im Code: if (nKanzlei > 0) stand da, nun nur noch bei gleichen Mandantennummern
            int nTmpKanzlei = nKanzlei == nMandNr ? nKanzlei : 0;
            MandantInfo objRemoteMandantInfo = Mandant.GetById(nMandNr, nTmpKanzlei, (int)_SystemContext.Data.Fibu, Connection);
            // If the lookup returns null or reports an Error, MANDANTNAME is stored as an empty
            // string.
            if (objRemoteMandantInfo != null && objRemoteMandantInfo.Error == null)
                dmsRowEmpf.MANDANTNAME = objRemoteMandantInfo.BESCHR;
            else
                dmsRowEmpf.MANDANTNAME = "";
            dmsRowEmpf.MODUL = (int)_modul;
            dmsRowEmpf.NEU = 0;

            // A new Guid with its dashes removed, upper-cased, giving 32 hex characters; it is set
            // before the insert.
            _strDMSUID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            dmsRowEmpf.U_ID = _strDMSUID;
            dmsRowEmpf.VERLAUF = "";
            dmsRowEmpf.VERSION = 0;
            dmsRowEmpf.WICHTIGKEIT = 0;
            // KANZLEI stores the unmodified nKanzlei, not the value adjusted for the lookup.
            dmsRowEmpf.KANZLEI = nKanzlei;
            dmsRowEmpf.BETRIEBNR = nBetriebNr;

            ds.SYS_DMS_INFO2.AddSYS_DMS_INFO2Row(dmsRowEmpf);

            // The row is in the Added state, so Update issues an insert.
            daDms.Update(ds.SYS_DMS_INFO2);

            Connection.Close();

            return 0;
        }

        /// <summary>
        /// Switches the radio buttons and selects the item whose Tag equals sId (case-sensitive)
        /// and whose DataValue matches IdType. It returns false and leaves the current selection
        /// when nothing matches.
        /// </summary>
        protected bool SetSelectedRecipient(string sId, ReceiveType IdType)
        {
            // re-init to select groups or users
            if (IdType == ReceiveType.GROUP)
            {
                // When the check state actually changes, rbGroups_CheckedChanged refills cbxAn for
                // the new type before the search below; when it is already set, nothing is
                // reloaded.
                rbGroups.Checked = true;
            }
            else
            {
                // Both radio buttons sit directly on the form and auto-check, so this unchecks
                // rbGroups, and the refill again runs through rbGroups_CheckedChanged.
                rbUsers.Checked = true;
            }

            // select user or group
            ValueListItem vlItem = cbxAn.Items.Cast<ValueListItem>().Where(item => item.Tag != null && string.Equals(item.Tag.ToString(), sId) && (int)item.DataValue == (int)IdType).FirstOrDefault();
            if (vlItem != null)
            {
                // Setting SelectedItem from code does not raise SelectionChangeCommitted, so
                // OnCbxAn_SelectionChangeCommitted is not called here.
                cbxAn.SelectedItem = vlItem;
            }

            return vlItem != null;
        }

        /// <summary>
        /// Enum.Parse on "0" or "1" gives GROUP or USER. Other numbers parse to an undefined value
        /// without error, are treated like USER for the radio buttons, match no item, and so return
        /// false.
        /// </summary>
        protected bool SetSelectedRecipient(string sId, int nIdType)
        {
            return SetSelectedRecipient(sId, (ReceiveType)Enum.Parse(typeof(ReceiveType), nIdType.ToString()));
        }

        #region choose mandant for target
        // Ziel Mandant aktuellen
        protected virtual void InitVonMandant()
        {
            if (_MandantContext != null && _MandantContext.Data.MandantNr != -1)
            {
                edMandVon.Text = GetMandBeschr(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.BESCHR);
            }
            else
            {
                edMandVon.Text = "";
            }
        }

        /// <summary>
        /// Rebuilds cmbMandSelect for the recipient selected in cbxAn. It stops early for the
        /// placeholder. If the current user or the chosen user has MBF &gt; 0, it only selects
        /// index 0. Otherwise it lists the Kanzlei-0 Mandanten the user, or any member of the
        /// group, has MANDANTENRECHTE for.
        /// </summary>
        protected virtual void InitToolMandant()
        {
            // Skipped in the designer, where no context exists to query.
            if (this.DesignMode) { }
            else
            {
                
                // aktueller user, aktuelle fibu
                cmbMandSelect.Items.Clear();
                
                // The placeholder leaves the list empty; no connection is opened.
                if (string.Equals((cbxAn.SelectedItem as ValueListItem).DisplayText, "Auswählen..."))
                {
                    return;
                }
                // The casts rely on the DataValue and Tag layout written by AddComboItem.
                var receiveType = (ReceiveType)(cbxAn.SelectedItem as ValueListItem).DataValue;
                var data = (string)((cbxAn.SelectedItem as ValueListItem).Tag);

                // Treuhand Mandanten
                using (OdbcConnection Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    try
                    {
                        Connection.Open();
                        string query = string.Empty;
                        OdbcCommand cmd = null;

                        AddFirstMandItem();

                        // Selecting index 0 needs AddFirstMandItem to have added an entry; with an
                        // empty list the resulting exception is caught below and shown as the
                        // error message.
                        if (_UserContext.Data.UsrInfo.MBF > 0)
                        {
                            cmbMandSelect.SelectedIndex = 0;
                        }
                        else
                        {
                            // The chosen user's info is loaded from the database by Kuerzel, so
                            // their own MBF flag decides the list.
                            if (receiveType == ReceiveType.USER)
                            {
                                // Userinfo von UD neu holen, weil´r der mandant für diese Aktion sein könnte
                                UserInfo usrInfo = UAManagement.FENSAREX.User.GetById(data, Connection);

                                if (usrInfo.MBF > 0)
                                {
                                    cmbMandSelect.SelectedIndex = 0;
                                    // Returning inside the using block still disposes the
                                    // connection; SelectMandAfterInit is not called on either MBF
                                    // path.
                                    return;
                                }
                                else
                                {
                                    // Positional parameters in order: Fibu, Kanzlei fixed at 0,
                                    // user Kuerzel.
                                    query = @"select MANDANTENNR, BESCHR from MANDANTEN
join MANDANTENRECHTE ON MANDANTENRECHTE.MANDANT = MANDANTEN.MANDANTENNR 
where MANDANTEN.FIBU = ? AND MANDANTEN.KANZLEI= ?
AND MANDANTENRECHTE.FIBU=MANDANTEN.FIBU 
AND MANDANTENRECHTE.KANZLEI=MANDANTEN.KANZLEI 
AND MANDANTENRECHTE.KUERZEL = ?
order by MANDANTEN.MANDANTENNR";
                                    cmd = new OdbcCommand(query, Connection);
                                    cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                                    cmd.Parameters.AddWithValue("", 0);
                                    cmd.Parameters.AddWithValue("", data);
                                }
                            }
                            else
                            {
                                // DISTINCT merges Mandanten that several group members have rights
                                // for; the parameters are the group name, then Fibu.
                                query = @"select distinct  MANDANTEN.MANDANTENNR, MANDANTEN.BESCHR 
from MANDANTEN 
inner join MANDANTENRECHTE on (MANDANTEN.MANDANTENNR = MANDANTENRECHTE.MANDANT and MANDANTEN.KANZLEI = MANDANTENRECHTE.KANZLEI)
inner join GRPBEN on (GRPBEN.BENKUERZEL = MANDANTENRECHTE.KUERZEL)
where 
GRPBEN.GRPNAME = ?
and MANDANTEN.FIBU = ? 
and MANDANTEN.KANZLEI = 0
order by MANDANTENNR";

                                cmd = new OdbcCommand(query, Connection);
                                cmd.Parameters.AddWithValue("", data);
                                cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                            }

                            using (var reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // Passes Kanzlei 0 to GetMandBeschr, so these entries never
                                    // get the " (K)" suffix.
                                    string mandName = GetMandBeschr(Convert.ToInt32(reader["MANDANTENNR"].ToString()), 0, reader["BESCHR"].ToString());
                                    cmbMandSelect.Items.Add(mandName);
                                }
                            }
                            // The hook runs only after the query results have been added.
                            SelectMandAfterInit();
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while building the list, including open or query errors,
                        // ends in this one message box instead of an exception.
                        MessageBox.Show("Es ist ein Problem beim Bilden der Mandantenliste aufgetreten.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                
            }
        }

        /// <summary>
        /// Empty hook called after the target list is filled, so derived dialogs can preselect an
        /// entry.
        /// </summary>
        protected virtual void SelectMandAfterInit()
        {
            
        }

        /// <summary>
        /// Example: (42, 0, "Name") gives "00042 - Name", and (42, 3, "Name") gives "00042 - Name
        /// (K)". Numbers above 99999 keep all their digits.
        /// </summary>
        protected string GetMandBeschr(int nMandNr, int nKanzlei, string sBeschr)
        {
            string sK = nKanzlei > 0 ? " (K)" : "";

            return string.Format("{0:00000} - {1}{2}", nMandNr, sBeschr, sK);
        }

        /// <summary>
        /// Empty hook that runs before the query results are added; derived dialogs put their
        /// leading entry here, which the MBF paths select as index 0.
        /// </summary>
        protected virtual void AddFirstMandItem()
        {
        }

        #endregion


        /// <summary>
        /// Empty hook wired in the constructor; it runs only when the user commits a recipient
        /// choice.
        /// </summary>
        protected virtual void OnCbxAn_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty hook wired in InitializeComponent; it also fires when the list is cleared or set
        /// from code.
        /// </summary>
        protected virtual void OnMandSelect_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// CheckedChanged fires on both checking and unchecking, so this one handler refills the
        /// recipients and Mandanten whichever radio button is clicked.
        /// </summary>
        private void rbGroups_CheckedChanged(object sender, EventArgs e)
        {
            InitGroupAndUserUnides();
            InitToolMandant();
        }

        /// <summary>
        /// Left empty; switching to users is handled when rbGroups becomes unchecked.
        /// </summary>
        private void rbUsers_CheckedChanged(object sender, EventArgs e)
        {

        }

        #region designer

        /// <summary>
        /// The controls are protected so that derived dialogs can read and extend them.
        /// </summary>
        protected System.Windows.Forms.ComboBox cbxAn;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor txtVon;
        protected Infragistics.Win.Misc.UltraLabel lblAn;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel1;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edMandVon;
        protected Infragistics.Win.Misc.UltraLabel lAnMandant;
        protected common_cs.NoWheelComboBox cmbMandSelect;
        protected Infragistics.Win.Misc.UltraLabel lVonMandant;
        protected System.Windows.Forms.RadioButton rbGroups;
        protected System.Windows.Forms.RadioButton rbUsers;

        /// <summary>
        /// No component ever assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The design-time "Auswählen..." string item in cbxAn is a plain string and is replaced
        /// when InitGroupAndUserUnides clears the list. rbGroups is checked before its handler is
        /// attached, so no refill runs here, and the first fill lists groups.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxAn = new System.Windows.Forms.ComboBox();
            this.txtVon = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblAn = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.edMandVon = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lAnMandant = new Infragistics.Win.Misc.UltraLabel();
            this.cmbMandSelect = new common_cs.NoWheelComboBox();
            this.lVonMandant = new Infragistics.Win.Misc.UltraLabel();
            this.rbGroups = new System.Windows.Forms.RadioButton();
            this.rbUsers = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxAn
            // 
            this.cbxAn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAn.Items.AddRange(new object[] {
            "Auswählen..."});
            this.cbxAn.Location = new System.Drawing.Point(197, 32);
            this.cbxAn.Name = "cbxAn";
            this.cbxAn.Size = new System.Drawing.Size(170, 21);
            this.cbxAn.TabIndex = 42;
            // 
            // txtVon
            // 
            this.txtVon.AutoSize = false;
            this.txtVon.Enabled = false;
            this.txtVon.Location = new System.Drawing.Point(11, 32);
            this.txtVon.Name = "txtVon";
            this.txtVon.Size = new System.Drawing.Size(170, 21);
            this.txtVon.TabIndex = 41;
            // 
            // lblAn
            // 
            this.lblAn.Location = new System.Drawing.Point(198, 12);
            this.lblAn.Name = "lblAn";
            this.lblAn.Size = new System.Drawing.Size(109, 15);
            this.lblAn.TabIndex = 44;
            this.lblAn.Text = "An :";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(9, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(110, 17);
            this.ultraLabel1.TabIndex = 43;
            this.ultraLabel1.Text = "Von :";
            // 
            // edMandVon
            // 
            this.edMandVon.AutoSize = false;
            this.edMandVon.Location = new System.Drawing.Point(12, 77);
            this.edMandVon.Name = "edMandVon";
            this.edMandVon.ReadOnly = true;
            this.edMandVon.Size = new System.Drawing.Size(170, 21);
            this.edMandVon.TabIndex = 78;
            // 
            // lAnMandant
            // 
            this.lAnMandant.Location = new System.Drawing.Point(201, 59);
            this.lAnMandant.Name = "lAnMandant";
            this.lAnMandant.Size = new System.Drawing.Size(100, 16);
            this.lAnMandant.TabIndex = 77;
            this.lAnMandant.Text = "Zielmandant :";
            // 
            // cmbMandSelect
            // 
            this.cmbMandSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMandSelect.FormattingEnabled = true;
            this.cmbMandSelect.Location = new System.Drawing.Point(198, 77);
            this.cmbMandSelect.Name = "cmbMandSelect";
            this.cmbMandSelect.Size = new System.Drawing.Size(168, 21);
            this.cmbMandSelect.TabIndex = 75;
            this.cmbMandSelect.SelectedIndexChanged += new System.EventHandler(this.OnMandSelect_SelectedIndexChanged);
            // 
            // lVonMandant
            // 
            this.lVonMandant.Location = new System.Drawing.Point(12, 59);
            this.lVonMandant.Name = "lVonMandant";
            this.lVonMandant.Size = new System.Drawing.Size(122, 16);
            this.lVonMandant.TabIndex = 76;
            this.lVonMandant.Text = "Aktueller Mandant :";
            // 
            // rbGroups
            // 
            this.rbGroups.AutoSize = true;
            this.rbGroups.Checked = true;
            this.rbGroups.Location = new System.Drawing.Point(227, 9);
            this.rbGroups.Name = "rbGroups";
            this.rbGroups.Size = new System.Drawing.Size(60, 17);
            this.rbGroups.TabIndex = 79;
            this.rbGroups.TabStop = true;
            this.rbGroups.Text = "Gruppe";
            this.rbGroups.UseVisualStyleBackColor = true;
            this.rbGroups.CheckedChanged += new System.EventHandler(this.rbGroups_CheckedChanged);
            // 
            // rbUsers
            // 
            this.rbUsers.AutoSize = true;
            this.rbUsers.Location = new System.Drawing.Point(297, 9);
            this.rbUsers.Name = "rbUsers";
            this.rbUsers.Size = new System.Drawing.Size(67, 17);
            this.rbUsers.TabIndex = 80;
            this.rbUsers.Text = "Benutzer";
            this.rbUsers.UseVisualStyleBackColor = true;
            this.rbUsers.CheckedChanged += new System.EventHandler(this.rbUsers_CheckedChanged);
            // 
            // DlgVorgangsBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(388, 509);
            this.Controls.Add(this.rbUsers);
            this.Controls.Add(this.rbGroups);
            this.Controls.Add(this.edMandVon);
            this.Controls.Add(this.lAnMandant);
            this.Controls.Add(this.cmbMandSelect);
            this.Controls.Add(this.lVonMandant);
            this.Controls.Add(this.lblAn);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.cbxAn);
            this.Controls.Add(this.txtVon);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgVorgangsBase";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DMS-Auftrag";
            this.Load += new System.EventHandler(this.DlgVorgangsBase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
