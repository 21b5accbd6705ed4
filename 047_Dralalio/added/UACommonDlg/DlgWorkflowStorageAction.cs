// Own code that the tree lacks: Dralalio.UACommonDlg.DlgWorkflowStorageAction, the dialog of
// UDInstance.WorkflowAblageDlg. It edits where documents go when their workflow ends
// (WorkflowStorageOption, read by WorkflowStorageContainer.GetWorkflowContainer): the standard
// handling, or a folder or stack per outcome (Genehmigt, Abgelehnt, Abgebrochen, Fehlerhaft), and,
// when the user keeps e-invoices in a separate stack, the e-invoice containers. The names of the
// loaded stacks are offered in the lists. The caller stores StorageOption after OK.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Common.Dlg;
using Dralalio.UACommonUD;
using UAManagement.Jobs;

namespace Dralalio.UACommonDlg
{
    public class DlgWorkflowStorageAction : Form
    {
        private static readonly string[] Outcomes = { "Genehmigt", "Abgelehnt", "Abgebrochen", "Fehlerhaft" };
        private readonly RadioButton rbStandard = new RadioButton { Text = "Standard (Dokumente bleiben an ihrem Platz)", AutoSize = true };
        private readonly RadioButton rbFolder = new RadioButton { Text = "In Aktenordner ablegen", AutoSize = true };
        private readonly RadioButton rbStack = new RadioButton { Text = "In Stapel ablegen", AutoSize = true };
        private readonly ComboBox[] _names = new ComboBox[4];
        private readonly ComboBox[] _xrNames = new ComboBox[4];
        private readonly bool _bXRechnungInSeperateStack;

        /// <summary>The option as set in the dialog; valid after OK.</summary>
        public WorkflowStorageOption StorageOption { get; private set; }

        public DlgWorkflowStorageAction(WorkflowStorageOption storageOption, CStackManager stackManager, bool bXRechnungInSeperateStack)
        {
            _bXRechnungInSeperateStack = bXRechnungInSeperateStack;
            StorageOption = storageOption ?? new WorkflowStorageOption();
            SettingsDialogLayout.InitForm(this, "Workflow-Ablage", 470, 330);

            rbStandard.Location = new Point(14, 10);
            rbFolder.Location = new Point(14, 34);
            rbStack.Location = new Point(14, 58);
            Controls.AddRange(new Control[] { rbStandard, rbFolder, rbStack });

            SettingsDialogLayout.AddLabel(this, "Ablage", 130, 88);
            SettingsDialogLayout.AddLabel(this, "E-Rechnung", 300, 88);
            string[] current = { StorageOption.ApprovedContainerName, StorageOption.RejectedContainerName, StorageOption.InteruptedContainerName, StorageOption.ErrorContainerName };
            string[] currentXR = { StorageOption.XRApprovedContainerName, StorageOption.XRRejectedContainerName, StorageOption.XRInteruptedContainerName, StorageOption.XRErrorContainerName };
            for (int i = 0; i < Outcomes.Length; i++)
            {
                int y = 112 + i * 30;
                SettingsDialogLayout.AddLabel(this, Outcomes[i] + ":", 14, y);
                _names[i] = new ComboBox { Location = new Point(130, y), Width = 160 };
                _xrNames[i] = new ComboBox { Location = new Point(300, y), Width = 160 };
                if (stackManager != null)
                    foreach (object o in stackManager.ItemCollection)
                    {
                        CStack stack = o as CStack;
                        if (stack != null && !string.IsNullOrEmpty(stack.Name) && !_names[i].Items.Contains(stack.Name))
                        {
                            _names[i].Items.Add(stack.Name);
                            _xrNames[i].Items.Add(stack.Name);
                        }
                    }
                _names[i].Text = string.IsNullOrWhiteSpace(current[i]) ? Outcomes[i] : current[i];
                _xrNames[i].Text = string.IsNullOrWhiteSpace(currentXR[i]) ? "E-Rechnung" : currentXR[i];
                Controls.Add(_names[i]);
                Controls.Add(_xrNames[i]);
            }
            if (!bXRechnungInSeperateStack)
                SettingsDialogLayout.AddLabel(this, "E-Rechnungen werden nicht in einem eigenen Stapel abgelegt.", 14, 236);

            switch (StorageOption.WorkflowStorageType)
            {
                case WorkflowStorageOption.WorkflowStorageTypes.Folder: rbFolder.Checked = true; break;
                case WorkflowStorageOption.WorkflowStorageTypes.Stack: rbStack.Checked = true; break;
                default: rbStandard.Checked = true; break;
            }
            rbStandard.CheckedChanged += (s, e) => UpdateEnabled();
            UpdateEnabled();

            SettingsDialogLayout.AddOkCancel(this).Click += (s, e) => Accept();
        }

        private void UpdateEnabled()
        {
            for (int i = 0; i < _names.Length; i++)
            {
                _names[i].Enabled = !rbStandard.Checked;
                _xrNames[i].Enabled = !rbStandard.Checked && _bXRechnungInSeperateStack;
            }
        }

        private void Accept()
        {
            WorkflowStorageOption.WorkflowStorageTypes type = rbFolder.Checked ? WorkflowStorageOption.WorkflowStorageTypes.Folder
                : rbStack.Checked ? WorkflowStorageOption.WorkflowStorageTypes.Stack
                : WorkflowStorageOption.WorkflowStorageTypes.Standard;
            if (type != WorkflowStorageOption.WorkflowStorageTypes.Standard)
                for (int i = 0; i < _names.Length; i++)
                    if (string.IsNullOrWhiteSpace(_names[i].Text) || (_bXRechnungInSeperateStack && string.IsNullOrWhiteSpace(_xrNames[i].Text)))
                    {
                        MessageBox.Show(this, "Bitte geben Sie für jedes Ergebnis eine Ablage an.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        DialogResult = DialogResult.None;
                        return;
                    }

            var option = type == WorkflowStorageOption.WorkflowStorageTypes.Standard
                ? new WorkflowStorageOption()
                : new WorkflowStorageOption(type, _names[1].Text.Trim(), _names[0].Text.Trim(), _names[2].Text.Trim());
            if (type != WorkflowStorageOption.WorkflowStorageTypes.Standard)
                option.ErrorContainerName = _names[3].Text.Trim();
            option.XRApprovedContainerName = _xrNames[0].Text.Trim();
            option.XRRejectedContainerName = _xrNames[1].Text.Trim();
            option.XRInteruptedContainerName = _xrNames[2].Text.Trim();
            option.XRErrorContainerName = _xrNames[3].Text.Trim();
            StorageOption = option;
        }
    }
}
