/*
 * Warns that booking data already exists in the archive and lists each matching DOUBLETTE entry as
 * a button in a scrolling panel; clicking a button passes that entry's id to the archive's
 * EditStaplingWithHVExtern. The constructor stores the entries and archive, and Load builds the
 * buttons from them, so both must be set before the form is shown.
 */
using Infragistics.Win.Misc;
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.UACommonUD;
namespace Dralalio.UACommonDlg
{
    public partial class DlgShowFromArc : Form
    {
        DOUBLETTE[] idns;
        Archive arc;
        public DlgShowFromArc(DOUBLETTE[] idns, Archive arc, bool ExternCall = false)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.idns = idns;
            this.arc = arc;
            // With ExternCall only the single OK button shows; otherwise "Weiter" (OK) and "Zurück
            // zur Buchung" (Cancel) show.
            if (ExternCall)
            {
                ultraButton1.Visible = false;
                ultraButton2.Visible = false;
                ultraButton3.Visible = true;
            }else{
                ultraButton1.Visible = true;
                ultraButton2.Visible = true;
                ultraButton3.Visible = false;
            }
        }

        void b_Click(object sender, EventArgs e)
        {
            // Tag holds the entry's id from Load; an empty id opens nothing.
            if (!string.IsNullOrEmpty(((Button)sender).Tag.ToString()))
                arc.EditStaplingWithHVExtern(((Button)sender).Tag.ToString());
        }

        private void DlgShowFromArc_Fill_Panel_PaintClient(object sender, PaintEventArgs e)
        {

        }

        private void ultraButton2_Click(object sender, EventArgs e)
        {

        }

        private void DlgShowFromArc_Load(object sender, EventArgs e)
        {
            int i = 0;
            tblPanel.Controls.Clear();
            tblPanel.RowStyles.Clear();
            tblPanel.RowCount = 0;
            tblPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tblPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            tblPanel.AutoScroll = true;
            foreach (DOUBLETTE id in idns)
            {
                tblPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            }

            foreach (DOUBLETTE id in idns)
            {
                Button b = new Button();
                b.Name = id.id;
                b.Text = id.name;
                b.Tag = id.id;
                b.Click += new EventHandler(b_Click);
                // Buttons stack 30 px apart with height 25, so the third entry (i = 2) sits at y =
                // 60.
                b.Location = new Point(5, i * 30);
                // With panel1's designed width of 325, each button is 295 wide.
                b.Size = new Size(panel1.Size.Width-30, 25);
                panel1.Controls.Add(b);
                i++;
            }
        }
    }
}
