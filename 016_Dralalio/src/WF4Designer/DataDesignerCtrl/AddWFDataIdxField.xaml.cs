/*
 * Shows a dialog that defines or edits one workflow data field: its name, its value type, an
 * optional arc field chosen in cbxArcField, a display option and a heading. Both constructors run
 * Initialize, which fills the list of type names, opens an ODBC connection that stays open until
 * the window closes, and loads the option list. The edit constructor then preselects the combo
 * boxes and text from the given field. Changing the type asks the approve service for matching arc
 * fields and removes those already used in the template, and changing the option shows or hides
 * the heading. btnOK_Click builds a WorkflowDataField, inserts or updates it on the server, stores
 * its name in FeldName and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using Dralalio.Workflow.Designer.Properties;
using UAManagement.Server;

namespace WF4Designer.DataDesignerCtrl
{
    /// <summary>
    /// Interaktionslogik für DdcAddDataIdxField.xaml-Seite
    /// </summary>
    public partial class AddWFDataIdxField : Window
    {
        #region private Variables
        /// <summary>
        /// Holds type names made by typeof(...).ToString(), for example "System.Int32" for int;
        /// cbxType_SelectionChanged switches on these exact strings.
        /// </summary>
        ObservableCollection<string> _datatypes;
        Dralalio.Context.CSystemContext _sysContext;
        /// <summary>
        /// Opened in Initialize and closed by the Closing handler if it is still open.
        /// </summary>
        OdbcConnection _con;
        /// <summary>
        /// Fields already in the template; PrepareArcFields uses them to drop arc fields that are
        /// taken, and btnOK_Click skips the name-existence check when the array is null or empty.
        /// </summary>
        private Dralalio.ApproveService.WorkflowDataField[] _dataFields;
        /// <summary>
        /// The field being edited; stays null in create mode.
        /// </summary>
        private Dralalio.ApproveService.WorkflowDataField _fieldToUpdate;
        /// <summary>
        /// Chooses the branches taken in PrepareArcFields and btnOK_Click.
        /// </summary>
        private bool _bEditMode = false;
        /// <summary>
        /// Built anew on each OK click that gets past the input checks; callers read it through
        /// DataIdxField.
        /// </summary>
        private Dralalio.ApproveService.WorkflowDataField _dataIdxField = null;
        /// <summary>
        /// The arc-field choices; PrepareArcFields and the split-type cases clear and refill this
        /// same instance, and cbxArcField.Items.Refresh makes the combo box show the new contents.
        /// </summary>
        private List<string> _arcFields;
        private ServerInfo _serverInfo = null;
        /// <summary>
        /// Created on the first type change in either mode, or on an OK click that edits a changed
        /// field, and reused after that; create mode fetches it again on every OK click, and
        /// cbxArcField_SelectionChanged calls it directly.
        /// </summary>
        private Dralalio.ApproveService.IApproveService _uas = null;
        #endregion
        
        #region public properties
        /// <summary>
        /// Das neu erstellte IDX-Datenfeld
        /// </summary>
        public Dralalio.ApproveService.WorkflowDataField DataIdxField
        {
            get { return _dataIdxField; }
        }

        /// <summary>
        /// Die zur Auswahl stehenden Datentypen
        /// </summary>
        public ObservableCollection<string> DataTypes
        {
            get { return _datatypes; }
        }

        /// <summary>
        /// Set to the cleaned field name just before btnOK_Click closes the window; the Cancel
        /// button closes without setting it.
        /// </summary>
        public string FeldName;

        /// <summary>
        /// Alle zur Auswahl stehenden IDX-Felder
        /// </summary>
        public List<string> ArcFields { get { return _arcFields; } }
        #endregion

        #region private constant strings
        /// <summary>
        /// Filter expressions passed unchanged to WFD_ArcFields_Get, one per value type, to pick
        /// which arc fields fit that type.
        /// </summary>
        private string sArt_DATETIME = "ART = 7 OR ART = 14";
        private string sArt_INT32 = "ART = 6";
        private string sArt_STRING = "ART = 4 OR ART = 11 OR ART = 14 OR ART=9 OR ART=10";
        private string sArt_FLOAT = "ART = 5";
        private string sArt_COMBOBOX = "ART = 9";
        #endregion

        #region Constructors
        /// <summary>
        /// Konstruktor im Neuerstellungs-Modus
        /// </summary>
        /// <param name="sysContext">Der Systemkontext</param>
        /// <param name="dataFields">Die schon in dieser Templates angelegt sind</param> 
        public AddWFDataIdxField(Dralalio.Context.CSystemContext sysContext, Dralalio.ApproveService.WorkflowDataField[] dataFields, ServerInfo serverInfo)
        {
            // Selecting the first type below can raise cbxType_SelectionChanged, which needs
            // _serverInfo, so it is set first.
            _serverInfo = serverInfo;
            Initialize(sysContext, dataFields);
            this.cbxType.SelectedIndex = 0;
            // -1 leaves no arc field selected, so an OK without a choice stores an empty ArcField.
            cbxArcField.SelectedIndex = -1;
            
        }

        /// <summary>
        /// Konstruktor im Edit-Modus
        /// </summary>
        /// <param name="sysContext">Der Systemkontext</param>
        /// <param name="dataFields">Die schon in dieser Templates angelegt sind</param>  
        public AddWFDataIdxField(Dralalio.Context.CSystemContext sysContext, Dralalio.ApproveService.WorkflowDataField[] dataFields, Dralalio.ApproveService.WorkflowDataField field, ServerInfo serverInfo)
        {
            _serverInfo = serverInfo;
            // Set before Initialize so that PrepareArcFields, called when the type is selected
            // below, can read the edited field's arc field.
            this._fieldToUpdate = field;
            Initialize(sysContext, dataFields);
            // Set before the selections below, because the type selection calls PrepareArcFields,
            // which then keeps the edited field's own arc field in the list.
            _bEditMode = true;

            // IndexOf returns -1 when field.Typ is not one of the listed type names, which leaves
            // no type selected.
            int iIndex = cbxType.Items.IndexOf(field.Typ);
            this.cbxType.SelectedIndex = iIndex;

            // The type selection just above has already filled the arc-field list, so the edited
            // field's arc field can be found here; -1 if it was not returned.
            int iArcFieldIndex = cbxArcField.Items.IndexOf(field.ArcField);
            cbxArcField.SelectedIndex = iArcFieldIndex;

            // The items are boxed enum values from Initialize, so IndexOf with the field's enum
            // value finds its position.
            int iFieldOptionsIndex = cbxFieldOption.Items.IndexOf(field.FieldTypesEnum);
            cbxFieldOption.SelectedIndex = iFieldOptionsIndex;

            // The heading controls are set here as well, matching what
            // cbxFieldOption_SelectionChanged does for the same option.
            if (field.FieldTypesEnum == Dralalio.ApproveService.CWFDataField.FieldTypes.Versteckt)
            {
                lblFieldDescription.Visibility = Visibility.Hidden;
                txtFieldDescription.Visibility = Visibility.Hidden;
            }
            else
            {
                lblFieldDescription.Visibility = Visibility.Visible;
                txtFieldDescription.Visibility = Visibility.Visible;
                txtFieldDescription.Text = field.FieldLabel;
            }

            // Assigned last because the type selection above clears txtName or sets it to a fixed
            // split name.
            txtName.Text = field.Name;

            btnOK.Content = "Bearbeiten";
        }
        #endregion

        #region private methods
        /// <summary>
        /// Generelle Initialisierungsmethode
        /// </summary>
        /// <param name="sysContext">Der Systemkontext</param>
        /// <param name="dataFields">Die schon in dieser Templates angelegt sind</param>
        private void Initialize(Dralalio.Context.CSystemContext sysContext, Dralalio.ApproveService.WorkflowDataField[] dataFields)
        {
            _sysContext = sysContext;
            _dataFields = dataFields;
            // Hinzufügen der Datentypen die Unterstützt werden.
            _datatypes = new ObservableCollection<string>();
            _datatypes.Add(typeof(string).ToString());
            _datatypes.Add(typeof(int).ToString());
            _datatypes.Add(typeof(DateTime).ToString());
            _datatypes.Add(typeof(float).ToString());
            _datatypes.Add(typeof(Types.SplitField).ToString());
            _datatypes.Add(typeof(Types.CustomSplitField).ToString());

            // Verbindung zur Datenquelle öffnen
            _con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            // Stays open for the life of the window; if Open throws, the exception leaves the
            // constructor.
            _con.Open();

            // Initialisiere die ArcFields-Liste
            _arcFields = new List<string>();
            _sysContext = sysContext;

            // Controls declared in XAML exist only after InitializeComponent, so the option combo
            // box is filled after this call.
            this.InitializeComponent();

            // Enum.GetValues returns the values sorted by their numeric value; index 0 selects the
            // first of them.
            cbxFieldOption.ItemsSource = Enum.GetValues(typeof(Dralalio.ApproveService.CWFDataField.FieldTypes));
            cbxFieldOption.SelectedIndex = 0;
        }

        #endregion

        #region Events
        /// <summary>
        /// OnSelectionChanged Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Console.WriteLine("SelectedItem : {0}", cbxType.SelectedItem.ToString());

            // Prüft ob der WF-Server vorhanden ist
            if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                // The service client is created once here and reused by later handlers.
                if (_uas == null)
                {
                    _uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                }
            }
            else
            {
                // Without the server the arc-field list and the other controls keep their state.
                MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Befüllen der Arcfields DropDown-Liste ( bzw der Liste wo in die alle ArcFields getan sind )
            List<string> arcFields = new List<string>();

            // The cases match the strings built in Initialize; for example, choosing int yields
            // "System.Int32" and loads the arc fields filtered by sArt_INT32, and an unmatched
            // string changes nothing.
            switch (cbxType.SelectedItem.ToString())
            {
                case "System.Int32": // Int
                    arcFields.AddRange(_uas.WFD_ArcFields_Get(cbxType.SelectedItem.ToString(), sArt_INT32));
                    // PrepareArcFields removes arc fields already used by other fields in the
                    // template before the list is shown.
                    PrepareArcFields(arcFields);
                    cbxArcField.IsEnabled = true;
                    cbxFieldOption.IsEnabled = true;
                    txtName.IsEnabled = true;
                    // Each type change clears the name, so a name typed before the change is lost.
                    txtName.Text = "";
                    break;
                case "System.String": // String
                    arcFields.AddRange(_uas.WFD_ArcFields_Get(cbxType.SelectedItem.ToString(), sArt_STRING));
                    PrepareArcFields(arcFields);
                    cbxArcField.IsEnabled = true;
                    cbxFieldOption.IsEnabled = true;
                    txtName.IsEnabled = true;
                    txtName.Text = "";
                    break;
                case "System.DateTime": // DateTime
                    arcFields.AddRange(_uas.WFD_ArcFields_Get(cbxType.SelectedItem.ToString(), sArt_DATETIME));
                    PrepareArcFields(arcFields);
                    cbxArcField.IsEnabled = true;
                    cbxFieldOption.IsEnabled = true;
                    txtName.IsEnabled = true;
                    txtName.Text = "";
                    break;
                case "System.Single": // Float
                    arcFields.AddRange(_uas.WFD_ArcFields_Get(cbxType.SelectedItem.ToString(), sArt_FLOAT));
                    PrepareArcFields(arcFields);
                    cbxArcField.IsEnabled = true;
                    cbxFieldOption.IsEnabled = true;
                    txtName.IsEnabled = true;
                    txtName.Text = "";
                    break;
                case "Types.SplitField":
                    // Split types use no arc field: the list is emptied, the arc-field box is
                    // disabled, and the name is fixed and locked.
                    _arcFields.Clear();
                    cbxArcField.IsEnabled  = false;
                    cbxArcField.Text = "";
                    txtName.Text = "SplitErfassung";
                    txtName.IsEnabled = false;
                    // Split fields are forced to Bearbeiten, which also makes the field
                    // heading visible.
                    int i = cbxFieldOption.Items.IndexOf(Dralalio.ApproveService.CWFDataField.FieldTypes.Bearbeiten);
                    cbxFieldOption.SelectedIndex = i;
                    break;
                case "Types.CustomSplitField":
                    _arcFields.Clear();
                    cbxArcField.IsEnabled = false;
                    cbxArcField.Text = "";
                    txtName.Text = "CustomSplitErfassung";
                    txtName.IsEnabled = false;
                    int j = cbxFieldOption.Items.IndexOf(Dralalio.ApproveService.CWFDataField.FieldTypes.Bearbeiten);
                    cbxFieldOption.SelectedIndex = j;
                    break;
            }
        }

        /// <summary>
        /// Prepaired die ArcField-Liste
        /// </summary>
        /// <param name="arcFields">Die zur Verfügung stehenden ArcFields</param>
        private void PrepareArcFields(List<string> arcFields)
        {
            // Rebuilds the shared list in place instead of replacing it, so the same list instance
            // stays in use.
            _arcFields.Clear();

            // - Prüft ob das Feld noch nicht verwendet wurde
            arcFields.ForEach(delegate(string arcField)
            {
                // In edit mode an arc field is offered when no template field uses it or when it
                // is the edited field's own; with _dataFields null, neither mode offers any arc
                // field.
                if (_bEditMode)
                {
                    if (_dataFields != null)
                    {
                        // Find compares ArcField with ==, so matching is exact and case-sensitive;
                        // if another field maps to "X", "X" is left out.
                        if (_dataFields.ToList().Find(a => a.ArcField == arcField) == null)
                        {
                            _arcFields.Add(arcField);
                        }

                        // The edited field's own arc field stays available so its current choice
                        // can be preselected.
                        if (_fieldToUpdate.ArcField == arcField)
                        {
                            _arcFields.Add(arcField);
                        }
                    }
                }
                else
                {
                    // The conditional avoids calling ToList on a null array.
                    Dralalio.ApproveService.WorkflowDataField wdField = _dataFields == null ? null : _dataFields.ToList().Find(a => a.ArcField == arcField);

                    if (_dataFields != null && wdField == null)
                    {
                        _arcFields.Add(arcField);
                    }
                }
            });

            // A List<T> raises no change notifications, so Refresh makes the combo box read the
            // rebuilt list again.
            cbxArcField.Items.Refresh();
        }

        /// <summary>
        /// Closing Event vom Fenster
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddWFDataIdxFieldCtrl_Closing(object sender, CancelEventArgs e)
        {
            // Closes the connection opened in Initialize, whichever path closes the window.
            if (_con.State == ConnectionState.Open)
            {
                _con.Close();
            }
        }

        /// <summary>
        /// OK-Clicked Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // An empty name stops saving and leaves the dialog open.
            if (string.IsNullOrEmpty(txtName.Text))
            {
                MessageBox.Show("Bitte wählen Sie einen Namen für das Feld.", "Feldname", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // A heading is required only when it is visible, that is, when the option is not
            // Versteckt.
            if (txtFieldDescription.Visibility == Visibility.Visible && string.IsNullOrEmpty(txtFieldDescription.Text))
            {
                MessageBox.Show("Bitte wählen Sie eine Feld-Überschrift für das Feld.", "Feld-Überschrift", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            string sArcField = string.Empty;

            // SelectedIndex -1 means no arc field is chosen, which leaves sArcField empty.
            if (cbxArcField.SelectedIndex != -1)
                sArcField = cbxArcField.SelectedItem.ToString();

            Console.WriteLine("Name : {0} - Type : {1} - ArcField : {2}", txtName.Text, cbxType.SelectedItem.ToString(), sArcField);

            // SelectedItem holds a boxed value from Enum.GetValues, so a direct cast is enough.
            Dralalio.ApproveService.CWFDataField.FieldTypes enumOption = (Dralalio.ApproveService.CWFDataField.FieldTypes)cbxFieldOption.SelectedItem;

            // The name is trimmed, and dots, hyphens, commas and spaces are removed; " Kunden-Nr.
            // 1" becomes "KundenNr1", and this cleaned name is what gets checked, stored and put
            // in FeldName.
            _dataIdxField = new Dralalio.ApproveService.WorkflowDataField
            {
                Name = Regex.Replace(txtName.Text.Trim(), @"[\.\-\, ]", ""),
                ArcField = sArcField,
                FieldTypesEnum = enumOption,
                FieldLabel = txtFieldDescription.Text,
                TemplateGuid = ""
            };

            if (_bEditMode)
            {
                // An update is sent only when name, arc field, option or heading differ; the type
                // is not part of this comparison, and an unchanged field closes without a server
                // call.
                if ((_dataIdxField.Name != _fieldToUpdate.Name) ||
                    (_dataIdxField.ArcField != _fieldToUpdate.ArcField) ||
                    (_dataIdxField.FieldTypesEnum != _fieldToUpdate.FieldTypesEnum) ||
                    (_dataIdxField.FieldLabel != _fieldToUpdate.FieldLabel))
                {
                    Console.WriteLine("Feld wurde geändert.");

                    // Prüft ob der WF-Server vorhanden ist
                    if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                    {
                        if (_uas == null)
                        {
                            _uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                        }

                        try
                        {
                            // The update is keyed by the edited field's Guid and sends the cleaned
                            // name, the current type, the arc field, the option and the heading.
                            if (_uas.WFD_GlobalDataField_Update(_fieldToUpdate.Guid, _dataIdxField.Name, cbxType.SelectedItem.ToString(),
                                                            sArcField, enumOption, txtFieldDescription.Text, "") != Dralalio.ApproveService.CWFDataFieldCollection.Result.OK)
                            {
                                // After this error the method returns, so the dialog stays open.
                                MessageBox.Show("Fehler beim aktualisieren des Feldes.", "Feld hinzufügen", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            // Exceptions from the service call are reported as the server being
                            // unavailable, and the dialog stays open.
                            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                }
            }
            else
            {
                // Prüft ob der WF-Server vorhanden ist
                if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                {
                    // In create mode the client is fetched again on every OK click.
                    _uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);

                    // Prüft ob das Feld schon in der Templates existiert
                    if (_dataFields != null)
                    {
                        // With a null or empty _dataFields the template has no fields yet, so only
                        // the existence check is skipped; the insert below runs either way.
                        if (_dataFields.Length != 0)
                        {
                            // The check passes only the cleaned name and no template identifier.
                            if( _uas.WFD_GlobalDataField_Exists( _dataIdxField.Name ) )
                            {
                                MessageBox.Show("Dieses Feld existiert schon.\nBitte wählen Sie einen anderen Namen für das Feld.", "Feld", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                        }
                    }

                    try
                    {
                        // The insert sends the same values as the update branch, without a Guid; a
                        // non-OK result or an exception keeps the dialog open.
                        if (_uas.WFD_GlobalDataField_Insert(_dataIdxField.Name, cbxType.SelectedItem.ToString(), sArcField,
                                                            enumOption, txtFieldDescription.Text, "") != Dralalio.ApproveService.CWFDataFieldCollection.Result.OK)
                        {
                            MessageBox.Show("Fehler beim hinzufügen des Feldes.", "Feld hinzufügen", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
            }
            // The cleaned name goes to FeldName before the window closes.
            this.FeldName = _dataIdxField.Name;
            this.Close();
        }

        private void cbxFieldOption_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Versteckt hides the heading and clears its text, so btnOK_Click neither requires nor
            // stores one; Bearbeiten and Information show it again.
            switch ((Dralalio.ApproveService.CWFDataField.FieldTypes)cbxFieldOption.SelectedItem)
            {
                case Dralalio.ApproveService.CWFDataField.FieldTypes.Versteckt:
                    lblFieldDescription.Visibility = Visibility.Hidden;
                    txtFieldDescription.Visibility = Visibility.Hidden;
                    txtFieldDescription.Text = "";
                    break;
                case Dralalio.ApproveService.CWFDataField.FieldTypes.Bearbeiten:
                case Dralalio.ApproveService.CWFDataField.FieldTypes.Information:
                    lblFieldDescription.Visibility = Visibility.Visible;
                    txtFieldDescription.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// ArcField_SeletionChanged Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxArcField_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxArcField.SelectedItem != null)
            {
                // Uses the client created by an earlier type selection; the service returns the
                // arc field's kind as a number.
                int iArt = _uas.WFD_ArcFields_GetArt(cbxArcField.SelectedItem.ToString());

                // For kinds 9 and 10 the field name is taken from the arc field and locked; for
                // any other kind the name box stays editable.
                if (iArt == 9 || iArt == 10)
                {
                    this.txtName.Text = cbxArcField.SelectedItem.ToString();
                    this.txtName.IsEnabled = false;
                }
                else
                    this.txtName.IsEnabled = true;
            }
        }

        /// <summary>
        /// Button-Cancel-Clicked Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting FeldName, so any DataIdxField left from an earlier OK click
            // stays as it was.
            this.Close();
        }
        #endregion
    }
}
