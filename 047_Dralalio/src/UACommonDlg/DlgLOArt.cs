/*
 * Shows three lists of storage locations (local, global and WCF) and lets the user add, edit and
 * delete them. The constructor builds a UALO_Art object for the given module, which supplies the
 * rows that fill each list and performs the deletes. Adding and editing go through child dialogs
 * that receive the same contexts and module; the list is changed only when a dialog returns OK.
 * Each list item's Tag holds the row's SYS_ID string, which edit and delete read back from the
 * selected item. Selection handlers turn the edit and delete buttons on or off depending on
 * whether anything is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using common_cs;
using Dralalio.Common;


namespace UACommonDlg
{
    public partial class DlgLOArt : Form
    {
        /// <summary>
        /// Data source for all three lists and target of every delete; it must exist before any
        /// Fill method runs, so the constructor creates it first.
        /// </summary>
        Dralalio.Common.UALO_Art lo_art = null;
        /// <summary>
        /// Replaced by the constructor argument and then passed to lo_art and to every child dialog
        /// this form opens.
        /// </summary>
        UniarchModul _modul = UniarchModul.Lagerort;
        private Dralalio.Context.CSystemContext _SystemContext;
        private Dralalio.Context.CUserContext _UserContext;

        public DlgLOArt(Dralalio.Context.CSystemContext systemContext, Dralalio.Context.CUserContext userContext ,UniarchModul modul)
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font overrides whatever font the designer
            // assigned.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _modul = modul;
            _SystemContext = systemContext;
            _UserContext = userContext;
            lo_art = new Dralalio.Common.UALO_Art(userContext, systemContext.Data.DBContext, _modul);

            // All three lists size their columns from lvLokal's width. For example, a width of 403
            // gives nWidth 400: Name 100 and Path 300 in the local and global lists, and Name 80,
            // host 160, port 40 and binding 120 in the WCF list.
            int nWidth = lvLokal.Width - 3;
            lvLokal.SubItemColumns.Clear();
            lvLokal.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            lvLokal.MainColumn.Text = "Name";
            lvLokal.MainColumn.Width = (int)((float)nWidth * 1.0 / 4.0);

            lvLokal.SubItemColumns.Add("Pfad des Lagerortes");
            lvLokal.SubItemColumns[0].Width = (int)((float)nWidth * 3.0 / 4.0);
            FillLocalView();


            lvGlobal.SubItemColumns.Clear();
            lvGlobal.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            lvGlobal.MainColumn.Text = "Name";
            lvGlobal.MainColumn.Width = (int)((float)nWidth * 1.0 / 4.0);

            lvGlobal.SubItemColumns.Add("Pfad des Lagerortes");
            lvGlobal.SubItemColumns[0].Width = (int)((float)nWidth * 3.0 / 4.0);
            FillGlobalView();

            lvWCF.SubItemColumns.Clear();
            lvWCF.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            lvWCF.MainColumn.Text = "Name";
            lvWCF.MainColumn.Width = (int)((float)nWidth * 2.0 / 10.0);

            lvWCF.SubItemColumns.Add("Rechnername / IP");
            lvWCF.SubItemColumns[0].Width = (int)((float)nWidth * 4.0 / 10.0);

            lvWCF.SubItemColumns.Add("Port");
            lvWCF.SubItemColumns[1].Width = (int)((float)nWidth * 1.0 / 10.0);

            lvWCF.SubItemColumns.Add("Binding");
            lvWCF.SubItemColumns[2].Width = (int)((float)nWidth * 3.0 / 10.0);

            FillWCFView();

            // Sorting is switched on only after the lists are filled, and the RefreshSort calls
            // below then apply the ascending order by name.
            lvLokal.MainColumn.AllowSorting = Infragistics.Win.DefaultableBoolean.True;
            lvLokal.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;

            lvGlobal.MainColumn.AllowSorting = Infragistics.Win.DefaultableBoolean.True;
            lvGlobal.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;

            lvWCF.MainColumn.AllowSorting = Infragistics.Win.DefaultableBoolean.True;
            lvWCF.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;

            lvLokal.Items.RefreshSort(true);
            lvGlobal.Items.RefreshSort(true);
            lvWCF.Items.RefreshSort(true);

            // Each Add*Entry call leaves its own item selected, so every list ends up pointing at
            // its last added row. Clearing the selection and choosing item 0 instead makes each
            // list start with its first sorted entry selected; an empty list stays unselected.
            lvLokal.SelectedItems.Clear();
            lvGlobal.SelectedItems.Clear();
            lvWCF.SelectedItems.Clear();

            if (lvLokal.Items.Count > 0)
                lvLokal.SelectedItems.Add(lvLokal.Items[0]);
            if (lvGlobal.Items.Count > 0)
                lvGlobal.SelectedItems.Add(lvGlobal.Items[0]);
            if (lvWCF.Items.Count > 0)
                lvWCF.SelectedItems.Add(lvWCF.Items[0]);
        }

        private void FillGlobalView()
        {
            lvGlobal.Items.Clear();

            // Each global row adds its SYS_ID, NAME and PATH as one list item, in the order the
            // collection yields them; the constructor sorts the list afterwards.
            foreach (Dralalio.DB.DsVerwaltung2.SYS_LO_ARTRow r in lo_art.GlobalRowCollection)
            {
                AddLocalGlobalEntry(r.SYS_ID, r.NAME, r.PATH, lvGlobal);
            }
        }

        private void FillLocalView()
        {
            lvLokal.Items.Clear();

            for (int i = 0; i < lo_art.LocalRowCollection.Count; i++)
            {
                AddLocalGlobalEntry(lo_art.LocalRowCollection[i].SYS_ID, lo_art.LocalRowCollection[i].NAME, lo_art.LocalRowCollection[i].PATH, lvLokal);
            }
        }

        private void FillWCFView()
        {
            lvWCF.Items.Clear();

            for (int i = 0; i < lo_art.WCFRowCollection.Count; i++)
            {
                // PORT and BINDING are passed as integers; AddWCFEntry turns them into display
                // text.
                AddWCFEntry(lo_art.WCFRowCollection[i].SYS_ID, lo_art.WCFRowCollection[i].NAME, lo_art.WCFRowCollection[i].IP, lo_art.WCFRowCollection[i].PORT, lo_art.WCFRowCollection[i].BINDING, lvWCF);

                
            }
        }

        #region Button Clicks WCF

        private void btnAddWCF_Click(object sender, EventArgs e)
        {
            // Started in ADD mode with no preset values, so every field shown in the new item
            // comes from the dialog's properties after it closes.
            DlgLOArt_WCF dlg = new DlgLOArt_WCF(_SystemContext, _UserContext, _modul, MODE.ADD);
            dlg.FormLabel = "WCF Lagerort hinzufügen";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                AddWCFEntry(dlg.Sys_id, dlg.LOName, dlg.Hostname, dlg.Port, dlg.Binding, lvWCF);
            }
        }

        private void btnEditWCF_Click(object sender, EventArgs e)
        {
            EditWCF();
        }

        private void btnDelWCF_Click(object sender, EventArgs e)
        {
            // The ID passed to DeleteWCF is the Tag of the first selected item. A return of -1 is
            // reported to the user as a database error.
            lo_art.Refresh(LO_ART_TYP.WCF);
            if (lo_art.DeleteWCF((string)lvWCF.SelectedItems[0].Tag) == -1)
            {
                MessageBox.Show("Fehler beim Löschen des Datensatzes.", "Datenbank", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            
            lo_art.Refresh(LO_ART_TYP.WCF); //Erzwingen der Aktualisierung des LO Parameterzustandes wg. Lagerortabfrage bei Stornooption.
            lvWCF.Items.RemoveAt(lvWCF.SelectedItems[0].Index);
        }

        #endregion

        #region Button Klicks Global
        /// <summary>
        /// RefreshSort runs whether or not the dialog returned OK.
        /// </summary>
        private void btnAddGlobal_Click(object sender, EventArgs e)
        {
            DlgLOArt_LocalGlobal dlg = new DlgLOArt_LocalGlobal(_SystemContext, _UserContext, _modul, LO_ART_TYP.GLOBAL, MODE.ADD);
            dlg.FormLabel = "Dateisystem Lagerort hinzufügen";
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                AddLocalGlobalEntry(dlg.Sys_id, dlg.Lagerortname, dlg.LocalPath, lvGlobal);
            }
            lvGlobal.Items.RefreshSort(true);
        }

        private void btnEditGlobal_Click(object sender, EventArgs e)
        {
            EditGlobal();
        }

        /// <summary>
        /// Same refresh, delete and remove sequence as the WCF delete, with a re-sort at the end.
        /// </summary>
        private void btnDelGlobal_Click(object sender, EventArgs e)
        {
            lo_art.Refresh(LO_ART_TYP.GLOBAL);
            if (lo_art.DeleteGlobal((string)lvGlobal.SelectedItems[0].Tag) == -1)
            {
                MessageBox.Show("Fehler beim Löschen des Datensatzes.", "Datenbank", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            
            lo_art.Refresh(LO_ART_TYP.GLOBAL); //Erzwingen der Aktualisierung des LO Parameterzustandes wg. Lagerortabfrage bei Stornooption.
            lvGlobal.Items.RemoveAt(lvGlobal.SelectedItems[0].Index);
            lvGlobal.Items.RefreshSort(true);
        }

        #endregion

        #region Button Klicks Lokal

        /// <summary>
        /// Identical to the global add except for the LOCAL type, the target list and the dialog
        /// caption.
        /// </summary>
        private void btnAddLokal_Click(object sender, EventArgs e)
        {
            DlgLOArt_LocalGlobal dlg = new DlgLOArt_LocalGlobal(_SystemContext, _UserContext, _modul,LO_ART_TYP.LOCAL, MODE.ADD);
            dlg.FormLabel = "Lokalen Lagerort hinzufügen";
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                AddLocalGlobalEntry(dlg.Sys_id, dlg.Lagerortname, dlg.LocalPath, lvLokal);
            }
            lvLokal.Items.RefreshSort(true);
        }

        private void btnEditLokal_Click(object sender, EventArgs e)
        {
            EditLocal();
        }

        private void btnDelLokal_Click(object sender, EventArgs e)
        {
            lo_art.Refresh(LO_ART_TYP.LOCAL);
            if (lo_art.DeleteLocal((string)lvLokal.SelectedItems[0].Tag) == -1)
            {
                MessageBox.Show("Fehler beim Löschen des Datensatzes.", "Datenbank", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            
            lo_art.Refresh(LO_ART_TYP.LOCAL); //Erzwingen der Aktualisierung des LO Parameterzustandes wg. Lagerortabfrage bei Stornooption.
            lvLokal.Items.RemoveAt(lvLokal.SelectedItems[0].Index);
        }

        #endregion

        /// <summary>
        /// Builds a row with the name as the main text and the path as sub-item 0, then stores the
        /// ID in Tag. EditGlobal and EditLocal read the row back from exactly these positions, so
        /// the layout here and there must match. The new item becomes the only selection.
        /// </summary>
        private void AddLocalGlobalEntry(string ID,string strName, string strPath, UltraListView listView)
        {
            UltraListViewItem item = new UltraListViewItem(strName, new UltraListViewSubItem[] { new UltraListViewSubItem(strPath) });
            item.Tag = ID;
            listView.Items.AddRange(new UltraListViewItem[] { item });
            listView.SelectedItems.Clear();
            listView.SelectedItems.Add(item);
        }


        /// <summary>
        /// Sub-items hold, in order, host, port text and binding. The binding integer is turned
        /// into a WCF_BINDING value through Enum.Parse on its decimal string, so the list shows the
        /// enum member's name. EditWCF reads port and binding back from positions 1 and 2.
        /// </summary>
        private void AddWCFEntry(string ID,string strName, string strHostname, int nPort, int nBinding, UltraListView listView)
        {
            UltraListViewItem item = new UltraListViewItem(strName,
                new UltraListViewSubItem[] { new UltraListViewSubItem(strHostname), new UltraListViewSubItem(nPort.ToString()), new UltraListViewSubItem(Enum.Parse(typeof(Dralalio.Common.WCF_BINDING), nBinding.ToString())) });
            item.Tag = ID;
            listView.Items.AddRange(new UltraListViewItem[] { item });
            listView.SelectedItems.Clear();
            listView.SelectedItems.Add(item);
        }

        /// <summary>
        /// The double-click and the edit button both run EditGlobal, so both act on the first
        /// selected item.
        /// </summary>
        private void lvGlobal_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            EditGlobal();
        }

        /// <summary>
        /// Fills the dialog from the selected item: Text becomes the name, sub-item 0 the path, and
        /// Tag the SYS_ID. On OK the old item is replaced by a newly built one instead of being
        /// changed in place, and the list is re-sorted so the new name lands in its correct
        /// position.
        /// </summary>
        private void EditGlobal()
        {
            DlgLOArt_LocalGlobal dlg = new DlgLOArt_LocalGlobal(_SystemContext, _UserContext, _modul,LO_ART_TYP.GLOBAL, MODE.EDIT);
            dlg.Lagerortname = lvGlobal.SelectedItems[0].Text;
            dlg.LocalPath = lvGlobal.SelectedItems[0].SubItems[0].Text;
            dlg.ButtonText = "Bearbeiten";
            dlg.FormLabel = "Globalen Lagerort bearbeiten";
            dlg.Sys_id = (string)lvGlobal.SelectedItems[0].Tag;

            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                UltraListViewItem item = new UltraListViewItem(dlg.Lagerortname, new UltraListViewSubItem[] { new UltraListViewSubItem(dlg.LocalPath) });
                item.Tag = dlg.Sys_id;
                // The old item is removed before the new one is added, so the list keeps a single
                // entry for this SYS_ID.
                lvGlobal.Items.RemoveAt(lvGlobal.SelectedItems[0].Index);
                lvGlobal.Items.Add(item);
                lvGlobal.Items.RefreshSort(true);
                lvGlobal.SelectedItems.Add(item);
            }
        }


        private void lvLokal_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            EditLocal();
        }

        /// <summary>
        /// Follows the same steps as EditGlobal, but works on the local list with the LOCAL type.
        /// </summary>
        private void EditLocal()
        {
            DlgLOArt_LocalGlobal dlg = new DlgLOArt_LocalGlobal(_SystemContext, _UserContext, _modul,LO_ART_TYP.LOCAL, MODE.EDIT);
            dlg.Lagerortname = lvLokal.SelectedItems[0].Text;
            dlg.LocalPath = lvLokal.SelectedItems[0].SubItems[0].Text;
            dlg.ButtonText = "Bearbeiten";
            dlg.FormLabel = "Lokaler Lagerort bearbeiten";
            dlg.Sys_id = (string)lvLokal.SelectedItems[0].Tag;
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                UltraListViewItem item = new UltraListViewItem(dlg.Lagerortname, new UltraListViewSubItem[] { new UltraListViewSubItem(dlg.LocalPath) });
                item.Tag = dlg.Sys_id;
                lvLokal.Items.RemoveAt(lvLokal.SelectedItems[0].Index);
                lvLokal.Items.Add(item);

                // Control.Update repaints the list right away, before it is re-sorted and the new
                // item is selected.
                lvLokal.Update();

                lvLokal.Items.RefreshSort(true);
                lvLokal.SelectedItems.Add(item);
            }

        }

        /// <summary>
        /// This list uses the selection-changing event, whereas the other two use
        /// selection-changed. The buttons follow whether the selection carried in the event
        /// arguments is empty.
        /// </summary>
        private void lvLokal_ItemSelectionChanging(object sender, ItemSelectionChangingEventArgs e)
        {
            if (e.SelectedItems.Count > 0)
            {
                btnEditLokal.Enabled = true;
                btnDelLokal.Enabled = true;
            }
            else
            {
                btnEditLokal.Enabled = false;
                btnDelLokal.Enabled = false;
            }
        }

        /// <summary>
        /// Edit and delete stay enabled only while at least one global item is selected.
        /// </summary>
        private void lvGlobal_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            if (e.SelectedItems.Count > 0)
            {
                btnEditGlobal.Enabled = true;
                btnDelGlobal.Enabled = true;
            }
            else
            {
                btnEditGlobal.Enabled = false;
                btnDelGlobal.Enabled = false;
            }
        }

        private void lvWCF_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            EditWCF();
        }

        /// <summary>
        /// Preloads the dialog from the selected row. The port is parsed back from the text
        /// AddWCFEntry wrote, and the binding comes from sub-item 2's Value, an enum value, which
        /// Convert.ToInt32 turns back into its underlying integer.
        /// </summary>
        private void EditWCF()
        {
            DlgLOArt_WCF dlg = new DlgLOArt_WCF(_SystemContext, _UserContext, _modul, MODE.EDIT);
            dlg.FormLabel = "WCF Lagerort bearbeiten";
            dlg.LOName = lvWCF.SelectedItems[0].Text;
            dlg.Hostname = lvWCF.SelectedItems[0].SubItems[0].Text;
            dlg.Port = Convert.ToInt32( lvWCF.SelectedItems[0].SubItems[1].Text);
            dlg.Binding = Convert.ToInt32(lvWCF.SelectedItems[0].SubItems[2].Value);
            dlg.Sys_id = (string)lvWCF.SelectedItems[0].Tag;

            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // Builds the same three-sub-item layout as AddWCFEntry, so later edits can read
                // the row the same way.
                UltraListViewItem item = new UltraListViewItem(dlg.LOName,
                    new UltraListViewSubItem[] { new UltraListViewSubItem(dlg.Hostname), new UltraListViewSubItem(dlg.Port.ToString()), new UltraListViewSubItem(Enum.Parse(typeof(Dralalio.Common.WCF_BINDING), dlg.Binding.ToString())) });

                item.Tag = dlg.Sys_id;



                // As in the other edit methods, the old row is swapped for the new one, the list
                // is re-sorted, and the new row is selected.
                lvWCF.Items.RemoveAt(lvWCF.SelectedItems[0].Index);
                lvWCF.Items.Add(item);
                lvWCF.Items.RefreshSort(true);
                lvWCF.SelectedItems.Add(item);
            }
        }

        /// <summary>
        /// Mirrors the global handler for the WCF buttons: both are enabled only while at least one
        /// WCF item is selected.
        /// </summary>
        private void lvWCF_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            if (e.SelectedItems.Count > 0)
            {
                btnEditWCF.Enabled = true;
                btnDelWCF.Enabled = true;
            }
            else
            {
                btnEditWCF.Enabled = false;
                btnDelWCF.Enabled = false;
            }
       
        }
 

    }
}
