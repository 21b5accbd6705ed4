// Own class that the first commit lacks: the "Allgemein" and "Adresse" pages of the management
// panel (Management.General, Management.Address). Like BankingInf and AuditConfig next to it, a
// page shows part of the master data of the selected personal account (ManagementData), takes OCR
// text into its fields and saves it locally and, when asked, into the personal account of the
// external fibu. For the outgoing-invoice role the page edits the client's own data (MandInfo).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.UACommonUD.Konten;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
    public class StammdatenInf : UAOcrTransmitterCtrl
    {
        /// <summary>One edited value: where it is read from and written to.</summary>
        internal class Field
        {
            public string Label;
            public Func<ManagementData, string> Get;
            public Action<ManagementData, string> Set;
            public Func<MandantInfo, string> GetMand;
            public Action<MandantInfo, string> SetMand;
            public Action<CPersonenkonto, string> SetPk;
        }

        private readonly List<Field> _fields;
        private readonly List<UltraTextEditor> _editors = new List<UltraTextEditor>();
        private readonly UltraButton _btnSave;
        private ManagementData _ManagementDataObj;

        /// <summary>The page's own save is replaced by saving every page (user setting MngmtSaveAllFlag).</summary>
        internal event EventHandler<EventArgs> DoSaveAll;

        internal StammdatenInf(IEnumerable<Field> fields)
        {
            _fields = new List<Field>(fields);
            SuspendLayout();
            int y = 8;
            foreach (Field f in _fields)
            {
                UltraLabel lbl = new UltraLabel { Text = f.Label, Location = new Point(8, y + 3), Size = new Size(100, 18) };
                UltraTextEditor ute = new UltraTextEditor { Location = new Point(110, y), Size = new Size(220, 21), Tag = f.Label, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
                Controls.Add(lbl);
                Controls.Add(ute);
                _editors.Add(ute);
                y += 26;
            }
            _btnSave = new UltraButton { Text = "Speichern", Location = new Point(255, y + 6), Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            _btnSave.Click += btnSave_Click;
            Controls.Add(_btnSave);
            Size = new Size(340, y + 40);
            ResumeLayout(false);
            AllowOCRThreadExecution = false;
        }

        public Dralalio.UACommonUD.IExternFibu ExternFibu { get; set; }

        protected override void Start()
        {
            if (!DesignMode)
            {
                // The page stays disabled until UpdateData receives a loaded record.
                Enabled = false;
            }
        }

        /// <summary>Shows the record; Nummer > 0 marks a loaded one, anything else empties and disables the page.</summary>
        internal void UpdateData(ManagementData md)
        {
            _ManagementDataObj = md;
            bool loaded = md != null && md.Nummer > 0;
            bool own = loaded && md.ManagementRoleModel == ManagementRoleModels.OUT_INVOICE_ROLE;
            for (int i = 0; i < _fields.Count; i++)
            {
                string value = null;
                if (own)
                    value = md.MandInfo != null && _fields[i].GetMand != null ? _fields[i].GetMand(md.MandInfo) : null;
                else if (loaded)
                    value = _fields[i].Get(md);
                _editors[i].Text = value ?? string.Empty;
                // The client's own data has no counterpart for every field.
                _editors[i].Enabled = !own || _fields[i].SetMand != null;
            }
            Enabled = loaded;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            _btnSave.Enabled = false;
            try
            {
                if (Context.UserContext != null && Context.UserContext.Data.MngmtSaveAllFlag && DoSaveAll != null)
                    DoSaveAll(this, EventArgs.Empty);
                else
                    Save(true);
            }
            finally
            {
                Cursor = Cursors.Default;
                _btnSave.Enabled = true;
            }
        }

        /// <summary>
        /// Takes the editors into the record and saves it. With bExportPk the personal account of
        /// the external fibu gets the same values and is exported when the fibu can export single
        /// accounts.
        /// </summary>
        internal void Save(bool bExportPk)
        {
            if (_ManagementDataObj == null || _ManagementDataObj.Nummer <= 0)
                return;
            string sDSN = Context.SystemContext.Data.DBContext.ConnStrUD;

            if (_ManagementDataObj.ManagementRoleModel == ManagementRoleModels.OUT_INVOICE_ROLE)
            {
                if (_ManagementDataObj.MandInfo == null)
                    return;
                for (int i = 0; i < _fields.Count; i++)
                {
                    if (_fields[i].SetMand != null)
                        _fields[i].SetMand(_ManagementDataObj.MandInfo, _editors[i].Text);
                }
                if (bExportPk)
                {
                    _ManagementDataObj.MandInfo.SaveFibuInfo(sDSN);
                    Context.MandantContext.Data.UpdateManddantenInfo();
                }
                return;
            }

            for (int i = 0; i < _fields.Count; i++)
                _fields[i].Set(_ManagementDataObj, _editors[i].Text);
            _ManagementDataObj.Save(sDSN);

            if (!bExportPk || ExternFibu == null)
                return;
            CPersonenkonto personenkonto = ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer,
                _ManagementDataObj.ManagementRoleModel == ManagementRoleModels.DEBITOR_ROLE
                    ? UAManagement.CAbgleich.KontoTyp.Debitor
                    : UAManagement.CAbgleich.KontoTyp.Kreditor);
            if (personenkonto == null)
                return;
            for (int i = 0; i < _fields.Count; i++)
            {
                if (_fields[i].SetPk != null)
                    _fields[i].SetPk(personenkonto, _editors[i].Text);
            }
            ExternFibu.Konten.Edit(personenkonto);
            if (ExternFibu.CanExportSinglePK && !ExternFibu.ExportSingle(personenkonto))
            {
                MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>The "Allgemein" page: names and tax numbers of the account.</summary>
        internal static StammdatenInf CreateGeneral()
        {
            return new StammdatenInf(new[]
            {
                new Field { Label = "Kurzbezeichnung", Get = m => m.KurzBez, Set = (m, v) => m.KurzBez = v, GetMand = m => m.Beschreibung, SetMand = (m, v) => m.Beschreibung = v, SetPk = (p, v) => p.Bezeichung = v },
                new Field { Label = "Kundennummer", Get = m => m.KundenNr, Set = (m, v) => m.KundenNr = v, GetMand = m => m.KundenNr, SetMand = (m, v) => m.KundenNr = v, SetPk = (p, v) => p.KundenNr = v },
                new Field { Label = "Steuernummer", Get = m => m.SteuerNr, Set = (m, v) => m.SteuerNr = v, GetMand = m => m.SteuerNr, SetMand = (m, v) => m.SteuerNr = v, SetPk = (p, v) => p.STEUERNR = v },
                new Field { Label = "USt-ID", Get = m => m.U_St_ID, Set = (m, v) => m.U_St_ID = v, GetMand = m => m.U_St_ID, SetMand = (m, v) => m.U_St_ID = v, SetPk = (p, v) => p.U_ST_ID = v },
                new Field { Label = "W-IdNr.", Get = m => m.W_IDNR, Set = (m, v) => m.W_IDNR = v, GetMand = m => m.W_IDNR, SetMand = (m, v) => m.W_IDNR = v, SetPk = (p, v) => p.W_IDNR = v },
            });
        }

        /// <summary>The "Adresse" page: company name, postal address and contact data.</summary>
        internal static StammdatenInf CreateAddress()
        {
            return new StammdatenInf(new[]
            {
                new Field { Label = "Firma", Get = m => m.FirmenBez, Set = (m, v) => m.FirmenBez = v, GetMand = m => m.FirmenBez, SetMand = (m, v) => m.FirmenBez = v, SetPk = (p, v) => p.FirmenBez = v },
                new Field { Label = "Straße", Get = m => m.Strasse, Set = (m, v) => m.Strasse = v, GetMand = m => m.Strasse, SetMand = (m, v) => m.Strasse = v, SetPk = (p, v) => p.Kontakt.Strasse = v },
                new Field { Label = "PLZ", Get = m => m.PLZ, Set = (m, v) => m.PLZ = v, GetMand = m => m.PLZ, SetMand = (m, v) => m.PLZ = v, SetPk = (p, v) => p.Kontakt.PLZ_AN = v },
                new Field { Label = "Ort", Get = m => m.Ort, Set = (m, v) => m.Ort = v, GetMand = m => m.Ort, SetMand = (m, v) => m.Ort = v, SetPk = (p, v) => p.Kontakt.Ort = v },
                new Field { Label = "Postfach", Get = m => m.Postfach, Set = (m, v) => m.Postfach = v, GetMand = m => m.Postfach, SetMand = (m, v) => m.Postfach = v, SetPk = (p, v) => p.Kontakt.Postfach = v },
                new Field { Label = "Länderkennz.", Get = m => m.LKZ, Set = (m, v) => m.LKZ = v, GetMand = m => m.LKZ, SetMand = (m, v) => m.LKZ = v, SetPk = (p, v) => p.LKZ = v },
                new Field { Label = "Telefon 1", Get = m => m.Tel1, Set = (m, v) => m.Tel1 = v, GetMand = m => m.Tel1, SetMand = (m, v) => m.Tel1 = v, SetPk = (p, v) => p.Kontakt.Tel1 = v },
                new Field { Label = "Telefon 2", Get = m => m.Tel2, Set = (m, v) => m.Tel2 = v, GetMand = m => m.Tel2, SetMand = (m, v) => m.Tel2 = v, SetPk = (p, v) => p.Kontakt.Tel2 = v },
                new Field { Label = "Fax", Get = m => m.Fax, Set = (m, v) => m.Fax = v, GetMand = m => m.Fax, SetMand = (m, v) => m.Fax = v, SetPk = (p, v) => p.Kontakt.Fax = v },
                new Field { Label = "E-Mail", Get = m => m.EMail, Set = (m, v) => m.EMail = v, GetMand = m => m.EMail, SetMand = (m, v) => m.EMail = v, SetPk = (p, v) => p.Kontakt.EMail = v },
            });
        }
    }
}
