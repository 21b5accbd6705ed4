/*
 * Wraps an Infragistics UltraTabbedMdiManager to find and act on MDI tabs across all of its tab
 * groups. The two filter setters walk every group's tabs. For each tab whose form caption is
 * exactly "Heftung", they cast the form to HeftViewWnd and push the filter into its viewer
 * control. RepositionStaplingEntrys gathers tabs captioned "Heftung" or "Workflow Heftung" into
 * one new group keyed "heftgroup", which GetGroupFromKey can find later. The lookups return the
 * group or tab holding a form, or the group with a key, and null when nothing matches.
 */
using System;
using System.Windows.Forms;

//  Viewerfunktionalitäten
using Dralalio.Viewer;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Infragistics.Win.UltraWinTabbedMdi;

using UAView;

namespace UAView
{
	public class DocViewerHelper
	{
		private UltraTabbedMdiManager m_mdiManager = null;
		public UltraTabbedMdiManager MdiManager
		{
			get{ return m_mdiManager; }
		}

		public DocViewerHelper(UltraTabbedMdiManager _mdiManager)
		{
			m_mdiManager = _mdiManager;
		}

		/// <summary>
		///  Setzen einen neuen Filters im alle geöfnnete HeftView's 
		///  alle bereits geöffnete ViewerText's werden mit dem neuen
		///  StandardViewFilter neu gerendert
		/// </summary>
		public void SetAllCompoundToFilterStandard(Dralalio.Common.StandardView Filter)
		{
			// Fails with a plain Exception before any tab is touched when no manager was supplied.
			if(this.MdiManager==null)
				throw new Exception("MdiManager nicht Initialisiert.");

			int a=this.MdiManager.TabGroups.Count;
			foreach (MdiTabGroup tabGroup in this.MdiManager.TabGroups)
			{
				for (int i = tabGroup.Tabs.Count - 1; i >= 0; i--)
				{
					MdiTab currentTab = tabGroup.Tabs[i];
					// Matching is by exact caption, so a "Workflow Heftung" tab does not get the
					// filter here.
					if (currentTab.Form.Text == "Heftung")
					{
						((Dralalio.Viewer.Controls.DocViewerCtrl.DocViewerBase)((HeftViewWnd)currentTab.Form).ucHeftungsViewer1).StandardViewFilter=Filter;
					}
				}
			}

		}
		/// <summary>
		///  ordnet die geöffenten Heftungsfenster in die TabsGruppe+
		///  mit einen key 'heftgroup` ein wenn sie sich schon eingebettet sind
		///  werden sie hier alle in ein einzige Tabelle+Gruppe verschoben
		/// </summary>
		public void RepositionStaplingEntrys(Orientation oTabs)
		{
			if(this.MdiManager==null)
				throw new Exception("MdiManager nicht Initialisiert.");

			MdiManager.BeginUpdate();
			int a=this.MdiManager.TabGroups.Count;

			MdiTabGroup newgroup=null;
			bool bFirst=true;
			// Copies the groups into a fixed array, because MoveToNewGroup adds a group to the
			// live collection while this loop runs.
			MdiTabGroup[] groups = new MdiTabGroup[this.MdiManager.TabGroups.Count];
			for (int g = 0; g < groups.Length; g++)
				groups[g] = this.MdiManager.TabGroups[g];
			foreach (MdiTabGroup tabGroup in groups)
			{
				// Counting down keeps the remaining indices valid as moved tabs leave this group.
				for (int i = tabGroup.Tabs.Count - 1; i >= 0; i--)
				{
					MdiTab currentTab = tabGroup.Tabs[i];
					if (currentTab.Form.Text == "Heftung"
						|| currentTab.Form.Text == "Workflow Heftung")
					{
						// With three matching tabs, the first creates the new group after group 0
						// in the orientation oTabs, and the other two join it. With none, no group
						// is created.
						if(bFirst)
						{
							//neue Gruppe erstellen
							bFirst=false;
							newgroup=currentTab.MoveToNewGroup(this.MdiManager.TabGroups[0],Infragistics.Win.RelativePosition.After, oTabs);
							newgroup.Key="heftgroup";
						}
						else
						{
							currentTab.MoveToGroup(newgroup);
						}
					}
				}
			}
			MdiManager.EndUpdate();
		}

		/// <summary>
		/// Compares by form reference and returns the group of the matching tab, or null.
		/// </summary>
		public MdiTabGroup GetTabGroupFromForm(Form form)
		{
			MdiManager.BeginUpdate();
			int a=this.MdiManager.TabGroups.Count;

			MdiTabGroupsCollection all=this.MdiManager.TabGroups;
			MdiTabGroup ret=null;
			foreach (MdiTabGroup tabGroup in all)
			{
				for (int i = tabGroup.Tabs.Count - 1; i >= 0; i--)
				{
					if (tabGroup.Tabs[i].Form == form)
					{
						ret = tabGroup;
						break;
					}
				}
			}
			MdiManager.EndUpdate();
			return ret;
		}

		/// <summary>
		/// Setzen einen neuen Bitonal im alle geöfnnete HeftView's
		/// </summary>
		public void SetAllCompoundBitonalFilter(Dralalio.Common.Bitonal _filter)
		{
			if(this.MdiManager==null)
				throw new Exception("MdiManager nicht Initialisiert.");

			int a=this.MdiManager.TabGroups.Count;
			foreach (MdiTabGroup tabGroup in this.MdiManager.TabGroups)
			{
				for (int i = tabGroup.Tabs.Count - 1; i >= 0; i--)
				{
					MdiTab currentTab = tabGroup.Tabs[i];
					if (currentTab.Form.Text == "Heftung")
					{
						((Dralalio.Viewer.Controls.DocViewerCtrl.DocViewerBase)((HeftViewWnd)currentTab.Form).ucHeftungsViewer1).BitonalFilter=_filter;
					}
				}
			}

		}


		/// <summary>
		/// Same search as GetTabGroupFromForm, but returns the tab itself.
		/// </summary>
		public MdiTab GetMdiTabFromForm(Form form)
		{
			MdiManager.BeginUpdate();
			int a=this.MdiManager.TabGroups.Count;

			MdiTabGroupsCollection all=this.MdiManager.TabGroups;
			MdiTab ret=null;
			foreach (MdiTabGroup tabGroup in all)
			{
				for (int i = tabGroup.Tabs.Count - 1; i >= 0; i--)
				{
					MdiTab tab=tabGroup.Tabs[i];
					if (tab.Form == form)
					{
						ret = tab;
						break;
					}
				}
			}
			MdiManager.EndUpdate();
			return ret;

		}

		/// <summary>
		/// Returns the first group whose key equals sKey, such as "heftgroup". EndUpdate runs
		/// before either return.
		/// </summary>
		public MdiTabGroup GetGroupFromKey(string sKey)
		{
			MdiManager.BeginUpdate();
			int a=this.MdiManager.TabGroups.Count;
			foreach (MdiTabGroup tabGroup in this.MdiManager.TabGroups)
			{
				if(tabGroup.Key==sKey)
				{
					MdiManager.EndUpdate();
					return tabGroup;
				}
			}
			MdiManager.EndUpdate();
			return null;
		}
	}
}
