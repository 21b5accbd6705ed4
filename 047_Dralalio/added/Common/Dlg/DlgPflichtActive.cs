// Own code that the tree lacks: Dralalio.Common.Dlg.DlgPflicht and DlgActive, the generic
// required-field and active-field dialogs of UDInstance.MandatoryFieldSettings/ActiveFieldsSettings
// (ADATA has its own, UACommonDlg.DlgPflichtAdata/DlgActiveAdata). They list the fields the
// client's field contexts offer for the current FIBU (CUDFeldContext.GetPflichtFields /
// GetActiveFields; a field that is not active cannot be made mandatory) and store the ticks
// through SetPflichtFields / SetActiveFields after OK. The caller rechecks the stack after OK.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement;

namespace Dralalio.Common.Dlg
{
    /// <summary>A scrolling list of one check box per field of a CUDFeldContext list.</summary>
    public abstract class DlgFeldListe : Form
    {
        protected readonly CSystemContext _SystemContext;
        protected readonly CMandantContext _MandantContext;
        private readonly List<KeyValuePair<CheckBox, CUDFeldContext.ActiveField>> _boxes = new List<KeyValuePair<CheckBox, CUDFeldContext.ActiveField>>();
        protected readonly Panel _panel;

        protected DlgFeldListe(CSystemContext systemContext, CMandantContext mandantContext, string sCaption, int nExtraHeight)
        {
            _SystemContext = systemContext;
            _MandantContext = mandantContext;
            SettingsDialogLayout.InitForm(this, sCaption, 380, 460 + nExtraHeight);
            _panel = new Panel { Location = new Point(10, 10), Size = new Size(360, 395), AutoScroll = true, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(_panel);
            Button btnOk = SettingsDialogLayout.AddOkCancel(this);
            btnOk.Click += (s, e) =>
            {
                BoolResult br = Save(GetFields());
                if (!BoolResult.ToBool(br))
                {
                    MessageBox.Show(this, br != null && br.Error != null ? br.Error.ErrorMsg : "Die Einstellungen konnten nicht gespeichert werden.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                }
            };
        }

        protected void FillList(CUDFeldContext.ActiveField[] fields)
        {
            int y = 5;
            foreach (CUDFeldContext.ActiveField af in fields ?? new CUDFeldContext.ActiveField[0])
            {
                var chk = new CheckBox { Text = af.Label, Checked = af.Checked, Enabled = af.Enabled, Location = new Point(8, y), AutoSize = true };
                _panel.Controls.Add(chk);
                _boxes.Add(new KeyValuePair<CheckBox, CUDFeldContext.ActiveField>(chk, af));
                y += 23;
            }
        }

        private CUDFeldContext.ActiveField[] GetFields()
        {
            var list = new List<CUDFeldContext.ActiveField>();
            foreach (var kv in _boxes)
            {
                kv.Value.Checked = kv.Key.Checked;
                list.Add(kv.Value);
            }
            return list.ToArray();
        }

        protected abstract BoolResult Save(CUDFeldContext.ActiveField[] fields);
    }

    /// <summary>Required fields (Pflichtfelder) of the current client.</summary>
    public class DlgPflicht : DlgFeldListe
    {
        private readonly CheckBox chkWE = new CheckBox { Text = "Wareneingang als geprüft markieren", AutoSize = true };
        private readonly CheckBox chkPages = new CheckBox { Text = "Alle Seiten müssen OCR-Text haben", AutoSize = true };

        public DlgPflicht(CSystemContext systemContext, CMandantContext mandantContext)
            : base(systemContext, mandantContext, "Pflichtfelder", 52)
        {
            CUDFeldContext pf = mandantContext.Data.PflichtFelder;
            FillList(pf.GetPflichtFields());
            chkWE.Location = new Point(12, 412);
            chkPages.Location = new Point(12, 436);
            chkWE.Checked = pf.WE_CHECKED;
            chkPages.Checked = pf.WITH_PAGES;
            Controls.Add(chkWE);
            Controls.Add(chkPages);
        }

        protected override BoolResult Save(CUDFeldContext.ActiveField[] fields)
        {
            return _MandantContext.Data.PflichtFelder.SetPflichtFields(chkWE.Checked, chkPages.Checked, fields);
        }
    }

    /// <summary>Active fields (Aktive Felder) of the current client's input mask.</summary>
    public class DlgActive : DlgFeldListe
    {
        public DlgActive(CSystemContext systemContext, CMandantContext mandantContext)
            : base(systemContext, mandantContext, "Aktive Felder", 0)
        {
            FillList(mandantContext.Data.ActivFelder.GetActiveFields());
        }

        protected override BoolResult Save(CUDFeldContext.ActiveField[] fields)
        {
            return _MandantContext.Data.ActivFelder.SetActiveFields(fields);
        }
    }
}
