/*
 * Reports the outcome of a workflow import or export in one window, with a constructor for each
 * case. The import constructor fills the stack panel with one row per item, built by
 * AddActionInfo. The export constructor hides that panel and writes paragraphs into the rich text
 * box instead, using PrintWorkflowData for the problem and error lists. Both views close through
 * the OK and Cancel handlers, which set DialogResult.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Dralalio.ApproveService;

namespace Dralalio.Workflow.Designer.ImportExport
{
    /// <summary>
    /// Interaction logic for ImportExportDetails.xaml
    /// </summary>
    public partial class ImportExportDetails : Window
    {
        /// <summary>
        /// Builds the import report row by row: a heading, each processed action with its result,
        /// spacer rows, the overall verdict, and then hints per workflow if Infos is not empty.
        /// Infos must not be null, because its Length is read directly.
        /// </summary>
        public ImportExportDetails(ImportWorkflowResult importWorkflowResult)
        {
            InitializeComponent();

            // Only OK is offered, and it is moved by a left margin of 270.
            this.btnCancel.Visibility = System.Windows.Visibility.Hidden;
            this.btnOK.Margin = new System.Windows.Thickness(270, 0, 0, 22);

            // This view uses the stack panel inside scrollViewer1 and keeps the rich text box
            // hidden. The export constructor does the reverse.
            this.rtbText.Visibility = System.Windows.Visibility.Hidden;
            this.scrollViewer1.Visibility = Visibility.Visible;

            this.stpImportDetails.Children.Add(AddActionInfo("Ausgeführte Aktionen", ActionResult.Information, System.Windows.FontWeights.Bold));
            // Information rows with empty text act as blank spacer lines.
            this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Bold));

            foreach (ProcessedAction item in importWorkflowResult.ProcessedActions)
            {
                // The action text is passed in black, and AddActionInfo colours the result word
                // next to it.
                this.stpImportDetails.Children.Add(AddActionInfo(item.Action, item.Result, System.Windows.FontWeights.Normal, Brushes.Black));
            }

            this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Normal, null));
            this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Normal, null));
            this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Normal, null));

            // Success needs both no failed action and NONE; a Fehlend action alone does not
            // count as failure.
            var res = importWorkflowResult.ProcessedActions.Where(c => c.Result == ActionResult.Fehlgeschlagen).ToArray();

            // ToArray never returns null, so the test depends on the count and ErrorFlag. For
            // example, one Fehlend action with ErrorFlag NONE still gives the green success line.
            // On failure, ErrorMessage is appended after a blank line.
            if (res != null && res.Length == 0 && importWorkflowResult.ErrorFlag == ImportWorkflowPackageError.NONE)
                this.stpImportDetails.Children.Add(AddActionInfo("Das Workflowpaket wurde erfolgreich in das System importiert.", ActionResult.Information, System.Windows.FontWeights.Bold, Brushes.Green));
            else
                this.stpImportDetails.Children.Add(AddActionInfo(string.Format("Es sind Fehler beim Importieren des Workflowpakets aufgetreten.\n\n{0}", importWorkflowResult.ErrorMessage),
                    ActionResult.Information, System.Windows.FontWeights.Normal, Brushes.Red));


            if (importWorkflowResult.Infos.Length > 0)
            {
                this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Bold, null));
                this.stpImportDetails.Children.Add(AddActionInfo("Hinweise", ActionResult.Information, System.Windows.FontWeights.Bold, null));

                // Each workflow gets a name row, followed by one dark orange row for every message
                // line.
                foreach (CWorkflowInfo item in importWorkflowResult.Infos)
                {
                    this.stpImportDetails.Children.Add(AddActionInfo(string.Format("Workflow {0}", item.WorkflowName), ActionResult.Information, System.Windows.FontWeights.Normal));

                    foreach (string line in item.Message)
                        this.stpImportDetails.Children.Add(AddActionInfo(line, ActionResult.Information, System.Windows.FontWeights.Normal, Brushes.DarkOrange));
                }

                this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Bold, null));
                // The enclosing check already guarantees this condition, so the notice is always
                // added inside this block.
                if (importWorkflowResult.Infos != null && importWorkflowResult.Infos.Length > 0)
                    this.stpImportDetails.Children.Add(AddActionInfo("Bitte beachten Sie die Hinweise zu dem jeweiligem Workflow und beheben\nSie die Probleme.", ActionResult.Information, System.Windows.FontWeights.Bold, null));

                this.stpImportDetails.Children.Add(AddActionInfo("", ActionResult.Information, System.Windows.FontWeights.Bold, null));
                this.stpImportDetails.Children.Add(AddActionInfo("Die Workflows können nach dem Aktivieren in der Workflow-Verwaltung\nsofort verwendet werden.", ActionResult.Information, System.Windows.FontWeights.Bold, null));
            }
        }

        /// <summary>
        /// Builds the export summary as rich text. It counts the entries in infos by EntryTyp and
        /// lists the successful, problem and failed workflows. infos must not be null.
        /// </summary>
        public ImportExportDetails(int nWorkflowCount, int nWorkflowErrorCount, CWorkflowInfo[] infos)
        {
            InitializeComponent();

            this.stpImportDetails.Visibility = System.Windows.Visibility.Hidden;
            this.scrollViewer1.Visibility = Visibility.Hidden;
            this.rtbText.Document.Blocks.Clear();
            
            // Where returns an empty array rather than null, so the count is simply the array
            // length.
            var infoErrors = infos.Where(c => c.EntryTyp == EntryType.Error).ToArray();
            int nInfoErrors = 0;
            if (infoErrors != null)
                nInfoErrors = infoErrors.Length;
            
            var infoSuccess = infos.Where(c => c.EntryTyp == EntryType.Success).ToArray();
            var infoWarning = infos.Where(c => c.EntryTyp == EntryType.Info).ToArray();

            int nInfoWarnings = 0;
            if (infoWarning != null)
                nInfoWarnings = infoWarning.Length;
                        
            // The last figure is derived by subtraction, not from the Success entries. Example:
            // count 10, error count 2, one Error entry and three Info entries give "8/10", "1",
            // "3" and "6 (10-1-3)".
            Paragraph para = new Paragraph(new Bold(new Run(string.Format("Zusammenfassung :\n\nEs könnten {0}/{1} Workflows exportiert werden.\n\n{2} Workflows mit Fehler.\n{3} Workflows mit Problemen.\n{4} Workflows ohne Probleme.",
                (nWorkflowCount - nWorkflowErrorCount), nWorkflowCount, nInfoErrors, nInfoWarnings, ( nWorkflowCount - nInfoErrors - nInfoWarnings)))));

            para.Foreground = Brushes.Black;
            this.rtbText.Document.Blocks.Add(para);

            if (infoSuccess != null && infoSuccess.Length != 0)
            {
                Paragraph para2 = new Paragraph(new Underline(new Bold(new Run(string.Format("Workflows ohne Fehler/Probleme", new object[] { })))));
                para2.Foreground = Brushes.Black;
                this.rtbText.Document.Blocks.Add(para2);

                string[] workflows = infoSuccess.Select(c => c.WorkflowName).ToArray();
                // All successful workflow names go into one green paragraph, one name per line
                // after a leading newline.
                Paragraph para3 = new Paragraph(new Run(string.Format("\n{0}", string.Join("\n", workflows))));
                para3.Foreground = Brushes.Green;
                this.rtbText.Document.Blocks.Add(para3);
            }


            // Problems are listed before errors. Each list is skipped when it has no entries.
            PrintWorkflowData("Workflows mit Problemen", infoWarning, Brushes.DarkOrange);
            PrintWorkflowData("Workflows mit Fehlern", infoErrors, Brushes.Red);

        }

        /// <summary>
        /// Returns one horizontal row: a left text block with the action and a right text block
        /// showing the result's name. The result is green for Existiert and OK, red for
        /// Fehlgeschlagen and Fehlend, and empty for Information and any other value. A null brush
        /// becomes black.
        /// </summary>
        private StackPanel AddActionInfo(string sAction, ActionResult actionResult, FontWeight actionFontWeight, Brush actionBrush = null)
        {
            StackPanel sp = new StackPanel();
            sp.VerticalAlignment = VerticalAlignment.Stretch;
            sp.Orientation = Orientation.Horizontal;

            Run rn = new Run();
            rn.Text = sAction;
            rn.FontWeight = actionFontWeight;

            TextBlock left = new TextBlock();
            // Information rows are always bold and underlined, overriding the weight passed
            // in.
            if (actionResult == ActionResult.Information)
            {
                left.TextDecorations = TextDecorations.Underline;
                rn.FontWeight = FontWeights.Bold;
            }

            left.Inlines.Add(rn);
            // The fixed width makes the result column start at the same position in every row.
            left.Width = 450;
            
            if(actionBrush == null)
                actionBrush = Brushes.Black;

            left.Foreground = actionBrush;

            TextBlock right = new TextBlock();
            right.TextWrapping = TextWrapping.Wrap;

            switch (actionResult)
            {
                case ActionResult.Existiert:
                case ActionResult.OK:
                    right.Foreground = System.Windows.Media.Brushes.Green;
                    // The enum member's name itself is shown as the result text.
                    right.Text = actionResult.ToString();
                    break;
                case ActionResult.Fehlgeschlagen:
                case ActionResult.Fehlend:
                    right.Foreground = System.Windows.Media.Brushes.Red;
                    right.Text = actionResult.ToString();
                    break;
                case ActionResult.Information:
                    right.Text = "";
                    break;

            }

            sp.Children.Add(left);
            sp.Children.Add(right);

            return sp;

        }

        /// <summary>
        /// Adds a black underlined header, then one paragraph per workflow in the given brush. Each
        /// message appears on its own tab-indented line under the name. A null or empty array adds
        /// nothing. Every entry's Message must not be null. Because sHeader goes through
        /// string.Format, a brace in it would throw a FormatException.
        /// </summary>
        private void PrintWorkflowData(string sHeader, CWorkflowInfo[] Workflows, Brush brush)
        {
            if (Workflows != null && Workflows.Length != 0)
            {
                Paragraph para2 = new Paragraph(new Underline(new Bold(new Run(string.Format(sHeader, new object[] { })))));
                para2.Foreground = Brushes.Black;
                this.rtbText.Document.Blocks.Add(para2);

                foreach (CWorkflowInfo info in Workflows)
                {
                    Paragraph para3 = new Paragraph(new Run(string.Format("\n{0}", info.WorkflowName)));
                    para3.Foreground = brush;
                    if (info.Message.Length > 0)
                        para3.Inlines.Add(new Run(string.Format("\n\t{0}", string.Join("\n\t", info.Message))));

                    this.rtbText.Document.Blocks.Add(para3);
                }
            }
        }

        /// <summary>
        /// Setting DialogResult closes a window shown with ShowDialog and gives this value to the
        /// caller.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
