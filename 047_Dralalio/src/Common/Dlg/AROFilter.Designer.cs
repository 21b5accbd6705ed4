using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Text.RegularExpressions;

using Dralalio;
using Dralalio.Common;


namespace Dralalio.Common.Dlg
{
	
	public class AROFilter : Form 
	{
        #region "Konstanten"
        public static string ARO_NULL_STRING = "Auswahl...";
        #endregion


        #region "Properties"

        public string SelectedAro
        {
            get { return m_SelectedAro; }
        }

        public Dictionary<string, string> DictFoderFullNames
        {
            set { m_dictFoderFullNames = value; }
        }
        #endregion

        #region "Members"
        private Dictionary<string, string> m_dictFoderFullNames = new Dictionary<string, string>();
        private string m_SelectedAro = "";
        #endregion

        #region "CTOR"
        public AROFilter()
		{
			//
			// Required By Win Form Designer
			//
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}
        #endregion


        #region "Events"
        private void AROFilter_Load(object sender, EventArgs e)
        {
            buildListViewWithDictionary(m_dictFoderFullNames);
        }

        private void buildListViewWithDictionary(Dictionary<string, string> dictSource)
        {
            if (m_dictFoderFullNames != null && m_dictFoderFullNames.Count > 0)
            {
                this.ulvAROBeschr.BeginUpdate();
                this.ulvAROBeschr.Items.Clear();
                foreach (KeyValuePair<string, string> item in dictSource)
                {
                    string[] aROSplit = item.Value.Split(':');
                    Infragistics.Win.UltraWinListView.UltraListViewItem uLvItem = new Infragistics.Win.UltraWinListView.UltraListViewItem(item.Key);
                    this.ulvAROBeschr.Items.Add(uLvItem);
                    uLvItem.Value = aROSplit[0];
                    uLvItem.SubItems[this.ulvAROBeschr.SubItemColumns["Regal"]].Value = aROSplit[1];
                    uLvItem.SubItems[this.ulvAROBeschr.SubItemColumns["Ordner"]].Value = aROSplit[2];
                }
                if (this.ulvAROBeschr.Items.Count > 0)
                {
                    this.ulvAROBeschr.Items[0].Activate();
                    this.ulvAROBeschr.Items[0].Activate();
                    this.ulvAROBeschr.SelectedItems.Add(this.ulvAROBeschr.Items[0], true);
                }
                this.ulvAROBeschr.EndUpdate();
            }
        }

        private void ubtnAccept_Click(object sender, EventArgs e)
        {
            runSelect();
        }

        private void runSelect()
        {
            if (this.ulvAROBeschr.SelectedItems.Count > 0)
            {
                m_SelectedAro = ulvAROBeschr.SelectedItems[0].Key;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                if (this.ulvAROBeschr.Items.Count > 0)
                    MessageBox.Show("Bitte wählen Sie ein Archiv aus.", Application.ProductName);
                else
                {
                    m_SelectedAro = "";
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }
        private void uteFilter_ValueChanged(object sender, EventArgs e)
        {
            string strFilter = "";
            Regex regReplace = new Regex(@"[\W]*");
            strFilter = regReplace.Replace(this.uteFilter.Text, "");
            bool boolRex = true;
            Regex regEx = null;
            try
            {
                regEx = new Regex(this.uteFilter.Text, RegexOptions.IgnoreCase);
            }
            catch (Exception)
            {
                boolRex = false;
            }

            Dictionary<string, string> dictSelectedROs = new Dictionary<string, string>();
            if (this.uteFilter.Text.Length > 0 & boolRex)
            {
                foreach (KeyValuePair<string, string> item in m_dictFoderFullNames)
                {
                    if (regEx.IsMatch(item.Value))
                    {
                        dictSelectedROs.Add(item.Key, item.Value);
                    }
                }
                buildListViewWithDictionary(dictSelectedROs);
            }
            else
            {
                if (this.uteFilter.Text.Length == 0)
                    buildListViewWithDictionary(m_dictFoderFullNames);
            }
        }

        private void ulvAROBeschr_ItemDoubleClick(object sender, Infragistics.Win.UltraWinListView.ItemDoubleClickEventArgs e)
        {
            runSelect();
        }

        private void ulvAROBeschr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                runSelect();
            }
        }

        private void uteFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                runSelect();
            }
            if (e.KeyData == Keys.Down)
            {
                if (ulvAROBeschr.CanFocus)
                {
                    ulvAROBeschr.Focus();
                    if (this.ulvAROBeschr.Items.Count > 0 &&
                        this.ulvAROBeschr.SelectedItems.Count == 1 &&
                        this.ulvAROBeschr.SelectedItems[0].Index < (this.ulvAROBeschr.Items.Count - 1))
                    {
                        int index = this.ulvAROBeschr.SelectedItems[0].Index;
                        this.ulvAROBeschr.SelectedItems.Clear();
                        this.ulvAROBeschr.SelectedItems.Add(ulvAROBeschr.Items[index + 1]);
                        this.ulvAROBeschr.ActiveItem = this.ulvAROBeschr.Items[index + 1];
                    }
                }
            }
            if (e.KeyData == Keys.Up)
            {
                if (ulvAROBeschr.CanFocus)
                {
                    ulvAROBeschr.Focus();
                    if (this.ulvAROBeschr.Items.Count > 1 &&
                        this.ulvAROBeschr.SelectedItems.Count == 1 &&
                        this.ulvAROBeschr.SelectedItems[0].Index > 0)
                    {
                        int index = this.ulvAROBeschr.SelectedItems[0].Index;
                        this.ulvAROBeschr.SelectedItems.Clear();
                        this.ulvAROBeschr.SelectedItems.Add(ulvAROBeschr.Items[index - 1]);
                        this.ulvAROBeschr.ActiveItem = this.ulvAROBeschr.Items[index - 1];
                    }
                }
            }
        }
        #endregion

        #region Windows-Code

        private Infragistics.Win.UltraWinListView.UltraListView ulvAROBeschr;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteFilter;
        private Infragistics.Win.Misc.UltraButton ubtnAccept;
        private Infragistics.Win.Misc.UltraLabel ulFilter;
        private System.Windows.Forms.Panel AROFilter_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _AROFilter_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _AROFilter_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _AROFilter_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _AROFilter_UltraFormManager_Dock_Area_Bottom;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the Code Editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ulvscAro = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Regal");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ulvscSignatur = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Ordner");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AROFilter));
            this.ulvAROBeschr = new Infragistics.Win.UltraWinListView.UltraListView();
            this.uteFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this.ulFilter = new Infragistics.Win.Misc.UltraLabel();
            this.AROFilter_Fill_Panel = new System.Windows.Forms.Panel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._AROFilter_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._AROFilter_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._AROFilter_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._AROFilter_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ulvAROBeschr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFilter)).BeginInit();
            this.AROFilter_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ulvAROBeschr
            // 
            this.ulvAROBeschr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            Appearance1.BackColor = System.Drawing.SystemColors.Highlight;
            Appearance1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ulvAROBeschr.ItemSettings.ActiveAppearance = Appearance1;
            this.ulvAROBeschr.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            Appearance2.BackColor = System.Drawing.SystemColors.Highlight;
            this.ulvAROBeschr.ItemSettings.SelectedAppearance = Appearance2;
            this.ulvAROBeschr.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.ulvAROBeschr.Location = new System.Drawing.Point(12, 12);
            this.ulvAROBeschr.MainColumn.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            this.ulvAROBeschr.MainColumn.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            this.ulvAROBeschr.MainColumn.Key = "Archiv";
            this.ulvAROBeschr.MainColumn.Width = 50;
            this.ulvAROBeschr.Name = "ulvAROBeschr";
            this.ulvAROBeschr.ShowGroups = false;
            this.ulvAROBeschr.Size = new System.Drawing.Size(507, 417);
            ulvscAro.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ulvscAro.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            ulvscAro.Key = "Regal";
            ulvscSignatur.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ulvscSignatur.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            ulvscSignatur.Key = "Ordner";
            this.ulvAROBeschr.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ulvscAro,
            ulvscSignatur});
            this.ulvAROBeschr.TabIndex = 1;
            this.ulvAROBeschr.Text = "ulvAROBeschr";
            this.ulvAROBeschr.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ulvAROBeschr.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.ulvAROBeschr.ViewSettingsDetails.FullRowSelect = true;
            this.ulvAROBeschr.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.ulvAROBeschr.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.ulvAROBeschr_ItemDoubleClick);
            this.ulvAROBeschr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ulvAROBeschr_KeyPress);
            // 
            // uteFilter
            // 
            this.uteFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uteFilter.Location = new System.Drawing.Point(525, 27);
            this.uteFilter.Name = "uteFilter";
            this.uteFilter.Size = new System.Drawing.Size(94, 21);
            this.uteFilter.TabIndex = 0;
            this.uteFilter.ValueChanged += new System.EventHandler(this.uteFilter_ValueChanged);
            this.uteFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uteFilter_KeyDown);
            // 
            // ubtnAccept
            // 
            this.ubtnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAccept.Location = new System.Drawing.Point(526, 405);
            this.ubtnAccept.Name = "ubtnAccept";
            this.ubtnAccept.Size = new System.Drawing.Size(94, 23);
            this.ubtnAccept.TabIndex = 2;
            this.ubtnAccept.Text = "Übernehmen";
            this.ubtnAccept.Click += new System.EventHandler(this.ubtnAccept_Click);
            // 
            // ulFilter
            // 
            this.ulFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ulFilter.Location = new System.Drawing.Point(526, 12);
            this.ulFilter.Name = "ulFilter";
            this.ulFilter.Size = new System.Drawing.Size(90, 13);
            this.ulFilter.TabIndex = 3;
            this.ulFilter.Text = "Filtern";
            // 
            // AROFilter_Fill_Panel
            // 
            this.AROFilter_Fill_Panel.Controls.Add(this.ulFilter);
            this.AROFilter_Fill_Panel.Controls.Add(this.ubtnAccept);
            this.AROFilter_Fill_Panel.Controls.Add(this.uteFilter);
            this.AROFilter_Fill_Panel.Controls.Add(this.ulvAROBeschr);
            this.AROFilter_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.AROFilter_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AROFilter_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            this.AROFilter_Fill_Panel.Name = "AROFilter_Fill_Panel";
            this.AROFilter_Fill_Panel.Size = new System.Drawing.Size(632, 441);
            this.AROFilter_Fill_Panel.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;

            // 
            // _AROFilter_UltraFormManager_Dock_Area_Left
            // 
            this._AROFilter_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AROFilter_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AROFilter_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._AROFilter_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AROFilter_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._AROFilter_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._AROFilter_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._AROFilter_UltraFormManager_Dock_Area_Left.Name = "_AROFilter_UltraFormManager_Dock_Area_Left";
            this._AROFilter_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 441);
            // 
            // _AROFilter_UltraFormManager_Dock_Area_Right
            // 
            this._AROFilter_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AROFilter_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AROFilter_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._AROFilter_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AROFilter_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._AROFilter_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._AROFilter_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(640, 31);
            this._AROFilter_UltraFormManager_Dock_Area_Right.Name = "_AROFilter_UltraFormManager_Dock_Area_Right";
            this._AROFilter_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 441);
            // 
            // _AROFilter_UltraFormManager_Dock_Area_Top
            // 
            this._AROFilter_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AROFilter_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AROFilter_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._AROFilter_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AROFilter_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._AROFilter_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._AROFilter_UltraFormManager_Dock_Area_Top.Name = "_AROFilter_UltraFormManager_Dock_Area_Top";
            this._AROFilter_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(648, 31);
            // 
            // _AROFilter_UltraFormManager_Dock_Area_Bottom
            // 
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 472);
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.Name = "_AROFilter_UltraFormManager_Dock_Area_Bottom";
            this._AROFilter_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(648, 8);
            // 
            // AROFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(648, 480);
            this.Controls.Add(this.AROFilter_Fill_Panel);
            this.Controls.Add(this._AROFilter_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._AROFilter_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._AROFilter_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._AROFilter_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "AROFilter";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ordner suchen";
            this.Load += new System.EventHandler(this.AROFilter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ulvAROBeschr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFilter)).EndInit();
            this.AROFilter_Fill_Panel.ResumeLayout(false);
            this.AROFilter_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
