/*
 * Sets the enabled, visible and checked states of ribbon tools in ultraToolbarsManager1. Each tool
 * is found by its tab, group and tool key strings, then cast with `as` to ButtonTool or
 * StateButtonTool. If the tool found is of another type, the cast yields null and the property
 * access throws NullReferenceException. Most setters copy a flag from _UserContext.Data onto a
 * tool. Some also copy it onto searchReportWnd.searchReport, searchDialogCtrl, the journal control
 * or m_EnableHighlight, so the ribbon and those controls agree. The export setters both derive
 * their state from archiv.
 */
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Dralalio.Common;
using Dralalio.Context;
using Dralalio.Viewer;

using Dralalio.Viewer.Controls.SearchDialogCtrl;

namespace UAView
{
	public partial class MainView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only turns the search tool on; no method here turns it off.
		/// </summary>
		private void EnableSearchFunction()
		{
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools["Suchen"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = true;
		}

		/// <summary>
		/// Uses the same tool key as EnableFullTextSearchFunction, so the two calls toggle one
		/// button.
		/// </summary>
		private void DisableFullTextSearchFunction()
		{
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools["Im Volltext suchen"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
		}

		private void EnableFullTextSearchFunction()
		{
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools["Im Volltext suchen"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = true;
		}

		private void SetMenuShowSplashScreen()
		{
			// The cast to StateButtonTool is needed because InitializeChecked exists only on state
			// buttons, not on plain ButtonTool.
			Infragistics.Win.UltraWinToolbars.StateButtonTool sb = (ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Startlogo anzeigen"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
			// Both branches mirror ShowSplashScreen onto the check, so passing the flag directly
			// would behave the same.
			if (this.ShowSplashScreen)
				sb.InitializeChecked(true);
			else
				sb.InitializeChecked(false);
		}

		/// <summary>
		/// Disables five export tools, but "Externer Datenträger" is shown or hidden instead of
		/// disabled, so it stays visible whenever archiv can export. The import tool is left alone;
		/// SetUUDImportActiv drives it.
		/// </summary>
		private void DisableExportMenuFunctions()
		{
			// The null test short-circuits, so CanExport is never read when archiv is null.
			bool bShowExternalMedia = (archiv != null && archiv.CanExport);
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["UnidesExp"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unides Austauschdatei"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Archiv Austauschdatei"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Austauschdatei inkl. Struktur"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Externer Datenträger"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Visible = bShowExternalMedia;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unicapture"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
		}

		/// <summary>
		/// Only ever disables module buttons; nothing here re-enables one that was disabled
		/// earlier.
		/// </summary>
		private void SetEnableStateByQuickstartButtons()
		{
			// The button is disabled if the configured executable is missing on disk or the user
			// lacks the start permission. File.Exists returns false for a null or empty path, so
			// an unset path also disables it.
			if(!System.IO.File.Exists(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIDES) || !_UserContext.Data.CanStartUnides)
				(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Module"].Tools["Rechnungsverarbeitung"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
			
			if(!System.IO.File.Exists(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.UNICAP) || !_UserContext.Data.CanStartUnicapture)
				(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Module"].Tools["Dokumentenerfassung"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = false;
		}

		/// <summary>
		/// The caller decides; the import tool does not depend on archiv.
		/// </summary>
		private void SetUUDImportActiv(bool bActiv)
		{
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["von Austauschdatei importieren"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = bActiv;
		}

		/// <summary>
		/// Enables only "Unides Austauschdatei" and "Unicapture" and shows "Externer Datenträger".
		/// The other three export tools stay as DisableExportMenuFunctions left them.
		/// </summary>
		private void EnableExportMenuFunctions()
		{
			// For example, if archiv is null, bShowExternalMedia is false, so both tools stay
			// disabled and the external-media tool stays hidden.
			bool bShowExternalMedia = (archiv != null && archiv.CanExport);
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unides Austauschdatei"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = bShowExternalMedia;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Externer Datenträger"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Visible = bShowExternalMedia;
			(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools["Unicapture"] as Infragistics.Win.UltraWinToolbars.ButtonTool).SharedProps.Enabled = bShowExternalMedia;
		}

		/// <summary>
		/// Always unchecks zoom centering, whatever the user settings hold.
		/// </summary>
		private void SetMenuZoomMode()
		{
			(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools["Zentrieren bei Zoom"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
		}

		private void SetMenuFilterPicture()
		{
			// Each case unchecks the other two filter buttons before checking its own, so at most
			// one ends up checked.
			switch(_UserContext.Data.UAViewBITONAL) 
			{
				// Value 1 selects BitonalNormal.
				case 1:
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalGraustufen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalSchwarz" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalNormal" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
					break;
				// Value 2 selects BitonalSchwarz.
				case 2:
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalGraustufen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalNormal" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalSchwarz" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
					break;
				// Value 3 selects BitonalGraustufen.
				case 3:
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalSchwarz" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalNormal" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools[ "BitonalGraustufen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
					break;
				// Any other value, such as 0, changes no check state, so whatever was checked
				// before stays checked.
				default: break;
			}
		}

		private void SetMenuShowVersion()
		{
			// One flag drives both the search report's version listing and the button's check, so
			// they cannot disagree after this call.
			if (_UserContext.Data.VIEW_SHOWVERSIONS)
			{
				searchReportWnd.searchReport.EnableVersionReport = true;
				(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "Versionen anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
			}
			else
			{
				searchReportWnd.searchReport.EnableVersionReport = false;
				(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "Versionen anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
			}
		}
		/// <summary>
		/// Unlike the neighbouring setters, this one only sets the check; no other control is
		/// updated here.
		/// </summary>
		private void SetMenuShowMarkedAsDeleted()
		{
			if (_UserContext.Data.ShowFibuDeleted)
			{
				(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "ShowDocsMarkedAsDeleted" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
			}
			else
			{
				(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "ShowDocsMarkedAsDeleted" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
			}
		}
		private void SetMenuSearchLastRevision()
		{
			// The same flag sets both the "Alle Versionen anzeigen" check and
			// searchReport.SearchLastRevisionDocs, so both always carry the same boolean.
			if (_UserContext.Data.VIEWER_SEARCH_LAST_REVISION)
			{
				(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools[ "Alle Versionen anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
				searchReportWnd.searchReport.SearchLastRevisionDocs = true;
			}
			else
			{
				(ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools[ "Alle Versionen anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
				searchReportWnd.searchReport.SearchLastRevisionDocs = false;
			}
		}
		private void SetMenuHighlight()
		{
			// Besides the check, the flag is stored in m_EnableHighlight, so the field and the
			// button match after this call.
			if (_UserContext.Data.UV_HIGHLIGHT)
			{
				(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "Suchbereich anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
				m_EnableHighlight = true;
			}
			else
			{

				(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "Suchbereich anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
				m_EnableHighlight = false;
			}
		}
		private void SetMenuSystemFieldValue()
		{
			// System fields are shown unless VIEW_SYSFLD is exactly "A". The comparison is ordinal
			// and case-sensitive, so null, "" and "a" all show the fields, while "A" hides them.
			string sysFld = _UserContext.Data.VIEW_SYSFLD;
			(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools[ "Systemfelder anzeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(sysFld == null || sysFld != "A" ? true : false);
			// The same condition is evaluated again for each target, so changing the rule means
			// editing all four places.
			searchReportWnd.searchReport.ShowSystemFields = sysFld == null || sysFld != "A" ? true : false;
			searchDialogCtrl.ShowSystemFields = sysFld == null || sysFld != "A" ? true : false;

			// The journal window or its control may not exist yet. When null, it is skipped, and
			// this method does not update it if it is created later.
			if (_JournalWnd != null && _JournalWnd._uaJouralCtrl1 != null)
			{
				_JournalWnd._uaJouralCtrl1.ShowSystemFields = sysFld == null || sysFld != "A" ? true : false;
			}
		}

		private void SetMenuStandardDocStyle()
		{
			// The stored style number picks one of three mutually exclusive buttons; each case
			// unchecks the other two before checking its own.
			switch(_UserContext.Data.UAViewSTD) 
			{
				case 1:
				// Values 1 and 5 both map to "Alles Zeigen".
				case 5:
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Volle Höhe" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Volle Breite" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Alles Zeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
					break;
				// Value 2 maps to "Volle Breite".
				case 2:
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Volle Höhe" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Alles Zeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Volle Breite" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
					break;
				// Value 3 maps to "Volle Höhe".
				case 3:
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Volle Breite" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Alles Zeigen" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(false);
					(ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools[ "Volle Höhe" ] as Infragistics.Win.UltraWinToolbars.StateButtonTool).InitializeChecked(true);
					break;
				// Values such as 4 or 0 leave every check state unchanged.
				default: break;
			}
		}
	}
}
