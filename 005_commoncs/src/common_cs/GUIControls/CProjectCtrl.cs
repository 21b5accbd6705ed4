/*
 * A project picker built from a combo box and a button. The combo is bound to the Projekte table
 * of a DsControlTables set, which is filled over ODBC from the PROJEKTE table. The button opens
 * DlgProjekte for a fuller choice. Loading the control and closing the dialog both refill the
 * table through InitProjekteDatatable. Loading needs the system context given to the second
 * constructor, so with the parameterless constructor nothing is loaded. The combo shows and stores
 * the same "[number] - name" text, so a choice made in the dialog is applied by setting that text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using System.Data.Odbc;
using Dralalio.Context;
using Dralalio.DB;

namespace common_cs.GUIControls
{

    public class CProjectCtrl : UltraComboWhithButtonAndLabel
    {
        /// <summary>
        /// Stays null with the parameterless constructor; every data access checks it first.
        /// </summary>
        CSystemContext _systemContext = null;

        private System.ComponentModel.IContainer components;
        private Dralalio.DB.DsControlTables dsControlTables1;

        #region ctor
        public CProjectCtrl() 
        {
            InitializeComponent();
            this.LabelText = this.Name;
        }
        public CProjectCtrl(CSystemContext sysContext)
        {
            InitializeComponent();
            this.LabelText = this.Name;
            this._systemContext = sysContext;
        }
        #endregion

        #region overwrite methods
        internal override void OnButtonClick()
        {
            base.OnButtonClick();

            if (_systemContext == null) return;

            // Saved before the dialog so a cancelled choice can restore it after the refill.
            string oldTxt = this.uCombo.Text;

            DlgProjekte dlgProjekte = new DlgProjekte(_systemContext.Data.DBContext.ConnStrUD);
            DialogResult res = dlgProjekte.ShowDialog();
			// Refilled whatever the result, so the list matches the database after the dialog
			// closes.
			InitProjekteDatatable();

            if (res == DialogResult.OK)
            {
                // Uses the same form as Nr_Beschr, the combo's display and value member; e.g. key
                // 17 and value "Bau" give "[17] - Bau".
                string selValue = string.Format("[{0}] - {1}", dlgProjekte.SelectedProjectKVP.Key.ToString(), dlgProjekte.SelectedProjectKVP.Value);
                this.uCombo.Text = selValue;
            }
            else
            {
                this.uCombo.Text = oldTxt;
            }
        }
        #endregion

        #region events
        private void CProjectCtrl_Load(object sender, EventArgs e)
        {
            InitProjekteDatatable();
        }

        private void uCombo_TextChanged(object sender, EventArgs e)
        {
        }

        private void uCombo_ValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region public interface

        #endregion

        #region implementation

        private void InitProjekteDatatable()
        {
            if (_systemContext == null) return;

            // Cleared first so each refill replaces the rows instead of appending to them.
            this.dsControlTables1.Projekte.Clear();
            OdbcConnection cn = null;
            OdbcCommand cm = null;
            OdbcDataReader rd = null;
            try
            {
                cn = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD);
                cm = new OdbcCommand("Select PROJECT_ID,NUMMER,BEZEICHNUNG,STATUS,CHECK1,CHECK2,BESCHREIBUNG from PROJEKTE order by NUMMER", cn);
                cn.Open();
                rd = cm.ExecuteReader();
                // A blank first row gives an empty choice at the top of the list.
                DsControlTables.ProjekteRow newRow = this.dsControlTables1.Projekte.NewProjekteRow();
                newRow.Bezeichnung = " ";
                newRow.Nr = " ";
                newRow.Nr_Beschr = "";
                this.dsControlTables1.Projekte.AddProjekteRow(newRow);
                while (rd.Read())
                {
                    newRow = this.dsControlTables1.Projekte.NewProjekteRow();

                    string sPrjNr = rd["NUMMER"].ToString();
                    string sPrjBez = rd["BEZEICHNUNG"].ToString();

                    newRow.Nr_Beschr = string.Format("[{0}] - {1}", sPrjNr, sPrjBez);
                    newRow.Nr = sPrjNr;
                    newRow.Bezeichnung = sPrjBez;

                    this.dsControlTables1.Projekte.AddProjekteRow(newRow);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown, not rethrown; rows read before the failure stay in the list.
                MessageBox.Show(this, ex.Message, this.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Each may still be null if the failure came before it was created.
                if (rd != null) { rd.Close(); rd.Dispose(); }
                if (cm != null) { cm.Cancel(); cm.Dispose(); }
                if (cn != null) { cn.Close(); cn.Dispose(); }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Projekte", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr_Beschr");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			this.dsControlTables1 = new Dralalio.DB.DsControlTables();
			((System.ComponentModel.ISupportInitialize)(this.uCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsControlTables1)).BeginInit();
			this.SuspendLayout();

			this.dsControlTables1.DataSetName = "DsControlTables";
			this.dsControlTables1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// uLabel
			// 
			this.uLabel.Size = new System.Drawing.Size(268, 14);
			// 
			// uButton
			// 
			this.uButton.Location = new System.Drawing.Point(252, 20);
			// 
			// uCombo
			// 
			this.uCombo.AllowNull = Infragistics.Win.DefaultableBoolean.False;
			this.uCombo.DataMember = "Projekte";
			this.uCombo.DataSource = this.dsControlTables1;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.uCombo.DisplayLayout.Appearance = appearance1;
			this.uCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 2;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn1.MinWidth = 5;
			ultraGridColumn1.Width = 5;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridColumn2.Width = 45;
			ultraGridColumn3.Header.VisiblePosition = 1;
			ultraGridColumn3.Width = 197;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
			ultraGridBand1.GroupHeadersVisible = false;
			this.uCombo.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.uCombo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.uCombo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.uCombo.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.uCombo.DisplayLayout.MaxColScrollRegions = 1;
			this.uCombo.DisplayLayout.MaxRowScrollRegions = 1;
			appearance2.BackColor = System.Drawing.SystemColors.Window;
			appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.uCombo.DisplayLayout.Override.ActiveCellAppearance = appearance2;
			appearance3.BackColor = System.Drawing.SystemColors.Highlight;
			appearance3.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.uCombo.DisplayLayout.Override.ActiveRowAppearance = appearance3;
			this.uCombo.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
			this.uCombo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.uCombo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance4.BackColor = System.Drawing.SystemColors.Window;
			this.uCombo.DisplayLayout.Override.CardAreaAppearance = appearance4;
			appearance5.BorderColor = System.Drawing.Color.Silver;
			appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.uCombo.DisplayLayout.Override.CellAppearance = appearance5;
			this.uCombo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.uCombo.DisplayLayout.Override.CellPadding = 0;
			appearance6.BackColor = System.Drawing.SystemColors.Control;
			appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance6.BorderColor = System.Drawing.SystemColors.Window;
			this.uCombo.DisplayLayout.Override.GroupByRowAppearance = appearance6;
			appearance7.TextHAlignAsString = "Left";
			this.uCombo.DisplayLayout.Override.HeaderAppearance = appearance7;
			this.uCombo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.uCombo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance8.BackColor = System.Drawing.SystemColors.Window;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			this.uCombo.DisplayLayout.Override.RowAppearance = appearance8;
			this.uCombo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance9.BackColor = System.Drawing.SystemColors.ControlLight;
			this.uCombo.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
			this.uCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.uCombo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.uCombo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.uCombo.DisplayMember = "Nr_Beschr";
			this.uCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.uCombo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uCombo.LimitToList = true;
			this.uCombo.Size = new System.Drawing.Size(250, 24);
			this.uCombo.ValueMember = "Nr_Beschr";
			this.uCombo.ValueChanged += new System.EventHandler(this.uCombo_ValueChanged);
			this.uCombo.TextChanged += new System.EventHandler(this.uCombo_TextChanged);
			// 
			// CProjectCtrl
			// 
			this.Name = "CProjectCtrl";
			this.Size = new System.Drawing.Size(275, 44);
			this.Load += new System.EventHandler(this.CProjectCtrl_Load);
			((System.ComponentModel.ISupportInitialize)(this.uCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsControlTables1)).EndInit();
			this.ResumeLayout(false);

        }
    }
}
