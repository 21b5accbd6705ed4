/*
 * Shows an about dialog for one module. The constructor picks the icon and title from the module,
 * and Load then fills in the notice text, that module's version from the system context, and the
 * operating system and service pack string. The OK button closes the form, and the other button
 * opens a second notice dialog on top of it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;

using common_cs;

namespace Dralalio.Common.Dlg
{
    public partial class Copyright : Form
    {
        /// <summary>
        /// Both the constructor and Load branch on this value. Any other module keeps the
        /// designer's icon and title.
        /// </summary>
        private UniarchModul _modul;
        private Dralalio.Context.CSystemContext _SystemContext;

        public Copyright(Dralalio.Context.CSystemContext systemContext, UniarchModul modul)
        {
            InitializeComponent();
            // This is set after InitializeComponent, so it replaces the font the designer
            // assigned.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _modul = modul;
            _SystemContext = systemContext;
            if (modul == UniarchModul.Unides)
            {
                ultraPictureBox1.Image = Dralalio.UACommonDlg.Properties.Resources.UD_IconImage_png;
                this.Text = "Info über Unides";
            }

            else if (modul == UniarchModul.Unicapture)
            {
                ultraPictureBox1.Image = Dralalio.UACommonDlg.Properties.Resources.uc30t;
                this.Text = "Info über Unicapture";
            }
        }

        #region Form-EventHandlers
        private void Copyright_Load(object sender, System.EventArgs e)
        {
            StringBuilder sb = new StringBuilder("Unicapture, Unides, Uniview, Dralalio, JobCharger, JobChargerServer, JobServer und WorkflowServer sind Softwaremodule der TORDALIO TorriZa GmbH.");
            sb.AppendLine();
            sb.AppendLine();

            sb.AppendLine("Unicapture® und Unides® sind eingetragene Warenzeichen der TORDALIO TorriZa GmbH.");
            sb.AppendLine();

            // The year is read from the clock each time the form loads.
            sb.AppendLine(string.Format("Copyright {0} by TORDALIO TorriZa GmbH. Alle Rechte vorbehalten.", DateTime.Now.Year));

            lblCopyright.Text = sb.ToString();

            // The general version is the default. Only the two named modules replace it with their
            // own.
            string version = _SystemContext.Data.UAVersion;
            if (_modul == UniarchModul.Unides)
                version = _SystemContext.Data.UDVersion;
            else if (_modul == UniarchModul.Unicapture)
                version = _SystemContext.Data.UCVersion;

            lblVersion.Text = "Version : " + version;

            string OSVersionAndServicePack = common_cs.CHelpers.GetOSVersionAndServicePack();
            lblVersionServicePack.Text = "OS/ServicePack : " + OSVersionAndServicePack;
        }
        #endregion Form-EventHandlers

        #region EventHandlers
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHinweis_Click(object sender, EventArgs e)
        {
            CopyrightHinweis copyright = new CopyrightHinweis();
            // The notice is modal and owned by this form, so this form stays blocked until the
            // notice closes.
            copyright.ShowDialog(this);
        }
        #endregion EventHandlers
    }
}
