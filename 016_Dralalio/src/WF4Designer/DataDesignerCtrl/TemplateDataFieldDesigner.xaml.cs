/*
 * A WPF window lists the data fields of one workflow data template and lets the user reorder, add
 * and delete fields, rename the template, edit its description and mark fields as mandatory. The
 * constructor loads the field array from the approve service and the mandatory-field entries from
 * the database over ODBC. Each reorder, add or delete goes straight to the service, then the field
 * array is fetched again and rebound to lvFields. Mandatory marks only change the in-memory list
 * _lstPflicht, which is sent to the service when btnClose is used in editable mode. Button
 * enabling is recomputed through UpdateButtonState and CheckUpDownButtons after items or selection
 * change.
 */
#region Using-Direktiven

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Dralalio.Context;
using Dralalio;
using System.Data.Odbc;
using Dralalio.Workflow.Designer.Properties;

#endregion Using-Direktiven

namespace WF4Designer.DataDesignerCtrl {
	/// <summary>
	/// Interaktionslogik für TemplateDataFieldDesigner.xaml
	/// </summary>
	public partial class TemplateDataFieldDesigner : Window {
		#region private Fields

		/// <summary>
		/// The template being edited; its Name and Description are overwritten locally only after
		/// the service reports OK for a rename in btnClose_Click.
		/// </summary>
		private Dralalio.ApproveService.WorkflowDataTemplate _template;
		private common_cs.DBWCFJobServerData _serverConfig;
		private CSystemContext _sysContext;
		private UAManagement.Server.ServerInfo _serverInfo;

		/// <summary>
		/// Last field array fetched from the service; it is replaced after every server-side change
		/// and used as the list view's ItemsSource.
		/// </summary>
		private Dralalio.ApproveService.WorkflowDataField[] _templateDataFields;
		/// <summary>
		/// Service proxy set in the constructor and again in btnDelete_Click; the other handlers
		/// declare a local variable of the same name.
		/// </summary>
		private Dralalio.ApproveService.IApproveService _uas;

		/// <summary>
		/// Enthält die zugeordneten Pflichtfelder
		/// </summary>
		private List<UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo> _lstPflicht = new List<UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo>();

		/// <summary>
		/// When true, the editing buttons and text boxes are disabled, selection changes leave the
		/// up/down buttons alone, and closing saves nothing.
		/// </summary>
		private bool _bReadOnly = false;
		#endregion private Fields

		#region public Properties

		/// <summary>
		/// Builds a new list from the current array on every call; if the initial load failed and
		/// the array is still null, ToList throws ArgumentNullException.
		/// </summary>
		public List<Dralalio.ApproveService.WorkflowDataField> FieldCollection {
			get {
				return _templateDataFields.ToList();
			}
		}

		#endregion public Properties

		#region ctor

		/// <summary>
		/// If the service is unreachable the constructor throws before InitializeComponent, so no
		/// window is built. If only the field fetch fails, a message is shown, _templateDataFields
		/// stays null and construction continues.
		/// </summary>
		public TemplateDataFieldDesigner( CSystemContext sysContext, Dralalio.ApproveService.WorkflowDataTemplate  template, UAManagement.Server.ServerInfo serverInfo, bool bReadOnly = false ) {
			_template = template;
			_sysContext = sysContext;
			_bReadOnly = bReadOnly;
			_serverInfo = serverInfo;

			if ( WorkflowManager.CheckWorkflowService( _serverInfo ) ) {
				_uas = WorkflowManager.GetApproveService( _serverInfo );
				try {
					_templateDataFields = _uas.WFD_DataTemplate_GetDataFields( _template.Guid );
				} catch ( Exception ) {
					MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
				}
			} else {
				throw new Exception( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE );
			}

			// Must run before any named control such as txtTemplateName or lvFields is accessed.
			InitializeComponent();

			txtTemplateName.Text = _template.Name;
			txtDescription.Text = _template.Description;


			if ( lvFields.Items.Count > 0 ) {
				lvFields.SelectedIndex = 0;
			}

			// Hides the alias column (index 1) by setting its width to 0 when no field has a
			// non-empty alias. A null Alias counts as non-empty here, because it is compared with
			// string.Empty. Example: aliases "" and "" give a count of 0, so the column is hidden.
			if ( _templateDataFields != null && _templateDataFields.Where( c => c.Alias != string.Empty ).ToArray().Length == 0 ) {
				//Das heisst der Alias wird nicht verwendet
				(lvFields.View as GridView).Columns[1].Width = 0;
			}
			btnAdd.Focus();
			// Runs before the read-only block, so in read-only mode the disabling below overrides
			// whatever this enables.
			UpdateButtonState();

			if ( bReadOnly ) {
				this.Title = "Template-DatenFelder";
				btnAdd.IsEnabled = false;
				btnDelete.IsEnabled = false;
				btnDown.IsEnabled = false;
				btnUp.IsEnabled = false;

				txtDescription.IsEnabled = false;
				txtTemplateName.IsEnabled = false;
			}
			// The using block disposes the connection once the template's mandatory entries are
			// loaded. A null or empty Felder array leaves _lstPflicht empty.
			using ( OdbcConnection conn = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD ) ) {
				conn.Open();

				UAManagement.WorkflowManagment.WFPflichtfeldInfos liste = null;
				liste = UAManagement.WorkflowManagment.CWF_Pflichtfelder.GetByTemplate_ID( template.Guid, conn );

				if ( liste.Felder != null && liste.Felder.Length > 0 ) {
					_lstPflicht.AddRange( liste.Felder );
				}
			}
		}

		#endregion ctor

		#region private Methods

		/// <summary>
		/// Delete is enabled only when the list has items; the up/down state is then derived from
		/// the current selection.
		/// </summary>
		private void UpdateButtonState() {
			if ( lvFields.Items.Count == 0) {
				btnDelete.IsEnabled = false;
			}
			else {
				btnDelete.IsEnabled = true;
			}

			CheckUpDownButtons();
		}

		#endregion private Methods
		
		/// <summary>
		/// Swaps the selected field with the one below it on the server, then reloads. The guard
		/// skips the last row: with 4 items and index 3, 3 + 1 == 4, so nothing happens.
		/// </summary>
		private void btnDown_Click( object sender, RoutedEventArgs e ) {
			Dralalio.ApproveService.WorkflowDataField selectedField = (Dralalio.ApproveService.WorkflowDataField)lvFields.SelectedItem;

			
			if ( selectedField != null && lvFields.SelectedIndex + 1 != lvFields.Items.Count ) {
				//Index mit dem das nächste Element getauscht werden soll
				var swapToField = (Dralalio.ApproveService.WorkflowDataField)lvFields.Items[ lvFields.SelectedIndex + 1 ];


				if ( WorkflowManager.CheckWorkflowService( _serverInfo ) ) {
					var _uas = WorkflowManager.GetApproveService( _serverInfo );

					// Both buttons stay disabled during the call and are re-enabled through
					// SelectionChanged when the new index is set below. After a failed call they
					// stay disabled until the selection changes.
					btnUp.IsEnabled = false;
					btnDown.IsEnabled = false;

					try {
						_uas.WFD_DataTemplate_SwapField( _template.Guid, selectedField.Guid, swapToField.Guid );
					} catch ( Exception ) {
						MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
						return;
					}
				} else {
					MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}

				// The target index is taken before ItemsSource is replaced, because rebinding can
				// reset the selection.
				int iselectedIndex = lvFields.SelectedIndex +1;

				_templateDataFields = _uas.WFD_DataTemplate_GetDataFields( _template.Guid );
				lvFields.ItemsSource = _templateDataFields;

				lvFields.Items.Refresh();
				// Clearing to -1 first guarantees a real selection change, so
				// lvFields_SelectionChanged runs and recomputes the up/down buttons.
				lvFields.SelectedIndex = -1;
				lvFields.SelectedIndex = iselectedIndex;
			}

		}

		/// <summary>
		/// Mirror of btnDown_Click: swaps with the field above. The guard skips index 0, and the
		/// target index is taken before the list is rebound.
		/// </summary>
		private void btnUp_Click( object sender, RoutedEventArgs e ) {
			Dralalio.ApproveService.WorkflowDataField selectedField = (Dralalio.ApproveService.WorkflowDataField)lvFields.SelectedItem;
			if ( selectedField != null && lvFields.SelectedIndex != 0 ) {
				//Index mit dem das vorige Element getauscht werden soll
				var swapToField = (Dralalio.ApproveService.WorkflowDataField)lvFields.Items[ lvFields.SelectedIndex - 1 ];

				int iselectedIndex = lvFields.SelectedIndex - 1;



				if ( WorkflowManager.CheckWorkflowService( _serverInfo ) ) {
					var _uas = WorkflowManager.GetApproveService( _serverInfo );

					btnUp.IsEnabled = false;
					btnDown.IsEnabled = false;
					try {
						_uas.WFD_DataTemplate_SwapField( _template.Guid, selectedField.Guid, swapToField.Guid );
					} catch ( Exception ) {
						MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
						return;
					}
				} else {
					MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}
				

				_templateDataFields = _uas.WFD_DataTemplate_GetDataFields( _template.Guid );
				lvFields.ItemsSource = _templateDataFields;

				lvFields.Items.Refresh();
				lvFields.SelectedIndex = -1;
				lvFields.SelectedIndex = iselectedIndex;
			}
		}

		/// <summary>
		/// Opens DataFieldToTemplate modally. Its result is not checked: afterwards the template
		/// builder update and a reload run every time. If creating the dialog throws, only a
		/// message is shown.
		/// </summary>
		private void btnAdd_Click( object sender, RoutedEventArgs e ) {
			DataFieldToTemplate dfTemplDlg = null;
			try {
				dfTemplDlg = new DataFieldToTemplate( _sysContext, _template, _serverInfo );
			} catch ( Exception ) {
				MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
				return;
			}
			dfTemplDlg.Owner = this;
			dfTemplDlg.ShowDialog();
			if ( WorkflowManager.CheckWorkflowService( _serverInfo ) ) {
				var _uas = WorkflowManager.GetApproveService( _serverInfo );
				try {

					_uas.WFD_TemplateBuilderUpdateDataTemplate( _template.Guid );

					_templateDataFields = this._uas.WFD_DataTemplate_GetDataFields( _template.Guid );
				} catch ( Exception ) {
					MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE,
									 "TORDALIO WorkflowServer",
									 MessageBoxButton.OK,
									 MessageBoxImage.Exclamation );
					return;
				}
			} else {
				MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowService", MessageBoxButton.OK, MessageBoxImage.Exclamation );
				return;
			}

			lvFields.ItemsSource = _templateDataFields;
			lvFields.Items.Refresh();

			UpdateButtonState();
			// After adding, the first row is selected (or none on an empty list).
			UpdateListSelection();
		}

		/// <summary>
		/// Collects the Guids of every selected row (multi-selection) and passes them in one call
		/// to WFD_TemplateBuilder_UpdateFields.
		/// </summary>
		private void btnDelete_Click( object sender, RoutedEventArgs e ) {
			List<string> deleteItemsGuids = new List<string>();

			foreach ( Dralalio.ApproveService.WorkflowDataField item in lvFields.SelectedItems ) {
				deleteItemsGuids.Add( item.Guid );
			}

			if ( WorkflowManager.CheckWorkflowService( _serverInfo ) ) {
				_uas = WorkflowManager.GetApproveService( _serverInfo );

				try {
					UAManagement.BoolResult result = _uas.WFD_TemplateBuilder_UpdateFields( _template.Guid, deleteItemsGuids.ToArray() );
					if ( result.Result == false ) {
						// A false result only shows the server's error text; the reload below
						// still runs.
						MessageBox.Show( result.Error.ErrorMsg, "Felder aktualisieren", MessageBoxButton.OK, MessageBoxImage.Exclamation );
					}
					_templateDataFields = _uas.WFD_DataTemplate_GetDataFields( _template.Guid );
				} catch ( Exception ) {
					MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
					return;
				}
			} else {
				// No return here, so the list is rebound to the unchanged array.
				MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
			}
			lvFields.ItemsSource = _templateDataFields;

			// Selection is set before UpdateButtonState so that CheckUpDownButtons sees the new
			// index.
			UpdateListSelection();
			UpdateButtonState();
		}

		/// <summary>
		/// Selects the first row, or clears the selection on an empty list.
		/// </summary>
		private void UpdateListSelection() {
			if ( lvFields.Items.Count == 0 ) {
				lvFields.SelectedIndex = -1;
			} else {
				lvFields.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Three checks run in order and the later ones win. With one item at index 0, both buttons
		/// are off. With 3 items and no selection (-1), the first two checks enable both buttons
		/// and the last check disables them again.
		/// </summary>
		private void CheckUpDownButtons() {
			if ( lvFields.SelectedIndex == 0 ) {
				//Index = 0 nichts mehr machen
				btnUp.IsEnabled = false;
				btnDown.IsEnabled = false;
			} else {
				btnUp.IsEnabled = true;
			}

			if ( lvFields.SelectedIndex + 1 == lvFields.Items.Count ) {
				//Index = letztes Element
				btnDown.IsEnabled = false;
			} else {
				btnDown.IsEnabled = true;
			}

			if ( lvFields.SelectedIndex == -1 ) {
				btnUp.IsEnabled = false;
				btnDown.IsEnabled = false;
			}
		}

		/// <summary>
		/// Read-only mode closes without validating or saving. Otherwise an empty name blocks
		/// closing.
		/// </summary>
		private void btnClose_Click( object sender, RoutedEventArgs e ) {
			if ( _bReadOnly ) {
				Close();
				return;
			}

			if ( string.IsNullOrEmpty( txtTemplateName.Text ) ) {
				MessageBox.Show( "Bitte geben Sie einen Namen für die Template ein.", "Template", MessageBoxButton.OK, MessageBoxImage.Exclamation );
				return;
			}

			UAManagement.BoolResult BR = new UAManagement.BoolResult(true);

			if ( WorkflowManager.CheckWorkflowService( _serverInfo ) ) {
				var _uas = WorkflowManager.GetApproveService( _serverInfo );

				//Update Daten
				if ( !txtTemplateName.Text.Equals( _template.Name ) || !txtDescription.Text.Equals( _template.Description ) ) {
					// Starts as OK so that, when only the mandatory list is saved, nothing below
					// treats it as a failure.
					Dralalio.ApproveService.CWFDataTemplateCollectionResult CWFD = Dralalio.ApproveService.CWFDataTemplateCollectionResult.OK;
					try {
						CWFD = _uas.WFD_UpdateDataTemplate( _template.Guid, txtTemplateName.Text, txtDescription.Text );
					} catch ( Exception ) {
						MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation );
						return;
					}
					// Only TEMPLATE_ALREADY_EXISTS keeps the window open. Database errors fall
					// through, so the window closes and _template keeps its old name and
					// description.
					switch ( CWFD ) {
						case Dralalio.ApproveService.CWFDataTemplateCollectionResult.TEMPLATE_ALREADY_EXISTS:
							MessageBox.Show( "Eine Template mit diesem Namen ist schon vorhanden.\nBitte wählen Sie einen anderen Namen.", "Template speichern", MessageBoxButton.OK, MessageBoxImage.Exclamation );
							return;
						case Dralalio.ApproveService.CWFDataTemplateCollectionResult.DB_CONNECTION_ERROR:
							break;
						case Dralalio.ApproveService.CWFDataTemplateCollectionResult.DB_UPDATE_ERROR:
							break;
						case Dralalio.ApproveService.CWFDataTemplateCollectionResult.OK:
							break;
						default:
							break;
					}

					if ( CWFD != Dralalio.ApproveService.CWFDataTemplateCollectionResult.TEMPLATE_ALREADY_EXISTS ) {
						if ( CWFD == Dralalio.ApproveService.CWFDataTemplateCollectionResult.OK ) {
							_template.Name = txtTemplateName.Text;
							_template.Description = txtDescription.Text;
						}
					}
				}
				// Sends the whole mandatory list on every editable close that passes the checks
				// above, whether or not the name changed.
				_uas.WFD_UpdateDataTemplatePflichtFelder( _template.Guid, _lstPflicht.ToArray() );
			} else {
				MessageBox.Show( Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowService", MessageBoxButton.OK, MessageBoxImage.Exclamation );
				return;
			}

			this.Close();
		}

		/// <summary>
		/// In read-only mode the up/down buttons stay disabled.
		/// </summary>
		private void lvFields_SelectionChanged( object sender, SelectionChangedEventArgs e ) {
			if ( _bReadOnly ) {
				return;
			}

			CheckUpDownButtons();
		}

		/// <summary>
		/// For SplitGroup and Contact fields, the split dialog is prefilled with every _lstPflicht
		/// entry of that Art; other field types get a single checkbox dialog. Changes apply only
		/// when DialogResult is true, so cancelling leaves _lstPflicht unchanged. With several rows
		/// selected, the row at SelectedIndex is used.
		/// </summary>
		private void btnPflichtfeld_Click( object sender, RoutedEventArgs e ) {
			UAManagement.BoolResult BR = new UAManagement.BoolResult(true);

			if ( lvFields.SelectedItems.Count > 0 ) {
				Dralalio.ApproveService.WorkflowDataField WDF_Item = (Dralalio.ApproveService.WorkflowDataField)lvFields.Items[ lvFields.SelectedIndex ];

				if ( WDF_Item.FieldArt == UAManagement.Helpers.enumMaskenElemente.SplitGroup ) {
					Dralalio.Workflow.Designer.DataDesignerCtrl.DlgPflichtfelderSplit dlgPflicht = new Dralalio.Workflow.Designer.DataDesignerCtrl.DlgPflichtfelderSplit( _lstPflicht.Where( c => c.Art == (int)UAManagement.Helpers.enumMaskenElemente.SplitGroup ).ToArray(), _bReadOnly );
					dlgPflicht.Owner = this;
					dlgPflicht.ShowDialog();

					if ( dlgPflicht.DialogResult.HasValue ) {
						if ( dlgPflicht.DialogResult.Value == true ) {
							UpdatePflichtfelderListFromSplit( WDF_Item, dlgPflicht.Fields );
							WDF_Item.HasPflichtFeld = dlgPflicht.Fields.Count > 0;
						}
					}
				} else if ( WDF_Item.FieldArt == UAManagement.Helpers.enumMaskenElemente.Contact ) {
					Dralalio.Workflow.Designer.DataDesignerCtrl.DlgPflichtfelderSplit dlgPflicht = new Dralalio.Workflow.Designer.DataDesignerCtrl.DlgPflichtfelderSplit( _lstPflicht.Where( c => c.Art == (int)UAManagement.Helpers.enumMaskenElemente.Contact ).ToArray(), _bReadOnly );
					dlgPflicht.Owner = this;
					dlgPflicht.ShowDialog();

					if ( dlgPflicht.DialogResult.HasValue ) {
						if ( dlgPflicht.DialogResult.Value == true ) {
							UpdatePflichtfelderListFromSplit( WDF_Item, dlgPflicht.Fields );
							WDF_Item.HasPflichtFeld = dlgPflicht.Fields.Count > 0;
						}
					}
				} else {
					Dralalio.Workflow.Designer.DataDesignerCtrl.DlgPflichtfeld dlgPflicht = new Dralalio.Workflow.Designer.DataDesignerCtrl.DlgPflichtfeld(WDF_Item.HasPflichtFeld, _bReadOnly);
					dlgPflicht.Owner = this;
					dlgPflicht.ShowDialog();

					if ( dlgPflicht.DialogResult.HasValue ) {
						if ( dlgPflicht.DialogResult.Value == true ) {
							UpdatePflichtfelderListFromSingle(WDF_Item, dlgPflicht.cbxPflicht.IsChecked.Value);
							WDF_Item.HasPflichtFeld = dlgPflicht.cbxPflicht.IsChecked.Value;
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces all entries for this field with one entry per name returned by the dialog; an
		/// empty list simply removes them. Art and Template_ID come from the field, and each entry
		/// gets a fresh ID as 32 hex digits (format "N").
		/// </summary>
		private void UpdatePflichtfelderListFromSplit( Dralalio.ApproveService.WorkflowDataField field, List<string> fields ) {
			_lstPflicht.RemoveAll( f => f.DataField_ID == field.Guid );

			if ( fields.Count > 0 ) {
				foreach ( string s in fields ) {
					UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo info = new UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo();
					info.Art = (int)field.FieldArt;
					info.DataField_ID = field.Guid;
					info.FeldName = s;
					info.Template_ID = field.TemplateGuid;
					info.ID = Guid.NewGuid().ToString( "N" );

					_lstPflicht.Add( info );
				}
			}
		}

		/// <summary>
		/// When checked, adds one entry with the field's Name as FeldName only if none exists for
		/// this field, which prevents duplicates. When unchecked, removes only the first entry that
		/// matches the field's Guid.
		/// </summary>
		private void UpdatePflichtfelderListFromSingle( Dralalio.ApproveService.WorkflowDataField field, bool bMustAdd ) {
			UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo info = _lstPflicht.Where( c => (c.DataField_ID == field.Guid) ).FirstOrDefault();

			if ( bMustAdd ) {
				if ( info == null ) {
					info = new UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo();
					info.Art = (int)field.FieldArt;
					info.DataField_ID = field.Guid;
					info.FeldName = field.Name;
					info.Template_ID = field.TemplateGuid;
					info.ID = Guid.NewGuid().ToString( "N" );

					_lstPflicht.Add( info );
				}
			} else {
				if ( info != null ) {
					UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo info2 = _lstPflicht.Find( f => f.DataField_ID == field.Guid );
					_lstPflicht.Remove( info2 );
				}
			}
		}
	}
}
