/*
 * Editor for an activity that starts a job. When it loads, it reads the activity's Empfaenger,
 * Job, Beschreibung, Modul and AdrArt properties from ModelItem. It then either fills the expanded
 * template's controls from those values or writes a text summary into the collapsed template. In
 * the expanded view, three check boxes choose how the recipient is addressed: AdrArt 1 is the
 * workflow sender, 2 is a user and 3 is a group; checking one box clears the other two. The combo
 * boxes write the recipient, module, job and AdrArt straight back to ModelItem, and a module
 * change reloads the job list from the job server.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Activities;
using Types;
using UAManagement;
using Dralalio.ApproveService;
using System.Activities.Presentation;
using UAManagement.Context;
using common_cs;


namespace ActivityLib.Allgemein
{
    /// <summary>
    /// Interaction logic for StartJobDesigner.xaml
    /// </summary>
    public partial class StartJobDesigner : ActivityDesigner
    {

        /// <summary>
        /// Fetched from the designer's service container in the expanded branch of the Loaded
        /// handler; the group and user lists come from it.
        /// </summary>
        DralalioMemberManager _mm;

        /// <summary>
        /// These controls are looked up by name in the content template on load. They stay null in
        /// the collapsed view, so every handler below depends on the expanded branch having run.
        /// </summary>
        ComboBox cbxJob;
        ComboBox cbxModul;
        ComboBox cbxUser;
        ComboBox cbxGroups;
        TextBox txtBeschreibung;
        TextBlock txtCollapsed;
        CheckBox cbWFAbsender;
        CheckBox cbUser;
        CheckBox cbGroup;
        /// <summary>
        /// Created on each load. FillJobsByModul reads the connection string and DbType of its
        /// ConContext to locate the job server.
        /// </summary>
        CBaseSystemContext _bsContext;

        public StartJobDesigner()
        {
            InitializeComponent();
            // Reading ModelItem and finding template parts waits for Loaded, when the designer has
            // its model item and applied template.
            this.Loaded += new RoutedEventHandler(StartJobDesigner_Loaded);
        }
        private void StartJobDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            _bsContext = new CBaseSystemContext(null, null);

            object modulValue = null;
            object empfValue = null;
            object jobValue = null;
            object beschrValue = null;
            // Each property is read only when its ModelItem is non-null. An unset property leaves
            // the local value null, and the defaults below then apply.
            if (ModelItem.Properties["Empfaenger"].Value != null)
                empfValue = ModelItem.Properties["Empfaenger"].Value.GetCurrentValue();
            if (ModelItem.Properties["Job"].Value != null)
                jobValue = ModelItem.Properties["Job"].Value.GetCurrentValue();
            if (ModelItem.Properties["Beschreibung"].Value != null)
                beschrValue = ModelItem.Properties["Beschreibung"].Value.GetCurrentValue();

            if (ModelItem.Properties["Modul"].Value != null)
                modulValue = ModelItem.Properties["Modul"].Value.GetCurrentValue();
            // Modul falls back to 0 when it is missing or not an integer: "1" gives 1, while "abc"
            // gives 0, because TryParse writes 0 on failure.
            int intModul = 0;
            if (modulValue != null)
                int.TryParse(modulValue.ToString(), out intModul);
            // AdrArt 0 means nothing is chosen; the switch statements below use 1, 2 and 3, and
            // the selection handlers further down can also store -1.
            int intAdrArt = 0;
            if(ModelItem.Properties["AdrArt"].Value != null)
                int.TryParse(ModelItem.Properties["AdrArt"].Value.GetCurrentValue().ToString(), out intAdrArt);


            // ShowExpanded decides which template is present: the expanded branch binds editable
            // controls, and the collapsed branch only builds summary text.
            if (ShowExpanded)
            {

                //Bindings Aufbau
                cbxJob = MainContentPresenter.ContentTemplate.FindName("cbxJob", MainContentPresenter) as ComboBox;


                cbxModul = MainContentPresenter.ContentTemplate.FindName("cbxModul", MainContentPresenter) as ComboBox;


                cbxUser = MainContentPresenter.ContentTemplate.FindName("cbxUser", MainContentPresenter) as ComboBox;
                cbxGroups = MainContentPresenter.ContentTemplate.FindName("cbxGroups", MainContentPresenter) as ComboBox;
                txtBeschreibung = MainContentPresenter.ContentTemplate.FindName("txtBeschreibung", MainContentPresenter) as TextBox;


                cbWFAbsender = MainContentPresenter.ContentTemplate.FindName("cbWFAbsender", MainContentPresenter) as CheckBox;
                cbUser = MainContentPresenter.ContentTemplate.FindName("cbUser", MainContentPresenter) as CheckBox;
                cbGroup = MainContentPresenter.ContentTemplate.FindName("cbGroup", MainContentPresenter) as CheckBox;

                // The module items are added only when the list is empty, so a repeated Loaded
                // does not duplicate them. Tags 0 and 1 are the values cbxModul_SelectionChanged
                // compares against.
                if (cbxModul.Items.Count == 0)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = "Rechnungswesen";
                    cbi.Tag = 0;
                    ComboBoxItem cbi2 = new ComboBoxItem();
                    cbi2.Content = "Allgemein";
                    cbi2.Tag = 1;
                    cbxModul.Items.Add(cbi);
                    cbxModul.Items.Add(cbi2);
                }
                // The stored module number is used directly as the item index, so 0 selects
                // Rechnungswesen and 1 selects Allgemein.
                cbxModul.SelectedIndex = intModul;
                if (beschrValue != null)
                {
                    txtBeschreibung.Text = beschrValue.ToString();
                }

                // The boxes are restored here, before the handlers below are subscribed, so these
                // assignments do not reach those subscriptions.
                switch (intAdrArt)
                {
                    case 1:
                        cbWFAbsender.IsChecked = true;
                        break;
                    case 2:
                        cbUser.IsChecked = true;
                        break;
                    case 3:
                        cbGroup.IsChecked = true;
                        break;
                }

                // From here on, checking one box clears the others and writes AdrArt to the model.
                cbGroup.Checked += new RoutedEventHandler(cbGroup_Checked);
                cbGroup.Unchecked += new RoutedEventHandler(cbGroup_Unchecked);
                cbUser.Checked += new RoutedEventHandler(cbUser_Checked);
                cbUser.Unchecked += new RoutedEventHandler(cbUser_Unchecked);
                cbWFAbsender.Checked += new RoutedEventHandler(cbWFAbsender_Checked);
                cbWFAbsender.Unchecked += new RoutedEventHandler(cbWFAbsender_Unchecked);
                _mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));

                // Groups are matched against the stored recipient by Fullname, the same text
                // cbxGroups_SelectionChanged writes. A match checks cbGroup, which now runs
                // cbGroup_Checked and stores AdrArt 3.
                foreach (ArchivGroup ag in _mm.GetGroups())
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = ag.Fullname;
                    cbi.Tag = ag;
                    cbxGroups.Items.Add(cbi);
                    if (empfValue != null)
                    {
                        if (empfValue.ToString() == ag.Fullname)
                        {
                            cbxGroups.SelectedItem = cbi;
                            cbGroup.IsChecked = true;
                        }
                    }

                }


                // Users are matched by Identity, the value cbxUser_SelectionChanged stores. This
                // loop runs after the group loop, so a recipient matching both ends up as a user:
                // cbUser_Checked calls ResetGroup, which unchecks cbGroup and clears the group
                // selection.
                foreach (ArchivUser au in _mm.GetUserList())
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = au.Fullname;
                    cbi.Tag = au;
                    cbxUser.Items.Add(cbi);
                    if (empfValue != null)
                    {
                        if (empfValue.ToString().Equals(au.Identity))
                        {
                            cbxUser.SelectedItem = cbi;
                            cbUser.IsChecked = true;
                        }
                    }
                }
              




                // Jobs are matched by display text, which is what cbxJob_SelectionChanged stores.
                // If several items match, the last one stays selected.
                foreach (ComboBoxItem cbi in cbxJob.Items)
                {
                    if (jobValue != null)
                    {
                        if (cbi.Content.ToString() == jobValue.ToString())
                        {
                            cbxJob.SelectedItem = cbi;
                        }
                    }
                }
            }
            else
            {
                // In the collapsed view only the summary block is looked up; if it is not found,
                // no text is set.
                txtCollapsed = MainContentPresenter.ContentTemplate.FindName("txtCollapsed", MainContentPresenter) as TextBlock;

                if (txtCollapsed != null)
                {
                    string aktiv = string.Empty;
                    string emp = string.Empty;

                    //Anzeige falls nichts festgelegt wurde
                    if (intAdrArt == 0)
                    {
                        // With no addressing mode stored, the description, job and recipient are
                        // left blank and only the module name is filled in.
                        emp = string.Format("Beschreibung : {0}\n\nModul : {1}\nJob : {2}\n\nEmpfangsart : {3}\nEmpfaenger : {4}"
                            , string.Format("")
                            , (intModul == 0) ? "Rechnungswesen" : "Allgemein"
                            , string.Format("")
                            , (intAdrArt == 1 || intAdrArt == 2) ? "Person" : "Gruppe"
                            , string.Format(""));
                        txtCollapsed.Text = emp;
                        // Returning here skips the switch and the second format below.
                        return;
                    }
                    // Any other value, such as -1 stored after a cleared selection, leaves aktiv
                    // empty.
                    switch (intAdrArt)
                    {
                        case 1:
                            aktiv = "Workflow Absender";
                            break;
                        case 2:
                            if (empfValue != null)
                            {
                                ActivityLib.Converter.CombinedUserStringConverter c =
                                             new ActivityLib.Converter.CombinedUserStringConverter();
                                // A user recipient is stored as an identity, so it goes through
                                // CombinedUserStringConverter to get display text. A group (case
                                // 3) already stores its full name and is shown as is.
                                aktiv = (string)c.Convert(empfValue.ToString(), typeof(string), null, null);
                            }
                            break;
                        case 3:
                            if (empfValue != null)
                                aktiv = empfValue.ToString();
                            break;
                    }

                    // Worked case: Beschreibung unset, Modul 1, Job "X", AdrArt 3 and Empfaenger
                    // "G" give Standard Job-Beschreibung, Allgemein, X, Gruppe and G. Any module
                    // other than 0 shows Allgemein.
                    emp = string.Format("Beschreibung : {0}\n\nModul : {1}\nJob : {2}\n\nEmpfangsart : {3}\nEmpfaenger : {4}"
                        , (beschrValue == null) ? string.Format("Standard Job-Beschreibung") : beschrValue.ToString()
                        , (intModul == 0) ? "Rechnungswesen" : "Allgemein"
                        , (jobValue == null) ? string.Empty : jobValue.ToString()
                        , (intAdrArt == 1 || intAdrArt == 2) ? "Person" : "Gruppe"
                        , aktiv.ToString());

                    txtCollapsed.Text = emp;
                }
            }
        }
        /// <summary>
        /// Clears the group choice and the workflow sender box, then enables the user list. AdrArt
        /// 2 is written last, so it is the value that stands after the resets.
        /// </summary>
        void cbUser_Checked(object sender, RoutedEventArgs e)
        {
            ResetGroup();
            cbWFAbsender.IsChecked = false;
            cbxUser.IsEnabled = true;
            this.ModelItem.Properties["AdrArt"].SetValue(2);
        }
        /// <summary>
        /// Shared by the user and workflow sender handlers: unchecks the group box, disables the
        /// group list and clears its selection.
        /// </summary>
        private void ResetGroup()
        {
            cbGroup.IsChecked = false;
            cbxGroups.IsEnabled = false;
            cbxGroups.SelectedIndex = -1;
        }
        /// <summary>
        /// Only disables and clears the user list; this handler does not write AdrArt itself.
        /// </summary>
        void cbUser_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxUser.IsEnabled = false;
            cbxUser.SelectedIndex = -1;
        }
        void cbGroup_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxGroups.IsEnabled = false;
            cbxGroups.SelectedIndex = -1;
        }
        /// <summary>
        /// Counterpart of cbUser_Checked for groups, ending with AdrArt 3.
        /// </summary>
        void cbGroup_Checked(object sender, RoutedEventArgs e)
        {
            ResetUser();
            cbWFAbsender.IsChecked = false;
            cbxGroups.IsEnabled = true; 
            this.ModelItem.Properties["AdrArt"].SetValue(3);
        }
        /// <summary>
        /// Shared by the group and workflow sender handlers: unchecks the user box, disables the
        /// user list and clears its selection.
        /// </summary>
        private void ResetUser()
        {
            cbUser.IsChecked = false;
            cbxUser.IsEnabled = false;
            cbxUser.SelectedIndex = -1;
 
        }
        /// <summary>
        /// Tag was set as the int 0 or 1 on load, so its string form is compared with "0". Item 0
        /// stores Modul 0 and loads Rechnungswesen jobs; any other item stores Modul 1 and loads
        /// UniarchModul.DralaLio jobs.
        /// </summary>
        private void cbxModul_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((cbxModul.SelectedItem as ComboBoxItem).Tag.ToString() == "0")
            {
                this.ModelItem.Properties["Modul"].SetValue(0);
                FillJobsByModul(UniarchModul.Rechnungswesen);
            }
            else
            {
                this.ModelItem.Properties["Modul"].SetValue(1);
                FillJobsByModul(UniarchModul.DralaLio);
            }
        }

        //AddJobsToCombobox
        private void FillJobsByModul(common_cs.UniarchModul modul)
        {
            common_cs.WFItemManager.CWFItemManager wfManager = null;
            // The job server address is resolved again on each call from the base context's
            // connection string and database type.
            Dralalio.JobManager jobmanager = new Dralalio.JobManager(Dralalio.UACommonUD.UAWCF.GetServerInfo(_bsContext.ConContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFJobServer, _bsContext.ConContext.DbType));
            if (modul == UniarchModul.Rechnungswesen)
            {
                wfManager = jobmanager.GetWFItemManager(common_cs.WF_MODUL.Rechungswesen);
            }
            else
            {
                wfManager = jobmanager.GetWFItemManager(common_cs.WF_MODUL.Allgemein);
            }

            // A null item manager is treated as an unreachable job server. Returning before Clear
            // keeps the previous job list.
            if (wfManager == null)
            {
                MessageBox.Show("JobServer nicht erreichbar!\n\nBitte überprüfen Sie die Verbindung zum JobServer.", "JobServer", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Each job item shows WFDisplayName and keeps its WFItem in Tag.
            this.cbxJob.Items.Clear();

            // A null Workflows collection leaves the job list empty.
            if (wfManager.Workflows != null)
            {
                foreach (common_cs.WFItemManager.WFItem wfitem in wfManager.Workflows)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = wfitem.WFDisplayName;
                    cbi.Tag = wfitem;
                    this.cbxJob.Items.Add(cbi);
                }
            }
        }

        /// <summary>
        /// The display text, not the WFItem in Tag, is stored as Job; with no selection an empty
        /// string is stored.
        /// </summary>
        private void cbxJob_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxJob.SelectedItem != null)
            {
                ComboBoxItem cbxItem = cbxJob.SelectedItem as ComboBoxItem;
                this.ModelItem.Properties["Job"].SetValue(cbxItem.Content.ToString());
            }
            else
            {
                this.ModelItem.Properties["Job"].SetValue("");
            }
        }

        /// <summary>
        /// A group recipient is stored by full name with AdrArt 3; a cleared selection stores an
        /// empty recipient and AdrArt -1.
        /// </summary>
        private void cbxGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxGroups.SelectedItem != null)
            {
                ComboBoxItem cbxItem = cbxGroups.SelectedItem as ComboBoxItem;
                this.ModelItem.Properties["Empfaenger"].SetValue(cbxItem.Content.ToString());
                this.ModelItem.Properties["AdrArt"].SetValue(3);
            }
            else
            {
                this.ModelItem.Properties["Empfaenger"].SetValue("");
                this.ModelItem.Properties["AdrArt"].SetValue(-1);
            }
        }

        /// <summary>
        /// A user recipient is stored by the Identity of the ArchivUser in Tag, not by the shown
        /// name, together with AdrArt 2.
        /// </summary>
        private void cbxUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxUser.SelectedItem != null)
            {
                ComboBoxItem cbxItem = cbxUser.SelectedItem as ComboBoxItem;
                ArchivUser au = cbxItem.Tag as ArchivUser;
                this.ModelItem.Properties["Empfaenger"].SetValue(au.Identity);
                this.ModelItem.Properties["AdrArt"].SetValue(2);
            }
            else
            {
                this.ModelItem.Properties["Empfaenger"].SetValue("");
                this.ModelItem.Properties["AdrArt"].SetValue(-1);
            }
        }


        /// <summary>
        /// Every text change is written straight to Beschreibung.
        /// </summary>
        private void txtBeschreibung_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ModelItem.Properties["Beschreibung"].SetValue(txtBeschreibung.Text);
        }

        private void cbWFAbsender_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Clears both the user and group choices and stores AdrArt 1; this handler writes no
        /// Empfaenger value itself.
        /// </summary>
        private void cbWFAbsender_Checked(object sender, RoutedEventArgs e)
        {
            //Set cbxGroup and cbxUser Deselect
            ResetGroup();
            ResetUser();
            this.ModelItem.Properties["AdrArt"].SetValue(1);
        }
    }   
}
