/*
 * Provides a chooser window for the kind of escalation to add. Each button hides this window and
 * opens the matching designer dialog for a new escalation, editable and with no existing action,
 * owned by this window. If that dialog returns true, its resulting action is stored in _ea, which
 * the caller reads through Escalation. This window closes after the designer dialog ends, whether
 * it returned true or not.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dralalio.ApproveService;
using Dralalio.Workflow.Designer.Properties;
using UAManagement.Server;
using System.Data.Odbc;
namespace Dralalio.Workflow.Designer.Escalation
{
    /// <summary>
    /// Interaktionslogik für DlgNeueEskalation.xaml
    /// ist ein Auswahlfenster, gibt es noch andere Eskalationmechanismen, ist der aktuelle Auswahldialog überflüssig
    /// </summary>
    public partial class DlgNeueEskalation : Window
    {
        /// <summary>
        /// Stays null unless a designer dialog returned true, so a null Escalation means nothing
        /// was created.
        /// </summary>
        private EscalationAction _ea;
        private OdbcConnection _con = null;
        private ServerInfo _serverInfo;
        public EscalationAction Escalation
        {
            get { return _ea; }
            set { _ea = value; }
        }

        private string _sConnStrUD = string.Empty;


        public DlgNeueEskalation(OdbcConnection con, ServerInfo serverInfo)
        {
            InitializeComponent();
            _con = con;
            _serverInfo = serverInfo;
        }


        private void btnEmailEscalation_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            // A null action and false for read-only open the email designer to create a new
            // escalation.
            DlgEmailDesigner dlg = new DlgEmailDesigner(null, _con, false, _serverInfo);
            dlg.Owner = this;

            bool? bResult = null;
            bResult = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so both the null check and the true check are
            // needed before the result is used.
            if (bResult != null)
                if ((bool)bResult == true)
                {
                    // Writes the chosen sender, receiver and SMTP setting to the console before
                    // the action is stored.
                    Console.WriteLine("Von : {0} - {1}", dlg.NotifyEscalation.Data.FromReceiveTyp, dlg.NotifyEscalation.Data.From);
                    Console.WriteLine("An : {0} - {1}", dlg.NotifyEscalation.Data.ToReceiveTyp, dlg.NotifyEscalation.Data.To);
                    Console.WriteLine("UseSMTP : {0}", dlg.NotifyEscalation.Data.UseStandardSMTP);
                    _ea = dlg.NotifyEscalation; 
                }
            this.Close();
        }

        private void btnFetchBackEscalation_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            // Passing null makes DlgFetchBackDesigner call the create method of the service rather
            // than the update method.
            DlgFetchBackDesigner dlg = new DlgFetchBackDesigner(null, _con, false, _serverInfo);
            dlg.Owner = this;
            bool? bResult = null;
            bResult = dlg.ShowDialog();
            if (bResult != null)
                if ((bool)bResult == true)
                {   // erzeugen der neuen Eskalation
                    _ea = dlg.FetchBackEscalation;
                }
            // Closes even when the designer was cancelled, so the caller then sees the earlier
            // value of Escalation.
            this.Close();
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {

        }

    }
}
