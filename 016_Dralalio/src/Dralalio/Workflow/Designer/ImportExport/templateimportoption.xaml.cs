/*
 * Small dialog that asks whether an imported workflow template is built new or appended. The
 * caller reads ImportOption after DialogResult true, and it stays NONE on cancel.
 */
using System.Windows;
using System.Windows.Controls;
using Dralalio.ApproveService;

namespace Dralalio.Workflow.Designer.ImportExport
{
    /// <summary>
    /// Interaktionslogik für TemplateImportOption.xaml
    /// </summary>
    public partial class TemplateImportOption : Window
    {
        public ImportWorkflowTemplateOption ImportOption { get { return _ImportOption; } }
        private ImportWorkflowTemplateOption _ImportOption = ImportWorkflowTemplateOption.NONE;

        public TemplateImportOption()
        {
            InitializeComponent();
            // The field still holds its NONE initial value at this point, so runExists is always
            // cleared.
            if ( _ImportOption != ImportWorkflowTemplateOption.BUILD_NEW)
            {
                runExists.Text = "";
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Any state other than new template being checked, including append, yields APPEND.
            if (rbNewTemplate.IsChecked.Value)
                _ImportOption = ImportWorkflowTemplateOption.BUILD_NEW;
            else
                _ImportOption = ImportWorkflowTemplateOption.APPEND;
            this.DialogResult = true;
        }
    }
}
