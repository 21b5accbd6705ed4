/*
 * Imports a person-account file into the supplier/account table for the open client.
 * CImpDatevPK.Load reads the file into a LIEFERANTEN table, which is shown in the source grid.
 * Apply keeps only the rows inside the client's debitor and creditor number ranges, stamps them
 * for the open client and shows them as a preview. Accept merges that preview into the table from
 * _ExternFibu.Konten.BuildPersonenkontenDataTable and writes it through an ODBC table adapter.
 * BuildProporties must run first, on Load, because it fills in the current client number, account
 * length and ranges that the checks and filters compare against.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Dralalio.Context;
using common_cs;
using Dralalio.UACommon;
using static Dralalio.DB.DsDatev;
using static Dralalio.DB.DsLieferanten;
using Dralalio.DB.DsLieferantenTableAdapters;


namespace Dralalio.UACommonUD.ImportDialoge.Datev {
    public partial class CDlgImpDatevPK : System.Windows.Forms.Form {

        /// <summary>
        /// The three contexts are set only by the parameterised constructor. They supply the client
        /// number, Kanzlei, SKTOLEN, the source directory, the remembered import file and the ODBC
        /// connection string.
        /// </summary>
        private CMandantContext _MandantenContext = null;
        private CUserContext _Usercontext = null;
        private CSystemContext _SystemContext = null;

        /// <summary>
        /// Acts both as the property source of the settings control and as the store for the values
        /// read from the file (MandantNr, Typ, SachKontoLen). It also holds the values of the open
        /// client (MandantNrCurrent, SachKontoLenCurrent, KontenkreiseCurrent) used to compare
        /// against them.
        /// </summary>
        private CImpDatevPK _propDataClass;
        private IExternFibu _ExternFibu;

        /// <summary>
        /// Rows read from the import file, replaced by every BuildDatevProperties call. Both the
        /// source grid and the range filter in BuildDestinationTable read from it.
        /// </summary>
        private Dralalio.DB.DsLieferanten.LIEFERANTENDataTable _tPK_SourceOrig;
        /// <summary>
        /// Preview rows built by BuildDestinationTable. This is the table Accept merges and saves,
        /// so it must be rebuilt whenever the source or the checks change.
        /// </summary>
        private Dralalio.DB.DsLieferanten.LIEFERANTENDataTable _tPK_DestOrig;

        /// <summary>
        /// Wires none of the handlers added in the other constructor, so the dialog shows only its
        /// designer layout.
        /// </summary>
        public CDlgImpDatevPK() {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// The contexts are stored before the null check on ExternFibu. mandantenContext must not
        /// be null, because its Data is used at once to create the property class.
        /// </summary>
        public CDlgImpDatevPK(IExternFibu ExternFibu, CMandantContext mandantenContext, CUserContext usercontext, CSystemContext systemContext) {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            this._MandantenContext = mandantenContext;
            this._SystemContext = systemContext;
            this._Usercontext = usercontext;
            if (ExternFibu != null) {
                _ExternFibu = ExternFibu;

                // Property building is deferred to the Load event, after every handler below is
                // attached.
                Load += new System.EventHandler(this.CDlgImpDatevPK_Load);
                this.Text = "DATEV-Import Personenkonten";

                _propDataClass = new CImpDatevPK(_MandantenContext.Data);
                _ubtnApply.Click += new System.EventHandler(this._ubtnApply_Click);
                _ubtnAccept.Click += new System.EventHandler(this._ubtnAccept_Click);
                _ubtnCancel.Click += new System.EventHandler(this._ubtnCancel_Click);

                // The cast needs CImpDatevPK to be a CPropertiesViewBuilder. The events subscribed
                // here route edits in the settings control back to this dialog, which is how
                // changing the import file triggers a reload.
                _appSettingsCtrl.PropertyViewBuilder = (AppSettings.CPropertiesViewBuilder)_propDataClass;
                _appSettingsCtrl.PropertyViewBuilder.BeforePropertyChanged += this.PropertyViewBuilder_BeforePropertyChanged;
                _appSettingsCtrl.PropertyViewBuilder.BeforePropertyLoaded += this.PropertyViewBuilder_BeforePropertyLoaded;
            }
            else
                throw new System.NullReferenceException("An CDlgImpDatevPK wird null im Parameter übergeben");
        }

       
        private void _ubtnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Skipped in design mode, because BuildProporties needs the contexts that the designer
        /// does not provide.
        /// </summary>
        private void CDlgImpDatevPK_Load(object sender, System.EventArgs e) {

            if (!DesignMode)
            {
                BuildProporties();
            }
        }

        /// <summary>
        /// If GetKontenKreise returns null, the method returns before it sets the account length
        /// and ranges, loads the settings control or runs CustomiseProperty. The dialog then shows
        /// no properties.
        /// </summary>
        private void BuildProporties() {
            _propDataClass.MandantNrCurrent = _MandantenContext.Data.MandantNr;


            MandKontenKreise mKKreise = MandKontenKreise.GetKontenKreise(
                    _MandantenContext.Data.MandantNr,
                    _MandantenContext.Data.Kanzlei,
                    _SystemContext.Data.Fibu,
                    _MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD
            );
            if (mKKreise == null)
                return;

            _propDataClass.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;
            _propDataClass.KontenkreiseCurrent.Debitor.Von = mKKreise.DebiVon;
            _propDataClass.KontenkreiseCurrent.Debitor.Bis = mKKreise.DebiBis;
            _propDataClass.KontenkreiseCurrent.Kreditor.Von = mKKreise.KrediVon;
            _propDataClass.KontenkreiseCurrent.Kreditor.Bis = mKKreise.KrediBis;


            //Importdatei sollte auf der Vorgabe in den Einstellungen beruhen
            string sFileName = _MandantenContext.Data.DTV_IMPORTFILE_PK;
            // Search order when no file is remembered: EV01 in the source directory, then DV01,
            // then <dir>\<client>_<LastMandantData>\PK\EV01, then the same folder's DV01. For
            // client 123 the folder prefix is "00000123". A remembered name is used as is, even if
            // that file no longer exists.
            if (string.IsNullOrEmpty(sFileName)) {
                string sFilePath = _Usercontext.Data.DTV_SOURCEDIR;
                if (!string.IsNullOrEmpty(sFilePath) && Directory.Exists(sFilePath)) {
                    string sTmpFileName = string.Format("{0}\\{1}", sFilePath, "EV01");
                    if (File.Exists(sTmpFileName)) {
                        sFileName = sTmpFileName;
                    }
                    else {
                        sTmpFileName = string.Format("{0}\\{1}", sFilePath, "DV01");
                        if (File.Exists(sTmpFileName)) {
                            sFileName = sTmpFileName;
                        }
                        else {
                            string mandantVerz = string.Format("{0}_{1}", _MandantenContext.Data.MandantNr.ToString("00000000"), _SystemContext.Data.LastMandantData);
                            sTmpFileName = string.Format("{0}\\{1}\\{2}\\{3}", sFilePath, mandantVerz, "PK", "EV01");
                            if (File.Exists(sTmpFileName)) {
                                sFileName = sTmpFileName;
                            }
                            else {
                                sTmpFileName = string.Format("{0}\\{1}\\{2}\\{3}", sFilePath, mandantVerz, "PK", "DV01");
                                if (File.Exists(sTmpFileName)) {
                                    sFileName = sTmpFileName;
                                }
                                else
                                    sFileName = "";
                            }
                        }
                    }
                }
            }

            // Loads only when the path names an existing file. Otherwise the source table and grid
            // keep their previous state, which is null on the first load.
            if (File.Exists(sFileName) && !Directory.Exists(sFileName)) {
                BuildDatevProperties(sFileName);
            }
            // Must follow BuildDatevProperties so the control shows the values read from the file.
            // CustomiseProperty reads the loaded property sets, so it must come after this call.
            _appSettingsCtrl.LoadPropertyViewBuilder();

            CustomiseProperty();
            _appSettingsCtrl.Refresh();
        }


        private void PropertyViewBuilder_BeforePropertyLoaded(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e) {
        }

        private void PropertyViewBuilder_BeforePropertyChanged(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e) {
            // Eigenschaft Importdatei wurde geaendert und validiert --> neue Datei mit veränderten Eigenschaften erzeugen
            if (e.ProcessingProperty.CustomProperty.Name == "Importdatei") {
                // The new name is stored and loaded before its existence is checked.
                // CustomiseProperty flags a missing file afterwards.
                string sFileName = (string)(e.ProcessingProperty.CustomProperty.Value);
                _propDataClass.DatevFileName = sFileName;
                BuildDatevProperties(sFileName);

                // The preview is rebuilt only when the file exists and both the client number and
                // the account length match. Otherwise the previous preview is cleared.
                if (CustomiseProperty())
                    BuildDestinationTable();
                else {
                    // An empty table replaces the old preview, so Accept finds no grid rows and
                    // refuses to import data that no longer matches the file.
                    _tPK_DestOrig = new LIEFERANTENDataTable();
                    _uGridDestination.DataSource = BuildViewDestTable();
                }

                _appSettingsCtrl.Refresh();
            }
        }

        private void BuildDatevProperties(string sFileName) {

            // A null result becomes an empty table, so the grid builders and Select in
            // BuildDestinationTable can always iterate it.
            LIEFERANTENDataTable tPK = _propDataClass.Load(sFileName);
            if (tPK == null) {
                tPK = new LIEFERANTENDataTable();
            }
            // _tPK_SourceOrig enthält die eingelesenen Quelldaten.
            _tPK_SourceOrig = tPK;
            // Die linke obere Tabelle zeigt die Quelldaten an.
            _uGridSource.DataSource = BuildViewSourceTable();


        }

        /// <summary>
        /// Returns false when the file name is empty or the file is missing, and then hides the
        /// client number, type and account length properties. It also returns false when the file's
        /// client number or account length differs from the current one. Mismatched values are
        /// still written to the properties with a warning icon, so the user sees them. Example:
        /// file client 1001, open client 1002 gives a warning on MandantNr and false, and the
        /// caller clears the preview.
        /// </summary>
        private bool CustomiseProperty() {
            bool result = true;

            // Keys have the form "class:property" and select the entries built from the property
            // class.
            AppSettings.PropertySet Prop_ImportFile = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevPK:DatevFileName");
            AppSettings.PropertySet Prop_MandantNr = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevPK:MandantNr");
            AppSettings.PropertySet Prop_Typ = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevPK:Typ");
            AppSettings.PropertySet Prop_SachKontoLen = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevPK:SachKontoLen");

            string sFileName = Prop_ImportFile.CustomProperty.Value as string;
            if (string.IsNullOrEmpty(sFileName) || (!string.IsNullOrEmpty(sFileName) && !File.Exists(sFileName))) {
                Prop_ImportFile.CustomProperty.ShowWarningIcon = true;

                Prop_MandantNr.CustomProperty.Visible = false;
                Prop_Typ.CustomProperty.Visible = false;
                Prop_SachKontoLen.CustomProperty.Visible = false;

                return false;
            }
            else {
                Prop_ImportFile.CustomProperty.ShowWarningIcon = false;

                Prop_MandantNr.CustomProperty.Visible = true;
                Prop_Typ.CustomProperty.Visible = true;
                Prop_SachKontoLen.CustomProperty.Visible = true;

                // Both checks run even after the first fails, so each mismatching property gets
                // its own warning icon.
                if (_propDataClass.MandantNr != _propDataClass.MandantNrCurrent) {
                    Prop_MandantNr.CustomProperty.ShowWarningIcon = true;
                    result = false;
                }
                else
                    Prop_MandantNr.CustomProperty.ShowWarningIcon = false;
                Prop_MandantNr.CustomProperty.Value = _propDataClass.MandantNr;

                Prop_Typ.CustomProperty.Value = _propDataClass.Typ;

                if (_propDataClass.SachKontoLen != _propDataClass.SachKontoLenCurrent) {
                    Prop_SachKontoLen.CustomProperty.ShowWarningIcon = true;
                    result = false;
                }
                else {
                    Prop_SachKontoLen.CustomProperty.ShowWarningIcon = false;
                }
                Prop_SachKontoLen.CustomProperty.Value = _propDataClass.SachKontoLen;

                return result;
            }

        }

        /// <summary>
        /// Maps each loaded row to the incoming-display table, casting NR and KONTO to int. It
        /// requires _tPK_SourceOrig to be set, which BuildDatevProperties guarantees.
        /// </summary>
        private DataTable BuildViewSourceTable() {
            DatevPKEingangDataTable tSource = new DatevPKEingangDataTable();

            foreach (LIEFERANTENRow row in _tPK_SourceOrig) {
                DatevPKEingangRow newRow = tSource.NewDatevPKEingangRow();

                newRow.Nummer = (int)row.NR;
                newRow._Kurzbez_ = row.BEZEICHNUNG;
                newRow.GKonto = (int)row.KONTO;
                newRow._USt_ID = row.U_ST_ID;
                newRow._St__Nr = row.STEUERNR;
                newRow.Kost_1 = row.KOST_1;
                newRow.Kost_2 = row.KOST_2;
                newRow.Kostwert = row.KOST_WERT;
                newRow.Konto_1 = row.BANKKONTO;
                newRow.BLZ_1 = row.BLZ;
                newRow.Konto_2 = row.BANKKONTO2;
                newRow.BLZ_2 = row.BLZ2;
                newRow.IBAN_1 = row.IBAN;
                newRow.IBAN_2 = row.IBAN2;
                newRow.Strasse = row.STRASSE;
                newRow.PLZ = row.PLZ;
                newRow.Ort = row.ORT;
                newRow.Postfach = row.POSTFACH;
                newRow.Land = row.LAND;
                newRow.Tel_1 = row.TEL1;
                newRow.Tel_2 = row.TEL2;
                newRow.FAX = row.FAX;
                newRow._e_Mail = row.EMAIL;
                newRow.KundenNr = row.KUNDENNR;
                newRow.Firma = row.FIRMENBEZ;

                tSource.AddDatevPKEingangRow(newRow);
            }

            return tSource;

        }

        /// <summary>
        /// Same column mapping as the source view, plus SA in the D/K column. SA is 1 for
        /// debitor-range rows and 2 for creditor-range rows, as set in BuildDestinationTable.
        /// </summary>
        private DataTable BuildViewDestTable() {
            DatevPKVorschauDataTable dest = new DatevPKVorschauDataTable();

            foreach (LIEFERANTENRow row in _tPK_DestOrig) {
                DatevPKVorschauRow newRow = dest.NewDatevPKVorschauRow();

                newRow.Nummer = (int)row.NR;
                newRow._Kurzbez_ = row.BEZEICHNUNG;
                newRow._D_K = row.SA;
                newRow.GKonto = (int)row.KONTO;
                newRow._USt_ID = row.U_ST_ID;
                newRow._St__Nr = row.STEUERNR;
                newRow.Kost_1 = row.KOST_1;
                newRow.Kost_2 = row.KOST_2;
                newRow.Kostwert = row.KOST_WERT;
                newRow.Konto_1 = row.BANKKONTO;
                newRow.BLZ_1 = row.BLZ;
                newRow.Konto_2 = row.BANKKONTO2;
                newRow.BLZ_2 = row.BLZ2;
                newRow.IBAN_1 = row.IBAN;
                newRow.IBAN_2 = row.IBAN2;
                newRow.Strasse = row.STRASSE;
                newRow.PLZ = row.PLZ;
                newRow.Ort = row.ORT;
                newRow.Postfach = row.POSTFACH;
                newRow.Land = row.LAND;
                newRow.Tel_1 = row.TEL1;
                newRow.Tel_2 = row.TEL2;
                newRow.FAX = row.FAX;
                newRow._e_Mail = row.EMAIL;
                newRow.KundenNr = row.KUNDENNR;
                newRow.Firma = row.FIRMENBEZ;

                dest.AddDatevPKVorschauRow(newRow);
            }

            return dest;

        }

        /// <summary>
        /// There are three outcomes. A failed check shows a warning and leaves the dialog open. A
        /// passed check with a message (client number mismatch) asks Yes/No first. A passed check
        /// with no message imports at once.
        /// </summary>
        private void _ubtnAccept_Click(object sender, System.EventArgs e) {
            string sErrorMessage;

            // A client number mismatch only produces a question, not a block, because
            // CheckAcceptCondition still returns true for it.
            bool b = CheckAcceptCondition(out sErrorMessage);
            if (!b)
                MessageBox.Show(this, sErrorMessage, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

            else if (b && !string.IsNullOrEmpty(sErrorMessage)) {
                sErrorMessage = string.Format("{0}\nWollen Sie die Daten trotzdem importieren?", sErrorMessage);
                DialogResult res = MessageBox.Show(this, sErrorMessage, this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (res == DialogResult.Yes) {
                    // _tPK_DestOrig wurde von Applay_Klick erzeugt und enthält Zieldaten 
                    LIEFERANTENDataTable tPK = _ExternFibu.Konten.BuildPersonenkontenDataTable();
                    if (tPK != null) {
                        // Merge mit Zieldaten, so dass die letzten Prozessdaten hinzugefügt werden.
                        tPK.Merge(_tPK_DestOrig);

                        LIEFERANTENTableAdapter adapter = new LIEFERANTENTableAdapter();

                        // The connection is opened and attached to the adapter before Update, and
                        // the using block closes it afterwards.
                        using (OdbcConnection Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD)) {
                            Connection.Open();

                            adapter.Connection = Connection;
                            adapter.Update(tPK);
                        }
                        // The file is remembered only if it still exists, so the next
                        // BuildProporties starts from it instead of searching.
                        FileInfo fi = new FileInfo(_propDataClass.DatevFileName);
                        if (fi.Exists) {
                            _MandantenContext.Data.DTV_IMPORTFILE_PK = _propDataClass.DatevFileName;
                        }

                        MessageBox.Show("Der Importvorgang ist abgeschlossen.", "Import", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                }
            }
            else if (b && string.IsNullOrEmpty(sErrorMessage)) {
                LIEFERANTENDataTable tPK = _ExternFibu.Konten.BuildPersonenkontenDataTable();
                // _tPK_DestOrig wurde von Applay_Klick erzeugt und enthält Zieldaten
                if (tPK != null) {
                    // Merge
                    tPK.Merge(_tPK_DestOrig);
                    //Mit TableAdapter die neu kreirten Daten in der Datenbank speichern. 
                    LIEFERANTENTableAdapter adapter = new LIEFERANTENTableAdapter();
                    using (OdbcConnection Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD)) {
                        Connection.Open();
                        adapter.Connection = Connection;
                        adapter.Update(tPK);
                    }

                    FileInfo fi = new FileInfo(_propDataClass.DatevFileName);
                    if (fi.Exists) {
                        _MandantenContext.Data.DTV_IMPORTFILE_PK = _propDataClass.DatevFileName;
                    }

                    MessageBox.Show("Der Importvorgang ist abgeschlossen.", "Import", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Prüft Bedingungen vor dem Schließen des Dialogs.
        /// </summary>
        private bool CheckAcceptCondition(out string sErrorMessage) {
            // result blocks the import; bWarn marks a mismatch that only needs confirmation.
            bool result = true;
            bool bWarn = false;

            string sMessage = "\n";

            sMessage = "Der Import ist nicht möglich.\n";
            // Counts the rows in the preview grid, so Apply must have produced rows since the last
            // reload.
            if (_uGridDestination.Rows.Count == 0) {
                sMessage = string.Format("{0}\nEs liegen keine Importdaten vor.", sMessage);
                result = false;
            }
            if (_propDataClass.MandantNr != _MandantenContext.Data.MandantNr) {
                // This assignment replaces the earlier text. When both conditions hold, only this
                // sentence is returned.
                sMessage = "Die Mandantennummern stimmen nicht überein.";
                bWarn = true;
            }

            // An empty message tells the caller that no confirmation is needed.
            if (result && !bWarn)
                sMessage = "";

            sErrorMessage = sMessage;
            return result;
        }

        private void _ubtnApply_Click(object sender, System.EventArgs e) {
            BuildDestinationTable();

        }

        /// <summary>
        /// Shows the reason in a message box and leaves the previous preview untouched when
        /// CheckApplyCondition fails.
        /// </summary>
        private void BuildDestinationTable() {

            string sErrorMessage = "";

            if (!CheckApplyCondition(out sErrorMessage)) {
                MessageBox.Show(this, sErrorMessage, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else {
                LIEFERANTENDataTable tPKDest = new LIEFERANTENDataTable();
                // PersonKontoNrKreise
                string sCriteriaK = string.Format("MANDNR= {0} AND NR >= {1} AND NR <= {2}", _propDataClass.MandantNr, _propDataClass.KontenkreiseCurrent.Kreditor.Von, _propDataClass.KontenkreiseCurrent.Kreditor.Bis);
                string sCriteriaD = string.Format("MANDNR= {0} AND NR >= {1} AND NR <= {2}", _propDataClass.MandantNr, _propDataClass.KontenkreiseCurrent.Debitor.Von, _propDataClass.KontenkreiseCurrent.Debitor.Bis);
                // Die Quelldaten werden nach den Kontenkreisen gefiltert und in die Zieltabelle übernommen.
                LIEFERANTENRow[] resultSRow1 = _tPK_SourceOrig.Select(sCriteriaD) as LIEFERANTENRow[];
                foreach (LIEFERANTENRow row in resultSRow1) {
                    DataRow newRow = tPKDest.NewRow();
                    // A clone of the whole item array copies every column, keys included. Only the
                    // columns set below are overridden.
                    newRow.ItemArray = row.ItemArray.Clone() as object[];

                    newRow["SA"] = 1;
                    newRow["FIBU"] = (int)_SystemContext.Data.Fibu;
                    newRow["KANZLEI"] = _MandantenContext.Data.Kanzlei;
                    newRow["BETRIEBNR"] = _MandantenContext.Data.GlbBetriebNr;
                    // Rows are selected by the file's client number but stamped with the open
                    // client's number, so the preview always belongs to the open client.
                    newRow["MANDNR"] = _propDataClass.MandantNrCurrent;
                    tPKDest.AddLIEFERANTENRow(newRow as LIEFERANTENRow);
                }

                LIEFERANTENRow[] resultSRow2 = _tPK_SourceOrig.Select(sCriteriaK) as LIEFERANTENRow[];
                foreach (LIEFERANTENRow row in resultSRow2) {
                    DataRow newRow = tPKDest.NewRow();
                    newRow.ItemArray = row.ItemArray.Clone() as object[];

                    newRow["SA"] = 2;
                    newRow["FIBU"] = (int)_SystemContext.Data.Fibu;
                    newRow["KANZLEI"] = _MandantenContext.Data.Kanzlei;
                    newRow["BETRIEBNR"] = _MandantenContext.Data.GlbBetriebNr;
                    newRow["MANDNR"] = _propDataClass.MandantNrCurrent;
                    tPKDest.AddLIEFERANTENRow(newRow as LIEFERANTENRow);
                }
                // Assigned only after both loops finish, so a failed check above never leaves a
                // partial preview behind.
                _tPK_DestOrig = tPKDest;

                _uGridDestination.DataSource = BuildViewDestTable();
            }
        }

        /// <summary>
        /// Checks only source rows and account length; the client number is checked in
        /// CustomiseProperty and CheckAcceptCondition. Example: length 4 in the file against 5
        /// current gives "Die Vorschau ist nicht möglich!\n\nDie Sachkontonummerlänge stimmt nicht
        /// überein." The message is emptied when every check passes.
        /// </summary>
        private bool CheckApplyCondition(out string sErrorMessage) {
            bool result = true;
            string sMessage = "\n";
            sMessage = "Die Vorschau ist nicht möglich!\n";
            // Uses the source grid's row count, so a file that loaded no rows blocks the preview.
            if (_uGridSource.Rows.Count == 0) {
                sMessage = string.Format("{0}\n Es liegen keine Importdaten vor.", sMessage);
                result = false;
            }
            string sMessageTemplate = "{0}\n{1} stimmt nicht überein.";

            if (_propDataClass.SachKontoLenCurrent != _propDataClass.SachKontoLen) {
                sMessage = string.Format(sMessageTemplate, sMessage, "Die Sachkontonummerlänge");
                result = false;
            }

            if (result)
                sMessage = string.Empty;
            sErrorMessage = sMessage;

            return result;
        }

    }
}
