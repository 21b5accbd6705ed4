// Own code that the tree lacks: the choice of a workflow from a given list, without looking at the
// user's workflow rights; called by ctrlGMI_WFCompany (new DlgSelectWorkflowWithoutRights(CWFInfo[]),
// ShowDialog(), SelectedWorkflow). The first entry "Keine Auswahl" has an empty WF_ID, which the
// caller stores as "no workflow".
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgSelectWorkflowWithoutRights : Form
    {
        private readonly ListBox _lstWorkflows = new ListBox();

        public DlgSelectWorkflowWithoutRights(CWFInfo[] workflows)
        {
            Text = "Workflow auswählen";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 320);

            _lstWorkflows.Location = new Point(12, 12);
            _lstWorkflows.Size = new Size(336, 260);
            _lstWorkflows.DisplayMember = "Name";
            _lstWorkflows.Items.Add(new CWFInfo { WF_ID = "", Name = "Keine Auswahl" });
            if (workflows != null)
                _lstWorkflows.Items.AddRange(workflows.OrderBy(w => w.Name).ToArray<object>());
            _lstWorkflows.SelectedIndex = 0;

            var butOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 284) };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(273, 284) };
            _lstWorkflows.DoubleClick += (s, e) => { if (_lstWorkflows.SelectedItem != null) DialogResult = DialogResult.OK; };

            Controls.AddRange(new Control[] { _lstWorkflows, butOk, butCancel });
            AcceptButton = butOk;
            CancelButton = butCancel;
        }

        /// <summary>The chosen workflow; the entry "Keine Auswahl" has an empty WF_ID.</summary>
        public CWFInfo SelectedWorkflow
        {
            get { return _lstWorkflows.SelectedItem as CWFInfo; }
        }
    }
}
