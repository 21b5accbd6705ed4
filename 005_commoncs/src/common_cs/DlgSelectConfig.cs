using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace common_cs
{
    /// <summary>
    /// Choice of the configuration at program start when a MultiConf.cfg exists: lists the
    /// entries [CONFn] (INI = path of the Unides.ini, NAME = display name) and writes the chosen
    /// number to [MAIN] SELECTED, which L1.CHelpFunctions.GetUnidesIniPath reads.
    /// </summary>
    public class DlgSelectConfig : Form
    {
        private readonly string _sMultiConfFile;
        private readonly ListBox _lstConfigs = new ListBox();
        private readonly Button _btnOK = new Button();
        private readonly Button _btnCancel = new Button();
        private readonly List<int> _numbers = new List<int>();

        public DlgSelectConfig(string sMultiConfFile)
        {
            _sMultiConfFile = sMultiConfFile;

            Text = "Konfiguration auswählen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 260);

            _lstConfigs.SetBounds(12, 12, 396, 200);
            _lstConfigs.DoubleClick += (s, e) => Accept();

            _btnOK.Text = "OK";
            _btnOK.SetBounds(252, 224, 75, 25);
            _btnOK.Click += (s, e) => Accept();

            _btnCancel.Text = "Abbrechen";
            _btnCancel.SetBounds(333, 224, 75, 25);
            _btnCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(_lstConfigs);
            Controls.Add(_btnOK);
            Controls.Add(_btnCancel);
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;

            LoadConfigs();
        }

        private string Read(string sSection, string sKey)
        {
            StringBuilder sb = new StringBuilder(512);
            CHelpers.GetPrivateProfileString(sSection, sKey, "", sb, sb.Capacity, _sMultiConfFile);
            return sb.ToString();
        }

        private void LoadConfigs()
        {
            int nCount = CHelpers.GetPrivateProfileInt("MAIN", "ANZAHL", 0, _sMultiConfFile);
            int nSelected = CHelpers.GetPrivateProfileInt("MAIN", "SELECTED", -1, _sMultiConfFile);
            if (nSelected < 0)
                nSelected = CHelpers.GetPrivateProfileInt("MAIN", "DEFAULT", -1, _sMultiConfFile);

            for (int i = 0; i <= nCount; i++)
            {
                string sIni = Read("CONF" + i, "INI");
                if (string.IsNullOrEmpty(sIni))
                    continue;
                string sName = Read("CONF" + i, "NAME");
                _numbers.Add(i);
                _lstConfigs.Items.Add(string.IsNullOrEmpty(sName) ? sIni : sName + " (" + sIni + ")");
                if (i == nSelected)
                    _lstConfigs.SelectedIndex = _lstConfigs.Items.Count - 1;
            }
            if (_lstConfigs.SelectedIndex < 0 && _lstConfigs.Items.Count > 0)
                _lstConfigs.SelectedIndex = 0;
            _btnOK.Enabled = _lstConfigs.Items.Count > 0;
        }

        private void Accept()
        {
            if (_lstConfigs.SelectedIndex < 0)
                return;
            CHelpers.WritePrivateProfileString("MAIN", "SELECTED", _numbers[_lstConfigs.SelectedIndex].ToString(), _sMultiConfFile);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
