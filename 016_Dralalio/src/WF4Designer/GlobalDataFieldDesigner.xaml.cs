/*
 * Lists the global workflow data fields fetched from the approve service, filters them by text,
 * and lets the user add, edit or delete them through the server. The constructor loads the field
 * array once, falls back to an empty array on failure, and hides the second grid column when no
 * field has a non-empty Alias. _wfdataFields is the local cache shared by the handlers. Add and
 * edit reload it from the server after their dialog closes, delete removes the entry locally, and
 * the filter rebuilds the view from it on each key release. Server calls are preceded by
 * CheckWorkflowService and a fresh GetApproveService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using System.Activities;
using System.Activities.Expressions;
using System.Activities.Debugger;
using System.Activities.Debugger.Symbol;
using System.Activities.Statements;
using System.Activities.Hosting;

using Dralalio;
using Dralalio.Common;
using UAManagement;
using Dralalio.Model;
using Dralalio.Update;
using Dralalio.Store;
using Types;
using Dralalio.Block;
using Dralalio.Context;
using Dralalio.Context.UAExpress;
using Dralalio_Administration_DevExpress;
using UAManagement.Database;
using UAManagement.Server;
using UAManagement.UserInfo;

using Dralalio.Workflow.Designer.Properties;

using UAManagement.Database.DatabaseModel;
using UAManagement.Database.DBRescueModel;
using UAManagement.FileIndex;
using UAManagement.Database.DBModel;
using UAManagement.UserManagment;

using Dralalio.ApproveService;

namespace WF4Designer
{
  /// <summary>
  /// Interaction logic for GlobalDataFieldDesigner.xaml
  /// </summary>
  public partial class GlobalDataFieldDesigner : Window
  {
    CSystemContext _sysContext;

    private GridViewColumnSorter _sorter = null;
    /// <summary>
    /// Local cache of the server's global fields; it is non-null after the constructor and is
    /// replaced as a whole rather than edited in place.
    /// </summary>
    Dralalio.ApproveService.WorkflowDataField[] _wfdataFields;

    Dralalio.ApproveService.IApproveService _uas;

    ServerInfo _serverInfo = null;

    public GlobalDataFieldDesigner(CSystemContext sysContext, ServerInfo serverInfo)
    {
      _sysContext = sysContext;
      _serverInfo = serverInfo;

      // Set when the service check fails or the fetch throws; the warning is shown only after
      // InitializeComponent.
      bool bExceptionOccured = false;

      if(WorkflowManager.CheckWorkflowService(_serverInfo))
      {
        _uas = WorkflowManager.GetApproveService(_serverInfo);

        try
        {
          _wfdataFields = _uas.WFD_GetGlobalDataFields();
        }
        catch(Exception)
        {
          bExceptionOccured = true;          
        }
      }
      else
      {
        bExceptionOccured = true;        
      }

      // Guarantees a non-null array for the Alias check below and for later filtering.
      if (_wfdataFields == null)
        _wfdataFields = new WorkflowDataField[0];

      InitializeComponent();

      if (bExceptionOccured)
      {
        MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
      }

      // Collapses column 1 when no field has an Alias, including when there are no fields. A field
      // with a null Alias counts as having one, since null != string.Empty.
      if (_wfdataFields.Where(c => c.Alias != string.Empty).ToArray().Length == 0)
      {
        GridView gview = lvFields.View as GridView;
        gview.Columns[1].Width = 0;
      }

      // With an empty list, both move buttons start disabled.
      if (lvFields.Items.Count > 0)
        lvFields.SelectedIndex = 0;
      else
      {
        btnUp.IsEnabled = false;
        btnDown.IsEnabled = false;
      }

      // The default sort is applied later, in the Loaded handler.
      _sorter = new GridViewColumnSorter(lvFields);

      Loaded += new RoutedEventHandler(GlobalDataFieldDesigner_Loaded);
    }

    /// <summary>
    /// Rebuilds the list view from the cache. A blank filter shows everything; otherwise fields are
    /// kept whose ArcField, FieldLabel or Name contains the filter text, ignoring case. For
    /// example, "nr" keeps a field named "BelegNr". Exceptions, such as a null property during
    /// matching, are swallowed and the previous items stay shown.
    /// </summary>
    private void RefreshView()
    {      
      _uas = WorkflowManager.GetApproveService(_serverInfo);

      try
      {
          if (string.IsNullOrWhiteSpace(txtFilter.Text))
          {
              lvFields.ItemsSource = _wfdataFields; 
          }
          else
          {
              var filtered = _wfdataFields.Where(c => c.ArcField.ToUpper().Contains(txtFilter.Text.ToUpper())
                  || c.FieldLabel.ToUpper().Contains(txtFilter.Text.ToUpper())
                  || c.Name.ToUpper().Contains(txtFilter.Text.ToUpper())).ToArray();
              lvFields.ItemsSource = null;
              lvFields.ItemsSource = filtered;
                
              if (lvFields.Items.Count > 0)
                  lvFields.SelectedIndex = 0;
          }
      }
      catch (Exception)
      {
      }
    }

    void GlobalDataFieldDesigner_Loaded(object sender, RoutedEventArgs e)
    {
      _sorter.SetDefaultSorting();
    }

    /// <summary>
    /// Each access returns a new List copy of the cache, so changes to the list do not touch
    /// _wfdataFields.
    /// </summary>
    public List<WorkflowDataField> FieldCollection
    {
      get { return _wfdataFields.ToList(); }
    }
    
    /// <summary>
    /// The field list is reloaded from the server and the filter is cleared after the add dialog
    /// closes, whatever its result. On a service failure the handler returns and leaves the view
    /// unchanged.
    /// </summary>
    private void btnAddField_Click(object sender, RoutedEventArgs e)
    {
      WF4Designer.DataDesignerCtrl.AddWFDataIdxField dlg = new WF4Designer.DataDesignerCtrl.AddWFDataIdxField(_sysContext, _wfdataFields, _serverInfo);
      dlg.Owner = this;
      dlg.ShowDialog();

      if (WorkflowManager.CheckWorkflowService(_serverInfo))
      {
        _uas = WorkflowManager.GetApproveService(_serverInfo);
        try
        {
          txtFilter.Text = "";
          _wfdataFields = _uas.WFD_GetGlobalDataFields();
        }
        catch (Exception)
        {
          MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);

          return;
        }
      }
      else
      {
        MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);

        return;
      }
      
      lvFields.ItemsSource = FieldCollection;
      lvFields.Items.Refresh();
      // SortByName appends an ascending Name description after any that already exist, and those
      // keep priority.
      SortByName();

      if (lvFields.Items.Count > 0)
      {
        // Going to -1 before 0 raises SelectionChanged even if index 0 was already selected, so
        // the delete and edit buttons are checked against the server again.
        lvFields.SelectedIndex = -1;
        lvFields.SelectedIndex = 0;
      }
      else
        UpdateViewStates();
      
      
    }

    /// <summary>
    /// Enables delete whenever the list has items; an empty list also disables both move buttons.
    /// </summary>
    void CheckDeleteButton()
    {
      if (lvFields.Items.Count > 0)
        btnDeleteField.IsEnabled = true;
      else
      {
        btnDeleteField.IsEnabled = false;
        btnUp.IsEnabled = false;
        btnDown.IsEnabled = false;
      }
    }

    /// <summary>
    /// Same rule as CheckDeleteButton, applied to the edit button.
    /// </summary>
    void CheckEditButton()
    {
      if (lvFields.Items.Count > 0)
        btnEdit.IsEnabled = true;
      else
      {
        btnEdit.IsEnabled = false;
        btnUp.IsEnabled = false;
        btnDown.IsEnabled = false;
      }
    }

    private void btnDown_Click(object sender, RoutedEventArgs e)
    {
    }

    private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
    {
      GridViewColumnHeader header = sender as GridViewColumnHeader;

      _sorter.SortColumn(header);
    }

    private void btnUp_Click(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Delete and edit are enabled together only when the server's CanDelete answer for the
    /// selected Guid is true. A null selection leaves the button states unchanged.
    /// </summary>
    private void lvFields_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (lvFields.SelectedItem != null)
      {
        WorkflowDataField selectedItem = (WorkflowDataField)lvFields.SelectedItem;
        
        if (WorkflowManager.CheckWorkflowService(_serverInfo))
        {
          _uas = WorkflowManager.GetApproveService(_serverInfo);
          try
          {
            if (_uas.WFD_GlobalDataField_CanDelete(selectedItem.Guid).Result)
            {
              btnDeleteField.IsEnabled = true;
              btnEdit.IsEnabled = true;
            }
            else
            {
              btnDeleteField.IsEnabled = false;
              btnEdit.IsEnabled = false;
            }
          }
          catch (Exception)
          {
            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
          }
        }
        else
        {
          MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
      }
    }

    /// <summary>
    /// The -1 check has to run last. With no selection in a 3-item list, the first two checks would
    /// enable both buttons. Example with 3 items: index 2 enables up and disables down; index 0
    /// disables both.
    /// </summary>
    void CheckUpDownButtons()
    {
      if (lvFields.SelectedIndex == 0)
      {
        btnUp.IsEnabled = false;
        btnDown.IsEnabled = false;
      }
      else
        btnUp.IsEnabled = true;

      if (lvFields.SelectedIndex + 1 == lvFields.Items.Count)
        btnDown.IsEnabled = false;
      else
        btnDown.IsEnabled = true;

      if (lvFields.SelectedIndex == -1)
      {
        btnUp.IsEnabled = false;
        btnDown.IsEnabled = false;
      }
    }

    private void btnDeleteField_Click(object sender, RoutedEventArgs e)
    {
      if (lvFields.SelectedItem != null)
      {
        Dralalio.ApproveService.WorkflowDataField feld = (Dralalio.ApproveService.WorkflowDataField)lvFields.SelectedItem;

        Console.WriteLine("SelectedItem : {0}", feld.Name);
        
        if (WorkflowManager.CheckWorkflowService(_serverInfo))
        {
          _uas = WorkflowManager.GetApproveService(_serverInfo);
          try
          {
            // Any result other than 512 shows the error box, but the entry is still removed from
            // the local cache below.
            if ((int)_uas.WFD_GlobalDataField_Delete(feld.Name) != 512)
              MessageBox.Show("Es ist ein Fehler beim Löschen des Feldes aufgetreten.", "Feld löschen", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            List<WorkflowDataField> datafields = new List<WorkflowDataField>(_wfdataFields);
            // Removal is by Name match. The new array replaces the cache, and RefreshView
            // reapplies the current filter.
            WorkflowDataField oField = datafields.Find(f => f.Name == feld.Name);
            if (oField != null)
            {
              datafields.Remove(oField);
              _wfdataFields = datafields.ToArray();
              RefreshView();
            }
          }
          catch (Exception)
          {
            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
          }
        }

        // Also reached when the service check fails, with no message shown.
        lvFields.SelectedItem = null;
        UpdateSelectionListFields();
      }
      else
        Console.WriteLine("SelectedItem nicht gesetzt");
    }

    void UpdateViewStates()
    {
      CheckDeleteButton();
      CheckEditButton();
      CheckUpDownButtons();
    }

    /// <summary>
    /// Selects the first item through -1 then 0 so that SelectionChanged fires again; an empty list
    /// only clears the selection.
    /// </summary>
    void UpdateSelectionListFields()
    {
      if (lvFields.Items.Count == 0)
      {
        lvFields.SelectedIndex = -1;
        return;
      }

      lvFields.SelectedIndex = -1;
      lvFields.SelectedIndex = 0;
    }

    private void btnEditField_Click(object sender, RoutedEventArgs e)
    {
      EditSelectedItem();
    }

    /// <summary>
    /// Follows the same reload sequence as add, but passes the selected field to the dialog.
    /// Reselecting the old object afterwards only works if it equals an item in the reloaded list.
    /// </summary>
    void EditSelectedItem()
    {
      if (lvFields.SelectedItem != null)
      {
        Dralalio.ApproveService.WorkflowDataField idxselect = lvFields.SelectedItem as Dralalio.ApproveService.WorkflowDataField;

        WF4Designer.DataDesignerCtrl.AddWFDataIdxField dlg =
          new WF4Designer.DataDesignerCtrl.AddWFDataIdxField(_sysContext, _wfdataFields, idxselect, _serverInfo);
        dlg.Owner = this;
        dlg.ShowDialog();

        if (WorkflowManager.CheckWorkflowService(_serverInfo))
        {
          _uas = WorkflowManager.GetApproveService(_serverInfo);
          try
          {
            txtFilter.Text = "";
            _wfdataFields = _uas.WFD_GetGlobalDataFields();
          }
          catch (Exception)
          {
            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
          }
        }
        else
        {
          MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);

          return;
        }

        
        lvFields.ItemsSource = FieldCollection;
        lvFields.Items.Refresh();
        lvFields.SelectedItem = idxselect;
        SortByName();
        UpdateViewStates();
      }
    }

    void SortByName()
    {
      SortDescription description = new SortDescription("Name", ListSortDirection.Ascending);
      lvFields.Items.SortDescriptions.Add(description);
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Only closes the window; this handler sends nothing to the server.
    /// </summary>
    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// True when the flowchart has at least one variable whose Name matches exactly,
    /// case-sensitive.
    /// </summary>
    bool CheckVarExists(System.Activities.Statements.Flowchart flowchart, string sVarName)
    {
      int iCount = flowchart.Variables.Cast<System.Activities.Variable>().Where(c => c.Name == sVarName).Count();
      if (iCount > 0)
        return true;

      return false;
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
    }

    private void lvFields_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
    }

    /// <summary>
    /// Filters again on every key release, including keys that do not change the text.
    /// </summary>
    private void txtFilter_KeyUp(object sender, KeyEventArgs e)
    {
      RefreshView();
    }
  }
}
