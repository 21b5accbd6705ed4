// Added for the build: UDAppendFieldsCtrl, the "Zusatzfelder" tab of UDGeneralInputMask that shows
// the client's appended fields (CMandantContextData.GetAppendFields) of the current document when they
// are not placed in the main mask. Its declaring file is not in the snapshot; written from the calls
// UDGeneralInputMask makes. It hosts the capture field panel of 044 (maskDynamicPanal1, which
// UDGeneralInputMask hands to the OCR transmitter) and a save button below it, and works like the
// appended fields inside UDErfassungBasicMain: the fields are filled from the document index, a save
// writes the control texts back into the index (dates as yyyy-MM-dd) and stores it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UniCapture.UCInputMaskCtrl;
using UAManagement.Archiv;
using UAManagement.Helpers;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class UDAppendFieldsCtrl : UDFibuValidatableCtrl, IIndexChanged
    {
        public MaskDynamicPanel maskDynamicPanal1;
        private readonly Button _btnSave;
        private List<Feldbeschreibung> _fields;
        private string _sLoadedValues = "";
        private bool _bReadOnly;
        private bool _bLocked;

        public event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;
        public event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;

        public UDAppendFieldsCtrl()
        {
            maskDynamicPanal1 = new MaskDynamicPanel();
            maskDynamicPanal1.Dock = DockStyle.Fill;
            maskDynamicPanal1.AutoScroll = true;
            maskDynamicPanal1.Name = "maskDynamicPanal1";

            _btnSave = new Button();
            _btnSave.Dock = DockStyle.Bottom;
            _btnSave.Text = "Speichern";
            _btnSave.Click += BtnSave_Click;

            Controls.Add(maskDynamicPanal1);
            Controls.Add(_btnSave);
        }

        public UDDocIndex DocIndex { get; set; }

        public bool ReadOnly
        {
            get { return _bReadOnly; }
            set { _bReadOnly = value; ApplyLockedState(); }
        }

        /// <summary>True when a field text differs from the values loaded or saved last.</summary>
        public bool DirtyFlag
        {
            get { return _fields != null && GetValuesString() != _sLoadedValues; }
        }

        protected override void Start()
        {
            base.Start();
            maskDynamicPanal1.SetContext(Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
        }

        /// <summary>Builds the appended fields with the values of DocIndex.</summary>
        public void LoadData()
        {
            string sConn = Context.SystemContext.Data.DBContext.ConnStrUD;
            _fields = Context.MandantContext.Data.GetAppendFields();
            if (DocIndex != null)
            {
                AppendedFeldInPanelBuilder.fillFields(_fields, DocIndex.IndexFields);
                AppendedFeldInPanelBuilder.FillComplexFields(DocIndex.DocUID, _fields, DocIndex.IndexFields, sConn);
            }
            else
            {
                AppendedFeldInPanelBuilder.FillComplexFields("", _fields, null, sConn);
            }
            maskDynamicPanal1.buildErfassung(_fields, _bReadOnly || _bLocked, false, "", "", sConn);
            _sLoadedValues = GetValuesString();
        }

        /// <summary>Writes the field texts into DocIndex and stores it.</summary>
        public void Save()
        {
            if (DocIndex == null || _fields == null)
                return;
            TakeOverControlValues();
            foreach (Feldbeschreibung field in _fields)
            {
                if (maskDynamicPanal1.Controls.ContainsKey(field.szName))
                    DocIndex.SetIndexField(field.szName, field.Value);
            }
            DocIndex.SaveToDB(Context.SystemContext);
            _sLoadedValues = GetValuesString();
            IndexChanged?.Invoke(this, new DocumentIndexChangedEventArgs(DocIndex.DocUID, DocIndex.IndexFields));
        }

        public void SetLockedState(bool bLocked)
        {
            _bLocked = bLocked;
            ApplyLockedState();
        }

        public void SetTextByUserSaveButton(string sButtonText)
        {
            _btnSave.Text = sButtonText;
        }

        private void ApplyLockedState()
        {
            bool bReadOnly = _bReadOnly || _bLocked;
            _btnSave.Enabled = !bReadOnly;
            if (_fields == null)
                return;
            TakeOverControlValues();
            maskDynamicPanal1.SetMaskValues(_fields, bReadOnly);
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            Save();
            AfterUserSaveFormData?.Invoke(this, new AfterUserSaveFormDataEventArgs());
        }

        /// <summary>Copies the control texts into the field descriptions; dates as yyyy-MM-dd.</summary>
        private void TakeOverControlValues()
        {
            foreach (Feldbeschreibung field in _fields)
            {
                if (!maskDynamicPanal1.Controls.ContainsKey(field.szName))
                    continue;
                string sText = maskDynamicPanal1.Controls[field.szName].Text.Trim();
                DateTime dt;
                if (field.art == (int)enumMaskenElemente.ARC_FELD_DATUM && DateTime.TryParse(sText, out dt))
                    sText = dt.ToString("yyyy-MM-dd");
                field.Value = sText;
            }
        }

        private string GetValuesString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Feldbeschreibung field in _fields)
            {
                if (!maskDynamicPanal1.Controls.ContainsKey(field.szName))
                    continue;
                sb.Append(field.szName).Append(':').Append(maskDynamicPanal1.Controls[field.szName].Text.Trim()).Append('|');
            }
            return sb.ToString();
        }
    }
}
