/*
 * Shows the exemption certificates held by a business object in a read-only grid and lets the user
 * create, change or delete one through the editor strip below it. Initialize must run before
 * anything else: it creates the FreistellungBO, binds the grid to its data and fills the period
 * combo box. Three modes in _editMode (View, Create, Update) drive every toolbar and button
 * handler. Entering Update stores a snapshot of the chosen row in _currentRowData, and the change
 * check, the update call and the write-back to the grid all read that snapshot. Print, preview and
 * export pass the current grid column widths to the business object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

using Dorrinex.Framework.Base;
using RConnect.Definitions.Fibu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Dorrinex.App.ReWe.FreistellungBauabzugsteuer
{
    /// <summary>
    /// The main user control.
    /// </summary>
    public class Main : DevExpress.XtraEditors.XtraUserControl, ISupportControlNotification
    {
        /// <summary>
        /// Created in Initialize; every handler below reaches it without a null check, so
        /// Initialize has to run first.
        /// </summary>
        private FreistellungBO _freistellungBO;
        /// <summary>
        /// Current editor mode. View means the editors are locked, Create means a new entry is
        /// being typed, and Update means an existing grid row is being edited.
        /// </summary>
        private ViewState _editMode;
        /// <summary>
        /// Snapshot of the row being edited and its grid row handle. HasCurrentDataChanged compares
        /// against it, and UpdateFreistellung takes the old account number and ID from it.
        /// </summary>
        private CurrentRowData _currentRowData;
        /// <summary>
        /// Navigation address used by the Navigation attribute on the constructor.
        /// </summary>
        private const string RootUri = @"dorrinex-net://Dorrinex/App/ReWe/FreistellungBauabzugsteuer";

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl editGroupControl;
        private DevExpress.XtraEditors.GroupControl gridGroupControl;
        private DevExpress.XtraGrid.GridControl freistellungGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView freistellungGridView;
        private DevExpress.XtraBars.BarManager barManagerFreistellung;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSave;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNew;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrint;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrintDirectly;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPreview;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExport;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRefresh;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHelp;
        private DevExpress.XtraBars.BarSubItem barSubItemMenu;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonSave;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonNew;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonDelete;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonPrint;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonPrintDirectly;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonPreview;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonExport;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonSaveRefresh;
        private DevExpress.XtraBars.BarButtonItem barSubItemButtonHelp;
        private System.Windows.Forms.BindingSource dataTableFreistellungBindingSource;
        private DataSetFreistellung dataSetFreistellung;
        private System.Windows.Forms.BindingSource dataTableFreistellungBindingSource1;
        private Dorrinex.Framework.Windows.MFCUIBase.PDFHelpProvider pdfHelpProvider1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveRow;
        private DevExpress.XtraEditors.TextEdit textEditDateiverk;
        private DevExpress.XtraEditors.TextEdit textEditProjekt;
        private DevExpress.XtraEditors.TextEdit textEditSicherheitsNr;
        private DevExpress.XtraEditors.TextEdit textEditKurzbez;
        private DevExpress.XtraEditors.TextEdit textEditKNr;
        private DevExpress.XtraEditors.LabelControl labelControlLink;
        private DevExpress.XtraEditors.LabelControl labelControlProjekt;
        private DevExpress.XtraEditors.LabelControl labelControlSicherheitsNr;
        private DevExpress.XtraEditors.LabelControl labelControlGueltigVon;
        private DevExpress.XtraEditors.LabelControl labelControlKurzBez;
        private DevExpress.XtraEditors.LabelControl labelControlKNr;
        private DevExpress.XtraEditors.LabelControl labelControlGueltigBis;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAbbrechen;
        private DevExpress.XtraEditors.DateEdit dateEditBis;
        private DevExpress.XtraEditors.DateEdit dateEditVon;
        private DevExpress.XtraGrid.Columns.GridColumn colKontonummer;
        private DevExpress.XtraGrid.Columns.GridColumn colKurzbezeichnung;
        private DevExpress.XtraGrid.Columns.GridColumn colGueltigVon;
        private DevExpress.XtraGrid.Columns.GridColumn colGueltigBis;
        private DevExpress.XtraGrid.Columns.GridColumn colSicherheitsnummer;
        private DevExpress.XtraGrid.Columns.GridColumn colProjekt;
        private DevExpress.XtraGrid.Columns.GridColumn colDateiverknüpfung;
        private Dorrinex.Resources.ImageCollections.ResourceImageCollection resourceImageCollectionFreistellung;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDateiverk;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private System.Windows.Forms.BindingSource dataTableFreistellungBindingSource2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonKontoSuchDialog;
        private Dorrinex.Resources.ImageCollections.ResourceImageCollection resourceImageCollectionFreistellung16;
        private Dorrinex.Windows.DX.GridProfileController gridProfileControllerFreistellungen;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbZeitraum;

        #region Initialization

        /// <summary>
        /// Constructor. Initialize all components.
        /// </summary>
        [Dorrinex.Framework.Base.Navigation(Uri = RootUri, PreferredView = ViewNames.File)]
        public Main()
        {
            // Designer setup only. Data binding and the initial edit state are set later, in
            // Initialize.
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the user control with the given parameter.
        /// </summary>
        /// <param name="mandantennummer">The MandantenNummer.</param>
        /// <returns>True, if all checks are successful, otherwise false.</returns>
        public bool Initialize(uint mandantennummer)
        {
            // Returns false and leaves the control unbound when the business object cannot be
            // initialised for the given mandant number.
            var result = true;
            _freistellungBO = new FreistellungBO();
            if (_freistellungBO.Initialize(mandantennummer))
            {
                // Puts the control into View mode. ChangeEditState(false) locks every editor, sets
                // the button caption to "Ändern" and clears the fields.
                _editMode = ViewState.View;
                ChangeEditState(false);
                this.pdfHelpProvider1.SetHelpString(this, "HID_FINANZBUCHHALTUNG_STAMMDATEN_FREISTELLUNGSBESCHEINIGUNGEN_NACH_A7_48B_ESTG");
                this.pdfHelpProvider1.SetShowHelp(this, true);
                // Points the grid's binding source at the business object's data. This replaces
                // the designer binding to the local dataSetFreistellung.
                this.dataTableFreistellungBindingSource.DataSource = _freistellungBO.DataSource;
                // Setting SelectedIndex raises cmbZeitraum_SelectedIndexChanged, which writes the
                // same index back into the business object.
                this.cmbZeitraum.SelectedIndex = _freistellungBO._zeitraumPrueffall;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Saves the Stammdaten first and releases the lock afterwards, so the save still runs
        /// while the lock is held.
        /// </summary>
        internal void UnLock()
        {
            _freistellungBO.SaveStammdaten();
            _freistellungBO.UnLock();
        }

        #endregion

        #region ISupportControlNotification Members

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void BuildUp()
        {
            // nothing to do
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        /// <param name="parentSaveMode">Not used.</param>
        /// <returns>true.</returns>
        public bool CanClose(SaveMode parentSaveMode)
        {
            // Closing is never blocked, even while the editors hold unsaved input.
            return true;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void TearDown()
        {
            // nothing to do
        }

        #endregion

        #region General methods

        /// <summary>
        /// Start edit of a Freistellung.
        /// </summary>
        public void StartEditFreistellung()
        {
            // Only the first selected row is loaded into the editors.
            int[] rows = this.freistellungGridView.GetSelectedRows();
            if (rows.Length > 0)
            {
                // The DataRow is read by position: 0 account number, 1 name, 2 and 3 the validity
                // dates, 4 security number, 5 project, 6 file link, 7 ID. That order must match
                // the data table's column order.
                DataRow row = this.freistellungGridView.GetDataRow(Convert.ToInt32(rows[0]));
                if (row != null)
                {
                    this.textEditKNr.EditValue = Convert.ToUInt64(row[0]);// KontoNr
                    this.textEditKurzbez.EditValue = Convert.ToString(row[1]);// Kurzbezeichnungs
                    this.dateEditVon.DateTime = Convert.ToDateTime(row[2]);// GueltigVon
                    this.dateEditBis.DateTime = Convert.ToDateTime(row[3]); // GueltigBis
                    this.textEditSicherheitsNr.Text = Convert.ToString(row[4]);//SicherheitsNr
                    this.textEditProjekt.EditValue = Convert.ToString(row[5]);//Projekt
                    this.textEditDateiverk.EditValue = Convert.ToString(row[6]);//Dokument
                    // From here on, Save and the save button update this row instead of creating a
                    // new one.
                    this._editMode = ViewState.Update;
                    // A null account number counts as 0, the value used for entries with no
                    // account link.
                    ulong kontoNr = (this.textEditKNr.EditValue == null) ? 0 : Convert.ToUInt64(this.textEditKNr.EditValue);
                    // Both branches below do the same thing: account number and name stay locked
                    // and every other text editor is enabled. DevExpress date and combo editors
                    // derive from ButtonEdit, and ButtonEdit derives from TextEdit, so they are
                    // covered as well.
                    foreach (object controls in this.editGroupControl.Controls)
                    {
                        if (controls != null)
                        {
                            if (kontoNr == 0)
                            {
                                if (controls is DevExpress.XtraEditors.TextEdit && (controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKurzbez" && (controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKNr")
                                {
                                    (controls as DevExpress.XtraEditors.TextEdit).Enabled = true;
                                }
                            }
                            else
                            {
                                if (controls is DevExpress.XtraEditors.TextEdit && (controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKurzbez" && (controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKNr")
                                {
                                    (controls as DevExpress.XtraEditors.TextEdit).Enabled = true;
                                }
                            }    
                            if (controls is DevExpress.XtraEditors.ButtonEdit)
                            {
                                (controls as DevExpress.XtraEditors.ButtonEdit).Enabled = true;
                            }
                        }                        
                    }                    
                    // The account number cannot be changed during an update, so the account search
                    // button stays disabled too.
                    this.simpleButtonKontoSuchDialog.Enabled = false;
                    this.simpleButtonAbbrechen.Visible = true;
                    this.simpleButtonDateiverk.Enabled = true;
                    this.simpleButtonSaveRow.Text = "Speichern";

                    // Must come after the editors are filled. For an entry with account 0,
                    // GetRowData reads the name from textEditKurzbez, which was set from row[1] a
                    // few lines above.
                    this._currentRowData.Data = GetRowData(rows[0]);
                    this._currentRowData.RowHandler = rows[0];

                }
            }

        }

        /// <summary>
        /// Changes the edit state of this user control.
        /// </summary>
        /// <param name="enabled">True - start edit, false - abort edit.</param>
        private void ChangeEditState(bool enabled)
        {
            // Passing true unlocks the editors for input. Passing false locks them all, returns to
            // View mode and clears the fields.
            if (enabled)
            {                
                // With account 0, the name editor keeps whatever Enabled state it already has.
                // With any other account it is always locked, because the name then comes from the
                // account.
                ulong kontoNr = (this.textEditKNr.EditValue == null) ? 0 : Convert.ToUInt64(this.textEditKNr.EditValue);  
                if (kontoNr == 0)
                {
                    foreach (object controls in this.editGroupControl.Controls)
                    {                        
                        if (controls != null)
                        {
                            if (controls is DevExpress.XtraEditors.TextEdit && (controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKurzbez")
                            {
                                (controls as DevExpress.XtraEditors.TextEdit).Enabled = enabled;
                            }
                            if (controls is DevExpress.XtraEditors.ButtonEdit)
                            {
                                (controls as DevExpress.XtraEditors.ButtonEdit).Enabled = enabled;
                            }
                        }                       
                    }
                }
                else
                {
                    foreach (object controls in this.editGroupControl.Controls)
                    {
                        if (controls != null)
                        {
                            if (controls is DevExpress.XtraEditors.TextEdit)
                            {
                                if((controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKurzbez")
                                {
                                    (controls as DevExpress.XtraEditors.TextEdit).Enabled = enabled;
                                }
                                else
                                {
                                    (controls as DevExpress.XtraEditors.TextEdit).Enabled = false;
                                }                                
                            }
                            if (controls is DevExpress.XtraEditors.ButtonEdit)
                            {
                                (controls as DevExpress.XtraEditors.ButtonEdit).Enabled = enabled;
                            }
                        }
                    }
                }               
            }
            else
            {                
                // Locks every TextEdit, including date and combo editors, since those derive from
                // it.
                foreach (object controls in this.editGroupControl.Controls)
                {
                    if (controls != null)
                    {
                        if (controls is DevExpress.XtraEditors.TextEdit)
                        {
                            (controls as DevExpress.XtraEditors.TextEdit).Enabled = enabled;
                        }
                        if (controls is DevExpress.XtraEditors.ButtonEdit)
                        {
                            (controls as DevExpress.XtraEditors.ButtonEdit).Enabled = enabled;
                        }
                    }
                }
            }

            if (enabled)
            {                
                this.simpleButtonSaveRow.Text = "Speichern";
                // Fields are cleared on unlock only when creating. An update keeps the values
                // loaded from the row.
                if (this._editMode == ViewState.Create)
                {
                    ClearFields();
                }
            }
            else
            {
                this.simpleButtonSaveRow.Text = "Ändern";
                this._editMode = ViewState.View;
                // Clears the fields, so anything that needs the editor values, such as the grid
                // write-back in UpdateFreistellung, must run before this call.
                ClearFields();
            }

            this.simpleButtonAbbrechen.Visible = enabled;
            this.simpleButtonDateiverk.Enabled = enabled;            
            this.simpleButtonKontoSuchDialog.Enabled = enabled;
            // cmbZeitraum sits inside editGroupControl and is a ButtonEdit, so the loops above
            // also change it. This line keeps it enabled in every mode.
            this.cmbZeitraum.Enabled = true;
        }
        
        /// <summary>
        /// Clear the fields on the screen
        /// </summary>
        private void ClearFields()
        {
            // A null account number makes GetFieldData report account 0.
            this.textEditKNr.EditValue = null;            
            this.textEditKurzbez.EditValue = "";
            // Each date editor ends with a null EditValue, so it shows empty. The AllowNullInput
            // setting does not stop code from assigning null.
            this.dateEditVon.DateTime = System.DateTime.Today;
            this.dateEditVon.EditValue = null;
            this.dateEditBis.DateTime = System.DateTime.Today;
            this.dateEditBis.EditValue = null;            
            // Text fields are set to an empty string instead of null, so the ToString() calls in
            // GetFieldData do not meet null after a clear.
            this.textEditSicherheitsNr.EditValue = "";
            this.textEditProjekt.EditValue = "";
            this.textEditDateiverk.EditValue = "";
        }

        /// <summary>
        /// Get the contents of the entry screen.
        /// </summary>
        /// <returns>The Freistellungsdata.</returns>
        private KreditorSteuerFreistellungInfo GetFieldData()
        {
            KreditorSteuerFreistellungInfo info = new KreditorSteuerFreistellungInfo();
            // A null account number is taken as 0.
            info.Kreditorkonto = (this.textEditKNr.EditValue == null) ? 0 : Convert.ToUInt64(this.textEditKNr.EditValue);
            info.GueltigVon = this.dateEditVon.DateTime;
            info.GueltigBis = this.dateEditBis.DateTime;
            // These calls expect the editors to hold non-null values, which ClearFields and
            // StartEditFreistellung provide.
            info.SicherheitsNr = this.textEditSicherheitsNr.EditValue.ToString();
            info.Projekt = this.textEditProjekt.EditValue.ToString();
            info.DateiVerk = this.textEditDateiverk.EditValue.ToString();
            // Entries without an account get the mandant's short name instead. Example: with the
            // account field empty, Kreditorkonto is 0 and Name_ohneKontoVerknuepfung becomes
            // GetMandantKurzbezeichnung().
            if (info.Kreditorkonto == 0)
            {
                info.Name_ohneKontoVerknuepfung = _freistellungBO.GetMandantKurzbezeichnung();
            }
            return info;
        }


        /// <summary>
        /// Builds the snapshot for a grid row handle using the same positional columns as
        /// StartEditFreistellung, plus the ID from index 7. Column 1 is not read; for account 0 the
        /// name comes from the name editor instead. If the handle has no DataRow, an empty info
        /// object is returned.
        /// </summary>
        private KreditorSteuerFreistellungInfo GetRowData(int handler)
        {
            KreditorSteuerFreistellungInfo info = new KreditorSteuerFreistellungInfo();            
            DataRow row = this.freistellungGridView.GetDataRow(handler); 
            if (row != null)
            {
                info.Kreditorkonto = Convert.ToUInt64(row[0]);
                info.GueltigVon = Convert.ToDateTime(row[2]);
                info.GueltigBis = Convert.ToDateTime(row[3]);
                info.SicherheitsNr = Convert.ToString(row[4]);
                info.Projekt = Convert.ToString(row[5]);
                info.DateiVerk = Convert.ToString(row[6]);
                info.ID = Convert.ToString(row[7]);
                if (info.Kreditorkonto == 0)
                {
                    info.Name_ohneKontoVerknuepfung = this.textEditKurzbez.EditValue.ToString();
                }
            }
            return info;
        }

        /// <summary>
        /// Returns true only when the editor values differ from the snapshot and the user refuses
        /// to discard them. Returns false when nothing changed or the user agreed to discard, so
        /// callers go ahead only on false.
        /// </summary>
        private bool HasCurrentDataChanged(KreditorSteuerFreistellungInfo newData)
        {
            bool result = false;            
            // Any one differing field is enough. In Create mode the snapshot is a fresh, empty
            // info object, so any typed value counts as a change.
            result = (_currentRowData.Data.Kreditorkonto != newData.Kreditorkonto);
            result = result || (_currentRowData.Data.GueltigVon != newData.GueltigVon);
            result = result || (_currentRowData.Data.GueltigBis != newData.GueltigBis);
            result = result || (_currentRowData.Data.SicherheitsNr != newData.SicherheitsNr);
            result = result || (_currentRowData.Data.Name_ohneKontoVerknuepfung != newData.Name_ohneKontoVerknuepfung);
            result = result || (_currentRowData.Data.Projekt != newData.Projekt);
            result = result || (_currentRowData.Data.DateiVerk != newData.DateiVerk);

            if (result)
            {
                if (MessageBox.Show("Sollen die Änderungen verworfen werden?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    result = false;
                }
            }

            return result;
        }
        #endregion

        #region Menu and Button Handlers

        #region Sub-Item-Menu-Handlers
        /// <summary>
        /// Uses the same logic as barButtonItemSave_ItemClick: create or update depending on the
        /// mode, then SaveStammdaten in every mode, View included.
        /// </summary>
        private void barSubItemButtonSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this._editMode == ViewState.Create)
            {
                CreateFreistellung();
            }
            else if (_editMode == ViewState.Update)
            {
                UpdateFreistellung();
            }

            // Runs even when the create or update call above failed or there was nothing to save.
            _freistellungBO.SaveStammdaten();
        }

        private void barSubItemButtonNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.StartCreateFreistellung();
        }

        private void barSubItemButtonDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DeleteFreistellung();
        }

        private void barSubItemButtonPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Print();
        }

        private void barSubItemButtonPrintDirectly_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.PrintDirectly();
        }

        private void barSubItemButtonPreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Preview();
        }

        private void barSubItemButtonExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Export();
        }

        /// <summary>
        /// Despite the item name, this only reloads the data through Refresh and does not save.
        /// </summary>
        private void barSubItemButtonSaveRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Refresh();
        }

        private void barSubItemButtonHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Help();
        }
        #endregion Sub-Item-Menu-Handlers

        #region Normal-Menu-Handlers
        /// <summary>
        /// The toolbar Save button. Its outcome matches the menu Save item and the editor strip's
        /// save button in the same mode, except that it also calls SaveStammdaten.
        /// </summary>
        private void barButtonItemSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this._editMode == ViewState.Create)
            {
                CreateFreistellung();
            }
            else if (_editMode == ViewState.Update)
            {
                UpdateFreistellung();
            }

            _freistellungBO.SaveStammdaten();
        }

        private void barButtonItemNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.StartCreateFreistellung();
        }

        private void barButtonItemDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.DeleteFreistellung();
        }

        private void barButtonItemPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Print();
        }

        private void barButtonItemPrintDirectly_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.PrintDirectly();
        }

        private void barButtonItemPreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Preview();
        }

        private void barButtonItemExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Export();
        }

        private void barButtonItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Refresh();
        }
       
        private void barButtonItemHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Help();
        }
        #endregion Normal-Menu-Handlers

        #region Create-Update-Delete
        /// <summary>
        /// Save the changed Freistellung
        /// </summary>
        private void UpdateFreistellung()
        {            
            // Collects the current editor values and takes the ID from the snapshot, because the
            // editors have no ID field.
            KreditorSteuerFreistellungInfo freistellungsInfo = this.GetFieldData();
            freistellungsInfo.ID = this._currentRowData.Data.ID;
            // Passes the snapshot's account number as the old key beside the new data. A return
            // value of 0 is treated as success; any other value leaves the control in Update mode
            // with the editors unchanged.
            if (this._freistellungBO.UpdateFreistellung(this._currentRowData.Data.Kreditorkonto, freistellungsInfo) == 0)
            {
                // update data in current row
                int loc = 0;
                DevExpress.XtraGrid.Columns.GridColumn IDcol = this.freistellungGridView.Columns["ID"];
                // Finds the grid row by ID, starting from row handle 0, rather than trusting the
                // stored RowHandler, because sorting or filtering can change handles. A negative
                // result means no row has that ID, and the grid is left untouched.
                loc = this.freistellungGridView.LocateByValue(loc, IDcol, this._currentRowData.Data.ID);
                if (loc > -1)
                {
                    DataRow currentRow = this.freistellungGridView.GetDataRow(loc);
                    if (currentRow != null)
                    {
                        // Writes the editor values into the bound row so the grid shows the change
                        // without a reload. This must happen before ChangeEditState(false) clears
                        // the editors.
                        currentRow[0] = this.textEditKNr.EditValue;
                        currentRow[1] = this.textEditKurzbez.EditValue;
                        currentRow[2] = this.dateEditVon.DateTime;
                        currentRow[3] = this.dateEditBis.DateTime;
                        currentRow[4] = this.textEditSicherheitsNr.EditValue;
                        currentRow[5] = this.textEditProjekt.EditValue;
                        currentRow[6] = this.textEditDateiverk.EditValue;
                    }
                }
                ChangeEditState(false);
            }
        }

        /// <summary>
        /// Create a new Freistellung.
        /// </summary>
        private void CreateFreistellung()
        {            
            KreditorSteuerFreistellungInfo freistellungInfo = this.GetFieldData();
           
            // As with update, 0 means success and returns the control to View mode. On any other
            // result the typed values stay in place.
            if (_freistellungBO.CreateFreistellung(freistellungInfo) == 0)
            {
                ChangeEditState(false);               
            }
        }

        /// <summary>
        /// Start to create a new Freistellung.
        /// </summary>
        private void StartCreateFreistellung()
        {            
            bool result = false;
            // Outside View mode, unsaved changes have to be dropped or confirmed first. If the
            // user keeps them, nothing happens.
            if (this._editMode != ViewState.View)
            {
                if (!this.HasCurrentDataChanged(this.GetFieldData()))
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            if (result)
            {                
                // Removes the grid focus so no row looks selected while a new entry is typed.
                this.freistellungGridView.FocusedRowHandle = GridControl.InvalidRowHandle;  
                this._editMode = ViewState.Create;               
                foreach (object controls in this.editGroupControl.Controls)
                {
                    if (controls != null)
                    {
                        if (controls is DevExpress.XtraEditors.TextEdit)
                        {
                            // Every text editor except the name is enabled, so an account number
                            // can be typed. The name is filled from the account lookup.
                            if ((controls as DevExpress.XtraEditors.TextEdit).Name != "textEditKurzbez")
                            {
                                (controls as DevExpress.XtraEditors.TextEdit).Enabled = true;
                            }
                            else
                            {
                                (controls as DevExpress.XtraEditors.TextEdit).Enabled = false;
                            }                                
                        }
                        if (controls is DevExpress.XtraEditors.ButtonEdit)
                        {
                            (controls as DevExpress.XtraEditors.ButtonEdit).Enabled = true;
                        }                        
                    }
                }

                this.simpleButtonSaveRow.Text = "Speichern";
                this.ClearFields();
                this.simpleButtonAbbrechen.Visible = true;
                this.simpleButtonDateiverk.Enabled = true;
                this.simpleButtonKontoSuchDialog.Enabled = true;
                // An empty snapshot makes HasCurrentDataChanged treat any input as a change, and
                // RowHandler holds no grid row.
                this._currentRowData.Data = new KreditorSteuerFreistellungInfo();
                this._currentRowData.RowHandler = GridControl.InvalidRowHandle;
                this.textEditKNr.Focus();
            }
        }

        /// <summary>
        /// Delete a Freistellung.
        /// </summary>
        private void DeleteFreistellung()
        {
            // A running update is cancelled first, which also clears the editors.
            if (_editMode == ViewState.Update)
            {
                ChangeEditState(false);
            }           

            int[] rows = this.freistellungGridView.GetSelectedRows();
            if (rows.Length  > 0)
            {
                if (MessageBox.Show("Wollen Sie die in der Übersicht markierte Freistellungsbescheinigung wirklich löschen?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Each deletion uses the account number at index 0 and the ID at index 7 of
                    // the first selected row.
                    foreach (var selectedRow in rows)
                    {
                        DataRow row = this.freistellungGridView.GetDataRow(Convert.ToInt32(rows[0]));
                        if (row != null)
                        {
                            _freistellungBO.DeleteFreistellung(Convert.ToUInt64(row[0]), Convert.ToString(row[7]));
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Es wurde in der Übersicht keine Freistellungsbescheinigung ausgewählt.", "DORRINEX", MessageBoxButtons.OK);
            }
        }
        #endregion Create-Update-Delete

        #region Print

        private void Print()
        {
            _freistellungBO.Print(this.GetWidhts());
        }

        private void PrintDirectly()
        {
            this._freistellungBO.PrintDirectly(this.GetWidhts());
        }

        private void Preview()
        {
            this._freistellungBO.Preview(this.GetWidhts());
        }

        private void Export()
        {
            this._freistellungBO.Export(this.GetWidhts());
        }

        /// <summary>
        /// Returns one width per column in the grid's column collection order, including the ID
        /// column that is not shown. The print and export methods of the business object receive
        /// this list as given.
        /// </summary>
        private List<int> GetWidhts()
        {
            List<int> widths = new List<int>();
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in this.freistellungGridView.Columns)
            {
                widths.Add(column.Width);
            }
            return widths;
        }
        #endregion Print
        
        /// <summary>
        /// Refreshes the Data in the responsible data set.
        /// </summary>
        private void Refresh()
        {
            // Reloads through the business object and leaves the editor mode unchanged.
            _freistellungBO.RefreshData();
        }

        private void Help()
        {
            // Opens help at the same topic key that Initialize registered for F1.
            this.pdfHelpProvider1.ShowHelpManually(this,"HID_FINANZBUCHHALTUNG_STAMMDATEN_FREISTELLUNGSBESCHEINIGUNGEN_NACH_A7_48B_ESTG");
        }
        #endregion Menu Handlers

        #region Edit Handlers

        private void freistellungGridView_DoubleClick(object sender, EventArgs e)
        {
            bool result = true;
            // Hit-tests the current mouse position, because DoubleClick carries no location.
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            var point = view.GridControl.PointToClient(Control.MousePosition);
            var info = view.CalcHitInfo(point);
            if (info.InRow || info.InRowCell)
            {
                // A double-click on the file link cell opens the file with its associated program
                // and does not start editing. A missing file only shows a message.
                if ((info.Column is null ? "" : info.Column.GetCaption()) == "Dateiverknüpfung")
                {
                    result = false;
                    DataRow row = this.freistellungGridView.GetDataRow(info.RowHandle);
                    if (row != null)
                    {
                        // The cell value is the full path. The grid shows only the file name
                        // through freistellungGridView_CustomColumnDisplayText.
                        string filName = row["Dateiverknüpfung"].ToString();
                        if (System.IO.File.Exists(filName))
                        {
                            System.Diagnostics.Process.Start(filName);
                        }
                        else
                        {
                            MessageBox.Show("Die Datei konnte nicht gefunden werden.", "DORRINEX", MessageBoxButtons.OK);
                        }
                    }
                }
            }

            // Any other double-click loads the selected row for editing, after the same
            // unsaved-change check as Neu.
            if (result)
            {
                if (this._editMode != ViewState.View)
                {
                    if (!this.HasCurrentDataChanged(this.GetFieldData()))
                    {
                        this.StartEditFreistellung();
                    }
                }
                else
                {
                    this.StartEditFreistellung();
                }
            }



        }

        private void simpleButtonAbbrechen_Click(object sender, EventArgs e)
        {
            // Cancel: locks and clears the editors and returns to View mode without saving.
            ChangeEditState(false);
        }

        /// <summary>
        /// One button with three jobs. In View mode, where its caption is "Ändern", it loads the
        /// selected row for editing. In Create mode it creates the entry, and otherwise it saves
        /// the update.
        /// </summary>
        private void simpleButtonSaveRow_Click(object sender, EventArgs e)
        {
            if (this._editMode == ViewState.View)
            {
                this.StartEditFreistellung();
            }
            else if (this._editMode == ViewState.Create)
            {
                this.CreateFreistellung();
            }
            else
            {
                this.UpdateFreistellung();
            }
        }

        /// <summary>
        /// Wired to EditValueChanged in buffered mode with a 3000 ms delay, so it runs about three
        /// seconds after typing stops. It does nothing in View mode.
        /// </summary>
        private void textEditKNr_Edited(object sender, EventArgs e)
        {
            if (this._editMode != ViewState.View)
            {
                ulong _id = (textEditKNr.EditValue == null) ? 0 : Convert.ToUInt64(textEditKNr.EditValue);
                if (_id != 0)
                {
                    // Checks the account number, using this window's handle. If the number is
                    // rejected, every field is cleared, not just the account number.
                    bool result = _freistellungBO.CheckKreditorNr(this.Handle, _id);
                    if (result)
                    {
                        this.textEditKurzbez.Text = this._freistellungBO.GetKurzbezeichnung(_id);
                        foreach (object controls in this.editGroupControl.Controls)
                        {
                            if (controls != null)
                            {
                                // The name comes from the account, so it is locked once the
                                // account is valid.
                                if (controls is DevExpress.XtraEditors.TextEdit && (controls as DevExpress.XtraEditors.TextEdit).Name == "textEditKurzbez")
                                {
                                    (controls as DevExpress.XtraEditors.TextEdit).Enabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.ClearFields();
                        return;
                    }
                }
                else
                {
                    // Account 0 means no account link, so the mandant's short name is shown
                    // instead.
                    this.textEditKurzbez.Text = _freistellungBO.GetMandantKurzbezeichnung();                    
                }                                                
            }
        }      

        /// <summary>
        /// Wired to Validating, not Leave. It acts only when the account field is null and finds
        /// the editors to enable by their Name strings.
        /// </summary>
        private void textEditKNr_Leave(object sender, System.ComponentModel.CancelEventArgs e)
        {            
            if (this.textEditKNr.EditValue == null) //Wenn Kto nicht ausgefüllt, dann in Steuernr- und UStID-Feld rein
            {
                foreach (object controls in this.editGroupControl.Controls)
                {
                    if (controls != null)
                    {
                        if (controls is DevExpress.XtraEditors.TextEdit && ((controls as DevExpress.XtraEditors.TextEdit).Name == "textEditSteuernummer" || (controls as DevExpress.XtraEditors.TextEdit).Name == "textEditUStID"))
                        {
                            (controls as DevExpress.XtraEditors.TextEdit).Enabled = true;
                        }
                    }
                }
            }
        }

       

        private void simpleButtonDateiverk_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Opens the dialog in the folder of the file already linked, if that file exists.
            // Otherwise the dialog starts in its default location.
            if (this.textEditDateiverk.EditValue != "" && this.textEditDateiverk.EditValue != null && System.IO.File.Exists(this.textEditDateiverk.EditValue.ToString()))
            {
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.textEditDateiverk.EditValue.ToString());
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Stores the full path. textEditDateiverk_CustomDisplayText shows only the file
                // name, but EditValue keeps the whole path.
                this.textEditDateiverk.EditValue = dialog.FileName;
            }
        }

        private void freistellungGridView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Dateiverknüpfung")
            {
                // Shows only the file name, for example C:\Docs\cert.pdf is shown as cert.pdf. The
                // stored value stays the full path that the double-click handler opens.
                e.DisplayText = System.IO.Path.GetFileName(e.DisplayText);
            }
        }
        private void textEditDateiverk_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            e.DisplayText = System.IO.Path.GetFileName(e.DisplayText);
        } 

        private void simpleButtonKontoSuchDialog_Click(object sender, EventArgs e)
        {
            // The search dialog returns 0 when no account is chosen, and the fields are then left
            // as they are.
            double accNmr = _freistellungBO.StarteKontenSuchDialog(this.Handle);
            if (accNmr != 0)
            {                
                // Fills in the name directly and moves the cursor to the start date field.
                this.textEditKNr.EditValue = accNmr;
                this.textEditKurzbez.Text = _freistellungBO.GetKurzbezeichnung(Convert.ToUInt64(accNmr));               
                this.dateEditVon.Focus();
            }
        }
        #endregion Edit Handlers
        
        private void freistellungGridControl_Click(object sender, EventArgs e)
        {

        }

        private void textEditKNr_EditValueChanged(object sender, EventArgs e)
        {
            
        }

        private void cmbZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen period index in the business object: 0 Folgemonat, 1 "2 Monate", 2
            // "3 Monate", in the item order set in InitializeComponent.
            this._freistellungBO._zeitraumPrueffall = this.cmbZeitraum.SelectedIndex;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-owned container, which holds the bar manager, the binding
            // sources and the grid profile controller.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout and event wiring. The grid view is set to non-editable, so all changes
        /// go through the editor strip at the bottom. Of the three binding sources on
        /// dataSetFreistellung, only dataTableFreistellungBindingSource feeds the grid. The account
        /// field fires EditValueChanged in buffered mode after a 3000 ms delay and has its
        /// Validating event handled by textEditKNr_Leave. The ID grid column is added without being
        /// made visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.editGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.barManagerFreistellung = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSubItemMenu = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonNew = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonPrintDirectly = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonExport = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonSaveRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemButtonHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrintDirectly = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExport = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.resourceImageCollectionFreistellung = new Dorrinex.Resources.ImageCollections.ResourceImageCollection();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonKontoSuchDialog = new DevExpress.XtraEditors.SimpleButton();
            this.resourceImageCollectionFreistellung16 = new Dorrinex.Resources.ImageCollections.ResourceImageCollection();
            this.simpleButtonDateiverk = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditBis = new DevExpress.XtraEditors.DateEdit();
            this.dateEditVon = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonAbbrechen = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlGueltigBis = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSaveRow = new DevExpress.XtraEditors.SimpleButton();
            this.textEditDateiverk = new DevExpress.XtraEditors.TextEdit();
            this.textEditProjekt = new DevExpress.XtraEditors.TextEdit();
            this.textEditSicherheitsNr = new DevExpress.XtraEditors.TextEdit();
            this.textEditKurzbez = new DevExpress.XtraEditors.TextEdit();
            this.textEditKNr = new DevExpress.XtraEditors.TextEdit();
            this.labelControlLink = new DevExpress.XtraEditors.LabelControl();
            this.labelControlProjekt = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSicherheitsNr = new DevExpress.XtraEditors.LabelControl();
            this.labelControlGueltigVon = new DevExpress.XtraEditors.LabelControl();
            this.labelControlKurzBez = new DevExpress.XtraEditors.LabelControl();
            this.labelControlKNr = new DevExpress.XtraEditors.LabelControl();
            this.dataTableFreistellungBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataSetFreistellung = new DataSetFreistellung();
            this.gridGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.freistellungGridControl = new DevExpress.XtraGrid.GridControl();
            this.dataTableFreistellungBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.freistellungGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKontonummer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKurzbezeichnung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGueltigVon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGueltigBis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSicherheitsnummer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProjekt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateiverknüpfung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dataTableFreistellungBindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.pdfHelpProvider1 = new Dorrinex.Framework.Windows.MFCUIBase.PDFHelpProvider();
            this.gridProfileControllerFreistellungen = new Dorrinex.Windows.DX.GridProfileController(this.components);
            this.cmbZeitraum = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.editGroupControl)).BeginInit();
            this.editGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerFreistellung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionFreistellung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionFreistellung16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditBis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditBis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditVon.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditVon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDateiverk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProjekt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSicherheitsNr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKurzbez.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKNr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableFreistellungBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetFreistellung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupControl)).BeginInit();
            this.gridGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.freistellungGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableFreistellungBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.freistellungGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableFreistellungBindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbZeitraum.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editGroupControl
            // 
            this.editGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.editGroupControl.Controls.Add(this.cmbZeitraum);
            this.editGroupControl.Controls.Add(this.labelControl1);
            this.editGroupControl.Controls.Add(this.simpleButtonKontoSuchDialog);
            this.editGroupControl.Controls.Add(this.simpleButtonDateiverk);
            this.editGroupControl.Controls.Add(this.dateEditBis);
            this.editGroupControl.Controls.Add(this.dateEditVon);
            this.editGroupControl.Controls.Add(this.simpleButtonAbbrechen);
            this.editGroupControl.Controls.Add(this.labelControlGueltigBis);
            this.editGroupControl.Controls.Add(this.simpleButtonSaveRow);
            this.editGroupControl.Controls.Add(this.textEditDateiverk);
            this.editGroupControl.Controls.Add(this.textEditProjekt);
            this.editGroupControl.Controls.Add(this.textEditSicherheitsNr);
            this.editGroupControl.Controls.Add(this.textEditKurzbez);
            this.editGroupControl.Controls.Add(this.textEditKNr);
            this.editGroupControl.Controls.Add(this.labelControlLink);
            this.editGroupControl.Controls.Add(this.labelControlProjekt);
            this.editGroupControl.Controls.Add(this.labelControlSicherheitsNr);
            this.editGroupControl.Controls.Add(this.labelControlGueltigVon);
            this.editGroupControl.Controls.Add(this.labelControlKurzBez);
            this.editGroupControl.Controls.Add(this.labelControlKNr);
            this.editGroupControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.editGroupControl.Location = new System.Drawing.Point(0, 432);
            this.editGroupControl.Name = "editGroupControl";
            this.editGroupControl.Size = new System.Drawing.Size(914, 101);
            this.editGroupControl.TabIndex = 0;
            // 
            // barManagerFreistellung
            // 
            this.barManagerFreistellung.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManagerFreistellung.DockControls.Add(this.barDockControlTop);
            this.barManagerFreistellung.DockControls.Add(this.barDockControlBottom);
            this.barManagerFreistellung.DockControls.Add(this.barDockControlLeft);
            this.barManagerFreistellung.DockControls.Add(this.barDockControlRight);
            this.barManagerFreistellung.Form = this;
            this.barManagerFreistellung.Images = this.resourceImageCollectionFreistellung;
            this.barManagerFreistellung.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemSave,
            this.barButtonItemNew,
            this.barButtonItemDelete,
            this.barButtonItemPrint,
            this.barButtonItemPrintDirectly,
            this.barButtonItemPreview,
            this.barButtonItemExport,
            this.barButtonItemRefresh,
            this.barButtonItemHelp,
            this.barSubItemMenu,
            this.barSubItemButtonSave,
            this.barSubItemButtonNew,
            this.barSubItemButtonDelete,
            this.barSubItemButtonPrint,
            this.barSubItemButtonPrintDirectly,
            this.barSubItemButtonPreview,
            this.barSubItemButtonExport,
            this.barSubItemButtonSaveRefresh,
            this.barSubItemButtonHelp});
            this.barManagerFreistellung.MainMenu = this.bar2;
            this.barManagerFreistellung.MaxItemId = 20;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrintDirectly),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHelp)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.RotateWhenVertical = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barSubItemMenu
            // 
            this.barSubItemMenu.Caption = "Menü";
            this.barSubItemMenu.Id = 10;
            this.barSubItemMenu.ImageOptions.ImageIndex = 54;
            this.barSubItemMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonPrintDirectly),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonExport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonSaveRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemButtonHelp)});
            this.barSubItemMenu.Name = "barSubItemMenu";
            this.barSubItemMenu.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barSubItemButtonSave
            // 
            this.barSubItemButtonSave.Caption = "Speichern";
            this.barSubItemButtonSave.Id = 11;
            this.barSubItemButtonSave.ImageOptions.ImageIndex = 24;
            this.barSubItemButtonSave.Name = "barSubItemButtonSave";
            this.barSubItemButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonSave_ItemClick);
            // 
            // barSubItemButtonNew
            // 
            this.barSubItemButtonNew.Caption = "Neu";
            this.barSubItemButtonNew.Id = 12;
            this.barSubItemButtonNew.ImageOptions.ImageIndex = 53;
            this.barSubItemButtonNew.Name = "barSubItemButtonNew";
            this.barSubItemButtonNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonNew_ItemClick);
            // 
            // barSubItemButtonDelete
            // 
            this.barSubItemButtonDelete.Caption = "Löschen";
            this.barSubItemButtonDelete.Id = 13;
            this.barSubItemButtonDelete.ImageOptions.ImageIndex = 59;
            this.barSubItemButtonDelete.Name = "barSubItemButtonDelete";
            this.barSubItemButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonDelete_ItemClick);
            // 
            // barSubItemButtonPrint
            // 
            this.barSubItemButtonPrint.Caption = "Drucken auf Standardausgabe";
            this.barSubItemButtonPrint.Id = 14;
            this.barSubItemButtonPrint.ImageOptions.ImageIndex = 89;
            this.barSubItemButtonPrint.Name = "barSubItemButtonPrint";
            this.barSubItemButtonPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonPrint_ItemClick);
            // 
            // barSubItemButtonPrintDirectly
            // 
            this.barSubItemButtonPrintDirectly.Caption = "Direkt drucken";
            this.barSubItemButtonPrintDirectly.Id = 15;
            this.barSubItemButtonPrintDirectly.ImageOptions.ImageIndex = 88;
            this.barSubItemButtonPrintDirectly.Name = "barSubItemButtonPrintDirectly";
            this.barSubItemButtonPrintDirectly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonPrintDirectly_ItemClick);
            // 
            // barSubItemButtonPreview
            // 
            this.barSubItemButtonPreview.Caption = "Druckvorschau";
            this.barSubItemButtonPreview.Id = 16;
            this.barSubItemButtonPreview.ImageOptions.ImageIndex = 87;
            this.barSubItemButtonPreview.Name = "barSubItemButtonPreview";
            this.barSubItemButtonPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonPreview_ItemClick);
            // 
            // barSubItemButtonExport
            // 
            this.barSubItemButtonExport.Caption = "Auswertung exportieren";
            this.barSubItemButtonExport.Id = 17;
            this.barSubItemButtonExport.ImageOptions.ImageIndex = 77;
            this.barSubItemButtonExport.Name = "barSubItemButtonExport";
            this.barSubItemButtonExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonExport_ItemClick);
            // 
            // barSubItemButtonSaveRefresh
            // 
            this.barSubItemButtonSaveRefresh.Caption = "Aktualisieren";
            this.barSubItemButtonSaveRefresh.Id = 18;
            this.barSubItemButtonSaveRefresh.ImageOptions.ImageIndex = 37;
            this.barSubItemButtonSaveRefresh.Name = "barSubItemButtonSaveRefresh";
            this.barSubItemButtonSaveRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonSaveRefresh_ItemClick);
            // 
            // barSubItemButtonHelp
            // 
            this.barSubItemButtonHelp.Caption = "Hilfe";
            this.barSubItemButtonHelp.Id = 19;
            this.barSubItemButtonHelp.ImageOptions.ImageIndex = 70;
            this.barSubItemButtonHelp.Name = "barSubItemButtonHelp";
            this.barSubItemButtonHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSubItemButtonHelp_ItemClick);
            // 
            // barButtonItemSave
            // 
            this.barButtonItemSave.Caption = "Speichern";
            this.barButtonItemSave.Id = 0;
            this.barButtonItemSave.ImageOptions.ImageIndex = 24;
            this.barButtonItemSave.Name = "barButtonItemSave";
            this.barButtonItemSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);
            // 
            // barButtonItemNew
            // 
            this.barButtonItemNew.Caption = "Neu";
            this.barButtonItemNew.Id = 1;
            this.barButtonItemNew.ImageOptions.ImageIndex = 53;
            this.barButtonItemNew.Name = "barButtonItemNew";
            this.barButtonItemNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNew_ItemClick);
            // 
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Caption = "Löschen";
            this.barButtonItemDelete.Id = 2;
            this.barButtonItemDelete.ImageOptions.ImageIndex = 59;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemPrint
            // 
            this.barButtonItemPrint.Caption = "Drucken auf Standardausgabe";
            this.barButtonItemPrint.Id = 3;
            this.barButtonItemPrint.ImageOptions.ImageIndex = 89;
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            this.barButtonItemPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
            // 
            // barButtonItemPrintDirectly
            // 
            this.barButtonItemPrintDirectly.Caption = "Direkt drucken";
            this.barButtonItemPrintDirectly.Id = 4;
            this.barButtonItemPrintDirectly.ImageOptions.ImageIndex = 88;
            this.barButtonItemPrintDirectly.Name = "barButtonItemPrintDirectly";
            this.barButtonItemPrintDirectly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrintDirectly_ItemClick);
            // 
            // barButtonItemPreview
            // 
            this.barButtonItemPreview.Caption = "Vorschau";
            this.barButtonItemPreview.Id = 5;
            this.barButtonItemPreview.ImageOptions.ImageIndex = 87;
            this.barButtonItemPreview.Name = "barButtonItemPreview";
            this.barButtonItemPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPreview_ItemClick);
            // 
            // barButtonItemExport
            // 
            this.barButtonItemExport.Caption = "Auswertung exportieren";
            this.barButtonItemExport.Id = 6;
            this.barButtonItemExport.ImageOptions.ImageIndex = 77;
            this.barButtonItemExport.Name = "barButtonItemExport";
            this.barButtonItemExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExport_ItemClick);
            // 
            // barButtonItemRefresh
            // 
            this.barButtonItemRefresh.Caption = "Aktualisieren";
            this.barButtonItemRefresh.Id = 7;
            this.barButtonItemRefresh.ImageOptions.ImageIndex = 37;
            this.barButtonItemRefresh.Name = "barButtonItemRefresh";
            this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
            // 
            // barButtonItemHelp
            // 
            this.barButtonItemHelp.Caption = "Hilfe";
            this.barButtonItemHelp.Id = 8;
            this.barButtonItemHelp.ImageOptions.ImageIndex = 70;
            this.barButtonItemHelp.Name = "barButtonItemHelp";
            this.barButtonItemHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelp_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManagerFreistellung;
            this.barDockControlTop.Size = new System.Drawing.Size(914, 32);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 533);
            this.barDockControlBottom.Manager = this.barManagerFreistellung;
            this.barDockControlBottom.Size = new System.Drawing.Size(914, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 32);
            this.barDockControlLeft.Manager = this.barManagerFreistellung;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 501);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(914, 32);
            this.barDockControlRight.Manager = this.barManagerFreistellung;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 501);
            // 
            // resourceImageCollectionFreistellung
            // 
            this.resourceImageCollectionFreistellung.ImageSize = new System.Drawing.Size(24, 24);
            this.resourceImageCollectionFreistellung.ImageStream = null;
            this.resourceImageCollectionFreistellung.IsDpiAware = DevExpress.Utils.DefaultBoolean.True;
            this.resourceImageCollectionFreistellung.ListKey = "Images24";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(20, 80);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(288, 13);
            this.labelControl1.TabIndex = 16;
            this.labelControl1.Text = "Zeitraum für Prüffall \"Ablauf der Freistellungsbescheinigung\"";
            // 
            // simpleButtonKontoSuchDialog
            // 
            this.simpleButtonKontoSuchDialog.ImageOptions.ImageIndex = 60;
            this.simpleButtonKontoSuchDialog.ImageOptions.ImageList = this.resourceImageCollectionFreistellung16;
            this.simpleButtonKontoSuchDialog.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonKontoSuchDialog.Location = new System.Drawing.Point(83, 41);
            this.simpleButtonKontoSuchDialog.Name = "simpleButtonKontoSuchDialog";
            this.simpleButtonKontoSuchDialog.Size = new System.Drawing.Size(20, 20);
            this.simpleButtonKontoSuchDialog.TabIndex = 15;
            this.simpleButtonKontoSuchDialog.Click += new System.EventHandler(this.simpleButtonKontoSuchDialog_Click);
            // 
            // resourceImageCollectionFreistellung16
            // 
            this.resourceImageCollectionFreistellung16.ImageSize = new System.Drawing.Size(16, 16);
            this.resourceImageCollectionFreistellung16.ImageStream = null;
            this.resourceImageCollectionFreistellung16.IsDpiAware = DevExpress.Utils.DefaultBoolean.True;
            this.resourceImageCollectionFreistellung16.ListKey = "Images16";
            // 
            // simpleButtonDateiverk
            // 
            this.simpleButtonDateiverk.Location = new System.Drawing.Point(794, 41);
            this.simpleButtonDateiverk.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.simpleButtonDateiverk.Name = "simpleButtonDateiverk";
            this.simpleButtonDateiverk.Size = new System.Drawing.Size(20, 20);
            this.simpleButtonDateiverk.TabIndex = 14;
            this.simpleButtonDateiverk.Text = "...";
            this.simpleButtonDateiverk.Click += new System.EventHandler(this.simpleButtonDateiverk_Click);
            // 
            // dateEditBis
            // 
            this.dateEditBis.EditValue = null;
            this.dateEditBis.EnterMoveNextControl = true;
            this.dateEditBis.Location = new System.Drawing.Point(387, 41);
            this.dateEditBis.MenuManager = this.barManagerFreistellung;
            this.dateEditBis.Name = "dateEditBis";
            this.dateEditBis.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateEditBis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditBis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditBis.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dateEditBis.Size = new System.Drawing.Size(97, 20);
            this.dateEditBis.TabIndex = 2;
            // 
            // dateEditVon
            // 
            this.dateEditVon.EditValue = null;
            this.dateEditVon.EnterMoveNextControl = true;
            this.dateEditVon.Location = new System.Drawing.Point(284, 41);
            this.dateEditVon.MenuManager = this.barManagerFreistellung;
            this.dateEditVon.Name = "dateEditVon";
            this.dateEditVon.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateEditVon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditVon.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditVon.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dateEditVon.Size = new System.Drawing.Size(97, 20);
            this.dateEditVon.TabIndex = 1;
            // 
            // simpleButtonAbbrechen
            // 
            this.simpleButtonAbbrechen.Location = new System.Drawing.Point(821, 67);
            this.simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            this.simpleButtonAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonAbbrechen.TabIndex = 7;
            this.simpleButtonAbbrechen.Text = "Abbrechen";
            this.simpleButtonAbbrechen.Visible = false;
            this.simpleButtonAbbrechen.Click += new System.EventHandler(this.simpleButtonAbbrechen_Click);
            // 
            // labelControlGueltigBis
            // 
            this.labelControlGueltigBis.Location = new System.Drawing.Point(387, 22);
            this.labelControlGueltigBis.Name = "labelControlGueltigBis";
            this.labelControlGueltigBis.Size = new System.Drawing.Size(13, 13);
            this.labelControlGueltigBis.TabIndex = 13;
            this.labelControlGueltigBis.Text = "bis";
            // 
            // simpleButtonSaveRow
            // 
            this.simpleButtonSaveRow.Location = new System.Drawing.Point(821, 38);
            this.simpleButtonSaveRow.Name = "simpleButtonSaveRow";
            this.simpleButtonSaveRow.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonSaveRow.TabIndex = 6;
            this.simpleButtonSaveRow.Text = "Ändern";
            this.simpleButtonSaveRow.Click += new System.EventHandler(this.simpleButtonSaveRow_Click);
            // 
            // textEditDateiverk
            // 
            this.textEditDateiverk.EnterMoveNextControl = true;
            this.textEditDateiverk.Location = new System.Drawing.Point(685, 41);
            this.textEditDateiverk.MenuManager = this.barManagerFreistellung;
            this.textEditDateiverk.Name = "textEditDateiverk";
            this.textEditDateiverk.Size = new System.Drawing.Size(108, 20);
            this.textEditDateiverk.TabIndex = 5;
            this.textEditDateiverk.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.textEditDateiverk_CustomDisplayText);
            // 
            // textEditProjekt
            // 
            this.textEditProjekt.EnterMoveNextControl = true;
            this.textEditProjekt.Location = new System.Drawing.Point(596, 41);
            this.textEditProjekt.MenuManager = this.barManagerFreistellung;
            this.textEditProjekt.Name = "textEditProjekt";
            this.textEditProjekt.Size = new System.Drawing.Size(83, 20);
            this.textEditProjekt.TabIndex = 4;
            // 
            // textEditSicherheitsNr
            // 
            this.textEditSicherheitsNr.EnterMoveNextControl = true;
            this.textEditSicherheitsNr.Location = new System.Drawing.Point(490, 41);
            this.textEditSicherheitsNr.MenuManager = this.barManagerFreistellung;
            this.textEditSicherheitsNr.Name = "textEditSicherheitsNr";
            this.textEditSicherheitsNr.Size = new System.Drawing.Size(100, 20);
            this.textEditSicherheitsNr.TabIndex = 3;
            // 
            // textEditKurzbez
            // 
            this.textEditKurzbez.Enabled = false;
            this.textEditKurzbez.EnterMoveNextControl = true;
            this.textEditKurzbez.Location = new System.Drawing.Point(110, 41);
            this.textEditKurzbez.MenuManager = this.barManagerFreistellung;
            this.textEditKurzbez.Name = "textEditKurzbez";
            this.textEditKurzbez.Size = new System.Drawing.Size(168, 20);
            this.textEditKurzbez.TabIndex = 1;
            // 
            // textEditKNr
            // 
            this.textEditKNr.EditValue = "";
            this.textEditKNr.EnterMoveNextControl = true;
            this.textEditKNr.Location = new System.Drawing.Point(20, 41);
            this.textEditKNr.MenuManager = this.barManagerFreistellung;
            this.textEditKNr.Name = "textEditKNr";
            this.textEditKNr.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.textEditKNr.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditKNr.Properties.EditValueChangedDelay = 3000;
            this.textEditKNr.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.textEditKNr.Properties.Mask.EditMask = "###############";
            this.textEditKNr.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditKNr.Size = new System.Drawing.Size(62, 20);
            this.textEditKNr.TabIndex = 0;
            this.textEditKNr.EditValueChanged += new System.EventHandler(this.textEditKNr_Edited);
            this.textEditKNr.Validating += new System.ComponentModel.CancelEventHandler(this.textEditKNr_Leave);
            // 
            // labelControlLink
            // 
            this.labelControlLink.Location = new System.Drawing.Point(685, 22);
            this.labelControlLink.Name = "labelControlLink";
            this.labelControlLink.Size = new System.Drawing.Size(86, 13);
            this.labelControlLink.TabIndex = 5;
            this.labelControlLink.Text = "Dateiverknüpfung";
            // 
            // labelControlProjekt
            // 
            this.labelControlProjekt.Location = new System.Drawing.Point(596, 22);
            this.labelControlProjekt.Name = "labelControlProjekt";
            this.labelControlProjekt.Size = new System.Drawing.Size(34, 13);
            this.labelControlProjekt.TabIndex = 4;
            this.labelControlProjekt.Text = "Projekt";
            // 
            // labelControlSicherheitsNr
            // 
            this.labelControlSicherheitsNr.Location = new System.Drawing.Point(490, 22);
            this.labelControlSicherheitsNr.Name = "labelControlSicherheitsNr";
            this.labelControlSicherheitsNr.Size = new System.Drawing.Size(71, 13);
            this.labelControlSicherheitsNr.TabIndex = 3;
            this.labelControlSicherheitsNr.Text = "Sicherheits-Nr.";
            // 
            // labelControlGueltigVon
            // 
            this.labelControlGueltigVon.Location = new System.Drawing.Point(284, 22);
            this.labelControlGueltigVon.Name = "labelControlGueltigVon";
            this.labelControlGueltigVon.Size = new System.Drawing.Size(57, 13);
            this.labelControlGueltigVon.TabIndex = 2;
            this.labelControlGueltigVon.Text = "Gültigk. von";
            // 
            // labelControlKurzBez
            // 
            this.labelControlKurzBez.Location = new System.Drawing.Point(110, 22);
            this.labelControlKurzBez.Name = "labelControlKurzBez";
            this.labelControlKurzBez.Size = new System.Drawing.Size(27, 13);
            this.labelControlKurzBez.TabIndex = 1;
            this.labelControlKurzBez.Text = "Name";
            // 
            // labelControlKNr
            // 
            this.labelControlKNr.Location = new System.Drawing.Point(20, 22);
            this.labelControlKNr.Name = "labelControlKNr";
            this.labelControlKNr.Size = new System.Drawing.Size(43, 13);
            this.labelControlKNr.TabIndex = 0;
            this.labelControlKNr.Text = "KontoNr.";
            // 
            // dataTableFreistellungBindingSource1
            // 
            this.dataTableFreistellungBindingSource1.DataMember = "DataTableFreistellung";
            this.dataTableFreistellungBindingSource1.DataSource = this.dataSetFreistellung;
            // 
            // dataSetFreistellung
            // 
            this.dataSetFreistellung.DataSetName = "DataSetFreistellung";
            this.dataSetFreistellung.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridGroupControl
            // 
            this.gridGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridGroupControl.Controls.Add(this.freistellungGridControl);
            this.gridGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGroupControl.Location = new System.Drawing.Point(0, 32);
            this.gridGroupControl.Name = "gridGroupControl";
            this.gridGroupControl.Size = new System.Drawing.Size(914, 400);
            this.gridGroupControl.TabIndex = 1;
            this.gridGroupControl.Text = "groupControl2";
            // 
            // freistellungGridControl
            // 
            this.freistellungGridControl.DataSource = this.dataTableFreistellungBindingSource;
            this.freistellungGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProfileControllerFreistellungen.SetEnableProfiles(this.freistellungGridControl, true);
            this.gridProfileControllerFreistellungen.SetGlobaleAnsichten_Recht_Projekt(this.freistellungGridControl, "");
            this.gridProfileControllerFreistellungen.SetGlobaleAnsichten_Recht_Rechtname(this.freistellungGridControl, "");
            this.freistellungGridControl.Location = new System.Drawing.Point(0, 0);
            this.freistellungGridControl.MainView = this.freistellungGridView;
            this.freistellungGridControl.Name = "freistellungGridControl";
            this.gridProfileControllerFreistellungen.SetShowExtendedFiltering(this.freistellungGridControl, true);
            this.freistellungGridControl.Size = new System.Drawing.Size(914, 400);
            this.freistellungGridControl.TabIndex = 0;
            this.freistellungGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.freistellungGridView});
            this.freistellungGridControl.Click += new System.EventHandler(this.freistellungGridControl_Click);
            // 
            // dataTableFreistellungBindingSource
            // 
            this.dataTableFreistellungBindingSource.DataMember = "DataTableFreistellung";
            this.dataTableFreistellungBindingSource.DataSource = this.dataSetFreistellung;
            // 
            // freistellungGridView
            // 
            this.freistellungGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKontonummer,
            this.colKurzbezeichnung,
            this.colGueltigVon,
            this.colGueltigBis,
            this.colSicherheitsnummer,
            this.colProjekt,
            this.colDateiverknüpfung,
            this.colID});
            this.freistellungGridView.GridControl = this.freistellungGridControl;
            this.freistellungGridView.Name = "freistellungGridView";
            this.freistellungGridView.OptionsBehavior.Editable = false;
            this.freistellungGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.freistellungGridView_CustomColumnDisplayText);
            this.freistellungGridView.DoubleClick += new System.EventHandler(this.freistellungGridView_DoubleClick);
            // 
            // colKontonummer
            // 
            this.colKontonummer.FieldName = "Kontonummer";
            this.colKontonummer.Name = "colKontonummer";
            this.colKontonummer.Visible = true;
            this.colKontonummer.VisibleIndex = 0;
            this.colKontonummer.Width = 123;
            // 
            // colKurzbezeichnung
            // 
            this.colKurzbezeichnung.Caption = "Name";
            this.colKurzbezeichnung.FieldName = "Kurzbezeichnung";
            this.colKurzbezeichnung.Name = "colKurzbezeichnung";
            this.colKurzbezeichnung.Visible = true;
            this.colKurzbezeichnung.VisibleIndex = 1;
            this.colKurzbezeichnung.Width = 123;
            // 
            // colGueltigVon
            // 
            this.colGueltigVon.Caption = "Gültig Von";
            this.colGueltigVon.DisplayFormat.FormatString = "d";
            this.colGueltigVon.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colGueltigVon.FieldName = "GueltigVon";
            this.colGueltigVon.Name = "colGueltigVon";
            this.colGueltigVon.Visible = true;
            this.colGueltigVon.VisibleIndex = 2;
            this.colGueltigVon.Width = 123;
            // 
            // colGueltigBis
            // 
            this.colGueltigBis.Caption = "Gültig Bis";
            this.colGueltigBis.DisplayFormat.FormatString = "d";
            this.colGueltigBis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colGueltigBis.FieldName = "GueltigBis";
            this.colGueltigBis.Name = "colGueltigBis";
            this.colGueltigBis.Visible = true;
            this.colGueltigBis.VisibleIndex = 3;
            this.colGueltigBis.Width = 123;
            // 
            // colSicherheitsnummer
            // 
            this.colSicherheitsnummer.FieldName = "Sicherheitsnummer";
            this.colSicherheitsnummer.Name = "colSicherheitsnummer";
            this.colSicherheitsnummer.Visible = true;
            this.colSicherheitsnummer.VisibleIndex = 4;
            this.colSicherheitsnummer.Width = 123;
            // 
            // colProjekt
            // 
            this.colProjekt.FieldName = "Projekt";
            this.colProjekt.Name = "colProjekt";
            this.colProjekt.Visible = true;
            this.colProjekt.VisibleIndex = 5;
            this.colProjekt.Width = 123;
            // 
            // colDateiverknüpfung
            // 
            this.colDateiverknüpfung.FieldName = "Dateiverknüpfung";
            this.colDateiverknüpfung.Name = "colDateiverknüpfung";
            this.colDateiverknüpfung.Visible = true;
            this.colDateiverknüpfung.VisibleIndex = 6;
            this.colDateiverknüpfung.Width = 177;
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowShowHide = false;
            this.colID.OptionsColumn.ShowCaption = false;
            this.colID.OptionsColumn.ShowInCustomizationForm = false;
            this.colID.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // dataTableFreistellungBindingSource2
            // 
            this.dataTableFreistellungBindingSource2.DataMember = "DataTableFreistellung";
            this.dataTableFreistellungBindingSource2.DataSource = this.dataSetFreistellung;
            // 
            // pdfHelpProvider1
            // 
            this.pdfHelpProvider1.DefaultHelpString = "HID_FINANZBUCHHALTUNG_STAMMDAT_FREISTELLUNGSBESCHEINIGUNGEN_NACH_A7_48B_ESTG";
            this.pdfHelpProvider1.HelpNamespaceXml = "Finanzbuchhaltung.xml";
            // 
            // gridProfileControllerFreistellungen
            // 
            this.gridProfileControllerFreistellungen.CustomExportDataLocation = "";
            // 
            // cmbZeitraum
            // 
            this.cmbZeitraum.EditValue = "Folgemonat";
            this.cmbZeitraum.Location = new System.Drawing.Point(338, 76);
            this.cmbZeitraum.MenuManager = this.barManagerFreistellung;
            this.cmbZeitraum.Name = "cmbZeitraum";
            this.cmbZeitraum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbZeitraum.Properties.DropDownRows = 3;
            this.cmbZeitraum.Properties.ItemAutoHeight = true;
            this.cmbZeitraum.Properties.Items.AddRange(new object[] {
            "Folgemonat",
            "2 Monate",
            "3 Monate"});
            this.cmbZeitraum.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbZeitraum.Size = new System.Drawing.Size(146, 20);
            this.cmbZeitraum.TabIndex = 17;
            this.cmbZeitraum.SelectedIndexChanged += new System.EventHandler(this.cmbZeitraum_SelectedIndexChanged);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridGroupControl);
            this.Controls.Add(this.editGroupControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Main";
            this.Size = new System.Drawing.Size(914, 533);
            ((System.ComponentModel.ISupportInitialize)(this.editGroupControl)).EndInit();
            this.editGroupControl.ResumeLayout(false);
            this.editGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerFreistellung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionFreistellung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollectionFreistellung16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditBis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditBis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditVon.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditVon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDateiverk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProjekt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSicherheitsNr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKurzbez.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKNr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableFreistellungBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetFreistellung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupControl)).EndInit();
            this.gridGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.freistellungGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableFreistellungBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.freistellungGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableFreistellungBindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbZeitraum.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
