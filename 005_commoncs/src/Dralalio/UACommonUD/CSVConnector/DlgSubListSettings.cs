/*
 * Lets the user edit an ordered sub-list of items chosen from a larger set: reorder entries with
 * up/down, delete selected entries, and re-pick the whole sub-list through a separate factory
 * form. The list box shows only item names and is rebuilt from _SubSetItems by UpdateView after
 * every change, so list box index i always refers to _SubSetItems[i]. An item's svProperty view is
 * parented to this dialog while the item is in the sub-list, and handed back to the factory form
 * when the item is deleted. Selecting a name shows that item's view in the settings control.
 * Initialize, or the constructor that calls it, must run before the add button is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using common_cs.AppSettings.SubListSettings;

namespace Dralalio.UACommonUD.CSVConnector
{
    public partial class DlgSubListSettings : Form
    {
        private SubItemFactoryForm _SubItemFactoryForm;
        private List<SubItem> _SubSetItems;
        private List<SubItem> _SuperSetItems;

        public string ListCaption
        {
            get => this.ulListCaption.Text;
            set => this.ulListCaption.Text = value;
        }

        public string PropertyCaption
        {
            get => this.ulPropertyCaption.Text;
            set => this.ulPropertyCaption.Text = value;
        }

        public SubItemFactoryForm SubItemFactoryForm
        {
            get => this._SubItemFactoryForm;
            set => this._SubItemFactoryForm = value;
        }

        public List<SubItem> SubSetItems
        {
            get => this._SubSetItems;
            set
            {
                // The list must not be null. Each item's view is reparented here before the list
                // is stored, and the list box is refilled at once.
                foreach (SubItem si in value)
                {
                    si.svProperty.Parent = this;
                }
                this._SubSetItems = value;
                this.UpdateView();
            }
        }

        public List<SubItem> SuperSetItems
        {
            get => this._SuperSetItems;
            set => this._SuperSetItems = value;
        }



        /// <summary>
        /// Prozedur zum Initialisieren
        /// </summary>
        /// <param name="subSetItems">Volle Eigenschaften-Liste</param>
        /// <param name="superSetItems">Teil-Eigenschaften-Liste</param>
        /// <param name="factoryForm">Dialog zum Auswählen der Teil-Eigenschaften-Liste aus der vollen Eigenschaften-List</param>
        public void Initialize(List<SubItem> subSetItems, List<SubItem> superSetItems, SubItemFactoryForm factoryForm)
        {
            this._SubItemFactoryForm = factoryForm;
            // The factory form gets the full set first, so that its selection can later be matched
            // against it.
            this._SubItemFactoryForm.LoadSuperSetItems(superSetItems);
            this._SubSetItems = subSetItems;
            this._SuperSetItems = superSetItems;
            // Multi-selection is needed by the delete button. In this mode Swap reads
            // SelectedIndex, which is the first selected entry.
            this.listBox1.SelectionMode = SelectionMode.MultiExtended;
        }

        public DlgSubListSettings(List<SubItem> subSetItems, List<SubItem> superSetItems, SubItemFactoryForm factoryForm)
        {
            InitializeComponent();
            // Set after InitializeComponent so that it overrides the designer's font.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Initialize(subSetItems, superSetItems, factoryForm);
        }

        public DlgSubListSettings()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private void ubOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void ubCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }


        private void ubUp_Click(object sender, EventArgs e)
        {
            this.Swap(up: true);
        }

        private void Swap(bool up)
        {
            // This is -1 when nothing is selected, which makes Swap return early.
            int selectedIndex = this.listBox1.SelectedIndex;
            if (selectedIndex < 0)
                return;

            // For example, with entry 2 selected, up targets 1 and down targets 3.
            int swIndex = selectedIndex + (up ? -1 : +1);

            // && binds tighter than ||. With 4 entries and entry 3 selected, down targets 4, which
            // is not below the count, so nothing moves.
            if (up && swIndex >= 0 || (!up && this.listBox1.Items.Count > swIndex))
            {
                Swap(this._SubSetItems, selectedIndex, swIndex);
                this.UpdateView();
                // UpdateView clears the selection, so it is restored to make repeated clicks keep
                // moving the same item.
                this.listBox1.SelectedIndex = swIndex;
            }
        }

        private void ubDown_Click(object sender, EventArgs e)
        {
            this.Swap(up: false);
        }

        private void ubAdd_Click(object sender, EventArgs e)
        {
            // The current sub-list is passed so the factory form can show it as already selected.
            this._SubItemFactoryForm.SetSelectedSuperSetItems(this._SubSetItems);
            if (this._SubItemFactoryForm.ShowDialog() == DialogResult.OK)
            {
                List<SubItem> so = this._SubItemFactoryForm.GetSelectedSuperSetItems();
                List<SubItem> retained = new List<SubItem>();
                List<SubItem> removed = new List<SubItem>();
                for (int i = 0; i < this._SubSetItems.Count; i++)
                {
                    // Items are matched by name. retained collects the objects from the factory's
                    // result, while items whose name is absent from the result go to removed.
                    SubItem o = GetSubItem(this._SubSetItems[i].sName, so);
                    if (o != null) retained.Add(o);
                    else removed.Add(this._SubSetItems[i]);
                }
                for (int i = 0; i < removed.Count; i++)
                {
                    this.DeleteSubItem(removed[i]);
                }
                // Result items not found in retained by Contains (which uses Equals) are appended,
                // so surviving items keep their order and new ones follow.
                for (int i = 0; i < so.Count; i++)
                {
                    if (!retained.Contains(so[i]))
                        this.AddSubItem(so[i]);
                }
                for(int i = 0; i < this._SubSetItems.Count; i++)
                {
                    // Positions are renumbered 0 to n-1 to match the new list order.
                    this._SubSetItems[i].iTargetPos = i;
                }
                this.UpdateView();
            }
        }

        public void AddSubItem(SubItem si)
        {
            si.svProperty.Parent = this;
            this._SubSetItems.Add(si);
        }

        public void DeleteSubItem(SubItem si)
        {
            // The view goes back to the factory form, so it is no longer owned by this dialog.
            si.svProperty.Parent = this.SubItemFactoryForm;
            this._SubSetItems.Remove(si);
        }

        private void UpdateView()
        {
            this.listBox1.Items.Clear();
            foreach (SubItem si in this._SubSetItems)
            {
                this.listBox1.Items.Add(si.sName);
            }
        }

        private void ubDelete_Click(object sender, EventArgs e)
        {
            List<SubItem> subItems = new List<SubItem>();
            foreach (var o in this.listBox1.SelectedItems)
            {
                // IndexOf finds the first entry with that name, so duplicate names resolve to the
                // first match. Items are collected before deleting because deleting changes the
                // list.
                subItems.Add(this._SubSetItems[this.listBox1.Items.IndexOf(o)]);
            }
            foreach (SubItem si in subItems)
            {
                this.DeleteSubItem(si);
            }
            this.UpdateView();
        }

        public static SubItem GetSubItem(string item, List<SubItem> items)
        {
            // Returns the first item whose name is exactly equal (case-sensitive), or null if
            // there is none.
            return items.Find(o => o.sName == item);
        }

        private static void Swap(IList<SubItem> list, int indexA, int indexB)
        {
            SubItem tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }

        private void DlgSubListSettings_Load(object sender, EventArgs e)
        {
            // Initialize does not refresh the list box, so it is filled here.
            this.UpdateView();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, the cast yields null and no item is found.
            SubItem si = GetSubItem((string)this.listBox1.SelectedItem, this._SubSetItems);
            if (si == null)
                return;
            if (this.appSettingsCtrl1.MainSettingView != null)
            {
                // The previously shown view is reparented to this dialog before it is replaced.
                this.appSettingsCtrl1.MainSettingView.Parent = this;
            }
            this.appSettingsCtrl1.MainSettingView = si.svProperty;
            this.appSettingsCtrl1.Refresh();
        }


    }
}
