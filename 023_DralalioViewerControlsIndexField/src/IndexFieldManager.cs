/*
 * Shows the field rules stored in FELDERRECHTE in the grid and lets the caller add, edit or delete
 * them through the FieldRuleDetails dialog or direct SQL, reloading the grid after each change.
 * Start first loads the list, then checks the global rule-check flag, kept as the SYSPARA_ row
 * named 'FR', and offers to switch it on. RuleControlEnabled reads and writes that flag, caching
 * it in _RuleControlEnabled once it has been set. Double-clicking a row opens the edit dialog for
 * it.
 */
using System;
using common_cs;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid;
using System.Data;

namespace Dralalio.Viewer.Controls.IndexFieldManagerCtrl
{
    public partial class IndexFieldManager : UVComponent
    {
        /// <summary>
        /// -1 means the flag is not cached yet; the setter stores 0 or 1 here.
        /// </summary>
        private int _RuleControlEnabled = -1;

        public IndexFieldManager() : base(new List<LicenseModel> { LicenseModel.VDE })
        {
            InitializeComponent();
        }

        protected override void Start()
        {
            UpdateRulesList();
            CheckActivationState();
        }

        public bool RuleControlEnabled
        {
            get
            {
                // Until the setter has run, every read queries the database again, because the
                // queried result is not stored in the cache.
                if (_RuleControlEnabled >= 0)
                    return _RuleControlEnabled == 1;
                else
                    return IsRuleControlEnabled();
            }
            set
            {
                // The database is written only when the new value differs from the cache; while
                // the cache is -1, the first set always writes, since Convert.ToInt16 yields only
                // 0 or 1.
                if(_RuleControlEnabled != Convert.ToInt16(value))
                    SetRuleControlState(value);                   
                _RuleControlEnabled = Convert.ToInt16(value);
            }
        }

        private void CheckActivationState()
        {        
            // The question is asked only while the flag is off, and its default button is No, so
            // pressing Enter leaves checking disabled.
            if(!RuleControlEnabled && System.Windows.Forms.MessageBox.Show(this,"Die Prüfung der Felderrechte ist zur Zeit deaktiviert!\nSoll die Prüfung aktiviert werden?", "Felderrechte aktivieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                RuleControlEnabled = true;
        }

        private bool IsRuleControlEnabled()
        {
            OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            OdbcDataAdapter cmd = new OdbcDataAdapter("select INT_WERT from SYSPARA_ WHERE NAME='FR'", con);
            DataTable tab = new DataTable();
            cmd.Fill(tab);
            // A missing 'FR' row counts as disabled; the cast needs INT_WERT to arrive as a 32-bit
            // integer.
            var state = tab.Rows.Count>0 && (int)tab.Rows[0][0] == 1;
            con.Close();
            return state;
        }

        private void SetRuleControlState(bool enable)
        {
            OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            OdbcCommand cmd = new OdbcCommand(string.Format("update SYSPARA_ set INT_WERT={0} WHERE NAME='FR'", Convert.ToInt16(enable)), con);
            // If no 'FR' row exists, the update affects zero rows and the row is inserted with the
            // same value.
            if (cmd.ExecuteNonQuery() == 0)
            {
                cmd.CommandText = string.Format("insert into SYSPARA_(NAME,INT_WERT) values('FR',{0})",Convert.ToInt16(enable));
                cmd.ExecuteNonQuery();
            }
            con.Close();
        }

        public void AddNewRule()
        {
            FieldRuleDetails det = new FieldRuleDetails(Context.SystemContext.Data.DBContext.DbType);
            det.DSN = Context.SystemContext.Data.DBContext.ConnStrUD;
            det.Mode = FieldRuleFormMode.ADD_NEW;
            if (det.ShowDialog() == DialogResult.OK)
            {
                UpdateRulesList();
            }
        }

        private void UpdateRulesList()
        {
            // Does nothing until registration with the base component has succeeded.
            if (!SuccessfullRegistered)
                return;
            string query = "select FELD_NAME as Bezeichnung, GRP_NAME as Gruppe, WERT_FILTER as Bedingung, AKTION as Aktion from FELDERRECHTE";
            OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            OdbcDataAdapter cmd = new OdbcDataAdapter(query, con);
            DataTable tab = new DataTable();
            cmd.Fill(tab);
            con.Close();
            DataColumn col = new DataColumn();
            col.ColumnName = "_COMP_AKTION";
            col.Caption = "Aktion";
            // Maps Aktion 1 to 'Dokument sperren', 2 to 'Feldinhalt sperren' and any other value
            // to 'Feld sperren'; the raw Aktion column stays in the table because edit and delete
            // read it.
            col.Expression = "IIF(Aktion=1,'Dokument sperren',IIF(Aktion=2,'Feldinhalt sperren','Feld sperren'))";
            tab.Columns.Add(col);
            m_rulesTable.DataSource = tab;
            m_rulesTable.DisplayLayout.Bands[0].Columns["Aktion"].Hidden = true;
            m_rulesTable.DataBind();
        }

        private void m_rulesTable_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Columns 0, 1, 2 and 4 get 3, 3, 5 and 4 fifteenths of the grid width less 20; column
            // 3, the hidden Aktion, is skipped. At width 688, w is 668, giving 133, 133, 222 and
            // 178.
            int w = this.m_rulesTable.Width - 20;
            if (this.m_rulesTable.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                this.m_rulesTable.DisplayLayout.Bands[0].Columns[0].Width = (int)(w * 3f / 15f);
                this.m_rulesTable.DisplayLayout.Bands[0].Columns[1].Width = (int)(w * 3f / 15f);
                this.m_rulesTable.DisplayLayout.Bands[0].Columns[2].Width = (int)(w * 5f / 15f);
                this.m_rulesTable.DisplayLayout.Bands[0].Columns[4].Width = (int)(w * 4f / 15f);
            }
        }

        public void EditSelectedRule()
        {
            // Only the first selected row is used.
            if (m_rulesTable.Selected.Rows.Count == 0)
                return;
            FieldRuleDetails det = new FieldRuleDetails(Context.SystemContext.Data.DBContext.DbType);
            det.DSN = Context.SystemContext.Data.DBContext.ConnStrUD;
            det.DBType = Context.SystemContext.Data.DBContext.DbType;
            det.Mode = FieldRuleFormMode.EDIT;
            det.Rule.FieldName = m_rulesTable.Selected.Rows[0].Cells["Bezeichnung"].Text;
            det.Rule.GrpName = m_rulesTable.Selected.Rows[0].Cells["Gruppe"].Text;
            // The hidden Aktion cell's text is parsed as an integer and cast to the Action enum.
            det.Rule.Action = (common_cs.Action)Convert.ToInt32(m_rulesTable.Selected.Rows[0].Cells["Aktion"].Text);
            if (det.ShowDialog() == DialogResult.OK)
                UpdateRulesList();
        }

        public void DeleteSelectedRule()
        {
            // With no selection the method returns without asking; otherwise it continues only on
            // a Yes answer.
            if (m_rulesTable.Selected.Rows.Count == 0 || MessageBox.Show(this, "Soll die ausgewählte Regel gelöscht werden?", "Regel löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            // ODBC binds the ? markers by position, so the parameters must be added in this order;
            // their names are not used for matching.
            OdbcCommand cmnd = new OdbcCommand("DELETE FROM FELDERRECHTE where FELD_NAME=? and GRP_NAME=? AND AKTION=?", con);
            cmnd.Parameters.AddWithValue("@FELD_NAME", m_rulesTable.Selected.Rows[0].Cells["Bezeichnung"].Text);
            cmnd.Parameters.AddWithValue("@GRP_NAME", m_rulesTable.Selected.Rows[0].Cells["Gruppe"].Text);
            cmnd.Parameters.AddWithValue("@AKTION", m_rulesTable.Selected.Rows[0].Cells["Aktion"].Text);
            cmnd.ExecuteScalar();
            con.Close();
            UpdateRulesList();
        }

        /// <summary>
        /// Same as calling EditSelectedRule for the double-clicked, selected row.
        /// </summary>
        private void m_rulesTable_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            EditSelectedRule();           
        }
    }
}
