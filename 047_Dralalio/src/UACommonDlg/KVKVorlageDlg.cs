/*
 * Lets the user pick a form template and, optionally, a date to fill in missing date entries, then
 * hands both back as a KVK_VORLAGE. On Load the combo box is filled from the ENTRY column of an
 * ODBC table, but only when a connection string was given. The checkbox enables the date editor.
 * Clicking OK builds Result, which the caller reads after the dialog closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.Odbc;

namespace Dralalio.UACommonDlg
{
    public partial class KVKVorlageDlg : Form
    {
        public KVKVorlageDlg()
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        /// <summary>
        /// The parameterless constructor leaves strConnection null, so Load skips the query and the
        /// combo box starts with no entries.
        /// </summary>
        public KVKVorlageDlg(string strConnection)
        {
            this.strConnection = strConnection;
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        string strConnection;

        /// <summary>
        /// Stays null unless OK was clicked, so a cancelled dialog yields null.
        /// </summary>
        public KVK_VORLAGE Result { get => _Result; set => _Result = value; }

        private KVK_VORLAGE _Result = null;

        private void butOk_Click(object sender, EventArgs e)
        {
            _Result = new KVK_VORLAGE();
            
            // When the box is unchecked, DateProposal keeps its default null.
            if (this.chkDatumsvurschlage.Checked)
            {
                _Result.DateProposal = (DateTime)this.dateVorschlag.Value;
            }
            // Text rather than SelectedItem is read, so a typed value that is not in the loaded
            // list is returned as well.
            _Result.Vorlage =  cmbVorlage.Text;
            
        }

        private void KVKVorlageDlg_Load(object sender, EventArgs e)
        {
            this.dateVorschlag.Value = DateTime.Now;
            // Disabled to match the unchecked box on open; the CheckedChanged handler keeps the
            // two in step afterwards.
            this.dateVorschlag.Enabled = false;
            if (!String.IsNullOrEmpty(strConnection))
            {
                using (OdbcConnection conn = new OdbcConnection(strConnection))
                {
                    conn.Open();

                    // VORLAGE
                    var selstmt = $"select ENTRY from CMB__BERWEISUNGSVORLAGE";

                    try
                    {
                        var vorlagen = new List<string>();
                        using (OdbcCommand cmd = new OdbcCommand(selstmt, conn))
                        using (OdbcDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                vorlagen.Add(rdr["ENTRY"].ToString());

                            }
                        }
                        cmbVorlage.DataSource = vorlagen;
                    }
                    catch (Exception)
                    {
                        // A failed query leaves the list empty, but the user can still type a
                        // template name.
                        cmbVorlage.DataSource = null;
                    }

                }
            }
        }

        private void chkDatumsvurschlage_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDatumsvurschlage.Checked)
            {
                this.dateVorschlag.Enabled = true;
            }
            else
            {
                this.dateVorschlag.Enabled = false;
            }
        }
    }

    public class KVK_VORLAGE
    {
        public string Vorlage = "";
        public DateTime? DateProposal = null;
    }
}
