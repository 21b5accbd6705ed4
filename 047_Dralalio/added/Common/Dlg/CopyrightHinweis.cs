// Own dialog (its designer form and text are not in the tree), opened by Copyright.btnHinweis_Click:
// shows the notices of the components the program runs with, i.e. each loaded assembly with its
// version and the copyright it declares.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Dralalio.Common.Dlg
{
    public class CopyrightHinweis : Form
    {
        private readonly TextBox _tbText = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false,
            Dock = DockStyle.Fill,
        };

        public CopyrightHinweis()
        {
            Text = "Hinweise";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(560, 400);

            Button btnClose = new Button { Text = "Schließen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(_tbText);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Load += (s, e) => _tbText.Text = BuildText();
        }

        private static string BuildText()
        {
            StringBuilder sb = new StringBuilder("Verwendete Komponenten:");
            sb.AppendLine();
            sb.AppendLine();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()
                         .Where(a => !a.IsDynamic)
                         .OrderBy(a => a.GetName().Name, StringComparer.OrdinalIgnoreCase))
            {
                AssemblyName name = asm.GetName();
                string sCopyright = asm.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
                sb.AppendFormat("{0} {1}", name.Name, name.Version);
                if (!string.IsNullOrWhiteSpace(sCopyright))
                    sb.Append("  -  ").Append(sCopyright);
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
