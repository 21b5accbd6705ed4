/*
 * Provides a modal WinForms dialog for creating or editing one field rule: a field name, a group,
 * an action and a constraint, stored through common_cs.FieldIndexRule over ODBC. The caller sets
 * DSN, Mode and Rule, then calls ShowDialog, which loads the field names and the active groups,
 * re-reads the rule from the database and fills the controls. OK validates the inputs. Unless the
 * action is CLOSE, it test-runs the SQL built from the constraint and checks for a duplicate name
 * and group pair. It then saves or updates the rule and sets DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Misc;

namespace Dralalio.Viewer.Controls.IndexFieldManagerCtrl
{
	public class FieldRuleDetails : Form
	{
		FieldRuleFormMode m_Mode;
		private string m_DSN;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox m_actionList;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor m_filter;
		private System.Windows.Forms.Button btnBuildSQL;
		private System.Windows.Forms.ComboBox m_grpNameList;
		private System.Windows.Forms.TextBox tbName;
		/// <summary>
		/// Filled in InitializeForm, with column 0 holding the field name and column 1 holding ART,
		/// which btnBuildSQL_Click casts to int; it stays empty until ShowDialog has run.
		/// </summary>
		DataTable m_FieldNamesTab = new DataTable();
		/// <summary>
		/// Its FieldName, GrpName and Action are the keys used to reload the rule, so the caller
		/// sets them through Rule before ShowDialog.
		/// </summary>
		common_cs.FieldIndexRule rule = new common_cs.FieldIndexRule();

		public FieldRuleDetails(Context.DBType t )
		{
			this.DBType = t;
			InitializeComponent();
		}

		/// <summary>
		/// Declared with new, so it hides rather than overrides the base method; a call made
		/// through a Form reference skips InitializeForm and shows empty controls.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			this.InitializeForm();
			return base.ShowDialog();
		}

		private void InitializeForm()
		{
			String sfeldsql = "select distinct NAME as Feldname, ART from FELDER group by FELDER.NAME, ART ORDER BY NAME ASC";
			OdbcConnection Conn = new OdbcConnection(DSN);
			OdbcDataAdapter adp = new OdbcDataAdapter(sfeldsql, Conn);
			adp.Fill(m_FieldNamesTab);
			String sSql = "SELECT NAME as Gruppe FROM GRUPPE where  (NAME Not like 'Auto_%' or name like 'Auto_Anlage' ) and  (GROUPTYPE=1) and INAKTIV=0 ORDER BY NAME";

			OdbcDataAdapter m_GroupnameDa = new OdbcDataAdapter(sSql, Conn);
			DataTable m_Groups = new DataTable();
			m_GroupnameDa.Fill(m_Groups);
			m_grpNameList.DataSource = m_Groups;
			m_grpNameList.ValueMember = "Gruppe";
			// DataAdapter.Fill opens and closes a closed connection by itself, so the connection
			// is opened explicitly only for GetRuleFromDB.
			Conn.Open();

			// The loaded rule replaces the caller's object, so Rule afterwards returns this new
			// instance.
			rule = common_cs.FieldIndexRule.GetRuleFromDB(rule.FieldName, rule.GrpName, rule.Action, Conn);

			Conn.Close();

			List<string> actStrings = new List<string>();
			actStrings.Add("Dokument sperren");
			m_actionList.Items.AddRange(actStrings.ToArray());

			tbName.Text = rule.FieldName;
			m_grpNameList.Text = rule.GrpName;
			m_filter.Text = rule.Constraint;
			m_actionList.Text = rule.GetActionString();
            // Disables the same controls as m_actionList_SelectedValueChanged, since the initial
            // Text assignment is not relied on to raise that event.
            if (rule.Action == common_cs.Action.CLOSE)
            {
                m_filter.Enabled = false;
                btnBuildSQL.Enabled = false;
            }
			tbName.Focus();
		}

		public FieldRuleFormMode Mode
		{
			get { return m_Mode; }
			set { m_Mode = value; }
		}

		public string DSN
		{
			get { return m_DSN; }
			set { m_DSN = value; }
		}

		public common_cs.FieldIndexRule Rule
		{
			get { return rule; }
			set { rule = value; }
		}

		/// <summary>
		/// Each failed check shows a message, focuses the offending control and returns, so the
		/// dialog stays open with DialogResult unchanged.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (String.IsNullOrEmpty(tbName.Text))
			{
				MessageBox.Show("Das Feld 'Bezeichnung' darf nicht leer sein!");
				tbName.Focus();
				return;
			}
            if (string.IsNullOrEmpty(m_grpNameList.Text))
            {
                MessageBox.Show("Das Feld 'Gruppenname' darf nicht leer sein!");
                m_grpNameList.Focus();
                return;
            }
            if (String.IsNullOrEmpty(m_actionList.Text))
            {
                MessageBox.Show("Das Feld 'Aktion' darf nicht leer sein!");
                m_actionList.Focus();
                return;
            }

            // A constraint is required, and is executed as a test, only for actions other than
            // CLOSE.
            if (common_cs.FieldIndexRule.GetActionCode(this.m_actionList.Text) != common_cs.Action.CLOSE)
            {
                String where_filter_string = "";
                if (String.IsNullOrEmpty(m_filter.Text))
                {
                    MessageBox.Show("Das Feld 'Bedienung' darf nicht leer sein!");
                    m_filter.Focus();
                    return;
                }
                where_filter_string = common_cs.FieldIndexRule.BuildSQLQueryFromUAConstraint(m_filter.Text, DBType);

                OdbcConnection Conn = new OdbcConnection(DSN);
                Conn.Open();
                OdbcCommand cmd = new OdbcCommand(where_filter_string, Conn);
                // try execute and prompt failed sql
                try
                {
                    // Runs the built statement once, only to see whether the database accepts it;
                    // any exception reports its message and selects the filter text for
                    // correction.
                    cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    Conn.Close();
                    MessageBox.Show($"Die Bedingung ist fehlerhaft: {ex.Message}");
                    m_filter.Focus();
                    m_filter.EditInfo.SelectAll();
                    return;
                }
                // This check is skipped in RULE_DETAILS mode; the edit path below checks for
                // duplicates only when the key has changed.
                if (m_Mode != FieldRuleFormMode.RULE_DETAILS)
                {
                    if (this.CheckEntryExists(tbName.Text, m_grpNameList.Text, Conn))
                    {
                        Conn.Close();
                        MessageBox.Show("Die Bezeichnung ist bereits vorhanden!");
                        tbName.Focus();
                        return;
                    }
                }
                Conn.Close();
            }
			// The old key is captured before any field is overwritten, so Update can find the
			// existing row.
			String oldName = rule.FieldName, oldGrpName = rule.GrpName;
			common_cs.Action oldAction = rule.Action;
			// Stops the save when the action text does not match an item in the list exactly.
			if (m_actionList.FindStringExact(m_actionList.Text) < 0)
			{
				MessageBox.Show("Das Feld 'Aktion' darf nicht leer sein!");
				m_actionList.Focus();
				return;
			}
			rule.Action = common_cs.FieldIndexRule.GetActionCode(m_actionList.Text);
			OdbcConnection cn = new OdbcConnection(DSN);
			cn.Open();
			if (this.Mode == FieldRuleFormMode.ADD_NEW)
			{
				rule.FieldName = tbName.Text;
				rule.GrpName = m_grpNameList.Text;
				rule.Constraint = m_filter.Text;
				rule.SaveRuleToDB(cn);
			}
			else
			{
				// Checks only when the name or group changed, so that saving an unchanged rule
				// does not collide with its own row.
				if (oldName != tbName.Text || oldGrpName != m_grpNameList.Text)
				{
					if (this.CheckEntryExists(tbName.Text, m_grpNameList.Text, cn))
					{
						cn.Close();
						MessageBox.Show("Die Bezeichnung ist bereits vorhanden!");
						tbName.Focus();
						return;
					}
				}
				rule.FieldName = tbName.Text;
				rule.GrpName = m_grpNameList.Text;
				rule.Constraint = m_filter.Text;
				rule.Update(oldName, oldGrpName, oldAction, cn);

			}
			cn.Close();
            DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Counts the rows in FELDERRECHTE with this name and group. A null result, or any count
		/// other than "0", counts as existing; for example, a count of 1 gives "1", which returns
		/// true.
		/// </summary>
		private bool CheckEntryExists(string sName, String sGrpName, OdbcConnection con)
		{
			String sSql = "select count(*) from FELDERRECHTE where FELD_NAME=? and GRP_NAME=?";
			OdbcCommand cmd = new OdbcCommand(sSql, con);
			// ODBC binds ? placeholders by position, so the empty parameter names do not matter
			// but the order of adding does.
			cmd.Parameters.AddWithValue("", sName);
			cmd.Parameters.AddWithValue("", sGrpName);
			object obj = cmd.ExecuteScalar();
			if (obj == null || obj.ToString() != "0")
				return true;
			return false;
		}

		private void m_ruleName_ValueChanged(object sender, EventArgs e)
		{

		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Seeds the builder with every loaded field name and type plus the current filter, and
		/// copies the query back only when the builder returns OK.
		/// </summary>
		private void btnBuildSQL_Click(object sender, EventArgs e)
		{
			var dlg = new SQLConditionBuilder();
			for (int i = 0; i < m_FieldNamesTab.Rows.Count; i++)
			{
				dlg.FieldListNames.Add(m_FieldNamesTab.Rows[i][0].ToString());
				dlg.FieldListTypes.Add((int)m_FieldNamesTab.Rows[i][1]);
			}
			dlg.m_Query = m_filter.Text;
			if (DialogResult.OK == dlg.ShowDialog())
			{
				m_filter.Text = dlg.m_Query;
			}
		}

		private void FieldRuleDetails_Load(object sender, EventArgs e)
		{

		}

		private void m_actionList_VisibleChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Keeps the filter and builder button enabled only while the selected action is not CLOSE.
		/// </summary>
		private void m_actionList_SelectedValueChanged(object sender, EventArgs e)
		{
            if (common_cs.FieldIndexRule.GetActionCode(this.m_actionList.Text) == common_cs.Action.CLOSE)
            {
                m_filter.Enabled = false;
                btnBuildSQL.Enabled = false;
            }
            else
            {
                m_filter.Enabled = true;
                btnBuildSQL.Enabled = true;
            }

		}

		/// <summary>
		/// Set in the constructor and passed to BuildSQLQueryFromUAConstraint so the generated SQL
		/// matches the database type.
		/// </summary>
		public Context.DBType DBType { get; set; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and positions the controls, wires the Click, SelectedValueChanged and Load
		/// handlers, and reads the form icon from the resource file.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldRuleDetails));
			this.m_actionList = new System.Windows.Forms.ComboBox();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.m_filter = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
			this.btnBuildSQL = new System.Windows.Forms.Button();
			this.m_grpNameList = new System.Windows.Forms.ComboBox();
			this.tbName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_actionList
			// 
			this.m_actionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_actionList.Location = new System.Drawing.Point(12, 102);
			this.m_actionList.Name = "m_actionList";
			this.m_actionList.Size = new System.Drawing.Size(186, 21);
			this.m_actionList.TabIndex = 2;
			this.m_actionList.SelectedValueChanged += new System.EventHandler(this.m_actionList_SelectedValueChanged);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(10, 10);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(92, 13);
			this.ultraLabel1.TabIndex = 4;
			this.ultraLabel1.Text = "Bezeichnung";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(10, 46);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(80, 14);
			this.ultraLabel2.TabIndex = 5;
			this.ultraLabel2.Text = "Gruppenname:";
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.Location = new System.Drawing.Point(11, 88);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(66, 11);
			this.ultraLabel4.TabIndex = 7;
			this.ultraLabel4.Text = "Aktion:";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(10, 129);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(80, 14);
			this.ultraLabel3.TabIndex = 9;
			this.ultraLabel3.Text = "Bedingung:";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(11, 219);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(91, 22);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Default;
			this.btnCancel.Location = new System.Drawing.Point(108, 219);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(89, 22);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// m_filter
			// 
			this.m_filter.Location = new System.Drawing.Point(12, 143);
			this.m_filter.Name = "m_filter";
			this.m_filter.Size = new System.Drawing.Size(149, 68);
			this.m_filter.TabIndex = 14;
			this.m_filter.Value = new Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue("ultraFormattedTextEditor2");
			// 
			// btnBuildSQL
			// 
			this.btnBuildSQL.Location = new System.Drawing.Point(164, 143);
			this.btnBuildSQL.Name = "btnBuildSQL";
			this.btnBuildSQL.Size = new System.Drawing.Size(34, 22);
			this.btnBuildSQL.TabIndex = 16;
			this.btnBuildSQL.Text = "...";
			this.btnBuildSQL.UseVisualStyleBackColor = true;
			this.btnBuildSQL.Click += new System.EventHandler(this.btnBuildSQL_Click);
			// 
			// m_grpNameList
			// 
			this.m_grpNameList.FormattingEnabled = true;
			this.m_grpNameList.Location = new System.Drawing.Point(12, 61);
			this.m_grpNameList.Name = "m_grpNameList";
			this.m_grpNameList.Size = new System.Drawing.Size(186, 21);
			this.m_grpNameList.TabIndex = 18;
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(13, 25);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(182, 20);
			this.tbName.TabIndex = 19;
			// 
			// FieldRuleDetails
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(207, 250);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.m_grpNameList);
			this.Controls.Add(this.btnBuildSQL);
			this.Controls.Add(this.m_filter);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.ultraLabel4);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.m_actionList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FieldRuleDetails";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Regel";
			this.Load += new System.EventHandler(this.FieldRuleDetails_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
