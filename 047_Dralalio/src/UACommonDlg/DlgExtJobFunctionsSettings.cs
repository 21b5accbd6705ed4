/*
 * Lets the user pick, from two lists of job names, which job each function of the "Unides" and
 * "Unicapture" groups should use. The constructor stores the name arrays and the two settings
 * objects. The Load handler reads those fields to fill the combo boxes, preselect the current
 * names and warn about names it cannot find. Pressing OK writes every selection back into the
 * settings held in _UDSettings and _UCSettings, where the caller reads them through the
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Dralalio.UACommonDlg {
  public partial class DlgExtJobFunctionsSettings : Form {
    #region Fields

    /// <summary>
    /// _UDSettings feeds the seven combo boxes of the Unides group and _UCSettings the four of the
    /// Unicapture group.
    /// </summary>
    private DlgParamExtJobFunctions _UDSettings;
    private DlgParamExtJobFunctions _UCSettings;
    
    /// <summary>
    /// The constructor replaces these with its arguments, so a null array there makes AddRange in
    /// the Load handler throw.
    /// </summary>
    private string[] _strArrJobsNamesAllgemein = new string[0];
    private string[] _strArrJobsNamesReWe = new string[0];
    #endregion // Fields

    #region Properties
    public DlgParamExtJobFunctions UDSettings {
      get { return _UDSettings; }
      set { _UDSettings = value; }
    }
    public DlgParamExtJobFunctions UCSettings {
      get { return _UCSettings; }
      set { _UCSettings = value; }
    }
    
    #endregion // Properties

    #region Constructor
    /// <summary>
    /// Everything must be stored here before the form is shown, because the Load handler reads
    /// these fields.
    /// </summary>
    public DlgExtJobFunctionsSettings(string[] strArrJobsNamesAllgemein, string[] strArrJobsNamesReWe, DlgParamExtJobFunctions udSettigs, DlgParamExtJobFunctions ucSettings) {
      InitializeComponent();
      Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _UDSettings = udSettigs;
      _UCSettings = ucSettings;

      _strArrJobsNamesAllgemein = strArrJobsNamesAllgemein;
      _strArrJobsNamesReWe = strArrJobsNamesReWe;
    }
    #endregion // Constructor

    private void DlgExtJobFunctionsSettings_Load(object sender, EventArgs e) {
      // The leading empty entry lets the user choose no job. Sort keeps it first because the empty
      // string orders before any non-empty name, and duplicate names are kept.
      List<string> lNamesAllgemein = new List<string>() { "" };
      lNamesAllgemein.AddRange(_strArrJobsNamesAllgemein);
      lNamesAllgemein.Sort();

      List<string> lNamesReWe = new List<string>() { "" };
      lNamesReWe.AddRange(_strArrJobsNamesReWe);
      lNamesReWe.Sort();

      cmbAnalyseUD.DataSource = lNamesReWe;
      cmbOcrUD.DataSource = lNamesReWe;
      cmbArchivUD.DataSource = lNamesReWe;
      cmbDatenextraktionUD.DataSource = lNamesReWe;
      cmbAddFileUD.DataSource = lNamesReWe;
      cmbXmlExportUD.DataSource = lNamesReWe;
      cmbSaveAsUD.DataSource = lNamesReWe;

      cmbAnalyseUC.DataSource = lNamesAllgemein;
      cmbOcrUC.DataSource = lNamesAllgemein;
      cmbArchivUC.DataSource = lNamesAllgemein;
      cmbXmlExportUC.DataSource = lNamesAllgemein;

      // If a saved name is not in the list, SetCmbItemSelected leaves SelectedItem null, and the
      // warnings below rely on that. A saved "" matches the empty entry, so it raises no warning,
      // while a null name matches nothing and does.
      SetCmbItemSelected(cmbAnalyseUD, _UDSettings.JNameAnalyse);
      SetCmbItemSelected(cmbOcrUD, _UDSettings.JNameOcr);
      SetCmbItemSelected(cmbArchivUD, _UDSettings.JNameArchiv);
      SetCmbItemSelected(cmbDatenextraktionUD, _UDSettings.JNameDatenextration);
      SetCmbItemSelected(cmbAddFileUD, _UDSettings.JNameAddFile);
      SetCmbItemSelected(cmbXmlExportUD, _UDSettings.JNameXmlExport);
      SetCmbItemSelected(cmbSaveAsUD, _UDSettings.JNameSaveAs);

      SetCmbItemSelected(cmbAnalyseUC, _UCSettings.JNameAnalyse);
      SetCmbItemSelected(cmbOcrUC, _UCSettings.JNameOcr);
      SetCmbItemSelected(cmbArchivUC, _UCSettings.JNameArchiv);
      SetCmbItemSelected(cmbXmlExportUC, _UCSettings.JNameXmlExport);
      //XML Export bei UniCapture ist gesperrt
      cmbXmlExportUC.ReadOnly = true;
      cmbXmlExportUC.Enabled = false;

      string strMsg = "";
      // {0} is the saved job name, {1} the group caption, {2} the function label, and {3} is a
      // newline used twice so that entries are separated by a blank line.
      string strMsgTmp = "Der Job '{0}' für die {1}-Funktion '{2}' wurde nicht auf dem JobServer gefunden oder ist nicht kompatibel.{3}{3}";
      if (cmbAnalyseUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameAnalyse, gbUD.Text, lAnalyseUD.Text, Environment.NewLine);
      }
      if (cmbOcrUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameOcr, gbUD.Text, lOcrUD.Text, Environment.NewLine);
      }
      if (cmbArchivUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameArchiv, gbUD.Text, lArchivUD.Text, Environment.NewLine);
      }
      if (cmbDatenextraktionUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameDatenextration, gbUD.Text, lDatenextraktionUD.Text, Environment.NewLine);
      }
      if (cmbAddFileUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameAddFile, gbUD.Text, lAddFileUD.Text, Environment.NewLine);
      }
      if (cmbXmlExportUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameXmlExport, gbUD.Text, lblXmlExportUD.Text, Environment.NewLine);
      }
      if (cmbSaveAsUD.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UDSettings.JNameSaveAs, gbUD.Text, lblSaveAsUD.Text, Environment.NewLine);
      }
      if (cmbAnalyseUC.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UCSettings.JNameAnalyse, gbUC.Text, lAnalyseUC.Text, Environment.NewLine);
      }
      if (cmbOcrUC.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UCSettings.JNameOcr, gbUC.Text, lOcrUC.Text, Environment.NewLine);
      }
      if (cmbArchivUC.SelectedItem == null) {
        strMsg += string.Format(strMsgTmp, _UCSettings.JNameArchiv, gbUC.Text, lArchivUC.Text, Environment.NewLine);
      }

      // All missing jobs are collected into a single warning instead of one box each.
      if (!string.IsNullOrEmpty(strMsg)) {
        MessageBox.Show(this, strMsg, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }

    }
    /// <summary>
    /// The loop does not stop at the first match, so if a name appears twice the last matching item
    /// stays selected.
    /// </summary>
    private void SetCmbItemSelected(UltraComboEditor cmb, string sJnameToSel) {
      foreach (ValueListItem item in cmb.Items) {
        if (item.DataValue.ToString() == sJnameToSel) {
          cmb.SelectedItem = item;
        }
      }
    }

    /// <summary>
    /// Returns "" when nothing is selected, so a saved name that was not found and left unchanged
    /// is saved back as "".
    /// </summary>
    private string GetCmbSelected(UltraComboEditor cmb) {
      if (cmb.SelectedItem != null)
        return cmb.SelectedItem.ListObject.ToString();
      else
        return "";
    }
    /// <summary>
    /// Setting DialogResult closes the modal dialog and tells the caller to read UDSettings and
    /// UCSettings.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e) {
      _UDSettings.JNameAnalyse = GetCmbSelected(cmbAnalyseUD);
      _UDSettings.JNameOcr = GetCmbSelected(cmbOcrUD);
      _UDSettings.JNameArchiv = GetCmbSelected(cmbArchivUD);
      _UDSettings.JNameDatenextration = GetCmbSelected(cmbDatenextraktionUD);
      _UDSettings.JNameAddFile = GetCmbSelected(cmbAddFileUD);
      _UDSettings.JNameXmlExport = GetCmbSelected(cmbXmlExportUD);
      _UDSettings.JNameSaveAs = GetCmbSelected(cmbSaveAsUD);

      _UCSettings.JNameAnalyse = GetCmbSelected(cmbAnalyseUC);
      _UCSettings.JNameOcr = GetCmbSelected(cmbOcrUC);
      _UCSettings.JNameArchiv = GetCmbSelected(cmbArchivUC);
      _UCSettings.JNameXmlExport = GetCmbSelected(cmbXmlExportUC);

      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Cancel needs no code: the button's DialogResult.Cancel closes the dialog, and the settings
    /// objects stay unchanged.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {

    }

    private void LOcrUC_Click(object sender, EventArgs e) {

    }

  }
}
