// Own code that the tree lacks: the control that lists the workflow/DMS history of a document
// (DlgDocumentHistorie, ErfassungCtrlUltra in 009). LoadData gets the entries and the UD
// connection string; entries without user text get the user's name from BENUTZER.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text;
using System.Windows.Forms;

namespace Dralalio
{
    public class UaDocumentHistorieCtrl : UserControl
    {
        private readonly DataGridView _grid;
        private readonly List<CWFHistoryEntry> _entries = new List<CWFHistoryEntry>();

        public UaDocumentHistorieCtrl()
        {
            _grid = new DataGridView();
            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.Columns.Add("colTime", "Zeitpunkt");
            _grid.Columns.Add("colUser", "Benutzer");
            _grid.Columns.Add("colType", "Art");
            _grid.Columns.Add("colText", "Eintrag");
            Controls.Add(_grid);
        }

        /// <summary>Removes all entries.</summary>
        public void ResetData()
        {
            _entries.Clear();
            _grid.Rows.Clear();
        }

        /// <summary>Shows the entries in time order. Users without a name in the entry are looked up
        /// in BENUTZER through connStrUD (nothing happens if the database cannot be reached).</summary>
        public void LoadData(CWFHistoryEntry[] entries, string connStrUD)
        {
            ResetData();
            if (entries == null)
                return;
            _entries.AddRange(entries);
            _entries.Sort((a, b) => a.TIME_STAMP.CompareTo(b.TIME_STAMP));

            Dictionary<string, string> names = LookupNames(connStrUD);
            foreach (CWFHistoryEntry entry in _entries)
            {
                string user = UserText(entry, names);
                _grid.Rows.Add(entry.TIME_STAMP.ToString("dd.MM.yyyy HH:mm:ss"), user, entry.EntryType.ToString(), entry.TEXT);
            }
        }

        /// <summary>The shown history as text, one line per entry, columns separated by tabs.</summary>
        public string GetHistorieText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewRow row in _grid.Rows)
            {
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    if (i > 0) sb.Append('\t');
                    sb.Append(Convert.ToString(row.Cells[i].Value));
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        private static string UserText(CWFHistoryEntry entry, Dictionary<string, string> names)
        {
            if (!string.IsNullOrEmpty(entry.UserInfo)) return entry.UserInfo;
            if (!string.IsNullOrEmpty(entry.Fullname)) return entry.Fullname;
            string name;
            if (entry.KUERZEL != null && names.TryGetValue(entry.KUERZEL, out name) && !string.IsNullOrEmpty(name))
                return name + " (" + entry.KUERZEL + ")";
            return entry.KUERZEL;
        }

        private Dictionary<string, string> LookupNames(string connStrUD)
        {
            Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool needed = _entries.Exists(e => string.IsNullOrEmpty(e.UserInfo) && string.IsNullOrEmpty(e.Fullname) && !string.IsNullOrEmpty(e.KUERZEL));
            if (!needed || string.IsNullOrEmpty(connStrUD))
                return names;
            try
            {
                using (OdbcConnection conn = new OdbcConnection(connStrUD))
                using (OdbcCommand cmd = new OdbcCommand("SELECT KUERZEL, NAME FROM BENUTZER", conn))
                {
                    conn.Open();
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                            names[Convert.ToString(rd[0])] = Convert.ToString(rd[1]);
                    }
                }
            }
            catch (Exception)
            {
                // Without the database the short names are shown.
            }
            return names;
        }
    }
}
