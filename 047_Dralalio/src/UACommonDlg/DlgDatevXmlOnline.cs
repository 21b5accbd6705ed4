/*
 * Edits the DATEV Unternehmen online settings held on the shared system context. On load, the
 * stored base export directory and interface version (4, 5 or 6) are copied into the controls.
 * Apply checks the directory, writes both values back and closes with OK. The export-path button
 * instead writes its value to the context as soon as the path builder returns OK, whether or not
 * Apply is pressed later.
 */
using System;
using System.Windows.Forms;

using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public partial class DlgDatevXmlOnline : Form
    {
        private CSystemContext _SystemContext;

        public DlgDatevXmlOnline( CSystemContext systemContext )
        {
            _SystemContext = systemContext;
            InitializeComponent();

            // Set after InitializeComponent so it replaces whatever font the designer set up.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,(byte)0);
        }

        private void DlgDatevOptionen_Load(object sender, EventArgs e)
        {           
            uteExportPath.Text = _SystemContext.Data.DTVXML_EXP_BASE_DIR_WEB;
            int lDatevUOXMLVersion = _SystemContext.Data.DATEV_UO_Version;
            // A stored version other than 4, 5 or 6 leaves all three buttons unchecked, and Apply
            // then saves 6.
            rbV4.Checked = lDatevUOXMLVersion == 4;
            rbV5.Checked = lDatevUOXMLVersion == 5;
            rbV6.Checked = lDatevUOXMLVersion == 6;
        }

        private void btnApply_Click( object sender, EventArgs e )
        {            
            // An empty path passes and is saved as empty; only a non-empty path that does not
            // exist stops the apply.
            if (!string.IsNullOrEmpty(this.uteExportPath.Text) && !System.IO.Directory.Exists(this.uteExportPath.Text))
            {
                MessageBox.Show("Das angegebene Verzeichnis existiert nicht, bitte korrigieren Sie Ihre Eingabe.", "Basis-Exportverzeichnis");
                return;
            }
           
            _SystemContext.Data.DTVXML_EXP_BASE_DIR_WEB = this.uteExportPath.Text;

            if (rbV4.Checked) _SystemContext.Data.DATEV_UO_Version = 4;
            else if (rbV5.Checked) _SystemContext.Data.DATEV_UO_Version = 5;
            else if (rbV6.Checked) _SystemContext.Data.DATEV_UO_Version = 6;
            else _SystemContext.Data.DATEV_UO_Version = 6;

            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }

        private void btnExportDirSelect_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browser = new FolderBrowserDialog();
            browser.RootFolder = Environment.SpecialFolder.Desktop;

            try
            {                
                // The browser starts at an existing typed folder; otherwise, or on any exception,
                // it keeps its default.
                if ( !string.IsNullOrEmpty(uteExportPath.Text) && System.IO.Directory.Exists(uteExportPath.Text) )
                    browser.SelectedPath = uteExportPath.Text;
            }
            catch {}

            if ( browser.ShowDialog( ) == System.Windows.Forms.DialogResult.OK )
            {
                uteExportPath.Text = browser.SelectedPath;
            }
        }

        private void ubtnDTVUnternehmenOnlinePath_Click(object sender, EventArgs e)
        {
            DlgSpecialPathBuilder lDlgSpecialPathBuilder = new DlgSpecialPathBuilder("DATEV Unternehmen online Exportpfad", _SystemContext);
            if (lDlgSpecialPathBuilder.ShowDialog() == DialogResult.OK)
            {
                // Written to the context right away, so cancelling this dialog afterwards does not
                // undo it.
                _SystemContext.Data.UnternehmenOnlineExportPath = lDlgSpecialPathBuilder.SpecialPathText;
                MessageBox.Show("Die Änderungen werden erst nach dem Neustart der Dralalio Programme und Dienste wirksam.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }    
        }
    }
}
