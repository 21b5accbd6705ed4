// Added for the build: picks the CSV profile for a CSV import or export of the bookkeeping connector
// (031 UDInstance ExportCSV/ExportPkAsCSV/ExportSkAsCSV/ImportSachkontenCSV/ImportPerskontenCSV,
// 037 UAThmbCtrl.SepaCsvDatevXmlExport CSVExport). The profile named in the connector settings, else the user's
// standard profile of that type, is loaded from SYS_CSV_PROFILES; with "ask" (or no name) the user
// chooses among his profiles of that type. When none is stored, a new profile with the default CSV
// options is returned. Null means the user cancelled.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonUD.CSVConnector
{
    public static class CSVSettingsMan
    {
        public static SettingsProfile GetProfile(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext,
            bool bAsk, string sStdProfileName, SettingsProfile.ProfileType profType, Type settingsType)
        {
            string sConnStr = systemContext.Data.DBContext.ConnStrUD;
            string sKuerzel = userContext.Data.StrKuerzel;
            string sName = string.IsNullOrEmpty(sStdProfileName) ? SettingsProfile.GetStdProfileName(sKuerzel, profType, sConnStr) : sStdProfileName;

            List<string> names = GetProfileNames(sKuerzel, profType, sConnStr);
            if (names.Count > 0 && (bAsk || string.IsNullOrEmpty(sName) || !names.Contains(sName)))
            {
                sName = ChooseProfile(names, sName, profType);
                if (sName == null)
                    return null;
            }

            SettingsProfile profile = null;
            if (!string.IsNullOrEmpty(sName))
                profile = SettingsProfile.LoadAsProfile(systemContext.Data, userContext.Data, mandantContext != null ? mandantContext.Data : null, settingsType, sName, profType);
            if (profile == null)
            {
                // The settings classes take (system, user, mandant, name, type); those bound to one
                // type (CSVExpBWSettings) take (system, user, mandant, name).
                object[] args = { systemContext.Data, userContext.Data, mandantContext != null ? mandantContext.Data : null,
                                  string.IsNullOrEmpty(sName) ? "Standard" : sName, profType };
                var ctor = settingsType.GetConstructor(new[] { typeof(CSystemContextData), typeof(CUserContextData), typeof(CMandantContextData), typeof(string), typeof(SettingsProfile.ProfileType) });
                profile = ctor != null
                    ? (SettingsProfile)ctor.Invoke(args)
                    : (SettingsProfile)Activator.CreateInstance(settingsType, args[0], args[1], args[2], args[3]);
            }
            CSVSettings csv = profile as CSVSettings;
            if (csv != null)
                csv.CompleteByDefaultValues();
            return profile;
        }

        private static List<string> GetProfileNames(string sKuerzel, SettingsProfile.ProfileType profType, string sConnStr)
        {
            var names = new List<string>();
            using (var con = new OdbcConnection(sConnStr))
            using (var cmd = new OdbcCommand("SELECT NAME FROM SYS_CSV_PROFILES WHERE KUERZEL = ? AND TYPE = ? ORDER BY NAME", con))
            {
                cmd.Parameters.AddWithValue("", sKuerzel ?? string.Empty);
                cmd.Parameters.AddWithValue("", (int)profType);
                con.Open();
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                    while (rdr.Read())
                        names.Add(rdr["NAME"].ToString());
            }
            return names;
        }

        /// <summary>A small list dialog; null when cancelled.</summary>
        private static string ChooseProfile(List<string> names, string sPreselect, SettingsProfile.ProfileType profType)
        {
            using (var dlg = new Form())
            {
                dlg.Text = "Profil wählen (" + profType + ")";
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.MinimizeBox = dlg.MaximizeBox = false;
                dlg.ClientSize = new System.Drawing.Size(300, 260);
                var list = new ListBox { Left = 10, Top = 10, Width = 280, Height = 200 };
                list.Items.AddRange(names.ToArray());
                list.SelectedIndex = Math.Max(0, names.IndexOf(sPreselect ?? string.Empty));
                var ok = new Button { Text = "OK", Left = 110, Top = 222, Width = 85, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Abbrechen", Left = 205, Top = 222, Width = 85, DialogResult = DialogResult.Cancel };
                list.DoubleClick += (s, e) => { dlg.DialogResult = DialogResult.OK; };
                dlg.Controls.AddRange(new Control[] { list, ok, cancel });
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                return dlg.ShowDialog() == DialogResult.OK && list.SelectedItem != null ? (string)list.SelectedItem : null;
            }
        }
    }
}
