// Own class that the first commit lacks (UDRuleManager's "load rule-set template" button): lists
// the rule-set templates of the FIBU (masks saved with Mask_Art.RULE_TEMPLATE, read through
// RuleTemplate) and returns the one the user picks.
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Rules;

namespace UARegel
{
    public class DlgRuleTemplates : Form
    {
        private readonly ListBox _lstTemplates;
        private readonly Button _btnOk;

        public DlgRuleTemplates(CSystemContext sysContext, CUserContext userContext)
        {
            Text = "Regelsatz-Vorlage laden";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 300);

            Label lbl = new Label { Text = "Vorlagen:", Location = new Point(10, 10), AutoSize = true };
            _lstTemplates = new ListBox { Location = new Point(10, 30), Size = new Size(340, 225), DisplayMember = "Caption" };
            _btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(194, 265), Width = 75, Enabled = false };
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(275, 265), Width = 75 };
            Controls.AddRange(new Control[] { lbl, _lstTemplates, _btnOk, cancel });
            AcceptButton = _btnOk;
            CancelButton = cancel;

            _lstTemplates.SelectedIndexChanged += (s, e) => _btnOk.Enabled = _lstTemplates.SelectedItem != null;
            _lstTemplates.DoubleClick += (s, e) =>
            {
                if (_lstTemplates.SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            foreach (Mask mask in new RuleTemplate(sysContext.Data.DBContext.ConnStrUD, sysContext.Data.Fibu).GetRuleTemplates())
            {
                _lstTemplates.Items.Add(mask);
            }
        }

        /// <summary>The template the user picked; null when none is selected.</summary>
        public Mask SelectedMask
        {
            get { return _lstTemplates.SelectedItem as Mask; }
        }
    }
}
