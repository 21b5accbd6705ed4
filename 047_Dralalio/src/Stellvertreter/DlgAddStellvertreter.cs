/*
 * Lets the represented user, given by an abbreviation, create or edit one deputy entry: a deputy
 * user or group, a description and a time range. The constructor loads all users and that user's
 * client rights, preselects any entry passed in and hooks the timeline so range changes rebuild
 * the candidate users. The type combo decides whether users or groups fill the deputy combo. On
 * save the input is checked for missing fields, overlapping ranges, past ranges and differing
 * global and client rights, and for deputizations that already involve the user. Only then is it
 * copied into the entry callers read through StellvertreterInfo, and each failed step keeps the
 * dialog open.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Infragistics.Win;
using UAManagement.FENSAREX;
using UAManagement.Fibu;
using Dralalio.Context;
using System.Collections.Generic;

namespace Dralalio.Stellvertreter
{
    public partial class DlgAddStellvertreter : Form
    {
        /// <summary>
        /// Connection used for every lookup in this form. It comes from the caller, and this class
        /// never opens or closes it.
        /// </summary>
        private System.Data.Odbc.OdbcConnection m_con = null;
        /// <summary>
        /// Entry being edited, or null for a new one. btnSave_Click creates it when null and fills
        /// it; this class never writes it to the database.
        /// </summary>
        private CStellvertreterInfo m_svi = null;
        public CStellvertreterInfo StellvertreterInfo
        {
            get { return m_svi; }
        }
        /// <summary>
        /// Abbreviation of the represented user. It is left out of the candidate users and becomes
        /// KUERZEL of the saved entry.
        /// </summary>
        private string m_sKuerzel = string.Empty;
        /// <summary>
        /// Existing entries that the chosen range is tested against for overlap; the entry equal to
        /// m_svi is skipped. The save loop enumerates it, so it must not be null when saving.
        /// </summary>
        private CStellvertreterInfo[] m_stellvertreterInfos = null;
        private FIBU _fibu = FIBU.DATEV;
        /// <summary>
        /// Client rights of the represented user, loaded once in the constructor; CheckRights
        /// measures every candidate against this list.
        /// </summary>
        private List<MandatBasisInfo> m_lstCurrentUserRights =null;
        /// <summary>
        /// All users, loaded once so RefreshUserCombo can filter without querying users again.
        /// </summary>
        private UserInfos m_userInfos = null;
        private UserInfo m_curUser = null;

        public DlgAddStellvertreter(string sKuerzel, FIBU fibu, CStellvertreterInfo svi, CStellvertreterInfo[] stellvertreterInfos, System.Data.Odbc.OdbcConnection con)
        {
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_sKuerzel = sKuerzel;
            _fibu = fibu;
            m_svi = svi;
            m_stellvertreterInfos = stellvertreterInfos;
            m_con = con;
            m_userInfos = User.GetAll(m_con);
            // First throws if no loaded user has exactly this abbreviation (case-sensitive), so it
            // must belong to an existing user.
            m_curUser = m_userInfos.Result.Where(c => c.KUERZEL.Equals(m_sKuerzel)).First();


            // An edited entry preselects its description, type and deputy; a new entry starts with
            // the user type.
            if (svi != null)
            {
                cbDescription.Text = svi.Description;
                switch (m_svi.StellvertreterTyp)
                {
                    case StellvertreterTypes.BENUTZER:
                        cbeTyp.SelectedIndex = 0;
                        // Selects only if the combo already holds a user with that abbreviation;
                        // otherwise the selection is left unchanged.
                        SetSelectedUsrCombo(m_svi.StellvertreterIdentifier);

                        break;
                    case StellvertreterTypes.GRUPPE:
                        cbeTyp.SelectedIndex = 1;

                        // Groups are matched by NAME, the value saved as StellvertreterIdentifier
                        // for a group.
                        foreach (var item in cbeStellvertreter.Items)
                        {
                            var grpInfo = (GruppenInfo)item.ListObject;
                            if (m_svi.StellvertreterIdentifier.Equals(grpInfo.NAME))
                            {
                                cbeStellvertreter.SelectedItem = item;
                                break;
                            }
                        }


                        break;
                }
            }
            else
                cbeTyp.SelectedIndex = 0;
            // Attached only after a type has been selected, because the handler reads
            // cbeTyp.SelectedItem.DataValue and needs a selection.
            timeLineCtrl1.ValueChanged += new EventHandler<EventArgs>(timeLineCtrl1_ValueChanged);

            // An edited entry reopens on its stored range; a new one hands nulls to the timeline.
            if (m_svi != null)
                timeLineCtrl1.Initialize(m_svi.BeginDateTime, m_svi.EndDateTime);
            else
                timeLineCtrl1.Initialize(null, null);

            m_lstCurrentUserRights = new List<MandatBasisInfo>();
            var currUserRights = Mandant.GetByFibuUser(sKuerzel, (int)_fibu, m_con);
            // On an error or a null result the list stays empty, so CheckRights then reports no
            // uncovered clients for any candidate.
            if (currUserRights.Error == null && currUserRights.Result != null)
                m_lstCurrentUserRights.AddRange(currUserRights.Result);
        }

        /// <summary>
        /// Linear search over the combo items by KUERZEL. It stops at the first match, and with no
        /// match the selection stays as it was.
        /// </summary>
        private void SetSelectedUsrCombo(string sToSelect)
        {
            foreach (var item in cbeStellvertreter.Items)
            {
                var usrInfo = (UserInfo)item.ListObject;
                if(sToSelect.Equals(usrInfo.KUERZEL))
                {
                    cbeStellvertreter.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Which users are offered depends on the range (who is represented or deputized in it), so
        /// a range change rebuilds the user list. The group list does not depend on the range and
        /// is left alone.
        /// </summary>
        private void timeLineCtrl1_ValueChanged(object sender, EventArgs e)
        {
            StellvertreterTypes selType = (StellvertreterTypes)cbeTyp.SelectedItem.DataValue;
            if (selType == StellvertreterTypes.BENUTZER)
                RefreshUserCombo();
        }

        private List<MandatBasisInfo> GetMandatenrechte(string sKuerzel)
        {
            var lstMandatenrechte = new List<MandatBasisInfo>();
            System.Data.Odbc.OdbcCommand comm = new System.Data.Odbc.OdbcCommand("", m_con);
            comm.CommandText = @"SELECT KUERZEL, MANDANT, BESCHR, MANDANTENRECHTE.KANZLEI from MANDANTENRECHTE
left join MANDANTEN
on MANDANT=MANDANTENNR and MANDANTEN.FIBU= MANDANTENRECHTE.FIBU
where KUERZEL=? and MANDANTENRECHTE.FIBU=?";
            comm.Parameters.AddWithValue("", sKuerzel);
            comm.Parameters.AddWithValue("", (int)_fibu);
            var reader = comm.ExecuteReader();
            while (reader.Read())
            {
                var miBase = new MandatBasisInfo();
                miBase.BESCHR = reader["BESCHR"].ToString();
                miBase.FIBU = (int)_fibu;
                miBase.KANZLEI = (int)reader["KANZLEI"];
                miBase.MANDANTENNR = (int)reader["MANDANT"];
                lstMandatenrechte.Add(miBase);
            }
            if (reader != null && !reader.IsClosed)
                reader.Close();

            return lstMandatenrechte;
        }

        /// <summary>
        /// Runs the checks in order and returns at the first one that fails. Only when all pass is
        /// m_svi filled, so a caller sees a changed entry only after a successful save.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string sErrMessage = string.Empty;
            // Missing fields are gathered into one message, one line each, so the user sees every
            // gap at once.
            if (string.IsNullOrEmpty(cbDescription.Text))
            {
                sErrMessage = "Stellvertreter Beschreibung\n";
            }

            // SelectedIndex -1 means no deputy is chosen in the combo.
            if (cbeStellvertreter.SelectedIndex == -1)
            {
                sErrMessage += "Stellvertreter\n";
            }



            if (!string.IsNullOrEmpty(sErrMessage))
            {
                MessageBox.Show(string.Format("Bitte ergänzen Sie folgende Angaben : \n\n{0}", sErrMessage), "Fehlende Angaben", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Setting DialogResult to None keeps the modal form open after the click, so the
                // user can correct the input. Each early return below does the same.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                DateTime? dteEnd = null;
                // For whole days the end is moved to the last second of the end date. For example,
                // an end at 10:00 becomes 23:59:59 on that day, so the whole final day is covered
                // by both the overlap test and the saved entry.
                if (timeLineCtrl1.HoleDay)
                {
                    dteEnd = new DateTime(timeLineCtrl1.DateTimeEnd.Year, timeLineCtrl1.DateTimeEnd.Month, timeLineCtrl1.DateTimeEnd.Day, 23, 59, 59);
                }
                else
                    dteEnd = timeLineCtrl1.DateTimeEnd;

                //Checks

                //Überschneidungen der Zeiträume
                foreach (var svi in m_stellvertreterInfos)
                {
                    // Skips the entry equal to m_svi so an edited entry is not compared with
                    // itself. Other entries must carry both dates, since the casts from the
                    // nullable values throw on null.
                    if (!svi.Equals(m_svi))
                    {
                        bool bResult = UAManagement.Helpers.CHelpFunctions.DatesOverlap((DateTime)svi.BeginDateTime, (DateTime)svi.EndDateTime, timeLineCtrl1.DateTimeBegin, (DateTime)dteEnd);
                        if (bResult)
                        {
                            MessageBox.Show(string.Format("Die Zeiträume überschneiden sich. Bitte wählen Sie einen anderen Zeitraum."), "Zeitraum", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }

                //Zeitraum in der Vergangenheit?
                DateTime dteNow = DateTime.Now;
                // Only timed ranges are rejected when they have ended. Whole-day ranges are not
                // checked against the current time.
                if (!timeLineCtrl1.HoleDay)
                {
                    if (timeLineCtrl1.DateTimeEnd < dteNow)
                    {
                        MessageBox.Show(string.Format("Der Zeitraum liegt in der Vergangenheit."), "Zeitraum", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }

                
                //Vergleichen der wichtigsten Rechte
                //Wichtigste Rechte ist die Möglichkeit Dokumente zu bearbeiten (Unides,Unicapture und EDocument)
                //ODER dokumente zu editieren
                var currUser2Verify = User.GetById(m_sKuerzel,m_con);
                // The represented user's current global rights are the reference for the
                // comparison below.
                if (currUser2Verify.Error != null)
                {
                    MessageBox.Show("Fehler beim ermitteln der Benutzerinformationen.", "Stellvertretung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // Filled from the deputy user's own rights or from the group's rights, depending
                // on the selected type.
                GlobaleRechteInfo svRights = null;

                StellvertreterTypes selTyp = (StellvertreterTypes)cbeTyp.SelectedItem.DataValue;
                switch (selTyp)
                {
                    case StellvertreterTypes.BENUTZER:
                        UserInfo svUserInfo = null;
                        svUserInfo = User.GetById(((cbeStellvertreter.SelectedItem.ListObject as UserInfo).KUERZEL), m_con);
                        
                        if (svUserInfo.Error != null)
                        {
                            MessageBox.Show("Fehler beim ermitteln der Benutzerinformationen des Stellvertreters.", "Stellvertretung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                        svRights = svUserInfo.RECHTE;
                        break;
                    case StellvertreterTypes.GRUPPE:
                        // A null result or an Error stops the save, since the comparison below
                        // needs the group's rights.
                        svRights = CGlobaleRechte.GetByGroup((cbeStellvertreter.SelectedItem.ListObject as GruppenInfo).NAME, m_con, true);
                        if (svRights == null || svRights.Error != null)
                        {
                            MessageBox.Show("Fehler beim ermitteln der Gruppeninformationen.", "Stellvertretung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.DialogResult = DialogResult.None;
                            return;
                        }



                        break;
                }

                DialogResult drRightResult = DialogResult.None;

                bool bGlobalRightsNotEqual = false;
                // A difference in any one of these five flags marks the global rights as unequal.
                // No other rights are compared here.
                if (svRights.CanStartUnides != currUser2Verify.RECHTE.CanStartUnides
                    || svRights.CanStartWebUnides != currUser2Verify.RECHTE.CanStartWebUnides
                    || svRights.CanStartUnicapture != currUser2Verify.RECHTE.CanStartUnicapture
                    || svRights.CanStartWebUnicapture != currUser2Verify.RECHTE.CanStartWebUnicapture
                    || svRights.CanEdit != currUser2Verify.RECHTE.CanEdit)
                {
                    //Globale Rechte ungleich
                    bGlobalRightsNotEqual = true;
                }
                //Mandantenrechte die der Reso nicht hat
                List<MandatBasisInfo> lstNotCoveredMandantRights = new List<MandatBasisInfo>();


                string sStellvertreterIdentifier = string.Empty;
                // Users are identified by KUERZEL and groups by NAME. The same identifier is used
                // for the rights check, the manage dialog and the saved entry.
                if (cbeStellvertreter.SelectedItem.ListObject is UserInfo)
                    sStellvertreterIdentifier = (cbeStellvertreter.SelectedItem.ListObject as UserInfo).KUERZEL;
                else
                    sStellvertreterIdentifier = (cbeStellvertreter.SelectedItem.ListObject as GruppenInfo).NAME;

                string sRightsOwner = string.Empty;
                switch (selTyp)
                {
                    case StellvertreterTypes.BENUTZER:
                        // CheckRights returns the represented user's clients that this user does
                        // not cover.
                        lstNotCoveredMandantRights.AddRange(CheckRights(sStellvertreterIdentifier));

                        var selUser = (UserInfo)cbeStellvertreter.SelectedItem.ListObject;
                        sRightsOwner = string.Format("der Benutzer {0}", selUser.CombinedUserString);
                        break;
                    case StellvertreterTypes.GRUPPE:
                        ///Gruppe muss auf alle Benutzer in der Gruppe geprüft werden.
                        var groupUsers = User.GetInGroup(sStellvertreterIdentifier, m_con);
                        // A group is checked member by member, and each member's gaps are
                        // appended. The same client may appear once per member, but only the count
                        // of this list is used below. If the member lookup fails or returns
                        // nobody, no gaps are added.
                        if (groupUsers.Error == null)
                        {
                            if (groupUsers.Result != null && groupUsers.Result.Length > 0)
                            {
                                foreach (var user in groupUsers.Result)
                                {
                                    lstNotCoveredMandantRights.AddRange(CheckRights(user.KUERZEL));
                                }
                            }
                        }
                        sRightsOwner = string.Format("die Benutzer der Gruppe {0}", sStellvertreterIdentifier);
                        break;
                    default:
                        break;
                }

                List<string> lstMisMatchedRights = new List<string>();
                string sWhatAdditionalRights = string.Empty;
                string sWhatGlobalRights = string.Empty;
                // The non-short-circuit | gives the same result as || here, since both sides are
                // plain bools.
                if (lstNotCoveredMandantRights.Count > 0 | bGlobalRightsNotEqual)
                {
                    if (bGlobalRightsNotEqual)
                    {
                        lstMisMatchedRights.Add("globalen Rechte");
                        // The verb is singular for one user and plural for the members of a group.
                        sWhatGlobalRights = string.Format("Unterschiedliche globale Rechte können dazu führen, dass {0} nicht alle Dokumente von Benutzer {1} bearbeiten {2}.",sRightsOwner,m_curUser.CombinedUserString, selTyp.Equals(StellvertreterTypes.BENUTZER) ? "kann" : "können");
                    }

                    if (lstNotCoveredMandantRights.Count > 0)
                    {
                        lstMisMatchedRights.Add("Mandantenrechte");
                        sWhatAdditionalRights = string.Format("Unterschiedliche Mandantenrechte können dazu führen, dass {0} nicht alle Dokumente der Mandanten von Benutzer {1} bearbeiten {2}.", sRightsOwner, m_curUser.CombinedUserString, selTyp.Equals(StellvertreterTypes.BENUTZER) ? "kann" : "können");
                    }

                    // The headline names the mismatched areas joined by commas, then the global
                    // text, then the client text after a blank line. For example, when both differ
                    // it reads "globalen Rechte,Mandantenrechte", followed by both explanations.
                    drRightResult = MessageBox.Show(
                        string.Format("Die Rechte unterscheiden sich, bitte überprüfen Sie die {0}\n\n{1}{2}\n\n Soll der Vorgang fortgesetzt werden ?",
                            string.Join(",", lstMisMatchedRights),
                            sWhatGlobalRights,
                            !sWhatAdditionalRights.Equals(string.Empty) ? "\n\n" + sWhatAdditionalRights : ""),
                        "Rechte",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);
                    // Yes carries on with the save and No stops it; YesNo buttons can return only
                    // these two.
                    switch (drRightResult)
                    {
                        case DialogResult.Yes:
                            break;
                        case DialogResult.No:
                            this.DialogResult = DialogResult.None;
                            return;
                    }
                }

                ///Wenn der Benutzer bereits einen anderen vertritt und sich der Zeitraum dazwischen überschneidet. Vertritt wird aktueller Benutzer
                var currentlyDeputized = CStellvertreter.GetVertretendeById(m_sKuerzel, timeLineCtrl1.DateTimeBegin, timeLineCtrl1.DateTimeEnd, m_con);
                // Looks up entries for the represented user in the chosen range. If there are any,
                // DlgManageVertretende lets the user rework them. OK writes each returned entry
                // back at once with CStellvertreter.Update, before m_svi is filled, and anything
                // else stops the save.
                if (currentlyDeputized.StellvertreterInfo.Length > 0)
                {
                    DlgManageVertretende dmv = new DlgManageVertretende(
                        sStellvertreterIdentifier, 
                        m_sKuerzel, 
                        currentlyDeputized, 
                        _fibu, 
                        m_con);
                    if (dmv.ShowDialog() == DialogResult.OK)
                    {
                        foreach (var item in currentlyDeputized.StellvertreterInfo)
                        {
                            CStellvertreter.Update(item, m_con);
                        }
                    }
                    else
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }


                // A new entry is created here, only after every check has passed.
                if (m_svi == null)
                {
                    System.Console.WriteLine("{0}", cbeStellvertreter.SelectedItem.ToString());
                    m_svi = new CStellvertreterInfo();
                }
                m_svi.KUERZEL = m_sKuerzel;
                m_svi.Description = cbDescription.Text;
                m_svi.BeginDateTime = timeLineCtrl1.DateTimeBegin;
                // Whole-day ranges store the end moved to 23:59:59 above; timed ranges store the
                // end as chosen.
                if (timeLineCtrl1.HoleDay)
                {
                    m_svi.EndDateTime = dteEnd;
                }
                else
                    m_svi.EndDateTime = timeLineCtrl1.DateTimeEnd;
                m_svi.StellvertreterTyp = (StellvertreterTypes)cbeTyp.SelectedItem.DataValue;
                if (cbeStellvertreter.SelectedItem.ListObject is UserInfo)
                    m_svi.StellvertreterIdentifier = (cbeStellvertreter.SelectedItem.ListObject as UserInfo).KUERZEL;
                else
                    m_svi.StellvertreterIdentifier = (cbeStellvertreter.SelectedItem.ListObject as GruppenInfo).NAME;
            }
        }

        /// <summary>
        /// Returns the represented user's client rights that the given user lacks. A client counts
        /// as covered only when MANDANTENNR and KANZLEI both match one of that user's rights.
        /// </summary>
        private List<MandatBasisInfo> CheckRights(string sKuerzel)
        {
            var lstMatchingMandantRights = new List<MandatBasisInfo>();

            List<MandatBasisInfo> lstStellvertreterRights = new List<MandatBasisInfo>();

            // If the load fails or returns null, the user's list stays empty and every client of
            // the represented user is reported as uncovered.
            MandatBasisInfos mbInfos = Mandant.GetByFibuUser(sKuerzel, (int)_fibu, m_con);
            if (mbInfos.Error == null && mbInfos.Result != null)
                lstStellvertreterRights.AddRange(mbInfos.Result);


            // Example: the represented user has (client 1, office 10) and (client 2, office 10),
            // and the candidate has only (client 1, office 10), so (client 2, office 10) is
            // returned.
            var s = from n in m_lstCurrentUserRights
                    where
                    lstStellvertreterRights.Where(o => o.MANDANTENNR == n.MANDANTENNR && o.KANZLEI == n.KANZLEI).Count() == 0
                    select n;
            lstMatchingMandantRights.AddRange(s.ToArray());
            return lstMatchingMandantRights;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the deputy combo for the selected type: users go through RefreshUserCombo, groups
        /// are loaded here.
        /// </summary>
        private void cbeTyp_ValueChanged(object sender, EventArgs e)
        {
            switch ((StellvertreterTypes)cbeTyp.SelectedItem.DataValue)
            {
                case StellvertreterTypes.BENUTZER:
                    RefreshUserCombo();
                    break;
                case StellvertreterTypes.GRUPPE:
                    var gInfos = Gruppe.GetAll(m_con);
                    if (gInfos.Error == null)
                    {
                        // Only active groups marked as able to deputize are offered, except three
                        // groups excluded by name.
                        var result = gInfos.Result.Cast<GruppenInfo>().Where(c => c.INAKTIV == 0 && c.CAN_WORK_AS_DEPUTY == 1 && c.NAME != "Original-Leser" && c.NAME != "Archivierte Jobs" && c.NAME != "WF-Archivrecherche");
                        var ordered = result.OrderBy(singleInfo => singleInfo.NAME);

                        // Binding a new array replaces the items, so any earlier user selection is
                        // lost when switching to groups. If the group load fails, the combo keeps
                        // its previous items.
                        cbeStellvertreter.DataSource = ordered.ToArray();
                        cbeStellvertreter.DisplayMember = "NAME";
                    }

                    break;
            }
        }

        /// <summary>
        /// Rebuilds the candidate users for the current range and then tries to restore the
        /// previous selection.
        /// </summary>
        private void RefreshUserCombo()
        {
            // The current choice is remembered by identifier because rebinding the data source
            // replaces the items.
            string sCurSelWhoAmI = string.Empty;
            if (cbeStellvertreter.SelectedItem != null)
            {
                if (cbeStellvertreter.SelectedItem.ListObject is UserInfo)
                    sCurSelWhoAmI = (cbeStellvertreter.SelectedItem.ListObject as UserInfo).KUERZEL;
                else
                    sCurSelWhoAmI = (cbeStellvertreter.SelectedItem.ListObject as GruppenInfo).NAME;
            }
            #region Action
            if (m_userInfos.Error == null)
            {
                // Two lookups for the range: entries for the represented user, and entries for
                // users represented by anyone. Users that appear as KUERZEL in either result are
                // excluded.
                var deputized = CStellvertreter.GetVertretendeById(m_sKuerzel, timeLineCtrl1.DateTimeBegin, timeLineCtrl1.DateTimeEnd, m_con);
                var andereVertreten = CStellvertreter.GetVertretende(timeLineCtrl1.DateTimeBegin, timeLineCtrl1.DateTimeEnd, m_con);

                
                // A candidate must not be the represented user, must be active and able to
                // deputize, and must not already be represented in the range.
                var info = m_userInfos.Result.Where(c => !c.KUERZEL.Equals(m_sKuerzel) &&
                (c.INAKTIV.Equals(0)  && c.CAN_WORK_AS_DEPUTY == 1) &&
                        !andereVertreten.StellvertreterInfo.Select(o => o.KUERZEL).Contains(c.KUERZEL) &&
                        !deputized.StellvertreterInfo.Select(o => o.KUERZEL).Contains(c.KUERZEL)); //Benutzer, die vertreten werden holen
                UserBasicInfo[] arrInfo = info.ToArray();
                // The list is sorted by NAME but shown as CombinedUserString, so the displayed
                // order follows the name.
                var ordered = arrInfo.OrderBy(singleInfo => singleInfo.NAME); //alle sortieren

                cbeStellvertreter.DataSource = ordered.ToArray();
                cbeStellvertreter.DisplayMember = "CombinedUserString";

                //Eingestellten Benutzer in der Combo suchen und selektieren
                if (!string.IsNullOrEmpty(sCurSelWhoAmI))
                {
                    // Reselects the remembered choice only if it is still among the new
                    // candidates; if it was a group name, no user matches.
                    SetSelectedUsrCombo(sCurSelWhoAmI);

                }
            }
            #endregion

        }
    }
}
