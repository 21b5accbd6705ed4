/*
 * Provides the WinForms screen for keeping USt1 TG certificates per creditor account in a
 * DevExpress grid, with an edit panel beside it. Initialize creates the BescheinigungBO, binds its
 * DataSource to the grid and must succeed before any other member runs, since every action goes
 * through that object. The screen switches between three ViewState modes: View (panel locked),
 * Create (blank panel) and Update (panel filled from the selected row). _editMode decides whether
 * a save creates or updates, and _currentRowData keeps the loaded row's snapshot for change checks
 * and the update key. Toolbar items, panel buttons and grid events all route into the same few
 * create, update, delete and output methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;

using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using Dorrinex.Framework.Base;
using Dorrinex.Framework.Windows.MFCUIBase;

using RConnect.Definitions.Fibu;
namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
    public partial class Main : XtraUserControl, ISupportControlNotification
    {
        /// <summary>
        /// Navigation URI that the constructor is tagged with below, together with ObjectView as
        /// the preferred view.
        /// </summary>
        private const string RootUri = "dorrinex-net://Dorrinex/App/ReWe/BescheinigungUSt1TG";

        /// <summary>
        /// Created in Initialize; every other member dereferences it, so nothing here may run
        /// before Initialize has assigned it.
        /// </summary>
        private BescheinigungBO _BescheinigungBO;
        /// <summary>
        /// Current panel mode: View locks the panel, Create means the next save inserts, Update
        /// means it changes the row held in _currentRowData.
        /// </summary>
        private ViewState _editMode;
        /// <summary>
        /// Snapshot of the row as it was loaded into the panel (Data) plus its grid handle
        /// (RowHandler); Int32.MinValue as handle marks a new, unsaved certificate.
        /// </summary>
        private CurrentRowData _currentRowData;

        [Navigation(Uri = RootUri, PreferredView = ViewNames.ObjectView)]
        public Main()
        {
            InitializeComponent();
        }

        #region Mandantenstand

        /// <summary>
        /// Returns false when the business object can't be initialized for the given Mandant; in
        /// that case the grid is not bound and the panel is left unchanged.
        /// </summary>
        public bool Initialize(uint mandantennummer)
        {
            bool res = true;
            _BescheinigungBO = new BescheinigungBO();

            if (_BescheinigungBO.Initialize(mandantennummer))
            {
                // Mode is set to View before ChangeEditState(false) runs, and that call also locks
                // every editor and clears the panel.
                this._editMode = ViewState.View;
                this.ChangeEditState(false);

                this.pdfHelpProvider1.SetHelpString(this, "HID_FINANZBUCHHALTUNG_STAMMDATEN_NACHWEIS_ZUR_STEUERSCHULDNERSCHAFT_DES_LEISTUNGSEMPFE4NGERS_BEI_BAULEISTUNGEN_UND2FODER_GEBE4UD");
                this.pdfHelpProvider1.SetShowHelp(this, true);
                // From here on the grid shows the business object's table, so row handles and
                // column positions 0–8 used below refer to that table.
                this.dataTableBescheinigungBindingSource.DataSource = this._BescheinigungBO.DataSource;

                // Setting SelectedIndex raises cmbZeitraum_SelectedIndexChanged, which writes the
                // same index back into the business object, so the object must already exist at
                // this point.
                cmbZeitraum.SelectedIndex = _BescheinigungBO._zeitraumPrueffall;
            }
            else
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Saves the Stammdaten before releasing the lock, so pending changes are written while the
        /// lock is still held; needs a successful Initialize first.
        /// </summary>
        internal void UnLock()
        {
            this._BescheinigungBO.SaveStammdaten();
            this._BescheinigungBO.UnLock();
        }

        public void BuildUp()
        {
        }

        /// <summary>
        /// Ignores the save mode and always allows closing, so unsaved panel input is not checked
        /// here.
        /// </summary>
        public bool CanClose(SaveMode parentSaveMode)
        {
            return true;
        }

        public void TearDown()
        {
        }

        #endregion Mandantenstand

        #region Ereignisse & Methoden

        // Methode zum einlesen des aktuell ausgewählten Datensatzes, enable ändern, edit Button ändern
        // Steuernummer und UStID sind nur bei KNr 0 editierbar
        public void StartEditBescheinigung()
        {
            // Only the first selected row is loaded; with several rows selected the others are
            // ignored, and with none the method does nothing and the mode stays as it was.
            int[] rows = BescheinigungGridView.GetSelectedRows();

            if (rows.Length != 0)
            {
                DataRow dataRow = BescheinigungGridView.GetDataRow(Convert.ToInt32(rows[0]));

                if (dataRow != null)
                {
                    // Reads by column position: 0 account, 1 name, 2 and 3 the two flags, 4
                    // Steuernummer, 5 UStID, 6 validity date, 7 file link; a change to the table's
                    // column order breaks these lines and GetRowData, UpdateBescheinigung and
                    // DeleteBescheinigung alike.
                    textEditKNr.EditValue = Convert.ToUInt64(dataRow[0]);
                    textEditName.EditValue = Convert.ToString(dataRow[1]);
                    checkEditBauleistungen.Checked = Convert.ToBoolean(dataRow[2]);
                    checkEditGebaeudereinigungsleistungen.Checked = Convert.ToBoolean(dataRow[3]);
                    textEditSteuernummer.Text = Convert.ToString(dataRow[4]);
                    textEditUStID.EditValue = Convert.ToString(dataRow[5]);
                    textEditGueltigkeit.DateTime = Convert.ToDateTime(dataRow[6]);
                    textEditDateiverk.EditValue = Convert.ToString(dataRow[7]);
                    _editMode = ViewState.Update;

                    // Account 0 marks a certificate without a linked account, whose tax data is
                    // typed in by hand; any other number takes that data from the account.
                    ulong knr = textEditKNr.EditValue != null ? Convert.ToUInt64(textEditKNr.EditValue) : 0;
                    foreach (var childCtrl in editGroupControl.Controls)
                    {
                        if (childCtrl != null)
                        {
                            // With account 0 Steuernummer and UStID stay editable; name and
                            // account number stay locked in both cases, so the update key cannot
                            // be changed.
                            if (knr == 0)
                            {
                                if (childCtrl is TextEdit && (childCtrl as TextEdit).Name != "textEditName" && (childCtrl as TextEdit).Name != "textEditKNr")
                                {
                                    (childCtrl as TextEdit).Enabled = true;
                                }
                            }
                            else
                            {
                                if (childCtrl is TextEdit && (childCtrl as TextEdit).Name != "textEditName" && (childCtrl as TextEdit).Name != "textEditKNr" && (childCtrl as TextEdit).Name != "textEditSteuernummer" && (childCtrl as TextEdit).Name != "textEditUStID")
                                {
                                    (childCtrl as TextEdit).Enabled = true;
                                }
                                else if (childCtrl is TextEdit)
                                {
                                    (childCtrl as TextEdit).Enabled = false;
                                }
                            }

                            if (childCtrl is ButtonEdit)
                            {
                                (childCtrl as ButtonEdit).Enabled = true;
                            }
                        }
                    }

                    // The account search is disabled because the account of an existing
                    // certificate is fixed while editing.
                    simpleButtonKontoSuchDialog.Enabled = false;
                    simpleButtonAbbrechen.Visible = true;
                    simpleButtonDateiverk.Enabled = true;
                    simpleButtonSaveRow.Text = "Speichern";

                    // GetRowData must run after the editors above are filled, because for account
                    // 0 it copies name, Steuernummer and UStID from those editors rather than from
                    // the row.
                    this._currentRowData.Data = this.GetRowData(rows[0]);
                    this._currentRowData.RowHandler = rows[0];
                }
            }
        }

        /// <summary>
        /// Used with false to leave editing: all editors locked, mode back to View, fields cleared
        /// and the row button labelled "Ändern" again; with true the account-0 rule from
        /// StartEditBescheinigung decides which tax fields unlock.
        /// </summary>
        private void ChangeEditState(bool enabled)
        {
            if (enabled)
            {
                // A null account number counts as 0 here, so an empty panel is treated like a
                // certificate without linked account.
                if ((textEditKNr.EditValue != null ? Convert.ToUInt64(textEditKNr.EditValue) : 0) == 0)
                {
                    foreach (var childCtrl in editGroupControl.Controls)
                    {
                        if (childCtrl != null)
                        {
                            if (childCtrl is TextEdit && (childCtrl as TextEdit).Name != "textEditName")
                            {
                                (childCtrl as TextEdit).Enabled = enabled;
                            }

                            if (childCtrl is ButtonEdit)
                            {
                                (childCtrl as ButtonEdit).Enabled = enabled;
                            }
                        }
                    }
                }
                else
                {
                    foreach (var childCtrl in editGroupControl.Controls)
                    {
                        if (childCtrl != null)
                        {
                            if (childCtrl is TextEdit)
                            {
                                if ((childCtrl as TextEdit).Name != "textEditName" && (childCtrl as TextEdit).Name != "textEditSteuernummer" && (childCtrl as TextEdit).Name != "textEditUStID")
                                {
                                    (childCtrl as TextEdit).Enabled = enabled;
                                }
                                else
                                {
                                    (childCtrl as TextEdit).Enabled = false;
                                }
                            }

                            if (childCtrl is ButtonEdit)
                            {
                                (childCtrl as ButtonEdit).Enabled = enabled;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var childCtrl in editGroupControl.Controls)
                {
                    if (childCtrl != null)
                    {
                        if (childCtrl is TextEdit)
                        {
                            (childCtrl as TextEdit).Enabled = enabled;
                        }

                        if (childCtrl is ButtonEdit)
                        {
                            (childCtrl as ButtonEdit).Enabled = enabled;
                        }
                    }
                }
            }

            if (enabled)
            {
                this.simpleButtonSaveRow.Text = "Speichern";

                if (this._editMode == ViewState.Create)
                {
                    this.ClearFields();
                }
            }
            else
            {
                // Resetting to View here is what makes cancel, successful save and delete all end
                // in the same state.
                this.simpleButtonSaveRow.Text = "Ändern";
                this._editMode = ViewState.View;
                this.ClearFields();
            }

            this.simpleButtonAbbrechen.Visible = enabled;
            this.simpleButtonDateiverk.Enabled = enabled;
            this.simpleButtonKontoSuchDialog.Enabled = enabled;
            // The period combo stays enabled in every mode.
            this.cmbZeitraum.Enabled = true;
        }

        /// <summary>
        /// Blanks every panel editor including the account number, which GetFieldData then reads as
        /// account 0.
        /// </summary>
        private void ClearFields()
        {
            this.textEditKNr.EditValue = null;
            this.textEditName.EditValue = "";
            this.checkEditBauleistungen.Checked = false;
            this.checkEditGebaeudereinigungsleistungen.Checked = false;
            this.textEditSteuernummer.EditValue = "";
            this.textEditUStID.EditValue = "";
            this.textEditDateiverk.EditValue = "";
            this.textEditGueltigkeit.EditValue = "";
        }

        /// <summary>
        /// Builds the record to save from the panel; the three *_ohneKontoVerknuepfung fields are
        /// filled only for account 0, so for a linked account they stay at their default and
        /// compare equal in HasCurrentDataChanged.
        /// </summary>
        private KreditorSteuerFreistellungInfo GetFieldData()
        {
            KreditorSteuerFreistellungInfo KreditorSteuerFreistellungInfo = new KreditorSteuerFreistellungInfo();

            KreditorSteuerFreistellungInfo.Kreditorkonto = this.textEditKNr.EditValue != null ? Convert.ToUInt64(this.textEditKNr.EditValue) : 0;

            // Validity date is taken from DateTime rather than EditValue, so a cleared date editor
            // still yields a DateTime value.
            KreditorSteuerFreistellungInfo.GueltigBis = this.textEditGueltigkeit.DateTime;
            KreditorSteuerFreistellungInfo.Bauleistungen = this.checkEditBauleistungen.Checked;
            KreditorSteuerFreistellungInfo.Gebaeudereinigungsleistungen = this.checkEditGebaeudereinigungsleistungen.Checked;
            KreditorSteuerFreistellungInfo.DateiVerk = this.textEditDateiverk.EditValue.ToString();

            if (KreditorSteuerFreistellungInfo.Kreditorkonto == 0)
            {
                // For account 0 the stored name is the Mandant short name, matching what
                // textEditKNr_Edited shows in the name field.
                KreditorSteuerFreistellungInfo.Name_ohneKontoVerknuepfung = _BescheinigungBO.GetMandantKurzbezeichnung();
                KreditorSteuerFreistellungInfo.Steuernr_ohneKontoVerknuepfung = this.textEditSteuernummer.EditValue.ToString();
                KreditorSteuerFreistellungInfo.UStID_ohneKontoVerknuepfung = this.textEditUStID.EditValue.ToString();
            }

            return KreditorSteuerFreistellungInfo;
        }

        /// <summary>
        /// Builds the comparison snapshot from the grid row at the given handle; ID comes from
        /// column 8 and is the key UpdateBescheinigung later sends. A handle without a data row
        /// yields an empty record.
        /// </summary>
        private KreditorSteuerFreistellungInfo GetRowData(int handler)
        {
            KreditorSteuerFreistellungInfo res = new KreditorSteuerFreistellungInfo();
            DataRow dataRow = this.BescheinigungGridView.GetDataRow(handler);
            if (dataRow != null)
            {
                res.Kreditorkonto = Convert.ToUInt64(dataRow[0]);
                res.Bauleistungen = Convert.ToBoolean(dataRow[2]);
                res.Gebaeudereinigungsleistungen = Convert.ToBoolean(dataRow[3]);
                res.GueltigBis = Convert.ToDateTime(dataRow[6]);
                res.DateiVerk = Convert.ToString(dataRow[7]);
                res.ID = Convert.ToString(dataRow[8]);

                if (res.Kreditorkonto == 0)
                {
                    res.Name_ohneKontoVerknuepfung = this.textEditName.EditValue.ToString();
                    res.Steuernr_ohneKontoVerknuepfung = this.textEditSteuernummer.EditValue.ToString();
                    res.UStID_ohneKontoVerknuepfung = this.textEditUStID.EditValue.ToString();
                }
            }

            return res;
        }

        /// <summary>
        /// Returns true when the caller must stop: only if a field differs from the snapshot and
        /// the user answers No to discarding. Example: flag Bauleistungen changed from false to
        /// true, user clicks Yes, result false, so the caller goes on and the edits are lost.
        /// </summary>
        private Boolean HasCurrentDataChanged(KreditorSteuerFreistellungInfo newData)
        {
            bool res = false;

            // ID is not compared, so a record differing only in its key counts as unchanged.
            res = ((this._currentRowData.Data.Kreditorkonto != newData.Kreditorkonto) ||
                (this._currentRowData.Data.GueltigBis != newData.GueltigBis) ||
                (this._currentRowData.Data.Bauleistungen != newData.Bauleistungen) ||
                (this._currentRowData.Data.Gebaeudereinigungsleistungen != newData.Gebaeudereinigungsleistungen) ||
                (this._currentRowData.Data.Name_ohneKontoVerknuepfung != newData.Name_ohneKontoVerknuepfung) ||
                (this._currentRowData.Data.Steuernr_ohneKontoVerknuepfung != newData.Steuernr_ohneKontoVerknuepfung) ||
                (this._currentRowData.Data.UStID_ohneKontoVerknuepfung != newData.UStID_ohneKontoVerknuepfung) ||
                (this._currentRowData.Data.DateiVerk != newData.DateiVerk));

            if (res)
            {
                DialogResult Res = MessageBox.Show("Sollen die Änderungen verworfen werden?", "DORRINEX", MessageBoxButtons.YesNo);
                if (Res == DialogResult.Yes)
                {
                    res = false;
                }
            }

            return res;
        }

        #endregion Ereignisse & Methoden

        #region Toolbar Events

        /// <summary>
        /// Save from the toolbar: in View mode neither branch runs, but the Stammdaten are saved in
        /// every mode and whatever the create or update result was.
        /// </summary>
        private void barSubItemButtonSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this._editMode == ViewState.Create)
            {
                this.CreateBescheinigung();
            }
            else if (this._editMode == ViewState.Update)
            {
                this.UpdateBescheinigung();
            }

            this._BescheinigungBO.SaveStammdaten();
        }

        /// <summary>
        /// The barSubItem handlers and the barButtonItem handlers below are two sets of toolbar
        /// entries that call the same methods.
        /// </summary>
        private void barSubItemButtonNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.StartCreateBescheinigung();
        }

        private void barSubItemButtonDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.DeleteBescheinigung();
        }

        private void barSubItemButtonPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Print();
        }

        private void barSubItemButtonPrintDirectly_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PrintDirectly();
        }

        private void barSubItemButtonPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Preview();
        }

        private void barSubItemButtonExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Export();
        }

        private void barSubItemButtonSaveRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Refresh();
        }

        private void barSubItemButtonHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Help();
        }

        /// <summary>
        /// Same routing as barSubItemButtonSave_ItemClick, including the unconditional
        /// SaveStammdaten call.
        /// </summary>
        private void barButtonItemSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this._editMode == ViewState.Create)
            {
                this.CreateBescheinigung();
            }
            else if (this._editMode == ViewState.Update)
            {
                this.UpdateBescheinigung();
            }

            this._BescheinigungBO.SaveStammdaten();
        }

        private void barButtonItemNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.StartCreateBescheinigung();
        }

        private void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.DeleteBescheinigung();
        }

        private void barButtonItemPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Print();
        }

        private void barButtonItemPrintDirectly_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PrintDirectly();
        }

        private void barButtonItemPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Preview();
        }

        private void barButtonItemExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Export();
        }

        private void barButtonItemRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Refresh();
        }

        private void barButtonItemHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Help();
        }

        #endregion Toolbar Events

        #region Toolbar Methods

        /// <summary>
        /// Account number and ID are taken from the loaded snapshot, not from the panel, so the
        /// business object always updates the row that was loaded for editing.
        /// </summary>
        private void UpdateBescheinigung()
        {
            KreditorSteuerFreistellungInfo KreditorSteuerFreistellungInfo = this.GetFieldData();
            KreditorSteuerFreistellungInfo.ID = this._currentRowData.Data.ID;
            KreditorSteuerFreistellungInfo.Kreditorkonto = this._currentRowData.Data.Kreditorkonto;

            // Result 0 means success, -2 means Steuernummer/UStID are missing for the account; -1,
            // -3 and any other code leave the panel and mode untouched so the user can correct the
            // input and save again.
            Int32 result = this._BescheinigungBO.UpdateBescheinigung(KreditorSteuerFreistellungInfo.Kreditorkonto, KreditorSteuerFreistellungInfo);
            switch (result)
            {
                case 0:
                    {
                        // Die Zeile muss neu gefunden werden, da die DataTable evtl. neu befüllt wurde
                        int rowHandle = 0;
                        GridColumn col = this.BescheinigungGridView.Columns["ID"];
                        // Searches from handle 0 in the "ID" column for the loaded ID; only a
                        // non-negative handle is written back.
                        rowHandle = this.BescheinigungGridView.LocateByValue(rowHandle, col, this._currentRowData.Data.ID);
                        if (rowHandle > -1)
                        {
                            DataRow dataRow = this.BescheinigungGridView.GetDataRow(rowHandle);
                            if (dataRow != null)
                            {
                                // The grid row is patched from the panel here, so this must run
                                // before ChangeEditState(false) below clears the editors.
                                dataRow[0] = textEditKNr.EditValue;
                                dataRow[1] = textEditName.EditValue;
                                dataRow[2] = checkEditBauleistungen.Checked;
                                dataRow[3] = checkEditGebaeudereinigungsleistungen.Checked;
                                dataRow[4] = textEditSteuernummer.EditValue;
                                dataRow[5] = textEditUStID.EditValue;
                                dataRow[6] = textEditGueltigkeit.DateTime;
                                dataRow[7] = textEditDateiverk.EditValue;
                            }
                        }
                        this.ChangeEditState(false);
                    }

                    break;
                case -2:
                    {
                        // Steuernummer/UStID nicht vorhanden
                        if (MessageBox.Show("Steuernummer/UStID nicht vorhanden, wollen Sie in den Kontenstamm wechseln?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Opens the account master dialog for this account with the control's
                            // window handle, then reloads that account's data and refreshes name
                            // and tax fields; the panel stays in Update mode so the user can save
                            // again.
                            this._BescheinigungBO.StartePersonenkontenStammDialog(this.Handle, KreditorSteuerFreistellungInfo.Kreditorkonto);
                            this._BescheinigungBO.RefreshKontodaten(KreditorSteuerFreistellungInfo.Kreditorkonto);
                            this.textEditName.Text = this._BescheinigungBO.GetName(Convert.ToUInt64(KreditorSteuerFreistellungInfo.Kreditorkonto));
                            this.textEditSteuernummer.Text = this._BescheinigungBO.GetSteuernummer(Convert.ToUInt64(KreditorSteuerFreistellungInfo.Kreditorkonto));
                            this.textEditUStID.Text = this._BescheinigungBO.GetUStID(Convert.ToUInt64(KreditorSteuerFreistellungInfo.Kreditorkonto));
                        }
                    }

                    break;
                case -3:
                case -1:
                default:
                    break;
            }
        }

        /// <summary>
        /// Same result handling as UpdateBescheinigung, but on success no grid row is patched; the
        /// row button in Create mode leads here as well.
        /// </summary>
        private void CreateBescheinigung()
        {
            KreditorSteuerFreistellungInfo KreditorSteuerFreistellungInfo = this.GetFieldData();
            Int32 result = this._BescheinigungBO.CreateBescheinigung(KreditorSteuerFreistellungInfo);
            switch (result)
            {
                case 0:
                    this.ChangeEditState(false);
                    break;
                case -2:
                    {
                        // Steuernummer/UStID nicht vorhanden
                        if (MessageBox.Show("Steuernummer/UStID nicht vorhanden, wollen Sie in den Kontenstamm wechseln?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // After the account master dialog the panel shows the reloaded tax
                            // data and stays in Create mode for a second save.
                            this._BescheinigungBO.StartePersonenkontenStammDialog(this.Handle, KreditorSteuerFreistellungInfo.Kreditorkonto);
                            this._BescheinigungBO.RefreshKontodaten(KreditorSteuerFreistellungInfo.Kreditorkonto);
                            this.textEditName.Text = this._BescheinigungBO.GetName(Convert.ToUInt64(KreditorSteuerFreistellungInfo.Kreditorkonto));
                            this.textEditSteuernummer.Text = this._BescheinigungBO.GetSteuernummer(Convert.ToUInt64(KreditorSteuerFreistellungInfo.Kreditorkonto));
                            this.textEditUStID.Text = this._BescheinigungBO.GetUStID(Convert.ToUInt64(KreditorSteuerFreistellungInfo.Kreditorkonto));
                        }
                    }

                    break;
                case -3:
                case -1:
                default:
                    break;
            }
        }

        /// <summary>
        /// Leaving an open edit goes through HasCurrentDataChanged first; in View mode a new
        /// certificate starts at once.
        /// </summary>
        private void StartCreateBescheinigung()
        {
            bool ok = false;
            if (this._editMode != ViewState.View)
            {
                KreditorSteuerFreistellungInfo KreditorSteuerFreistellungInfo = this.GetFieldData();
                if (!this.HasCurrentDataChanged(KreditorSteuerFreistellungInfo))
                {
                    ok = true;
                }
            }
            else
            {
                ok = true;
            }

            if (ok)
            {
                this.BescheinigungGridView.FocusedRowHandle = Int32.MinValue; // Vermeiden, dass ein bestehender Fokus auf irgendnen Wert gesetzt wird beim ChangeEditState

                // Every editor except the name is unlocked, including Steuernummer and UStID;
                // textEditKNr_Edited locks them again once a valid account number is entered.
                this._editMode = ViewState.Create;
                foreach (var childCtrl in editGroupControl.Controls)
                {
                    if (childCtrl != null)
                    {
                        if (childCtrl is TextEdit)
                        {
                            if ((childCtrl as TextEdit).Name != "textEditName")
                            {
                                (childCtrl as TextEdit).Enabled = true;
                            }
                            else
                            {
                                (childCtrl as TextEdit).Enabled = false;
                            }
                        }

                        if (childCtrl is ButtonEdit)
                        {
                            (childCtrl as ButtonEdit).Enabled = true;
                        }
                    }
                }

                this.simpleButtonSaveRow.Text = "Speichern";
                this.ClearFields();
                this.simpleButtonAbbrechen.Visible = true;
                this.simpleButtonDateiverk.Enabled = true;
                this.simpleButtonKontoSuchDialog.Enabled = true;

                // A fresh snapshot makes HasCurrentDataChanged compare later input against an
                // empty record, and Int32.MinValue marks that no grid row belongs to it.
                this._currentRowData.Data = new KreditorSteuerFreistellungInfo();
                this._currentRowData.RowHandler = Int32.MinValue;

                this.textEditKNr.Focus();
            }
        }

        /// <summary>
        /// An open update is dropped without a change check before deletion; a Create in progress
        /// is left as it is.
        /// </summary>
        private void DeleteBescheinigung()
        {
            if (this._editMode == ViewState.Update)
            {
                this.ChangeEditState(false);
            }

            int[] rows = BescheinigungGridView.GetSelectedRows();
            if (rows.Length != 0)
            {
                if (MessageBox.Show("Wollen Sie die in der Übersicht markierten USt1 TG Bescheinigung wirklich löschen?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // All keys (account from column 0, ID from column 8) are collected before the
                    // first delete call, so reading the selected row handles is finished before
                    // any delete call can change the table.
                    List<KeyValuePair<ulong, string>> keys = new List<KeyValuePair<ulong, string>>();
                    foreach (int row in rows)
                    {
                        DataRow dataRow = BescheinigungGridView.GetDataRow(Convert.ToInt32(row));
                        if (dataRow != null)
                        {
                            keys.Add(new KeyValuePair<ulong, string>(Convert.ToUInt64(dataRow[0]), Convert.ToString(dataRow[8])));
                        }
                    }

                    foreach (KeyValuePair<ulong, string> key in keys)
                    {
                        _BescheinigungBO.DeleteBescheinigung(key.Key, key.Value);
                    }
                }
            }
            else
            {
                MessageBox.Show("Es wurde in der Übersicht keine USt1 TG Bescheinigung ausgewählt.", "DORRINEX", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Print, PrintDirectly, Preview and Export all hand the current grid column widths to the
        /// business object.
        /// </summary>
        private void Print()
        {
            this._BescheinigungBO.Print(this.GetWidhts());
        }

        private void PrintDirectly()
        {
            this._BescheinigungBO.PrintDirectly(this.GetWidhts());
        }

        private void Preview()
        {
            this._BescheinigungBO.Preview(this.GetWidhts());
        }

        private void Export()
        {
            this._BescheinigungBO.Export(this.GetWidhts());
        }

        /// <summary>
        /// Widths in the order of the view's Columns collection, hidden columns included. Example:
        /// three columns of 80, 120 and 60 pixels give [80, 120, 60].
        /// </summary>
        private List<int> GetWidhts()
        {
            List<int> res = new List<int>();
            foreach (GridColumn col in this.BescheinigungGridView.Columns)
            {
                res.Add(col.Width);
            }

            return res;
        }

        /// <summary>
        /// Inside this class, this.Refresh() binds to this method rather than the inherited control
        /// Refresh, so the toolbar refresh reloads data instead of repainting.
        /// </summary>
        private void Refresh()
        {
            this._BescheinigungBO.RefreshData();
        }

        /// <summary>
        /// Uses the same help key that Initialize registered for F1 help.
        /// </summary>
        private void Help()
        {
            this.pdfHelpProvider1.ShowHelpManually(this, "HID_FINANZBUCHHALTUNG_STAMMDATEN_NACHWEIS_ZUR_STEUERSCHULDNERSCHAFT_DES_LEISTUNGSEMPFE4NGERS_BEI_BAULEISTUNGEN_UND2FODER_GEBE4UD");
        }

        #endregion Toolbar Methods

        #region GridView Events

        /// <summary>
        /// A double-click on a cell of the column captioned "Dateiverknüpfung" opens the linked
        /// file; a double-click anywhere else, headers included, starts editing the selected row.
        /// </summary>
        private void BescheinigungGridView_DoubleClick(object sender, EventArgs e)
        {
            bool callStartEditMethod = true;
            GridView view = (GridView)sender;
            System.Drawing.Point pt = view.GridControl.PointToClient(MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                string colCaption = info.Column == null ? "" : info.Column.GetCaption();
                if (colCaption == "Dateiverknüpfung")
                {
                    callStartEditMethod = false;
                    DataRow dataRow = BescheinigungGridView.GetDataRow(info.RowHandle);
                    if (dataRow != null)
                    {
                        // The stored value is the full path; the grid shows only the file name
                        // through BescheinigungGridView_CustomColumnDisplayText.
                        string path = dataRow["Dateiverknüpfung"].ToString();
                        if (File.Exists(path))
                        {
                            // Hands the path to Process.Start, so what opens depends on the file
                            // association of the file type.
                            Process.Start(path);
                        }
                        else
                        {
                            MessageBox.Show("Die Datei konnte nicht gefunden werden.", "DORRINEX", MessageBoxButtons.OK);
                        }
                    }
                }
            }

            if (callStartEditMethod)
            {
                // An edit or create in progress is only replaced after HasCurrentDataChanged
                // returns false.
                if (this._editMode != ViewState.View)
                {
                    KreditorSteuerFreistellungInfo KreditorSteuerFreistellungInfo = this.GetFieldData();
                    if (!this.HasCurrentDataChanged(KreditorSteuerFreistellungInfo))
                    {
                        this.StartEditBescheinigung();
                    }
                }
                else
                {
                    this.StartEditBescheinigung();
                }
            }
        }

        /// <summary>
        /// Cancel discards panel input without asking and returns to View mode.
        /// </summary>
        private void simpleButtonAbbrechen_Click(object sender, EventArgs e)
        {
            this.ChangeEditState(false);
        }

        /// <summary>
        /// The row button does triple duty, matching its label: in View ("Ändern") it loads the
        /// selected row, in Create or Update ("Speichern") it saves; unlike the toolbar save it
        /// does not call SaveStammdaten.
        /// </summary>
        private void simpleButtonSaveRow_Click(object sender, EventArgs e)
        {
            if (this._editMode == ViewState.View)
            {
                this.StartEditBescheinigung();
            }
            else if (this._editMode == ViewState.Create)
            {
                this.CreateBescheinigung();
            }
            else
            {
                this.UpdateBescheinigung();
            }
        }

        #endregion GridView Events

        #region Edit Events

        /// <summary>
        /// Runs only while creating or editing. Example: entering account 0 shows the Mandant short
        /// name and unlocks Steuernummer/UStID for manual entry; a valid nonzero account fills and
        /// locks name, Steuernummer and UStID.
        /// </summary>
        private void textEditKNr_Edited(object sender, EventArgs e)
        {
            if (this._editMode != ViewState.View)
            {
                ulong knr = this.textEditKNr.EditValue != null ? Convert.ToUInt64(this.textEditKNr.EditValue) : 0;
                if (knr != 0)
                {
                    // CheckKontoNr gets the window handle as well as the number; when it returns
                    // false the whole panel, account number included, is cleared.
                    if (this._BescheinigungBO.CheckKontoNr(this.Handle, knr))
                    {
                        this.textEditName.Text = this._BescheinigungBO.GetName(knr);
                        this.textEditSteuernummer.Text = this._BescheinigungBO.GetSteuernummer(knr);
                        this.textEditUStID.Text = this._BescheinigungBO.GetUStID(knr);

                        foreach (var childCtrl in editGroupControl.Controls)
                        {
                            if (childCtrl != null && childCtrl is TextEdit)
                            {
                                if ((childCtrl as TextEdit).Name == "textEditName" || (childCtrl as TextEdit).Name == "textEditSteuernummer" || (childCtrl as TextEdit).Name == "textEditUStID")
                                {
                                    (childCtrl as TextEdit).Enabled = false;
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
                    this.textEditName.Text = this._BescheinigungBO.GetMandantKurzbezeichnung();
                    foreach (var childCtrl in editGroupControl.Controls)
                    {
                        if (childCtrl != null && childCtrl is TextEdit)
                        {
                            if ((childCtrl as TextEdit).Name == "textEditSteuernummer" || (childCtrl as TextEdit).Name == "textEditUStID")
                            {
                                (childCtrl as TextEdit).Enabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If the current link points to an existing file, the dialog opens in that file's folder;
        /// cancelling the dialog keeps the old link.
        /// </summary>
        private void simpleButtonDateiverk_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDiag = new OpenFileDialog();

            if (this.textEditDateiverk.EditValue != "" && this.textEditDateiverk.EditValue != null && File.Exists(this.textEditDateiverk.EditValue.ToString()))
            {
                OpenFileDiag.InitialDirectory = Path.GetDirectoryName(this.textEditDateiverk.EditValue.ToString());
            }

            if (OpenFileDiag.ShowDialog() == DialogResult.OK)
            {
                this.textEditDateiverk.EditValue = OpenFileDiag.FileName;
            }
        }

        /// <summary>
        /// Shortens only the shown text to the file name; the cell value keeps the full path used
        /// by the double-click and saved by GetFieldData. Example: a path ending in "\Scan\b.pdf"
        /// is shown as "b.pdf".
        /// </summary>
        private void BescheinigungGridView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Dateiverknüpfung")
            {
                e.DisplayText = Path.GetFileName(e.DisplayText);
            }
        }

        /// <summary>
        /// Same file-name-only display for the panel editor, whose EditValue still holds the full
        /// path.
        /// </summary>
        private void textEditDateiverk_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            e.DisplayText = Path.GetFileName(e.DisplayText);
        }

        /// <summary>
        /// The search dialog returns the account as a double, with 0 meaning nothing was picked;
        /// e.g. 70001.0 is converted to account 70001 for the lookups, and focus then moves on to
        /// the validity date.
        /// </summary>
        private void simpleButtonKontoSuchDialog_Click(object sender, EventArgs e)
        {
            double knr = this._BescheinigungBO.StarteKontenSuchDialog(this.Handle);
            if (knr != 0)
            {
                this.textEditKNr.EditValue = knr;
                this.textEditName.Text = this._BescheinigungBO.GetName(Convert.ToUInt64(knr));
                this.textEditSteuernummer.Text = this._BescheinigungBO.GetSteuernummer(Convert.ToUInt64(knr));
                this.textEditUStID.Text = this._BescheinigungBO.GetUStID(Convert.ToUInt64(knr));
                this.textEditGueltigkeit.Focus();
            }
        }

        #endregion Edit Events

        private void dateEditVon_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void BescheinigungGridControl_Click(object sender, EventArgs e)
        {
        }

        private void textEditSteuernummer_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void labelControlGebaeudereinigungsleistungen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the account number is left empty, Steuernummer and UStID are unlocked so a
        /// certificate without linked account can be typed in.
        /// </summary>
        private void textEditKNr_Leave(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.textEditKNr.EditValue == null)
            {
                foreach (var childCtrl in editGroupControl.Controls)
                {
                    if (childCtrl != null && childCtrl is TextEdit)
                    {
                        if ((childCtrl as TextEdit).Name == "textEditSteuernummer" || (childCtrl as TextEdit).Name == "textEditUStID")
                        {
                            (childCtrl as TextEdit).Enabled = true;
                        }
                    }
                }
            }
        }

        private void cmbZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the business object's period selection in step with the combo.
            _BescheinigungBO._zeitraumPrueffall = cmbZeitraum.SelectedIndex;
        }
    }
}
