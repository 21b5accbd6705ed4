/*
 * Builds a data-entry mask at run time from field definitions read over ODBC, shows one document's
 * index values in it and writes edited values back to that index. Start creates the empty field
 * list and subscribes to mandant changes, which drop the current fields and build a new
 * CFieldCreator. SetNewMask then reads a mask's definitions and places the created controls, the
 * DocIndex setter attaches a document, and LoadData copies its index values into the fields and
 * sets focus. The button, the keypad plus key and BuildStackMask lead to Save, which merges the
 * stored index with the mask values, fills naming fields, stores the index, may sync a ZV record
 * and raises IndexChanged. The shared state is _dynamicFields, _DocIndex and the two mask-name
 * fields, so fields must be built before LoadData or Save can read values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Dralalio;
using Dralalio.Common;
using Dralalio.Felder;
using Dralalio.Felder.FieldFactories;
using Dralalio.Felder.Interfaces;
using Dralalio.Indexdatenbank;
using UAManagement;
using System.Data.Odbc;
using UAManagement.Fibu;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.SEPA;
using Dralalio.Bririvan.UDDataUICtrl;
using UAManagement.Archiv;
using UAManagement.Capture;
using Infragistics.Win;
using Dralalio.UACommonUD.Felder;
using Dralalio.Felder.Implementation;
using Dralalio.Felder.FieldFactories.Implementation;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class UDCustomerMainCtrl : UDFibuValidatableFieldBaseCtrl, IErfassungMain, IErfassung, IIndexChanged, IPersonenKontenNrSelected, IUDDynamicInputMask
    {
        /// <summary>
        /// Index key under which a document records the name of the mask it was captured with; Save
        /// writes it when the document has none.
        /// </summary>
        public static string IDX_Name4CustomMaskName = "ErfassungsMaske";
        private bool _bReadOnly = false;
        private UDDocIndex _DocIndex = null;

        private string _sOldIdxErfasMaskName = string.Empty;
        /// <summary>
        /// Mask name for the attached document: the document's own stored name, or else the last
        /// mask built by SetNewMask.
        /// </summary>
        private string _sAktIdxErfasMaskName = string.Empty;
        /// <summary>
        /// Name of the mask whose controls are currently on the panel; only set after a build
        /// succeeds.
        /// </summary>
        private string _sBuiltMaskName = string.Empty;

        /// <summary>
        /// Fields of the mask currently shown; null until Start runs, then replaced as a whole by
        /// RegisterDynamicField on each build.
        /// </summary>
        private List<IFieldBaseGUI> _dynamicFields = null;
        /// <summary>
        /// Creates field objects from definitions; stays null until the first mandant change with a
        /// valid MandantNr, and GetFieldInfos builds no fields while it is null.
        /// </summary>
        private CFieldCreator _FeldErzeuger = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel EnabledContainer4DynamicPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private Infragistics.Win.Misc.UltraButton butUserSave;
        public System.Windows.Forms.Panel maskDynamicPanel1;

        private System.ComponentModel.IContainer components = null;


        public UDCustomerMainCtrl()
        {
            InitializeComponent();

            // Set after InitializeComponent so the dynamically added field controls inherit this
            // 8.25 pt font from the control.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Copies the mask values into _DocIndex, touching only keys whose captured value differs
        /// from the stored one; nothing happens without a document or without built fields.
        /// </summary>
        public void SetIndexValues()
        {
            if (_DocIndex == null)
                return;

            Dictionary<string, string> maskValues = GetCapturedIndex();
            if (maskValues != null && maskValues.Count > 0)
            {
                foreach (KeyValuePair<string, string> areaField in maskValues)
                {
                    if (areaField.Value != _DocIndex.GetIndexField(areaField.Key))
                    {
                        _DocIndex.SetIndexField(areaField.Key, areaField.Value);
                    }
                }
            }
        }

        #region INotifyDirty
        public void ResetDirtyFlag()
        {
            
        }

        /// <summary>
        /// Not a stored flag: each read recaptures all mask values and compares them with the
        /// document index, so it is true as soon as one field differs.
        /// </summary>
        public bool DirtyFlag
        {
            get
            {
                return IsMaskValuesChanged();
            }
        }

        /// <summary>
        /// Compares with string inequality, so case or whitespace differences count as changes;
        /// stops at the first differing key. Returns false when there is no document, no field list
        /// or no captured values.
        /// </summary>
        private bool IsMaskValuesChanged()
        {
            if (_DocIndex == null)
                return false;

            bool changed = false;
            Dictionary<string, string> maskValues = GetCapturedIndex();
            if (_DocIndex != null && maskValues != null && maskValues.Count > 0)
            {
                foreach (KeyValuePair<string, string> areaField in maskValues)
                {
                    
                    string oldValue = _DocIndex.GetIndexField(areaField.Key);
                    
                    if (areaField.Value != oldValue)
                    {
                        changed = true;
                        break;
                    }
                }
                
            }

            return changed;
        }

        #endregion

        #region IErfassungMain

        /// <summary>
        /// Setting delegates to SetLockedState, which disables the mask panel and the save button
        /// together with storing the flag.
        /// </summary>
        public bool ReadOnly
        {
            get { return _bReadOnly; }
            set { SetLockedState(value); }
        }

        public string MaskName
        {
            get
            {
                return _sAktIdxErfasMaskName;
            }
        }

        /// <summary>
        /// Assigning null clears the current mask name; a document with an empty or missing mask
        /// key falls back to the mask last built by SetNewMask.
        /// </summary>
        public UDDocIndex DocIndex
        {
            get { return _DocIndex; }
            set
            {
                _DocIndex = value;
                if (_DocIndex == null)
                {
                    _sAktIdxErfasMaskName = "";
                }
                else
                {
                    // The current mask name comes from the document itself. A document without
                    // one takes the mask built by SetNewMask, which Save writes back.
                    _sAktIdxErfasMaskName = _DocIndex.GetIndexField(IDX_Name4CustomMaskName);
                    if (string.IsNullOrEmpty(_sAktIdxErfasMaskName))
                        _sAktIdxErfasMaskName = _sBuiltMaskName;
                }
            }
        }

        /// <summary>
        /// Saves only when the mask differs from the index, but always raises
        /// AfterUserSaveFormData, passing bIsLocalDataSave through to listeners.
        /// </summary>
        private void OnUebernehmen(bool bIsLocalDataSave = false)
        {
            if (DirtyFlag)
                Save();

            //Fire
            if (AfterUserSaveFormData != null)
                AfterUserSaveFormData(this, new AfterUserSaveFormDataEventArgs(bIsLocalDataSave));
        }

        /// <summary>
        /// Reloads the document's stored index by DocUID and copies every stored field into
        /// _DocIndex first, so stored keys the mask does not show are kept; mask values are laid on
        /// top afterwards by SetIndexValues, so the mask wins where both have a key.
        /// </summary>
        public void Save()
        {
            if (_DocIndex != null)
            {
                UDDocIndex newIndex = new UDDocIndex(Context.SystemContext);
                int count = newIndex.LoadFromDB(_DocIndex.DocUID);

                if (count > 0)
                {
                    foreach (var item in newIndex.IndexFields)
                    {
                        _DocIndex.SetIndexField(item.Key, item.Value);
                    }
                }

            }


            if (DocIndex != null)
            {
                SetIndexValues();

                // A document without a folder gets one built from the Kanzlei number when it is
                // positive, else from the MandantNr, padded to eight digits; Kanzlei 42 gives
                // "Kanzlei:00000042:RECHNUNGEN", MandantNr 7 gives
                // "MANDANTEN:00000007:RECHNUNGEN".
                if (string.IsNullOrEmpty(DocIndex.FolderNameIntern))
                {
                    if (this.Context.MandantContext.Data.Kanzlei > 0)
                        DocIndex.FolderNameIntern = "Kanzlei:" + this.Context.MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                    else
                        DocIndex.FolderNameIntern = "MANDANTEN:" + this.Context.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                }
                // The mask name is only written when the document has none, so a document keeps
                // the mask it was first captured with.
                if (!DocIndex.IndexFields.ContainsKey(IDX_Name4CustomMaskName) ||
                    string.IsNullOrEmpty(DocIndex.IndexFields[IDX_Name4CustomMaskName]))
                {
                    DocIndex.SetIndexField(IDX_Name4CustomMaskName, _sAktIdxErfasMaskName);
                }

                // HEFTNAME and A_NAME come from "Konto Bez." cut to at most 64 characters (a
                // 70-character text keeps its first 64); otherwise A_NAME copies HEFTNAME, and
                // with neither key both get "Beleg".
                if (DocIndex.IndexFields.ContainsKey("Konto Bez."))
                {
                    string heftname = (DocIndex.IndexFields["Konto Bez."].Length > 64)
                        ? DocIndex.IndexFields["Konto Bez."].Substring(0, 64)
                        : DocIndex.IndexFields["Konto Bez."];

                    _DocIndex.SetIndexField("HEFTNAME", heftname);
                    _DocIndex.SetIndexField("A_NAME", heftname);
                }
                else if (DocIndex.IndexFields.ContainsKey("HEFTNAME"))
                {
                    _DocIndex.SetIndexField("A_NAME", DocIndex.IndexFields["HEFTNAME"]);
                }
                else
                {
                    _DocIndex.SetIndexField("HEFTNAME", "Beleg");
                    _DocIndex.SetIndexField("A_NAME", "Beleg");
                }

                // The index is stored before the ZV step, so a failure there leaves the saved
                // index in place.
                _DocIndex.SaveToDB(Context.SystemContext);

                // Any one of these ten payment-related keys being present is enough to run the ZV
                // step below.
                bool bzvindex = _DocIndex.IndexFields.ContainsKey("Zahler Kontoname") || _DocIndex.IndexFields.ContainsKey("Zahler IBAN") || _DocIndex.IndexFields.ContainsKey("Zahlbar am") ||
                                _DocIndex.IndexFields.ContainsKey("Verwendungszweck2") || _DocIndex.IndexFields.ContainsKey("Verwendungszweck") ||
                                _DocIndex.IndexFields.ContainsKey("Empf. Name") || _DocIndex.IndexFields.ContainsKey("Empf. IBAN") || _DocIndex.IndexFields.ContainsKey("Empf. BIC") ||
                                _DocIndex.IndexFields.ContainsKey("Restbetrag") || _DocIndex.IndexFields.ContainsKey("Zahlungsbetrag");

                if (bzvindex)
                {
                    using (var conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        // Looks up by the document's UID; when nothing is found, values are built
                        // from the index's capture collection and passed to ZV.Create, otherwise
                        // fresh values get the found ID and go to ZV.Modify. An Error on the
                        // returned object is shown in a message box and does not stop the save.
                        var zv_info = ZV.GetByID(_DocIndex.DocUID, conn);
                        if (zv_info == null)
                        {
                            zv_info = SEPAHelpers.SetValuesFromIndexToZVInfo(_DocIndex.GetCapCollection(), Context.MandantContext.Data);
                            zv_info = ZV.Create(zv_info, conn);
                            if (zv_info.Error != null)
                            {
                                Context.SystemContext.Resources.MessageBox.ShowError(zv_info.Error.ErrorMsg, "Zahlungsvorschlag");
                            }
                        }
                        else
                        {
                            var _tmpzv = SEPAHelpers.SetValuesFromIndexToZVInfo(_DocIndex.GetCapCollection(), Context.MandantContext.Data);
                            _tmpzv.ID = zv_info.ID;

                            zv_info = ZV.Modify(_tmpzv, conn);
                            if (zv_info.Error != null)
                            {
                                Context.SystemContext.Resources.MessageBox.ShowError(zv_info.Error.ErrorMsg, "Zahlungsvorschlag");
                            }
                        }
                    }
                }




                // Raised after storing, with the document UID and the full merged index fields.
                if (IndexChanged != null)
                {
                    IndexChanged(this, new DocumentIndexChangedEventArgs(_DocIndex.DocUID, _DocIndex.IndexFields));
                }
            }
        }

        /// <summary>
        /// Returns null when no field list exists and an empty dictionary when it has no fields.
        /// Keys ignore case under the current culture. Alias fields contribute one entry per index
        /// key; any other field stores its values under its own Name, so with several entries the
        /// last one wins. A later field overwrites an earlier one with the same key.
        /// </summary>
        Dictionary<string, string> GetCapturedIndex()
        {
            Dictionary<string, string> captured = null;

            if (_dynamicFields == null)
            {
                return captured;
            }

            captured = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

            if (_dynamicFields.Count == 0)
                return captured;

            foreach (var fld in _dynamicFields)
            {
                // Group fields only contain other controls and have no value of their own.
                if (fld.FieldType == eFieldTypes.UA_Group)
                    continue; //Gruppe ist nur Container - auszulassen


                Dictionary<string, string> feldIndex = fld.GetIndex();
                foreach (var fldIdx in feldIndex)
                {
                    string key = fldIdx.Key;
                    if (fld is IIndexAlias)
                    {
                        if (!captured.ContainsKey(key))
                            captured.Add(key, fldIdx.Value);
                        else
                            captured[key] = fldIdx.Value;
                    }
                    else
                    {
                        if (!captured.ContainsKey(fld.Name))
                            captured.Add(fld.Name, fldIdx.Value);
                        else
                            captured[fld.Name] = fldIdx.Value;
                    }

                }
            }
            return captured;
        }



        /// <summary>
        /// Refills the current fields from the document, then, when the control is enabled, focuses
        /// the first UA_KontoIt field or field named UMSATZ (any case), falling back to the first
        /// field. Layout is suspended meanwhile so the panel is not redrawn per field.
        /// </summary>
        public void LoadData()
        {
            EnabledContainer4DynamicPanel.SuspendLayout();
            _dynamicFields = SetMaskFelder(_dynamicFields.ToArray()).ToList();

            if (Enabled)
            {
                IFieldBaseGUI fbase = null;

                if (_dynamicFields != null && _dynamicFields.Count > 0)
                {
                    for (int i = 0; i < _dynamicFields.Count; i++)
                    {
                        var fld = _dynamicFields[i];

                        if (fld.FieldType == eFieldTypes.UA_KontoIt || fld.Name.ToUpper() == "UMSATZ")
                        {
                            fbase = fld;
                            break;
                        }

                    }

                    if (fbase == null)
                    {
                        fbase = _dynamicFields[0];
                    }

                    if (fbase != null && fbase.Ctrl != null)
                    {
                        fbase.Ctrl.Focus();
                    }

                   
                }
            }

            EnabledContainer4DynamicPanel.ResumeLayout();
        }

        /// <summary>
        /// Without a document every field is set to empty strings per key, multi-input fields get
        /// an empty dictionary and the mask is locked. With one, each field gets its own keys from
        /// the index and multi-input fields then see the complete index. PersonenKontenNrSelected
        /// is raised in both cases, with 0 when there is no document or no parsable number.
        /// </summary>
        private IFieldBaseGUI[] SetMaskFelder(IFieldBaseGUI[] felderBase)
        {
            long iPersKontoNr = 0;

            if (felderBase != null)
            {
                if (_DocIndex == null)
                {
                    foreach (var fb in felderBase)
                    {
                        Dictionary<string, string> leerer_index = new Dictionary<string, string>();
                        if (fb is IIndexAlias)
                        {
                            foreach (var fa in ((fb as IIndexAlias).IndexAlias))
                            {
                                leerer_index.Add(fa.Name, "");
                            }
                        }
                        else
                        {
                            leerer_index.Add(fb.Name, "");
                        }

                        fb.SetIndex(leerer_index);

                    }


                    // Reads _dynamicFields rather than felderBase; LoadData passes a copy of that
                    // same list, so both hold the same fields.
                    var arrayFields =
                        _dynamicFields.Where(c => c is IMultiInputProcessing).ToArray();

                    foreach (var f in arrayFields)
                    {
                        (f as IMultiInputProcessing).ContentChanged(new Dictionary<string, string>());
                    }
                    SetLockedState(true);
                }
                else
                {

                    foreach (IFieldBaseGUI fb in felderBase)
                    {
                        //Feldwerte aus Index holen

                        Dictionary<string, string> feldWertFromIndex = new Dictionary<string, string>();

                        if (fb is IIndexAlias)
                        {
                            foreach (var fa in ((fb as IIndexAlias).IndexAlias))
                            {
                                feldWertFromIndex.Add(fa.Name, _DocIndex.GetIndexField(fa.Name));
                            }
                        }
                        else
                        {
                            feldWertFromIndex.Add(fb.Name, _DocIndex.GetIndexField(fb.Name));
                        }
                       


                        fb.SetIndex(feldWertFromIndex);

                        //Suche nach persönlicher Kontonummer
                        if (fb is UAKonto)
                        {
                            var iaList = ((UAKonto)fb).IndexAlias;
                            string key = iaList[0].Name;

                            long.TryParse(_DocIndex.GetIndexField(key), out iPersKontoNr);
                        }
                    }

                    var arrayFields =
                        _dynamicFields.Where(c => c is IMultiInputProcessing).ToArray();

                    foreach (var f in arrayFields)
                    {
                        (f as IMultiInputProcessing).ContentChanged(_DocIndex.IndexFields);
                    }
                }

                FirePersKontoNrSelected(iPersKontoNr);
            }
            

            return felderBase;
        }

        public event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;

        public void SetTextByUserSaveButton(string sButtonText)
        {
            butUserSave.Text = sButtonText;
        }

        /// <summary>
        /// Locked state disables the whole mask panel and the save button; the scroll container
        /// stays enabled.
        /// </summary>
        public void SetLockedState(bool bLocked)
        {
            _bReadOnly = bLocked;
            maskDynamicPanel1.Enabled = !_bReadOnly;
            butUserSave.Enabled = !_bReadOnly;
        }

        #endregion

        protected override void Start()
        {
            base.Start();
            // Creates an empty list so later calls find a field list even before any mask is
            // built.
            _dynamicFields = new List<IFieldBaseGUI>();

            this.Context.MandantContext.MandantChanged += new EventHandler<EventArgs>(MandantContext_MandantChanged);
        }

        /// <summary>
        /// Old fields are unhooked and dropped first; with MandantNr -1 no new creator is built and
        /// the existing one is kept.
        /// </summary>
        void MandantContext_MandantChanged(object sender, EventArgs e)
        {
            UnregisterAndClaerDynamicField();

            if (Context.MandantContext.Data.MandantNr == -1)
                return;

            _FeldErzeuger = new CFieldCreator(ExternFibu, Context.MandantContext);

        }

        /// <summary>
        /// A blank mask id clears the panel and throws; SetNewMask catches this and returns false.
        /// Definitions are sorted by mask position so the controls are added in display order, and
        /// definitions the creator returns null for are skipped.
        /// </summary>
        IFieldBaseGUI[] GetFieldInfos(string sMaskId)
        {
            FeldInfo[] feldInfo = null;
            IFieldBaseGUI[] feldArray = null;

            if (string.IsNullOrWhiteSpace(sMaskId))
            {
                maskDynamicPanel1.Controls.Clear();
                throw new Exception(string.Format("Maskenname darf nicht '{0}' sein.", "-Standard-"));
            }



            butUserSave.Enabled = true;

            using (var conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                ErfFelder.GetByErfMaske(sMaskId, conn, out feldInfo);
            }

            feldInfo = Feld.OrderByMaskPosition(feldInfo);
            List<IFieldBaseGUI> feldliste = new List<IFieldBaseGUI>();
            if (feldInfo.Length > 0 && _FeldErzeuger!=null)
            {
                foreach (var fi in feldInfo)
                {
                    IFieldBaseGUI field = _FeldErzeuger.CreateField(fi);
                    if (field != null)
                        feldliste.Add(field);
                }
            }
            feldArray = feldliste.ToArray();

            return feldArray;
        }

        /// <summary>
        /// Old fields are unhooked while _dynamicFields still lists them; RegisterDynamicField then
        /// replaces the list, so doing it in the other order would leave the old fields' handlers
        /// attached.
        /// </summary>
        private void BuildMaske(IFieldBaseGUI[] felder)
        {
            EnabledContainer4DynamicPanel.SuspendLayout();
            UnregisterAndClaerDynamicField();
            maskDynamicPanel1.Controls.Clear();


            if (felder.Length > 0)
            {
                foreach (IFieldBaseGUI field in felder)
                {
                    maskDynamicPanel1.Controls.Add(field.Ctrl);

                    // Every field control reports leaving so multi-input fields can recompute;
                    // UAKonto fields also report the account number they hold.
                    field.Ctrl.Leave += new EventHandler(Ctrl_Leave);

                    if (field is UAKonto)
                    {
                        (field as UAKonto).Leave += new EventHandler<EventArgs>(PersKontoCtrl_Leave);
                    }
                }
            }

            RegisterDynamicField(felder);
            EnabledContainer4DynamicPanel.ResumeLayout();
        }

        /// <summary>
        /// Parses the value under the field's first alias key and raises PersonenKontenNrSelected;
        /// unparsable text is sent as 0.
        /// </summary>
        private void PersKontoCtrl_Leave(object sender, EventArgs e)
        {
            if (sender is UAKonto)
            {
                Dictionary<string, string> nrvalue = (sender as UAKonto).GetIndex();
                ArcFieldInfo[] iaList = (sender as UAKonto).IndexAlias;

                string key = iaList[0].Name;
                long persKontoNr = 0;

                long.TryParse(nrvalue[key], out persKontoNr);
                FirePersKontoNrSelected(persKontoNr);
            }
        }

        void RegisterDynamicField(IFieldBaseGUI[] feleder)
        {
            _dynamicFields = feleder.ToList();
            foreach (var df in _dynamicFields)
            {
                df.SetFocusByNextAktiv += new EventHandler(df_SetFocusByNextAktiv);
                RegisterEvents(df, true);
            }
        }

        /// <summary>
        /// Finds the sender by Name, taking the last match, then moves focus to the next field
        /// whose control is enabled. With fields A, B (disabled) and C, leaving A focuses C;
        /// leaving C, or a sender not in the list, focuses the save button.
        /// </summary>
        void df_SetFocusByNextAktiv(object sender, EventArgs e)
        {
            IFieldBaseGUI fldNextFocus = null;

            //Suchen nach dem nachfolgenden Control, dass den Focus nehmen kann
            if (sender is IFieldBaseGUI && _dynamicFields != null)
            {
                IFieldBaseGUI fld = sender as IFieldBaseGUI;
                int siActPos = -1;
                for (int i = 0; i < _dynamicFields.Count; i++)
                {
                    if (_dynamicFields[i].Name == fld.Name)
                    {
                        siActPos = i;
                    }
                }


                if (siActPos >= 0 && siActPos + 1 < _dynamicFields.Count)
                {
                    for (int i = siActPos + 1; i < _dynamicFields.Count; i++)
                    {
                        if (_dynamicFields[i].Ctrl.Enabled)
                        {
                            fldNextFocus = _dynamicFields[i];
                            break;
                        }

                    }
                }

                if (fldNextFocus == null)
                {
                    butUserSave.Focus();
                }
                else
                {
                    fldNextFocus.Ctrl.Focus();
                }
            }
        }

        /// <summary>
        /// Only when the mask differs from the index, each multi-input field other than the one
        /// just left is told of the new values. The values are captured again for each field, so it
        /// sees anything the previous fields may have changed.
        /// </summary>
        void Ctrl_Leave(object sender, EventArgs e)
        {
            IFieldBaseGUI[] processFields =
                               _dynamicFields.Where(c => c.Ctrl != sender && c is IMultiInputProcessing)
                               .ToArray();
            if (IsMaskValuesChanged())
            {
                foreach (var f in processFields)
                {
                    Dictionary<string, string> capture = GetCapturedIndex();
                    (f as IMultiInputProcessing).ContentChanged(capture);
                }
            }
        }

        /// <summary>
        /// Unhooks the handlers added by RegisterDynamicField and empties the list; the controls
        /// stay on the panel until BuildMaske clears it.
        /// </summary>
        void UnregisterAndClaerDynamicField()
        {
            if (_dynamicFields != null && _dynamicFields.Count > 0)
            {
                foreach (var item in _dynamicFields)
                {
                    item.SetFocusByNextAktiv -= new EventHandler(df_SetFocusByNextAktiv);
                    RegisterEvents(item, false);

                }
                _dynamicFields.Clear();
            }
        }
        #region IStackableMask

        private string sOldStackID = string.Empty;

        /// <summary>
        /// Pending changes are saved without asking before the stack changes; the stack ID is only
        /// remembered.
        /// </summary>
        public void BuildStackMask(StapelInfo newSteckInfo)
        {
            if (DirtyFlag)
            {
                Save(); //Speichern ohne Meldung
            }

            if (newSteckInfo.ID != sOldStackID)
            {
                sOldStackID = newSteckInfo.ID;
            }
        }
        #endregion


        public override string GetOCRCtrlTag(Control ctrl)
        {
            return base.GetOCRCtrlTag(ctrl);
        }

        public override string GetOCRCtrlText(Control ctrl)
        {
            return base.GetOCRCtrlText(ctrl);
        }

        public override void SetOCRCtrlText(OcrTextReceivedEventArgs args, Control ctrl)
        {
            base.SetOCRCtrlText(args, ctrl);
        }



        public event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;

        /// <summary>
        /// Fields are read and built first; the mask names change only when both succeed, so after
        /// any exception the old names stay and false is returned.
        /// </summary>
        public bool SetNewMask(string sMaskName)
        {
            try
            {
                IFieldBaseGUI[] arrGUIFelder = GetFieldInfos(sMaskName);
                BuildMaske(arrGUIFelder);
                _sBuiltMaskName = sMaskName;
                _sAktIdxErfasMaskName = sMaskName;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #region IPersKontoNrSelected Members

        public event EventHandler<PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;

        private void FirePersKontoNrSelected(long iPersKontoNr)
        {
            if (PersonenKontenNrSelected != null)
            {
                PersonenKontenNrSelected(this, new PersonenKontenNrSelectedEventArgs(iPersKontoNr));
            }
        }

        #endregion

        private void butUserSave_Click(object sender, EventArgs e)
        {
            OnUebernehmen();
        }


        #region ProcessCmdKey: Plus-Taste übernimmt die Eingaben
        /// <summary>
        /// Keypad plus on a field that is not a text, number, list, date or text-button field
        /// submits the mask and returns false, so the key still goes on to normal processing. On a
        /// text-button field it is swallowed by returning true; on the edit types it falls through
        /// to the base so the character is typed. The field is found by the active control's Tag.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Add))
            {
                Control activeControl = this.ActiveControl;

                if (activeControl != null && activeControl.Tag != null && _dynamicFields != null)
                {
                    string feldName = activeControl.Tag.ToString();
                    IFieldBase field = _dynamicFields.SingleOrDefault(f => f.Name == feldName);

                    if (field != null &&
                        field.FieldType != eFieldTypes.UA_EditMultiLine &&
                        field.FieldType != eFieldTypes.UA_EditText &&
                        field.FieldType != eFieldTypes.UA_EditAscii &&
                        field.FieldType != eFieldTypes.UA_EditNumeric &&
                        field.FieldType != eFieldTypes.UA_EditNumericCalc &&
                        field.FieldType != eFieldTypes.UA_List &&
                        field.FieldType != eFieldTypes.UA_DatePicker &&
                        !(field.FieldType == eFieldTypes.UA_TextButton))
                    {
                        OnUebernehmen();
                        return false;
                    }

                    if (field != null && field.FieldType == eFieldTypes.UA_TextButton)
                    {
                        return true;
                    }

                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Row 0 holds the scrolling container with the mask panel and takes the remaining height;
        /// row 1 is a fixed 45-pixel bar with the centred save button.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.butUserSave = new Infragistics.Win.Misc.UltraButton();
            this.EnabledContainer4DynamicPanel = new System.Windows.Forms.Panel();
            this.maskDynamicPanel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.EnabledContainer4DynamicPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.buttonPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.EnabledContainer4DynamicPanel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(128, 171);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // EnabledContainer4DynamicPanel
            // 
            this.EnabledContainer4DynamicPanel.AutoScroll = true;
            this.EnabledContainer4DynamicPanel.AutoSize = true;
            this.EnabledContainer4DynamicPanel.Controls.Add(this.maskDynamicPanel1);
            this.EnabledContainer4DynamicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EnabledContainer4DynamicPanel.Location = new System.Drawing.Point(3, 3);
            this.EnabledContainer4DynamicPanel.Name = "EnabledContainer4DynamicPanel";
            this.EnabledContainer4DynamicPanel.Size = new System.Drawing.Size(122, 120);
            this.EnabledContainer4DynamicPanel.TabIndex = 0;
            // 
            // maskDynamicPanel1
            // 
            this.maskDynamicPanel1.AutoSize = true;
            this.maskDynamicPanel1.Location = new System.Drawing.Point(3, 3);
            this.maskDynamicPanel1.Name = "maskDynamicPanel1";
            this.maskDynamicPanel1.Size = new System.Drawing.Size(122, 120);
            this.maskDynamicPanel1.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.butUserSave);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 129);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(122, 39);
            this.buttonPanel.TabIndex = 1;
            // 
            // butUserSave
            // 
            this.butUserSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butUserSave.Location = new System.Drawing.Point(21, 8);
            this.butUserSave.Name = "butUserSave";
            this.butUserSave.Size = new System.Drawing.Size(80, 23);
            this.butUserSave.TabIndex = 0;
            this.butUserSave.Text = "Übernehmen";
            this.butUserSave.Click += new System.EventHandler(this.butUserSave_Click);
            // 
            // UDCustomerMainCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UDCustomerMainCtrl";
            this.Size = new System.Drawing.Size(128, 171);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.EnabledContainer4DynamicPanel.ResumeLayout(false);
            this.EnabledContainer4DynamicPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
