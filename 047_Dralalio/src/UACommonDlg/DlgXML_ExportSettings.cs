/*
 * Lets the user pick, create, delete and edit named XML export profiles stored in a database
 * reached through an ODBC connection string, with the settings of each profile held in an
 * ArcExportUDSettings object. On load the format combos are filled from the settings enums and, if
 * a profile name was passed in, the profile list is read and that profile is selected. Choosing a
 * profile loads it through XMLExport_Setting_Profile.GetByPKey and pushes it into the editors with
 * SetSettings, while Apply reads the editors back with GetSettings and writes them with
 * XMLExport_Setting_Profile.Update. Every database action opens its own short-lived connection
 * inside a using block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using common_cs;

using UAManagement;
using Dralalio.UACommonUD.ArcExportUDD2;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Modal dialog whose Apply button closes it with DialogResult.OK only after a successful
    /// profile update; callers can then read the chosen name through GetCurrentProfilName or the
    /// whole list through GetProfilnames.
    /// </summary>
    public class DlgXML_ExportSettings : Form
    {
        #region --- members ---

        /// <summary>
        /// ODBC connection string handed to each OdbcConnection the dialog opens; the dialog never
        /// keeps a connection open between actions.
        /// </summary>
        private string _sConnectionString = "";
        /// <summary>
        /// Name to select when the form loads; an empty string skips loading the profile list at
        /// startup, so the list is first filled when the combo drops down.
        /// </summary>
        private string _sPreSelectedProfileName = "";

        private Infragistics.Win.Misc.UltraGroupBox ugrpbKomprimierung;
        private Infragistics.Win.Misc.UltraGroupBox ugrpbDokumenten;
        private Infragistics.Win.Misc.UltraGroupBox ugrpbXML;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheShowProgressBar;
        private Infragistics.Win.Misc.UltraGroupBox ugrpbDaten;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheEmbedded_XML_Schema;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheNestedXMLFormat;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheUseOriginalDocFileName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchePersonenkontenExport;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheSachkontenExport;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheIndexExport;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheDmsHistoryExport;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheMandantenInfoExport;
        private Infragistics.Win.Misc.UltraLabel ulBuchungsdaten;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceBuchungsExport;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheUseAbsoluteFilePath;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnApply;
        private Infragistics.Win.Misc.UltraLabel ulZipMaxOutputSegementSize;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteZipMaxOutputSegementSize;
        private Infragistics.Win.Misc.UltraLabel ulOutputFileName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteOutputFileName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheExportAsZipFile;
        private Infragistics.Win.Misc.UltraLabel ulMaxPackagedDocCount;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteMaxPackagedDocCount;
        private Infragistics.Win.Misc.UltraGroupBox ugbFormate;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceVolltextOutput;
        private Infragistics.Win.Misc.UltraLabel ulVolltextOutput;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceAnnotationOutput;
        private Infragistics.Win.Misc.UltraLabel ulAnnotationOutput;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceThumbOutput;
        private Infragistics.Win.Misc.UltraLabel ulThumbOutput;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceDocAnnoBrandingViewOutput;
        private Infragistics.Win.Misc.UltraLabel ulDocAnnoBrandingViewOutput;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceDocViewOutput;
        private Infragistics.Win.Misc.UltraLabel ulDocViewOutput;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceDocOutput;
        private Infragistics.Win.Misc.UltraLabel ulDocOutput;
        /// <summary>
        /// Profile combo whose items use the profile name as both data value and display text, so
        /// DataValue and DisplayText hold the same string.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceProfileNames;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton ultraButton3;
        private Infragistics.Win.Misc.UltraButton ubtnDelProfile;
        private Infragistics.Win.Misc.UltraButton ubtnNewProfile;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceThumbViewOutput;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;

        /// <summary>
        /// Designer container released in Dispose; it stays null unless designer code adds
        /// components to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// The optional profile name defaults to empty, which leaves both Apply and Delete disabled
        /// after load until a profile is chosen.
        /// </summary>
        public DlgXML_ExportSettings(string sConnectionString, string sPreSelectedProfileName = "")
        {
            InitializeComponent();

            // Set after InitializeComponent so it replaces whatever font the designer code leaves
            // on the form.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _sConnectionString = sConnectionString;
            _sPreSelectedProfileName = sPreSelectedProfileName;

            // Subscribed here rather than in InitializeComponent, so the combo filling and
            // preselection below happen only when the form is first shown.
            this.Load += DlgXML_ExportSettings_Load;
        }

        #region --- override ---

        /// <summary>
        /// Fills the format combos with their default choices, then optionally preselects a profile
        /// and sets which buttons are enabled.
        /// </summary>
        private void DlgXML_ExportSettings_Load(object sender, EventArgs e)
        {
            // The combos stay empty in the designer, and GetSettings and SetSettings depend on
            // these items being present at run time.
            if (!this.DesignMode)
            {
                // Each combo item carries the enum value as data and the enum's description text
                // for display, so GetSettings can cast DataValue straight back to the enum.
                List<Infragistics.Win.ValueListItem> listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.BUCHUNG_EXPORT value in Enum.GetValues(typeof(ArcExportUDSettings.BUCHUNG_EXPORT)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetBUCHUNG_EXPORT_Descr(value)));
                }
                this.uceBuchungsExport.Items.AddRange(listItems.ToArray());
                // Selecting by casting the enum to int works only while the enum's members are
                // numbered 0, 1, 2 and so on without gaps, because items are added in
                // Enum.GetValues order, sorted by value; SetSettings depends on the same mapping.
                this.uceBuchungsExport.SelectedIndex = (int)ArcExportUDSettings.BUCHUNG_EXPORT.alleBuchungen_mitTextdaten;

                // The document, view and annotated-view combos each get their own new list of
                // items from the same enum, so their selections are independent.
                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcDocFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcDocFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcDocFileOutput_Descr(value)));
                }
                this.uceDocOutput.Items.AddRange(listItems.ToArray());
                this.uceDocOutput.SelectedIndex = (int)ArcExportUDSettings.ArcDocFileOutput.PDF;

                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcDocFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcDocFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcDocFileOutput_Descr(value)));
                }
                this.uceDocViewOutput.Items.AddRange(listItems.ToArray());
                this.uceDocViewOutput.SelectedIndex = (int)ArcExportUDSettings.ArcDocFileOutput.None;

                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcDocFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcDocFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcDocFileOutput_Descr(value)));
                }
                this.uceDocAnnoBrandingViewOutput.Items.AddRange(listItems.ToArray());
                this.uceDocAnnoBrandingViewOutput.SelectedIndex = (int)ArcExportUDSettings.ArcDocFileOutput.None;

                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcThumbFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcThumbFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcThumbFileOutput_Descr(value)));
                }
                this.uceThumbOutput.Items.AddRange(listItems.ToArray());
                this.uceThumbOutput.SelectedIndex = (int)ArcExportUDSettings.ArcThumbFileOutput.SmallThumb;

                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcThumbFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcThumbFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcThumbFileOutput_Descr(value)));
                }
                this.uceThumbViewOutput.Items.AddRange(listItems.ToArray());
                this.uceThumbViewOutput.SelectedIndex = (int)ArcExportUDSettings.ArcThumbFileOutput.None;

                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcAnnotationFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcAnnotationFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcAnnotationFileOutput_Descr(value)));
                }
                this.uceAnnotationOutput.Items.AddRange(listItems.ToArray());
                this.uceAnnotationOutput.SelectedIndex = (int)ArcExportUDSettings.ArcAnnotationFileOutput.Annotations_XML;

                listItems = new List<Infragistics.Win.ValueListItem>();
                foreach (ArcExportUDSettings.ArcVolltextFileOutput value in Enum.GetValues(typeof(ArcExportUDSettings.ArcVolltextFileOutput)))
                {
                    listItems.Add(new Infragistics.Win.ValueListItem(value, ArcExportUDSettings.GetArcVolltextFileOutput_Descr(value)));
                }
                this.uceVolltextOutput.Items.AddRange(listItems.ToArray());
                this.uceVolltextOutput.SelectedIndex = (int)ArcExportUDSettings.ArcVolltextFileOutput.Volltext_TXT;
            }

            // Both buttons start disabled; only a preselected profile name can enable them here.
            bool bEnableApply = false;
            bool bEnableDel = false;

            // Without a preselected name the profile list stays empty until the user opens the
            // combo, which triggers ultraComboEditor1_BeforeDropDown.
            if (!string.IsNullOrEmpty(this._sPreSelectedProfileName))
            {
                // Also disables Apply and Delete; they are set again at the end of this method.
                this.InitProfilNamesCombo();

                // Lookup is by data value, which is the exact profile name, so the preselected
                // name must match a stored name's case exactly to be selected.
                Infragistics.Win.ValueListItem find = this.uceProfileNames.Items.ValueList.FindByDataValue(this._sPreSelectedProfileName);
                if (find != null)
                {
                    // The stored settings of the profile reach the editors through
                    // uceProfileNames_SelectionChanged, the handler wired to this combo's
                    // SelectionChanged event.
                    this.uceProfileNames.SelectedItem = find;
                }

                // These seven built-in names cannot be deleted; the same seven names appear in
                // uceProfileNames_SelectionChanged, and a change to one list needs the same change
                // to the other. For example, "PDF Format" leaves Delete disabled, while "Mein
                // Profil" enables it.
                switch (_sPreSelectedProfileName)
                {
                    case "Archiv Standard-Format":
                    case "Archiv TIFF Format":
                    case "Archiv Multi-TIFF Format":
                    case "Archiv PDF Format":
                    case "TIFF Format":
                    case "Multi-TIFF Format":
                    case "PDF Format":
                        bEnableDel = false;
                        break;
                    default:
                        bEnableDel = true;
                        break;
                }

                // Apply is enabled whenever a name was passed in, whether or not the lookup above
                // found it.
                bEnableApply = true;              
            }

            // These assignments come last, so they replace whatever button state the selection
            // handler set.
            this.ubtnApply.Enabled = bEnableApply;
            this.ubtnDelProfile.Enabled = bEnableDel;
        }

        #endregion

        #region --- private ---

        /// <summary>
        /// Reloads the profile combo from the database and disables Apply and Delete; both stay
        /// disabled until a selection is made, because only uceProfileNames_SelectionChanged and
        /// the Load handler enable them.
        /// </summary>
        private void InitProfilNamesCombo()
        {
            // Clearing first means a failed read below leaves the combo empty instead of showing
            // stale names.
            this.uceProfileNames.Items.Clear();
            this.ubtnApply.Enabled = false;
            this.ubtnDelProfile.Enabled = false;

            using (var con = new System.Data.Odbc.OdbcConnection(_sConnectionString))
            {
                con.Open();

                UAManagement.CManageError ue = null;
                // The error comes back through the out parameter and is tested before allNames is
                // used.
                string[] allNames = XMLExport_Setting_Profile.GetAllProfileNames(con, out ue);
                // On error the message is shown and the combo stays empty; nothing is thrown to
                // the caller.
                if (ue != null)
                {
                    MessageBox.Show(this, ue.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A null or empty result simply leaves the combo without items.
                if (allNames != null && allNames.Length > 0)
                {
                    List<Infragistics.Win.ValueListItem> listItems = new List<Infragistics.Win.ValueListItem>();
                    foreach (var n in allNames)
                    {
                        listItems.Add(new Infragistics.Win.ValueListItem(n, n));
                    }
                    this.uceProfileNames.Items.AddRange(listItems.ToArray());
                }
            }
        }
       
        /// <summary>
        /// Asks for a new name, creates a profile with default settings when the name is new,
        /// reloads the list and selects the new, the existing or the previous profile.
        /// </summary>
        private void ubtnNewProfile_Click(object sender, EventArgs e)
        {
            var dlg = new global::UACommonDlg.DlgNewName();
            dlg.Init("Neuen Profilnamen eingeben.", "Name", 255);

            // Remembered so that, if Create fails, the selection can return to the profile that
            // was chosen before.
            string oldName = "";
            if (this.uceProfileNames.SelectedItem != null) oldName = this.uceProfileNames.SelectedItem.DisplayText;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bool bDuplicate = false;

                // The check ignores case by comparing upper-cased strings, so entering "pdf
                // format" matches an existing "PDF Format".
                foreach (Infragistics.Win.ValueListItem item in this.uceProfileNames.Items)
                {
                    if (item.DataValue.ToString().ToUpper() == dlg.NewName.ToUpper())
                    {
                        MessageBox.Show(this, string.Format("Der Name \"{0}\" existiert schon.", dlg.NewName), this.Text);
                        bDuplicate = true;
                        break;
                    }
                }

                // For a duplicate this still holds the entered name, so the matching existing
                // profile is the one selected afterwards.
                string defaultName = dlg.NewName;

                using (var con = new System.Data.Odbc.OdbcConnection(_sConnectionString))
                {
                    con.Open();

                    // The new profile is stored with a freshly constructed ArcExportUDSettings, so
                    // it starts with the class defaults, not the values now shown in the editors.
                    if (!bDuplicate)
                    {
                        UAManagement.CManageError ue = XMLExport_Setting_Profile.Create(dlg.NewName, new ArcExportUDSettings(), con);
                        if (ue != null)
                        {
                            MessageBox.Show(this, ue.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // If oldName is empty, the string.IsNullOrEmpty check below skips
                            // selection and the combo is left without a selected item.
                            defaultName = oldName;
                        }

                        // The reload disables both buttons; the SelectedIndex assignment below
                        // selects the profile that is meant to enable them again.
                        this.InitProfilNamesCombo();
                    }
                    else
                    {
                        this.InitProfilNamesCombo();
                    }

                    // The lookup ignores case, like the duplicate test, so the stored spelling is
                    // found even when the typed case differs.
                    if (!string.IsNullOrEmpty(defaultName))
                    {
                        for (int i = 0; i < this.uceProfileNames.Items.Count; i++)
                        {
                            if (this.uceProfileNames.Items[i].DataValue.ToString().ToUpper() == defaultName.ToUpper())
                            {
                                this.uceProfileNames.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected profile after a Yes/No confirmation, then reloads the list and
        /// resets every editor to default settings.
        /// </summary>
        private void ubtnDelProfile_Click(object sender, EventArgs e)
        {
            if (this.uceProfileNames.SelectedItem != null)
            {
                // DisplayText equals the stored name, because each item's data value and display
                // text are the same string.
                string delName = this.uceProfileNames.SelectedItem.DisplayText;

                // The confirmation text is the fixed question only; the format string has no
                // placeholder, so delName does not appear in it.
                if (MessageBox.Show(this, string.Format("Sind Sie sicher?", delName),
                     "Profil löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    using (var con = new System.Data.Odbc.OdbcConnection(_sConnectionString))
                    {
                        con.Open();

                        UAManagement.CManageError se = XMLExport_Setting_Profile.Delete(delName, con);
                        if (se != null)
                        {
                            MessageBox.Show(this, se.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // The list is reloaded even when Delete reported an error, so it reflects
                    // whatever the database now holds.
                    this.InitProfilNamesCombo();
                    // The reload leaves no profile selected, so the editors are reset to defaults
                    // in step with it.
                    this.SetSettings(new ArcExportUDSettings()); 
                }
            }
        }

        /// <summary>
        /// Saves the editor values into the selected profile and, only on success, closes the
        /// dialog with DialogResult.OK.
        /// </summary>
        private void ubtnApply_Click(object sender, EventArgs e)
        {
            // A profile must be selected, because Update writes to an existing profile by name and
            // cannot create a new one.
            if (this.uceProfileNames.SelectedItem == null || string.IsNullOrEmpty(this.uceProfileNames.SelectedItem.DisplayText))
            {
                MessageBox.Show(this, "Bitte geben Sie ein Profilnamen an.", "Profilname", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string currentProfilName = this.uceProfileNames.SelectedItem.DisplayText;

                if (MessageBox.Show(this, "Sind Sie sicher?", "Änderung übernehmen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Read before the connection opens; this casts each format combo's selected
                    // item, so every combo must hold a selection, which the Load handler provides.
                    var settings = this.GetSettings();                    
                    using (var con = new System.Data.Odbc.OdbcConnection(_sConnectionString))
                    {
                        con.Open();

                        UAManagement.CManageError ce = XMLExport_Setting_Profile.Update(currentProfilName, settings, con);
                        if (ce != null)
                        {
                            MessageBox.Show(this, ce.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // On failure the dialog stays open so the user can retry or cancel.
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, otherwise the selected item's data
        /// value as a string.
        /// </summary>
        public string GetCurrentProfilName()
        {
            if (this.uceProfileNames.SelectedItem == null || string.IsNullOrEmpty(this.uceProfileNames.SelectedItem.DisplayText))
            {
                return string.Empty;
            }
            else
            {
                // The 'as' cast yields the name because InitProfilNamesCombo stores each name as a
                // string data value.
                string profilName = this.uceProfileNames.SelectedItem.DataValue as string;
                return profilName;
            }
        }

        /// <summary>
        /// Returns the names in combo order; the array is empty when the list has not been loaded,
        /// for example when no name was passed in and the combo was never opened.
        /// </summary>
        public string[] GetProfilnames()
        {
            string[] profilnames = new string[this.uceProfileNames.Items.Count];

            for (int i = 0; i < this.uceProfileNames.Items.Count; i++)
            {
                profilnames[i] = this.uceProfileNames.Items[i].DataValue as string;
            }
            return profilnames;
        }

        /// <summary>
        /// Closing a modal form without setting DialogResult makes ShowDialog return Cancel, so
        /// callers see no OK result.
        /// </summary>
        private void ubtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reloads the names each time the list drops down, which also clears the current selection
        /// and disables Apply and Delete until a name is picked again.
        /// </summary>
        private void ultraComboEditor1_BeforeDropDown(object sender, CancelEventArgs e)
        {
            this.InitProfilNamesCombo();
        }

        /// <summary>
        /// Builds a new ArcExportUDSettings from the editors; any field not set below keeps the
        /// value of a freshly constructed object.
        /// </summary>
        private ArcExportUDSettings GetSettings()
        {
            ArcExportUDSettings settings = new ArcExportUDSettings();

            int iParse = -1;

            settings.OutputFileName = this.uteOutputFileName.Text;
            settings.Embedded_XML_Schema = this.ucheEmbedded_XML_Schema.Checked;
            settings.NestedXMLFormat = this.ucheNestedXMLFormat.Checked;

            // Text that does not parse leaves the default count in place; the Leave handler
            // normally corrects the text before this point.
            if (int.TryParse(this.uteMaxPackagedDocCount.Text, out iParse)) settings.MaxPackagedDocCount = iParse;

            settings.MandantenInfoExport = this.ucheMandantenInfoExport.Checked;
            settings.PersonenkontenExport = this.uchePersonenkontenExport.Checked;
            settings.SachkontenExport = this.ucheSachkontenExport.Checked;
            settings.IndexExport = this.ucheIndexExport.Checked;
            settings.DmsHistoryExport = this.ucheDmsHistoryExport.Checked;
            // SelectedItem must not be null here; the Load handler and SetSettings always leave a
            // selection when the enum values match their list positions.
            settings.BuchungsExport = (ArcExportUDSettings.BUCHUNG_EXPORT)this.uceBuchungsExport.SelectedItem.DataValue;
            settings.UseAbsoluteFilePath = this.ucheUseAbsoluteFilePath.Checked;

            settings.UseOriginalDocFileName = this.ucheUseOriginalDocFileName.Checked;

            // Each DataValue is the enum value boxed when the items were built in the Load
            // handler, so the cast unboxes it to the same enum type.
            settings.DocOutput = (ArcExportUDSettings.ArcDocFileOutput)this.uceDocOutput.SelectedItem.DataValue;
            settings.DocViewOutput = (ArcExportUDSettings.ArcDocFileOutput)this.uceDocViewOutput.SelectedItem.DataValue;
            settings.DocAnnoBrandingViewOutput = (ArcExportUDSettings.ArcDocFileOutput)this.uceDocAnnoBrandingViewOutput.SelectedItem.DataValue;
            settings.ThumbOutput = (ArcExportUDSettings.ArcThumbFileOutput)this.uceThumbOutput.SelectedItem.DataValue;
            settings.ThumbViewOutput = (ArcExportUDSettings.ArcThumbFileOutput)this.uceThumbViewOutput.SelectedItem.DataValue;
            settings.AnnotationOutput = (ArcExportUDSettings.ArcAnnotationFileOutput)this.uceAnnotationOutput.SelectedItem.DataValue;
            settings.VolltextOutput = (ArcExportUDSettings.ArcVolltextFileOutput)this.uceVolltextOutput.SelectedItem.DataValue;

            settings.ExportAsZipFile = this.ucheExportAsZipFile.Checked;
            // Parsed even while compression is unchecked, so the stored segment size keeps
            // whatever the disabled editor shows.
            if (int.TryParse(this.uteZipMaxOutputSegementSize.Text, out iParse)) settings.ZipMaxOutputSegmentSize = iParse;
            settings.ShowProgressBar = ucheShowProgressBar.Checked;

            return settings;
        }

        /// <summary>
        /// Pushes every field of the settings object into its editor, the reverse of GetSettings.
        /// </summary>
        private void SetSettings(ArcExportUDSettings settings)
        {
            this.uteOutputFileName.Text = settings.OutputFileName;
            this.ucheEmbedded_XML_Schema.Checked  = settings.Embedded_XML_Schema;
            this.ucheNestedXMLFormat.Checked = settings.NestedXMLFormat;
            // Numbers are written as plain int text so that GetSettings and the Leave handlers can
            // parse them back.
            this.uteMaxPackagedDocCount.Text = settings.MaxPackagedDocCount.ToString();
            this.ucheMandantenInfoExport.Checked = settings.MandantenInfoExport;
            this.uchePersonenkontenExport.Checked = settings.PersonenkontenExport;
            this.ucheSachkontenExport.Checked = settings.SachkontenExport;
            this.ucheIndexExport.Checked = settings.IndexExport;
            this.ucheDmsHistoryExport.Checked = settings.DmsHistoryExport;
            // Converts enum to index, so it relies on the same gap-free numbering that the Load
            // handler uses for its default selections.
            this.uceBuchungsExport.SelectedIndex = (int)settings.BuchungsExport;
            this.ucheUseAbsoluteFilePath.Checked = settings.UseAbsoluteFilePath;
            this.ucheUseOriginalDocFileName.Checked = settings.UseOriginalDocFileName;
            this.uceDocOutput.SelectedIndex = (int)settings.DocOutput;
            this.uceDocViewOutput.SelectedIndex = (int)settings.DocViewOutput;
            this.uceDocAnnoBrandingViewOutput.SelectedIndex = (int)settings.DocAnnoBrandingViewOutput;
            this.uceThumbOutput.SelectedIndex = (int)settings.ThumbOutput;
            this.uceThumbViewOutput.SelectedIndex = (int)settings.ThumbViewOutput;
            this.uceAnnotationOutput.SelectedIndex = (int)settings.AnnotationOutput;
            this.uceVolltextOutput.SelectedIndex = (int)settings.VolltextOutput;
            this.ucheExportAsZipFile.Checked = settings.ExportAsZipFile;
            this.uteZipMaxOutputSegementSize.Text = settings.ZipMaxOutputSegmentSize.ToString();
            this.ucheShowProgressBar.Checked = settings.ShowProgressBar;
        }

        /// <summary>
        /// Loads the selected profile into the editors, or defaults when there is no selection or
        /// loading fails, and sets Apply and Delete to match.
        /// </summary>
        private void uceProfileNames_SelectionChanged(object sender, EventArgs e)
        {
            bool bEnableApply = false;
            bool bEnableDel = false;

            ArcExportUDSettings loadSettings = new ArcExportUDSettings();
            
            string currentProfilName = "";

            // An empty selection, as after InitProfilNamesCombo clears the list, disables both
            // buttons and resets the editors to defaults.
            if (this.uceProfileNames.SelectedItem == null || string.IsNullOrEmpty(this.uceProfileNames.SelectedItem.DisplayText))
            {               
                this.ubtnApply.Enabled = false;
                this.ubtnDelProfile.Enabled = false;
            }
            else
            {
                currentProfilName = this.uceProfileNames.SelectedItem.DisplayText;

               
                using (var con = new System.Data.Odbc.OdbcConnection(_sConnectionString))
                {
                    con.Open();

                    UAManagement.CManageError me = null;
                    // The name is the primary key, so the profile is read by its exact display
                    // text.
                    loadSettings = XMLExport_Setting_Profile.GetByPKey(currentProfilName, con, out me);
                    // A reported error and a null result are handled the same way: a message, then
                    // default settings, with both buttons left disabled.
                    if (me != null)
                    {
                        MessageBox.Show(this, me.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        loadSettings = new ArcExportUDSettings();
                    }
                    else if (loadSettings == null)
                    {
                        MessageBox.Show(this, "Das Profil konnte nicht geladen werden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        loadSettings = new ArcExportUDSettings();
                    }
                    else
                    {
                        // Built-in names keep Delete disabled, as in the Load handler; for
                        // example, "Archiv PDF Format" allows Apply but not Delete.
                        switch (currentProfilName)
                        {
                            case "Archiv Standard-Format":
                            case "Archiv TIFF Format":
                            case "Archiv Multi-TIFF Format":
                            case "Archiv PDF Format":
                            case "TIFF Format":
                            case "Multi-TIFF Format":
                            case "PDF Format":
                                bEnableDel = false;
                                break;
                            default:
                                bEnableDel = true;
                                break;
                        }
                                                

                        // Only a successful load enables Apply, so a profile that could not be
                        // read cannot be overwritten from here.
                        bEnableApply = true;                       
                    }
                }

                this.ubtnApply.Enabled = bEnableApply;
                this.ubtnDelProfile.Enabled = bEnableDel;

            }
            // Runs on every path, so the editors always show either the loaded profile or the
            // class defaults.
            this.SetSettings(loadSettings);
        }
        /// <summary>
        /// When focus leaves the editor, replaces text that is not a whole number of at least 1
        /// with the default count: "0", "-5" or "abc" become the default, while "250" stays.
        /// </summary>
        private void uteMaxPackagedDocCount_Leave(object sender, EventArgs e)
        {
            if (sender is Infragistics.Win.UltraWinEditors.UltraTextEditor)
            {
                Infragistics.Win.UltraWinEditors.UltraTextEditor ute = sender as Infragistics.Win.UltraWinEditors.UltraTextEditor;

                int iResult = -1;
                // TryParse fails first for non-numeric text, so iResult < 1 is tested only on a
                // parsed number.
                if (!int.TryParse(ute.Text, out iResult) || iResult < 1)
                {
                    ute.Text = new ArcExportUDSettings().MaxPackagedDocCount.ToString();
                }
            }
        }
        /// <summary>
        /// Replaces non-numeric text with the default segment size but accepts any integer, so "0"
        /// and negative values stay as entered.
        /// </summary>
        private void uteZipMaxOutputSegementSize_Leave(object sender, EventArgs e)
        {
            if (sender is Infragistics.Win.UltraWinEditors.UltraTextEditor)
            {
                Infragistics.Win.UltraWinEditors.UltraTextEditor ute = sender as Infragistics.Win.UltraWinEditors.UltraTextEditor;

                int iResult = -1;
                if (!int.TryParse(ute.Text, out iResult))
                {
                    ute.Text = new ArcExportUDSettings().ZipMaxOutputSegmentSize.ToString();
                }
            }
        }

        /// <summary>
        /// Keeps the segment-size editor's enabled state tied to the compression checkbox.
        /// </summary>
        private void ucheExportAsZipFile_CheckedChanged(object sender, EventArgs e)
        {
            this.uteZipMaxOutputSegementSize.Enabled = this.ucheExportAsZipFile.Checked;
        }

        #endregion

        #region --- Component Designer generated code ---

        #region --- private ---

        /// <summary>
        /// Releases the designer container's components before the base Form dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
      
        #endregion        
      
        #region --- private methods ---
        
        /// <summary>
        /// Designer-built layout: it creates the controls, sets their default values and wires
        /// every event handler except Load, including SelectionChanged, BeforeDropDown, the two
        /// Leave handlers, CheckedChanged and the button clicks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgXML_ExportSettings));
            this.DlgXML_ExportSettings_Fill_Panel = new System.Windows.Forms.Panel();
            this.uceProfileNames = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulOutputFileName = new Infragistics.Win.Misc.UltraLabel();
            this.ugrpbKomprimierung = new Infragistics.Win.Misc.UltraGroupBox();
            this.ucheExportAsZipFile = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ulZipMaxOutputSegementSize = new Infragistics.Win.Misc.UltraLabel();
            this.uteZipMaxOutputSegementSize = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteOutputFileName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.ubtnDelProfile = new Infragistics.Win.Misc.UltraButton();
            this.ubtnNewProfile = new Infragistics.Win.Misc.UltraButton();
            this.ubtnApply = new Infragistics.Win.Misc.UltraButton();
            this.ugrpbDaten = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulBuchungsdaten = new Infragistics.Win.Misc.UltraLabel();
            this.uceBuchungsExport = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ucheMandantenInfoExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ucheDmsHistoryExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ucheIndexExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ucheSachkontenExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchePersonenkontenExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ucheShowProgressBar = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ugrpbDokumenten = new Infragistics.Win.Misc.UltraGroupBox();
            this.ugbFormate = new Infragistics.Win.Misc.UltraGroupBox();
            this.uceVolltextOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulVolltextOutput = new Infragistics.Win.Misc.UltraLabel();
            this.uceAnnotationOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulAnnotationOutput = new Infragistics.Win.Misc.UltraLabel();
            this.uceThumbViewOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uceThumbOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulThumbOutput = new Infragistics.Win.Misc.UltraLabel();
            this.uceDocAnnoBrandingViewOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulDocAnnoBrandingViewOutput = new Infragistics.Win.Misc.UltraLabel();
            this.uceDocViewOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulDocViewOutput = new Infragistics.Win.Misc.UltraLabel();
            this.uceDocOutput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulDocOutput = new Infragistics.Win.Misc.UltraLabel();
            this.ucheUseAbsoluteFilePath = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ucheUseOriginalDocFileName = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ugrpbXML = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulMaxPackagedDocCount = new Infragistics.Win.Misc.UltraLabel();
            this.uteMaxPackagedDocCount = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ucheNestedXMLFormat = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ucheEmbedded_XML_Schema = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgXML_ExportSettings_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceProfileNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbKomprimierung)).BeginInit();
            this.ugrpbKomprimierung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucheExportAsZipFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteZipMaxOutputSegementSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteOutputFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbDaten)).BeginInit();
            this.ugrpbDaten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceBuchungsExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheMandantenInfoExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheDmsHistoryExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheIndexExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheSachkontenExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchePersonenkontenExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheShowProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbDokumenten)).BeginInit();
            this.ugrpbDokumenten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbFormate)).BeginInit();
            this.ugbFormate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceVolltextOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceAnnotationOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceThumbViewOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceThumbOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceDocAnnoBrandingViewOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceDocViewOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceDocOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheUseAbsoluteFilePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheUseOriginalDocFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbXML)).BeginInit();
            this.ugrpbXML.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteMaxPackagedDocCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheNestedXMLFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheEmbedded_XML_Schema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgXML_ExportSettings_Fill_Panel
            // 
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.uceProfileNames);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ulOutputFileName);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ugrpbKomprimierung);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.uteOutputFileName);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ultraButton3);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ubtnDelProfile);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ubtnNewProfile);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ubtnApply);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ugrpbDaten);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ucheShowProgressBar);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ugrpbDokumenten);
            this.DlgXML_ExportSettings_Fill_Panel.Controls.Add(this.ugrpbXML);
            this.DlgXML_ExportSettings_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgXML_ExportSettings_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgXML_ExportSettings_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgXML_ExportSettings_Fill_Panel.Name = "DlgXML_ExportSettings_Fill_Panel";
            this.DlgXML_ExportSettings_Fill_Panel.Size = new System.Drawing.Size(635, 596);
            this.DlgXML_ExportSettings_Fill_Panel.TabIndex = 0;
            // 
            // uceProfileNames
            // 
            this.uceProfileNames.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceProfileNames.Location = new System.Drawing.Point(150, 11);
            this.uceProfileNames.Name = "uceProfileNames";
            this.uceProfileNames.ShowOverflowIndicator = true;
            this.uceProfileNames.Size = new System.Drawing.Size(288, 21);
            this.uceProfileNames.TabIndex = 32;
            this.uceProfileNames.SelectionChanged += new System.EventHandler(this.uceProfileNames_SelectionChanged);
            this.uceProfileNames.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.ultraComboEditor1_BeforeDropDown);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(10, 15);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ultraLabel2.Size = new System.Drawing.Size(134, 22);
            this.ultraLabel2.TabIndex = 11;
            this.ultraLabel2.Text = "Ausgabeprofil";
            // 
            // ulOutputFileName
            // 
            this.ulOutputFileName.Location = new System.Drawing.Point(10, 43);
            this.ulOutputFileName.Name = "ulOutputFileName";
            this.ulOutputFileName.Size = new System.Drawing.Size(134, 20);
            this.ulOutputFileName.TabIndex = 11;
            this.ulOutputFileName.Text = "Name der Ausgabedatei";
            // 
            // ugrpbKomprimierung
            // 
            this.ugrpbKomprimierung.Controls.Add(this.ucheExportAsZipFile);
            this.ugrpbKomprimierung.Controls.Add(this.ulZipMaxOutputSegementSize);
            this.ugrpbKomprimierung.Controls.Add(this.uteZipMaxOutputSegementSize);
            this.ugrpbKomprimierung.Location = new System.Drawing.Point(10, 465);
            this.ugrpbKomprimierung.Name = "ugrpbKomprimierung";
            this.ugrpbKomprimierung.Size = new System.Drawing.Size(608, 52);
            this.ugrpbKomprimierung.TabIndex = 2;
            this.ugrpbKomprimierung.Text = "Komprimierung";
            // 
            // ucheExportAsZipFile
            // 
            this.ucheExportAsZipFile.Checked = true;
            this.ucheExportAsZipFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheExportAsZipFile.Location = new System.Drawing.Point(10, 20);
            this.ucheExportAsZipFile.Name = "ucheExportAsZipFile";
            this.ucheExportAsZipFile.Size = new System.Drawing.Size(244, 20);
            this.ucheExportAsZipFile.TabIndex = 12;
            this.ucheExportAsZipFile.Text = "Komprimieren";
            this.ucheExportAsZipFile.CheckedChanged += new System.EventHandler(this.ucheExportAsZipFile_CheckedChanged);
            // 
            // ulZipMaxOutputSegementSize
            // 
            this.ulZipMaxOutputSegementSize.Location = new System.Drawing.Point(275, 23);
            this.ulZipMaxOutputSegementSize.Name = "ulZipMaxOutputSegementSize";
            this.ulZipMaxOutputSegementSize.Size = new System.Drawing.Size(161, 23);
            this.ulZipMaxOutputSegementSize.TabIndex = 11;
            this.ulZipMaxOutputSegementSize.Text = "Maximale Segmentgröße (MB)";
            // 
            // uteZipMaxOutputSegementSize
            // 
            this.uteZipMaxOutputSegementSize.Location = new System.Drawing.Point(450, 19);
            this.uteZipMaxOutputSegementSize.Name = "uteZipMaxOutputSegementSize";
            this.uteZipMaxOutputSegementSize.NullText = "0";
            this.uteZipMaxOutputSegementSize.Size = new System.Drawing.Size(135, 21);
            this.uteZipMaxOutputSegementSize.TabIndex = 10;
            this.uteZipMaxOutputSegementSize.Text = "0";
            this.uteZipMaxOutputSegementSize.Leave += new System.EventHandler(this.uteZipMaxOutputSegementSize_Leave);
            // 
            // uteOutputFileName
            // 
            this.uteOutputFileName.Location = new System.Drawing.Point(150, 39);
            this.uteOutputFileName.Name = "uteOutputFileName";
            this.uteOutputFileName.ShowOverflowIndicator = true;
            this.uteOutputFileName.Size = new System.Drawing.Size(468, 21);
            this.uteOutputFileName.TabIndex = 10;
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Location = new System.Drawing.Point(316, 558);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(81, 23);
            this.ubtnCancel.TabIndex = 7;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.Click += new System.EventHandler(this.ubtnCancel_Click);
            // 
            // ultraButton3
            // 
            this.ultraButton3.Location = new System.Drawing.Point(571, -566);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(84, 23);
            this.ultraButton3.TabIndex = 6;
            this.ultraButton3.Text = "Übernehmen";
            // 
            // ubtnDelProfile
            // 
            this.ubtnDelProfile.Location = new System.Drawing.Point(534, 10);
            this.ubtnDelProfile.Name = "ubtnDelProfile";
            this.ubtnDelProfile.Size = new System.Drawing.Size(84, 23);
            this.ubtnDelProfile.TabIndex = 6;
            this.ubtnDelProfile.Text = "Profil löschen";
            this.ubtnDelProfile.Click += new System.EventHandler(this.ubtnDelProfile_Click);
            // 
            // ubtnNewProfile
            // 
            this.ubtnNewProfile.Location = new System.Drawing.Point(444, 10);
            this.ubtnNewProfile.Name = "ubtnNewProfile";
            this.ubtnNewProfile.Size = new System.Drawing.Size(84, 23);
            this.ubtnNewProfile.TabIndex = 6;
            this.ubtnNewProfile.Text = "Neues Profil";
            this.ubtnNewProfile.Click += new System.EventHandler(this.ubtnNewProfile_Click);
            // 
            // ubtnApply
            // 
            this.ubtnApply.Location = new System.Drawing.Point(227, 558);
            this.ubtnApply.Name = "ubtnApply";
            this.ubtnApply.Size = new System.Drawing.Size(83, 23);
            this.ubtnApply.TabIndex = 6;
            this.ubtnApply.Text = "Übernehmen";
            this.ubtnApply.Click += new System.EventHandler(this.ubtnApply_Click);
            // 
            // ugrpbDaten
            // 
            this.ugrpbDaten.Controls.Add(this.ulBuchungsdaten);
            this.ugrpbDaten.Controls.Add(this.uceBuchungsExport);
            this.ugrpbDaten.Controls.Add(this.ucheMandantenInfoExport);
            this.ugrpbDaten.Controls.Add(this.ucheDmsHistoryExport);
            this.ugrpbDaten.Controls.Add(this.ucheIndexExport);
            this.ugrpbDaten.Controls.Add(this.ucheSachkontenExport);
            this.ugrpbDaten.Controls.Add(this.uchePersonenkontenExport);
            this.ugrpbDaten.Location = new System.Drawing.Point(10, 123);
            this.ugrpbDaten.Name = "ugrpbDaten";
            this.ugrpbDaten.Size = new System.Drawing.Size(608, 80);
            this.ugrpbDaten.TabIndex = 1;
            this.ugrpbDaten.Text = "Daten";
            // 
            // ulBuchungsdaten
            // 
            this.ulBuchungsdaten.Location = new System.Drawing.Point(10, 47);
            this.ulBuchungsdaten.Name = "ulBuchungsdaten";
            this.ulBuchungsdaten.Size = new System.Drawing.Size(88, 23);
            this.ulBuchungsdaten.TabIndex = 15;
            this.ulBuchungsdaten.Text = "Buchungsdaten";
            // 
            // uceBuchungsExport
            // 
            this.uceBuchungsExport.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceBuchungsExport.Location = new System.Drawing.Point(104, 44);
            this.uceBuchungsExport.Name = "uceBuchungsExport";
            this.uceBuchungsExport.ShowOverflowIndicator = true;
            this.uceBuchungsExport.Size = new System.Drawing.Size(228, 21);
            this.uceBuchungsExport.TabIndex = 14;
            // 
            // ucheMandantenInfoExport
            // 
            this.ucheMandantenInfoExport.Checked = true;
            this.ucheMandantenInfoExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheMandantenInfoExport.Location = new System.Drawing.Point(10, 19);
            this.ucheMandantenInfoExport.Name = "ucheMandantenInfoExport";
            this.ucheMandantenInfoExport.Size = new System.Drawing.Size(119, 20);
            this.ucheMandantenInfoExport.TabIndex = 13;
            this.ucheMandantenInfoExport.Text = "Mandantendaten";
            // 
            // ucheDmsHistoryExport
            // 
            this.ucheDmsHistoryExport.Checked = true;
            this.ucheDmsHistoryExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheDmsHistoryExport.Location = new System.Drawing.Point(480, 19);
            this.ucheDmsHistoryExport.Name = "ucheDmsHistoryExport";
            this.ucheDmsHistoryExport.Size = new System.Drawing.Size(103, 20);
            this.ucheDmsHistoryExport.TabIndex = 12;
            this.ucheDmsHistoryExport.Text = "DMS Historie";
            // 
            // ucheIndexExport
            // 
            this.ucheIndexExport.Checked = true;
            this.ucheIndexExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheIndexExport.Location = new System.Drawing.Point(364, 19);
            this.ucheIndexExport.Name = "ucheIndexExport";
            this.ucheIndexExport.Size = new System.Drawing.Size(102, 20);
            this.ucheIndexExport.TabIndex = 11;
            this.ucheIndexExport.Text = "Heftungsindex";
            // 
            // ucheSachkontenExport
            // 
            this.ucheSachkontenExport.Checked = true;
            this.ucheSachkontenExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheSachkontenExport.Location = new System.Drawing.Point(267, 19);
            this.ucheSachkontenExport.Name = "ucheSachkontenExport";
            this.ucheSachkontenExport.Size = new System.Drawing.Size(83, 20);
            this.ucheSachkontenExport.TabIndex = 10;
            this.ucheSachkontenExport.Text = "Sachkonten";
            // 
            // uchePersonenkontenExport
            // 
            this.uchePersonenkontenExport.Checked = true;
            this.uchePersonenkontenExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uchePersonenkontenExport.Location = new System.Drawing.Point(143, 19);
            this.uchePersonenkontenExport.Name = "uchePersonenkontenExport";
            this.uchePersonenkontenExport.Size = new System.Drawing.Size(110, 20);
            this.uchePersonenkontenExport.TabIndex = 9;
            this.uchePersonenkontenExport.Text = "Personenkonten";
            // 
            // ucheShowProgressBar
            // 
            this.ucheShowProgressBar.Checked = true;
            this.ucheShowProgressBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheShowProgressBar.Location = new System.Drawing.Point(20, 523);
            this.ucheShowProgressBar.Name = "ucheShowProgressBar";
            this.ucheShowProgressBar.Size = new System.Drawing.Size(198, 20);
            this.ucheShowProgressBar.TabIndex = 3;
            this.ucheShowProgressBar.Text = "Fortschrittsanzeige sichtbar.";
            // 
            // ugrpbDokumenten
            // 
            this.ugrpbDokumenten.Controls.Add(this.ugbFormate);
            this.ugrpbDokumenten.Controls.Add(this.ucheUseAbsoluteFilePath);
            this.ugrpbDokumenten.Controls.Add(this.ucheUseOriginalDocFileName);
            this.ugrpbDokumenten.Location = new System.Drawing.Point(10, 209);
            this.ugrpbDokumenten.Name = "ugrpbDokumenten";
            this.ugrpbDokumenten.Size = new System.Drawing.Size(608, 245);
            this.ugrpbDokumenten.TabIndex = 1;
            this.ugrpbDokumenten.Text = "Dateien";
            // 
            // ugbFormate
            // 
            this.ugbFormate.Controls.Add(this.uceVolltextOutput);
            this.ugbFormate.Controls.Add(this.ulVolltextOutput);
            this.ugbFormate.Controls.Add(this.uceAnnotationOutput);
            this.ugbFormate.Controls.Add(this.ulAnnotationOutput);
            this.ugbFormate.Controls.Add(this.uceThumbViewOutput);
            this.ugbFormate.Controls.Add(this.uceThumbOutput);
            this.ugbFormate.Controls.Add(this.ulThumbOutput);
            this.ugbFormate.Controls.Add(this.uceDocAnnoBrandingViewOutput);
            this.ugbFormate.Controls.Add(this.ulDocAnnoBrandingViewOutput);
            this.ugbFormate.Controls.Add(this.uceDocViewOutput);
            this.ugbFormate.Controls.Add(this.ultraLabel1);
            this.ugbFormate.Controls.Add(this.ulDocViewOutput);
            this.ugbFormate.Controls.Add(this.uceDocOutput);
            this.ugbFormate.Controls.Add(this.ulDocOutput);
            this.ugbFormate.Location = new System.Drawing.Point(12, 54);
            this.ugbFormate.Name = "ugbFormate";
            this.ugbFormate.Size = new System.Drawing.Size(584, 185);
            this.ugbFormate.TabIndex = 10;
            this.ugbFormate.Text = "Ausgabeformate der Seiten";
            // 
            // uceVolltextOutput
            // 
            this.uceVolltextOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceVolltextOutput.Location = new System.Drawing.Point(100, 132);
            this.uceVolltextOutput.Name = "uceVolltextOutput";
            this.uceVolltextOutput.ShowOverflowIndicator = true;
            this.uceVolltextOutput.Size = new System.Drawing.Size(135, 21);
            this.uceVolltextOutput.TabIndex = 41;
            // 
            // ulVolltextOutput
            // 
            this.ulVolltextOutput.Location = new System.Drawing.Point(9, 136);
            this.ulVolltextOutput.Name = "ulVolltextOutput";
            this.ulVolltextOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulVolltextOutput.Size = new System.Drawing.Size(79, 23);
            this.ulVolltextOutput.TabIndex = 42;
            this.ulVolltextOutput.Text = "Volltext";
            // 
            // uceAnnotationOutput
            // 
            this.uceAnnotationOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceAnnotationOutput.Location = new System.Drawing.Point(100, 105);
            this.uceAnnotationOutput.Name = "uceAnnotationOutput";
            this.uceAnnotationOutput.ShowOverflowIndicator = true;
            this.uceAnnotationOutput.Size = new System.Drawing.Size(135, 21);
            this.uceAnnotationOutput.TabIndex = 39;
            // 
            // ulAnnotationOutput
            // 
            this.ulAnnotationOutput.Location = new System.Drawing.Point(9, 109);
            this.ulAnnotationOutput.Name = "ulAnnotationOutput";
            this.ulAnnotationOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulAnnotationOutput.Size = new System.Drawing.Size(79, 23);
            this.ulAnnotationOutput.TabIndex = 40;
            this.ulAnnotationOutput.Text = "Anmerkungen";
            // 
            // uceThumbViewOutput
            // 
            this.uceThumbViewOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceThumbViewOutput.Location = new System.Drawing.Point(356, 78);
            this.uceThumbViewOutput.Name = "uceThumbViewOutput";
            this.uceThumbViewOutput.ShowOverflowIndicator = true;
            this.uceThumbViewOutput.Size = new System.Drawing.Size(135, 21);
            this.uceThumbViewOutput.TabIndex = 37;
            // 
            // uceThumbOutput
            // 
            this.uceThumbOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceThumbOutput.Location = new System.Drawing.Point(100, 78);
            this.uceThumbOutput.Name = "uceThumbOutput";
            this.uceThumbOutput.ShowOverflowIndicator = true;
            this.uceThumbOutput.Size = new System.Drawing.Size(135, 21);
            this.uceThumbOutput.TabIndex = 35;
            // 
            // ulThumbOutput
            // 
            this.ulThumbOutput.Location = new System.Drawing.Point(9, 88);
            this.ulThumbOutput.Name = "ulThumbOutput";
            this.ulThumbOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulThumbOutput.Size = new System.Drawing.Size(79, 23);
            this.ulThumbOutput.TabIndex = 36;
            this.ulThumbOutput.Text = "Vorschaubild";
            // 
            // uceDocAnnoBrandingViewOutput
            // 
            this.uceDocAnnoBrandingViewOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceDocAnnoBrandingViewOutput.Location = new System.Drawing.Point(100, 51);
            this.uceDocAnnoBrandingViewOutput.Name = "uceDocAnnoBrandingViewOutput";
            this.uceDocAnnoBrandingViewOutput.ShowOverflowIndicator = true;
            this.uceDocAnnoBrandingViewOutput.Size = new System.Drawing.Size(135, 21);
            this.uceDocAnnoBrandingViewOutput.TabIndex = 33;
            // 
            // ulDocAnnoBrandingViewOutput
            // 
            this.ulDocAnnoBrandingViewOutput.Location = new System.Drawing.Point(9, 51);
            this.ulDocAnnoBrandingViewOutput.Name = "ulDocAnnoBrandingViewOutput";
            this.ulDocAnnoBrandingViewOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulDocAnnoBrandingViewOutput.Size = new System.Drawing.Size(79, 33);
            this.ulDocAnnoBrandingViewOutput.TabIndex = 34;
            this.ulDocAnnoBrandingViewOutput.Text = "Dokument mit Anmerkungen";
            // 
            // uceDocViewOutput
            // 
            this.uceDocViewOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceDocViewOutput.Location = new System.Drawing.Point(356, 24);
            this.uceDocViewOutput.Name = "uceDocViewOutput";
            this.uceDocViewOutput.ShowOverflowIndicator = true;
            this.uceDocViewOutput.Size = new System.Drawing.Size(135, 21);
            this.uceDocViewOutput.TabIndex = 31;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(266, 82);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ultraLabel1.Size = new System.Drawing.Size(84, 23);
            this.ultraLabel1.TabIndex = 32;
            this.ultraLabel1.Text = "Zusäzlich als";
            // 
            // ulDocViewOutput
            // 
            this.ulDocViewOutput.Location = new System.Drawing.Point(266, 28);
            this.ulDocViewOutput.Name = "ulDocViewOutput";
            this.ulDocViewOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulDocViewOutput.Size = new System.Drawing.Size(84, 23);
            this.ulDocViewOutput.TabIndex = 32;
            this.ulDocViewOutput.Text = "Zusäzlich als";
            // 
            // uceDocOutput
            // 
            this.uceDocOutput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceDocOutput.Location = new System.Drawing.Point(100, 24);
            this.uceDocOutput.Name = "uceDocOutput";
            this.uceDocOutput.ShowOverflowIndicator = true;
            this.uceDocOutput.Size = new System.Drawing.Size(135, 21);
            this.uceDocOutput.TabIndex = 29;
            // 
            // ulDocOutput
            // 
            this.ulDocOutput.Location = new System.Drawing.Point(9, 28);
            this.ulDocOutput.Name = "ulDocOutput";
            this.ulDocOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulDocOutput.Size = new System.Drawing.Size(79, 23);
            this.ulDocOutput.TabIndex = 30;
            this.ulDocOutput.Text = "Dokument";
            // 
            // ucheUseAbsoluteFilePath
            // 
            this.ucheUseAbsoluteFilePath.Location = new System.Drawing.Point(12, 16);
            this.ucheUseAbsoluteFilePath.Name = "ucheUseAbsoluteFilePath";
            this.ucheUseAbsoluteFilePath.Size = new System.Drawing.Size(143, 32);
            this.ucheUseAbsoluteFilePath.TabIndex = 9;
            this.ucheUseAbsoluteFilePath.Text = "Absolute Pfadeingabe";
            // 
            // ucheUseOriginalDocFileName
            // 
            this.ucheUseOriginalDocFileName.Location = new System.Drawing.Point(161, 17);
            this.ucheUseOriginalDocFileName.Name = "ucheUseOriginalDocFileName";
            this.ucheUseOriginalDocFileName.Size = new System.Drawing.Size(424, 32);
            this.ucheUseOriginalDocFileName.TabIndex = 8;
            this.ucheUseOriginalDocFileName.Text = "Ursprüngliche Dateinamen beibehalten (jede Heftung wird in ein eigenes Verzeichnis" +
    " ausgegeben )";
            // 
            // ugrpbXML
            // 
            this.ugrpbXML.Controls.Add(this.ulMaxPackagedDocCount);
            this.ugrpbXML.Controls.Add(this.uteMaxPackagedDocCount);
            this.ugrpbXML.Controls.Add(this.ucheNestedXMLFormat);
            this.ugrpbXML.Controls.Add(this.ucheEmbedded_XML_Schema);
            this.ugrpbXML.Location = new System.Drawing.Point(10, 68);
            this.ugrpbXML.Name = "ugrpbXML";
            this.ugrpbXML.Size = new System.Drawing.Size(608, 49);
            this.ugrpbXML.TabIndex = 0;
            this.ugrpbXML.Text = "XML";
            // 
            // ulMaxPackagedDocCount
            // 
            this.ulMaxPackagedDocCount.Location = new System.Drawing.Point(285, 23);
            this.ulMaxPackagedDocCount.Name = "ulMaxPackagedDocCount";
            this.ulMaxPackagedDocCount.Size = new System.Drawing.Size(217, 20);
            this.ulMaxPackagedDocCount.TabIndex = 11;
            this.ulMaxPackagedDocCount.Text = "Max. Anzahl der Heftungen je XML-Datei";
            // 
            // uteMaxPackagedDocCount
            // 
            this.uteMaxPackagedDocCount.Location = new System.Drawing.Point(508, 19);
            this.uteMaxPackagedDocCount.Name = "uteMaxPackagedDocCount";
            this.uteMaxPackagedDocCount.Size = new System.Drawing.Size(56, 21);
            this.uteMaxPackagedDocCount.TabIndex = 10;
            this.uteMaxPackagedDocCount.Text = "1000";
            this.uteMaxPackagedDocCount.Leave += new System.EventHandler(this.uteMaxPackagedDocCount_Leave);
            // 
            // ucheNestedXMLFormat
            // 
            this.ucheNestedXMLFormat.Location = new System.Drawing.Point(167, 19);
            this.ucheNestedXMLFormat.Name = "ucheNestedXMLFormat";
            this.ucheNestedXMLFormat.Size = new System.Drawing.Size(112, 20);
            this.ucheNestedXMLFormat.TabIndex = 7;
            this.ucheNestedXMLFormat.Text = "Nested XML";
            // 
            // ucheEmbedded_XML_Schema
            // 
            this.ucheEmbedded_XML_Schema.Checked = true;
            this.ucheEmbedded_XML_Schema.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ucheEmbedded_XML_Schema.Location = new System.Drawing.Point(10, 19);
            this.ucheEmbedded_XML_Schema.Name = "ucheEmbedded_XML_Schema";
            this.ucheEmbedded_XML_Schema.Size = new System.Drawing.Size(149, 20);
            this.ucheEmbedded_XML_Schema.TabIndex = 6;
            this.ucheEmbedded_XML_Schema.Text = "Eingebettetes Schema";
            // 
            // _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left
            // 
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.Name = "_DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left";
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 596);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right
            // 
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(639, 28);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right";
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 596);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top
            // 
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.Name = "_DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top";
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(643, 28);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 624);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom";
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(643, 4);
            this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgXML_ExportSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(643, 628);
            this.Controls.Add(this.DlgXML_ExportSettings_Fill_Panel);
            this.Controls.Add(this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgXML_ExportSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exporteinstellungen";
            this.DlgXML_ExportSettings_Fill_Panel.ResumeLayout(false);
            this.DlgXML_ExportSettings_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceProfileNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbKomprimierung)).EndInit();
            this.ugrpbKomprimierung.ResumeLayout(false);
            this.ugrpbKomprimierung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucheExportAsZipFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteZipMaxOutputSegementSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteOutputFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbDaten)).EndInit();
            this.ugrpbDaten.ResumeLayout(false);
            this.ugrpbDaten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceBuchungsExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheMandantenInfoExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheDmsHistoryExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheIndexExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheSachkontenExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchePersonenkontenExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheShowProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbDokumenten)).EndInit();
            this.ugrpbDokumenten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugbFormate)).EndInit();
            this.ugbFormate.ResumeLayout(false);
            this.ugbFormate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceVolltextOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceAnnotationOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceThumbViewOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceThumbOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceDocAnnoBrandingViewOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceDocViewOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceDocOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheUseAbsoluteFilePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheUseOriginalDocFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbXML)).EndInit();
            this.ugrpbXML.ResumeLayout(false);
            this.ugrpbXML.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteMaxPackagedDocCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheNestedXMLFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheEmbedded_XML_Schema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Dock areas that the form manager uses along each edge of the form; their sizes set the
        /// 4-pixel borders and 28-pixel top strip around the fill panel.
        /// </summary>
        Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Left;
        Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Right;
        Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Top;
        Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXML_ExportSettings_UltraFormManager_Dock_Area_Bottom;

        /// <summary>
        /// Form manager that the dock areas refer to; InitializeComponent sets it to disabled and
        /// hidden.
        /// </summary>
        common_cs.UAFormManager uaFormManager1;
        /// <summary>
        /// Panel filling the area inside the dock areas that holds all visible controls of the
        /// dialog.
        /// </summary>
        System.Windows.Forms.Panel DlgXML_ExportSettings_Fill_Panel;

        #endregion

        #endregion
    }
}
