/*
 * Lets the user choose which of nine checkbox-backed fields are mandatory, each field identified
 * by its checkbox's Tag string. The constructor ticks every box whose Tag matches a FeldName in
 * the supplied infos and disables all nine in read-only mode. On OK the Tags of the ticked boxes
 * are collected into Fields and DialogResult is set true. Fields stays empty unless OK was
 * pressed, so callers read it only after ShowDialog returns true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Dralalio.Workflow.Designer.DataDesignerCtrl
{
  /// <summary>
  /// Interaction logic for DlgPflichtfelderSplit.xaml
  /// </summary>
  public partial class DlgPflichtfelderSplit : Window
  {
    public DlgPflichtfelderSplit(UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] infos, bool bReadonly)
    {
      InitializeComponent();

      // Matching is an exact, case-sensitive comparison with each Tag. Infos entries that match no
      // Tag are ignored, and a duplicate entry just ticks the same box again.
      foreach (UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo info in infos)
      {
        if(info.FeldName == cbxBelegfeld2.Tag.ToString())
          cbxBelegfeld2.IsChecked = true;
        if (info.FeldName == cbxBU.Tag.ToString())
          cbxBU.IsChecked = true;
        if (info.FeldName == cbxGegenkonto.Tag.ToString())
          cbxGegenkonto.IsChecked = true;
        if (info.FeldName == cbxKost1.Tag.ToString())
          cbxKost1.IsChecked = true;
        if (info.FeldName == cbxKost2.Tag.ToString())
          cbxKost2.IsChecked = true;
        if (info.FeldName == cbxKostmenge.Tag.ToString())
          cbxKostmenge.IsChecked = true;
        if (info.FeldName == cbxMWST.Tag.ToString())
          cbxMWST.IsChecked = true;
        if (info.FeldName == cbxText.Tag.ToString())
          cbxText.IsChecked = true;
        if (info.FeldName == cbxUmsatz.Tag.ToString())
          cbxUmsatz.IsChecked = true;
      }

      cbxBelegfeld2.IsEnabled = !bReadonly;
      cbxBU.IsEnabled = !bReadonly;
      cbxGegenkonto.IsEnabled = !bReadonly;
      cbxKost1.IsEnabled = !bReadonly;
      cbxKost2.IsEnabled = !bReadonly;
      cbxKostmenge.IsEnabled = !bReadonly;
      cbxMWST.IsEnabled = !bReadonly;
      cbxText.IsEnabled = !bReadonly;
      cbxUmsatz.IsEnabled = !bReadonly;
    }

    /// <summary>
    /// Filled only by btnOK_Click, in the fixed checkbox order used there.
    /// </summary>
    private List<string> _Fields = new List<string>();

    public List<string> Fields
    {
      get { return _Fields; }
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      // IsChecked.Value requires each box to hold true or false; a null (indeterminate) state
      // would throw here.
      if (this.cbxBelegfeld2.IsChecked.Value)
        _Fields.Add(cbxBelegfeld2.Tag.ToString());
      if (this.cbxBU.IsChecked.Value)
        _Fields.Add(cbxBU.Tag.ToString());
      if (this.cbxGegenkonto.IsChecked.Value)
        _Fields.Add(cbxGegenkonto.Tag.ToString());
      if (this.cbxKost1.IsChecked.Value)
        _Fields.Add(cbxKost1.Tag.ToString());
      if (this.cbxKost2.IsChecked.Value)
        _Fields.Add(cbxKost2.Tag.ToString());
      if (this.cbxKostmenge.IsChecked.Value)
        _Fields.Add(cbxKostmenge.Tag.ToString());
      if (this.cbxMWST.IsChecked.Value)
        _Fields.Add(cbxMWST.Tag.ToString());
      if (this.cbxText.IsChecked.Value)
        _Fields.Add(cbxText.Tag.ToString());
      if (this.cbxUmsatz.IsChecked.Value)
        _Fields.Add(cbxUmsatz.Tag.ToString());

      this.DialogResult = true;
    }
  }
}
