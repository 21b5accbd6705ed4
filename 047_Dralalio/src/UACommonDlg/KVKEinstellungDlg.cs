/*
 * Loads KVK settings from the system context into the controls, lets the user pick folders, and
 * writes the values back on OK. Load fills the two directory boxes, the copy and clip-scan flags
 * and the counter from _SystemContext. The copy checkbox switches the second directory controls on
 * and off. OK saves only once the first directory exists, and the second too when copying is on.
 * The counter is never saved on OK; only the reset button changes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Dralalio.UACommonDlg
{
    public partial class KVKEinstellungDlg : Form
    {
       
		public KVKEinstellungDlg()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

		/// <summary>
		/// Load, OK and the reset button all read the context stored here.
		/// </summary>
		public KVKEinstellungDlg(Dralalio.Context.CSystemContext sc)
        {
			
			_SystemContext = sc;
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}
       

        /// <summary>
        /// Load sets the same enabled state directly from the stored flag, so both paths must stay
        /// in step.
        /// </summary>
        private void chkKopie_CheckedChanged(object sender, EventArgs e)
        {
            edDir2.Enabled = chkKopie.Checked;
            butDir2.Enabled = chkKopie.Checked;
        }

        /// <summary>
        /// butOk carries DialogResult.OK, so the form would close after this handler; setting
        /// DialogResult to None keeps it open whenever a check fails.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            DirectoryInfo dir;
			try
			{
				dir = new DirectoryInfo(edDir1.Text);
				if (!dir.Exists)
				{
					MessageBox.Show("Ungültiger Pfad für das Austauschverzeichnis", "KVK-Einstellung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
			}
			catch
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}	

			if(chkKopie.Checked)
			{
				try
				{
					dir = new DirectoryInfo(edDir2.Text);
					if (!dir.Exists)
					{
						MessageBox.Show("Ungültiger Pfad für das Kopie-Verzeichnis", "KVK-Einstellung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.DialogResult = System.Windows.Forms.DialogResult.None;
						return;
					}
				}
				catch
				{
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
			}

			// Nothing is written until both checks pass; the second directory is saved even when
			// copying is off.
			_SystemContext.Data.KVK_KOPIE = chkKopie.Checked;
			_SystemContext.Data.GetBaseSystemContext().KVK_CLIP_SCAN = chkClipScan.Checked;

			_SystemContext.Data.DirectoryContext.EXP_KVK = edDir1.Text;
			_SystemContext.Data.DirectoryContext.EXP_KVK2 = edDir2.Text;

        }

		private void butResetCounter_Click(object sender, EventArgs e)
		{
			if(MessageBox.Show("Wollen Sie wirklich den Zähler zurücksetzen?", "KVK-Zähler", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Written to the context at once, so pressing Cancel afterwards does not undo the
				// reset.
				_SystemContext.Data.KVK_COUNT = 1;
				this.edCounter.Text = "1";
			}
		}

      

		private void KVKEinstellungDlg_Load(object sender, EventArgs e)
		{
			edDir1.Text = _SystemContext.Data.DirectoryContext.EXP_KVK;
			chkKopie.Checked = _SystemContext.Data.KVK_KOPIE;
			edDir2.Text = _SystemContext.Data.DirectoryContext.EXP_KVK2;
			butDir2.Enabled = _SystemContext.Data.KVK_KOPIE;
			edDir2.Enabled = _SystemContext.Data.KVK_KOPIE;
			chkClipScan.Checked = _SystemContext.Data.GetBaseSystemContext().KVK_CLIP_SCAN;
			edCounter.Value = _SystemContext.Data.KVK_COUNT;
			// The counter is shown for reading only; the reset button is the only way to change
			// it.
			edCounter.Enabled = false;		

		}

		/// <summary>
		/// The browser starts at the current path only if it exists; a path that throws is ignored
		/// and the default start folder is used.
		/// </summary>
		private void butDir2_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			try	
			{	
				DirectoryInfo dir = new DirectoryInfo(edDir2.Text);
				if(dir.Exists == true)
				{
					dlg.SelectedPath = dir.FullName;
				}
			}
			catch{}

			if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.edDir2.Text = dlg.SelectedPath;
			}		
		}

		private void butDir1_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			try	
			{	
				DirectoryInfo dir = new DirectoryInfo(edDir1.Text);
				if(dir.Exists == true)
				{
					dlg.SelectedPath = dir.FullName;
				}
			}
			catch{}

			if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.edDir1.Text = dlg.SelectedPath;
			}		
		}

		private void KVKEinstellungDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
					
		}

		private void edDir1_Validating(object sender, CancelEventArgs e)
		{

		}

		private void edDir2_Validating(object sender, CancelEventArgs e)
		{
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			
		}
    }
}
