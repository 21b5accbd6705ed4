using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using common_cs;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinScrollBar;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Zeigt die Journaleinträge.
    /// </summary>
    public partial class UAJournalCtrl : UVComponent
    {
        /// <summary>
        /// Toolbar tools pair with root tools by key; ctrlSelectionMandant1 is hosted through
        /// ControlName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbAddJournal = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbAddJournal");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool5 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MandantAuswKey");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolBericht = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bericht");
            Infragistics.Win.UltraWinToolbars.ButtonTool btAddJournalExcelExport = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExcelExport");
            Infragistics.Win.UltraWinToolbars.ButtonTool btAddJournalRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");

            Infragistics.Win.UltraWinToolbars.ButtonTool toolhtBericht2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bericht");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();

            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool4 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MandantAuswKey");
            Infragistics.Win.UltraWinToolbars.ButtonTool btAddJournalRefresh2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();

            Infragistics.Win.UltraWinToolbars.ButtonTool btAddJournalExcelExport2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExcelExport");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAJournalCtrl));
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UAJournalMainAddInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumnSTATUS = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Datum");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Brutto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SH");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KONTO_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UKNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKONTO_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegfeld_1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Text");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KOST_1_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KOST_2_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostmenge");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegfeld_2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Faelligkeit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USt_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn68 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_DATUM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_ZEIT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A_NAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AROEXT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MWST");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WKZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CHILD_COUNT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UID_BASE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("G");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn90 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SA");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn94 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BKZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn98 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EING_DATUM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn100 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mw1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn102 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MWST_BETRAG_1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn104 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mw2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn106 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MWST_BETRAG_2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn108 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Netto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn110 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KST");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn112 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KTR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn116 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZKZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn122 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("N_T");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn124 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK_PERCENT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn126 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK_SKONTOABZUG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn128 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK_T");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn130 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RA");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn134 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn136 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bankkonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn138 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Verwendungszweck");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn140 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK_FRIST");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn142 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AUFTR_NR_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn146 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HAS_WE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn148 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HAS_SPLIT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn152 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_01");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn154 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_02");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn160 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_03");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn162 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_04");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn164 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_05");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn170 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_06");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn172 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_07");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn174 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_08");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn176 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_09");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn178 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_10");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn184 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_01");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn186 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_02");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn188 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_03");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn196 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_04");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn232 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_05");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn374 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Leistungsdatum");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn382 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Betrieb");

            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UAJournalSplitAddInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn255 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn256 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn257 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn258 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UKNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn259 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKONTO_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn260 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn261 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Brutto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn262 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Netto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn263 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MWSt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn264 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Text");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn265 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn266 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KOST_1_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn267 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn268 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KOST_2_BEZ_");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn269 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostmenge");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn270 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegfeld2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn271 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KST");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn272 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KTR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn273 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_01");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn274 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_02");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn275 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_03");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn276 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_04");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn277 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_05");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn278 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_06");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn279 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_07");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn280 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_08");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn281 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_09");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn282 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_STRING_10");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn283 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_01");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn284 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_02");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn285 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_03");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn286 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_04");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn287 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SYS_DATUM_05");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            this._UAJouralCtrl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._UAJouralCtrl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UAJouralCtrl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.scJournalAnzeige = new System.Windows.Forms.SplitContainer();
            this._ugMain = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.alsGelöschtMarkiertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowWE = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiExportAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiExportAsPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiExportAsMultiTiff = new System.Windows.Forms.ToolStripMenuItem();
            this.uAJournalMainAddInfosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._ugSplit = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.uAJournalSplitAddInfosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ctrlSelectionMandant1 = new global::Dralalio.Controls.CtrlSelectionMandant();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scJournalAnzeige)).BeginInit();
            this.scJournalAnzeige.Panel1.SuspendLayout();
            this.scJournalAnzeige.Panel2.SuspendLayout();
            this.scJournalAnzeige.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ugMain)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uAJournalMainAddInfosBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugSplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uAJournalSplitAddInfosBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Left
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 39);
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Left";
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 440);
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.UseAppStyling = false;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            utbAddJournal.DockedColumn = 0;
            utbAddJournal.DockedRow = 0;
            utbAddJournal.FloatingLocation = new System.Drawing.Point(427, 260);
            utbAddJournal.FloatingSize = new System.Drawing.Size(257, 59);
            controlContainerTool5.ControlName = "ctrlSelectionMandant1";
            controlContainerTool5.InstanceProps.Width = 246;
            utbAddJournal.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool5,
            toolBericht,
            btAddJournalExcelExport,
            btAddJournalRefresh});
            utbAddJournal.Settings.ToolSpacing = 2;
            utbAddJournal.Text = "utbAddJournal";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            utbAddJournal});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingBottom = 5;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingLeft = 5;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingRight = 5;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingTop = 5;
            appearance13.Image = global::Dralalio.Properties.Resources.Printer_Forward16;
            toolhtBericht2.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            toolhtBericht2.SharedPropsInternal.Caption = "Bericht";
            toolhtBericht2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            toolhtBericht2.SharedPropsInternal.ToolTipText = "Berichtvorschau mit Druck- und Exportmöglichkeiten";
            controlContainerTool4.ControlName = "ctrlSelectionMandant1";
            controlContainerTool4.SharedPropsInternal.Caption = "MandantAusw";
            controlContainerTool4.SharedPropsInternal.Width = 246;
            appearance20.Image = global::Dralalio.Properties.Resources.Refresh_Green16;
            btAddJournalRefresh2.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            btAddJournalRefresh2.SharedPropsInternal.Caption = "Aktualisieren [F5]";
            btAddJournalRefresh2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            btAddJournalRefresh2.SharedPropsInternal.ToolTipText = "Aktualisieren";
            appearance22.Image = global::Dralalio.Properties.Resources.SpreadsheetNumbers32;
            btAddJournalExcelExport2.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            btAddJournalExcelExport2.SharedPropsInternal.Caption = "Export";
            btAddJournalExcelExport2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            toolhtBericht2,
            controlContainerTool4,
            btAddJournalRefresh2,
            btAddJournalExcelExport2});
            this.ultraToolbarsManager1.UseAppStyling = false;
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Right
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(478, 39);
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Right";
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 440);
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.UseAppStyling = false;
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Top
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Top";
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(478, 39);
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.UseAppStyling = false;
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Bottom
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 479);
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Bottom";
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(478, 0);
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // scJournalAnzeige
            // 
            this.scJournalAnzeige.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scJournalAnzeige.Location = new System.Drawing.Point(0, 39);
            this.scJournalAnzeige.Name = "scJournalAnzeige";
            this.scJournalAnzeige.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scJournalAnzeige.Panel1
            // 
            this.scJournalAnzeige.Panel1.Controls.Add(this._ugMain);
            // 
            // scJournalAnzeige.Panel2
            // 
            this.scJournalAnzeige.Panel2.Controls.Add(this._ugSplit);
            this.scJournalAnzeige.Size = new System.Drawing.Size(478, 440);
            this.scJournalAnzeige.SplitterDistance = 224;
            this.scJournalAnzeige.TabIndex = 31;
            // 
            // _ugMain
            // 
            this._ugMain.ContextMenuStrip = this.contextMenuStrip1;
            this._ugMain.DataSource = this.uAJournalMainAddInfosBindingSource;
            appearance30.BackColor = System.Drawing.Color.White;
            appearance30.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugMain.DisplayLayout.AddNewBox.Appearance = appearance30;
            this._ugMain.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this._ugMain.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugMain.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            appearance1.BackColor = System.Drawing.Color.White;
            this._ugMain.DisplayLayout.Appearance = appearance1;
            ultraGridColumnSTATUS.Header.VisiblePosition = 0;
            ultraGridColumn18.Header.VisiblePosition = 1;
            ultraGridColumn20.Header.VisiblePosition = 2;
            ultraGridColumn22.Header.VisiblePosition = 3;
            ultraGridColumn24.Header.VisiblePosition = 4;
            ultraGridColumn26.Header.VisiblePosition = 5;
            ultraGridColumn28.Header.VisiblePosition = 6;
            ultraGridColumn30.Header.VisiblePosition = 7;
            ultraGridColumn32.Header.VisiblePosition = 9;
            ultraGridColumn34.Header.VisiblePosition = 11;
            ultraGridColumn38.Header.VisiblePosition = 8;
            ultraGridColumn40.Header.VisiblePosition = 10;
            ultraGridColumn44.Header.VisiblePosition = 12;
            ultraGridColumn46.Header.VisiblePosition = 16;
            ultraGridColumn48.Header.VisiblePosition = 13;
            ultraGridColumn50.Header.VisiblePosition = 19;
            ultraGridColumn52.Header.VisiblePosition = 14;
            ultraGridColumn54.Header.VisiblePosition = 15;
            ultraGridColumn58.Header.VisiblePosition = 17;
            ultraGridColumn62.Header.VisiblePosition = 18;
            ultraGridColumn64.Header.VisiblePosition = 20;
            ultraGridColumn68.Header.VisiblePosition = 21;
            ultraGridColumn70.Header.VisiblePosition = 22;
            ultraGridColumn72.Header.VisiblePosition = 23;
            ultraGridColumn74.Header.VisiblePosition = 24;
            ultraGridColumn76.Header.VisiblePosition = 25;
            ultraGridColumn78.Header.VisiblePosition = 27;
            ultraGridColumn81.Header.VisiblePosition = 26;
            ultraGridColumn84.Header.VisiblePosition = 28;
            ultraGridColumn86.Header.VisiblePosition = 29;
            ultraGridColumn90.Header.VisiblePosition = 30;
            ultraGridColumn94.Header.VisiblePosition = 31;
            ultraGridColumn98.Header.VisiblePosition = 32;
            ultraGridColumn100.Header.VisiblePosition = 33;
            ultraGridColumn102.Header.VisiblePosition = 34;
            ultraGridColumn104.Header.VisiblePosition = 35;
            ultraGridColumn106.Header.VisiblePosition = 36;
            ultraGridColumn108.Header.VisiblePosition = 37;
            ultraGridColumn110.Header.VisiblePosition = 38;
            ultraGridColumn112.Header.VisiblePosition = 39;
            ultraGridColumn116.Header.VisiblePosition = 40;
            ultraGridColumn122.Header.VisiblePosition = 41;
            ultraGridColumn124.Header.VisiblePosition = 42;
            ultraGridColumn126.Header.VisiblePosition = 43;
            ultraGridColumn128.Header.VisiblePosition = 44;
            ultraGridColumn130.Header.VisiblePosition = 45;
            ultraGridColumn134.Header.VisiblePosition = 46;
            ultraGridColumn136.Header.VisiblePosition = 47;
            ultraGridColumn138.Header.VisiblePosition = 48;
            ultraGridColumn140.Header.VisiblePosition = 49;
            ultraGridColumn142.Header.VisiblePosition = 50;
            ultraGridColumn146.Header.VisiblePosition = 51;
            ultraGridColumn148.Header.VisiblePosition = 52;
            ultraGridColumn152.Header.VisiblePosition = 53;
            ultraGridColumn152.Hidden = true;
            ultraGridColumn154.Header.VisiblePosition = 54;
            ultraGridColumn154.Hidden = true;
            ultraGridColumn160.Header.VisiblePosition = 55;
            ultraGridColumn160.Hidden = true;
            ultraGridColumn162.Header.VisiblePosition = 56;
            ultraGridColumn162.Hidden = true;
            ultraGridColumn164.Header.VisiblePosition = 57;
            ultraGridColumn164.Hidden = true;
            ultraGridColumn170.Header.VisiblePosition = 58;
            ultraGridColumn170.Hidden = true;
            ultraGridColumn172.Header.VisiblePosition = 59;
            ultraGridColumn172.Hidden = true;
            ultraGridColumn174.Header.VisiblePosition = 60;
            ultraGridColumn174.Hidden = true;
            ultraGridColumn176.Header.VisiblePosition = 61;
            ultraGridColumn176.Hidden = true;
            ultraGridColumn178.Header.VisiblePosition = 62;
            ultraGridColumn178.Hidden = true;
            ultraGridColumn184.Header.VisiblePosition = 63;
            ultraGridColumn184.Hidden = true;
            ultraGridColumn186.Header.VisiblePosition = 64;
            ultraGridColumn186.Hidden = true;
            ultraGridColumn188.Header.VisiblePosition = 65;
            ultraGridColumn188.Hidden = true;
            ultraGridColumn196.Header.VisiblePosition = 66;
            ultraGridColumn196.Hidden = true;
            ultraGridColumn232.Header.VisiblePosition = 67;
            ultraGridColumn232.Hidden = true;
            ultraGridColumn374.Header.VisiblePosition = 68;
            ultraGridColumn382.Header.VisiblePosition = 69;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumnSTATUS,
            ultraGridColumn18,
            ultraGridColumn20,
            ultraGridColumn22,
            ultraGridColumn24,
            ultraGridColumn26,
            ultraGridColumn28,
            ultraGridColumn30,
            ultraGridColumn32,
            ultraGridColumn34,
            ultraGridColumn38,
            ultraGridColumn40,
            ultraGridColumn44,
            ultraGridColumn46,
            ultraGridColumn48,
            ultraGridColumn50,
            ultraGridColumn52,
            ultraGridColumn54,
            ultraGridColumn58,
            ultraGridColumn62,
            ultraGridColumn64,
            ultraGridColumn68,
            ultraGridColumn70,
            ultraGridColumn72,
            ultraGridColumn74,
            ultraGridColumn76,
            ultraGridColumn78,
            ultraGridColumn81,
            ultraGridColumn84,
            ultraGridColumn86,
            ultraGridColumn90,
            ultraGridColumn94,
            ultraGridColumn98,
            ultraGridColumn100,
            ultraGridColumn102,
            ultraGridColumn104,
            ultraGridColumn106,
            ultraGridColumn108,
            ultraGridColumn110,
            ultraGridColumn112,
            ultraGridColumn116,
            ultraGridColumn122,
            ultraGridColumn124,
            ultraGridColumn126,
            ultraGridColumn128,
            ultraGridColumn130,
            ultraGridColumn134,
            ultraGridColumn136,
            ultraGridColumn138,
            ultraGridColumn140,
            ultraGridColumn142,
            ultraGridColumn146,
            ultraGridColumn148,
            ultraGridColumn152,
            ultraGridColumn154,
            ultraGridColumn160,
            ultraGridColumn162,
            ultraGridColumn164,
            ultraGridColumn170,
            ultraGridColumn172,
            ultraGridColumn174,
            ultraGridColumn176,
            ultraGridColumn178,
            ultraGridColumn184,
            ultraGridColumn186,
            ultraGridColumn188,
            ultraGridColumn196,
            ultraGridColumn232,
            ultraGridColumn374,
            ultraGridColumn382});
            this._ugMain.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance4.FontData.Name = "Arial";
            appearance4.ForeColor = System.Drawing.Color.White;
            appearance4.TextHAlignAsString = "Right";
            this._ugMain.DisplayLayout.CaptionAppearance = appearance4;
            this._ugMain.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedHeaderOffImage")));
            this._ugMain.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedHeaderOnImage")));
            this._ugMain.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedRowOffImage")));
            this._ugMain.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedRowOnImage")));
            appearance6.FontData.Name = "Trebuchet MS";
            appearance6.FontData.SizeInPoints = 10F;
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance6.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance6.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance6.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.GroupByBox.Appearance = appearance6;
            this._ugMain.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.MaxColScrollRegions = 1;
            this._ugMain.DisplayLayout.MaxRowScrollRegions = 1;
            this._ugMain.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ugMain.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ugMain.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._ugMain.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._ugMain.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ugMain.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this._ugMain.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Transparent;
            appearance8.FontData.Name = "Verdana";
            this._ugMain.DisplayLayout.Override.CellAppearance = appearance8;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance9.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance9.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.Override.CellButtonAppearance = appearance9;
            this._ugMain.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._ugMain.DisplayLayout.Override.FilterCellAppearance = appearance10;
            appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance11.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._ugMain.DisplayLayout.Override.FilterClearButtonAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance12.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._ugMain.DisplayLayout.Override.FilterRowPromptAppearance = appearance12;
            this._ugMain.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance14.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance14.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance14.TextHAlignAsString = "Left";
            appearance14.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._ugMain.DisplayLayout.Override.HeaderAppearance = appearance14;
            this._ugMain.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this._ugMain.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            this._ugMain.DisplayLayout.Override.RowAppearance = appearance15;
            appearance16.BackColor = System.Drawing.Color.White;
            this._ugMain.DisplayLayout.Override.RowSelectorAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Transparent;
            appearance17.ForeColor = System.Drawing.Color.Black;
            this._ugMain.DisplayLayout.Override.SelectedCellAppearance = appearance17;
            appearance18.BorderColor = System.Drawing.Color.Transparent;
            appearance18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance18.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.Override.SelectedRowAppearance = appearance18;
            this._ugMain.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook1.Appearance = appearance23;
            appearance24.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance24.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance24;
            appearance25.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance25.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance25.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook1.AppearanceVertical = appearance25;
            appearance26.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance26;
            appearance27.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance27.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance27.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook1.TrackAppearanceVertical = appearance27;
            this._ugMain.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._ugMain.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ugMain.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugMain.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ugMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ugMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ugMain.Location = new System.Drawing.Point(0, 0);
            this._ugMain.Name = "_ugMain";
            this._ugMain.Size = new System.Drawing.Size(478, 224);
            this._ugMain.TabIndex = 1;
            this._ugMain.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._ugMain_InitializeLayout);
            this._ugMain.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._ugMain_InitializeRow);
            this._ugMain.AfterRowActivate += new System.EventHandler(this._ugMain_AfterRowActivate);
            this._ugMain.AfterRowLayoutItemResized += new Infragistics.Win.UltraWinGrid.AfterRowLayoutItemResizedEventHandler(this._ugMain_AfterRowLayoutItemResized);
            this._ugMain.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this._ugMain_DoubleClickRow);
            this._ugMain.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this._ugMain_AfterColPosChanged);
            this._ugMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ugMain_KeyDown);
            this._ugMain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._ugMain_KeyPress);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alsGelöschtMarkiertToolStripMenuItem,
            this.tsmiShowWE,
            this.tsiExportAs});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(229, 82);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // alsGelöschtMarkiertToolStripMenuItem
            // 
            this.alsGelöschtMarkiertToolStripMenuItem.Checked = true;
            this.alsGelöschtMarkiertToolStripMenuItem.CheckOnClick = true;
            this.alsGelöschtMarkiertToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.alsGelöschtMarkiertToolStripMenuItem.Name = "alsGelöschtMarkiertToolStripMenuItem";
            this.alsGelöschtMarkiertToolStripMenuItem.Size = new System.Drawing.Size(228, 26);
            this.alsGelöschtMarkiertToolStripMenuItem.Text = "Als gelöscht markieren";
            this.alsGelöschtMarkiertToolStripMenuItem.Click += new System.EventHandler(this.alsGelöschtMarkiertToolStripMenuItem_Click);
            // 
            // tsmiShowWE
            // 
            this.tsmiShowWE.Name = "tsmiShowWE";
            this.tsmiShowWE.Size = new System.Drawing.Size(228, 26);
            this.tsmiShowWE.Text = "Wareneingang zeigen";
            this.tsmiShowWE.Click += new System.EventHandler(this.tsmiShowWE_Click);
            // 
            // tsiExportAs
            // 
            this.tsiExportAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiExportAsPDF,
            this.tsiExportAsMultiTiff});
            this.tsiExportAs.Name = "tsiExportAs";
            this.tsiExportAs.Size = new System.Drawing.Size(228, 26);
            this.tsiExportAs.Text = "Exportieren als ...";
            this.tsiExportAs.ToolTipText = "Dokument als eine Container-Datei exportieren ...";
            this.tsiExportAs.Click += new System.EventHandler(this.alsPdfSpeichernToolStripMenuItem_Click);
            // 
            // tsiExportAsPDF
            // 
            this.tsiExportAsPDF.Name = "tsiExportAsPDF";
            this.tsiExportAsPDF.Size = new System.Drawing.Size(158, 26);
            this.tsiExportAsPDF.Text = "PDF";
            this.tsiExportAsPDF.ToolTipText = "Dokument als PDF exportieren, falls möglich, sonst als Originaldatei.";
            this.tsiExportAsPDF.Click += new System.EventHandler(this.tsiExportAsPDF_Click);
            // 
            // tsiExportAsMultiTiff
            // 
            this.tsiExportAsMultiTiff.Name = "tsiExportAsMultiTiff";
            this.tsiExportAsMultiTiff.Size = new System.Drawing.Size(158, 26);
            this.tsiExportAsMultiTiff.Text = "Multi-TIFF";
            this.tsiExportAsMultiTiff.ToolTipText = "Dokument als Multi-TIF exportieren, falls möglich, sonst als Originaldatei.";
            this.tsiExportAsMultiTiff.Click += new System.EventHandler(this.tsiExportAsMultiTiff_Click);
            // 
            // uAJournalMainAddInfosBindingSource
            // 
            this.uAJournalMainAddInfosBindingSource.DataSource = typeof(common_cs.UAJournalMainAddInfos);
            // 
            // _ugSplit
            // 
            this._ugSplit.DataSource = this.uAJournalSplitAddInfosBindingSource;
            appearance31.BackColor = System.Drawing.Color.White;
            appearance31.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugSplit.DisplayLayout.AddNewBox.Appearance = appearance31;
            this._ugSplit.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance32.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance32.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance32.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance32.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.AddNewBox.ButtonAppearance = appearance32;
            this._ugSplit.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugSplit.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            appearance33.BackColor = System.Drawing.Color.White;
            this._ugSplit.DisplayLayout.Appearance = appearance33;
            ultraGridColumn255.Header.VisiblePosition = 0;
            ultraGridColumn256.Header.VisiblePosition = 1;
            ultraGridColumn257.Header.VisiblePosition = 2;
            ultraGridColumn258.Header.VisiblePosition = 3;
            ultraGridColumn259.Header.VisiblePosition = 5;
            ultraGridColumn260.Header.VisiblePosition = 4;
            ultraGridColumn261.Header.VisiblePosition = 6;
            ultraGridColumn262.Header.VisiblePosition = 7;
            ultraGridColumn263.Header.VisiblePosition = 8;
            ultraGridColumn264.Header.VisiblePosition = 9;
            ultraGridColumn265.Header.VisiblePosition = 10;
            ultraGridColumn266.Header.VisiblePosition = 13;
            ultraGridColumn267.Header.VisiblePosition = 11;
            ultraGridColumn268.Header.VisiblePosition = 15;
            ultraGridColumn269.Header.VisiblePosition = 12;
            ultraGridColumn270.Header.VisiblePosition = 14;
            ultraGridColumn271.Header.VisiblePosition = 16;
            ultraGridColumn272.Header.VisiblePosition = 17;
            ultraGridColumn273.Header.VisiblePosition = 18;
            ultraGridColumn273.Hidden = true;
            ultraGridColumn274.Header.VisiblePosition = 19;
            ultraGridColumn274.Hidden = true;
            ultraGridColumn275.Header.VisiblePosition = 20;
            ultraGridColumn275.Hidden = true;
            ultraGridColumn276.Header.VisiblePosition = 21;
            ultraGridColumn276.Hidden = true;
            ultraGridColumn277.Header.VisiblePosition = 22;
            ultraGridColumn277.Hidden = true;
            ultraGridColumn278.Header.VisiblePosition = 23;
            ultraGridColumn278.Hidden = true;
            ultraGridColumn279.Header.VisiblePosition = 24;
            ultraGridColumn279.Hidden = true;
            ultraGridColumn280.Header.VisiblePosition = 25;
            ultraGridColumn280.Hidden = true;
            ultraGridColumn281.Header.VisiblePosition = 26;
            ultraGridColumn281.Hidden = true;
            ultraGridColumn282.Header.VisiblePosition = 27;
            ultraGridColumn282.Hidden = true;
            ultraGridColumn283.Header.VisiblePosition = 28;
            ultraGridColumn283.Hidden = true;
            ultraGridColumn284.Header.VisiblePosition = 29;
            ultraGridColumn284.Hidden = true;
            ultraGridColumn285.Header.VisiblePosition = 30;
            ultraGridColumn285.Hidden = true;
            ultraGridColumn286.Header.VisiblePosition = 31;
            ultraGridColumn286.Hidden = true;
            ultraGridColumn287.Header.VisiblePosition = 32;
            ultraGridColumn287.Hidden = true;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn255,
            ultraGridColumn256,
            ultraGridColumn257,
            ultraGridColumn258,
            ultraGridColumn259,
            ultraGridColumn260,
            ultraGridColumn261,
            ultraGridColumn262,
            ultraGridColumn263,
            ultraGridColumn264,
            ultraGridColumn265,
            ultraGridColumn266,
            ultraGridColumn267,
            ultraGridColumn268,
            ultraGridColumn269,
            ultraGridColumn270,
            ultraGridColumn271,
            ultraGridColumn272,
            ultraGridColumn273,
            ultraGridColumn274,
            ultraGridColumn275,
            ultraGridColumn276,
            ultraGridColumn277,
            ultraGridColumn278,
            ultraGridColumn279,
            ultraGridColumn280,
            ultraGridColumn281,
            ultraGridColumn282,
            ultraGridColumn283,
            ultraGridColumn284,
            ultraGridColumn285,
            ultraGridColumn286,
            ultraGridColumn287});
            this._ugSplit.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            appearance34.BackColor = System.Drawing.Color.LightGray;
            appearance34.FontData.Name = "Trebuchet MS";
            appearance34.FontData.SizeInPoints = 9F;
            appearance34.ForeColor = System.Drawing.Color.Black;
            appearance34.TextHAlignAsString = "Center";
            this._ugSplit.DisplayLayout.CaptionAppearance = appearance34;
            this._ugSplit.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedHeaderOffImage")));
            this._ugSplit.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedHeaderOnImage")));
            this._ugSplit.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedRowOffImage")));
            this._ugSplit.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedRowOnImage")));
            appearance35.FontData.Name = "Trebuchet MS";
            appearance35.FontData.SizeInPoints = 10F;
            appearance35.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance35.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance35.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance35.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.GroupByBox.Appearance = appearance35;
            this._ugSplit.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.MaxColScrollRegions = 1;
            this._ugSplit.DisplayLayout.MaxRowScrollRegions = 1;
            this._ugSplit.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ugSplit.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ugSplit.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._ugSplit.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._ugSplit.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ugSplit.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            appearance36.BackColor = System.Drawing.Color.Transparent;
            this._ugSplit.DisplayLayout.Override.CardAreaAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Transparent;
            appearance37.FontData.Name = "Verdana";
            this._ugSplit.DisplayLayout.Override.CellAppearance = appearance37;
            appearance38.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance38.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
            appearance38.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance38.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.Override.CellButtonAppearance = appearance38;
            this._ugSplit.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._ugSplit.DisplayLayout.Override.FilterCellAppearance = appearance39;
            appearance40.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance40.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance31.ImageBackground")));
            appearance40.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._ugSplit.DisplayLayout.Override.FilterClearButtonAppearance = appearance40;
            appearance41.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance41.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._ugSplit.DisplayLayout.Override.FilterRowPromptAppearance = appearance41;
            this._ugSplit.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance42.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance42.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance42.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance42.TextHAlignAsString = "Left";
            appearance42.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._ugSplit.DisplayLayout.Override.HeaderAppearance = appearance42;
            this._ugSplit.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this._ugSplit.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance43.BorderColor = System.Drawing.Color.Transparent;
            this._ugSplit.DisplayLayout.Override.RowAppearance = appearance43;
            appearance44.BackColor = System.Drawing.Color.White;
            this._ugSplit.DisplayLayout.Override.RowSelectorAppearance = appearance44;
            appearance45.BorderColor = System.Drawing.Color.Transparent;
            appearance45.ForeColor = System.Drawing.Color.Black;
            this._ugSplit.DisplayLayout.Override.SelectedCellAppearance = appearance45;
            appearance46.BorderColor = System.Drawing.Color.Transparent;
            appearance46.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance46.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance46.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance46.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.Override.SelectedRowAppearance = appearance46;
            this._ugSplit.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance47.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance47.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook2.Appearance = appearance47;
            appearance48.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance48.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook2.AppearanceHorizontal = appearance48;
            appearance49.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance40.ImageBackground")));
            appearance49.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance49.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook2.AppearanceVertical = appearance49;
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance41.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook2.TrackAppearanceHorizontal = appearance3;
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance42.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook2.TrackAppearanceVertical = appearance5;
            this._ugSplit.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this._ugSplit.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ugSplit.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugSplit.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ugSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ugSplit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ugSplit.Location = new System.Drawing.Point(0, 0);
            this._ugSplit.Name = "_ugSplit";
            this._ugSplit.Size = new System.Drawing.Size(478, 212);
            this._ugSplit.TabIndex = 1;
            this._ugSplit.Text = "Aufteilungsansicht";
            this._ugSplit.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._ugSplit_InitializeLayout);
            this._ugSplit.AfterRowLayoutItemResized += new Infragistics.Win.UltraWinGrid.AfterRowLayoutItemResizedEventHandler(this._ugSplit_AfterRowLayoutItemResized);
            this._ugSplit.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this._ugSplit_AfterColPosChanged);
            // 
            // uAJournalSplitAddInfosBindingSource
            // 
            this.uAJournalSplitAddInfosBindingSource.DataSource = typeof(common_cs.UAJournalSplitAddInfos);
            // 
            // ctrlSelectionMandant1
            // 
            this.ctrlSelectionMandant1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlSelectionMandant1.BackColor = System.Drawing.Color.Transparent;
            this.ctrlSelectionMandant1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSelectionMandant1.Location = new System.Drawing.Point(-300, 0);
            this.ctrlSelectionMandant1.Name = "ctrlSelectionMandant1";
            this.ctrlSelectionMandant1.Size = new System.Drawing.Size(246, 21);
            this.ctrlSelectionMandant1.TabIndex = 41;
            // 
            // UAJournalCtrl
            // 
            this.Controls.Add(this.ctrlSelectionMandant1);
            this.Controls.Add(this.scJournalAnzeige);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Top);
            this.Name = "UAJournalCtrl";
            this.Size = new System.Drawing.Size(478, 479);
            this.Load += new System.EventHandler(this.UAJouralCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.scJournalAnzeige.Panel1.ResumeLayout(false);
            this.scJournalAnzeige.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scJournalAnzeige)).EndInit();
            this.scJournalAnzeige.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ugMain)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uAJournalMainAddInfosBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugSplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uAJournalSplitAddInfosBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
