/*
 * A modal WinForms dialog lists the MANDANTEN rows whose FIBU column equals nFibu and lets the
 * user pick one. The caller sets strConnect and nFibu, then calls Init, which opens the shared
 * ODBC connection and fills the list; every change to the filter text reruns the query on that
 * same connection. Selecting a row copies its number and description into the public fields, and
 * OK with a selection or a double-click sets bOK. Closing the form closes the connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.Odbc;
using System.Windows.Forms;


namespace common_cs
    {
    public class dlgMandAUswahl : Form
        {
        public dlgMandAUswahl()
            {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }

        public string strConnect;
        public string strKuerzel;
        public int nFibu;
        public string strMandantenBezeichnung;
        public int nMandantenNummer;
        public bool bOK;
        public OdbcConnection conn = new OdbcConnection();

        private IContainer components;
        private Button btnOK;
        private Button btnAbbrechen;
        private Label label1;
        private TextBox txtFilter;
        private ListView listMandanten;
        private ColumnHeader Nummer;
        private ColumnHeader Bezeichnung;

        /// <summary>
        /// Call this after setting strConnect and nFibu and before showing the dialog, because
        /// Filter needs the connection open.
        /// </summary>
        public void Init()
            {
            conn.ConnectionString = strConnect;
            conn.Open();

            Filter();
            }

        private void btnOK_Click(object sender, EventArgs e)
            {
            // btnOK carries DialogResult.OK, so setting None here keeps the dialog open when no
            // row is selected.
            if (listMandanten.SelectedItems.Count == 0)
                {
                this.DialogResult = DialogResult.None;
                return;
                }
            bOK = true;
            }

        private void btnAbbrechen_Click(object sender, EventArgs e)
            {
            }

        /// <summary>
        /// Closes the connection that Init opened.
        /// </summary>
        private void dlgMandAUswahl_FormClosed(object sender, FormClosedEventArgs e)
            {
            conn.Close();
            }

        private void txtFilter_TextChanged(object sender, EventArgs e)
            {
            Filter();
            }

        private void txtFilter_KeyPress(object sender, KeyPressEventArgs e)
            {
            }

        /// <summary>
        /// The two ? placeholders are bound by position, so the parameters must be added in this
        /// order; their names play no part. For the filter "12", both get the pattern "%%12%%". On
        /// any error the message goes to the console and the list stays empty or partly filled.
        /// </summary>
        private void Filter()
            {
            try
                {
                listMandanten.Items.Clear();

                string strSQL;
                if (txtFilter.Text.Length > 0)
                    strSQL = "SELECT * FROM MANDANTEN WHERE FIBU=" + nFibu.ToString() + " AND " + "(MANDANTENNR LIKE ? OR BESCHR LIKE ?) ORDER BY MANDANTENNR";
                else
                    strSQL = "SELECT * FROM MANDANTEN WHERE FIBU=" + nFibu.ToString() + " ORDER BY MANDANTENNR";

                OdbcCommand cmd = new OdbcCommand(strSQL, conn);
                if (txtFilter.Text.Length > 0)
                    {
                    cmd.Parameters.AddWithValue("@nr", "%%" + txtFilter.Text + "%%");
                    cmd.Parameters.AddWithValue("@beschr", "%%" + txtFilter.Text + "%%");
                    }
                OdbcDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                    {
                    ListViewItem item = new ListViewItem(dr["MANDANTENNR"].ToString());
                    item.SubItems.Add(dr["BESCHR"].ToString());
                    listMandanten.Items.Add(item);
                    }
                dr.Close();
                }
            catch (Exception ex)
                {
                Console.WriteLine(ex.Message);
                }
            }

        private void listMandanten_SelectedIndexChanged(object sender, EventArgs e)
            {
            foreach (ListViewItem item in listMandanten.SelectedItems)
                {
                // MultiSelect is false, so this loop runs at most once. When the selection is
                // cleared, the loop does not run and the fields keep the last chosen row.
                nMandantenNummer = Convert.ToInt32(item.Text);
                strMandantenBezeichnung = item.SubItems[1].Text;
                }
            }

        private void listMandanten_DoubleClick(object sender, EventArgs e)
            {
            // This path closes the form without setting DialogResult, so bOK is what marks a
            // choice made by double-click.
            bOK = true;
            this.Close();
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        private void InitializeComponent()
            {
            this.btnOK = new Button();
            this.btnAbbrechen = new Button();
            this.label1 = new Label();
            this.txtFilter = new TextBox();
            this.listMandanten = new ListView();
            this.Nummer = new ColumnHeader();
            this.Bezeichnung = new ColumnHeader();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(13, 373);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(146, 26);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = DialogResult.Cancel;
            this.btnAbbrechen.Location = new Point(178, 374);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new Size(148, 25);
            this.btnAbbrechen.TabIndex = 2;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new EventHandler(this.btnAbbrechen_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(32, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Filter:";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new Point(60, 19);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new Size(266, 20);
            this.txtFilter.TabIndex = 4;
            this.txtFilter.KeyPress += new KeyPressEventHandler(this.txtFilter_KeyPress);
            this.txtFilter.TextChanged += new EventHandler(this.txtFilter_TextChanged);
            // 
            // listMandanten
            // 
            this.listMandanten.Columns.AddRange(new ColumnHeader[] { this.Nummer, this.Bezeichnung });
            this.listMandanten.FullRowSelect = true;
            this.listMandanten.Location = new Point(16, 45);
            this.listMandanten.MultiSelect = false;
            this.listMandanten.Name = "listMandanten";
            this.listMandanten.Size = new Size(310, 313);
            this.listMandanten.TabIndex = 5;
            this.listMandanten.UseCompatibleStateImageBehavior = false;
            this.listMandanten.View = View.Details;
            this.listMandanten.DoubleClick += new EventHandler(this.listMandanten_DoubleClick);
            this.listMandanten.SelectedIndexChanged += new EventHandler(this.listMandanten_SelectedIndexChanged);
            // 
            // Nummer
            // 
            this.Nummer.Text = "Nummer";
            this.Nummer.Width = 75;
            // 
            // Bezeichnung
            // 
            this.Bezeichnung.Text = "Bezeichnung";
            this.Bezeichnung.Width = 230;
            // 
            // dlgMandAUswahl
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new Size(338, 411);
            this.Controls.Add(this.listMandanten);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgMandAUswahl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mandantenauswahl";
            this.FormClosed += new FormClosedEventHandler(this.dlgMandAUswahl_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        }
    }
