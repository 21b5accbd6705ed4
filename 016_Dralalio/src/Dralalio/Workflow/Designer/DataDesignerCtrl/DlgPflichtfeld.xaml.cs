/*
 * Shows one checkbox that starts with the caller's flag and is disabled in read-only mode. OK
 * closes the dialog with a true DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dralalio.Workflow.Designer.DataDesignerCtrl
{
  /// <summary>
  /// Interaction logic for DlgPflichtfeld.xaml
  /// </summary>
  public partial class DlgPflichtfeld : Window
  {
    public DlgPflichtfeld(bool bIsPflicht, bool bReadonly)
    {
      InitializeComponent();
      cbxPflicht.IsChecked = bIsPflicht;
      cbxPflicht.IsEnabled = !bReadonly;
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      // Assigning DialogResult ends ShowDialog and makes it return true.
      this.DialogResult = true;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
    }
  }
}
