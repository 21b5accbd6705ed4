// Own dialog of Dralalio.Thmb that the first commit lacks: DlgPropertiesHeft opens it with the loaded
// index of a document (UDDocIndex) to show all its index fields. It lists field name and value, read-only.
using System.Collections.Generic;
using System.Windows.Forms;
using Dralalio.Common;

namespace Dralalio.Thmb
{
    public class DlgDocIndexOverview : Form
    {
        public DlgDocIndexOverview(UDDocIndex docIndex)
        {
            Text = "Indexfelder";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            Width = 500;
            Height = 400;

            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
            list.Columns.Add("Feld", 180);
            list.Columns.Add("Wert", 280);
            if (docIndex != null)
            {
                foreach (KeyValuePair<string, string> field in docIndex.IndexFields)
                    list.Items.Add(new ListViewItem(new[] { field.Key, field.Value ?? string.Empty }));
            }

            var btnClose = new Button { Text = "Schließen", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
        }
    }
}
