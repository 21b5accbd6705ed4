// Own code that the tree lacks: the user and group pickers of namespace Dralalio.Controls that
// JobDataCtrl places beside CtrlSelectionMandant. Both list the active rows of BENUTZER / GRUPPE
// from the UD database given to InitializeControl; the user picker raises UserSelected.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Windows.Forms;
using UAManagement;
using UAManagement.FENSAREX;

namespace Dralalio.Controls
{
    public class UserSelectedEventArgs : EventArgs
    {
        public UserSelectedEventArgs(UserBasicInfo selectedUserInfo)
        {
            SelectedUserInfo = selectedUserInfo;
        }

        /// <summary>The chosen user (null when the selection was cleared).</summary>
        public UserBasicInfo SelectedUserInfo { get; private set; }
    }

    public class CtrlSelectionUser : UserControl
    {
        private readonly ComboBox cmbMain = new ComboBox();
        private readonly List<UserBasicInfo> _users = new List<UserBasicInfo>();
        private string _sUDConnectionString = string.Empty;
        private string _sUserManExe_Path = string.Empty;
        private bool _bRaise = true;

        public CtrlSelectionUser()
        {
            cmbMain.Dock = DockStyle.Top;
            cmbMain.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMain.SelectedIndexChanged += cmbMain_SelectedIndexChanged;
            Controls.Add(cmbMain);
        }

        public event EventHandler<UserSelectedEventArgs> UserSelected;

        /// <summary>The chosen user, null when none is chosen.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UserBasicInfo SelectedUserInfo
        {
            get { return cmbMain.SelectedIndex >= 0 && cmbMain.SelectedIndex < _users.Count ? _users[cmbMain.SelectedIndex] : null; }
        }

        /// <summary>Short name of the chosen user, empty when none is chosen.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedUserKuerzel
        {
            get { return SelectedUserInfo != null ? SelectedUserInfo.KUERZEL : string.Empty; }
        }

        /// <summary>Loads the active users. sUserManExe_Path (user manager program), oem, the
        /// ini path and the module are kept for the caller's context.</summary>
        public void InitializeControl(string sUDConnectionString, string sUserManExe_Path, OEM_TYPE oem, string sUnidesIniPath, UniarchModulInternal modul)
        {
            _sUDConnectionString = sUDConnectionString;
            _sUserManExe_Path = sUserManExe_Path;
            if (DesignMode)
                return;

            _bRaise = false;
            _users.Clear();
            cmbMain.Items.Clear();
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sUDConnectionString))
                using (OdbcCommand cmd = new OdbcCommand("SELECT KUERZEL, NAME FROM BENUTZER WHERE INAKTIV = 0 ORDER BY NAME", conn))
                {
                    conn.Open();
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            UserBasicInfo info = new UserBasicInfo { KUERZEL = Convert.ToString(rd[0]), NAME = Convert.ToString(rd[1]) };
                            _users.Add(info);
                            cmbMain.Items.Add(info.CombinedUserString);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Benutzer konnten nicht geladen werden:\r\n" + ex.Message, "Benutzer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                _bRaise = true;
            }
        }

        /// <summary>Selects the user with this short name; returns false if it is not listed.</summary>
        public bool SetComboBoxSelectedValue(string sKuerzel, bool bFireEvent)
        {
            int index = string.IsNullOrEmpty(sKuerzel) ? -1 : _users.FindIndex(u => string.Equals(u.KUERZEL, sKuerzel, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                return false;
            _bRaise = bFireEvent;
            try
            {
                cmbMain.SelectedIndex = index;
            }
            finally
            {
                _bRaise = true;
            }
            return true;
        }

        private void cmbMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_bRaise && UserSelected != null)
                UserSelected(this, new UserSelectedEventArgs(SelectedUserInfo));
        }
    }

    public class CtrlSelectionGroup : UserControl
    {
        private readonly ComboBox cmbMain = new ComboBox();
        private readonly List<GruppenBasicInfo> _groups = new List<GruppenBasicInfo>();
        private string _sUDConnectionString = string.Empty;
        private string _sMandManExe_Path = string.Empty;

        public CtrlSelectionGroup()
        {
            ShowAutoGroups = true;
            cmbMain.Dock = DockStyle.Top;
            cmbMain.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(cmbMain);
        }

        /// <summary>False hides the automatic per-user groups ("Auto_..."); read by InitializeControl.</summary>
        [DefaultValue(true)]
        public bool ShowAutoGroups { get; set; }

        /// <summary>The chosen group, null when none is chosen.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GruppenBasicInfo SelectedGroupInfo
        {
            get { return cmbMain.SelectedIndex >= 0 && cmbMain.SelectedIndex < _groups.Count ? _groups[cmbMain.SelectedIndex] : null; }
        }

        /// <summary>Loads the active groups. sManagerExe_Path (management program) is kept.</summary>
        public void InitializeControl(string sUDConnectionString, string sManagerExe_Path)
        {
            _sUDConnectionString = sUDConnectionString;
            _sMandManExe_Path = sManagerExe_Path;
            if (DesignMode)
                return;

            _groups.Clear();
            cmbMain.Items.Clear();
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_sUDConnectionString))
                using (OdbcCommand cmd = new OdbcCommand("SELECT NAME, BESCHR FROM GRUPPE WHERE INAKTIV = 0 ORDER BY NAME", conn))
                {
                    conn.Open();
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            GruppenBasicInfo info = new GruppenBasicInfo { NAME = Convert.ToString(rd[0]), BESCHR = Convert.ToString(rd[1]) };
                            if (!ShowAutoGroups && info.NAME.StartsWith("Auto_", StringComparison.OrdinalIgnoreCase))
                                continue;
                            _groups.Add(info);
                            cmbMain.Items.Add(info.NAME);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Gruppen konnten nicht geladen werden:\r\n" + ex.Message, "Gruppen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Selects the group with this name; returns false if it is not listed. The
        /// control raises no event, so bFireEvent changes nothing.</summary>
        public bool SetComboBoxSelectedValue(string sName, bool bFireEvent)
        {
            int index = string.IsNullOrEmpty(sName) ? -1 : _groups.FindIndex(g => string.Equals(g.NAME, sName, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                return false;
            cmbMain.SelectedIndex = index;
            return true;
        }
    }
}
