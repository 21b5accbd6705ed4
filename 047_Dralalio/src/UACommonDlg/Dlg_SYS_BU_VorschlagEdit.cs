/*
 * A modal form that edits one SysBuVorschlagInfo record: booking key (BU), tax rate, contra
 * account with optional sub-number, two cost centres, text, kind (Art) and value. The caller
 * creates the form, calls Init with the external Fibu and client context, then optionally
 * EditVorschlag to load a record, shows it modally and, after OK, reads the edited copy back with
 * GetBuVorschlag. Leave handlers and search buttons fill the description labels, either through
 * the Fibu account lookup, a Kostenstellen lookup over a fresh ODBC connection, or the selection
 * dialogs. The tax rate travels as an integer in tenths of a percent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ExternalFibu;
using Microsoft.Win32;
using System.Data.Odbc;
using Dralalio.UACommon;
using UAManagement.Fibu;
using common_cs;
using UAManagement;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public class Dlg_SYS_BU_VorschlagEdit : System.Windows.Forms.Form
    {
        private common_cs.UAFormManager uaFormManager1;
        private IContainer components = null;
        /// <summary>
        /// Used for account descriptions and the search dialogs, and tested for CAddConnect when
        /// the BU field is left; it stays null until Init is called.
        /// </summary>
        private IExternFibu _ExternFibu = null;
        /// <summary>
        /// Supplies the tax rate list, the ODBC connection string and the client keys for
        /// cost-centre lookups; it must be set by Init before EditVorschlag or any lookup runs.
        /// </summary>
        private CMandantContext _mandantenContext = null;

        public Dlg_SYS_BU_VorschlagEdit()
        {
            InitializeComponent();
            // Applied after InitializeComponent so that this font replaces any font the designer
            // set.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        #region public

        /// <summary>
        /// Must run before EditVorschlag, because that method reads _ExternFibu and matches tax
        /// rates against the list that InitMwst loads here.
        /// </summary>
        public void Init(IExternFibu extFibu, CMandantContext mandantenContext)
        {
            _ExternFibu = extFibu;
            _mandantenContext = mandantenContext;

            cmbMWST.Visible = true;
            ulSteuer.Visible = true;
            ulSteuer.Text = "MWST";
            pMWST.Visible = true;

            InitMwst();

        }

        internal void EditVorschlag(SysBuVorschlagInfo info)
        {
            uteBU.Text = info.BU.ToString();
            uteKost1.Text = info.KOST1;
            uteKost2.Text = info.KOST2;
            uteText.Text = info.TEXT;

            // A sub-number greater than zero is appended after a dot, e.g. GKONTO 1200 and UKNR 3
            // give "1200.3"; GetBuVorschlag splits that same text back into GKONTO and UKNR.
            if (info.UKNR > 0)
            {
                uteGegenkonto.Text = $"{info.GKONTO}.{info.UKNR}";
            }
            else
            {
                uteGegenkonto.Text = info.GKONTO.ToString();
            }

            // Kinds are matched on the item's DataValue, which holds the enum's numeric value as a
            // string. If nothing matches, the current selection is kept. Selecting an item fires
            // ucmbArt_SelectedIndexChanged, which clears uteWert, so the Art must be set before
            // WERT is written below.
            for (int i = 0; i < ucmbArt.Items.Count; i++)
            {
                if ((ucmbArt.Items[i] as Infragistics.Win.ValueListItem).DataValue.ToString() == ((int)info.ART).ToString())
                {
                    ucmbArt.SelectedItem = ucmbArt.Items[i];
                    break;
                }
            }
          
            // Two decimals, e.g. 12.5 becomes "12,50" under a comma-decimal culture.
            uteWert.Text = info.WERT.ToString("F02");
            SetUltraLableTextEndToolTip(ulGKontoBez, _ExternFibu.Konten.GetSachkontoDescription(uteGegenkonto.Text));
            SetUltraLableTextEndToolTip(ulKost1Bez, GetKostenstellenDescription(uteKost1.Text, 1));
            SetUltraLableTextEndToolTip(ulKost2Bez, GetKostenstellenDescription(uteKost2.Text, 2));

           
            // -1 means no stored rate. Otherwise the rate is in tenths: 190 / 10.0 formatted "F1"
            // gives "19,0" under a comma-decimal culture and matches that list entry.
            if (info.STEUER_SATZ != -1)
            {             
                for (int mw = 0; mw < cmbMWST.Items.Count; mw++)
                {
                    if (cmbMWST.Items[mw].ToString() == ((info.STEUER_SATZ) / 10.0).ToString("F1"))
                    {
                        cmbMWST.SelectedItem = cmbMWST.Items[mw];
                        break;
                    }
                }                          
            }
            // If no list entry matched, the selection left by InitMwst (index 0) differs from the
            // stored rate. The selection is then cleared and the rate typed in as free text, e.g.
            // 55 shows as "5,5".
            if (info.STEUER_SATZ != -1)
            {
                if (cmbMWST.SelectedItem.ToString() != ((info.STEUER_SATZ) / 10.0).ToString("F1"))
                {
                    cmbMWST.SelectedIndex = -1;
                    cmbMWST.Text = ((info.STEUER_SATZ) / 10.0).ToString("F1");
                }
            }
        }

        /// <summary>
        /// Replaces the designer's items with the rate strings from the system context and
        /// preselects the first one.
        /// </summary>
        private void InitMwst()
        {
            cmbMWST.BeginUpdate();
            cmbMWST.Items.Clear();

            foreach (string str in _mandantenContext.Data.SystemContext.Data.MWST_LIST)
            {
                cmbMWST.Items.Add(str);
            }

            cmbMWST.EndUpdate();
            cmbMWST.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a new record from the current control values. Every numeric parse falls back to a
        /// fixed value instead of failing.
        /// </summary>
        internal SysBuVorschlagInfo GetBuVorschlag()
        {
            SysBuVorschlagInfo sbi = new SysBuVorschlagInfo();

            string wert = "";
            // An empty rate field is treated as zero percent.
            if (String.IsNullOrWhiteSpace(cmbMWST.Text))
            {
                wert = "0,00";
            }
            else
            {
                wert = cmbMWST.Text;
            }


            sbi.BU = CHelpers.ConvertINT32(uteBU.Text, 0);

            double val;
            // Parsing uses the current culture, and the rate is scaled back to tenths: "19,0"
            // becomes 19, then 190. Convert.ToInt32 rounds, so "7,25" gives 72 (round half to
            // even). Unparsable text stores 0.
            if (Double.TryParse(wert, out val))
            {
                val = val * 10;
                sbi.STEUER_SATZ = Convert.ToInt32(val);
            }
            else
            {
                sbi.STEUER_SATZ = 0;
            }

            int uknr = 0;
            long lnr = 0;
            // Receives the "account.subnumber" text written by EditVorschlag and the account
            // search.
            CHelpers.SplitGKonto(uteGegenkonto.Text, out lnr, out uknr);
            sbi.GKONTO = lnr;
            sbi.KOST1 = uteKost1.Text;
            sbi.KOST2 = uteKost2.Text;
            sbi.TEXT = uteText.Text;
            sbi.UKNR = uknr;

            // An empty or unparsable value gives 0. This is also the case for Restbetrag, where
            // the value field is hidden and cleared.
            sbi.WERT = Double.TryParse(uteWert.Text, out val) ? val : 0;

            // Standard ist die Art % Gesamtbetrag
            if(ucmbArt.SelectedItem != null && Enum.TryParse<SysBuVorschlagInfo.VorschlagsArt>((ucmbArt.SelectedItem as Infragistics.Win.ValueListItem).DataValue.ToString(), out SysBuVorschlagInfo.VorschlagsArt result))
                sbi.ART = result;
            else
            {
                // Without a valid kind, the record becomes percent with value 100, replacing
                // whatever value was typed.
                sbi.ART = SysBuVorschlagInfo.VorschlagsArt.PROZENT;
                sbi.WERT = 100;
            }
            return sbi;
        }


        #endregion

        #region Events

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Closes with OK only once a kind is chosen. Setting DialogResult ends the modal
            // ShowDialog.
            if(ucmbArt.SelectedItem == null)
            {
                MessageBox.Show("Bitte wählen Sie die Einstellung für Feld Art aus.", "Hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Opens the cost-centre picker for the first cost centre. On OK it copies both the key and
        /// its description, so no database lookup is needed here.
        /// </summary>
        private void butKost1_Click(object sender, System.EventArgs e)
        {
            DlgKostenStellen dlg = new DlgKostenStellen(_ExternFibu, _mandantenContext, _mandantenContext.Data.SystemContext, DlgKostenStellen.KostenstellenArt.KOST1);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                uteKost1.Text = dlg.KostenStelle;
                SetUltraLableTextEndToolTip(ulKost1Bez, dlg.StrBeschreibung);
            }
        }

        /// <summary>
        /// Sets only the label text.
        /// </summary>
        private void SetUltraLableTextEndToolTip(Infragistics.Win.Misc.UltraLabel ul, string sText)
        {
            ul.Text = sText;
        }

        private void butKost2_Click(object sender, System.EventArgs e)
        {
            DlgKostenStellen dlg = new DlgKostenStellen(_ExternFibu, _mandantenContext, _mandantenContext.Data.SystemContext, DlgKostenStellen.KostenstellenArt.KOST2);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                uteKost2.Text = dlg.KostenStelle;
                SetUltraLableTextEndToolTip(ulKost2Bez, dlg.StrBeschreibung);
            }
        }

        /// <summary>
        /// The search needs the external Fibu. An account number of zero or less from the dialog
        /// leaves the field unchanged. A sub-number greater than zero is appended after a dot,
        /// giving the same format as EditVorschlag.
        /// </summary>
        private void btnSearchGegenkonto_Click(object sender, System.EventArgs e)
        {
            if (_ExternFibu != null)
            {
                DlgSachkonten dlg = new DlgSachkonten(-1, _ExternFibu, _mandantenContext, _mandantenContext.Data.SystemContext);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (dlg.Nr > 0)
                    {
                        uteGegenkonto.Text = dlg.Nr.ToString();
                        if (dlg.UKNr > 0)
                        {
                            uteGegenkonto.Text += "." + dlg.UKNr.ToString();
                        }

                        SetUltraLableTextEndToolTip(ulGKontoBez, dlg.StrBeschreibung);
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Das Gegenkonto kann nicht bestimmt werden.", Application.ProductName, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// nArt selects the cost-centre level; callers pass 1 for KOST1 and 2 for KOST2. An empty
        /// key returns "" without opening a connection. Otherwise each call opens its own ODBC
        /// connection, which the using block closes. A null result or a result with an error both
        /// give "".
        /// </summary>
        private string GetKostenstellenDescription(string sKostenStelleID, int nArt)
        {
            if (String.IsNullOrEmpty(sKostenStelleID))
                return "";

            string sDescription = "";
            using (OdbcConnection conUD = new OdbcConnection(_mandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conUD.Open();

                StringResult sr = CKostenStelle.GetDescription(_mandantenContext.Data.MandantNr,
                    _mandantenContext.Data.Kanzlei, (int)_mandantenContext.Data.SystemContext.Data.Fibu, _mandantenContext.Data.GlbBetriebNr, sKostenStelleID, nArt, conUD);
                if (sr == null || sr.Error != null)
                    sDescription = "";
                else
                    sDescription = sr.Result;
                return sDescription;
            }
        }

        /// <summary>
        /// Leave handlers refresh the description label after manual entry, because typing in the
        /// field does not update it.
        /// </summary>
        private void edKost1_Leave(object sender, System.EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulKost1Bez, GetKostenstellenDescription(uteKost1.Text, 1));
        }

        private void edKost2_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulKost2Bez, GetKostenstellenDescription(uteKost2.Text, 2));
        }

        private void uteGegenkonto_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulGKontoBez, _ExternFibu.Konten.GetSachkontoDescription(uteGegenkonto.Text));
        }

        /// <summary>
        /// Applies only when the external Fibu is a CAddConnect. The BU text must equal an entry of
        /// STSL13b_LIST exactly. On a match the user is warned and the field is emptied, so the key
        /// cannot be saved with the proposal.
        /// </summary>
        private void uteBU_Leave(object sender, EventArgs e)
        {
            if(_ExternFibu is CAddConnect)
            {
                string gefunden = Array.Find(_mandantenContext.Data.SystemContext.Data.STSL13b_LIST, c => c == uteBU.Text);
                if(!string.IsNullOrWhiteSpace(gefunden))
                {
                    MessageBox.Show("Der angegebene Steuerschlüssel fällt unter Umsätze, \r\n" +
                                    "für die als Leistungsempfänger die Steuer nach § 13b Abs. 5 UStG geschuldet wird.\r\n\r\n" +
                                    "Diese Steuerschlüssel können nicht als Kontierungsvoschlag gespeichert werden.\r\n",
                                    "Steuerschlüssel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    uteBU.Text = "";
                }
            }
        }

        /// <summary>
        /// Any change of kind clears the value. Restbetrag (enum value 3) hides the value field and
        /// its label, and every other kind shows them again.
        /// </summary>
        private void ucmbArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ucmbArt.SelectedItem != null && (ucmbArt.SelectedItem as Infragistics.Win.ValueListItem).DataValue.ToString() == ((int)SysBuVorschlagInfo.VorschlagsArt.Restbetrag).ToString())
            {
                uteWert.Text = "";
                uteWert.Visible = false;
                ulWert.Visible = false;
            }
            else
            {
                uteWert.Text = "";
                uteWert.Visible = true;
                ulWert.Visible = true;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pSaveBut = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.uteText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pBU = new System.Windows.Forms.Panel();
            this.ulBU = new Infragistics.Win.Misc.UltraLabel();
            this.uteBU = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pMWST = new System.Windows.Forms.Panel();
            this.ulSteuer = new Infragistics.Win.Misc.UltraLabel();
            this.cmbMWST = new System.Windows.Forms.ComboBox();
            this.pGKonto = new System.Windows.Forms.Panel();
            this.ulGegenkonto = new Infragistics.Win.Misc.UltraLabel();
            this.uteGegenkonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulGKontoBez = new Infragistics.Win.Misc.UltraLabel();
            this.btnSearchGegenkonto = new System.Windows.Forms.Button();
            this.pKost1 = new System.Windows.Forms.Panel();
            this.ulKost1 = new Infragistics.Win.Misc.UltraLabel();
            this.uteKost1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butKost1 = new System.Windows.Forms.Button();
            this.ulKost1Bez = new Infragistics.Win.Misc.UltraLabel();
            this.pKost2 = new System.Windows.Forms.Panel();
            this.ulKost2 = new Infragistics.Win.Misc.UltraLabel();
            this.uteKost2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butKost2 = new System.Windows.Forms.Button();
            this.ulKost2Bez = new Infragistics.Win.Misc.UltraLabel();
            this.pArt = new System.Windows.Forms.Panel();
            this.ucmbArt = new System.Windows.Forms.ComboBox();
            this.ulArt = new Infragistics.Win.Misc.UltraLabel();
            this.pWert = new System.Windows.Forms.Panel();
            this.uteWert = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulWert = new Infragistics.Win.Misc.UltraLabel();
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pSaveBut.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteText)).BeginInit();
            this.pBU.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteBU)).BeginInit();
            this.pMWST.SuspendLayout();
            this.pGKonto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteGegenkonto)).BeginInit();
            this.pKost1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteKost1)).BeginInit();
            this.pKost2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteKost2)).BeginInit();
            this.pArt.SuspendLayout();
            this.pWert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteWert)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // Dlg_SYS_BU_VorschlagEdit_Fill_Panel
            // 
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.Controls.Add(this.tableLayoutPanel3);
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.Name = "Dlg_SYS_BU_VorschlagEdit_Fill_Panel";
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.Size = new System.Drawing.Size(259, 298);
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 126F));
            this.tableLayoutPanel3.Controls.Add(this.pSaveBut, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.panel6, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.pBU, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.pMWST, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.pGKonto, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.pKost1, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.pKost2, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.pArt, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.pWert, 1, 4);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 6;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(251, 286);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // pSaveBut
            // 
            this.tableLayoutPanel3.SetColumnSpan(this.pSaveBut, 2);
            this.pSaveBut.Controls.Add(this.btnCancel);
            this.pSaveBut.Controls.Add(this.btnOk);
            this.pSaveBut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pSaveBut.Location = new System.Drawing.Point(3, 239);
            this.pSaveBut.Name = "pSaveBut";
            this.pSaveBut.Size = new System.Drawing.Size(245, 44);
            this.pSaveBut.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(125, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(44, 11);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel6
            // 
            this.panel6.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.panel6, 2);
            this.panel6.Controls.Add(this.ultraLabel1);
            this.panel6.Controls.Add(this.uteText);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(2, 154);
            this.panel6.Margin = new System.Windows.Forms.Padding(2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(247, 41);
            this.panel6.TabIndex = 29;
            // 
            // ultraLabel1
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(2, 2);
            this.ultraLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(26, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Text";
            // 
            // uteText
            // 
            this.uteText.Location = new System.Drawing.Point(1, 20);
            this.uteText.Margin = new System.Windows.Forms.Padding(0);
            this.uteText.MaxLength = 255;
            this.uteText.Name = "uteText";
            this.uteText.Size = new System.Drawing.Size(241, 21);
            this.uteText.TabIndex = 1;
            this.uteText.Tag = "Text";
            // 
            // pBU
            // 
            this.pBU.AutoSize = true;
            this.pBU.Controls.Add(this.ulBU);
            this.pBU.Controls.Add(this.uteBU);
            this.pBU.Location = new System.Drawing.Point(0, 0);
            this.pBU.Margin = new System.Windows.Forms.Padding(0);
            this.pBU.Name = "pBU";
            this.pBU.Size = new System.Drawing.Size(116, 38);
            this.pBU.TabIndex = 24;
            // 
            // ulBU
            // 
            appearance2.TextHAlignAsString = "Left";
            this.ulBU.Appearance = appearance2;
            this.ulBU.Location = new System.Drawing.Point(3, 1);
            this.ulBU.Margin = new System.Windows.Forms.Padding(0);
            this.ulBU.Name = "ulBU";
            this.ulBU.Size = new System.Drawing.Size(113, 13);
            this.ulBU.TabIndex = 0;
            this.ulBU.Text = "BU";
            // 
            // uteBU
            // 
            this.uteBU.AutoSize = false;
            this.uteBU.Location = new System.Drawing.Point(3, 17);
            this.uteBU.Margin = new System.Windows.Forms.Padding(0);
            this.uteBU.MaxLength = 5;
            this.uteBU.Name = "uteBU";
            this.uteBU.Size = new System.Drawing.Size(113, 21);
            this.uteBU.TabIndex = 1;
            this.uteBU.Tag = "BU";
            this.uteBU.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteBU.Leave += new System.EventHandler(this.uteBU_Leave);
            // 
            // pMWST
            // 
            this.pMWST.AutoSize = true;
            this.pMWST.Controls.Add(this.ulSteuer);
            this.pMWST.Controls.Add(this.cmbMWST);
            this.pMWST.Location = new System.Drawing.Point(125, 0);
            this.pMWST.Margin = new System.Windows.Forms.Padding(0);
            this.pMWST.Name = "pMWST";
            this.pMWST.Size = new System.Drawing.Size(75, 38);
            this.pMWST.TabIndex = 25;
            // 
            // ulSteuer
            // 
            appearance3.TextHAlignAsString = "Left";
            this.ulSteuer.Appearance = appearance3;
            this.ulSteuer.Location = new System.Drawing.Point(7, 1);
            this.ulSteuer.Margin = new System.Windows.Forms.Padding(0);
            this.ulSteuer.Name = "ulSteuer";
            this.ulSteuer.Size = new System.Drawing.Size(68, 13);
            this.ulSteuer.TabIndex = 0;
            this.ulSteuer.Text = "Proz:";
            this.ulSteuer.Visible = false;
            // 
            // cmbMWST
            // 
            valueListItem5.DataValue = "0,0";
            valueListItem5.DisplayText = "0,0";
            valueListItem6.DataValue = "7,0";
            valueListItem6.DisplayText = "7,0";
            valueListItem7.DataValue = "10,7";
            valueListItem7.DisplayText = "10,7";
            valueListItem8.DataValue = "16,0";
            valueListItem8.DisplayText = "16,0";
            valueListItem9.DataValue = "19,0";
            valueListItem9.DisplayText = "19,0";
            valueListItem10.DataValue = "30,0";
            valueListItem10.DisplayText = "30,0";
            this.cmbMWST.Items.AddRange(new object[] {
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10});
            this.cmbMWST.Location = new System.Drawing.Point(5, 17);
            this.cmbMWST.Margin = new System.Windows.Forms.Padding(0);
            this.cmbMWST.Name = "cmbMWST";
            this.cmbMWST.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbMWST.Size = new System.Drawing.Size(68, 21);
            this.cmbMWST.TabIndex = 1;
            this.cmbMWST.Tag = "STEUERSATZ";
            this.cmbMWST.Visible = false;
            // 
            // pGKonto
            // 
            this.pGKonto.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.pGKonto, 2);
            this.pGKonto.Controls.Add(this.ulGegenkonto);
            this.pGKonto.Controls.Add(this.uteGegenkonto);
            this.pGKonto.Controls.Add(this.ulGKontoBez);
            this.pGKonto.Controls.Add(this.btnSearchGegenkonto);
            this.pGKonto.Location = new System.Drawing.Point(0, 38);
            this.pGKonto.Margin = new System.Windows.Forms.Padding(0);
            this.pGKonto.Name = "pGKonto";
            this.pGKonto.Size = new System.Drawing.Size(148, 54);
            this.pGKonto.TabIndex = 26;
            // 
            // ulGegenkonto
            // 
            appearance4.TextHAlignAsString = "Left";
            this.ulGegenkonto.Appearance = appearance4;
            this.ulGegenkonto.Location = new System.Drawing.Point(4, 3);
            this.ulGegenkonto.Margin = new System.Windows.Forms.Padding(0);
            this.ulGegenkonto.Name = "ulGegenkonto";
            this.ulGegenkonto.Size = new System.Drawing.Size(113, 14);
            this.ulGegenkonto.TabIndex = 0;
            this.ulGegenkonto.Text = "G.Konto:";
            // 
            // uteGegenkonto
            // 
            this.uteGegenkonto.AutoSize = false;
            this.uteGegenkonto.Location = new System.Drawing.Point(4, 20);
            this.uteGegenkonto.Margin = new System.Windows.Forms.Padding(0);
            this.uteGegenkonto.MaxLength = 35;
            this.uteGegenkonto.MinimumSize = new System.Drawing.Size(47, 21);
            this.uteGegenkonto.Name = "uteGegenkonto";
            this.uteGegenkonto.Nullable = false;
            this.uteGegenkonto.Size = new System.Drawing.Size(113, 21);
            this.uteGegenkonto.TabIndex = 1;
            this.uteGegenkonto.Tag = "Gegenkonto";
            this.uteGegenkonto.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteGegenkonto.Leave += new System.EventHandler(this.uteGegenkonto_Leave);
            // 
            // ulGKontoBez
            // 
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance5.TextVAlignAsString = "Bottom";
            this.ulGKontoBez.Appearance = appearance5;
            this.ulGKontoBez.Location = new System.Drawing.Point(4, 40);
            this.ulGKontoBez.Margin = new System.Windows.Forms.Padding(0);
            this.ulGKontoBez.Name = "ulGKontoBez";
            this.ulGKontoBez.Size = new System.Drawing.Size(113, 14);
            this.ulGKontoBez.TabIndex = 3;
            this.ulGKontoBez.Text = "G.Konto";
            this.ulGKontoBez.WrapText = false;
            // 
            // btnSearchGegenkonto
            // 
            this.btnSearchGegenkonto.Image = global::Dralalio.Properties.Resources.Lupe;
            this.btnSearchGegenkonto.Location = new System.Drawing.Point(119, 20);
            this.btnSearchGegenkonto.Name = "btnSearchGegenkonto";
            this.btnSearchGegenkonto.Size = new System.Drawing.Size(26, 21);
            this.btnSearchGegenkonto.TabIndex = 2;
            this.btnSearchGegenkonto.UseVisualStyleBackColor = true;
            this.btnSearchGegenkonto.Click += new System.EventHandler(this.btnSearchGegenkonto_Click);
            // 
            // pKost1
            // 
            this.pKost1.AutoSize = true;
            this.pKost1.Controls.Add(this.ulKost1);
            this.pKost1.Controls.Add(this.uteKost1);
            this.pKost1.Controls.Add(this.butKost1);
            this.pKost1.Controls.Add(this.ulKost1Bez);
            this.pKost1.Location = new System.Drawing.Point(0, 92);
            this.pKost1.Margin = new System.Windows.Forms.Padding(0);
            this.pKost1.Name = "pKost1";
            this.pKost1.Size = new System.Drawing.Size(125, 60);
            this.pKost1.TabIndex = 27;
            // 
            // ulKost1
            // 
            appearance6.TextHAlignAsString = "Left";
            this.ulKost1.Appearance = appearance6;
            this.ulKost1.Location = new System.Drawing.Point(2, 6);
            this.ulKost1.Margin = new System.Windows.Forms.Padding(0);
            this.ulKost1.Name = "ulKost1";
            this.ulKost1.Size = new System.Drawing.Size(113, 14);
            this.ulKost1.TabIndex = 0;
            this.ulKost1.Text = "Kost 1:";
            // 
            // uteKost1
            // 
            this.uteKost1.AutoSize = false;
            this.uteKost1.Location = new System.Drawing.Point(3, 23);
            this.uteKost1.Margin = new System.Windows.Forms.Padding(0);
            this.uteKost1.MaxLength = 15;
            this.uteKost1.Name = "uteKost1";
            this.uteKost1.Size = new System.Drawing.Size(93, 21);
            this.uteKost1.TabIndex = 1;
            this.uteKost1.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteKost1.Leave += new System.EventHandler(this.edKost1_Leave);
            // 
            // butKost1
            // 
            this.butKost1.Image = global::Dralalio.Properties.Resources.Lupe;
            this.butKost1.Location = new System.Drawing.Point(98, 23);
            this.butKost1.Name = "butKost1";
            this.butKost1.Size = new System.Drawing.Size(26, 21);
            this.butKost1.TabIndex = 2;
            this.butKost1.UseVisualStyleBackColor = true;
            this.butKost1.Click += new System.EventHandler(this.butKost1_Click);
            // 
            // ulKost1Bez
            // 
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance7.TextVAlignAsString = "Bottom";
            this.ulKost1Bez.Appearance = appearance7;
            this.ulKost1Bez.Location = new System.Drawing.Point(3, 46);
            this.ulKost1Bez.Margin = new System.Windows.Forms.Padding(0);
            this.ulKost1Bez.Name = "ulKost1Bez";
            this.ulKost1Bez.Size = new System.Drawing.Size(107, 14);
            this.ulKost1Bez.TabIndex = 3;
            this.ulKost1Bez.Text = "Kost 1";
            this.ulKost1Bez.WrapText = false;
            // 
            // pKost2
            // 
            this.pKost2.AutoSize = true;
            this.pKost2.Controls.Add(this.ulKost2);
            this.pKost2.Controls.Add(this.uteKost2);
            this.pKost2.Controls.Add(this.butKost2);
            this.pKost2.Controls.Add(this.ulKost2Bez);
            this.pKost2.Location = new System.Drawing.Point(125, 92);
            this.pKost2.Margin = new System.Windows.Forms.Padding(0);
            this.pKost2.Name = "pKost2";
            this.pKost2.Size = new System.Drawing.Size(122, 60);
            this.pKost2.TabIndex = 28;
            // 
            // ulKost2
            // 
            appearance8.TextHAlignAsString = "Left";
            this.ulKost2.Appearance = appearance8;
            this.ulKost2.Location = new System.Drawing.Point(6, 6);
            this.ulKost2.Margin = new System.Windows.Forms.Padding(0);
            this.ulKost2.Name = "ulKost2";
            this.ulKost2.Size = new System.Drawing.Size(114, 14);
            this.ulKost2.TabIndex = 0;
            this.ulKost2.Text = "Kost 2:";
            // 
            // uteKost2
            // 
            this.uteKost2.AutoSize = false;
            this.uteKost2.Location = new System.Drawing.Point(4, 23);
            this.uteKost2.Margin = new System.Windows.Forms.Padding(0);
            this.uteKost2.MaxLength = 15;
            this.uteKost2.Name = "uteKost2";
            this.uteKost2.Size = new System.Drawing.Size(88, 21);
            this.uteKost2.TabIndex = 1;
            this.uteKost2.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteKost2.Leave += new System.EventHandler(this.edKost2_Leave);
            // 
            // butKost2
            // 
            this.butKost2.Image = global::Dralalio.Properties.Resources.Lupe;
            this.butKost2.Location = new System.Drawing.Point(93, 23);
            this.butKost2.Name = "butKost2";
            this.butKost2.Size = new System.Drawing.Size(26, 21);
            this.butKost2.TabIndex = 2;
            this.butKost2.UseVisualStyleBackColor = true;
            this.butKost2.Click += new System.EventHandler(this.butKost2_Click);
            // 
            // ulKost2Bez
            // 
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance9.TextVAlignAsString = "Bottom";
            this.ulKost2Bez.Appearance = appearance9;
            this.ulKost2Bez.Location = new System.Drawing.Point(3, 46);
            this.ulKost2Bez.Margin = new System.Windows.Forms.Padding(0);
            this.ulKost2Bez.Name = "ulKost2Bez";
            this.ulKost2Bez.Size = new System.Drawing.Size(115, 14);
            this.ulKost2Bez.TabIndex = 3;
            this.ulKost2Bez.Text = "Kost 2";
            this.ulKost2Bez.WrapText = false;
            // 
            // pArt
            // 
            this.pArt.AutoSize = true;
            this.pArt.Controls.Add(this.ucmbArt);
            this.pArt.Controls.Add(this.ulArt);
            this.pArt.Location = new System.Drawing.Point(0, 197);
            this.pArt.Margin = new System.Windows.Forms.Padding(0);
            this.pArt.Name = "pArt";
            this.pArt.Size = new System.Drawing.Size(116, 39);
            this.pArt.TabIndex = 37;
            // 
            // ucmbArt
            // 
            this.ucmbArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            valueListItem1.DataValue = "0";
            valueListItem1.DisplayText = "Bruttobetrag";
            valueListItem2.DataValue = "2";
            valueListItem2.DisplayText = "% Gesamtbetrag";
            valueListItem3.DataValue = "1";
            valueListItem3.DisplayText = "% Restbetrag";
            valueListItem4.DataValue = "3";
            valueListItem4.DisplayText = "Restbetrag";
            this.ucmbArt.Items.AddRange(new object[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.ucmbArt.Location = new System.Drawing.Point(3, 18);
            this.ucmbArt.Margin = new System.Windows.Forms.Padding(0);
            this.ucmbArt.Name = "ucmbArt";
            this.ucmbArt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ucmbArt.Size = new System.Drawing.Size(113, 21);
            this.ucmbArt.TabIndex = 1;
            this.ucmbArt.Tag = "";
            this.ucmbArt.SelectedIndexChanged += new EventHandler(this.ucmbArt_SelectedIndexChanged);
            // 
            // ulArt
            // 
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Bottom";
            this.ulArt.Appearance = appearance10;
            this.ulArt.AutoSize = true;
            this.ulArt.Location = new System.Drawing.Point(4, 0);
            this.ulArt.Margin = new System.Windows.Forms.Padding(0);
            this.ulArt.Name = "ulArt";
            this.ulArt.Size = new System.Drawing.Size(19, 14);
            this.ulArt.TabIndex = 0;
            this.ulArt.Text = "Art";
            // 
            // pWert
            // 
            this.pWert.AutoSize = true;
            this.pWert.Controls.Add(this.uteWert);
            this.pWert.Controls.Add(this.ulWert);
            this.pWert.Location = new System.Drawing.Point(125, 197);
            this.pWert.Margin = new System.Windows.Forms.Padding(0);
            this.pWert.Name = "pWert";
            this.pWert.Size = new System.Drawing.Size(115, 39);
            this.pWert.TabIndex = 38;
            // 
            // uteWert
            // 
            this.uteWert.AutoSize = false;
            this.uteWert.Location = new System.Drawing.Point(5, 18);
            this.uteWert.Margin = new System.Windows.Forms.Padding(0);
            this.uteWert.MaxLength = 8;
            this.uteWert.Name = "uteWert";
            this.uteWert.Size = new System.Drawing.Size(110, 21);
            this.uteWert.TabIndex = 1;
            this.uteWert.Tag = "Wert";
            this.uteWert.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // ulWert
            // 
            appearance11.TextHAlignAsString = "Left";
            appearance11.TextVAlignAsString = "Bottom";
            this.ulWert.Appearance = appearance11;
            this.ulWert.AutoSize = true;
            this.ulWert.Location = new System.Drawing.Point(7, 0);
            this.ulWert.Margin = new System.Windows.Forms.Padding(0);
            this.ulWert.Name = "ulWert";
            this.ulWert.Size = new System.Drawing.Size(28, 14);
            this.ulWert.TabIndex = 0;
            this.ulWert.Text = "Wert";
            // 
            // _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left
            // 
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.Name = "_Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left";
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 298);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right
            // 
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(267, 32);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.Name = "_Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right";
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 298);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top
            // 
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.Name = "_Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top";
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(275, 32);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom
            // 
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 330);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.Name = "_Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom";
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(275, 8);
            this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // Dlg_SYS_BU_VorschlagEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(275, 338);
            this.Controls.Add(this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel);
            this.Controls.Add(this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_SYS_BU_VorschlagEdit";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kontierungsvorschlag bearbeiten";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.ResumeLayout(false);
            this.Dlg_SYS_BU_VorschlagEdit_Fill_Panel.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.pSaveBut.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteText)).EndInit();
            this.pBU.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uteBU)).EndInit();
            this.pMWST.ResumeLayout(false);
            this.pGKonto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uteGegenkonto)).EndInit();
            this.pKost1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uteKost1)).EndInit();
            this.pKost2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uteKost2)).EndInit();
            this.pArt.ResumeLayout(false);
            this.pArt.PerformLayout();
            this.pWert.ResumeLayout(false);
            this.pWert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteWert)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel Dlg_SYS_BU_VorschlagEdit_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Dlg_SYS_BU_VorschlagEdit_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel panel6;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteText;
        private System.Windows.Forms.Panel pBU;
        private Infragistics.Win.Misc.UltraLabel ulBU;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBU;
        private System.Windows.Forms.Panel pMWST;
        private Infragistics.Win.Misc.UltraLabel ulSteuer;
        /// <summary>
        /// The designer's rate items are replaced at runtime by InitMwst. Free text is still
        /// possible and is what GetBuVorschlag parses.
        /// </summary>
        protected System.Windows.Forms.ComboBox cmbMWST;
        private System.Windows.Forms.Panel pGKonto;
        private Infragistics.Win.Misc.UltraLabel ulGegenkonto;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteGegenkonto;
        private Infragistics.Win.Misc.UltraLabel ulGKontoBez;
        private System.Windows.Forms.Button btnSearchGegenkonto;
        private System.Windows.Forms.Panel pKost1;
        private Infragistics.Win.Misc.UltraLabel ulKost1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKost1;
        private System.Windows.Forms.Button butKost1;
        private Infragistics.Win.Misc.UltraLabel ulKost1Bez;
        private System.Windows.Forms.Panel pKost2;
        private Infragistics.Win.Misc.UltraLabel ulKost2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKost2;
        private System.Windows.Forms.Button butKost2;
        private Infragistics.Win.Misc.UltraLabel ulKost2Bez;
        private System.Windows.Forms.Panel pArt;
        /// <summary>
        /// Item DataValues hold VorschlagsArt numbers as strings (0, 2, 1, 3 in display order).
        /// EditVorschlag, GetBuVorschlag and the change handler all compare against these strings.
        /// </summary>
        protected System.Windows.Forms.ComboBox ucmbArt;
        protected Infragistics.Win.Misc.UltraLabel ulArt;
        private System.Windows.Forms.Panel pWert;
        /// <summary>
        /// Hidden for the Restbetrag kind. Its text is cleared on every kind change, so it must be
        /// filled after the kind is set.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteWert;
        protected Infragistics.Win.Misc.UltraLabel ulWert;
        private System.Windows.Forms.Panel pSaveBut;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
    }
}
