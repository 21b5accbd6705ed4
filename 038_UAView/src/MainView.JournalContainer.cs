/*
 * Manages the invoice journal window as an MDI tab beside the search report. JournalContainerOn
 * creates it once in the shared _JournalWnd field, forwards its document selections to
 * GlobalEventHandler, places its tab after the search report tab and hands it to each HeftViewWnd
 * child. JournalContainerOFF detaches those views and closes the window, leaving _JournalWnd null
 * so the next call builds a new one. The file also toggles search functions on the search dialog's
 * ready state and stores the ribbon's max-hits value in the user context.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabControl;
using Dralalio.UaStyle;
using Dralalio.Viewer;
using Dralalio;
using Dralalio.Viewer.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg.SEPA;
using System.Data.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Xml.XPath;
using Dralalio.Viewer.Controls.MDIForm;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.Viewer.ToolbarAndRibbon;
using Dralalio.Viewer.Controls.SearchDialogCtrl;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using Dralalio.Viewer.FormCollections;
using Dralalio.Viewer.FormSupport;
using Dralalio.Viewer.Controls.WorkflowMonitor;
using Dralalio.LogManager;
using common_cs;


using Dralalio.Viewer.Controls.CalendarCtrl;

namespace UAView
{
	public partial class MainView : Form
	{
		// Journal wird auf übereinander liegenden Tabs angezeigt!
		private void JournalContainerOn( bool bOnInit )
		{
			// Suchreport-Form aktivieren
			MdiTab mdiTabSearchReportWnd = docViewerHelper.GetMdiTabFromForm( searchReportWnd );
			// The search report tab may be missing, and then the journal tab is not repositioned
			// either.
			if( mdiTabSearchReportWnd != null )
			{
				mdiTabSearchReportWnd.Activate();
			}

			// Journal erstellen
			if( _JournalWnd == null )
			{
				// Rechnungs-Journal
				_JournalWnd = new JournalWnd();

				_JournalWnd.Name = "Rechnungsjournal";

				_JournalWnd.MdiParent = this;
				_JournalWnd._uaJouralCtrl1.SetContext( UniarchModul.Archiv, _SystemContext, _UserContext );
				// Journal selections are converted to the search report's DocSelectedEventArgs so
				// GlobalEventHandler treats them like search hits.
				_JournalWnd._uaJouralCtrl1.DocSelected += new EventHandler<JournalDocSelectedEventArgs>( _uaJouralCtrl1_DocSelected );
				_JournalWnd.Show();
			}

			// neues Journal einsortieren
			MdiTab mdiTab = docViewerHelper.GetMdiTabFromForm( _JournalWnd );
			// The journal tab is moved only when its index is above 1; for example, with the
			// search report at 0 and the journal at 3, the journal moves directly after the search
			// report.
			if( ( mdiTabSearchReportWnd != null ) && ( mdiTab != null ) && ( mdiTab.Index > 1 ) )
			{
				mdiTab.Reposition( mdiTabSearchReportWnd, MdiTabPosition.After );
			}

			// Journal an die Heft-Ansichten übergeben
			foreach( var item in (ultraTabbedMdiManager1.MdiParent.MdiChildren as Form[]).Cast<Form>().Where( c=>c is HeftViewWnd ) )
			{
				( item as HeftViewWnd ).SetJournalWnd( _JournalWnd );
			}

			// Suchreport-Form aktivieren
			if( bOnInit )
			{
				// The search report tab is fetched and activated again so it is in front after the
				// journal was shown.
				mdiTabSearchReportWnd = docViewerHelper.GetMdiTabFromForm( searchReportWnd );
				if( mdiTabSearchReportWnd != null )
				{
					mdiTabSearchReportWnd.Activate();
				}
			}
		}

		private void _uaJouralCtrl1_DocSelected( object sender, JournalDocSelectedEventArgs e )
		{
			GlobalEventHandler( sender, new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs( e.docUID, e.multiSelect ) );
		}

		private void _sepaJouralCtrl1_DocSelected(object sender, SEPAJournalDocSelectedEventArgs e)
		{
			// SEPA journal selections are forwarded in the same way.
			GlobalEventHandler(sender, new Dralalio.Viewer.Controls.SearchReportCtrl.DocSelectedEventArgs(e.docUID, e.multiSelect));
		}

		// Journal von den Heft-Ansichten lösen und schließen
		private void JournalContainerOFF()
		{
			// The views drop their journal reference before the window closes.
			foreach( Form form in ultraTabbedMdiManager1.MdiParent.MdiChildren.Cast<Form>().Where( c => c is HeftViewWnd ) )
			{
				( form as HeftViewWnd ).ResetJournalWnd();
			}

			// Rechnungs-Journal ausblenden
			if( _JournalWnd != null )
			{
				_JournalWnd.Close();
				// Clearing the parent and the field lets a later JournalContainerOn create a fresh
				// window.
				_JournalWnd.MdiParent = null;
				_JournalWnd = null;
			}
		}

		private void searchDialogCtrl_SetSearchButtonState( object obj, SearchReadyStateChangedEventArgs args )
		{
			if( args.searchReadyState )
				EnableSearchFunction();
			else
				DisableSearchFunction();
		}

		private void EvToolClick( object sender, ToolClickEventArgs e )
		{
		}

    private void UAView_ToolValueChanged(object sender, ToolEventArgs e)
    {
      int maxtreffer;
      // Any value that does not parse as an int falls back to 1000; for example, "250" gives 250
      // and an empty value gives 1000.
      if (!int.TryParse(Convert.ToString((this.ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools["Max. Treffer"] as ComboBoxTool).Value), out maxtreffer))
        maxtreffer = 1000;

      _UserContext.Data.VIEW_MAXTREFFER = maxtreffer;
    }
	}
}
