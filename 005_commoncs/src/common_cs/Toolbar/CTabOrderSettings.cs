/*
 * Turns the groups and tabs of a tabbed MDI manager into one text of records, each
 * "groupIndex,orientation,tabIndex,formTag;", and splits such a text back into its records. Only
 * tabs whose form carries a Tag are recorded, so the Tag is what identifies a window in the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Interfaces;
using Infragistics.Win.UltraWinTabbedMdi;
using System.Collections;

namespace common_cs.Toolbar
{
    /// <summary>
    /// Helfer für das Wiederherstellen der Anordnung der mdi Tabs (Group, Orientation, Index)
    /// </summary>
    public class CTabOrderSettings
    {
       
        static public string GetTabOrderString(MdiTabGroupsCollection tgCollection)
        {
            string sSettings = string.Empty;
            foreach (MdiTabGroup group in tgCollection)
            {
                sSettings += ListAllTabsInGroup(group);
            }
            return sSettings;
        }

        /// <summary>
        /// Lists the tabs of the direct child groups first, then the group's own tabs. For example,
        /// group 1 with orientation value 0 holding tab 2 whose form Tag is "X" yields "1,0,2,X;".
        /// </summary>
        static private string ListAllTabsInGroup(MdiTabGroup groupInGroup)
        {
            var strGroupList = new List<string>();
            foreach (MdiTabGroup g in groupInGroup.TabGroups)
            {
                foreach (MdiTab tab in g.Tabs)
                {
                    if (tab.Form.Tag != null)
                        strGroupList.Add(string.Format(@"{0},{1},{2},{3};", g.Index, (Int32)g.TabGroupOrientation, tab.Index, tab.Form.Tag.ToString()));
                }
            }

            foreach (MdiTab tab in groupInGroup.Tabs)
            {
                if (tab.Form.Tag != null)
                    strGroupList.Add(string.Format(@"{0},{1},{2},{3};", groupInGroup.Index, (Int32)groupInGroup.TabGroupOrientation, tab.Index, tab.Form.Tag.ToString()));
            }
            return string.Join("", strGroupList.ToArray());
        }


        //zugehöriges restorestring "0,1,1,OID01;0,1,0,OID02;0,0,0,OID03;1,1,0,OID04;"
        static public IEnumerable GetTabOrderItem(string sTabOrderString)
        {
            // This runs lazily on first enumeration, so a null string throws only then. Empty
            // pieces, such as the one after a trailing ';', are dropped, so "a;b;" gives "a" and
            // "b".
            var g = sTabOrderString.Split(';');
            foreach (string item in g)
            {
                if (!string.IsNullOrEmpty(item))
                    yield return item;
            }
        }

        static public bool RestoreTabs(string sTabOrderString, UltraTabbedMdiManager mdiManager)
        {
            return false;
        }
    }
}
