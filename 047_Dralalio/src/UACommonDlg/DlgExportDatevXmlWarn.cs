/*
 * A warning dialog that lets the user choose between exporting all given documents or only a date
 * range, and shows a message text read-only. The constructor writes each document's Guid into a
 * temporary table and joins it with SYS_BU_MAIN to find the earliest and latest BELEGDATUM. Those
 * dates become the label of the range option. After the dialog closes with OK or Cancel, the
 * caller reads the choice through GetExportAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dralalio.UACommonUD;
using System.Data.Odbc;
using common_cs;
using UAManagement.Context;
using System.Data;

namespace Dralalio.UACommonDlg
{
	public class DlgExportDatevXmlWarn : Form
	{
		private Infragistics.Win.Misc.UltraButton _btnOK;
		private Infragistics.Win.Misc.UltraButton _btnCancel;
		private Infragistics.Win.Misc.UltraLabel _ulExportDir;
        private RichTextBox richTextBox;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private RadioButton radioBtnRange;
        private RadioButton radioBtnAll;
        private GroupBox groupBox2;

        /// <summary>
        /// The context supplies the database type and connection string. cDocsInput must not be
        /// null, because its Count is read before anything else.
        /// </summary>
        public DlgExportDatevXmlWarn(CBaseSystemContext context,string msgTxt, List<CCapUDDocument> cDocsInput)
		{
			// Required designer method
			InitializeComponent();
            // "Alle" starts selected, so GetExportAll returns true unless the user picks the range
            // option.
            radioBtnAll.Checked = true;
            if(cDocsInput.Count > 0)
            { 
                DateTime? minDatum = null;
                DateTime? maxDatm = null;
                // For MSSQL the "#" prefix makes a session-local temporary table. The tick count
                // makes each name distinct, giving for example "#TMPEXPDATA" followed by the
                // current ticks.
                String tempTableName = string.Format("{0}TMPEXPDATA{1}", context.ConContext.DbType == Dralalio.Context.DBType.MSSQL ? "#" : "", DateTime.Now.Ticks);
                // Firebird needs the "temporary" keyword; other databases get a plain table.
                // HEFT_ID is the primary key, so a Guid that appears twice in the input makes the
                // second insert fail.
                string strTmpTableCreate = context.ConContext.DbType == Dralalio.Context.DBType.FIREBIRD ? "create temporary table " + tempTableName + " (HEFT_ID varchar(64) NOT NULL PRIMARY KEY)" :
                                           "create  table " + tempTableName + " (HEFT_ID varchar(64) NOT NULL PRIMARY KEY)";
                string strTmpTableDrop = "drop table " + tempTableName ;
                using (OdbcConnection conn = new OdbcConnection(context.ConContext.ConnStrUD))
                {
                    conn.Open();
                    // TempTableHandler receives both statements and the open connection, and every
                    // use of the table stays inside its using block.
                    using (TempTableHandler ttHandler = new TempTableHandler(tempTableName, strTmpTableCreate, strTmpTableDrop, conn))
                    {
                        using (OdbcCommand cmd = new OdbcCommand("insert into " + tempTableName + " (HEFT_ID) values (?)", conn))
                        {
                            foreach (string id in cDocsInput.Select(f => f.Guid))
                            {
                                // The one positional "?" parameter is cleared and added again for
                                // each id, so each insert carries only the current Guid.
                                cmd.Parameters.Clear();
                                cmd.Parameters.AddWithValue("", id);
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // The right join keeps one row per temp id even without a match in
                        // SYS_BU_MAIN. MIN and MAX skip nulls, so the result is null only when no
                        // id matches.
                        string minMaxSql = "select MIN(sbm.BELEGDATUM) as MINBELDATUM, MAX(sbm.BELEGDATUM) as MAXBELDATUM from SYS_BU_MAIN sbm \r\n" +
                                           "right join " + tempTableName + " tmp on sbm.HEFT_ID= tmp.HEFT_ID";
                        using (OdbcCommand cmd = new OdbcCommand(minMaxSql, conn))
                        {
                            using (OdbcDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    DateTime date;
                                    // A database null turns into an empty string here, TryParse
                                    // fails, and the date stays null.
                                    if (DateTime.TryParse(reader["MINBELDATUM"].ToString(), out date)) minDatum = date;
                                    if (DateTime.TryParse(reader["MAXBELDATUM"].ToString(), out date)) maxDatm = date;
                                }
                            }
                        }
                    }
                }
                // The label changes only when both dates were found; otherwise the designer text
                // "Von ... bis ..." remains.
                if (minDatum.HasValue && maxDatm.HasValue) radioBtnRange.Text = "Vom " + minDatum.Value.ToShortDateString() + " bis zum " + maxDatm.Value.ToShortDateString();
            } 
            else
            {
                // With no documents there is no range to show, so the option is disabled and
                // "Alle" stays selected.
                radioBtnRange.Enabled = false;
                radioBtnRange.Text = "Im Buchungszeitraum";
            }
            this.richTextBox.Text = msgTxt;
		}

		#region Public Methods

		public bool GetExportAll()
        {
            return this.radioBtnAll.Checked;
        }
		#endregion // Public Methods	

		/// <summary>
		/// The button already carries DialogResult.OK from the designer, and setting it closes the
		/// modal dialog.
		/// </summary>
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this._btnOK = new Infragistics.Win.Misc.UltraButton();
            this._btnCancel = new Infragistics.Win.Misc.UltraButton();
            this._ulExportDir = new Infragistics.Win.Misc.UltraLabel();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioBtnRange = new System.Windows.Forms.RadioButton();
            this.radioBtnAll = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(36, 349);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 26);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "Exportieren";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(160, 349);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 26);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _ulExportDir
            // 
            this._ulExportDir.Location = new System.Drawing.Point(12, 12);
            this._ulExportDir.Name = "_ulExportDir";
            this._ulExportDir.Size = new System.Drawing.Size(255, 51);
            this._ulExportDir.TabIndex = 14;
            this._ulExportDir.Text = "Es liegen einige Buchungen außerhalb der Buchungsperiode, möchten Sie diese dennoc" +
    "h exportieren?";
            // 
            // richTextBox
            // 
            this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox.Location = new System.Drawing.Point(12, 156);
            this.richTextBox.MinimumSize = new System.Drawing.Size(106, 50);            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(256, 177);
            this.richTextBox.TabIndex = 16;
            this.richTextBox.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioBtnRange);
            this.groupBox2.Controls.Add(this.radioBtnAll);
            this.groupBox2.Location = new System.Drawing.Point(12, 61);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(255, 89);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            // 
            // radioBtnRange
            // 
            this.radioBtnRange.AutoSize = true;
            this.radioBtnRange.Location = new System.Drawing.Point(16, 53);
            this.radioBtnRange.Name = "radioBtnRange";
            this.radioBtnRange.Size = new System.Drawing.Size(84, 17);
            this.radioBtnRange.TabIndex = 8;
            this.radioBtnRange.TabStop = true;
            this.radioBtnRange.Text = "Von ... bis ...";
            this.radioBtnRange.UseVisualStyleBackColor = true;
            // 
            // radioBtnAll
            // 
            this.radioBtnAll.AutoSize = true;
            this.radioBtnAll.Location = new System.Drawing.Point(16, 30);
            this.radioBtnAll.Name = "radioBtnAll";
            this.radioBtnAll.Size = new System.Drawing.Size(42, 17);
            this.radioBtnAll.TabIndex = 6;
            this.radioBtnAll.TabStop = true;
            this.radioBtnAll.Text = "Alle";
            this.radioBtnAll.UseVisualStyleBackColor = true;
            // 
            // DlgExportDatevXmlWarn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 387);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this._ulExportDir);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Name = "DlgExportDatevXmlWarn";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Buchungsperiode";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
